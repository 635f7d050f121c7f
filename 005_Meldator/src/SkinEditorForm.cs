/*
 * Edits the colors, fonts and logo of a skin's theme and previews the result in a browser control
 * of its own. The main browser page supplies the theme CSS URL, a sample HTML page and the logo
 * URL. The CSS is downloaded and every annotated value becomes a placeholder in a template, while
 * the parsed values fill a property object shown in the PropertyGrid. Each edit rebuilds the CSS
 * from that template and pushes it into the preview by script, and the first edit of a built-in
 * theme moves the selection to a "custom_" copy of it. Saving writes the skin and theme to the
 * configuration, uploads the CSS and logo, and raises SkinChanged, and Apply later refreshes the
 * main page. The flags m_bProgrammaticSet and m_bInitializing make the change handlers ignore
 * values set by code, and a skin switch reloads the editor only after the main form's
 * WebPageLoaded event fires.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Meldator.HelperClasses;
using HtmlAgilityPack;
using WebViewManager;
using Resources = Meldator.Properties.Resources;
using Meldator.SettingsForms;
using System.Text.RegularExpressions;

namespace Meldator
{
    /// <summary>
    /// COM-visible because the form is attached to the main browser as the host object
    /// "SkinEditorForm". The page calls LoadScreenData back through
    /// window.chrome.webview.hostObjects.
    /// </summary>
    [ComVisible(true)]
    public class SkinEditorForm : Form, ISettingsFormInterface
    {
        public delegate void SkinChangedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised by Save after the configuration and CSS are stored. It is static, so a listener
        /// can subscribe without holding a form instance.
        /// </summary>
        public static event SkinChangedEventHandler SkinChanged;

        /// <summary>
        /// Prefix that marks a theme as custom. A custom copy of theme "ocean" is named
        /// "custom_ocean".
        /// </summary>
        private const string CUSTOM_THEME_NAME = "custom";
        private const string WINDOW_TITLE = "Skin Editor";
        private const string WINDOW_TITLE_CHANGES = "* " + WINDOW_TITLE;
        private const string SHIPPED_SKIN_PACIFIC = "Pacific";
        private const string SHIPPED_SKIN_NIGHTFALL = "Nightfall";

        /// <summary>
        /// Holds the values parsed out of the theme CSS, keyed by placeholder, and is the object
        /// the PropertyGrid edits.
        /// </summary>
        private SkinEditorProperties m_SkinProperties;
        /// <summary>
        /// True while screen data loads. The change handlers ignore events while it is set.
        /// </summary>
        private bool   m_bInitializing;
        /// <summary>
        /// The downloaded theme CSS with each annotated value replaced by its placeholder.
        /// BuildCssFromTemplate fills the placeholders back in.
        /// </summary>
        private string m_sThemeCssTemplate;
        private string m_sCurrentSkin;
        private string m_sLogoFilename;
        private string m_sOriginalLogoUrl;
        /// <summary>
        /// Temporary file the cleaned sample HTML is written to before the preview navigates to it.
        /// ValidateSettings deletes it.
        /// </summary>
        private string m_sHtmlPreviewPath;
        /// <summary>
        /// Set around code that changes combo boxes or properties, so the change handlers skip
        /// those changes.
        /// </summary>
        private bool   m_bProgrammaticSet;
        /// <summary>
        /// Only when this is set does Save upload the logo. It is set for local files only.
        /// </summary>
        private bool   m_bLogoChanged;
        /// <summary>
        /// Backing field of ThemeChanged. Assign through the property so the title and buttons
        /// follow the value.
        /// </summary>
        private bool   m_bThemeChanged;
        /// <summary>
        /// Tracks grid edits since the last load, save or reset. It decides whether to warn before
        /// a custom theme is overwritten or abandoned.
        /// </summary>
        private bool   m_bPropertyChanged;
        /// <summary>
        /// Index into both m_Themes and comboBoxPresets, which are kept in the same order. It
        /// restores the previous selection when the user cancels a theme switch.
        /// </summary>
        private int    m_nThemeIndex;
        /// <summary>
        /// Set when an edit moved the selection to a custom theme. Save then switches the main page
        /// to that theme.
        /// </summary>
        private bool   m_bNewCustomTheme;
        /// <summary>
        /// False when the settings file failed to load. Save, SaveThemeCss and SaveThemeImages all
        /// return early, and the editors stay disabled.
        /// </summary>
        private bool   m_bSavingEnabled;
        /// <summary>
        /// Set by RefreshContent. The next RefreshScreenData then switches the skin in the main
        /// page again before it reloads data.
        /// </summary>
        private bool   m_bRefreshNeeded;
        /// <summary>
        /// Set by a successful Save and consumed once by Apply.
        /// </summary>
        private bool   m_bNeedToApplyChanges;
        List<string>   m_Themes;
        /// <summary>
        /// Cleared when the skin lacks the hooks the editor needs. Save then skips the CSS upload.
        /// </summary>
        private bool   m_bCompatibleSkin = true;
        /// <summary>
        /// Drives the preview control. The main page goes through CPrestoWebBrowser instead.
        /// </summary>
        private WebViewManager.CWebViewManager m_WebViewManager;
        private CWebMessageHandler m_WebMessageHandler;

        private IContainer components;
        private PropertyGrid propertyGridColors;
        private Label label1;
        private ComboBox comboBoxPresets;
        private ProgressBar progressBarLoading;
        private System.Windows.Forms.Timer timerLoading;
        private Button buttonSave;
        private Button buttonReset;
        private Label label2;
        private ComboBox SkinComboBox;
        private Label NotCompatibleMsg;
        private Button CloneButton;
        private Panel panelSettingsNotice;
        private Label labelSettingsNotice;
        private Microsoft.Web.WebView2.WinForms.WebView2 webViewPreview;
        private SplitContainer splitContainer1;

        /// <summary>
        /// Besides storing the flag, the setter adds "* " to the title and enables Save and Reset
        /// exactly when there are changes.
        /// </summary>
        private bool ThemeChanged
        {
            get { return m_bThemeChanged; }
            set
            {
                m_bThemeChanged = value;
                if (m_bThemeChanged)
                    this.Text = WINDOW_TITLE_CHANGES;
                else
                    this.Text = WINDOW_TITLE;
                buttonReset.Enabled = m_bThemeChanged;
                buttonSave.Enabled  = m_bThemeChanged;
            }
        }

        /// <summary>
        /// m_bInitializing is set before anything else, so the change handlers ignore every
        /// combo-box and property change made during construction.
        /// </summary>
        public SkinEditorForm()
        {
            m_bInitializing = true;

            InitializeComponent(); 

            m_WebViewManager = new CWebViewManager(webViewPreview, null);
            // Messages from the preview page go through this handler, and its errors are reported
            // through the same manager.
            m_WebMessageHandler = new CWebMessageHandler(m_WebViewManager, new CJsonMessageHandlers(), new CWebMessageErrorHandler(m_WebViewManager));

            CEnvConfiguration config = new CEnvConfiguration(null);
            // A configuration error closes the form at once. The remaining fields are then never
            // set up.
            if (config.LastError != String.Empty)
            {
                MessageBox.Show(config.LastError, "Presto");
                Close();
                return;
            }

            m_Themes           = new List<string>();
            m_SkinProperties   = new SkinEditorProperties();
            // PropertyChanging can veto an edit by returning false. PropertyChanged then applies
            // the accepted edit to the preview.
            m_SkinProperties.PropertyChanging += new SkinEditorProperties.PropertyChangingEventHandler(SkinEditorPropertyChanging);
            m_SkinProperties.PropertyChanged  += new PropertyChangedEventHandler(SkinEditorPropertyChanged);
            // The preview and editors stay hidden and disabled until the first preview navigation
            // completes and webViewPreview_NavigationCompleted turns them back on.
            webViewPreview.Visible      = false;
            propertyGridColors.Enabled  = false;
            comboBoxPresets.Enabled     = false;
            m_nThemeIndex = comboBoxPresets.SelectedIndex;

            RestoreFormSettings();

            // disable UI if we have any issues loading/processing Settings file

            if (CEnvConfigManager.ConfigLoadErrorMessage != String.Empty)
            {
                panelSettingsNotice.Visible           = true;
                panelSettingsNotice.BackColor         = Color.IndianRed;
                labelSettingsNotice.Text              = "Editing is disabled due to an error: " + CEnvConfigManager.ConfigLoadErrorMessage;
                labelSettingsNotice.BackColor         = Color.IndianRed;
                labelSettingsNotice.ForeColor         = Color.White;
                m_bSavingEnabled = false;
            }
            else
            {
                panelSettingsNotice.Visible           = false;
                m_bSavingEnabled = true;
            }

            // Fills the skin list and selects the configured skin and theme without running the
            // change handlers.
            LoadSkins();

            // The preview file is kept under the user's application data folder, with the same
            // subfolders as the program's configuration.
            m_sHtmlPreviewPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            // Beside the program's configuration (CSystemConstant.CONFIG_FILE_PATH), which the program creates.
            m_sHtmlPreviewPath = Path.Combine(m_sHtmlPreviewPath, CSystemConstant.companyInitial, "Presto", "temp.html");
        }

        /// <summary>
        /// A random file name keeps each form's browser instance apart from the others. After
        /// initialization the form is exposed to the main page, which needs it to call
        /// LoadScreenData.
        /// </summary>
        private async void SkinEditorForm_Load(object sender, EventArgs e)
        {
            if (!await m_WebViewManager.Init(Path.GetRandomFileName(), "--disable-web-security"))
                await MessageBoxAsync.Show(Handle, "Error initializing browser instance: \n" + m_WebViewManager.LastError, "Exception", MessageBoxButtons.OK, MessageBoxIcon.None);

            await CPrestoWebBrowser.WebViewManager.AttachHostObject("SkinEditorForm", this);
        }

        /// <summary>
        /// A null list means the server request failed. The message is shown and the combo box
        /// keeps its current items.
        /// </summary>
        private void LoadSkinList()
        {
            List<string> skins = CPrestoConv.Instance.GetSkinList();
            if (skins == null)
            {
                MessageBox.Show("Presto encountered a problem retrieving the list of skins from the server." +
                        " Please click the 'Home' button or close and reopen the Presto Designer to reset the Exodus connection.",
                        "Presto");
                return;
            }
            // The list is sorted before NeedReload compares it, so an unchanged server list in a
            // new order does not rebuild the combo box.
            skins.Sort();
            if (NeedReload(skins, SkinComboBox))
            {
                SkinComboBox.Items.Clear();
                foreach (string item in skins)
                    SkinComboBox.Items.Add(item);
            }
        }

        /// <summary>
        /// Returns true when the item counts differ or any position holds a different string. For
        /// example, ["A","B"] against items ["A","C"] gives true. A null list always gives false,
        /// so the caller keeps the old items.
        /// </summary>
        public static bool NeedReload(List<string> skins, ComboBox comboBox)
        {
            bool reload = false;
            if (skins != null)
            {
                if (skins.Count != comboBox.Items.Count)
                    reload = true;
                else
                {
                    for (int i = 0; i < skins.Count; i++)
                    {
                        if (skins[i] != comboBox.Items[i] as string)
                            reload = true;
                    }
                }
            }
            return reload;
        }

        private async Task SkinEditorFormLoad()
        {
            await RefreshScreenData();
        }

        /// <summary>
        /// Turns off every control except the skin combo box, so the user can still pick another
        /// skin. It also ends the loading state that RefreshScreenData started.
        /// </summary>
        private void DisplayNotCompatibleMessage()
        {
            webViewPreview.Visible = false;
            EnableUI(false);
            SkinComboBox.Enabled = true;
            timerLoading.Enabled = false;
            progressBarLoading.Visible = false;

            // Centers the message over the preview. A preview 840 wide with a label 396 wide gives
            // x = 420 - 198 = 222. When either coordinate is not positive, the label keeps its
            // designer location.
            int x = webViewPreview.Width / 2 - NotCompatibleMsg.Width / 2;
            int y = webViewPreview.Height / 2 - NotCompatibleMsg.Height / 2;
            if (x > 0 && y > 0)
                NotCompatibleMsg.Location = new Point(x, y);
            NotCompatibleMsg.Visible = true;
            m_bInitializing = false;
            m_bCompatibleSkin = false;
            this.Focus();
        }

        /// <summary>
        /// Only refreshes the skin list and marks a refresh as needed. The main page is switched on
        /// the next RefreshScreenData.
        /// </summary>
        public Task RefreshContent()
        {
            m_bProgrammaticSet = true;
            LoadSkins();        // reload skin list and set current skin
            m_bProgrammaticSet = false;
            m_bRefreshNeeded = true;

            return Task.CompletedTask;
        }

        /// <summary>
        /// A one-shot handler that removes itself. The flag is cleared first, so the
        /// RefreshScreenData it calls takes the data-loading branch and does not switch the skin
        /// again.
        /// </summary>
        private async void WebPageRefreshed()
        {
            m_bRefreshNeeded = false;
            CMainForm.Main.WebPageLoaded -= new CMainForm.WebPageLoadedHandler(WebPageRefreshed);
            await RefreshScreenData();
        }

        /// <summary>
        /// Does nothing until the main browser is ready. With a refresh pending, it switches the
        /// skin in the main page and waits for WebPageLoaded. Otherwise it asks the page to call
        /// LoadScreenData once its charts have loaded, so that method runs later and is not awaited
        /// here.
        /// </summary>
        public async Task RefreshScreenData()
        {
            if (!CPrestoWebBrowser.IsReady)
                return;
            m_bInitializing = true;
            NotCompatibleMsg.Visible = false;
            m_bCompatibleSkin        = true;
            await CMainForm.Main.switchToBrowse();

            if (m_bRefreshNeeded)
            {
                CEnvConfiguration config = new CEnvConfiguration(null);
                CMainForm.Main.WebPageLoaded += new CMainForm.WebPageLoadedHandler(WebPageRefreshed);
                await CPrestoWebBrowser.InvokePrestoScript("SwitchSkin", config.BuildConfigString());
                DisplayProgressBar();
            }
            else
                await CPrestoWebBrowser.InvokePrestoScript("WaitForSmartChartsToLoad", "window.chrome.webview.hostObjects.SkinEditorForm.LoadScreenData()");
        }

        /// <summary>
        /// Reads the CSS URL, sample HTML and logo URL from the main page. A missing CSS URL or
        /// sample HTML marks the skin as incompatible. The logo URL may be absent.
        /// </summary>
        public async Task LoadScreenData()
        {
            object result = await CPrestoWebBrowser.InvokePrestoScript("VPUI_GetThemeCssUrl");

            string sThemeCssUrl = result as string;
            result = await CPrestoWebBrowser.InvokePrestoScript("VPUI_GetSkinPreviewHtml");

            string sSampleHtml = result as string;
            result = await CPrestoWebBrowser.InvokePrestoScript("VPUI_GetThemeLogoUrl");
            m_sOriginalLogoUrl = result as string;

            if (sThemeCssUrl == null || sThemeCssUrl.Length == 0 || sSampleHtml == null || sSampleHtml.Length == 0)
            {
                DisplayNotCompatibleMessage();
                return;
            }

            try
            {
                String sBaseUrl = CPrestoWebBrowser.BaseUrl;
                // Any failure while cleaning the sample HTML closes the editor after showing the
                // error.
                sSampleHtml = CleanSampleHtml(sSampleHtml, sBaseUrl);
            }
            catch (Exception ex)
            {
                await MessageBoxAsync.Show(Handle, "An exception has occurred while opening the skin editor. Please contact technical support.\n\n" + ex.Message + "\n" + ex.StackTrace, "", MessageBoxButtons.OK, MessageBoxIcon.None);
                Close();
                return;
            }

            // Cleared before the new values are parsed, so no value from the previous skin
            // survives.
            m_SkinProperties.Reset();

            m_SkinProperties.Logo = new CSkinEditorImage(m_sOriginalLogoUrl);
            if (m_SkinProperties.Logo != null)
            {
                // The logo's file name is kept so a changed logo is uploaded under the same name.
                // ReplaceImage does nothing unless the preview's ReadyState is Complete.
                m_sLogoFilename = m_SkinProperties.Logo.ImageFile;
                ReplaceImage("page-title-image", m_SkinProperties.Logo.ImagePath);
            }

            // FetchThemeCss also records the theme name taken from the URL. If the download fails,
            // the same skin's default theme is tried. For example, ".../theme_ocean.css" becomes
            // ".../theme_default.css".
            if (!FetchThemeCss(sThemeCssUrl))
            {
                // If CSS not found, try default CSS for current skin.
                sThemeCssUrl = sThemeCssUrl.Replace("theme_" + m_SkinProperties.Theme, "theme_default");
                if (!FetchThemeCss(sThemeCssUrl))
                {
                    await MessageBoxAsync.Show(Handle, "There was an error downloading the current skin CSS. Please contact support.", "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }
            }

            // A skin with no themes is treated as incompatible.
            if (!await LoadThemes(m_sCurrentSkin))
            {
                DisplayNotCompatibleMessage();
                return;
            }

            try
            {
                // Setup finishes in webViewPreview_NavigationCompleted once this file loads. If
                // the file cannot be written, the HTML is loaded from a string, and the injected
                // base element still resolves relative resources.
                System.IO.File.WriteAllText(m_sHtmlPreviewPath, sSampleHtml);
                m_WebViewManager.Navigate(m_sHtmlPreviewPath);
            }
            catch (Exception ex)
            {
                await MessageBoxAsync.Show(Handle, "There was an error writing to the temporary preview file '" + m_sHtmlPreviewPath + "'.\nThe displayed preview will not be fully functional.\n\nError:" + ex.Message, "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
                webViewPreview.NavigateToString(sSampleHtml);
            }

            // Widens the grid's name column to 130 pixels.
            SetLabelColumnWidth(propertyGridColors, 130);

            m_bLogoChanged = false;
            EnableUI(true);
            propertyGridColors.SelectedObject = m_SkinProperties;
            // The final enabled state depends on whether saving is allowed.
            if (m_bSavingEnabled)
                EnableUI(true);
            else
                EnableUI(false);
            // From here on, grid edits reach the change handlers.
            m_bInitializing = false;
        }

        /// <summary>
        /// Controls are set under m_bProgrammaticSet so their SelectedIndexChanged handlers do not
        /// start a skin or theme switch. m_nThemeIndex is re-read from the combo box afterwards.
        /// </summary>
        private void LoadSkins()
        {
            LoadSkinList();

            m_bProgrammaticSet = true;
            CEnvConfiguration config = new CEnvConfiguration(null);
            m_sCurrentSkin  = config.CurrentSkin;
            SkinComboBox.Text = config.CurrentSkin;
            comboBoxPresets.Text   = config.CurrentTheme;
            m_nThemeIndex = comboBoxPresets.SelectedIndex;
            m_bProgrammaticSet = false;
        }

        /// <summary>
        /// Does nothing without changes. If the combo boxes differ from the saved skin or theme,
        /// the main page is switched back to the saved ones. Otherwise the current data is
        /// reloaded. The change flags are cleared at once, before any reload finishes.
        /// </summary>
        private async Task Reset()
        {
            if (!ThemeChanged)
                return;

            EnableUI(false);
            CEnvConfiguration config = new CEnvConfiguration(null);
            if (config.CurrentSkin != SkinComboBox.Text || config.CurrentTheme != comboBoxPresets.Text)
            {
                SwitchSkin(config.CurrentSkin, config.CurrentTheme);
            }
            else
            {
                await RefreshScreenData();
            }
            ThemeChanged          = false;
            m_bPropertyChanged = false;
        }

        /// <summary>
        /// Stores the window width and height as DWORD values under the current user's key. A
        /// failure is only reported.
        /// </summary>
        private void SaveFormSettings()
        {
            string sRegHkey = "HKEY_CURRENT_USER\\Software\\Fabrikam\\Presto";
            try
            {
                Microsoft.Win32.Registry.SetValue(sRegHkey, "SkinEditor_Width",  Size.Width,  Microsoft.Win32.RegistryValueKind.DWord);
                Microsoft.Win32.Registry.SetValue(sRegHkey, "SkinEditor_Height", Size.Height, Microsoft.Win32.RegistryValueKind.DWord);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error storing Skin Editor window settings: " + ex.Message, "Presto");
            }
        }

        /// <summary>
        /// GetValue returns the default when the value is missing and null when the key is missing.
        /// Unboxing null throws, and the catch then keeps the designer size. The progress bar is
        /// centered afterwards because the size may have changed.
        /// </summary>
        private void RestoreFormSettings()
        {
            string sRegHkey = "HKEY_CURRENT_USER\\Software\\Fabrikam\\Presto";
            int width  = Size.Width;
            int height = Size.Height;
            try
            {
                int nStoredWidth  = (int)Microsoft.Win32.Registry.GetValue(sRegHkey, "SkinEditor_Width",  width);
                int nStoredHeight = (int)Microsoft.Win32.Registry.GetValue(sRegHkey, "SkinEditor_Height", height);
                Size   = new Size(nStoredWidth, nStoredHeight);
            }
            catch (System.Exception)
            {
                Size   = new Size(width, height);
            }

            int x = webViewPreview.Width / 2 - progressBarLoading.Width / 2;
            int y = webViewPreview.Height / 2 - progressBarLoading.Height / 2;
            progressBarLoading.Location = new Point(x, y);
        }

        /// <summary>
        /// Runs on every preview load. The click handler is removed and then added so it is
        /// registered only once. It hangs on the main browser's message handler. The scripts must
        /// be injected again because each navigation replaces the page.
        /// </summary>
        private async void webViewPreview_NavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
        {
            CPrestoWebBrowser.WebMessageHandler.JsonMessageHandlers.Remove("mouseclick", new CJsonMessageHandlers.JsonMessageHandler(OnDOMMouseClickMessage));
            CPrestoWebBrowser.WebMessageHandler.JsonMessageHandlers.Add("mouseclick", new CJsonMessageHandlers.JsonMessageHandler(OnDOMMouseClickMessage));
            await InjectSkinEditorScripts();
            await m_WebViewManager.InvokeScript("OnLoaded");
            propertyGridColors.SelectedObject = m_SkinProperties;
            webViewPreview.Visible            = true;
            timerLoading.Enabled              = false;
            progressBarLoading.Visible        = false;
            // Only the grid and the preset list are turned on here. The other controls keep the
            // state EnableUI gave them.
            if (m_bSavingEnabled)
            {
                propertyGridColors.Enabled = true;
                comboBoxPresets.Enabled    = true;
            }
            Focus();
        }

        /// <summary>
        /// FontChecker.js is injected before SkinEditor.js, and each injection is checked for an
        /// error.
        /// </summary>
        private async Task InjectSkinEditorScripts()
        {
            string sFileName = "FontChecker.js";
            await m_WebViewManager.InjectScriptFromFile(sFileName);
            await CheckForInjectionError(sFileName);

            sFileName = "SkinEditor.js";
            await m_WebViewManager.InjectScriptFromFile(sFileName);
            await CheckForInjectionError(sFileName);
        }

        /// <summary>
        /// Reads the LastError left by the injection that ran just before.
        /// </summary>
        private async Task CheckForInjectionError(string sFileName)
        {
            if (m_WebViewManager.LastError != String.Empty)
                await MessageBoxAsync.Show(Handle, "An error occured while injecting " + sFileName + " into page:\n" + m_WebViewManager.LastError, "Exception", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// A click in the main page closes the main form's open menu drop-downs.
        /// </summary>
        private void OnDOMMouseClickMessage(object sender, string sMessage)
        {
            CMainForm.Main.HideMenuDropDowns();
        }

        /// <summary>
        /// Returning false cancels the edit. The warning appears only when a built-in theme is
        /// selected, a custom copy of it already exists, and nothing has been edited yet, because
        /// the edit would move to that copy and overwrite its values. For example, "ocean" is
        /// selected and "custom_ocean" is in the list.
        /// </summary>
        private bool SkinEditorPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (m_bProgrammaticSet || m_bInitializing)
                return true;

            if (!IsCustomThemeSelected() && GetCustomThemeIndex(GetCurrentTheme()) >= 0 && !m_bPropertyChanged)
            {
                DialogResult result = MessageBox.Show(
                    "This modification will overwrite the custom theme. Do you want to proceed anyway?",
                    "Presto", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                if (result == DialogResult.Cancel)
                    return false;
            }
            return true;
        }

        private async void SkinEditorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (m_bProgrammaticSet || m_bInitializing)
                return;

            // A logo is shown in the preview and marked for upload only when its path is not http.
            // A remote path changes nothing that Save uploads.
            if (e.PropertyName == "Logo")
            {
                if (!m_SkinProperties.Logo.ImagePath.StartsWith("http"))
                {
                    ReplaceImage("page-title-image", "file://" + m_SkinProperties.Logo.ImagePath);
                    m_bLogoChanged = true;
                }
            }
            else
            {
                // Every other property rebuilds the whole CSS and sends it to the preview.
                await ApplyCssTemplate();
            }
            ThemeChanged      = true;
            m_bPropertyChanged = true;

            if (!m_bProgrammaticSet && !m_bInitializing)
                SwitchToCustomTheme();
        }

        /// <summary>
        /// Reuses an existing custom entry or adds one. The theme and selection are changed under
        /// m_bProgrammaticSet so comboBoxPresets_SelectedIndexChanged does not call SwitchTheme,
        /// which would reload the page and discard the edit. The flag is set even when the entry
        /// already existed.
        /// </summary>
        private void SwitchToCustomTheme()
        {
            if (IsCustomThemeSelected())
                return;
            m_nThemeIndex              = AddCustomTheme(GetCurrentTheme());
            m_bProgrammaticSet         = true;
            m_SkinProperties.Theme     = "";
            comboBoxPresets.SelectedIndex = m_nThemeIndex;
            m_bNewCustomTheme          = true;
            m_bProgrammaticSet         = false;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (m_bSavingEnabled)
                Save();
        }

        /// <summary>
        /// Removes scripts and iframes and blanks every link href, so the preview neither runs page
        /// code nor navigates. OptionWriteEmptyNodes writes empty elements as self-closing tags.
        /// </summary>
        private string CleanSampleHtml(string sSampleHtml, string sBaseUrl)
        {
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.OptionWriteEmptyNodes = true;
            doc.LoadHtml(sSampleHtml);
            HtmlNode rootNode  = doc.DocumentNode;
            HtmlNodeCollection nodes = rootNode.SelectNodes("//script");
            if (nodes != null)
                foreach (HtmlNode node in nodes)
                    node.Remove();
            nodes = rootNode.SelectNodes("//iframe");
            if (nodes != null)
                foreach (HtmlNode node in nodes)
                    node.Remove();
            nodes = rootNode.SelectNodes("//a");
            if (nodes != null)
                foreach (HtmlNode node in nodes)
                    node.SetAttributeValue("href", "");

            // Inject base URL into HTML. 
            HtmlNode baseElem = doc.CreateElement("base");
            baseElem.SetAttributeValue("href", sBaseUrl);
            rootNode.SelectSingleNode("/head").PrependChild(baseElem);

            // Inject a DOCTYPE to force the page into standards mode.
            HtmlNode docTypeElem = rootNode.SelectSingleNode("/comment()[starts-with(.,'<!DOCTYPE')]");
            if (docTypeElem == null)
                docTypeElem = rootNode.PrependChild(doc.CreateComment());
            docTypeElem.InnerHtml = "<!DOCTYPE html>";

            return rootNode.InnerHtml;
        }
        
        private string MakeUrlAbsolute(string sUrl, string sBaseUrl)
        {
            try
            {
                new Uri(sUrl);
                return sUrl;
            }
            catch
            {
            }
            sUrl = (new Uri(new Uri(sBaseUrl), sUrl)).AbsoluteUri;
            return sUrl;
        }

        private bool FetchThemeCss(string sThemeCssUrl)
        {
            // The theme name runs from the first "theme_" up to the next dot.
            // "skins/Blue/theme_ocean.css" gives "ocean".
            MatchCollection matches = Regex.Matches(sThemeCssUrl, "theme_([^\\.]+)");
            if (matches.Count > 0)
                m_SkinProperties.Theme = matches[0].Groups[1].Value;

            try
            {
                using (CPrestoWebClient webClient = new CPrestoWebClient())
                {
                    // The template is rebuilt line by line with "\n" endings. m_bProgrammaticSet
                    // stays set while parsing, so values stored through SetValueByPlaceholder do
                    // not reach the change handlers. The finally block clears it on every path.
                    m_sThemeCssTemplate = String.Empty;
                    using (StringReader reader = new StringReader(webClient.DownloadString(sThemeCssUrl)))
                    {
                        m_bProgrammaticSet = true;
                        string sLine;
                        while ((sLine = reader.ReadLine()) != null)
                        {
                            m_sThemeCssTemplate += ParseBaseCssLine(sLine);
                            m_sThemeCssTemplate += "\n";
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any download or parse error returns false, and LoadScreenData then tries the
                // default theme.
                return false;
            }
            finally
            {
                m_bProgrammaticSet = false;
            }
            return true;
        }

        private string ParseBaseCssLine(string sLine)
        {
            if (!sLine.Contains("/*{"))
                return sLine;

            Regex regex = new Regex(@"/\*{([^}]*)}\*/");
            Match match = regex.Match(sLine);
            if (!match.Success)
                return sLine;

            string sPlaceHolder = "%" + match.Groups[1].Value + "%";
            string sValue;

            // Remove the CSS value.
            int nDelimStart        = sLine.IndexOf(":") + 1;  // Skip over the ':'.
            int nValueStartPreTrim = nDelimStart;	          // Value start if no open quote.
            int nValueStartPostTrim;                          // Value start after whitespace removed.
            int nOpenQuoteIndex    = sLine.IndexOfAny("\"\'".ToCharArray(), nDelimStart);
            int nCloseQuoteIndex   = nOpenQuoteIndex;

            if (nOpenQuoteIndex >= 0)
                nCloseQuoteIndex = sLine.IndexOf(sLine[nOpenQuoteIndex], nOpenQuoteIndex + 1);
            if (nCloseQuoteIndex > 0)
            {
                nDelimStart        = nOpenQuoteIndex + 1;
                nValueStartPreTrim = nCloseQuoteIndex;
            } 
            else
            {
                string sDelims = ";/";
                nValueStartPreTrim = sLine.IndexOfAny(sDelims.ToCharArray(), nDelimStart);
            }

            int    nValueSize = nValueStartPreTrim - nDelimStart;
            sValue            = sLine.Substring(nDelimStart, nValueSize).Trim();

            object propertyObject = null;
            try
            {
                // Color properties are parsed as HTML colors. A value that fails to parse leaves
                // propertyObject null, so the line and its literal value stay unchanged.
                if (m_SkinProperties.GetTypeByPlaceholder(sPlaceHolder) == typeof(CPrestoColor))
                {
                    propertyObject = new CPrestoColor(ColorTranslator.FromHtml(sValue));
                }
                else
                {
                    propertyObject = sValue;
                }

            }
            catch (Exception)
            {
            }

            // If we have a valid match insert a marker for it.
            if (propertyObject != null)
            {
                m_SkinProperties.SetValueByPlaceholder(sPlaceHolder, propertyObject);
                sLine = sLine.Remove(nDelimStart, nValueSize).Insert(nDelimStart, sPlaceHolder);
            }

            return sLine;
        }

        /// <summary>
        /// Each key of the placeholder map is replaced as literal text with its current value. A
        /// null value leaves that placeholder in the output.
        /// </summary>
        string BuildCssFromTemplate()
        {
            string sCss = m_sThemeCssTemplate;

            List<string> propertyList = m_SkinProperties.m_PlaceholderPropertyMap.Keys.ToList<string>();
            foreach (string key in propertyList)
            {
                object value = m_SkinProperties.GetValueByPlaceholder(key);
                if (value != null)
                {
                    string sValue = value.ToString();
                    sCss = sCss.Replace(key, sValue);
                }
            }

            return sCss;
        }

        /// <summary>
        /// Skipped until the preview has finished loading. The page's SetSkinProperties gets the
        /// font family and the complete CSS.
        /// </summary>
        private async Task ApplyCssTemplate()
        {
            if (m_WebViewManager.ReadyState != WebBrowserReadyState.Complete)
                return;

            object[] oParams = { GetFontFamily(), BuildCssFromTemplate() };
            await m_WebViewManager.InvokeScript("SetSkinProperties", oParams);
        }

        /// <summary>
        /// Null when the font-family value is missing or not a string.
        /// </summary>
        private string GetFontFamily()
        {
            string font = null;
            object prop = m_SkinProperties.GetValueByPlaceholder("FONTFAMILY");
            if (prop != null)
                font = prop as string;
            return font;
        }

        /// <summary>
        /// Async void, so callers start the image swap and do not wait for it.
        /// </summary>
        private async void ReplaceImage(string sImageId, string sImagePath)
        {
            if (m_WebViewManager.ReadyState != WebBrowserReadyState.Complete)
                return;

            object[] oParams = { sImageId, sImagePath };
            await m_WebViewManager.InvokeScript("ReplaceImage", oParams);
        }

        /// <summary>
        /// The main form may veto saving. The configuration is saved before the CSS, so a failed
        /// CSS upload leaves the new skin and theme saved while the title still shows changes. The
        /// logo is uploaded only after both succeed.
        /// </summary>
        private void Save()
        {
            if (!m_bSavingEnabled)
                return;

            if (!CMainForm.Main.CanSaveSkinSettings())
                return;

            CEnvConfiguration config = new CEnvConfiguration(null);
            config.CurrentSkin  = SkinComboBox.Text;
            config.CurrentTheme = comboBoxPresets.Text;
            // A newly created custom theme becomes the main page's active theme.
            if (m_bNewCustomTheme)
            {
                SwitchTheme(config.CurrentTheme);
                m_bNewCustomTheme   = false;
            }

            if (!config.SaveConfiguration())
            {
                MessageBox.Show("Something went wrong and we were unable to save the Skin Settings.", "Presto", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (m_bCompatibleSkin && !SaveThemeCss())
            {
                MessageBox.Show("Something went wrong and we were unable to save the Theme CSS.", "Presto", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Resets the wait cursor that SaveThemeCss leaves on after a successful upload.
            Cursor.Current = Cursors.Default;
            ThemeChanged = false;
            m_bPropertyChanged = false;

            //  Upload new images
            if (m_bLogoChanged)
                SaveThemeImages();

            SkinChanged(this, new EventArgs());
            m_bNeedToApplyChanges = true;
        }

        /// <summary>
        /// Runs at most once per Save. It refreshes the main page's theme CSS, skin images and
        /// fonts, in that order.
        /// </summary>
        private async Task Apply()
        {
            if (!m_bNeedToApplyChanges)
                return;
            m_bNeedToApplyChanges = false;
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_RefreshSkinTheme");
            await CPrestoWebBrowser.InvokePrestoScript("VPUI_RefreshSkinImages");
            await CPrestoWebBrowser.InvokePrestoScript("LoadFonts");
        }

        /// <summary>
        /// Built-in themes report success without an upload. A custom theme goes to
        /// "skins/&lt;skin&gt;/theme_&lt;theme&gt;.css", so skin "Blue" with "custom_ocean" gives
        /// "skins/Blue/theme_custom_ocean.css".
        /// </summary>
        private bool SaveThemeCss()
        {
            if (!m_bSavingEnabled)
                return false;

            // Built-in themes can't be changed
            if (!IsCustomThemeSelected())
                return true;

            Cursor.Current = Cursors.WaitCursor;	// Show hourglass until done

            string sCss = BuildCssFromTemplate();
            if (CPrestoConv.Instance.UpdateIfsFile("skins/" + m_sCurrentSkin + "/theme_" + GetCurrentTheme() + ".css", sCss))
            {
                return true;
            }

            Cursor.Current = Cursors.Default;
            return false;
        }

        /// <summary>
        /// The new logo is uploaded under the original logo's file name in the skin's images
        /// folder, so it replaces that file on the server. A failure is only reported.
        /// </summary>
        private void SaveThemeImages()
        {
            if (!m_bSavingEnabled)
                return;

            Cursor.Current = Cursors.WaitCursor;	// Show hourglass until done

            if (m_bLogoChanged && m_SkinProperties.Logo.ImagePath != "")
            {
                if (!UploadImage(m_SkinProperties.Logo.ImagePath, "skins/" + m_sCurrentSkin + "/images/" + m_sLogoFilename))
                {
                    MessageBox.Show("Something went wrong and we were unable to save the Skin Logo.", "Presto", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Re-encodes the file in its own format before uploading the bytes. Only a missing file is
        /// turned into false, and other exceptions reach the caller.
        /// </summary>
        private bool UploadImage(string sLocalPath, string sRemotePath)
        {
            MemoryStream stream = null;
            try
            {
                Image image = Image.FromFile(sLocalPath);
                stream      = new MemoryStream();
                image.Save(stream, image.RawFormat);
                if (!CPrestoConv.Instance.UpdateIfsBinaryFile(sRemotePath, stream.ToArray()))
                {
                    return false;
                }
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return true;
        }

        /// <summary>
        /// Returns the index of the existing custom copy if there is one. Otherwise it appends the
        /// name to both m_Themes and the combo box, so their indices stay aligned.
        /// </summary>
        private int AddCustomTheme(string sTheme)
        {
            int nIndex = GetCustomThemeIndex(sTheme);
            if (nIndex >= 0)
                return nIndex;
            string sCustomTheme = GetCustomThemeName(sTheme);
            nIndex = m_Themes.Count;
            m_Themes.Add(sCustomTheme);
            comboBoxPresets.Items.Add(sCustomTheme);
            return nIndex;
        }

        /// <summary>
        /// Returns "" when the index is -1 or beyond the list.
        /// </summary>
        private string GetCurrentTheme()
        {
            string sTheme = "";
            if (m_nThemeIndex >= 0 && m_nThemeIndex < m_Themes.Count)
                sTheme = m_Themes[m_nThemeIndex];
            return sTheme;
        }

        private bool IsCustomThemeSelected()
        {
            // The test is a prefix match on "custom", so any theme whose name begins with those
            // letters also counts as custom.
            return GetCurrentTheme().IndexOf(CUSTOM_THEME_NAME) == 0;
        }

        private string GetCustomThemeName(string sTheme)
        {
            return CUSTOM_THEME_NAME + "_" + sTheme;
        }

        /// <summary>
        /// An exact, case-sensitive match that returns -1 when no custom copy exists.
        /// </summary>
        private int GetCustomThemeIndex(string sTheme)
        {
            string sCustomThemeName = GetCustomThemeName(sTheme);
            return m_Themes.FindIndex(delegate(string sListTheme) { return sListTheme == sCustomThemeName; });
        }

        /// <summary>
        /// The first theme is selected by default, and any later theme whose name matches the
        /// parsed theme, ignoring case, replaces it. ["default","Ocean"] with parsed "ocean"
        /// selects index 1. An empty list selects -1, clears the theme and returns false.
        /// </summary>
        private async Task<bool> LoadThemes(string sBaseSkin)
        {
            comboBoxPresets.Items.Clear();
            m_bProgrammaticSet = true;
            int nSelectedTheme = -1;
            string sSelectedTheme = "";
            if (sBaseSkin == null)
                sBaseSkin = "";

            try
            {
                m_Themes = await FetchThemeList(sBaseSkin);

                for (int nTheme = 0; nTheme < m_Themes.Count; nTheme++)
                {
                    string sTheme = m_Themes[nTheme];
                    comboBoxPresets.Items.Add(sTheme);
                    if (nSelectedTheme == -1 || sTheme.ToLower() == m_SkinProperties.Theme.ToLower())
                    {
                        sSelectedTheme = sTheme;
                        nSelectedTheme = comboBoxPresets.Items.Count - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                await MessageBoxAsync.Show(Handle, "Error loading themes: " + ex.Message, "Presto", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            m_SkinProperties.Theme      = sSelectedTheme;
            comboBoxPresets.SelectedIndex = nSelectedTheme;
            m_nThemeIndex               = comboBoxPresets.SelectedIndex;

            m_bProgrammaticSet = false;
            return comboBoxPresets.Items.Count > 0;
        }

        /// <summary>
        /// Asks the server for the skin's themes and expects a JSON array of strings.
        /// </summary>
        private async Task<List<string>> FetchThemeList(string sBaseSkin)
        {
            var request = new NameValueCollection
            {
                {"task", "getskinthemes"},
                {"skin", sBaseSkin}
            };
            string response = await PrestoWebRequest.GetStringAsync(request, true);
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            List<string> themeList = serializer.Deserialize<List<string>>(response);
            return themeList;
        }

        /// <summary>
        /// Moves the PropertyGrid's name/value splitter through its non-public "gridView" field and
        /// "MoveSplitterTo" method. If either member is missing, the method returns and the grid
        /// keeps its default column width.
        /// </summary>
        private void SetLabelColumnWidth(PropertyGrid grid, int nWidth)
        {
            if (grid == null) return;
            var fieldInfo = grid.GetType().GetField("gridView", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fieldInfo == null) return;
            var gridView = fieldInfo.GetValue(grid) as Control;
            if (gridView == null) return;
            var moveSplitterMethodInfo = gridView.GetType().GetMethod("MoveSplitterTo", BindingFlags.NonPublic | BindingFlags.Instance);
            if (moveSplitterMethodInfo == null) return;
            moveSplitterMethodInfo.Invoke(gridView, new object[] { nWidth });
            gridView.Invalidate();
        }

        private void timerLoading_Tick(object sender, EventArgs e)
        {
            // Advances every 25 ms and wraps from 99 back to 0.
            progressBarLoading.Value = (progressBarLoading.Value + 1) % 100;
        }

        /// <summary>
        /// Leaving a custom theme with unsaved edits asks for confirmation. Cancel restores the
        /// previous index under m_bProgrammaticSet, so this handler does not run again. With no
        /// item selected, the theme is cleared and nothing is switched.
        /// </summary>
        private async void comboBoxPresets_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bProgrammaticSet || m_bInitializing)
                return;

            if (IsCustomThemeSelected() && m_bPropertyChanged)
            {
                DialogResult result = await MessageBoxAsync.Show(Handle, "The custom theme has unsaved changes which will be lost if switching to another theme. Do you want to proceed?", "Presto", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                if (result == DialogResult.Cancel)
                {
                    m_bProgrammaticSet = true;
                    comboBoxPresets.SelectedIndex = m_nThemeIndex;
                    m_bProgrammaticSet = false;
                    return;
                }
                m_bPropertyChanged = false;
            }

            m_nThemeIndex      = comboBoxPresets.SelectedIndex;
            string  sTheme     = comboBoxPresets.SelectedItem as string;
            if (sTheme == null)
            {
                m_SkinProperties.Theme = "";
                return;
            }
            await SwitchTheme(sTheme);
        }

        private async Task SwitchTheme(string sTheme)
        {
            ThemeChanged      = true;
            // Backslashes are escaped before quotes, because escaping quotes first would double
            // the backslashes it adds. "O'H" becomes "O\'H", which stays inside the single-quoted
            // script string.
            string sEscapedTheme = (sTheme ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
            string jsCommand  = "Presto.SetEnvironmentSetting('theme', '" + sEscapedTheme + "');";
            await CPrestoWebBrowser.InvokePrestoScript("eval", jsCommand);
            await RefreshScreenData();
        }

        /// <summary>
        /// A new skin always starts on its "default" theme. The editor reloads when the main page
        /// reports it has loaded.
        /// </summary>
        private void SkinComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bInitializing || m_bProgrammaticSet)
                return;
            string sSkin = SkinComboBox.Text;
            string sTheme = "default";
            CMainForm.Main.WebPageLoaded += new CMainForm.WebPageLoadedHandler(WebPageLoaded);
            SwitchSkin(sSkin, sTheme);
        }

        /// <summary>
        /// The configuration object is used only to build the switch command and is not saved here.
        /// The progress bar stays until the preview finishes loading or the skin proves
        /// incompatible.
        /// </summary>
        private void SwitchSkin(string sSkin, string sTheme)
        {
            ThemeChanged = true;
            m_bProgrammaticSet = true;
            m_sCurrentSkin     = sSkin;
            SkinComboBox.SelectedIndex = SkinComboBox.FindStringExact(sSkin);
            m_bProgrammaticSet = false;

            CEnvConfiguration config = new CEnvConfiguration(null);
            config.CurrentSkin  = sSkin;
            config.CurrentTheme = sTheme;
            CPrestoWebBrowser.InvokePrestoScript("SwitchSkin", config.BuildConfigString());
            DisplayProgressBar();
        }

        /// <summary>
        /// Detaching the grid's object blocks edits while the page reloads.
        /// </summary>
        private void DisplayProgressBar()
        {
            NotCompatibleMsg.Visible      = false;
            webViewPreview.Visible        = false;
            propertyGridColors.SelectedObject = null;
            EnableUI(false);
            // Show progress bar
            int x = webViewPreview.Width / 2 - progressBarLoading.Width / 2;
            int y = webViewPreview.Height / 2 - progressBarLoading.Height / 2;
            progressBarLoading.Location = new Point(x, y);
            timerLoading.Enabled      = true;
            progressBarLoading.Visible = true;
        }

        public bool IsBusy()
        {
            // A visible progress bar means a skin switch or reload is still running.
            return progressBarLoading.Visible;
        }

        /// <summary>
        /// A one-shot handler. A disposed form during the reload is ignored, and the handler still
        /// unsubscribes.
        /// </summary>
        private async void WebPageLoaded()
        {
            try
            {
                await SkinEditorFormLoad();
            }
            catch (ObjectDisposedException)
            {
            }
            CMainForm.Main.WebPageLoaded -= new CMainForm.WebPageLoadedHandler(WebPageLoaded);
        }

        /// <summary>
        /// Returns false to block leaving while the main browser or the preview is still loading,
        /// and the temp preview file is deleted even then. When the user declines to save and the
        /// tab stays open, the editor reloads after the reset switches the page back. Window size
        /// and pending changes are stored on every accepted exit.
        /// </summary>
        public async Task<bool> ValidateSettings(bool bTabClosing)
        {
            DeleteTempNavFile();
            if (CPrestoWebBrowser.IsBusy || timerLoading.Enabled)
                return false;
            if (!m_bSavingEnabled)
                return true;
            if (ThemeChanged)
            {
                DialogResult result;
                result = MessageBox.Show("You have made changes to the skin. Would you like to save them?", "Save Changes?", MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                    Save();
                else if (result == DialogResult.No)
                {
                    if (!bTabClosing && result != DialogResult.Cancel)
                        CMainForm.Main.WebPageLoaded += new CMainForm.WebPageLoadedHandler(WebPageLoaded);
                    await Reset();
                }
            }
            SaveFormSettings();
            await Apply();
            return true;
        }

        /// <summary>
        /// A missing or locked file is ignored.
        /// </summary>
        private void DeleteTempNavFile()
        {
            try
            {
                File.Delete(m_sHtmlPreviewPath);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Copies "skins/&lt;base&gt;" to "skins/&lt;new name&gt;" on the server and reloads the
        /// skin list. With UseSkin set, it switches to the clone and keeps the current theme name.
        /// </summary>
        private void CloneButton_Click(object sender, EventArgs e)
        {
            using (CCloneSkinForm dlg = new CCloneSkinForm(m_sCurrentSkin))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string src = "skins/" + dlg.BasedOnSkin;
                    string dst = "skins/" + dlg.SkinName;
                    if (!CPrestoConv.Instance.CopyIfsDirectory(src, dst))
                    {
                        MessageBox.Show(CPrestoConv.Instance.sLastCommError, "Presto");
                        return;
                    }

                    LoadSkins();
                    if (dlg.UseSkin)
                    {
                        m_bProgrammaticSet = true; // don't handle SelectedIndexChanged; we're going to call SwitchSkin
                        string currTheme = comboBoxPresets.Text;
                        CMainForm.Main.WebPageLoaded += new CMainForm.WebPageLoadedHandler(WebPageLoaded);
                        SwitchSkin(dlg.SkinName, currTheme);
                        m_bProgrammaticSet = false;
                    }
                }
            }
        }

        private async void buttonReset_Click(object sender, EventArgs e)
        {
            // Subscribed before Reset, so a skin switch that Reset starts reloads the editor when
            // the page finishes.
            CMainForm.Main.WebPageLoaded += new CMainForm.WebPageLoadedHandler(WebPageLoaded);
            await Reset();
        }

        /// <summary>
        /// Save and Reset need pending changes as well as an enabled UI.
        /// </summary>
        private void EnableUI(bool bEnable)
        {
            propertyGridColors.Enabled = bEnable;
            comboBoxPresets.Enabled    = bEnable;
            buttonReset.Enabled        = bEnable && ThemeChanged;
            buttonSave.Enabled         = bEnable && ThemeChanged;
            SkinComboBox.Enabled       = bEnable;
            CloneButton.Enabled        = bEnable;
        }

        private void SkinEditorForm_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Developer tools and the default context menus follow the developer-mode setting before
        /// each preview navigation.
        /// </summary>
        private void webViewPreview_NavigationStarting(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs e)
        {
            m_WebViewManager.AreDevToolsEnabled = CIdeConfigManager.LoadedConfig.DeveloperMode;
            m_WebViewManager.AreDefaultContextMenusEnabled = CIdeConfigManager.LoadedConfig.DeveloperMode;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the preview sits in the left split panel, and the editors and buttons
        /// sit in the right one, which is at least 320 pixels wide. LoadSkinList replaces the
        /// starting skin items whenever the server list differs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.propertyGridColors = new PropertyGrid();
            this.label1 = new Label();
            this.comboBoxPresets = new ComboBox();
            this.progressBarLoading = new ProgressBar();
            this.timerLoading = new System.Windows.Forms.Timer(this.components);
            this.buttonSave = new Button();
            this.buttonReset = new Button();
            this.label2 = new Label();
            this.SkinComboBox = new ComboBox();
            this.NotCompatibleMsg = new Label();
            this.CloneButton = new Button();
            this.panelSettingsNotice = new Panel();
            this.labelSettingsNotice = new Label();
            this.webViewPreview = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.splitContainer1 = new SplitContainer();
            this.panelSettingsNotice.SuspendLayout();
            ((ISupportInitialize)this.webViewPreview).BeginInit();
            ((ISupportInitialize)this.splitContainer1).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // propertyGridColors
            // 
            this.propertyGridColors.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.propertyGridColors.CategoryForeColor = SystemColors.InactiveCaptionText;
            this.propertyGridColors.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.propertyGridColors.LineColor = SystemColors.Control;
            this.propertyGridColors.Location = new Point(12, 61);
            this.propertyGridColors.Name = "propertyGridColors";
            this.propertyGridColors.PropertySort = PropertySort.Categorized;
            this.propertyGridColors.Size = new Size(305, 486);
            this.propertyGridColors.TabIndex = 0;
            this.propertyGridColors.ToolbarVisible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(7, 36);
            this.label1.Name = "label1";
            this.label1.Size = new Size(91, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Preset Colors:";
            // 
            // comboBoxPresets
            // 
            this.comboBoxPresets.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxPresets.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPresets.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.comboBoxPresets.FormattingEnabled = true;
            this.comboBoxPresets.Location = new Point(113, 33);
            this.comboBoxPresets.Name = "comboBoxPresets";
            this.comboBoxPresets.Size = new Size(204, 24);
            this.comboBoxPresets.TabIndex = 3;
            this.comboBoxPresets.SelectedIndexChanged += new EventHandler(this.comboBoxPresets_SelectedIndexChanged);
            // 
            // progressBarLoading
            // 
            this.progressBarLoading.Anchor = AnchorStyles.None;
            this.progressBarLoading.Location = new Point(185, 264);
            this.progressBarLoading.MarqueeAnimationSpeed = 50;
            this.progressBarLoading.Name = "progressBarLoading";
            this.progressBarLoading.Size = new Size(519, 23);
            this.progressBarLoading.Style = ProgressBarStyle.Marquee;
            this.progressBarLoading.TabIndex = 4;
            // 
            // timerLoading
            // 
            this.timerLoading.Interval = 25;
            this.timerLoading.Tick += new EventHandler(this.timerLoading_Tick);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonSave.DialogResult = DialogResult.OK;
            this.buttonSave.Enabled = false;
            this.buttonSave.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonSave.Location = new Point(242, 553);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(75, 26);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.Text = "&Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonReset.Enabled = false;
            this.buttonReset.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonReset.Location = new Point(161, 553);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new Size(75, 26);
            this.buttonReset.TabIndex = 7;
            this.buttonReset.Text = "&Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new EventHandler(this.buttonReset_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(8, 5);
            this.label2.Name = "label2";
            this.label2.Size = new Size(36, 16);
            this.label2.TabIndex = 8;
            this.label2.Text = "Skin:";
            // 
            // SkinComboBox
            // 
            this.SkinComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.SkinComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SkinComboBox.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.SkinComboBox.FormattingEnabled = true;
            this.SkinComboBox.Items.AddRange(new object[] {
                "Black (Default)",
                "Blue",
                "Red",
                "Green"});
            this.SkinComboBox.Location = new Point(113, 2);
            this.SkinComboBox.Name = "SkinComboBox";
            this.SkinComboBox.Size = new Size(204, 24);
            this.SkinComboBox.TabIndex = 9;
            this.SkinComboBox.SelectedIndexChanged += new EventHandler(this.SkinComboBox_SelectedIndexChanged);
            // 
            // NotCompatibleMsg
            // 
            this.NotCompatibleMsg.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.NotCompatibleMsg.AutoSize = true;
            this.NotCompatibleMsg.BackColor = SystemColors.Window;
            this.NotCompatibleMsg.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.NotCompatibleMsg.ForeColor = SystemColors.ControlText;
            this.NotCompatibleMsg.Location = new Point(279, 347);
            this.NotCompatibleMsg.Name = "NotCompatibleMsg";
            this.NotCompatibleMsg.Size = new Size(396, 20);
            this.NotCompatibleMsg.TabIndex = 10;
            this.NotCompatibleMsg.Text = "Your current skin is not compatible with the Skin Editor.";
            // 
            // CloneButton
            // 
            this.CloneButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.CloneButton.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.CloneButton.Location = new Point(46, 553);
            this.CloneButton.Name = "CloneButton";
            this.CloneButton.Size = new Size(109, 26);
            this.CloneButton.TabIndex = 11;
            this.CloneButton.Text = "Clone Skin";
            this.CloneButton.UseVisualStyleBackColor = true;
            this.CloneButton.Click += new EventHandler(this.CloneButton_Click);
            // 
            // panelSettingsNotice
            // 
            this.panelSettingsNotice.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.panelSettingsNotice.BackColor = SystemColors.Info;
            this.panelSettingsNotice.Controls.Add(this.labelSettingsNotice);
            this.panelSettingsNotice.Location = new Point(0, 0);
            this.panelSettingsNotice.Name = "panelSettingsNotice";
            this.panelSettingsNotice.Size = new Size(1173, 25);
            this.panelSettingsNotice.TabIndex = 22;
            // 
            // labelSettingsNotice
            // 
            this.labelSettingsNotice.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelSettingsNotice.AutoSize = true;
            this.labelSettingsNotice.BackColor = SystemColors.Info;
            this.labelSettingsNotice.Font = new Font("Microsoft Sans Serif", 9.75F);
            this.labelSettingsNotice.ForeColor = Color.Red;
            this.labelSettingsNotice.Location = new Point(4, 3);
            this.labelSettingsNotice.Name = "labelSettingsNotice";
            this.labelSettingsNotice.Size = new Size(171, 16);
            this.labelSettingsNotice.TabIndex = 66;
            this.labelSettingsNotice.Text = "* Settings have been saved";
            // 
            // webViewPreview
            // 
            this.webViewPreview.AllowExternalDrop = true;
            this.webViewPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.webViewPreview.CreationProperties = null;
            this.webViewPreview.DefaultBackgroundColor = Color.White;
            this.webViewPreview.Location = new Point(3, 3);
            this.webViewPreview.Name = "webViewPreview";
            this.webViewPreview.Size = new Size(840, 621);
            this.webViewPreview.TabIndex = 1;
            this.webViewPreview.ZoomFactor = 1D;
            this.webViewPreview.NavigationStarting += new EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs>(this.webViewPreview_NavigationStarting);
            this.webViewPreview.NavigationCompleted += new EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs>(this.webViewPreview_NavigationCompleted);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer1.Location = new Point(0, 28);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.webViewPreview);
            this.splitContainer1.Panel2.Controls.Add(this.propertyGridColors);
            this.splitContainer1.Panel2.Controls.Add(this.buttonSave);
            this.splitContainer1.Panel2.Controls.Add(this.CloneButton);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.comboBoxPresets);
            this.splitContainer1.Panel2.Controls.Add(this.buttonReset);
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            this.splitContainer1.Panel2.Controls.Add(this.SkinComboBox);
            this.splitContainer1.Panel2MinSize = 320;
            this.splitContainer1.Size = new Size(1170, 624);
            this.splitContainer1.SplitterDistance = 845;
            this.splitContainer1.TabIndex = 23;
            // 
            // SkinEditorForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new Size(1173, 652);
            this.Controls.Add(this.panelSettingsNotice);
            this.Controls.Add(this.NotCompatibleMsg);
            this.Controls.Add(this.progressBarLoading);
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SkinEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = WINDOW_TITLE;
            this.Load += new EventHandler(this.SkinEditorForm_Load);
            this.panelSettingsNotice.ResumeLayout(false);
            this.panelSettingsNotice.PerformLayout();
            ((ISupportInitialize)this.webViewPreview).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((ISupportInitialize)this.splitContainer1).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
