/*
 * Shows one page's description, its original screen and each attached customization in a tab of
 * its own, and lets the user rename the page, attach a customization or detach one. SetPage
 * fetches the page's PanelOptions on a BackgroundWorker. The completion handler stores them in
 * m_Options and calls BuildPage, which adds or removes tabs according to which customization ids
 * are nonzero and which option texts are non-empty. Each customization tab hosts an EditCustom
 * inside a FormWrapperUserControl, and that editor's Detach and Renamed events come back here. A
 * rename rebuilds from the cached options, while a detach removes the customization on the server
 * and calls SetPage again to refetch.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using WebViewManager;

namespace Meldator.Forms
{
    /// <summary>
    /// Form used for displaying a portal category and the page customizations and 
    /// clearly showing what order the page customizations have in applying to a page
    /// </summary>
    public partial class EditPage : Form
    {
        #region Member Data
        /// <summary>
        /// The page being displayed
        /// </summary>
        private CPageID m_Page;

        /// <summary>
        /// Page options given to us by the server
        /// </summary>
        private PanelOptions m_Options;
        #endregion

        /// <summary>
        /// Signature for PageModified, which receives the description held before the save and the
        /// one just sent to the server.
        /// </summary>
        public delegate void PageModifiedHandler(string sOldName, string sNewName);

        /// <summary>
        /// Raised only by buttonSave_Click, after UpdatePanelDescription returns; the
        /// null-conditional invoke means no subscriber is required.
        /// </summary>
        public event PageModifiedHandler PageModified;

        #region Constructor Methods

        /// <summary>
        /// Builds the controls and starts loading Page at once; the tabs fill in later, when the
        /// background fetch completes, not when the constructor returns.
        /// </summary>
        public EditPage(CPageID Page)
        {
            InitializeComponent();

            SetPage(Page);
        }

        /// <summary>
        /// Leaves m_Page and m_Options unset, so SetPage must run before Update Description, Attach
        /// or any rebuild, because all of them read those fields.
        /// </summary>
        public EditPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Removes every tab, the Page tab included; BuildPage re-adds tabPage1 when it is missing,
        /// so a later SetPage restores the layout.
        /// </summary>
        public void ClearPage()
        {
            tabControlPageCustomizations.TabPages.Clear();
        }
        #endregion

        /// <summary>
        /// Description last loaded from the server or last saved; it is passed as the old name in
        /// PageModified and replaced after each save.
        /// </summary>
        private string m_sCurrentPageDescription = "";

        /// <summary>
        /// A null page is ignored and the current display stays as it is.
        /// </summary>
        public void SetPage(CPageID Page)
        {
            if (Page == null)
            {
                return;
            }
            // Assigned before the fetch starts, so handlers that run during the fetch already see
            // the new page while m_Options still holds the previous page's data.
            m_Page = Page;
            // Reset by BuildPage on success or by the completion handler on error.
            Cursor = Cursors.WaitCursor;
            SelectRowArgs args = new SelectRowArgs();
            args.Page = Page;
            // Each call creates a new worker and none is cancelled, so overlapping calls each
            // rebuild the page when they finish, in whatever order that happens.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (SelectRowWorker_DoWork);
            worker.RunWorkerCompleted += (SelectRowWorker_RunWorkerCompleted);
            worker.RunWorkerAsync(args);
        }

        /// <summary>
        /// Carries the requested page into the worker and the fetched options back out through
        /// e.Result.
        /// </summary>
        private class SelectRowArgs
        {
            public CPageID Page;
            public PanelOptions Options;
        }

        /// <summary>
        /// Runs on a thread-pool thread and touches no controls; an exception from GetPanelOptions
        /// is caught by BackgroundWorker and arrives as e.Error in the completion handler.
        /// </summary>
        private void SelectRowWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            SelectRowArgs args = e.Argument as SelectRowArgs;
            args.Options = CPrestoConv.Instance.GetPanelOptions(args.Page);
            e.Result = args;
        }

        /// <summary>
        /// Runs on the UI thread; on error it only shows the message, so m_Options and the tabs
        /// from the previous load stay in place.
        /// </summary>
        private void SelectRowWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(this, e.Error.Message, "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }
            SelectRowArgs args = e.Result as SelectRowArgs;
            m_Options = args.Options;
            // Passing true overwrites the description box and the stored description and rebuilds
            // the editor on every customization tab.
            BuildPage(true);
        }

        /// <summary>
        /// With bReloadSelectedContent false, the description text is kept and the editor on the
        /// currently selected tab is left untouched, while the editors on all other visible
        /// customization tabs are recreated. The Page tab and the original-screen view are rebuilt
        /// on every call either way.
        /// </summary>
        private void BuildPage(bool bReloadSelectedContent)
        {
            if (bReloadSelectedContent)
            {
                textBoxDescription.Text = m_Options.PageDescription;
                m_sCurrentPageDescription = m_Options.PageDescription;
            }

            // Suspended so that the many tab adds and removes below cost one layout pass at
            // ResumeLayout.
            tabControlPageCustomizations.SuspendLayout();

            // Restores the Page tab after ClearPage has removed it.
            if (tabControlPageCustomizations.TabPages.IndexOf(tabPage1) == -1)
            {
                tabControlPageCustomizations.Controls.Add(tabPage1);
            }
            //whatever is orginial screen launch/mobilization datat is stored in m_Options.RawScreen so use it to display the original screen content
            if (!(m_Options.IsOa) && m_Options.RawScreen.Length > 0)
            {
                // The stored raw screen is shown only for a non-OA page with a non-empty
                // RawScreen; an OA page always takes the else branch, even when RawScreen has
                // content.
                CGreenScreenForm orignalScreenDisplay = new CGreenScreenForm(this);
                formWrapperOriginalScreen.EmbedForm(orignalScreenDisplay);
                orignalScreenDisplay.ShowGreenScreen(m_Options);
            }
            else //don't have the original screen content so just show OA
            {
                CGreenScreenForm orignalScreenDisplay = new CGreenScreenForm(this);
                formWrapperOriginalScreen.EmbedForm(orignalScreenDisplay);
                orignalScreenDisplay.ShowOAScreen(m_Options.ScreenWidth, "OA Screen");
            }

            // An option tab appears only while its text is non-empty, and the IndexOf guard keeps
            // a rebuild from adding the same tab twice.
            if (m_Options.PageCustomizations != string.Empty)
            {
                if (tabControlPageCustomizations.TabPages.IndexOf(PageOptionsTab) == -1)
                {
                    tabControlPageCustomizations.TabPages.Add(PageOptionsTab);
                }
                PageOptionsBox.Text = m_Options.PageCustomizations;
            }
            else
            {
                tabControlPageCustomizations.TabPages.Remove(PageOptionsTab);
            }

            if (m_Options.MobilePageCustomizations != string.Empty)
            {
                if (tabControlPageCustomizations.TabPages.IndexOf(MobilePageOptionsTab) == -1)
                {
                    tabControlPageCustomizations.TabPages.Add(MobilePageOptionsTab);
                }
                MobilePageOptionsBox.Text = m_Options.MobilePageCustomizations;
            }
            else
            {
                tabControlPageCustomizations.TabPages.Remove(MobilePageOptionsTab);
            }

            #region Html Control

            // A zero id removes the HTML tab and any nonzero id shows it. The editor is rebuilt on
            // a full reload, or whenever this tab is not the selected one, by comparing
            // SelectedIndex with the tab's current position.
            if (m_Options.nHtmlId != 0)
            {
                if (tabControlPageCustomizations.TabPages.IndexOf(HtmlTab) == -1)
                {
                    tabControlPageCustomizations.TabPages.Add(HtmlTab);
                }

                if (bReloadSelectedContent ||
                     tabControlPageCustomizations.SelectedIndex !=
                     tabControlPageCustomizations.TabPages.IndexOf(HtmlTab))
                {
                    // The old wrapper is cleared first so that the tab holds a single editor.
                    if (HtmlTab.HasChildren)
                    {
                        HtmlTab.Controls.Clear();
                    }

                    // "D" here and "M" in the mobile sections are the same mode letters
                    // DetachHandler chooses between when it removes a customization.
                    CustomizationLink HtmlCustomization = new CustomizationLink(m_Page, ECustomizationType.Html, m_Options.nHtmlId, m_Options.PageDescription, "D");
                    EditCustom HtmlControl = new EditCustom(HtmlCustomization, EditCustom.eMode.Pages);
                    // Both events return to this form: Detach removes and refetches, and Renamed
                    // rebuilds from the cached options.
                    HtmlControl.Detach += DetachHandler;
                    HtmlControl.Renamed += OnRenamed;
                    FormWrapperUserControl wrapper = new FormWrapperUserControl();
                    wrapper.EmbedForm(HtmlControl);
                    wrapper.Dock = DockStyle.Fill;
                    HtmlTab.Controls.Add(wrapper);
                }
            }
            else
            {
                tabControlPageCustomizations.TabPages.Remove(HtmlTab);
            }

            #endregion Html Control

            #region Mobile Html Control

            // Same flow as the HTML section, driven by nMobileHtmlId and passing mode "M".
            if (m_Options.nMobileHtmlId != 0)
            {
                if (tabControlPageCustomizations.TabPages.IndexOf(MobileHtmlTab) == -1)
                {
                    tabControlPageCustomizations.TabPages.Add(MobileHtmlTab);
                }

                if (bReloadSelectedContent ||
                     tabControlPageCustomizations.SelectedIndex !=
                     tabControlPageCustomizations.TabPages.IndexOf(MobileHtmlTab))
                {
                    if (MobileHtmlTab.HasChildren)
                    {
                        MobileHtmlTab.Controls.Clear();
                    }
                    CustomizationLink MobileHtmlCustomization = new CustomizationLink(m_Page, ECustomizationType.Html, m_Options.nMobileHtmlId,
                        m_Options.PageDescription, "M");
                    EditCustom MobileHtmlControl = new EditCustom(MobileHtmlCustomization, EditCustom.eMode.Pages);
                    MobileHtmlControl.Detach += DetachHandler;
                    MobileHtmlControl.Renamed += OnRenamed;
                    FormWrapperUserControl wrapper = new FormWrapperUserControl();
                    wrapper.EmbedForm(MobileHtmlControl);
                    wrapper.Dock = DockStyle.Fill;
                    MobileHtmlTab.Controls.Add(wrapper);
                }
            }
            else
            {
                tabControlPageCustomizations.TabPages.Remove(MobileHtmlTab);
            }

            #endregion Mobile Html Control

            #region Js Control

            // Same pattern for the JavaScript customization, using nJsId and mode "D".
            if (m_Options.nJsId != 0)
            {
                if (tabControlPageCustomizations.TabPages.IndexOf(JsTab) == -1)
                {
                    tabControlPageCustomizations.TabPages.Add(JsTab);
                }

                if (bReloadSelectedContent ||
                     tabControlPageCustomizations.SelectedIndex !=
                     tabControlPageCustomizations.TabPages.IndexOf(JsTab))
                {
                    if (JsTab.HasChildren)
                    {
                        JsTab.Controls.Clear();
                    }

                    CustomizationLink JsCustomization = new CustomizationLink(m_Page, ECustomizationType.Javascript, m_Options.nJsId,
                        m_Options.PageDescription, "D");
                    EditCustom JsControl = new EditCustom(JsCustomization, EditCustom.eMode.Pages);
                    JsControl.Detach += DetachHandler;
                    JsControl.Renamed += OnRenamed;
                    FormWrapperUserControl wrapper = new FormWrapperUserControl();
                    wrapper.EmbedForm(JsControl);
                    wrapper.Dock = DockStyle.Fill;
                    JsTab.Controls.Add(wrapper);
                }
            }
            else
            {
                tabControlPageCustomizations.TabPages.Remove(JsTab);
            }

            #endregion Js Control

            #region Mobile Js Control

            // Same pattern for the mobile JavaScript customization, using nMobileJsId and mode
            // "M".
            if (m_Options.nMobileJsId != 0)
            {
                if (tabControlPageCustomizations.TabPages.IndexOf(MobileJsTab) == -1)
                {
                    tabControlPageCustomizations.TabPages.Add(MobileJsTab);
                }

                if (bReloadSelectedContent ||
                     tabControlPageCustomizations.SelectedIndex !=
                     tabControlPageCustomizations.TabPages.IndexOf(MobileJsTab))
                {
                    if (MobileJsTab.HasChildren)
                    {
                        MobileJsTab.Controls.Clear();
                    }
                    CustomizationLink MobileJsCustomization = new CustomizationLink(m_Page, ECustomizationType.Javascript, m_Options.nMobileJsId,
                        m_Options.PageDescription, "M");
                    EditCustom MobileJsControl = new EditCustom(MobileJsCustomization, EditCustom.eMode.Pages);
                    MobileJsControl.Detach += DetachHandler;
                    MobileJsControl.Renamed += OnRenamed;
                    FormWrapperUserControl wrapper = new FormWrapperUserControl();
                    wrapper.EmbedForm(MobileJsControl);
                    wrapper.Dock = DockStyle.Fill;
                    MobileJsTab.Controls.Add(wrapper);
                }
            }
            else
            {
                tabControlPageCustomizations.TabPages.Remove(MobileJsTab);
            }

            #endregion Mobile Js Control

            #region Trans Control

            // Same pattern for the transformation, using nTransformationId and mode "D".
            if (m_Options.nTransformationId != 0)
            {
                if (tabControlPageCustomizations.TabPages.IndexOf(TransTab) == -1)
                {
                    tabControlPageCustomizations.TabPages.Add(TransTab);
                }

                if (bReloadSelectedContent ||
                     tabControlPageCustomizations.SelectedIndex !=
                     tabControlPageCustomizations.TabPages.IndexOf(TransTab))
                {
                    if (TransTab.HasChildren)
                    {
                        TransTab.Controls.Clear();
                    }

                    CustomizationLink TransCustomization = new CustomizationLink(m_Page, ECustomizationType.Transformation, m_Options.nTransformationId,
                        m_Options.PageDescription, "D");
                    EditCustom TransControl = new EditCustom(TransCustomization, EditCustom.eMode.Pages);
                    TransControl.Detach += DetachHandler;
                    TransControl.Renamed += OnRenamed;
                    FormWrapperUserControl wrapper = new FormWrapperUserControl();
                    wrapper.EmbedForm(TransControl);
                    wrapper.Dock = DockStyle.Fill;
                    TransTab.Controls.Add(wrapper);
                }
            }
            else
            {
                tabControlPageCustomizations.TabPages.Remove(TransTab);
            }


            #endregion Trans Control

            #region Mobile Trans Control

            // Same pattern for the mobile transformation, using nMobileTransformationId and mode
            // "M".
            if (m_Options.nMobileTransformationId != 0)
            {
                if (tabControlPageCustomizations.TabPages.IndexOf(MobileTransTab) == -1)
                {
                    tabControlPageCustomizations.TabPages.Add(MobileTransTab);
                }

                if (bReloadSelectedContent ||
                     tabControlPageCustomizations.SelectedIndex !=
                     tabControlPageCustomizations.TabPages.IndexOf(MobileTransTab))
                {
                    if (MobileTransTab.HasChildren)
                    {
                        MobileTransTab.Controls.Clear();
                    }

                    CustomizationLink MobileTransCustomization = new CustomizationLink(m_Page, ECustomizationType.Transformation, m_Options.nMobileTransformationId,
                        m_Options.PageDescription, "M");
                    EditCustom MobileTransControl = new EditCustom(MobileTransCustomization, EditCustom.eMode.Pages);
                    MobileTransControl.Detach += DetachHandler;
                    MobileTransControl.Renamed += OnRenamed;
                    FormWrapperUserControl wrapper = new FormWrapperUserControl();
                    wrapper.EmbedForm(MobileTransControl);
                    wrapper.Dock = DockStyle.Fill;
                    MobileTransTab.Controls.Add(wrapper);
                }
            }
            else
            {
                tabControlPageCustomizations.TabPages.Remove(MobileTransTab);
            }

            #endregion Mobile Trans Control

            // Applies all of the tab changes above in one layout pass.
            tabControlPageCustomizations.ResumeLayout();

            // Restores the cursor that SetPage set to wait.
            Cursor = Cursors.Default;
        }

        //-------------------------------------------------------------------------
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The text box caps input at 255 characters, and only an exactly empty string is
            // rejected, so whitespace-only text passes.
            string sNewDescription = textBoxDescription.Text;
            if (sNewDescription == string.Empty)
            {
                // The error icon stays until the text changes, when textBoxDescription_TextChanged
                // clears it.
                errorProviderDescription.SetError(textBoxDescription, "Description cannot be left blank");
                return;
            }

            // Called synchronously on the UI thread; if it throws, PageModified is not raised and
            // the stored description is unchanged.
            CPrestoConv.Instance.UpdatePanelDescription(m_Page.sKey, m_Page.sSequence,
                sNewDescription);
            // For example, with "Orders" loaded and "Order entry" saved, subscribers receive
            // ("Orders", "Order entry"), and "Order entry" becomes the old name for the next save.
            PageModified?.Invoke(m_sCurrentPageDescription, sNewDescription);
            m_sCurrentPageDescription = sNewDescription;
        }

        //-------------------------------------------------------------------------
        private void textBoxDescription_TextChanged(object sender, EventArgs e)
        {
            // An empty message hides the error icon.
            errorProviderDescription.SetError(textBoxDescription, "");
        }

        /// <summary>
        /// The new name is ignored; the rebuild reads the cached m_Options without refetching, and
        /// false keeps the selected tab's editor in place.
        /// </summary>
        private void OnRenamed(string sNewName)
        {
            bool bReloadSelectedContent = false;
            BuildPage(bReloadSelectedContent);
        }

        /// <summary>
        /// Declared async void so it can await inside an event handler; exceptions after an await
        /// are raised on the synchronization context, not to the caller.
        /// </summary>
        private async void DetachHandler(CPrestoCustomization Customization)
        {
            // The mode letter comes from the selected tab, not from the customization: any of the
            // four mobile tabs gives "M" and every other tab gives "D".
            string Mode = "D";
            TabPage currentTab = tabControlPageCustomizations.SelectedTab;
            if (new TabPage[] { MobileJsTab, MobileHtmlTab, MobilePageOptionsTab, MobileTransTab }.Contains(currentTab))
            {
                Mode = "M";
            }
            // Only a negative return is treated as failure; zero or any positive value continues.
            if (CPrestoConv.Instance.RemoveCustomization(Customization.Type, Customization.nCustomization,
                m_Page, Mode) < 0)
            {
                _ = await MessageBoxAsync.Show(this.Handle, "The server failed to remove the customization!", "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            // The main panel is refreshed only when the browser currently shows this same page,
            // and a null result skips the refresh.
            var current = await CPrestoWebBrowser.GetCurrentPageAsync();
            if (current?.PageID == m_Page)
            {
                await CMainForm.Main.SoftRefreshPanel();
            }
            // Refetches the options so that the tabs match the server's state after the removal.
            SetPage(m_Page);
        }

        /// <summary>
        /// Opens the attach dialog modally with the current page, its cached options, an empty
        /// string and ECustomizationType.Html. Only an OK result triggers a refetch, so cancelling
        /// leaves the page as it is.
        /// </summary>
        private void AttachCustomization()
        {
            CAttachCustomizationForm attachNew =
            new CAttachCustomizationForm(m_Page, m_Options, "",
            ECustomizationType.Html);
            if (attachNew.ShowDialog() == DialogResult.OK)
            {
                SetPage(m_Page);
            }
        }

        private void buttonAttach_Click(object sender, EventArgs e)
        {
            AttachCustomization();
        }
    }
}
