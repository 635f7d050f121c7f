using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Web.UI.Design;
using System.Windows.Forms;

namespace Meldator.SettingsForms
{
    public class SettingsContainerForm : Form
    {
        private CServerSettingsForm m_ServerSettingsForm;
        private CPanelDetectionForm m_PanelDetectionForm;
        private CEnvSettingsForm m_EnvSettingsForm;
        private SkinEditorForm m_SkinEditorForm;

        private TabPage m_ActiveTabPage;

        #region designer generated
        private IContainer components;
        private ImageList imageList1;
        private FlatTabControl.FlatTabControl tabControl1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsContainerForm));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1 = new FlatTabControl.FlatTabControl();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "settings");
            this.imageList1.Images.SetKeyName(1, "detection");
            this.imageList1.Images.SetKeyName(2, "environment");
            this.imageList1.Images.SetKeyName(3, "local");
            this.imageList1.Images.SetKeyName(4, "skins");
            // 
            // tabControl1
            // 
            this.tabControl1.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.ItemSize = new System.Drawing.Size(86, 120);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Multiline = true;
            this.tabControl1.myBackColor = System.Drawing.SystemColors.Control;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1134, 630);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_TabSelect);
            this.tabControl1.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Deselecting);
            // 
            // SettingsContainerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1134, 630);
            this.Controls.Add(this.tabControl1);
            this.Name = "SettingsContainerForm";
            this.Text = "SettingsContainerForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsContainerForm_FormClosing);
            this.ResumeLayout(false);

        }
        #endregion
        public SettingsContainerForm()
        {
            InitializeComponent();
            InitTabs();

            // The main window's tab control also triggers validation of this window's active tab,
            // so leaving settings through the main tabs runs the same check. The handler is
            // removed again in FormClosing once every tab validates.
            CMainForm.Main.tabControlMain.Deselecting += tabControl1_Deselecting;
        }

        /// <summary>
        /// Tab order is Server, then Screen Detection and Global Settings, then IDE Settings, then
        /// Skins. The detection, global and skin forms exist only when the engine reports
        /// Connected, so m_PanelDetectionForm, m_EnvSettingsForm and m_SkinEditorForm stay null
        /// otherwise and every use must check for null.
        /// </summary>
        private void InitTabs()
        {
            this.tabControl1.TabPages.Clear();

            m_ServerSettingsForm = new CServerSettingsForm();
            this.AddTab("Server", "settings", m_ServerSettingsForm);

            if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
            {
                m_PanelDetectionForm = new CPanelDetectionForm();
                m_EnvSettingsForm = new CEnvSettingsForm(this);
                this.AddTab("Screen Detection", "detection", m_PanelDetectionForm);
                this.AddTab("Global Settings", "environment", m_EnvSettingsForm);
            }

            IdeSettingsForm m_LocalForm = new IdeSettingsForm();
            this.AddTab("IDE Settings", "local", m_LocalForm);

            if (CPrestoConv.Instance.Status == EPrestoConvStatus.ACTIVE)
            {
                m_SkinEditorForm = new SkinEditorForm();
                this.AddTab("Skins", "skins", m_SkinEditorForm);
            }
        }

        /// <summary>
        /// Validate the current tab before allowing selection of a new tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void tabControl1_TabSelect(object sender, TabControlCancelEventArgs e)
        {
            // Validate the tab that the user is leaving
            if (!WaitForValidation(this.ValidateTab(m_ActiveTabPage)))
            {
                // Cancelling keeps the user on the tab that failed validation. m_ActiveTabPage is
                // not updated, so the next attempt validates the same page again.
                e.Cancel = true;
                m_ActiveTabPage.Focus();
                return;
            }

            // Repopulate list of available screen panels when switching to the Skins tab (in case panels selection has changed)
            // The tab's own text: under Mono its accessible name is empty.
            if (e.TabPage != null && e.TabPage.Text == "Skins")
            {
                // If the Skins tab is disabled, do not refresh - this will show an error
                if (!e.TabPage.Enabled)
                    return;

                // The wait cursor covers the polling loop below, which has no timeout and keeps
                // going until the page script reports that the first screen has arrived.
                this.Cursor = Cursors.WaitCursor;

                // Since the SkinEditor could be being loaded in the background and we would be requesting 
                // screen panels while we have not received the first screen yet, poll for this 
                // to avoid an error from the engine that we are asking for an invalid screen.
                while (!(bool)await CPrestoWebBrowser.GetJsVariable("typeof m_bFirstScreenReceived !== 'undefined' && m_bFirstScreenReceived"))
                {
                    // Each await yields to the message loop, so the window stays responsive while
                    // it waits for the first screen.
                    await Task.Delay(25);
                }

                this.Cursor = Cursors.Default;

                await m_SkinEditorForm.RefreshScreenData();
            }

            // This is recorded only after validation passes and any Skins refresh has finished.
            // ValidateTab relies on this field to know which page is being left. It stays null
            // until the first Selecting event, and a null page always passes validation.
            m_ActiveTabPage = e.TabPage;
        }

        /// <summary>
        /// Each child form is hosted as Controls[0] of a FormWrapperUserControl, which is in turn
        /// Controls[0] of its TabPage. RefreshTabs and ValidateTab locate the settings form through
        /// that exact nesting.
        /// </summary>
        private void AddTab<T>(string sTitle, string sImageKey, T childForm) where T : Form, ISettingsFormInterface
        {
            FormWrapperUserControl wrapperUserControl = new FormWrapperUserControl();
            wrapperUserControl.Dock = DockStyle.Fill;
            wrapperUserControl.EmbedForm(childForm);

            var page = new TabPage(sTitle);
            page.Controls.Add(wrapperUserControl);
            // An empty key leaves the page without an image.
            if (sImageKey != string.Empty)
                page.ImageKey = sImageKey;

            this.tabControl1.TabPages.Add(page);
        }

        /// <summary>
        /// Called to populate the form with connection and environment settings from the engine.
        /// </summary>
        public async Task RefreshTabs()
        {
            foreach (TabPage pg in this.tabControl1.TabPages)
            {
                FormWrapperUserControl frm = pg.Controls[0] as FormWrapperUserControl;
                if (frm != null)
                {
                    ISettingsFormInterface sif = frm.Controls[0] as ISettingsFormInterface;
                    if (sif != null)
                    {
                        await sif.RefreshContent();
                    }
                }
            }

            await this.RefreshScreenData();
        }

        /// <summary>
        /// The window counts as busy only while the Skins tab is selected and the skin editor
        /// reports that it is busy.
        /// </summary>
        public bool IsBusy()
        {
            return (this.tabControl1.SelectedTab.Text == "Skins" && m_SkinEditorForm != null && m_SkinEditorForm.IsBusy());
        }

        /// <summary>
        /// Refresh the skin editor and panel detection forms with new screen data
        /// </summary>
        /// <returns></returns>
        public async Task RefreshScreenData()
        {
            // The skin editor is refreshed only while its tab is showing. Otherwise it is
            // refreshed when the tab is next selected. The detection form is refreshed whenever it
            // exists.
            if (this.tabControl1.SelectedTab.Text == "Skins")
            {
                if (m_SkinEditorForm != null)
                {
                    await m_SkinEditorForm.RefreshScreenData();
                }
            }

            if (m_PanelDetectionForm != null)
            {
                await m_PanelDetectionForm.RefreshScreenData();
            }
        }

        /// <summary>
        /// Validate the tab before it is hidden, but after the user has left the tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControl1_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // Validate the tab that the user is leaving
            if (!WaitForValidation(this.ValidateTab(m_ActiveTabPage)))
            {
                e.Cancel = true;
                m_ActiveTabPage.Focus();
            }
        }

        /// <summary>
        /// Returns true when the page is null, has no controls, or does not host a settings form.
        /// bTabClosing is passed on so the form can tell that the window is closing rather than the
        /// tab being switched.
        /// </summary>
        private async Task<bool> ValidateTab(TabPage tabPage, bool bTabClosing = false)
        {
            if (tabPage != null && tabPage.Controls.Count > 0)
            {
                FormWrapperUserControl frm = tabPage.Controls[0] as FormWrapperUserControl;
                if (frm != null || frm.Controls.Count > 0)
                {
                    ISettingsFormInterface sif = frm.Controls[0] as ISettingsFormInterface;
                    if (sif != null)
                    {
                        return await sif.ValidateSettings(bTabClosing);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Every tab is validated, not only the active one. The first failure cancels the close and
        /// stops checking the remaining tabs.
        /// </summary>
        private void SettingsContainerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Validate each tab before exiting
            for (int i = 0; i < this.tabControl1.TabCount; i++)
            {
                if (!WaitForValidation(this.ValidateTab(this.tabControl1.TabPages[i], true)))
                {
                    e.Cancel = true;
                    return;
                }
            }

            CMainForm.Main.tabControlMain.Deselecting -= tabControl1_Deselecting;
        }

        /// <summary>
        /// Processes window messages until the validation finishes, so that the event handler can
        /// still set Cancel before it returns.
        /// </summary>
        private static bool WaitForValidation(Task<bool> validation)
        {
            while (!validation.IsCompleted)
            {
                Application.DoEvents();
            }

            return validation.GetAwaiter().GetResult();
        }
    }
}
