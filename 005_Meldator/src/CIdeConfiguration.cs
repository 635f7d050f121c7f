/*
 * Holds the IDE's user settings as an XML-serializable object rooted at "PrestoXmlDoc": option
 * flags and timeouts, saved bounds for plain forms, and per-context layouts for docked windows.
 * Both lookups are get-or-create. GetWindowConfig and GetConfig return the entry matching a name,
 * or append a new default entry to their list, and callers change the returned object in place so
 * it is saved with the rest. The constructor creates the lists before running Reset. When
 * XmlSerializer loads a file, it runs that constructor first, so any option missing from the file
 * keeps its Reset default.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;


namespace Meldator
{
    /// <summary>
    /// Saved bounds for one form, keyed by Name. The initialized flag tells real saved bounds apart
    /// from the defaults below.
    /// </summary>
    public class CWindowConfig
    {
        public String Name { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// This is a private field, so XmlSerializer neither writes nor reads it. Every loaded
        /// entry starts out uninitialized until GetWindowConfig finds it.
        /// </summary>
        private bool m_bInitialized = false;

        public CWindowConfig()
        {
            m_bInitialized = false;
            Name = String.Empty;
            Left = 0;
            Top = 0;
            // A new entry is 100 by 100 at the screen origin until a form stores its real bounds.
            Width = 100;
            Height = 100;
        }
        public bool IsInitialized()
        {
            return m_bInitialized;
        }
        public void SetAsInitialized()
        {
            m_bInitialized = true;
        }
    }

    [XmlRoot("PrestoXmlDoc")]
    public class CIdeConfiguration
    {
        public double Version { get; set; }
        public DateTime LastModified { get; set; }

        /// <summary>
        /// XmlElement makes each context a repeated element directly under the root, with no
        /// wrapping list element. WindowConfigs below is stored the same way.
        /// </summary>
        [XmlElement("CIdeContextConfig")]
        public List<CIdeContextConfig> m_ContextConfigs { get; set; }
        public bool RememberPassword { get; set; }
        private bool m_bIsSendingErrors;
        /// <summary>
        /// Reading this property gives false no matter what was assigned, even after loading a file
        /// that holds true.
        /// </summary>
        public bool IsSendingErrors
        {
            get { return false; } // Telemetry is disabled.
            set { m_bIsSendingErrors = value; }
        }
        public bool IsSendingErrKey { get; set; }
        public bool RefreshWhenSavingCustomization { get; set; }
        public int[] CustomColors { get; set; }
        public bool DeveloperMode { get; set; }
        public bool LogCommunication { get; set; }
        public double LastUpgrade{get;set;}
        public bool DisableSslValidation { get; set; }
        public bool AutoLogin {get;set;}
        public int IDEWaitTimeOut { get; set; }

        public bool PanelIdentities { get; set; }

        public int ExodusTimeOut { get; set; }
        public bool DisplayIncludeContents { get; set; }
        public string ChangeManagement { get; set; }

        public string ChangeManagementProperties { get; set; }
        [XmlElement("CWindowConfig")]
        public List<CWindowConfig> WindowConfigs { get; set; }

        public bool UseAPI { get; set; }
        public int ApiTimeout{ get; set; }

        public CIdeConfiguration()
        {
            m_ContextConfigs = new List<CIdeContextConfig>();
            WindowConfigs = new List<CWindowConfig>();
            // A LastUpgrade of 0 means no upgrade has been recorded. Upgrader handles that case
            // separately from older versions.
            LastUpgrade = 0;
            //Clear - erase - set to defaults
            Reset();
        }

        /// <summary>
        /// Linear search with a case-sensitive ordinal match on Name. For example, the first call
        /// with "CEventEditorForm" on an empty list appends an unmarked entry with default bounds.
        /// Any later call returns that same object marked initialized.
        /// </summary>
        public CWindowConfig GetWindowConfig(String sName)
        {
            for (int i = 0; i < WindowConfigs.Count; i++)
            {
                if (WindowConfigs[i].Name.Equals(sName))
                {
                    WindowConfigs[i].SetAsInitialized();
                    return WindowConfigs[i];
                }
            }
            CWindowConfig oCWindowConfig = new CWindowConfig();
            oCWindowConfig.Name = sName;
            WindowConfigs.Add(oCWindowConfig);
            return oCWindowConfig;
        }
        public CDockedWinConfig GetConfig(string sContextName, CGlobalConstants.EWindowType eWindowType)
        {
            // Contains compares against a new instance, so this test relies on how
            // CIdeContextConfig defines equality. The Find below matches on m_sName instead.
            if (!m_ContextConfigs.Contains(new CIdeContextConfig(sContextName)))
            {
                m_ContextConfigs.Add(new CIdeContextConfig(sContextName));
            }

            CIdeContextConfig oContextConfig = m_ContextConfigs.Find(config => config.m_sName == sContextName);

            // Within a context, each docked window is keyed by its window-type name, so a context
            // holds one layout per type.
            string sWindowName = CDockedWinConfig.GetWindowTypeName(eWindowType);
            if (!oContextConfig.m_WindowConfigs.Exists(winConfig => winConfig.UniqueName == sWindowName))
            {
                oContextConfig.m_WindowConfigs.Add(CreateConfig(eWindowType));
            }

            // The returned object is the one stored in the list, so edits to it are kept when the
            // config is saved.
            return oContextConfig.m_WindowConfigs.Find(winConfig => winConfig.UniqueName == sWindowName);
        }

        /// <summary>
        /// Every window starts displayed, not hidden and docked on the right. The switch then sets
        /// sizes per type and moves some docks. A type without a case keeps only these settings
        /// plus whatever CDockedWinConfig's constructor sets.
        /// </summary>
        private CDockedWinConfig CreateConfig(CGlobalConstants.EWindowType eWindowType)
        {
            CDockedWinConfig oConfig = new CDockedWinConfig();
            oConfig.Displayed = true;
            oConfig.DockType = eDockType.RIGHT;
            oConfig.Hidden = false;
            oConfig.UniqueName = CDockedWinConfig.GetWindowTypeName(eWindowType);


            switch (eWindowType)
            {
                case CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_OPTIONS:
                    oConfig.FloatingWidth = 310;
                    oConfig.FloatingHeight = 515;
                    oConfig.DockedWidth = 310;
                    oConfig.DockedHeight = 515;
                    oConfig.PinnedWidth = 310;
                    oConfig.PinnedHeight = 515;
                    break;

                case CGlobalConstants.EWindowType.WINDOWTYPE_IDENTITIES:
                    oConfig.FloatingWidth = 310;
                    oConfig.FloatingHeight = 655;
                    oConfig.DockedWidth = 310;
                    oConfig.DockedHeight = 630;
                    oConfig.PinnedWidth = 310;
                    oConfig.PinnedHeight = 630;
                    break;

                case CGlobalConstants.EWindowType.WINDOWTYPE_PROPERTIES:
                    // Only the properties and transformations windows are marked nested.
                    oConfig.Nested = true;
                    oConfig.FloatingWidth = 310;
                    oConfig.FloatingHeight = 350;
                    oConfig.DockedWidth = 310;
                    oConfig.DockedHeight = 350;
                    oConfig.PinnedWidth = 310;
                    oConfig.PinnedHeight = 350;
                    break;

                case CGlobalConstants.EWindowType.WINDOWTYPE_TRANSFORMATIONS:
                    oConfig.Nested = true;
                    oConfig.FloatingWidth = 310;
                    oConfig.FloatingHeight = 350;
                    oConfig.DockedWidth = 310;
                    oConfig.DockedHeight = 350;
                    oConfig.PinnedWidth = 310;
                    oConfig.PinnedHeight = 350;
                    break;

                case CGlobalConstants.EWindowType.WINDOWTYPE_PALETTE:
                    // The palette is the only type given explicit screen coordinates, and its
                    // pinned width of 150 is narrower than its other widths.
                    oConfig.Maximized = false;
                    oConfig.XCoord = 866;
                    oConfig.YCoord = 100;
                    oConfig.FloatingWidth = 310;
                    oConfig.FloatingHeight = 730;
                    oConfig.DockedWidth = 310;
                    oConfig.DockedHeight = 715;
                    oConfig.PinnedWidth = 150;
                    oConfig.PinnedHeight = 715;
                    break;

                case CGlobalConstants.EWindowType.WINDOWTYPE_CONSOLE:
                    // The console, green-screen and page HTML windows share one layout: docked at
                    // the bottom, hidden at first, wide and 200 high.
                    oConfig.DockType = eDockType.BOTTOM;
                    oConfig.Hidden = true;
                    oConfig.FloatingWidth = 900;
                    oConfig.FloatingHeight = 200;
                    oConfig.DockedWidth = 800;
                    oConfig.DockedHeight = 200;
                    oConfig.PinnedWidth = 800;
                    oConfig.PinnedHeight = 200;
                    break;

                case CGlobalConstants.EWindowType.WINDOWTYPE_GREEN_SCREEN:
                    oConfig.DockType = eDockType.BOTTOM;
                    oConfig.Hidden = true;
                    oConfig.FloatingWidth = 900;
                    oConfig.FloatingHeight = 200;
                    oConfig.DockedWidth = 800;
                    oConfig.DockedHeight = 200;
                    oConfig.PinnedWidth = 800;
                    oConfig.PinnedHeight = 200;
                    break;

                case CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_HTML:
                    oConfig.DockType = eDockType.BOTTOM;
                    oConfig.Hidden = true;
                    oConfig.FloatingWidth = 900;
                    oConfig.FloatingHeight = 200;
                    oConfig.DockedWidth = 800;
                    oConfig.DockedHeight = 200;
                    oConfig.PinnedWidth = 800;
                    oConfig.PinnedHeight = 200;
                    break;

                case CGlobalConstants.EWindowType.WINDOWTYPE_PAGE_SUMMARY:
                    oConfig.FloatingWidth = 310;
                    oConfig.FloatingHeight = 515;
                    oConfig.DockedWidth = 310;
                    oConfig.DockedHeight = 515;
                    oConfig.PinnedWidth = 310;
                    oConfig.PinnedHeight = 515;
                    break;
                case CGlobalConstants.EWindowType.WINDOWTYPE_CODESNIPPETS:
                    // Code snippets dock on the left at width 180.
                    oConfig.DockType = eDockType.LEFT;
                    oConfig.FloatingWidth = 180;
                    oConfig.FloatingHeight = 515;
                    oConfig.DockedWidth = 180;
                    oConfig.DockedHeight = 515;
                    oConfig.PinnedWidth = 180;
                    oConfig.PinnedHeight = 515;
                    break;
            }
            return oConfig;
        }
        
        /// <summary>
        /// Resets only the option flags, timeouts and Version. It leaves both lists, LastUpgrade,
        /// LastModified, DeveloperMode, CustomColors and the change-management strings as they are.
        /// </summary>
        public void Reset()
        {
            Version = CSystemConstant.CONFIG_FILE_VERSION;
            RememberPassword = true;
            IsSendingErrors = false;
            IsSendingErrKey = false;
            IDEWaitTimeOut = 45;
            ExodusTimeOut = 30;
            ApiTimeout = 300;
            LogCommunication = false;
            DisableSslValidation = false;
            AutoLogin = true;
            PanelIdentities = false;
            RefreshWhenSavingCustomization = true;
            DisplayIncludeContents = false;
            UseAPI = true;
        }
    }
}
