/*
 * Wraps the shared CPrestoApi.Instance client behind the IPrestoConv interface so the editor can
 * connect to a server and then read and change screens, panels, customizations, macros,
 * auto-logins, IFS files and change-management exports. Connection, ConnectToTarget and
 * TestConnection load the URL, credentials and timeout into that client and then run
 * IsCorrectServerVersion, whose result sets the conversation status. Nearly every other method
 * follows one pattern: log the request, call the matching client method, copy the client's
 * LastError into the static m_sLastCommError, and hand it to LogAndShowCommError, which logs it
 * and may show a message box. The API client and m_sLastCommError are both shared, so the server
 * settings and error text seen here are whatever the most recent call left behind. Import and
 * export work through temporary XML files on the server, driven by query strings that ExecChgMng
 * sends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Web.Script.Serialization;

using Meldator.Api;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using static System.Xml.Serialization.XmlSerializer;
using System.IO;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using System.Xml.Linq;
using System.Linq;

namespace Meldator
{
    /// <summary>
    /// One conversation object: per instance it holds the target, the cached profile, password and
    /// name, the status and a log. The last error text and the previous status are static, so every
    /// instance shares them.
    /// </summary>
    public class CRestRequest : IPrestoConv
    {


        /// <summary>
        /// Backing field for Target. Connection reads its profile, password, name and ContentsURL,
        /// LogMessage reads ContentsURL for every entry, and ExecChgMng reads sLibrary, so it must
        /// be set before those run.
        /// </summary>
        public CPrestoConnection m_pPrestoTarget;                          // conversation object
        /// <summary>
        /// Copied from the target in Connection only. TestConnection does not touch them, so they
        /// describe the last real connection, not the last test.
        /// </summary>
        protected string m_sProfile;
        protected string m_sPassword;
        /// <summary>
        /// Also written into every log entry by LogMessage, so log lines carry the connection name
        /// once Connection has run.
        /// </summary>
        protected string m_sName;
        /// <summary>
        /// Stored as the Exodus enum. The Status property converts in both directions with a plain
        /// cast, which keeps the underlying number, so each state must have the same value in both
        /// enums.
        /// </summary>
        protected Exodus.eConvStatus m_pStatus;
        /// <summary>
        /// Recorded by ConnectToTarget. Whether a message box appears is decided by the bShowError
        /// argument of LogAndShowCommError, not by this field.
        /// </summary>
        protected bool m_bDisplayMsgs;                   // conversation in constructor

        /// <summary>
        /// Gate for LogMessage: nothing is written to the log file unless this is true. It starts
        /// false and changes only through ConnectToTarget or the LogCommunication setter.
        /// </summary>
        protected bool m_bLogAllMsgs;
        /// <summary>
        /// Created once in the constructor. Every LogMessage write calls OpenLog on it, and
        /// CloseConv calls CloseLog, so a later write calls OpenLog again.
        /// </summary>
        protected CCommLog m_pLog;						// class for direct logging

        /// <summary>
        /// Static, so all instances share it, and so does the static ShowCommError. Each wrapper
        /// overwrites it with the client's LastError after its call. It therefore holds the result
        /// of the latest wrapped call, and it is empty when that call left LastError empty.
        /// </summary>
        public static string m_sLastCommError = string.Empty;

        /// <summary>
        /// Static snapshot of Status taken after ConnectToTarget runs Connection. CloseConv resets
        /// it to INACTIVE, and every instance sees the same value.
        /// </summary>
        private static EPrestoConvStatus m_PreviousStatus = EPrestoConvStatus.INACTIVE;




        //******************************************
        // STANDARD INTERFACE
        //******************************************
        public CRestRequest()
        {
            // A new conversation starts INACTIVE with no Target. Logging stays off until a caller
            // enables it, because m_bLogAllMsgs defaults to false.
            m_pStatus = Exodus.eConvStatus.INACTIVE;
            m_bDisplayMsgs = false;
            // Only constructed here, not opened. LogMessage opens it each time it writes an entry.
            m_pLog = new CCommLog("ApiConversation.log", false);
        }

        /// <summary>
        /// Reading prefers the client's live error over the stored copy. With LastError "timeout"
        /// and a stored "x", the getter returns "timeout"; with LastError empty, it returns "x".
        /// Writing sets both, so assigning string.Empty clears both sources at once.
        /// </summary>
        public string sLastCommError
        {
            get
            {
                if (CPrestoApi.Instance.LastError != string.Empty)
                {
                    return CPrestoApi.Instance.LastError; 
                }
                else
                {
                    return m_sLastCommError;
                }
            }
            set 
            {
                CPrestoApi.Instance.LastError = value;
                m_sLastCommError = value;
            }
        }

        /// <summary>
        /// Returns the shared static snapshot, so it reflects the latest ConnectToTarget or
        /// CloseConv on any instance.
        /// </summary>
        public EPrestoConvStatus PreviousStatus
        {
            get
            {
                return m_PreviousStatus;
            }
        }


        /// <summary>
        /// Assigning Target alone does not connect. Connection must run afterwards to copy the
        /// credentials and configure the API client.
        /// </summary>
        public CPrestoConnection Target
        {

            get
            {
                return m_pPrestoTarget;
            }

            set
            {
                m_pPrestoTarget = value;
            }
        }


        /// <summary>
        /// Both accessors cast between the two enum types by underlying value. Connection sets the
        /// status either here or directly on m_pStatus.
        /// </summary>
        public EPrestoConvStatus Status            // conversation status
        {
            get { return (EPrestoConvStatus)m_pStatus; }
            set { m_pStatus = (Exodus.eConvStatus)value; }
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
        /// Turning this on makes every later LogMessage call write to the ApiConversation.log file.
        /// Turning it off makes LogMessage skip the file and return true.
        /// </summary>
        public bool LogCommunication
        {
            get
            {
                return m_bLogAllMsgs;
            }

            // Takes effect immediately, even in the middle of a sequence of calls. Only entries
            // written after the change are affected.
            set // Define a Log of Communications with Target ID
            {
                m_bLogAllMsgs = value;
            }
        }

        /// <summary>
        /// Resets only the shared previous status and closes the log. Status, Target and the
        /// client's URL and credentials stay as they were. The closing message is written before
        /// CloseLog so that it goes into the file being closed.
        /// </summary>
        public void CloseConv()
        {
            m_PreviousStatus = EPrestoConvStatus.INACTIVE;
            if (m_pLog != null) {
                LogMessage(eCommMsgType.CT_INFORMATIONAL, "Closing Connection");
                m_pLog.CloseLog();
            }
        }

        /// <summary>
        /// The first log line uses the logging flag from before this call, because m_bLogAllMsgs is
        /// updated only after the already-connected check. If the conversation is already ACTIVE on
        /// the same target, the method returns early and leaves the flags unchanged. If pConnection
        /// is null, the flags are updated but Target, Status and PreviousStatus are left alone.
        /// </summary>
        public void ConnectToTarget(CPrestoConnection pConnection, bool bShowMsgs, bool bLogAllMsgs, int nTimeOut)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "ConnectToTarget: " + pConnection?.sName);
            // Compared with ==, so whether an equal copy of the current target counts as already
            // connected depends on CPrestoConnection's equality.
            if (Status == EPrestoConvStatus.ACTIVE && Target == pConnection)
            {
                LogMessage(eCommMsgType.CT_INFORMATIONAL, "Already Connected");
                return;
            }
            m_bDisplayMsgs = bShowMsgs;
            m_bLogAllMsgs = bLogAllMsgs;
            UpdateTimeOut(nTimeOut);

            if (pConnection != null)
            {
                // Target has to be set before Connection, because Connection reads everything from
                // it.
                Target = pConnection;
                Connection();
                // Captures the status this Connection call produced, for example BAD_USRPASS after
                // a rejected login, for the shared PreviousStatus property.
                m_PreviousStatus = this.Status;
            }
        }

        /// <summary>
        /// Needs Target. Without one, the status becomes CONN_ERROR and the API client is not
        /// touched. Otherwise the method caches the credentials, points the shared client at the
        /// target and lets the version check choose the status.
        /// </summary>
        public void Connection()
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "Connection");
            if (Target == null)
            {
                Status = EPrestoConvStatus.CONN_ERROR;
                LogMessage(eCommMsgType.CT_CONNECTIONERROR, "No Target for connection");
                return;
            }

            // Cached here so that Profile, Password and Name report the connection that was
            // actually configured.
            m_sProfile = m_pPrestoTarget.sProfile;
            m_sPassword = m_pPrestoTarget.sPassword;
            m_sName = m_pPrestoTarget.sName;
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "URL: " + m_pPrestoTarget.ContentsURL + ", User: " + m_sProfile);

            // These three setters must run before IsCorrectServerVersion, because the version
            // request uses the URL, credentials and timeout they supply. The timeout comes from
            // the loaded IDE configuration, not from the nTimeOut argument of ConnectToTarget.
            CPrestoApi.Instance.SetPrestoUrl(m_pPrestoTarget.ContentsURL);
            CPrestoApi.Instance.SetCredentials(m_sProfile, m_sPassword, m_sName);
            CPrestoApi.Instance.SetTimeoutInSeconds(CIdeConfigManager.LoadedConfig.ApiTimeout);

            // test the firmware level of new system 
            if (IsCorrectServerVersion())
            {
                // Reached only when the server's version string equals the client's constant
                // exactly.
                m_pStatus = Exodus.eConvStatus.ACTIVE;
            }
            else if (CPrestoApi.Instance.LastError == "FAILEDLOGIN")
            {
                // Checked only after the version test has failed. The client's LastError must
                // equal "FAILEDLOGIN" exactly, including case, to be reported as a bad user or
                // password.
                m_pStatus = Exodus.eConvStatus.BAD_USRPASS;
            }
            else
            {
                // Every other failure ends here, including a reachable server of a different
                // version. The version mismatch text is left in m_sLastCommError for the caller to
                // display.
                m_pStatus = Exodus.eConvStatus.CONN_ERROR;
            }
        }

        public void UpdateTimeOut(int nTimeOut)
        {
        }



        //******************************************
        // NEW INTERFACE Used by connection dialog
        //******************************************

        public EPrestoConvStatus TestConnection(CPrestoConnection pTestConnection)
        {
            // Loads the test connection's URL and credentials into the shared client but leaves
            // Target, Status and the cached profile alone. Later calls therefore go to the tested
            // server until Connection runs again. pTestConnection must not be null, because its
            // name is read for logging.
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "TestConnection: " + pTestConnection.sName);
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "URL: " + pTestConnection.ContentsURL + ", User: " + pTestConnection.sProfile);
            CPrestoApi.Instance.SetPrestoUrl(pTestConnection.ContentsURL);
            CPrestoApi.Instance.SetCredentials(pTestConnection.sProfile, pTestConnection.sPassword, pTestConnection.sName);
            // The return value does not tell failures apart: a wrong password and a version
            // mismatch both come back as LEVELCHECK. The detail is left in the client's LastError
            // or in m_sLastCommError.
            CPrestoApi.Instance.SetTimeoutInSeconds(CIdeConfigManager.LoadedConfig.ApiTimeout);

            // test the firmware level of new system 
            return (IsCorrectServerVersion() ? EPrestoConvStatus.ACTIVE : EPrestoConvStatus.LEVELCHECK);
        }

        /// <summary>
        /// Reads config.bws through the client and returns its text, or null when no file object
        /// comes back. Errors are logged only; no message box appears.
        /// </summary>
        public string GetConfigOptions()
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "GetConfigOptions");
            string sResults = string.Empty;                             // return result

            CPrestoIfsFile Options = CPrestoApi.Instance.GetConfig("config.bws");
            // Copied before the null check, so a caller that receives null can read the reason
            // from sLastCommError.
            m_sLastCommError = CPrestoApi.Instance.LastError;
            if (!string.IsNullOrEmpty(CPrestoApi.Instance.LastError)) {
                LogMessage(eCommMsgType.CT_CONNECTIONERROR, "Api Error: " + CPrestoApi.Instance.LastError);
            }
            if (Options == null)
            {
                LogMessage(eCommMsgType.CT_GENERALERROR, "Config file not returned");
                return null;
            }
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "Config:\n" + Options.Content);
            return Options.Content;
        }

        /// <summary>
        /// Calls LogAndShowCommError with its default argument, so a failure is logged and also
        /// shown in a Communications Error box. The string returned is whatever the client
        /// produced, even after an error.
        /// </summary>
        public string GetScreenFields(CPageID Panel)
        {

            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"GetScreenFields: Key({Panel.nKey}), Seq({Panel.nSequence}), Type({Panel.sType}");

            // return result
            string sScreenFields = CPrestoApi.Instance.GetScreenFields(Panel);


            m_sLastCommError = CPrestoApi.Instance.LastError;

            LogAndShowCommError();

            // return 
            return sScreenFields;
        }

        /// <summary>
        /// No success flag is returned. A caller learns of failure only from sLastCommError or from
        /// the message box that the default LogAndShowCommError call shows.
        /// </summary>
        public void SetScreenFields(CPageID Panel, string sScreenFields)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"SetScreenFields: Key({Panel.nKey}), Seq({Panel.nSequence}), Type({Panel.sType}, Fields({sScreenFields})");
            CPrestoApi.Instance.UpdateScreenFields(Panel, sScreenFields);

            m_sLastCommError = CPrestoApi.Instance.LastError;

            LogAndShowCommError();

            // no return result
        }

        /// <summary>
        /// One client call fills all three outputs through ref. Either settings object can come
        /// back null, so each is logged only when present, while the field string is logged in
        /// every case. Errors are shown to the user.
        /// </summary>
        public void GetPanelInfo(CPageID Panel, ref CPanelWindowSettings WindowSettings, ref CPanelTableSettings TableSettings, ref string sScreenFields)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"GetPanelInfo: Key({Panel.nKey}), Seq({Panel.nSequence}), Type({Panel.sType})");
            
            // return results
            CPrestoApi.Instance.GetPnlInfo(Panel, ref WindowSettings, ref TableSettings, ref sScreenFields);
            if (WindowSettings != null)
            {
                LogMessage(eCommMsgType.CT_INFORMATIONAL, $"WindowSettings: StartRow({WindowSettings.startrow}), EndRow({WindowSettings.endrow}), StartCol({WindowSettings.startcol}), EndCol({WindowSettings.endcol})");
            }
            if(TableSettings != null)
            {
                // CellOffsets is joined with commas for the log, so it must not be null whenever
                // TableSettings is present.
                LogMessage(eCommMsgType.CT_INFORMATIONAL, $"TableSettings: StartRow({TableSettings.startrow}), EndRow({TableSettings.endrow}), Columns({string.Join(",", TableSettings.CellOffsets)}), EndCol({TableSettings.endcol}), AltRows({TableSettings.altrows}), Header({TableSettings.header})");
            }
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"Fields: {sScreenFields}");
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError();
        }

        /// <summary>
        /// May return null when the client finds no window settings. The log entry is skipped in
        /// that case, and errors produce a message box.
        /// </summary>
        public CPanelWindowSettings GetPanelWindowSettings(CPageID Panel)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"GetPanelWindowSettings: Key({Panel.nKey}), Seq({Panel.nSequence}), Type({Panel.sType})");

            // return results
            CPanelWindowSettings WindowSettings = null;
            WindowSettings = CPrestoApi.Instance.GetPanelWindowSettings(Panel);
            if (WindowSettings != null)
            {
                LogMessage(eCommMsgType.CT_INFORMATIONAL, $"WindowSettings: StartRow({WindowSettings.startrow}), EndRow({WindowSettings.endrow}), StartCol({WindowSettings.startcol}), EndCol({WindowSettings.endcol})");
            }

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError();

            return WindowSettings;
        }

        public  CPanelTableSettings GetPanelTableSettings(CPageID Panel)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"GetPanelTableSettings: Key({Panel.nKey}), Seq({Panel.nSequence}), Type({Panel.sType})");

            // return results
            CPanelTableSettings TableSettings = new CPanelTableSettings();
            // The object created on the line above is replaced by the client's result, so this
            // method can return null and callers must check.
            TableSettings = CPrestoApi.Instance.GetPanelTableSettings(Panel);
            if (TableSettings != null)
            {
                LogMessage(eCommMsgType.CT_INFORMATIONAL, $"TableSettings: StartRow({TableSettings.startrow}), EndRow({TableSettings.endrow}), Columns({string.Join(",", TableSettings.CellOffsets)}), EndCol({TableSettings.endcol}), AltRows({TableSettings.altrows}), Header({TableSettings.header})");

            }

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError();

            return TableSettings;
        }

        /// <summary>
        /// The PanelOptions built from PageId is discarded when the client's result replaces it.
        /// Errors are only logged.
        /// </summary>
        public PanelOptions GetPanelOptions(CPageID PageId)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"GetPanelOptions: Key({PageId.nKey}), Seq({PageId.nSequence}), Type({PageId.sType})");


            // return results
            PanelOptions Options = new PanelOptions(PageId);
            Options = CPrestoApi.Instance.GetPanelDetails(PageId);


            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return Options;
        }

        /// <summary>
        /// Takes the panel key, screen sequence and type as separate strings rather than a CPageID.
        /// They are passed to the client unchanged with the html page number.
        /// </summary>
        public bool CopyCustomHtml(int nPageNumber, string sPanelKey, string sScreenSeq, string sType)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"CopyCustomHtml: Key({sPanelKey}), Seq({sScreenSeq}), Type({sType}), HtmlId({nPageNumber})");

            // return results
            bool bResults = CPrestoApi.Instance.CopyHtmlCustomization(nPageNumber, sPanelKey, sScreenSeq, sType);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        public bool DeleteCustomHtml(int nHtmlId)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"DeleteCustomHtml: nHtmlId({nHtmlId})");

            // return results
            bool bResults = CPrestoApi.Instance.DeleteCustomPagesById(nHtmlId);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// Returns the count from DetachCustomization, which the log describes as the number of
        /// places the customization is still in use.
        /// </summary>
        public int RemoveCustomization(ECustomizationType eType, int nCustomId, CPageID Page, string sScreenType)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"RemoveCustomization: Key({Page.nKey}), Seq({Page.nSequence}), PageType({Page.sType}), CustomizationId({nCustomId}), CustomizationType({eType.ToString()}), ScreenType({sScreenType})");

            // return results
            int nResults = 0;
            nResults = CPrestoApi.Instance.DetachCustomization(eType, nCustomId, Page, sScreenType);
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "Number of places customization still in use: " + nResults.ToString());

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return nResults;
        }


        public List<string> GetSkinList()
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "GetSkinList");

            // return results
            List<string> SkinList = CPrestoApi.Instance.GetSkinsList();

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return SkinList;
        }

        /// <summary>
        /// The error is copied and reported only when the list is empty. After a non-empty result,
        /// m_sLastCommError still holds whatever the previous wrapped call left there.
        /// </summary>
        public List<CDynamicSqlQuery> ListDynamicSql()
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "ListDynamicSql");

            // return results
            List<CDynamicSqlQuery>  QueryList = new List<CDynamicSqlQuery>();
            QueryList = CPrestoApi.Instance.ListSqlQueries();
            if (QueryList.Count == 0)
            {
                m_sLastCommError = CPrestoApi.Instance.LastError;
                LogAndShowCommError(false);
            }

            // return 
            return QueryList;
        }

        /// <summary>
        /// DynamicSqlQuery must not be null, because its Name is read for the log before the client
        /// is called. The same applies to the update and delete methods below.
        /// </summary>
        public bool AddDynamicSql(CDynamicSqlQuery DynamicSqlQuery)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "AddDynamicSql: " + DynamicSqlQuery.Name);

            // return results
            bool bResults = CPrestoApi.Instance.AddSqlQuery(DynamicSqlQuery);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        public bool UpdateDynamicSql(CDynamicSqlQuery DynamicSqlQuery)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "UpdateDynamicSql: " + DynamicSqlQuery.Name);
            // return results
            bool bResults = CPrestoApi.Instance.UpdateSqlQuery(DynamicSqlQuery);
                
            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }


        public bool DeleteDynamicSql(CDynamicSqlQuery DynamicSqlQuery)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "DeleteDynamicSql: " + DynamicSqlQuery.Name);
            
            // return results
            bool bResults = CPrestoApi.Instance.DeleteSqlQuery(DynamicSqlQuery);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;

            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// Writes sOption as the content of config.bws, the same file GetConfigOptions reads. The
        /// option text is not logged.
        /// </summary>
        public bool SaveConfig(string sOption)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "SaveConfig");
            // return results
            bool bResults = CPrestoApi.Instance.UpdateConfig("config.bws", sOption);
    
            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// PadRight(250) pads short descriptions with spaces up to 250 characters and leaves longer
        /// ones unchanged, so "Orders" is sent as "Orders" plus 244 spaces. UiHelpers.IsValidName
        /// decides whether the flag goes as "1" or "0".
        /// </summary>
        public bool UpdatePageDescription(int nHtmlId, string sDescription)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"UpdatePageDescription: HtmlId({nHtmlId}), Description({sDescription})");

            bool bIsNameValid = UiHelpers.IsValidName(sDescription);
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "IsValidName: " + bIsNameValid.ToString());

            // return results
            bool bResults = CPrestoApi.Instance.UpdateCustomPage(nHtmlId, sDescription.PadRight(250), (bIsNameValid ? "1" : "0"));

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        public bool RebuildHash()
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "RebuildHash");

            // return results
            bool bResults = CPrestoApi.Instance.RebuildHash();

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        public string GetLicenseKey()
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "GetLicenseKey");

            // return results
            string LicenseKey = CPrestoApi.Instance.GetLicenseKey();

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return LicenseKey;
        }

        /// <summary>
        /// UNKNOWN is only a starting value; the client's result replaces it before it is logged
        /// and returned.
        /// </summary>
        public LicenseKeyState CheckKey()
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "CheckKey");

            // return results
            LicenseKeyState Valid = LicenseKeyState.UNKNOWN;
            Valid = CPrestoApi.Instance.CheckKey();
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "License Key State: " + Valid.ToString());


            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            return Valid;
        }

        /// <summary>
        /// The parameter is reused for the result. The id passed in goes to the client, and the id
        /// the client returns, logged as the new id, is what the caller gets back.
        /// </summary>
        public int AddUpdateAutoLogin(int nAutoLogin, string sProgram, string sMenu, string sLibrary, string sDescription, string sExitPath)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"AddUpdateAutoLogin: LoginId({nAutoLogin}), Program({sProgram}), Menu({sMenu}), Library({sLibrary}), Description({sDescription}), Exit({sExitPath})");

            // return results
            nAutoLogin = CPrestoApi.Instance.AddUpdateAutoLogin(nAutoLogin, sProgram, sMenu, sLibrary, sDescription, sExitPath);
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "New AutoLoginId: " + nAutoLogin.ToString());

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return new id
            return nAutoLogin;
        }

        public bool DeleteAutoLogin(int nAutoLogin)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"DeleteAutoLogin: LoginId({nAutoLogin})");

            // return results
            bool bResults = CPrestoApi.Instance.DeleteAutoLogin(nAutoLogin);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// The Id set on the new object is discarded when the client's result replaces it. The log
        /// line then reads the fields of the returned object, so that object must not be null.
        /// </summary>
        public AutoLogin GetAutoLogin(int nAutoLogin)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"GetAutoLogin: LoginId({nAutoLogin})");

            // return results
            AutoLogin Login = new AutoLogin();
            Login.Id = nAutoLogin;
            Login = CPrestoApi.Instance.GetAutoLogin(nAutoLogin);
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"Login Info: LoginId({Login.Id}), Program({Login.Program}), Menu({Login.Menu}), Library({Login.Library}), Description({Login.Description}), Exit({Login.Url})");

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return Login;
        }

        public List<AutoLoginLink> GetAutoLoginList()
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "GetAutoLoginList");

            // return results
            List<AutoLoginLink> AutoLoginList = new List<AutoLoginLink>();
            AutoLoginList = CPrestoApi.Instance.GetAutoLoginList();

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return AutoLoginList;
        }

        /// <summary>
        /// Only the page key and sequence are logged, but the whole CPageID goes to the client. The
        /// returned exit id is logged before any error is examined.
        /// </summary>
        public int AddExitPoint(int nAutoLogin, CPageID ExitPage, string sDesc)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"AddExitPoint: LoginId({nAutoLogin}), Description({sDesc}), PageKey({ExitPage.nKey}), PageSeq({ExitPage.nSequence})");

            // return results
            int nExitPoint = CPrestoApi.Instance.AddExitPoint(nAutoLogin, ExitPage, sDesc);
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "ExitId: " + nExitPoint.ToString());

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return nExitPoint;
        }

        public bool DeleteExitPoint(int nAutoLogin, int nExitPoint)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"DeleteExitPoint: LoginId({nAutoLogin}), ExitId({nExitPoint})");


            // return results
            bool bResults = CPrestoApi.Instance.DeleteExitPoint(nAutoLogin, nExitPoint);


            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// Unlike its neighbours, this method passes the default argument to LogAndShowCommError,
        /// so a failure also shows a message box.
        /// </summary>
        public List<AutoLoginExitPoint> GetExitList(int nAutoLogin)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"GetExitList: LoginId({nAutoLogin})");

            // return results
            List<AutoLoginExitPoint> ExitPointLink = new List<AutoLoginExitPoint>();
            ExitPointLink = CPrestoApi.Instance.GetExitList(nAutoLogin);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError();

            // return 
            return ExitPointLink;
        }

        public List<CustomizationLink> GetCustomizationList(ECustomizationType eType)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "GetCustomizationList: CustomizationType(" + eType.ToString() + ")");

            // return results
            List<CustomizationLink> CustomizationList = new List<CustomizationLink>();
            CustomizationList = CPrestoApi.Instance.ListCustomizations(eType);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return CustomizationList;
        }

        /// <summary>
        /// Throws for any list type other than SCREENS before the server is contacted. A failed
        /// fetch is shown to the user.
        /// </summary>
        public List<CustomizationLink> GetCustomizedPages(EPageListType PageListType, string sSearchString, bool bGetUncustomized)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "GetCustomizedPages: ListType(" + PageListType.ToString() + "), SearchString(" + sSearchString + "), GetUncustomized(" + bGetUncustomized.ToString() + ")");

            if(PageListType != EPageListType.SCREENS)
            {
                throw new System.Exception("Error. GetCustomizedPages doesn't support JS/HTML");
            }

            // return results
            List<CustomizationLink> CustomizedPages = new List<CustomizationLink>();

            CustomizedPages = CPrestoApi.Instance.GetCustomizedPages();

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError();

            // return 
            return CustomizedPages;
        }

        /// <summary>
        /// bGetUncustomized goes straight to GetPanelsWithCustomizations. Errors are logged without
        /// a dialog.
        /// </summary>
        public List<CustomizationLink> GetAllPanelCustomizations(bool bGetUncustomized)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "GetAllPanelCustomizations: GetUncustomized(" + bGetUncustomized.ToString() + ")");

            // return results
            List<CustomizationLink> Panels = new List<CustomizationLink>();

            Panels = CPrestoApi.Instance.GetPanelsWithCustomizations(bGetUncustomized);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return Panels;

        }

        public bool DeleteHash(int nKey)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"DeleteHash: Key({nKey})");

            // return results
            bool bResults = CPrestoApi.Instance.DeleteHash(nKey);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// Key and sequence are strings here; they are logged and passed through unchanged.
        /// </summary>
        public bool DeletePanel(string sKey, string sSeq)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "DeletePanel: Key(" + sKey + "), Seq(" + sSeq + ")");
            bool bResults = CPrestoApi.Instance.DeletePanel(sKey, sSeq);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            return bResults;
        }

        public bool AttachTransformation(int nTransformation, string sPanelKey, string sScreenSeq, string sType)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"AttachTransformation: TransformationId({nTransformation}), PageKey({sPanelKey}), PageSeq({sScreenSeq}), Type({sType})");

            bool bResults = CPrestoApi.Instance.AttachTransformationById(nTransformation, sPanelKey, sScreenSeq, sType);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// For type "M" the description gets " [Mobile]" added and is then padded to 250
        /// characters. The validity flag is passed as a bool here, not as "1" or "0". The id the
        /// client returns is logged and handed back.
        /// </summary>
        public int SaveTransformation(int nTransformation, string sDescription, string sContent, string sType)
        {

            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"SaveTransformation: TransformationId({nTransformation}), Description({sDescription}), Type({sType})");
            bool bIsNameValid = UiHelpers.IsValidName(sDescription);

            // return result
            int nNewTransformation = CPrestoApi.Instance.SaveTransformation(nTransformation, AppendTypeToString(sType, sDescription).PadRight(250), bIsNameValid, sContent);
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "New Transformation Id: " + nNewTransformation.ToString());

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return nNewTransformation;
        }

        /// <summary>
        /// Unlike SaveTransformation, this method does not add the mobile tag. It pads to 250
        /// characters and sends the validity flag as "1" or "0".
        /// </summary>
        public bool UpdateTransformationDetails(int nTransformation,  string sDescription)
        {

            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"UpdateTransformationDetails: TransformationId({nTransformation}), Description({sDescription})");
            bool bIsNameValid = UiHelpers.IsValidName(sDescription);
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "IsNameValid: " + bIsNameValid.ToString());

            // return result
            bool bResults = CPrestoApi.Instance.RenameTransformation(nTransformation, sDescription.PadRight(250), (bIsNameValid ? "1" : "0"));

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        public bool DeleteTransformation(int nTransformationId)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"DeleteTransformation: TransformationId({nTransformationId})");

            // return results
            bool bResults = true;
            CPrestoApi.Instance.DeleteTransformationById(nTransformationId);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// sEnabled and sType are passed to EnableCustomization as text, exactly as received.
        /// </summary>
        public bool SetCustomizationState(CPageID Page, string sEnabled, string sType)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"SetCustomizationState: PageKey({Page.nKey}), PageSeq({Page.nSequence}), Enabled({sEnabled}), Type({sType})");

            // return result
            bool bResults = CPrestoApi.Instance.EnableCustomization(Page, sEnabled, sType);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// Returns the string the client gives back for the deleted identifier. It is not logged.
        /// </summary>
        public string DeleteIdentifier(Identity Ident, string sIdentifierName)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"DeleteIdentifier: IdentityId({Ident.Id}), IdentifierName({sIdentifierName})");

            // return result
            string sNewChar = string.Empty;
            sNewChar = CPrestoApi.Instance.DeleteIdentifier(Ident, sIdentifierName);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return sNewChar;
        }

        public bool DeleteIdentity(Identity Ident)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"DeleteIdentity: IdentityId({Ident.Id})");

            // return results
            bool bResults = CPrestoApi.Instance.DeleteIdentity(Ident);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// Parent must not be null, because its Id is read for logging before the checks run.
        /// </summary>
        public bool SaveIdentifier(Identity Parent, Identifier Ident)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"SaveIdentifier: IdentityId({Parent.Id})");
            // Null-conditional reads let this line run when Ident is null, so the null case still
            // reaches the validation check below.
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"Identifier: Name({Ident?.sName}), StartColumn({Ident?.nStartColumn}), StartRow({Ident?.nStartRow}), Width({Ident?.nWidth}), Height({Ident?.nHeight}), IsNew({Ident?.bNew})");
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "Identifier Content: " + Ident?.sContent);
            
            // Check to make sure all the data is valid
            if (Ident == null || 
                Ident.sName == null || 
                Ident.nStartRow == 0 || Ident.nStartColumn == 0 || 
                Ident.nWidth == 0 || Ident.nHeight == 0 || 
                Ident.sContent == null || 
                Parent.Id.nSequence == 0)
            {
                // Reached for a null identifier, a null name or content, a zero row, column, width
                // or height, or a parent whose sequence is still 0, for example one CreateIdentity
                // has not yet numbered. Nothing is sent, false is returned and m_sLastCommError is
                // not changed.
                LogMessage(eCommMsgType.CT_GENERALWARNING, "Bogus Identifier Data. Do not send.");
                return false;
            }


            // return results
            bool bResults = CPrestoApi.Instance.SaveIdentifier(Parent, Ident);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError();

            // return 
            return bResults;
        }

        /// <summary>
        /// The client returns the new screen sequence. The identity's Id is replaced only when its
        /// sequence was 0; the key is kept and the type comes from the main form's PageMode. For
        /// example, key 42 with sequence 0 and a returned 3 becomes CPageID(42, 3, PageMode). An
        /// identity that already had a sequence keeps its Id.
        /// </summary>
        public void CreateIdentity(Identity Ident, string sScreenSize, string sRawScreen, string sOptions, string sTableOptions, string sScreenFields)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"CreateIdentity: Id({Ident.Id}), Description({Ident.Description})");

            // return result
            int nScreenSequence = CPrestoApi.Instance.CreateIdentity(Ident, sScreenSize, sRawScreen, sOptions, sTableOptions, sScreenFields);
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "New Identity Id: " + nScreenSequence.ToString());

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            if (Ident.Id.nSequence == 0)
            {
                Ident.Id = new CPageID(Ident.Id.nKey, nScreenSequence, CMainForm.Main.PageMode);
            }
        }

        /// <summary>
        /// Adds the mobile tag only for type "M" and non-empty text, and only once. "Main" with "M"
        /// becomes "Main [Mobile]", "Main [Mobile]" stays as it is, and any other type returns the
        /// text unchanged.
        /// </summary>
        public string AppendTypeToString(string sType, string sText)
        {


            if (sText != "" && sType == "M")
            {
                if (sText.IndexOf("[Mobile]") == -1)
                {
                    sText += " [Mobile]";
                }
            }
            return sText;
        }

        /// <summary>
        /// nSequence is passed by ref to AddCustomPage, so the sequence the client writes back is
        /// returned to the caller and also used for the audit record.
        /// </summary>
        public int AddHtml(string sHtmlText, int nKey, ref int nSequence, string sScreenSize, string sRawScreen, string sType, string sCustomizationName)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"AddHtml: PageKey({nKey}), PageSeq({nSequence}), ScreenSize({sScreenSize}), Type({sType}), CustomizationName({sCustomizationName})");


            // return result
            int nHtmlId = 0;
            nHtmlId = CPrestoApi.Instance.AddCustomPage(nKey, ref nSequence, sScreenSize, sRawScreen, sType, AppendTypeToString(sType, sCustomizationName).PadRight(250), sHtmlText);
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "New Html Id:" + nHtmlId.ToString());

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // add an auditing record of the attach
            if( nHtmlId > 0 )
            {
                // The audit entry is written only when a positive html id came back. Its own
                // error, if any, replaces the one copied just above.
                AddCustomHtmlAudit(nKey, nSequence, "ADDED");
            }

            // return 
            return nHtmlId;
        }

        /// <summary>
        /// The audit call passes the html id in the key position with sequence 0. It runs whether
        /// or not the save succeeded, and because it copies LastError again, the error left in
        /// m_sLastCommError is the audit call's.
        /// </summary>
        public bool SaveScreen(int nHtmlId, string sHtml)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"SaveScreen: HtmlId({nHtmlId})");

            // return results
            bool bResults = CPrestoApi.Instance.SaveCustomHtml(nHtmlId, sHtml);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // addd an auditing record of the save
            AddCustomHtmlAudit(nHtmlId, 0, "SAVED");

            // return 
            return bResults;
        }
        /// <summary>
        /// The script text comes first and the id second here, but SaveCustomJs receives them with
        /// the id first.
        /// </summary>
        public bool SaveScreenJS(string sJS, int nJsId)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"SaveScreenJS: JsId({nJsId})");

            // return results
            bool bResults = CPrestoApi.Instance.SaveCustomJs(nJsId, sJS);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// For type "M" the name gets the mobile tag, and it is padded to 250 characters before the
        /// client creates the script entry. The returned id is logged.
        /// </summary>
        public int AddScreenJS(CPageID Page, string sType, string sCustomizationName)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"AddScreenJS: PageKey({Page.nKey}), PageSeq({Page.nSequence}), Type({sType}), CustomizationName({sCustomizationName})");

            // return results
            int nJsId = CPrestoApi.Instance.AddCustomJs(Page, sType, AppendTypeToString(sType, sCustomizationName).PadRight(250));
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "New JS Id: " + nJsId.ToString());

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return nJsId;
        }

        /// <summary>
        /// The description is sent as given: no padding and no mobile tag, unlike AddScreenJS.
        /// </summary>
        public bool UpdateScreenJSDesc(int nJsId, string sDescription)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"UpdateScreenJSDesc: JsId({nJsId}), Description({sDescription})");


            // return results
            bool bResults = CPrestoApi.Instance.UpdateCustomJs(nJsId, sDescription);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        public bool DeleteScreenJS(int nJsId)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"DeleteScreenJS: JsId({nJsId})");

            // return results
            bool bResults = CPrestoApi.Instance.DeleteJs(nJsId);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// Links an existing script to a page given as separate key, sequence and type strings, the
        /// same way AttachTransformation does.
        /// </summary>
        public bool AttachCustomJS(int nJsId, string sPanelKey, string sScreenSeq, string sType)
        {

            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"AttachCustomJS: JsId({nJsId}), PageKey({sPanelKey}), PageSeq({sScreenSeq}), Type({sType})");

            // return results
            bool bResults = CPrestoApi.Instance.AttachJs(nJsId, sPanelKey, sScreenSeq, sType);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// Pads to 256 characters, not the 250 used by the html, script and transformation
        /// descriptions. The method returns nothing, so failure shows only through the stored
        /// error.
        /// </summary>
        public void UpdatePanelDescription(string sUniqueKey, string sSequence, string sDescription)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "UpdatePanelDescription: PageKey(" + sUniqueKey + "), PageSeq(" + sSequence + "), Description(" + sDescription + ")");

            // no results
            CPrestoApi.Instance.UpdatePanelDescription(sUniqueKey, sSequence, sDescription.PadRight(256));

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);
        }

        /// <summary>
        /// Sends the configuration, table detail and window detail strings in one call. Errors are
        /// shown in a message box as well as logged.
        /// </summary>
        public bool SavePanelOption(CPageID Page, string sConfig, string sTableDetail, string sWindowDetail)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"SavePanelOption: PageKey({Page.nKey}), PageSeq({Page.nSequence})");


            // return results
            bool bResults = CPrestoApi.Instance.SavePanelOption(Page, sConfig, sTableDetail, sWindowDetail);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError();

            // return 
            return bResults;
        }

        public bool DeleteCustomTableWindow(CPageID Page, string sDltType)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"DeleteCustomTableWindow: PageKey({Page.nKey}), PageSeq({Page.nSequence}), Type({sDltType})");

            // return results
            bool bResults = CPrestoApi.Instance.DeleteCustomTableWindow(Page, sDltType);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        public bool ResetPanelOption(CPageID Page)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"ResetPanelOption: PageKey({Page.nKey}), PageSeq({Page.nSequence})");

            // return results
            bool bResults = CPrestoApi.Instance.ResetPanelOption(Page);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// Page is checked for null but is otherwise only logged. The lookup uses nTransformationId
        /// alone and fills only sJSON of a new CTransformation. A null Page returns that empty
        /// object without contacting the server.
        /// </summary>
        public CTransformation  GetPanelTransformations(CPageID Page, int nTransformationId)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"GetPanelTransformations: PageKey({Page?.nKey}), PageSeq({Page?.nSequence}), TransformationId({nTransformationId})");

            // return results
            CTransformation Transformation = new CTransformation();
            if (Page == null) 
            { 
                LogMessage(eCommMsgType.CT_GENERALERROR, "Page is null. Cannot Get Transformations.");
                return Transformation;
            }

            Transformation.sJSON = CPrestoApi.Instance.GetTransformationsById(nTransformationId);
            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return Transformation;
        }

        /// <summary>
        /// Stores the image under the customimages folder: "logo.png" becomes
        /// "/customimages/logo.png". The upload goes through UpdateIfsBinaryFile as Base64 text.
        /// </summary>
        public bool SaveImage(byte[] pImageData, string sFileName)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "SaveImage: FileName(" + sFileName + ")");
            sFileName = "/customimages/" + sFileName;
            bool bResults = UpdateIfsBinaryFile(sFileName, pImageData);

            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            return bResults;

        }
        public List<Identifier> GetScreenIdentifierList(CPageID Page)
        {

            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"GetScreenIdentifierList: PageKey({Page.nKey}), PageSeq({Page.nSequence})");
            // return results
            List<Identifier> IdentifierList = new List<Identifier>();
            IdentifierList =  CPrestoApi.Instance.GetIdentifierList(Page);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return IdentifierList;
        }

        /// <summary>
        /// Errors here are shown in a message box as well as logged.
        /// </summary>
        public List<Identity> GetScreenIdentityList(int nKey)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"GetScreenIdentityList: Key({nKey})");

            // return results
            List<Identity> IdentityList = new List<Identity>();
            IdentityList = CPrestoApi.Instance.GetScreenIdentityList(nKey);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError();

            // return 
            return IdentityList;
        }

        public CPrestoIfsFile GetIfsFile(string sPath)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "GetIfsFile: Path(" + sPath + ")");

            // return results
            CPrestoIfsFile IfsFile = CPrestoApi.Instance.GetIfsFile(sPath);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return IfsFile;
        }

        /// <summary>
        /// Sends text with 0 in the backups position, the argument that UpdateIfsFileWithBackups
        /// fills with nBackups.
        /// </summary>
        public bool UpdateIfsFile(string sPath, string sData)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "UpdateIfsFile: Path(" + sPath + ")");

            // return result
            bool bResults = CPrestoApi.Instance.UpdateIfsFile(sPath, sData, 0, 1208);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// The bytes are Base64-encoded into a string before upload, and the last argument is 0
        /// rather than the 1208 that the text writers pass. Data must not be null.
        /// </summary>
        public bool UpdateIfsBinaryFile(string sPath, byte[] Data)
        {
            // Transform the byte[] into a string
            
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "UpdateIfsBinaryFile: Path(" + sPath + ")");

            // return result
            bool bResults = CPrestoApi.Instance.UpdateIfsFile(sPath, System.Convert.ToBase64String(Data, 0, Data.Length), 0, 0);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        /// <summary>
        /// Same as UpdateIfsFile except that nBackups is passed through instead of 0.
        /// </summary>
        public bool UpdateIfsFileWithBackups(string sPath, int nBackups, string sData)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"UpdateIfsFileWithBackups: Path({sPath}), NumBackups({nBackups})");

            // return results
            bool bResults = CPrestoApi.Instance.UpdateIfsFile(sPath, sData, nBackups, 1208);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        public bool DeleteIfsFile(string sPath)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "DeleteIfsFile: Path(" + sPath + ")");

            //return results
            bool bResults = CPrestoApi.Instance.DeleteIfsFile(sPath);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        public List<string> ListIfsDirectory(string sPath)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "ListIfsDirectory: Path(" + sPath + ")");

            // return results
            List<string> Dir = new List<string>();
            Dir = CPrestoApi.Instance.ListIfsDirectory(sPath);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return Dir;
        }

        /// <summary>
        /// Delegates to the client's CopyIfsFile with the old and new paths.
        /// </summary>
        public bool CopyIfsDirectory(string sOldPath, string sNewPath)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "CopyIfsDirectory: OldPath(" + sOldPath + "), NewPath(" + sNewPath + ")");

            // return results
            bool bResults = CPrestoApi.Instance.CopyIfsFile(sOldPath, sNewPath);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        public CMacro GetMacro(string sMacroName)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "GetMacro: Name(" + sMacroName + ")");

            // return results
            CMacro Macro = CPrestoApi.Instance.GetMacro(sMacroName);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return Macro;
        }

        /// <summary>
        /// Macro must not be null, because its name is logged. Only its name and content are sent,
        /// with 0 as the third argument.
        /// </summary>
        public bool SaveMacro(CMacro Macro)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "SaveMacro: Name(" + Macro.sName + ")");
        
            // return results
            bool bResults = CPrestoApi.Instance.UpdateMacro(Macro.sName, Macro.sContent, 0);


            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;
        }

        public List<MacroLink> GetMacroList()
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "GetMacroList");

            // return results
            List<MacroLink> MacroList = new List<MacroLink>();
            MacroList = CPrestoApi.Instance.ListMacros();

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return MacroList;
        }

        /// <summary>
        /// Unlike the other macro calls, this one shows a message box when the delete reports an
        /// error.
        /// </summary>
        public bool DeleteMacro(string sMacroName)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "DeleteMacro: Name(" + sMacroName + ")");


            // return results
            bool bResults = CPrestoApi.Instance.DeleteMacro(sMacroName);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError();

            // return 
            return bResults;
        }

        /// <summary>
        /// Adds the target's library to the query and runs the change-management request. Because
        /// sQueryString is a value parameter, the added library never reaches the caller's copy, so
        /// ExportTask can reuse one base query for two calls and each call adds it exactly once.
        /// Without a Target, "No connection" is stored and a default status is returned without
        /// contacting the server.
        /// </summary>
        public ChangeManagementStatus ExecChgMng(string sQueryString)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "ExecChgMng");

            ChangeManagementStatus Status = new ChangeManagementStatus();
            if (Target == null)
            {
                m_sLastCommError = "No connection";
            }
            else
            {
                // For example, "task=import&file=tmp/ab12.xml&debug=1" is sent as
                // "task=import&file=tmp/ab12.xml&debug=1&library=LIB" when Target.sLibrary is LIB.
                sQueryString += "&library=" + Target.sLibrary;
                LogMessage(eCommMsgType.CT_INFORMATIONAL, "QueryString: " + sQueryString);

                Status = CPrestoApi.Instance.ExecChgMng(sQueryString);

                // Check for errors
                m_sLastCommError = CPrestoApi.Instance.LastError;

                LogMessage(eCommMsgType.CT_INFORMATIONAL, "Status:");
                // Status must not be null here, because its fields are read for the log right
                // after the call.
                LogMessage(eCommMsgType.CT_INFORMATIONAL, $"Code({Status.eStatusCode.ToString()}), Pages({Status.nScreensCount})");
                LogMessage(eCommMsgType.CT_INFORMATIONAL, $"Transformations({Status.nTransformationsCount}), Js({Status.nCustomJavascriptCount}), Html({Status.nCustomPagesCount}), Options({Status.nPanelOptionsCount}), Sql({Status.nStoredQueriesCount}), Macros({Status.nMacrosCount})");
                LogMessage(eCommMsgType.CT_INFORMATIONAL, "FilePath(" + Status.FilePath + ")");


            }
            LogAndShowCommError(false);
            return Status;
        }
        /// <summary>
        /// Takes the last group of a hyphenated GUID, which is 12 hex digits.
        /// "3f2504e0-4f89-11d3-9a0c-0305e82c3301" yields "0305e82c3301".
        /// </summary>
        static string GenerateUniqueFileName()
        {
            return Guid.NewGuid().ToString().Split('-')[4];
        }

        /// <summary>
        /// Import and ValidateImport share ImportTask and differ only in the task name sent to the
        /// server.
        /// </summary>
        public ChangeManagementStatus   Import(string sContents)
        {
            return ImportTask("import", sContents);
        }

        public ChangeManagementStatus ValidateImport(string sContents)
        {
            return ImportTask("validateimport", sContents);
        }
        /// <summary>
        /// Uploads sContents to a temporary XML file, runs the named task against that file through
        /// ExecChgMng, and then deletes the file.
        /// </summary>
        public ChangeManagementStatus   ImportTask(string sTask, string sContents)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "ImportTask: Task(" + sTask + ")");

            ChangeManagementStatus Status = new ChangeManagementStatus();
            // Fixed to true, so the debug flag is sent with every import request.
            bool bDebug = true;

            // Write XML to temp file
            string sFilePath = "tmp/" + GenerateUniqueFileName() + ".xml";

            // The upload must succeed first. If it fails, the server task never runs and the
            // status carries IMPORT_UPLOAD_FAILED.
            if (UpdateIfsFile(sFilePath, sContents))
            {
                // run the import task
                string sQueryString = "task=" + sTask + "&file=" + sFilePath;
                if (bDebug)
                {
                    sQueryString += "&debug=1";
                }
                // Sends, for example, "task=validateimport&file=tmp/0305e82c3301.xml&debug=1", to
                // which ExecChgMng adds the library. The temporary file is deleted afterwards
                // whatever status came back.
                Status = ExecChgMng(sQueryString);

                // Delete temp file
                DeleteIfsFile(sFilePath);

    
            }
            else
            {
                Status.eStatusCode = ChangeManagementStatusCode.IMPORT_UPLOAD_FAILED;
            }


            return Status;
        }
        /// <summary>
        /// bIncludeRelated goes by ref to ExportTask, but since it is Export's own parameter, any
        /// change stays inside Export. ValidateExport is the variant that returns the user's choice
        /// through ref.
        /// </summary>
        public ChangeManagementStatus   Export(List<CPageID> PageIds, List<string> Queries, List<string> Macros, bool bIncludeContents, bool bIncludeRelated)
        {
            return ExportTask("export", PageIds, Queries, Macros, bIncludeContents, ref bIncludeRelated);
        }

        /// <summary>
        /// Always asks for contents to be included. This variant can show the related-screens
        /// dialog and returns the answer through bIncludeRelated.
        /// </summary>
        public ChangeManagementStatus ValidateExport(List<CPageID> PageIds, List<string> Queries, List<string> Macros, ref bool bIncludeRelated)
        {
            return ExportTask("validateexport", PageIds, Queries, Macros, true, ref bIncludeRelated);
        }
        /// <summary>
        /// Builds one query naming a temporary output file and listing the pages, queries and
        /// macros, and runs it. If the server reports related screens, the method settles whether
        /// to include them and runs the query once more with that decision. For a successful
        /// export, the output path is returned in the status.
        /// </summary>
        public ChangeManagementStatus   ExportTask(string sTask, List<CPageID> PageIds, List<string> Queries, List<string> Macros, bool bIncludeContents, ref bool bIncludeRelated)
        {


            LogMessage(eCommMsgType.CT_INFORMATIONAL, "ExportTask: Task(" + sTask + "), IncludeContents(" + bIncludeContents.ToString() + ")");


            // Fixed at 1, so the debug flag is always added to export queries.
            int nDebugMode = 1;
            // The server is told to write the export to this path. It is handed back in
            // Status.FilePath only after a successful export.
            string sFilePath = "tmp/" + GenerateUniqueFileName() + ".xml";
            string sQueryString = "task=" + sTask + "&file=" + sFilePath;

            sQueryString += "&includecontents=";
            if (bIncludeContents)
            {
                sQueryString += "1";
            }
            else
            {
                sQueryString += "0";
            }
            if (nDebugMode != 0)
            {
                sQueryString += "&debug=1";
            }

            // Add screens
            for (int i = 0; i < PageIds.Count; ++i)
            {
                // Indices are zero-based per list. Pages (10,1) and (20,2) add
                // "&screens[0][key]=10&screens[0][seq]=1&screens[1][key]=20&screens[1][seq]=2".
                sQueryString += "&screens[" + i.ToString() + "][key]=" + PageIds[i].nKey.ToString() +
                                "&screens[" + i.ToString() + "][seq]=" + PageIds[i].nSequence.ToString();
            }

            // Add queries
            for (int i = 0; i < Queries.Count; ++i)
            {
                // Query and macro names are appended exactly as given, each with its own
                // zero-based index.
                sQueryString += "&queries[" + i.ToString() + "]=" + Queries[i];
            }

            // Add macros
            for (int i = 0; i < Macros.Count; ++i)
            {
                sQueryString += "&macros[" + i.ToString() + "]=" + Macros[i];
            }

            // Build the export file
            ChangeManagementStatus Status = ExecChgMng(sQueryString);
            // The first request only reports that related screens exist. A second request with an
            // explicit relatedscreens value is needed to get a final result.
            if (Status.eStatusCode == ChangeManagementStatusCode.EXPORT_RELATED_SCREENS_FOUND)
            {
                if (sTask == "validateexport")
                {
                    // Only validateexport asks the user. A plain export skips the dialog and uses
                    // the bIncludeRelated value it was given.
                    DialogResult ans = MessageBox.Show("Exported screens share customizations with other screens!\nDo you want to include these screens as well?", "Warning", MessageBoxButtons.YesNoCancel);
                    if (ans == DialogResult.Yes)
                    {
                        bIncludeRelated = true;
                    }
                    else if (ans == DialogResult.No)
                    {
                        bIncludeRelated = false;
                    }
                    else
                    {
                        Status.eStatusCode = ChangeManagementStatusCode.CANCELLED;
                        // Emptying the query is what prevents the second request below, so
                        // CANCELLED is what the caller receives.
                        sQueryString = "";
                    }

                }

                if (Status.eStatusCode != ChangeManagementStatusCode.CANCELLED)
                {

                    // Include or ignore is added to the same base query. ExecChgMng then adds the
                    // library again, because the earlier addition never reached this string.
                    if (bIncludeRelated)
                    {
                        sQueryString += "&relatedscreens=include";
                    }
                    else
                    {
                        sQueryString += "&relatedscreens=ignore";
                    }



                }

                if (sQueryString.Length > 0)
                {
                    // The result of this second request replaces the first status entirely.
                    Status = ExecChgMng(sQueryString);
                }

            }
            // A path is reported only for a successful real export. Validation runs and failures
            // leave FilePath as the server returned it.
            if (sTask == "export" && Status.eStatusCode == ChangeManagementStatusCode.SUCCESS)
            {
                Status.FilePath = sFilePath;
            }


            return Status;
        }




        /// <summary>
        /// Records an audit action such as ADDED from AddHtml or SAVED from SaveScreen. Its error
        /// overwrites m_sLastCommError and is only logged.
        /// </summary>
        public void AddCustomHtmlAudit(int nKey, int nSequence, string action)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"AddCustomHtmlAudit: Key({nKey}), Seq({nSequence}), Action({action})");

            CPrestoApi.Instance.AddCustomHtmlAudit(nKey, nSequence, action);
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

        }

        /// <summary>
        /// May return null. The log line uses null-conditional reads so a missing customization is
        /// still logged.
        /// </summary>
        public CPrestoCustomization GetCustomization(ECustomizationType eType, int nId )
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"GetCustomization: Id({nId}), Type({eType.ToString()})");

            CPrestoCustomization Customization = null;
            Customization = CPrestoApi.Instance.GetCustomization(eType, nId); 

            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"Description({Customization?.Description}), IsFound({Customization?.IsFileFound}), FileName({Customization?.FileName}), LastChanged({Customization?.LastChanged})");


            m_sLastCommError = CPrestoApi.Instance.LastError;

            LogAndShowCommError(false);

            return Customization;
        }

        /// <summary>
        /// The as cast returns null when no customization came back or when it belongs to a
        /// different subclass. GetTransformation and GetHtml below behave the same way.
        /// </summary>
        public CPrestoJavascriptPage GetJavascript( int nId)
        {
            return GetCustomization(ECustomizationType.Javascript, nId) as CPrestoJavascriptPage;
        }

        public CPrestoTransformationPage GetTransformation(int nId)
        {
            return GetCustomization(ECustomizationType.Transformation, nId) as CPrestoTransformationPage;
        }
        public CPrestoCustomHtmlPage GetHtml(int nId)
        {
            return GetCustomization(ECustomizationType.Html, nId) as CPrestoCustomHtmlPage;
        }

        /// <summary>
        /// Errors are shown in a message box. The list object created first is replaced by the
        /// client's result.
        /// </summary>
        public List<CPageID>    GetPagesUsingCustomization(ECustomizationType eType, int nId)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"GetPagesUsingCustomization: Id({nId}), Type({eType.ToString()})");

            // return results
            List<CPageID> Pages = new List<CPageID>();
            Pages = CPrestoApi.Instance.GetPagesUsingCustomization(eType, nId);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError();

            // return 
            return Pages;
        }


        /// <summary>
        /// Passes both paths unchanged to the client. Errors are logged without a dialog.
        /// </summary>
        public bool RenameIfsFile(string sCurrentPath, string sNewPath)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "RenameIfsFile: CurrentPath(" + sCurrentPath + "), NewPath(" + sNewPath + ")");


            // return results
            bool bResults = CPrestoApi.Instance.RenameIfsFile(sCurrentPath, sNewPath);

            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError(false);

            // return 
            return bResults;

        }

        //
        // -------------------------- Feature Prompt Level calls -----------------------------------------------------------
        //

        public int GetFeaturePromptLevel()
        {
            // The starting value is replaced by the client's result before it is logged or
            // returned. Errors are shown to the user.
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "GetFeaturePromptLevel");

            // return results
            int nFeatureLevel = 2014012100;


            nFeatureLevel = CPrestoApi.Instance.GetFeaturePromptLevel();
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "Feature Level: " + nFeatureLevel.ToString());


            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError();

            // return 
            return nFeatureLevel;
        }

        /// <summary>
        /// Like the getter, this method shows a message box on error.
        /// </summary>
        public bool SetFeaturePromptLevel(int nLevel)
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, $"SetFeaturePromptLevel: Level({nLevel})");


            // return results
            bool bResults = CPrestoApi.Instance.SetFeaturePromptLevel(nLevel);


            // Check for errors
            m_sLastCommError = CPrestoApi.Instance.LastError;
            LogAndShowCommError();

            // return 
            return bResults;
        }
        /// <summary>
        /// Fetches the server version through the already configured client and requires an exact
        /// string match with the client constant. On a mismatch it prepares a message saying
        /// whether the server is older or newer, unless the request itself produced an error.
        /// </summary>
        public bool IsCorrectServerVersion()
        {
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "Check Version");

            string BVersion = "20230905_150000";	// set constant (must match backend) 
            string sSystemVersion = "";
            // Must run after the client has its URL and credentials, which is why Connection and
            // TestConnection set them first.
            sSystemVersion = CPrestoApi.Instance.GetVersion();
            LogMessage(eCommMsgType.CT_INFORMATIONAL, "IDE Version: " + BVersion + "; Server Version: " + sSystemVersion);

            if (sSystemVersion != BVersion)
            {
                // Used only for the message. A server string shorter than 10 characters counts as
                // newer. Otherwise the first 10 characters of each are compared with CompareTo: a
                // lower server prefix reads as older, and an equal or higher one as newer, so
                // equal prefixes with different remainders also say newer.
                string x = (sSystemVersion.Length < 10 ? "a newer" :
                           sSystemVersion.Remove(10).CompareTo(BVersion.Remove(10)) < 0 ? "an older" : "a newer");
                // A non-empty LastError means the request itself failed, for example with the
                // FAILEDLOGIN that Connection checks. That error is logged and left for the
                // sLastCommError getter, which prefers it, instead of the version text.
                if (string.IsNullOrEmpty(CPrestoApi.Instance.LastError))
                {

                    // Written straight to the static field and not logged as an API error here.
                    // Connection later reports it through the CONN_ERROR status.
                    m_sLastCommError = "Incompatible Version\n\nThe Presto Server you connected to is " + x + " version than this Client (" + CUtilityApi.sVersionShort + ").\nA Presto Client can only be used to connect to a Presto Server with the same version.";
                    LogMessage(eCommMsgType.CT_GENERALERROR, "Incompatibile Version");
                }
                else
                {
                    LogMessage(eCommMsgType.CT_CONNECTIONERROR, CPrestoApi.Instance.LastError);
                }


                return false;
            }

            return true;
        }

        /// <summary>
        /// Static because it reads only the shared error text. It does nothing when that text is
        /// null or empty.
        /// </summary>
        private static void ShowCommError()
        {
            if (!string.IsNullOrEmpty(m_sLastCommError))
            {
                MessageBox.Show(m_sLastCommError, "Communications Error");
            }
        }

        /// <summary>
        /// Logs the current shared error as a connection error and, when bShowError is true, also
        /// shows it in a message box. With no error text it does nothing, so callers can invoke it
        /// after every request.
        /// </summary>
        private void LogAndShowCommError(bool bShowError = true)
        {

            if (!string.IsNullOrEmpty(m_sLastCommError))
            {
                LogMessage(eCommMsgType.CT_CONNECTIONERROR, m_sLastCommError);
                if (bShowError)
                {
                    ShowCommError();
                }
            }
        }

        /// <summary>
        /// Opens the log and writes one entry only when logging is enabled and a log object exists.
        /// The entry carries the cached name and the target URL, which may be null before any
        /// connection. It returns the write result, or true when nothing was written.
        /// </summary>
        protected bool LogMessage(eCommMsgType pIncomingMsgType, string sIncMsg)
        {

            if (LogCommunication && m_pLog != null)
            {
                m_pLog.OpenLog();
                CCommLogEntry pLogEntry = new CCommLogEntry(m_sName, m_pPrestoTarget?.ContentsURL, pIncomingMsgType, sIncMsg);
                return m_pLog.WriteToLog(pLogEntry);
            }
            return true;
        }
    }
}
