/*
 * Handles the main window's work around saving and closing editor tabs, switching between default
 * (D) and mobile (M) page modes, and creating or opening HTML and JavaScript customizations for
 * the page shown in the browser. Most customization paths ask the browser for the current page,
 * read or change its options, write the page back with SetCurrentPage and then soft-refresh the
 * panel so the browser shows the change. Server calls go through the CPrestoConv singleton, which
 * signals failure with a zero or negative return plus its shared sLastCommError text; several
 * methods read or clear that text, so it must be checked right after the call it belongs to. The
 * tab helpers keep the active page and visual editor tabs open while closing others.
 */
using Meldator.Forms;
using Meldator.HelperClasses;
using Meldator.SettingsForms;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json.Linq;

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Permissions;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebViewManager;


namespace Meldator
{
  public partial class CMainForm : Form, IMessageFilter
  {
    /// <summary>
    /// Replays a log by pointing the current connection's contents URL at a replay query, loading
    /// the home URL, then putting the base URL back. Example: 'page?x=1' becomes
    /// 'page?x=1&amp;inputreplay=1&amp;replay=' plus the log path, while 'page' becomes
    /// 'page?inputreplay=1&amp;replay=' plus the path.
    /// </summary>
    public async Task OnPlayLogFile( string sLogPath )
    {
      string url = CConnectionList.CurrentConnection.ContentsURL;
      string baseContentsUrl = url;

      if (url.Contains( "?" ))
      {
        url += "&";
      }
      else
      {
        url += "?";
      }
      url += @"inputreplay=1&replay=";

      CConnectionList.CurrentConnection.ContentsURL = url + sLogPath;
      await ShowHomeUrl();
      CConnectionList.CurrentConnection.ContentsURL = baseContentsUrl;
    }

    /// <summary>
    /// Fetches a file by path and opens it in a tab of the main form held in m_Main, so it can be
    /// called without a form reference. A null result means the fetch failed, and the last
    /// communication error text is shown instead of opening anything.
    /// </summary>
    public static void OpenIfsFile( string sFilePath )
    {
      CPrestoIfsFile file = CPrestoConv.Instance.GetIfsFile( sFilePath );
      if (file == null)
      {
        MessageBox.Show( $"Presto encountered an error attempting to download an IFS file. Reported error:\n\n{CPrestoConv.Instance.sLastCommError}", "Presto" );
        return;
      }

      m_Main.ShowPage( file );
    }

    /// <summary>
    /// Returns true when the Settings form may overwrite config.bws: either no open config.bws tab
    /// has unsaved edits, or the user answers Yes. No open tab counts as no changes, so the result
    /// is true without a prompt.
    /// </summary>
    public bool CanSaveSettings()
    {
      bool bChanges = false;
      // The tab is matched by its title, so only a tab titled exactly config.bws is checked.
      TabPage ConfigPage = FindTabPageByTitle( "config.bws" );
      if (ConfigPage != null)
      {
        bChanges = HasChanges( ConfigPage );
      }

      bool bResult = !bChanges;
      if (bChanges)
      {
        if (MessageBox.Show( "Changes made in Settings will overwrite unsaved changes to file \'config.bws\'.\nAre you sure you want to continue?", "Presto", MessageBoxButtons.YesNo ) == DialogResult.Yes)
        {
          bResult = true;
        }
      }
      return bResult;
    }
    public bool CanSaveSkinSettings()
    {
      bool bChanges = false;
      // Starts at -1 because the loop condition pre-increments; the scan stops at the first skin
      // tab with unsaved edits, so one hit is enough to prompt.
      int i = -1;
      while (!bChanges && ++i < modifySkinToolStripMenuItem.DropDownItems.Count)
      {
        // Only menu items whose Tag is a string name a skin; items with any other Tag are skipped.
        string sSkin = modifySkinToolStripMenuItem.DropDownItems[i].Tag as string;
        if (sSkin != null)
        {
          // Builds a file key from the target name and the skin name so FindTabPage can match an
          // already open tab for that skin.
          CPrestoIfsFile ifsFile = new CPrestoIfsFile( CPrestoConv.Instance.Target.sName, sSkin );
          TabPage page = FindTabPage( ifsFile );
          if (page != null)
          {
            bChanges = HasChanges( page );
          }
        }
      }

      bool bResult = !bChanges;
      if (bChanges)
      {
        if (MessageBox.Show( "Changes made in Settings will overwrite unsaved changes to any opened skin files.\nAre you sure you want to continue?", "Presto", MessageBoxButtons.YesNo ) == DialogResult.Yes)
        {
          bResult = true;
        }
      }
      return bResult;
    }
    /// <summary>
    /// Runs after the environment configuration is saved so an open config.bws tab reloads and
    /// shows the new contents.
    /// </summary>
    public void EnvConfigurationSaved()
    {
      TabPage ConfigPage = FindTabPageByTitle( "config.bws" );
      if (ConfigPage != null)
      {
        ReloadTabPage( ConfigPage );
      }
    }

    /// <summary>
    /// Reacts to a saved file: if it is the HTML, JavaScript or transformation customization
    /// attached to the current page in either mode, the panel is soft-refreshed, but only when
    /// RefreshWhenSavingCustomization is on. Saving config.bws reloads the settings form, other
    /// files mark the active page as needing a reload, and palette.xml also reloads the palette.
    /// Being async void, callers cannot await it or catch its exceptions.
    /// </summary>
    public async void FileSaved( CPrestoIfsFile File )
    {
      // Without a current page there are no ids to compare, so the method stops here and even
      // palette.xml is not reloaded.
      CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
      if (CurrentPage == null)
      {
        return;
      }
      PanelOptions PageOptions = CurrentPage.Options;
      bool bRefresh = false;

      // Each customization type is compared with both its default and its mobile id, so saving
      // either variant refreshes the page.
      if ( File is CPrestoCustomHtmlPage)
      {
        if ((File as CPrestoCustomHtmlPage).nCustomization == PageOptions.nHtmlId)
        {
          bRefresh = true;
        }
        else if ((File as CPrestoCustomHtmlPage).nCustomization == PageOptions.nMobileHtmlId)
        {
          bRefresh = true;
        }
      }
      else if ( File is CPrestoJavascriptPage)
      {
        if ((File as CPrestoJavascriptPage).nCustomization == PageOptions.nJsId)
        {
          bRefresh = true;
        }
        else if ((File as CPrestoJavascriptPage).nCustomization == PageOptions.nMobileJsId)
        {
          bRefresh = true;
        }
      }
      else if ( File is CPrestoTransformationPage)
      {
        if ((File as CPrestoTransformationPage).nCustomization == PageOptions.nTransformationId)
        {
          bRefresh = true;
        }
        else if ((File as CPrestoTransformationPage).nCustomization == PageOptions.nMobileTransformationId)
        {
          bRefresh = true;
        }
      }
      else if ( File.FileName == "config.bws")
      {
        await ReloadSettingsForm();
      }
      else
      {
        // Other files are not reloaded now; the flag and the refresh icon on the selected tab
        // record that the active page needs a reload.
        m_bActivePageReloadNeeded = true;
        SetRefreshIcon( this.tabControlMain.SelectedTab );
      }

      // The user option overrides the match above, so with it off a matching save only stores the
      // file.
      if( !CIdeConfigManager.LoadedConfig.RefreshWhenSavingCustomization)
      {
        bRefresh = false;
      }
      if (bRefresh)
      {
        await SoftRefreshPanel();
      }

      if( File.FileName == "palette.xml")
      {
        LoadPalette();
      }
    }

    private async void saveToolStripMenuItem_Click( object sender, EventArgs e )
    {
      await saveDocTab( this.tabControlMain.SelectedTab );
    }

    private async void saveToolStripButton_Click( object sender, EventArgs e )
    {
      await saveDocTab( this.tabControlMain.SelectedTab );
    }

    /// <summary>
    /// Switches to mobile layout and returns at once if already in M mode. Otherwise it disables
    /// toolbars, the device toolbar and the log strip, shows the loading dialog, records the mode
    /// and asks the page script to switch layout. Nothing here hides the loading dialog, so menus
    /// stay disabled through EnableMenus until it is hidden.
    /// </summary>
    public async Task SetMobileMode(  )
    {
      if (PageMode == "M")
      {
        return;
      }

      await DisableToolbars();
      this.EnableDeviceToolbar( false );
      this.DisableLogToolStrip( true );
      this.ShowLoadingDialog();

      await SetPageMode("M");
      await CPrestoWebBrowser.InvokePrestoScript("SwitchLayout", "mobile");
    }

    /// <summary>
    /// Same steps in the same order as SetMobileMode, but for the default D layout and the default
    /// script argument.
    /// </summary>
    public async Task SetDefaultMode()
    {
      if (PageMode == "D")
      {
        return;
      }

      await DisableToolbars();
      this.EnableDeviceToolbar( false );
      this.DisableLogToolStrip( true );
      this.ShowLoadingDialog();

      await SetPageMode("D");
      await CPrestoWebBrowser.InvokePrestoScript("SwitchLayout", "default");
    }

    /// <summary>
    /// PageMode is set first, so it changes even when no page is available; then the mode is
    /// stamped into the current page id's sType, the page is written back to the browser and the
    /// window title is updated.
    /// </summary>
    private async Task SetPageMode(string sDisplayMode)
    {
      PageMode = sDisplayMode;
      CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
      if (CurrentPage == null)
      {
        return;
      }
      CurrentPage.PageID.sType = PageMode;
      CPrestoWebBrowser.SetCurrentPage(CurrentPage);
      await UpdateMainFormTitle();
    }

    /// <summary>
    /// Toggles between the two modes: D goes to mobile, and any other value, including M, goes to
    /// default.
    /// </summary>
    private async void PageModeButton_Click( object sender, EventArgs e )
    {
      if (PageMode == "D")
      {
        await SetMobileMode();
      }
      else
      {
        await SetDefaultMode();
      }
    }

    /// <summary>
    /// Detaches the JavaScript customization of the given mode from the current page; D uses nJsId
    /// and any other value uses nMobileJsId. A negative result from RemoveCustomization shows the
    /// trimmed server error text, while success soft-refreshes the panel.
    /// </summary>
    public async Task RemovePageJS(string sType)
    {
      CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
      if (CurrentPage == null)
      {
        await MessageBoxAsync.Show(this.Handle, "Error getting page details. The browser is unavailable.", "Presto",
          MessageBoxButtons.OK, MessageBoxIcon.None );
        return;
      }
      CPageID PageId = CurrentPage.PageID;
      int nJsId = 0;
      if (sType == "D")
      {
        nJsId = CurrentPage.Options.nJsId;
      }
      else
      {
        nJsId = CurrentPage.Options.nMobileJsId;
      }

      if (CPrestoConv.Instance.RemoveCustomization( ECustomizationType.Javascript, nJsId, PageId, sType ) < 0)
      {
        string sMessage = CPrestoConv.Instance.sLastCommError;

        await MessageBoxAsync.Show(Handle, "Presto encountered an error during the detach operation.  Exodus returned " + sMessage.Trim(),
          "Presto", MessageBoxButtons.OK, MessageBoxIcon.None );
        return;
      }

      await SoftRefreshPanel();
    }

    /// <summary>
    /// Opens the JavaScript customization for the given mode, first creating it if the page has
    /// none (id 0). Returns false when there is no current page, the user cancels a name prompt,
    /// the server call fails, or the script cannot be fetched or opened in a tab.
    /// </summary>
    public async Task<bool> EditPageJS(string sType)
    {
      var CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
      if (CurrentPage == null)
      {
        await MessageBoxAsync.Show(this.Handle, "Error retrieving page details. Browser unavailable.", "Presto",
          MessageBoxButtons.OK, MessageBoxIcon.None );
        return false;
      }
      var nJsId = 0;
      if (sType == "D")
      {
        nJsId = CurrentPage.Options.nJsId;
      }
      else
      {
        nJsId = CurrentPage.Options.nMobileJsId;
      }
      var sCustomizationName = CurrentPage.Options.PageDescription;
      // A blank page description cannot serve as the script name, so the user is asked for one
      // before any server call.
      if (sCustomizationName.Trim() == string.Empty)
      {
        using CIfsRenameForm IfsForm = new CIfsRenameForm(CurrentPage.Options.PageDescription, "JavaScript name can't be empty");
        if (await IfsForm.ShowDialogAsync() != DialogResult.OK)
        {
          return false;
        }
        sCustomizationName = IfsForm.FileName;
      }
      if (nJsId == 0)
      {
        // Retries while the id is 0 and no error remains: an EXIST reply clears the error and asks
        // for a new name, so the loop tries again; any other error leaves the loop with the
        // message still set for the check below.
        do
        {
          nJsId = CPrestoConv.Instance.AddScreenJS(CurrentPage.PageID, sType, sCustomizationName);
          if (nJsId == 0 && CPrestoConv.Instance.sLastCommError == "EXIST")
          {
            CPrestoConv.Instance.sLastCommError = string.Empty;
            using CIfsRenameForm IfsForm = new CIfsRenameForm(CurrentPage.Options.PageDescription, "JavaScript name is in use, please specify a different JavaScript name");
            if (await IfsForm.ShowDialogAsync() != DialogResult.OK)
            {
              return false;
            }
            sCustomizationName = IfsForm.FileName;
          }
        } while (nJsId == 0 && CPrestoConv.Instance.sLastCommError == string.Empty);

        if (nJsId == 0)
        {
          await MessageBoxAsync.Show(this.Handle, CPrestoConv.Instance.sLastCommError, "Presto",
            MessageBoxButtons.OK, MessageBoxIcon.None);
          return false;
        }

        // Empty text is saved first; the page options are then updated, written back and
        // refreshed, and only after that is the template text saved to the same id.
        CPrestoConv.Instance.SaveScreenJS("", nJsId);
        if (sType == "D")
        {
          CurrentPage.Options.nJsId = nJsId;
          CurrentPage.Options.sJsDescription = sCustomizationName;
        }
        else
        {
          CurrentPage.Options.nMobileJsId = nJsId;
          CurrentPage.Options.sMobileJsDescription = sCustomizationName;
        }
        CPrestoWebBrowser.SetCurrentPage(CurrentPage);
        await SoftRefreshPanel();
        string sFileText;
        // Uses base.js from the config folder as the template when it exists, otherwise a
        // three-line header; the placeholders are filled in either case.
        string sScriptTemplate = CSystemConstant.CONFIG_FILE_PATH + "base.js";
        if (File.Exists(sScriptTemplate))
        {
          sFileText = File.ReadAllText(sScriptTemplate);
        }
        else
        {
          var sb = new StringBuilder();
          sb.AppendLine($"// Custom JavaScript for \"{{PAGE}}\"");
          sb.AppendLine( "// Created by: {PROFILE}" );
          sb.AppendLine( "// Created on: {DATE}" ).AppendLine();
          sFileText = sb.ToString();
        }

        // {PROFILE}, {DATE} and {PAGE} become the profile name, the local time formatted by the
        // current culture, and the page description.
        sFileText = sFileText.Replace( "{PROFILE}", CPrestoConv.Instance.Profile );
        sFileText = sFileText.Replace( "{DATE}", DateTime.Now.ToString() );
        sFileText = sFileText.Replace( "{PAGE}", CurrentPage.Options.PageDescription );
        // With UseAPI on, each CRLF pair becomes a single LF before saving, so a template line
        // ending in CR LF is saved ending in LF only.
        if (CIdeConfigManager.LoadedConfig.UseAPI)
        {
          sFileText = sFileText.Replace( "\r\n", "\n" );
        }
        CPrestoConv.Instance.SaveScreenJS( sFileText, nJsId );
      }

      // Both the newly created and the existing case end here: the script is fetched by id and
      // opened in an editor tab.
      var JSFile = CPrestoConv.Instance.GetJavascript(nJsId);
      if (JSFile != null)
      {
        if (!ShowPage(JSFile))
        {
          await MessageBoxAsync.Show(this.Handle, "JavaScript customization could not be opened.", "Edit JavaScript Error",
            MessageBoxButtons.OK, MessageBoxIcon.None );
          return false;
        }
      }
      else
      {
        await MessageBoxAsync.Show(this.Handle, "JavaScript customization could not be retrieved.", "Edit JavaScript Error",
          MessageBoxButtons.OK, MessageBoxIcon.None );
        return false;
      }
      return true;
    }

    /// <summary>
    /// Searches the controls of every tab for a JavaScript editor whose customization id equals the
    /// current page's default nJsId; the mobile id is not compared. Returns the first match, or
    /// null when none matches.
    /// </summary>
    private async Task<CScintillaJSDocTab> GetJSDocTab()
    {
      CPrestoPanel CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();

      foreach (TabPage TabPage in tabControlMain.TabPages)
      {
        foreach (Control Control in TabPage.Controls)
        {
          if (Control is CScintillaJSDocTab)
          {
            CScintillaJSDocTab JsDocTab = (CScintillaJSDocTab)Control;

            if (JsDocTab != null && CurrentPage?.Options?.nJsId == JsDocTab.nCustomization)
            {
              return JsDocTab;
            }
          }
        }
      }
      return null;
    }

    public async void editButton_Click( object sender, EventArgs e )
    {
      await OnEditButton();
    }
    /// <summary>
    /// Edits the HTML customization for whichever mode is current.
    /// </summary>
    public async Task OnEditButton()
    {
      await CreateEditCustomHtml( PageMode );
    }

    /// <summary>
    /// Opens the custom HTML for the current page, first creating it from the page's live HTML when
    /// none exists. Returns false without a message when the browser is not ready, is busy or has
    /// no page, or when a transformation is attached without custom HTML.
    /// </summary>
    public async Task<bool> CreateEditCustomHtml(string sType)
    {
      var CurrentPage = await CPrestoWebBrowser.GetCurrentPageAsync();
      if (!CPrestoWebBrowser.IsReady || CPrestoWebBrowser.IsBusy || CurrentPage == null)
      {
        return false;
      }
      int nHtmlId = CurrentPage.Options.nHtmlId;
      int nTransformationId = CurrentPage.Options.nTransformationId;

      // The ids tested here come from PageMode, while the sType argument decides which option
      // field is written and read below.
      if (PageMode == "M")
      {
        nHtmlId = CurrentPage.Options.nMobileHtmlId;
        nTransformationId = CurrentPage.Options.nMobileTransformationId;
      }
      // A page with a transformation but no custom HTML is not handled here, so the call ends with
      // false.
      if (nTransformationId != 0 && nHtmlId == 0)
      {
        return false;
      }

      CPageID PageId = CurrentPage.PageID;
      PanelOptions Options = CurrentPage.Options;
      bool bChanges = false;
      string sCustomizationName = CurrentPage.Options.PageDescription;
      if (nHtmlId == 0)
      {
        if (sCustomizationName.Trim() == string.Empty)
        {
          using CIfsRenameForm IfsForm = new CIfsRenameForm(CurrentPage.Options.PageDescription, "Custom HTML name can't be empty");

          if (await IfsForm.ShowDialogAsync() != DialogResult.OK)
          {
            return false;
          }
          sCustomizationName = IfsForm.FileName;
        }

        // Asks the page script for its HTML as a tagged string, then pulls the screensize,
        // rawscreen and html values out of it.
        string pageHtmlResult = await CPrestoWebBrowser.InvokePrestoScript("VPUI_GetPageHtml") as string;
        if (pageHtmlResult == null)
        {
          await MessageBoxAsync.Show(this.Handle, "Error retrieving page HTML", "Presto",
          MessageBoxButtons.OK, MessageBoxIcon.None );
          return false;
        }
        var sScreenSize = CUtilityApi.GetValueFromTag( "screensize", pageHtmlResult );
        var sRawScreen = CUtilityApi.GetValueFromTag( "rawscreen", pageHtmlResult );
        var sHtml = CUtilityApi.GetValueFromTag( "html", pageHtmlResult );
        var nPageId = PageId.nKey;
        var nPageSequence = PageId.nSequence;

        // The HTML is cleaned using the screen size before upload, and a missing raw screen is
        // sent as an empty string.
        sHtml = Meldator.HelperClasses.HtmlCleaner.CleanHtml(sHtml, sScreenSize);
        if (sRawScreen == null)
        {
          sRawScreen = string.Empty;
        }

        int nAddedHtmlId = 0;
        // Same retry pattern as for JavaScript: EXIST clears the error and asks for another name,
        // and any other error ends the loop. nPageSequence is passed by ref, so AddHtml can change
        // it between retries.
        do
        {
          nAddedHtmlId = CPrestoConv.Instance.AddHtml(sHtml, nPageId,
            ref nPageSequence, sScreenSize, sRawScreen, sType, sCustomizationName);
          if (nAddedHtmlId == 0 && CPrestoConv.Instance.sLastCommError == "EXIST")
          {
            CPrestoConv.Instance.sLastCommError = string.Empty;
            using CIfsRenameForm IfsForm = new CIfsRenameForm(CurrentPage.Options.PageDescription, "Custom HTML name is in use, please specify a different name");

            if (await IfsForm.ShowDialogAsync() != DialogResult.OK)
            {
              return false;
            }
            sCustomizationName = IfsForm.FileName;
          }
        } while (nAddedHtmlId == 0 && CPrestoConv.Instance.sLastCommError == string.Empty);

        if (nAddedHtmlId == 0)
        {
          await MessageBoxAsync.Show(this.Handle, CPrestoConv.Instance.sLastCommError, "Presto",
          MessageBoxButtons.OK, MessageBoxIcon.None);
          return false;
        }

        // bChanges records that a new HTML id was stored, so once the customization is fetched its
        // description is copied into the options and the panel is refreshed.
        bChanges = true;
        if (sType == "D")
        {
          Options.nHtmlId = nAddedHtmlId;
          CurrentPage.Options.nHtmlId = nAddedHtmlId;
        }
        else
        {
          Options.nMobileHtmlId = nAddedHtmlId;
          CurrentPage.Options.nMobileHtmlId = nAddedHtmlId;
        }
        CPrestoWebBrowser.SetCurrentPage(CurrentPage);

        this.toolStripButton_Edit.Text = "Edit HTML Customization";
      }
      CPrestoCustomHtmlPage Html;
      if (sType == "D")
      {
        Html = CPrestoConv.Instance.GetHtml(Options.nHtmlId);
      }
      else
      {
        Html = CPrestoConv.Instance.GetHtml(Options.nMobileHtmlId);
      }
      if (Html != null)
      {
        // Only a newly created customization copies its description and refreshes the panel;
        // opening an existing one just shows its tab.
        if (bChanges)
        {
          if (sType == "D")
          {
            Options.sHtmlDescription = Html.Description;
          }
          else
          {
            Options.sMobileHtmlDescription = Html.Description;
          }
          await SoftRefreshPanel();
        }
        if (!this.ShowPage( Html ))
        {
          await MessageBoxAsync.Show(this.Handle, "HTML customization could not be opened",
            "Edit HTML Error", MessageBoxButtons.OK, MessageBoxIcon.None );
          return false;
        }
      }
      else
      {
        await MessageBoxAsync.Show(this.Handle, "HTML customization could not be found",
          "Edit HTML Error", MessageBoxButtons.OK, MessageBoxIcon.None );
        return false;
      }
      return true;
    }
    /// <summary>
    /// Asks the page script for its version and returns true only on an exact string match with the
    /// required version. A null response returns false with no dialog; a missing or different
    /// version shows the mismatch dialog and returns false, reporting UNKNOWN when no version tag
    /// was found.
    /// </summary>
    public async Task<bool> CheckVersion()
    {
      //Version check
      string sScriptVersionResponse = await CPrestoWebBrowser.InvokePrestoScript("CheckVersion") as string;

      if (sScriptVersionResponse == null)
      {
        return false;
      }
      string sScriptVersion = CUtilityApi.GetValueFromTag( "ScriptVersion", sScriptVersionResponse );
      if (sScriptVersion == null || sScriptVersion != "5.16")
      {
        if (sScriptVersion == null)
        {
          sScriptVersion = "UNKNOWN";
        }
        using (VersionError ve = new VersionError())
        {
          ve.sWarningMessage = "There is a mismatch on the Presto JavaScript file and may require an upgrade of the Presto client or IBM" +
            " i components. Another possible cause is the environment connection URL (port number) is pointing to the wrong " +
            "(older) version. This can be corrected from the Connections menu. The loaded Presto JavaScript file is version "
            + sScriptVersion + ", whereas you are using a client which requires version 5.16. You can go to the KB article noted" +
            " below to find out how to verify the Presto release levels and how to download the latest versions.";
          await ve.ShowDialogAsync();
        }
        return false;
      }
      return true;
    }

    /// <summary>
    /// Builds the window title from the short version. When connected it appends ' - name
    /// (server)', then the selected tab text, ' (Debug)' in debug, and the page key if set, in that
    /// order; otherwise it appends ' - Not Connected'.
    /// </summary>
    private void UpdateTitle()
    {
      string sTitle = "Presto " + CUtilityApi.sVersionShort;

      if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
      {
        sTitle = sTitle + " - " + CConnectionList.CurrentConnection.sName + " (" + CConnectionList.CurrentConnection.sServerLocation + ")";

        if (tabControlMain.SelectedTab != null)
        {
          sTitle = sTitle + " - " + tabControlMain.SelectedTab.Text;
        }
        if (m_bInDebug)
        {
          sTitle = sTitle + " (Debug)";
        }
        if (!string.IsNullOrEmpty(PageKeyText))
        {
          sTitle = sTitle + " - " + PageKeyText;
        }
      }
      else
      {
        sTitle += " - Not Connected";
      }
      this.Text = sTitle;
    }

    private async void homeButton_Click(object sender, EventArgs e)
    {
      await ReloadSession();
    }
    /// <summary>
    /// Reloads the default environment config, and if that fails the whole session is ended.
    /// Otherwise an open Settings tab is refreshed, which relies on its first control being a
    /// wrapper whose first control is the settings form.
    /// </summary>
    private async Task ReloadSettingsForm()
    {
      // reload settings
      if (!CEnvConfigManager.ReloadDefaultConfig())
      {
        await EndSession();
        return;
      }

      var SettingsPage = FindTabPageByTitle( "Settings" );
      if (SettingsPage != null)
      {
        await ((SettingsPage.Controls[0] as FormWrapperUserControl).Controls[0] as SettingsContainerForm).RefreshTabs();
      }
    }
    /// <summary>
    /// Reloads the session in order: stop if the settings tab is busy, validate the grid, switch to
    /// the active page, leave design mode, load the home URL, and reload settings unless running
    /// with offline settings. m_bSessionIsReloading is set for the run and cleared when grid
    /// validation or the page switch fails, and at the end.
    /// </summary>
    public async Task ReloadSession()
    {
      // Verify that the settings form is not busy
      if (IsSettingsTabBusy())
      {
        return;
      }

      m_bSessionIsReloading = true;

      if (!await ValidateGrid())
      {
        m_bSessionIsReloading = false;
        return;
      }

      if (!await SwitchToActivePage())
      {
        m_bSessionIsReloading = false;
        return;
      }
      m_bInDesignMode = false;

      if (!await ShowHomeUrl())
      {
        return;
      }

      if (!m_bIsOfflineSettings)
      {
        await ReloadSettingsForm();
      }
      m_bSessionIsReloading = false;
    }
    /// <summary>
    /// Tears the session down: marks it unloaded, resets the forms, cancels and drops the
    /// background library worker, hides the loading dialog (which re-enables menus), restores the
    /// cursor, closes the settings tab, clears the browser page and closes the connection last.
    /// </summary>
    public async Task EndSession()
    {
      await SetSessionLoaded( false );
      m_Forms.ResetSystem();
      if( m_BackgroundGetLibraryWorker != null )
      {
        m_BackgroundGetLibraryWorker.CancelAsync();
        m_BackgroundGetLibraryWorker = null;
      }
      this.HideLoadingDialog();
      Cursor = Cursors.Default;

      CloseTabByName("TabPageSettings");
      CPrestoWebBrowser.ClearPage();
      CPrestoConv.CloseConv();
    }

    public void EnableMenus(bool bEnable)
    {
      fileToolStripMenuItem.Enabled = bEnable;
      editToolStripMenuItem.Enabled = bEnable;
      viewToolStripMenuItem.Enabled = bEnable;
      toolToolStripMenuItem.Enabled = bEnable;
      adminToolStripMenuItem.Enabled = bEnable;
      windowsToolStripMenuItem.Enabled = bEnable;
    }
    /// <summary>
    /// The bar is shown only if not already visible, but menus are disabled on every call; calls
    /// are not counted, so one HideLoadingDialog undoes any number of shows.
    /// </summary>
    public void ShowLoadingDialog()
    {
      if (!m_loadingDlg.Visible)
      {
        m_loadingDlg.ShowLoadingBar();
      }
      EnableMenus(false);
    }
    public void HideLoadingDialog()
    {
      if (m_loadingDlg.Visible)
      {
        m_loadingDlg.CloseLoadingBar();
      }
      EnableMenus(true);
    }

    /// <summary>
    /// Shows the new-features dialog once per run unless forced, recreating the form first if an
    /// earlier showing disposed it. The flag is set after the dialog closes, even for a forced
    /// showing.
    /// </summary>
    public async Task ShowNewFeaturesDialog(bool bShowItAnyway = false)
    {
      if (bShowItAnyway || (!m_bNewFeaturesAlreadyShown && m_NewFeaturesForm.ShouldShow()))
      {
        if (m_NewFeaturesForm.IsDisposed)
        {
          m_NewFeaturesForm = new NewFeaturesForm();
        }
        await m_NewFeaturesForm.ShowDialogAsync();
        m_bNewFeaturesAlreadyShown = true;
      }
    }

    /// <summary>
    /// Adding any macro enables the play button.
    /// </summary>
    public void AddMacro( CMacro Macro )
    {
      m_MacroManager.AddMacro( Macro );
      toolStripButtonMacroPlay.Enabled = true;
    }

    private async void originalScreenButton_Click( object sender, EventArgs e )
    {
      await CPrestoWebBrowser.InvokePrestoScript("ToggleSource");
    }

    /// <summary>
    /// Select all goes to the focused editor box and to the green screen if focused; both checks
    /// run, so focus alone decides which receives it.
    /// </summary>
    private void selectAllToolStripMenuItem_Click( object sender, EventArgs e )
    {
      if(CurrentScintillBox != null && CurrentScintillBox.Focused )
      {
        CurrentScintillBox.SelectAll();
      }
      if( m_Forms.GreenScreen.Focused )
      {
        m_Forms.GreenScreen.SelectAll();
      }
    }

    private async void editScreenToolStripMenuItem_Click( object sender, EventArgs e )
    {
      await OnEditButton();
    }

    /// <summary>
    /// Menu items call the matching button handlers so both paths behave the same.
    /// </summary>
    private void originalScreenToolStripMenuItem_Click( object sender, EventArgs e )
    {
      originalScreenButton_Click( sender, e );
    }

    private async void refreshToolStripMenuItem_Click( object sender, EventArgs e )
    {
      await RefreshPanel();
    }

    private void homeToolStripMenuItem_Click( object sender, EventArgs e )
    {
      homeButton_Click( sender, e );
    }

    private void closeMenuItem_Click( object sender, EventArgs e )
    {
      CloseTab(m_ContextPage, true, false);
    }

    /// <summary>
    /// Closes every tab except the active page, the visual editor and the optional ExceptPage,
    /// without forcing. With bAllowCancel the first cancelled close stops the loop and returns
    /// false, leaving later tabs open and the selection unchanged; otherwise cancelled tabs stay
    /// and the loop goes on. On completion ExceptPage, or else the active page, is selected.
    /// </summary>
    private bool CloseAllTabs(bool bAllowCancel, TabPage ExceptPage = null)
    {
      foreach (TabPage Tab in tabControlMain.TabPages)
      {
        if( Tab != tabPageActivePage && Tab != tabPageVE && Tab != ExceptPage )
        {
          if (!CloseTab(Tab, false, false) && bAllowCancel)
          {
            return false;
          }
        }
      }
      if (ExceptPage != null)
      {
        this.tabControlMain.SelectedTab = ExceptPage;
      }
      else
      {
        this.tabControlMain.SelectedTab = tabPageActivePage;
      }
      return true;
    }

    /// <summary>
    /// Editor tabs go through the document close path, which can prompt and be cancelled; other
    /// tabs are closed by name. bForceClose only reaches editor tabs.
    /// </summary>
    private bool CloseTab(TabPage CurrentTab, bool bResetToActive, bool bForceClose)
    {
      bool result = true;
      CScintillaDocTab ScintillaTab = CurrentTab as CScintillaDocTab;
      if (ScintillaTab != null)
      {
        result = CloseTab(ScintillaTab, bResetToActive, bForceClose);
      }
      else
      {
        result = CloseTabByName(CurrentTab.Name);
        if (result && bResetToActive)
        {
          this.tabControlMain.SelectedTab = tabPageActivePage;
        }
      }
      return result;
    }

    /// <summary>
    /// ClosePage decides whether the editor may close; any result but Cancel removes the tab and
    /// its Windows menu entry and returns true. A null tab returns false.
    /// </summary>
    private bool CloseTab(CScintillaDocTab tab, bool bResetToActive, bool bForceClose)
    {
      if (tab != null && tab.ClosePage(bForceClose) != DialogResult.Cancel)
      {
        DeleteTab(tab);
        if (bResetToActive)
        {
          this.tabControlMain.SelectedTab = tabPageActivePage;
        }
        return true;
      }
      return false;
    }

    private void DeleteTab( CScintillaDocTab tab )
    {
      if( tab != null )
      {
        this.tabControlMain.TabPages.Remove( tab );
        DeletePageInWindowsMenuStrip( tab );
      }
    }

    /// <summary>
    /// Closes each editor tab whose server, type and id match. With bSaveContent false the editor's
    /// current text is first marked as its save point, so it no longer counts as modified and
    /// closes without keeping the edits.
    /// </summary>
    public void CloseTab(string server, ECustomizationType Type, int nCustomization, bool bSaveContent, bool bResetToActive, bool bForceClose)
    {
      foreach (TabPage TabPage in tabControlMain.TabPages)
      {
        if (TabPage is CScintillaDocTab)
        {
          CScintillaDocTab ScintillaTab = TabPage as CScintillaDocTab;

          if (ScintillaTab.IsMatch(server, Type, nCustomization))
          {
            if (bSaveContent == false)
            {
              ScintillaTab.ScintillaBox.ScintillaControlObject.SetSavePoint();
            }
            CloseTab(ScintillaTab, bResetToActive, bForceClose);
          }
        }
      }
    }

    private async void saveMenuItem_Click( object sender, EventArgs e )
    {
      await saveDocTab(m_ContextPage);
    }

    /// <summary>
    /// Saves one tab: the visual editor tab saves element properties, an editor tab saves its
    /// document, and anything else, including null, only changes the cursor. After a document save
    /// the shared sLastCommError is read: OPEN and WRITE get fixed messages, and any other
    /// non-empty text is shown as is.
    /// </summary>
    private async Task saveDocTab(TabPage Page)
    {
      Cursor.Current = Cursors.WaitCursor;
      if (Page == tabPageVE)
      {
        await m_Forms.ElementProperties.Save();
      }
      else
      {
        CScintillaDocTab CurrentDocTab = Page as CScintillaDocTab;
        if (CurrentDocTab != null)
        {
          CurrentDocTab.SaveDocument();
          string sResult = CPrestoConv.Instance.sLastCommError.Trim();
          if (sResult == "OPEN")
          {
            await MessageBoxAsync.Show(this.Handle, "Unable to open file.\nPlease check if you have enough permissions and try again.", "Presto",
              MessageBoxButtons.OK, MessageBoxIcon.Hand );
          }
          else if (sResult == "WRITE")
          {
            await MessageBoxAsync.Show(this.Handle, "Unable to save changes.\nWe've tried our best to make a backup copy of the file" +
              ", which can be found in the same folder, where original file is located.", "Presto", MessageBoxButtons.OK, MessageBoxIcon.Hand );
          }
          else if (sResult != string.Empty)
          {
            await MessageBoxAsync.Show(this.Handle, sResult, "Presto", MessageBoxButtons.OK, MessageBoxIcon.Hand );
          }
        }
      }
      Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// Finds the tab under the click by testing each tab rectangle and stores it in m_ContextPage
    /// for the context menu handlers; a click outside every tab leaves the earlier value. A
    /// right-click on either fixed tab shows no menu.
    /// </summary>
    private void tabControlMain_MouseClick( object sender, MouseEventArgs e )
    {
      Cursor.Current = Cursors.WaitCursor;
      Point MyPoint = e.Location;
      for (int i = 0; i < tabControlMain.TabCount; i++)
      {
        if (this.tabControlMain.GetTabRect(i).Contains(MyPoint))
        {
          m_ContextPage = tabControlMain.TabPages[i];
          break;
        }
      }

      if (e.Button == MouseButtons.Right)
      {
        //no context menu for fixed tabs - active UI and visual modeler
        if (m_ContextPage == tabPageActivePage || m_ContextPage == tabPageVE)
        {
          return;
        }
        ConditionTabContextMenuOptions(m_ContextPage);
        //we can not close all other tabs when it is not allowed to close main/active tab and visual editor tab
        this.closeAllButThisToolStripMenuItem.Enabled = (this.tabControlMain.TabPages.Count > 3);
        this.contextMenuStripTabPage.Show(this.tabControlMain, e.Location);
      }
    }

    /// <summary>
    /// Enables context menu items by tab kind: general editor tabs allow rename and delete, HTML
    /// and JavaScript tabs allow rename and download, and other tabs only allow close. Fixed-name
    /// system files then turn rename and delete off and save on, whatever their kind.
    /// </summary>
    private void ConditionTabContextMenuOptions(TabPage ClickedTabPage)
    {
      if(ClickedTabPage is CScintillaGenDocTab)
      {
        renameToolStripMenuItem.Enabled = true;
        deletePageToolStripMenuItem.Enabled = true;
        this.saveMenuItem.Enabled = true;
        this.closeToolStripMenuItem.Enabled = true;
        this.downloadPageToolStripMenuItem.Enabled = false;
      }
      else if(ClickedTabPage is CScintillaHTMLDocTab ||
        ClickedTabPage is CScintillaJSDocTab)
      {
        renameToolStripMenuItem.Enabled = true;
        deletePageToolStripMenuItem.Enabled = false;
        this.saveMenuItem.Enabled = true;
        this.closeToolStripMenuItem.Enabled = true;
        this.downloadPageToolStripMenuItem.Enabled = true;
      }
      else
      {
        renameToolStripMenuItem.Enabled = false;
        deletePageToolStripMenuItem.Enabled = false;
        this.saveMenuItem.Enabled = false;
        this.closeToolStripMenuItem.Enabled = true;
        this.downloadPageToolStripMenuItem.Enabled = false;
      }

      if (ClickedTabPage.Text == "config.bws" ||
          ClickedTabPage.Text == "layout.html" ||
          ClickedTabPage.Text == "layout_mobile.html" ||
          ClickedTabPage.Text == "stylesheet.css" ||
          ClickedTabPage.Text == "stylesheet_mobile.css" ||
          ClickedTabPage.Text == "StyleSheetIE.css" ||
          ClickedTabPage.Text == "theme.css")
      {
        renameToolStripMenuItem.Enabled = false;
        deletePageToolStripMenuItem.Enabled = false;
        this.saveMenuItem.Enabled = true;
        this.closeToolStripMenuItem.Enabled = true;
      }
    }

    private void aboutToolStripMenuItem_Click( object sender, EventArgs e )
    {
      CAboutDialog CurrentDialog = new CAboutDialog();
      CurrentDialog.ShowDialog(this);
    }

    private void closeToolStripMenuItem_Click( object sender, EventArgs e )
    {
      CloseTab(this.tabControlMain.SelectedTab, true, false);
    }

    /// <summary>
    /// Walks every tab; tabs that are not editor tabs become null and saveDocTab skips them, so the
    /// visual editor tab is not saved here. Each save is awaited, so they run one at a time.
    /// </summary>
    private async void saveAllToolStripMenuItem_Click( object sender, EventArgs e )
    {
      foreach (TabPage Page in tabControlMain.TabPages)
      {
        CScintillaDocTab CurrentDocTab = Page as CScintillaDocTab;
        await saveDocTab(CurrentDocTab);
      }
    }

  }
}
