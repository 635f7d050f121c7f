namespace Meldator {
  using System;
  using System.Windows.Forms;
  using System.Threading.Tasks;
  using Meldator.Forms;

  /// <summary>
  /// Provides access to all of the major, persistent forms, creating them on
  /// demand. In this context, a "major" form is one that is kept around.
  /// </summary>
  public class FormProvider {

    private static FormProvider m_Instance;
    private CMainForm m_Parent;

    private CAutoLoginsForm m_AutoLogins;
    private IdentityEditorForm m_Identities;
    private FindForm m_findDialog;
    private ReplaceForm m_replaceDialog;
    private CPageOptionsForm m_PageOptions;
    private CGreenScreenForm m_GreenScreen;
    private CElementPropertiesForm m_ElementProperties;
    private CTransformationsList m_TransformationList;
    private CPageHTMLForm m_PageHtml;
    private CPaletteForm m_Palette;
    private CManageSqlQueries m_ManageSqlQueries;
    private CCodeSnippetForm m_CodeSnippetForm;

    public static FormProvider Instance {
      get {
        // Created on first use with CMainForm.Main as parent, so the first access must come after
        // the main form exists.
        if (m_Instance == null) {
          m_Instance = new FormProvider(CMainForm.Main);
        }
        return m_Instance;
      }
    }

    private FormProvider(CMainForm Parent) {
      this.m_Parent = Parent;
    }

    /// <summary>
    /// Only the auto-logins and SQL query windows are closed and forgotten here, so the next access
    /// builds them again; every other cached window stays alive.
    /// </summary>
    public void ResetSystem() {
      if (m_AutoLogins != null) {
        m_AutoLogins.Close();
        m_AutoLogins = null;
      }

      if (m_ManageSqlQueries != null) {
        m_ManageSqlQueries.Close();
        m_ManageSqlQueries = null;
      }
    }

    /// <summary>
    /// Returns the singleton object for accessing the AutoLogins dialog.
    /// </summary>
    public CAutoLoginsForm AutoLogins {
      get {
        if (m_AutoLogins == null) {
          // The parent is passed to the constructor and also set as Owner, so the window stays
          // above the main form and closes with it.
          m_AutoLogins = new CAutoLoginsForm(this.m_Parent);
          m_AutoLogins.Owner = this.m_Parent;
          // The form raises this event as it closes, and the cached reference is cleared so the
          // next access builds a new window rather than reusing a closed one.
          m_AutoLogins.AutoLoginsClosingEvent += AutoLoginsClosing;
        }
        return m_AutoLogins;
      }
    }

    private void AutoLoginsClosing() {
      m_AutoLogins = null;
    }


    /// <summary>
    /// Returns the singleton object for accessing the Identity editor.
    /// </summary>
    public async Task<IdentityEditorForm> GetIdentities() {
      // IsDisposed is checked as well as null, so a window that was disposed without raising its
      // closing event is still rebuilt.
      if (m_Identities == null || m_Identities.IsDisposed) {
        CPrestoPanel rootPanel = await CPrestoWebBrowser.GetCurrentPageAsync();
        // With no current page, nothing is built, and the result stays null or keeps an earlier
        // window, so callers must handle a null result.
        if (rootPanel != null) {
          string sScreen = Meldator.HelperClasses.TextHelpers.AddLinesToRawScreen(rootPanel.Options.ScreenWidth, rootPanel.Options.RawScreen);
          CPanelWindowSettings CustomWindowSettings = null;
          // Since these values are coming from javascript, I need to retrieve them from there.
          bool bIsWindow = Convert.ToBoolean(await CPrestoWebBrowser.GetJsVariable("m_bIsWindow"));
          // Window settings are read only when the page script reports a detected window;
          // otherwise null is passed to the editor.
          if (bIsWindow) {
            string sCustomWindowSettings = (await CPrestoWebBrowser.GetJsVariable("DetectedWindow")) as string;
            CustomWindowSettings = CPanelWindowSettings.FromXml(sCustomWindowSettings);
          }
          m_Identities = new IdentityEditorForm(m_Parent,
                  sScreen, CustomWindowSettings, CMainForm.Main.PageMode);
          // Clearing the reference on close means each reopen reads the screen and window settings
          // again from the current page.
          m_Identities.IdentitiesClosingEvent += IdentitiesClosing;
        }
      }
      return m_Identities;
    }

    private void IdentitiesClosing() {
      m_Identities = null;
    }

    /// <summary>
    /// Returns the singleton object for accessing the Find dialog.
    /// </summary>
    public FindForm FindDialog {
      get {
        // This window and the ones below are never cleared after creation, so closing one that
        // disposes itself would leave a disposed instance cached.
        if (m_findDialog == null) {
          m_findDialog = new FindForm();
        }
        return m_findDialog;
      }
    }

    /// <summary>
    /// Returns the singleton object for accessing the Replace dialog.
    /// </summary>
    public ReplaceForm ReplaceDialog {
      get {
        if (m_replaceDialog == null) {
          m_replaceDialog = new ReplaceForm();
        }
        return m_replaceDialog;
      }
    }

    /// <summary>
    /// Returns the singleton object for accessing the PageOptions dialog.
    /// </summary>
    public CPageOptionsForm PageOptions {
      get {
        if (m_PageOptions == null) {
          m_PageOptions = new CPageOptionsForm(this.m_Parent);
        }
        return m_PageOptions;
      }
    }

    /// <summary>
    /// Returns the singleton object for accessing the Green Screen dialog.
    /// </summary>
    public CGreenScreenForm GreenScreen {
      get {
        if (m_GreenScreen == null) {
          m_GreenScreen = new CGreenScreenForm(this.m_Parent);
        }
        return m_GreenScreen;
      }
    }

    /// <summary>
    /// Returns the singleton object for accessing the Properties dialog.
    /// </summary>
    public CElementPropertiesForm ElementProperties {
      get {
        if (m_ElementProperties == null) {
          m_ElementProperties = new CElementPropertiesForm(this.m_Parent);
        }
        return m_ElementProperties;
      }
    }

    /// <summary>
    /// Returns the singleton object for accessing the Transformations List.
    /// </summary>
    public CTransformationsList TransformationsList {
      get {
        if (m_TransformationList == null) {
          m_TransformationList = new CTransformationsList(this.m_Parent);
        }
        return m_TransformationList;
      }
    }

    /// <summary>
    /// Returns the singleton object for accessing the Page HTML dialog.
    /// </summary>
    public CPageHTMLForm PageHtml {
      get {
        if (m_PageHtml == null) {
          m_PageHtml = new CPageHTMLForm(this.m_Parent);
        }
        return m_PageHtml;
      }
    }

    /// <summary>
    /// Returns the singleton object for accessing the Palette dialog.
    /// </summary>
    public CPaletteForm Palette {
      get {
        if (m_Palette == null) {
          m_Palette = new CPaletteForm(this.m_Parent);
        }
        return m_Palette;
      }
    }

    /// <summary>
    /// Returns the singleton object for accessing the Manage SQL Queries dialog.
    /// </summary>
    public CManageSqlQueries ManageSqlQueries {
      get {
        if (m_ManageSqlQueries == null) {
          m_ManageSqlQueries = new CManageSqlQueries(this.m_Parent);
          // FormClosed clears the cache, so a closed SQL queries window is rebuilt on the next
          // access.
          m_ManageSqlQueries.FormClosed += ManageSqlQueries_FormClosed;
        } 
        return m_ManageSqlQueries;
      }
    }

    private void ManageSqlQueries_FormClosed(object sender, FormClosedEventArgs e) {
      m_ManageSqlQueries = null;
    }

    /// <summary>
    /// Returns the singleton object for accessing the code snippet dialog.
    /// </summary>
    public CCodeSnippetForm CodeSnippetForm {
      get {
        if (m_CodeSnippetForm == null) {
          // Unlike the other windows, this one is built with a null parent instead of the main
          // form.
          m_CodeSnippetForm = new CCodeSnippetForm(null);
        }
        return m_CodeSnippetForm;
      }
    }
  }
}
