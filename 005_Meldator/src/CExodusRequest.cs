using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Meldator
{
    /// <summary>
    /// The socket back end, used when "Use API" is off in the hidden settings. The connection
    /// members open, log in and close a CExodusConv conversation with the server-side Exodus
    /// program. The tree gives no Exodus message format for the other requests, so each of them
    /// returns its failure value and sets sLastCommError to say that this back end does not offer it.
    /// </summary>
    public class CExodusRequest : IPrestoConv
    {
        /// <summary>
        /// Server program of the conversation; CPrestoConnection still writes this name for it.
        /// </summary>
        private const string m_sProgram = "PR_SRVC";

        /// <summary>
        /// Level checked against the server's *ACK; the same backend version CRestRequest checks.
        /// </summary>
        private const string m_sLvlID = "20230905_150000";

        public CPrestoConnection m_pPrestoTarget;
        protected CExodusConv m_pConv;                      // conversation with the Exodus program
        protected string m_sProfile;
        protected string m_sPassword;
        protected string m_sName;
        protected Exodus.eConvStatus m_pStatus;
        protected bool m_bDisplayMsgs;
        protected bool m_bLogAllMsgs;
        protected int m_nTimeOut;
        protected CCommLog m_pLog;
        protected string m_sLastCommError;

        /// <summary>
        /// Static, so every instance shares one value. CloseConv on any instance resets it to
        /// INACTIVE, and ConnectToTarget on any instance overwrites it.
        /// </summary>
        private static EPrestoConvStatus m_PreviousStatus = EPrestoConvStatus.INACTIVE;

        public CExodusRequest()
        {
            m_pStatus = Exodus.eConvStatus.INACTIVE;
            m_bDisplayMsgs = false;
            // This is the starting value from the loaded configuration. ConnectToTarget and
            // UpdateTimeOut replace it.
            m_nTimeOut = CIdeConfigManager.LoadedConfig.ExodusTimeOut;
            // The log object is always created but is only passed to a conversation while logging
            // is on.
            m_pLog = new CCommLog("ExodusConversation.log", false);
            m_sLastCommError = string.Empty;
        }

        #region Core Communication

        public string sLastCommError
        {
            get { return m_sLastCommError; }
            set { m_sLastCommError = value; }
        }

        public EPrestoConvStatus PreviousStatus
        {
            get { return m_PreviousStatus; }
        }

        public CPrestoConnection Target
        {
            get { return m_pPrestoTarget; }
            set { m_pPrestoTarget = value; }
        }

        public EPrestoConvStatus Status
        {
            // With a conversation open, the status is read from the conversation and not from
            // m_pStatus. After CloseConv, m_pConv stays set, so this reports whatever
            // ForceShutdown left in it. The casts assume the two status enums have matching
            // values.
            get { return (EPrestoConvStatus)(m_pConv != null ? m_pConv.pStatus : m_pStatus); }
            set
            {
                // The value is kept here and also pushed to the live conversation, so both reads
                // of Status agree.
                m_pStatus = (Exodus.eConvStatus)value;
                if (m_pConv != null)
                {
                    m_pConv.pStatus = m_pStatus;
                }
            }
        }

        public string Profile
        {
            get { return m_sProfile; }
        }

        public string Password
        {
            get { return m_sPassword; }
        }

        public string Name
        {
            get { return m_sName; }
        }

        /// <summary>
        /// When on, the conversation writes every message it sends and receives, and its errors,
        /// to ExodusConversation.log.
        /// </summary>
        public bool LogCommunication
        {
            // Only the field changes. The setting reaches a conversation only when OpenConv
            // creates the next one.
            get { return m_bLogAllMsgs; }
            set { m_bLogAllMsgs = value; }
        }

        /// <summary>
        /// Sends EXIT and closes the socket of the conversation.
        /// </summary>
        public void CloseConv()
        {
            // The shared PreviousStatus is reset even when this instance has no conversation.
            m_PreviousStatus = EPrestoConvStatus.INACTIVE;
            if (m_pConv != null)
            {
                // m_pConv is not cleared, so a later Connection shuts it down again before
                // replacing it.
                m_pConv.ForceShutdown();
            }
        }

        public void ConnectToTarget(CPrestoConnection pConnection, bool bShowMsgs, bool bLogAllMsgs, int nTimeOut)
        {
            // An active conversation with the same target returns at once. The display, logging
            // and timeout arguments of this call are then ignored.
            if (Status == EPrestoConvStatus.ACTIVE && Target == pConnection)
            {
                return;
            }
            m_bDisplayMsgs = bShowMsgs;
            m_bLogAllMsgs = bLogAllMsgs;
            // Done before Connection so that OpenConv builds the new conversation with this
            // timeout.
            UpdateTimeOut(nTimeOut);

            // A null connection still updates the flags and timeout but opens nothing and leaves
            // PreviousStatus as it was.
            if (pConnection != null)
            {
                Target = pConnection;
                Connection();
                // Recorded after the handshake, so it holds the status the login produced.
                m_PreviousStatus = this.Status;
            }
        }

        /// <summary>
        /// Opens a new conversation with the target and logs in: the handshake of CExodusConv.Connect.
        /// </summary>
        public void Connection()
        {
            // With no target, the status becomes CONN_ERROR. If an older conversation exists, the
            // Status setter writes CONN_ERROR into it as well.
            if (Target == null)
            {
                Status = EPrestoConvStatus.CONN_ERROR;
                m_sLastCommError = "No Target for connection";
                return;
            }

            // The credentials are copied from the target before the handshake, so Profile,
            // Password and Name describe the last attempted login even if it failed.
            m_sProfile = m_pPrestoTarget.sProfile;
            m_sPassword = m_pPrestoTarget.sPassword;
            m_sName = m_pPrestoTarget.sName;

            // The previous conversation is shut down before it is replaced, so at most one socket
            // per instance stays open.
            if (m_pConv != null)
            {
                m_pConv.ForceShutdown();
            }
            m_pConv = OpenConv(m_pPrestoTarget);
            // The error text comes from the new conversation's handshake and replaces any earlier
            // error.
            m_sLastCommError = m_pConv.sLastError;
        }

        public void UpdateTimeOut(int nTimeOut)
        {
            m_nTimeOut = nTimeOut;
            // This also applies to an open conversation, not only to conversations opened later.
            if (m_pConv != null)
            {
                m_pConv.nConversationTimeOut = nTimeOut;
            }
        }

        /// <summary>
        /// Logs in to the test connection on a conversation of its own, closes it again and
        /// returns the status the login gave.
        /// </summary>
        public EPrestoConvStatus TestConnection(CPrestoConnection pTestConnection)
        {
            // A conversation of its own, so m_pConv and Status are left untouched. It still uses
            // this instance's display, logging and timeout settings.
            CExodusConv pTestConv = OpenConv(pTestConnection);
            EPrestoConvStatus eStatus = (EPrestoConvStatus)pTestConv.pStatus;
            // This overwrites sLastCommError even though the main conversation did not change.
            m_sLastCommError = pTestConv.sLastError;
            pTestConv.ForceShutdown();
            return eStatus;
        }

        private CExodusConv OpenConv(CPrestoConnection pConnection)
        {
            // The log is handed over only when logging is on. Turning LogCommunication on later
            // does not give an open conversation a log.
            CExodusConv pConv = new CExodusConv(pConnection, m_bLogAllMsgs ? m_pLog : null, m_sLvlID, m_nTimeOut, m_sProgram);
            pConv.DisplayMessages = m_bDisplayMsgs;
            pConv.LogAllMessages = m_bLogAllMsgs;
            // Connect runs here, so every caller receives a conversation whose login has already
            // been tried. The outcome is in pStatus and sLastError.
            pConv.Connect();
            return pConv;
        }

        /// <summary>
        /// Sets the last error for a request that has no Exodus message.
        /// </summary>
        private void NotOffered([CallerMemberName] string sRequest = "")
        {
            // CallerMemberName fills sRequest with the calling method's name. For example,
            // GetSkinList sets "The socket back end (Use API off) does not offer GetSkinList."
            m_sLastCommError = "The socket back end (Use API off) does not offer " + sRequest + ".";
        }

        #endregion

        #region Requests the socket back end does not offer

        public string GetScreenFields(CPageID Panel)
        {
            NotOffered();
            return null;
        }

        public string GetConfigOptions()
        {
            NotOffered();
            return null;
        }

        public void SetScreenFields(CPageID Panel, string sScreenFields)
        {
            NotOffered();
        }

        /// <summary>
        /// The ref arguments come back exactly as the caller passed them.
        /// </summary>
        public void GetPanelInfo(CPageID Panel, ref CPanelWindowSettings WindowSettings, ref CPanelTableSettings TableSettings, ref string sScreenFields)
        {
            NotOffered();
        }

        public CPanelWindowSettings GetPanelWindowSettings(CPageID Panel)
        {
            NotOffered();
            return null;
        }

        public CPanelTableSettings GetPanelTableSettings(CPageID Panel)
        {
            NotOffered();
            return null;
        }

        public PanelOptions GetPanelOptions(CPageID PageId)
        {
            NotOffered();
            // This returns a PanelOptions for the page instead of null, so callers get an object
            // to read.
            return new PanelOptions(PageId);
        }

        public bool CopyCustomHtml(int nPageNumber, string sPanelKey, string sScreenSeq, string sType)
        {
            NotOffered();
            return false;
        }

        public bool DeleteCustomHtml(int nHtmlId)
        {
            NotOffered();
            return false;
        }

        public int RemoveCustomization(ECustomizationType eType, int nCustomId, CPageID Page, string sScreenType)
        {
            NotOffered();
            return 0;
        }

        public List<string> GetSkinList()
        {
            NotOffered();
            return null;
        }

        public List<CDynamicSqlQuery> ListDynamicSql()
        {
            NotOffered();
            // An empty list rather than null, so callers can enumerate it without a null check.
            return new List<CDynamicSqlQuery>();
        }

        public bool AddDynamicSql(CDynamicSqlQuery DynamicSqlQuery)
        {
            NotOffered();
            return false;
        }

        public bool UpdateDynamicSql(CDynamicSqlQuery DynamicSqlQuery)
        {
            NotOffered();
            return false;
        }

        public bool DeleteDynamicSql(CDynamicSqlQuery DynamicSqlQuery)
        {
            NotOffered();
            return false;
        }

        public bool SaveConfig(string sOption)
        {
            NotOffered();
            return false;
        }

        public bool UpdatePageDescription(int nHtmlId, string sDescription)
        {
            NotOffered();
            return false;
        }

        public bool RebuildHash()
        {
            NotOffered();
            return false;
        }

        public string GetLicenseKey()
        {
            NotOffered();
            // This returns an empty string rather than null.
            return string.Empty;
        }

        public LicenseKeyState CheckKey()
        {
            NotOffered();
            // This returns UNKNOWN rather than an invalid-key state.
            return LicenseKeyState.UNKNOWN;
        }

        public int AddUpdateAutoLogin(int nAutoLogin, string sProgram, string sMenu, string sLibrary, string sDescription, string sExitPath)
        {
            NotOffered();
            // The id passed in comes back unchanged. It does not signal failure, so sLastCommError
            // is the only sign that nothing was saved.
            return nAutoLogin;
        }

        public bool DeleteAutoLogin(int nAutoLogin)
        {
            NotOffered();
            return false;
        }

        public AutoLogin GetAutoLogin(int nAutoLogin)
        {
            NotOffered();
            return new AutoLogin();
        }

        public List<AutoLoginLink> GetAutoLoginList()
        {
            NotOffered();
            return new List<AutoLoginLink>();
        }

        public int AddExitPoint(int nAutoLogin, CPageID ExitPage, string sDesc)
        {
            NotOffered();
            return 0;
        }

        public bool DeleteExitPoint(int nAutoLogin, int nExitPoint)
        {
            NotOffered();
            return false;
        }

        public List<AutoLoginExitPoint> GetExitList(int nAutoLogin)
        {
            NotOffered();
            return new List<AutoLoginExitPoint>();
        }

        public List<CustomizationLink> GetCustomizationList(ECustomizationType eType)
        {
            NotOffered();
            return new List<CustomizationLink>();
        }

        public List<CustomizationLink> GetCustomizedPages(EPageListType PageListType, string sSearchString, bool bGetUncustomized)
        {
            NotOffered();
            return new List<CustomizationLink>();
        }

        public List<CustomizationLink> GetAllPanelCustomizations(bool bGetUncustomized)
        {
            NotOffered();
            return new List<CustomizationLink>();
        }

        public bool DeleteHash(int nKey)
        {
            NotOffered();
            return false;
        }

        public bool DeletePanel(string sKey, string sSeq)
        {
            NotOffered();
            return false;
        }

        public bool AttachTransformation(int nTransformation, string sPanelKey, string sScreenSeq, string sType)
        {
            NotOffered();
            return false;
        }

        public int SaveTransformation(int nTransformation, string sDescription, string sContent, string sType)
        {
            NotOffered();
            // This returns -1 rather than 0, unlike the other add and save requests that return an
            // int.
            return -1;
        }

        public bool UpdateTransformationDetails(int nTransformation, string sDescription)
        {
            NotOffered();
            return false;
        }

        public bool DeleteTransformation(int nTransformationId)
        {
            NotOffered();
            return false;
        }

        public bool SetCustomizationState(CPageID Page, string sEnabled, string sType)
        {
            NotOffered();
            return false;
        }

        public string DeleteIdentifier(Identity Ident, string sIdentifierName)
        {
            NotOffered();
            return null;
        }

        public bool DeleteIdentity(Identity Ident)
        {
            NotOffered();
            return false;
        }

        public bool SaveIdentifier(Identity Parent, Identifier Ident)
        {
            NotOffered();
            return false;
        }

        public void CreateIdentity(Identity Ident, string sScreenSize, string sRawScreen, string sOptions, string sTableOptions, string sScreenFields)
        {
            NotOffered();
        }

        public int GetFeaturePromptLevel()
        {
            NotOffered();
            return 0;
        }

        public bool SetFeaturePromptLevel(int nLevel)
        {
            NotOffered();
            return false;
        }

        /// <summary>
        /// nSequence is left as the caller passed it.
        /// </summary>
        public int AddHtml(string sHtmlText, int nKey, ref int nSequence, string sScreenSize, string sRawScreen, string sType, string sCustomizationName)
        {
            NotOffered();
            return 0;
        }

        public bool SaveScreen(int nHtmlId, string sHtml)
        {
            NotOffered();
            return false;
        }

        public bool SaveScreenJS(string sJS, int nJsId)
        {
            NotOffered();
            return false;
        }

        public int AddScreenJS(CPageID Page, string sType, string sCustomizationName)
        {
            NotOffered();
            return 0;
        }

        public bool UpdateScreenJSDesc(int nJsId, string sDescription)
        {
            NotOffered();
            return false;
        }

        public bool DeleteScreenJS(int nJsId)
        {
            NotOffered();
            return false;
        }

        public bool AttachCustomJS(int nJsId, string sPanelKey, string sScreenSeq, string sType)
        {
            NotOffered();
            return false;
        }

        public void UpdatePanelDescription(string sUniqueKey, string sSequence, string sDescription)
        {
            NotOffered();
        }

        public bool SavePanelOption(CPageID Page, string sConfig, string sTableDetail, string sWindowDetail)
        {
            NotOffered();
            return false;
        }

        public bool DeleteCustomTableWindow(CPageID Page, string sDltType)
        {
            NotOffered();
            return false;
        }

        public bool ResetPanelOption(CPageID Page)
        {
            NotOffered();
            return false;
        }

        public CTransformation GetPanelTransformations(CPageID Page, int nTransformationId)
        {
            NotOffered();
            return new CTransformation();
        }

        public bool SaveImage(byte[] pImageData, string sFileName)
        {
            NotOffered();
            return false;
        }

        public List<Identifier> GetScreenIdentifierList(CPageID Page)
        {
            NotOffered();
            return new List<Identifier>();
        }

        public List<Identity> GetScreenIdentityList(int nKey)
        {
            NotOffered();
            return new List<Identity>();
        }

        public CPrestoIfsFile GetIfsFile(string sPath)
        {
            NotOffered();
            return null;
        }

        public bool UpdateIfsFile(string sPath, string sData)
        {
            NotOffered();
            return false;
        }

        public bool UpdateIfsBinaryFile(string sPath, byte[] Data)
        {
            NotOffered();
            return false;
        }

        public bool UpdateIfsFileWithBackups(string sPath, int nBackups, string sData)
        {
            NotOffered();
            return false;
        }

        public bool DeleteIfsFile(string sPath)
        {
            NotOffered();
            return false;
        }

        public List<string> ListIfsDirectory(string sPath)
        {
            NotOffered();
            return new List<string>();
        }

        public bool CopyIfsDirectory(string sOldPath, string sNewPath)
        {
            NotOffered();
            return false;
        }

        public CMacro GetMacro(string sMacroName)
        {
            NotOffered();
            return null;
        }

        public bool SaveMacro(CMacro Macro)
        {
            NotOffered();
            return false;
        }

        public List<MacroLink> GetMacroList()
        {
            NotOffered();
            return new List<MacroLink>();
        }

        public bool DeleteMacro(string sMacroName)
        {
            NotOffered();
            return false;
        }

        public ChangeManagementStatus ExecChgMng(string sQueryString)
        {
            NotOffered();
            return new ChangeManagementStatus();
        }

        public void AddCustomHtmlAudit(int nKey, int nSequence, string action)
        {
            NotOffered();
        }

        public CPrestoCustomization GetCustomization(ECustomizationType eType, int nId)
        {
            NotOffered();
            return null;
        }

        public List<CPageID> GetPagesUsingCustomization(ECustomizationType eType, int nId)
        {
            NotOffered();
            return new List<CPageID>();
        }

        public bool RenameIfsFile(string sCurrentPath, string sNewPath)
        {
            NotOffered();
            return false;
        }

        public ChangeManagementStatus Export(List<CPageID> PageIds, List<string> Queries, List<string> Macros, bool bIncludeContents, bool bIncludeRelated)
        {
            NotOffered();
            return new ChangeManagementStatus();
        }

        /// <summary>
        /// bIncludeRelated is left as the caller passed it.
        /// </summary>
        public ChangeManagementStatus ValidateExport(List<CPageID> PageIds, List<string> Queries, List<string> Macros, ref bool bIncludeRelated)
        {
            NotOffered();
            return new ChangeManagementStatus();
        }

        /// <summary>
        /// bIncludeRelated is left as the caller passed it.
        /// </summary>
        public ChangeManagementStatus ExportTask(string sTask, List<CPageID> PageIds, List<string> Queries, List<string> Macros, bool bIncludeContents, ref bool bIncludeRelated)
        {
            NotOffered();
            return new ChangeManagementStatus();
        }

        public ChangeManagementStatus Import(string sContents)
        {
            NotOffered();
            return new ChangeManagementStatus();
        }

        public ChangeManagementStatus ValidateImport(string sContents)
        {
            NotOffered();
            return new ChangeManagementStatus();
        }

        public ChangeManagementStatus ImportTask(string sTask, string sContents)
        {
            NotOffered();
            return new ChangeManagementStatus();
        }

        public CPrestoCustomHtmlPage GetHtml(int nId)
        {
            NotOffered();
            return null;
        }

        public CPrestoJavascriptPage GetJavascript(int nId)
        {
            NotOffered();
            return null;
        }

        public CPrestoTransformationPage GetTransformation(int nId)
        {
            NotOffered();
            return null;
        }

        public bool IsCorrectServerVersion()
        {
            // This always returns false, so any caller that gates work on this check treats the
            // server as the wrong version.
            NotOffered();
            return false;
        }
        #endregion
    }
}
