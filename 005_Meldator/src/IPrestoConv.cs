using System.Collections.Generic;
using static Meldator.CGlobalConstants;

namespace Meldator
{
  /// <summary>
  /// The designer's contract for every call to the server: the connection, page customizations,
  /// identities, auto logins, IFS files, macros, licensing and change-management import and export.
  /// </summary>
  public interface IPrestoConv
  {
    #region Core Communication
    /// <summary>
    /// the status of the conv
    /// </summary>
    EPrestoConvStatus PreviousStatus { get; }

    /// <summary>
    /// the main host, port and certificate
    /// </summary>
    CPrestoConnection Target { get; set; }

    /// <summary>
    /// the current cstatus
    /// </summary>
    EPrestoConvStatus Status { get; set; }

    /// <summary>
    /// the login expression for the target
    /// </summary>
    string Profile { get; }

    /// <summary>
    /// the password for the target
    /// </summary>
    string Password { get; }

    /// <summary>
    /// the username for the target
    /// </summary>
    string Name { get; }

    /// <summary>
    /// whether or not to log all com info and errors
    /// </summary>
    bool LogCommunication { get; set; }

    /// <summary>
    /// Text of the most recent communication error.
    /// </summary>
    string sLastCommError { get; set; }

    /// <summary>
    /// closes the conv
    /// </summary>
    void CloseConv();

    /// <summary>
    /// task to connect to target
    /// </summary>
    void ConnectToTarget(CPrestoConnection pConnection, bool bDisplayMsgs, bool bLogAllMsgs, int nTimeOut);

    /// <summary>
    /// Same as ConnectToTarget method, but without parameters.
    /// </summary>
    void Connection();

    /// <summary>
    /// sets teh timeout on the systema
    /// </summary>
    /// <param name="nTimeOut">the amountof time to wait</param>
    void UpdateTimeOut(int nTimeOut);

    /// <summary>
    /// Tests the connection and returns the connection status
    /// </summary>
    /// <param name="pTestConnection">the connection to test</param>
    /// <returns>whether or not connection was successful</returns>
    EPrestoConvStatus TestConnection(CPrestoConnection pTestConnection);
    #endregion
    #region Screen info

    #region Basic screen info
    /// <summary>
    /// get info all of page page's fields as xml with info on each filed's start/end row/col,
    /// attributes, etc.
    /// </summary>
    /// <param name="Panel">the page to gete fields for</param>
    /// <returns>fields as XML</returns>
    string GetScreenFields(CPageID Panel);

    /// <summary>
    /// get info about the Presto environment
    /// </summary>
    /// <returns>xml string of Presto's environment</returns>
    string GetConfigOptions();

    /// <summary>
    /// writes all bfields for a page to the database
    /// </summary>
    /// <param name="Panel">the page we are updating</param>
    /// <param name="sScreenFields">the fields to save for the page as XML</param>
    void SetScreenFields(CPageID Panel, string sScreenFields);

    /// <summary>
    /// Fills all three outputs in one call. The ref arguments are replaced, so callers must not
    /// rely on their incoming values.
    /// </summary>
    void GetPanelInfo(CPageID Panel, ref CPanelWindowSettings WindowSettings, ref CPanelTableSettings TableSettings, ref string sScreenFields);

    CPanelWindowSettings GetPanelWindowSettings(CPageID Panel);

    CPanelTableSettings GetPanelTableSettings(CPageID Panel);

    PanelOptions GetPanelOptions(CPageID PageId);

    #endregion
    #region Page Options

    /**** Page options functions ****/

    /// <summary>
    /// Copy existing html to a new html entry
    /// </summary>
    /// <param name="nPageNumber"></param>
    /// <param name="sPanelKey"></param>
    /// <param name="sScreenSeq"></param>
    /// <param name="sType"></param>
    /// <returns></returns>
    bool CopyCustomHtml(int nPageNumber, string sPanelKey, string sScreenSeq, string sType);

    /// <summary>
    /// Remove custom HTML from a panel
    /// </summary>
    /// <param name="nHtmlId">html ID to remove</param>
    bool DeleteCustomHtml(int nHtmlId);

    /// <summary>
    /// Remove customization from a panel
    /// </summary>
    /// <param name="eType"></param>
    /// <param name="nCustomId"></param>
    /// <param name="Page"></param>
    /// <param name="sScreenType"></param>
    /// <returns></returns>
    int RemoveCustomization(ECustomizationType eType, int nCustomId, CPageID Page, string sScreenType);

    /// <summary>
    /// Gets the names of the skins as a list
    /// </summary>
    /// <returns></returns>
    List<string> GetSkinList();

    #region Dynamic SQL Queries
    /// <summary>
    /// Lists all the Dynamic SQL queries that exist in the database
    /// </summary>
    /// <returns></returns>
    List<CDynamicSqlQuery> ListDynamicSql();

    /// <summary>
    /// Add a Dynamic SQL query to the database
    /// </summary>
    /// <param name="DynamicSqlQuery"></param>
    /// <returns></returns>
    bool AddDynamicSql(CDynamicSqlQuery DynamicSqlQuery);

    /// <summary>
    /// Update a Dynamic SQL query in the database
    /// </summary>
    /// <param name="DynamicSqlQuery"></param>
    /// <returns></returns>
    bool UpdateDynamicSql(CDynamicSqlQuery DynamicSqlQuery);

    /// <summary>
    /// Delete a Dynamic SQL query from the database
    /// </summary>
    /// <param name="DynamicSqlQuery"></param>
    /// <returns></returns>
    bool DeleteDynamicSql(CDynamicSqlQuery DynamicSqlQuery);
    #endregion

    /// <summary>
    /// Update a configuration value in the server database
    /// </summary>
    /// <param name="sOption"></param>
    /// <returns></returns>
    bool SaveConfig(string sOption);

    /// <summary>
    /// Update the custom HTML description field
    /// </summary>
    /// <param name="nHtmlId">Unique key to the PRESTOCUSTOMPAGE record</param>
    /// <param name="sDescription">Updated description of the page</param>
    /// <returns></returns>
    bool UpdatePageDescription(int nHtmlId, string sDescription);

    /// <summary>
    /// Rebuild the hash setting- this is used to verify uploaded files are from the same system.
    /// </summary>
    /// <returns></returns>
    bool RebuildHash();
    #endregion
    #region License management

    /// <summary>
    /// Gets the server license key
    /// </summary>
    /// <returns></returns>
    string GetLicenseKey();

    /// <summary>
    /// Check the license key to see if this is valid.
    /// </summary>
    /// <returns></returns>
    LicenseKeyState CheckKey();
    #endregion
    #region autologin methods

    /// <summary>
    /// Adds or updates an auto login and returns an int result.
    /// </summary>
    int AddUpdateAutoLogin(int nAutoLogin, string sProgram, string sMenu, string sLibrary, string sDescription, string sExitPath);

    /// <summary>
    /// Delete an Auto Login
    /// </summary>
    /// <param name="nAutoLogin"></param>
    /// <returns></returns>
    bool DeleteAutoLogin(int nAutoLogin);

    /// <summary>
    /// Get a single Auto Login by id (does not include exit points)
    /// </summary>
    /// <param name="nAutoLogin"></param>
    /// <returns></returns>
    AutoLogin GetAutoLogin(int nAutoLogin);

    /// <summary>
    /// Get a list of the Auto Logins
    /// </summary>
    /// <returns></returns>
    List<AutoLoginLink> GetAutoLoginList();

    /// <summary>
    /// Add an Exit Point
    /// </summary>
    /// <param name="nAutoLogin"></param>
    /// <param name="ExitPage"></param>
    /// <param name="sDesc"></param>
    /// <returns></returns>
    int AddExitPoint(int nAutoLogin, CPageID ExitPage, string sDesc);

    /// <summary>
    /// Delete an Exit Point
    /// </summary>
    /// <param name="nAutoLogin"></param>
    /// <param name="nExitPoint"></param>
    /// <returns></returns>
    bool DeleteExitPoint(int nAutoLogin, int nExitPoint);

    /// <summary>
    /// Get a list of the Exit Points for an Auto Login
    /// </summary>
    /// <param name="nAutoLogin"></param>
    /// <returns></returns>
    List<AutoLoginExitPoint> GetExitList(int nAutoLogin);
    #endregion
    #region Html/Scr customization

    /// <summary>
    /// Gets a list of all of the customized Html/Javascript screens
    /// </summary>
    /// <param name="eType">html or javascript</param>
    /// <returns>List of customization objects</returns>
    List<CustomizationLink> GetCustomizationList(ECustomizationType eType);

    /// <summary>
    /// Search Pages: Get a list of the pages that use a customization
    /// </summary>
    /// <param name="PageListType"></param>
    /// <param name="sSearchString"></param>
    /// <param name="bGetUncustomized"></param>
    /// <returns></returns>
    List<CustomizationLink> GetCustomizedPages(EPageListType PageListType, string sSearchString, bool bGetUncustomized);

    /// <summary>
    /// Gets a list of all screen customizations used by all panels
    /// </summary>
    /// <returns></returns>
    List<CustomizationLink> GetAllPanelCustomizations(bool bGetUncustomized);


    /// <summary>
    /// Deletes a Presto fingerprint
    /// </summary>
    /// <param name="nKey">the key of the fingerprint to delete</param>
    /// <returns>true if delete was successful, false otherwise</returns>
    bool DeleteHash(int nKey);

    /// <summary>
    /// Remove Html for a page from the PrestoPanel table
    /// </summary>
    /// <param name="sKey"></param>
    /// <param name="sSeq"></param>
    bool DeletePanel(string sKey, string sSeq);

    /// <summary>
    /// Attach a transformation to a panel's customized Html
    /// </summary>
    /// <param name="nTransformation"></param>
    /// <param name="sPanelKey"></param>
    /// <param name="sScreenSeq"></param>
    /// <param name="sType"></param>
    bool AttachTransformation(int nTransformation, string sPanelKey, string sScreenSeq, string sType);

    #region Transformation methods

    /// <summary>
    /// Save changes to a transformation (or create a new one)
    /// </summary>
    /// <param name="nTransformation">the transformation id</param>
    /// <param name="sDescription">the transformation's description</param>
    /// <param name="sContent">the data to save</param>
    /// <param name="sType"></param>
    /// <returns>the outcome of the save</returns>
    int SaveTransformation(int nTransformation, string sDescription, string sContent, string sType);

    /// <summary>
    /// Changes only the description and leaves the transformation content as it is.
    /// </summary>
    bool UpdateTransformationDetails(int nTransformation, string sDescription);

      /// <summary>
      /// Deletes a transformation from the server and removes the link between the panel and the transformation.
      /// </summary>
      /// <param name="nTransformationId">the transfromation to delete</param>
      /// <returns>true if delete successful, false otherwise.</returns>
      bool DeleteTransformation(int nTransformationId);
    #endregion
    /// <summary>
    /// Sets the "enable" field to T or F on a panel
    /// </summary>
    /// <param name="Page"></param>
    /// <param name="sEnabled"></param>
    /// <param name="sType"></param>
    /// <returns></returns>
    bool SetCustomizationState(CPageID Page, string sEnabled, string sType);
    #endregion
    #region Identity/Identifier crud

    /// <summary>
    /// deletes an identifier from an identity
    /// </summary>
    /// <param name="Ident">the identity key</param>
    /// <param name="sIdentifierName">the identifier to delete</param>
    /// <returns>whether or not the deletion was successful</returns>
    string DeleteIdentifier(Identity Ident, string sIdentifierName);

    /// <summary>
    /// deletes an identity totally (all identifiers and screen if last one)
    /// </summary>
    /// <param name="Ident">the identity to delete</param>
    /// <returns>whether or not the delete was successful</returns>
    bool DeleteIdentity(Identity Ident);

    /// <summary>
    /// saves the parent's identifier to the database
    /// </summary>
    /// <param name="Parent">the parent the identifier should be saved with</param>
    /// <param name="Ident">the identifier to save</param>
    /// <returns>whether or not the save was successful</returns>
    bool SaveIdentifier(Identity Parent, Identifier Ident);

    /// <summary>
    /// save an identity to the database
    /// </summary>
    /// <param name="Ident">the identity to save</param>
    void CreateIdentity(Identity Ident, string sScreenSize, string sRawScreen, string sOptions, string sTableOptions, string sScreenFields);


    #endregion
    #region global settings
    /// <summary>
    /// Get the feature prompt level
    /// </summary>
    /// <returns></returns>
    int GetFeaturePromptLevel();

    /// <summary>
    /// Save the feature prompt level
    /// </summary>
    /// <param name="nLevel"></param>
    /// <returns></returns>
    bool SetFeaturePromptLevel(int nLevel);
    #endregion
    #region General Customization Methods

    /**** General customization functions ****/

    /// <summary>
    /// Add a record to the custompage table (used for both HTML and Javascript)
    /// </summary>
    /// <param name="sHtmlText">the html/javascript to save onto custompage</param>
    /// <param name="nKey">the panel the customization is for</param>
    /// <param name="nSequence">the screen to customize</param>
    /// <param name="sScreenSize">the screens number of rows</param>
    /// <param name="sRawScreen">the screens raw screen data</param>
    /// <param name="sType">the type of customization. html (H) or javascript (J)</param>
    /// <param name="sCustomizationName">the name of the customization</param>
    /// <returns>the status of the add</returns>
    int AddHtml(string sHtmlText, int nKey, ref int nSequence, string sScreenSize, string sRawScreen, string sType, string sCustomizationName);

    /// <summary>
    /// Saves changes to an active html page
    /// </summary>
    /// <param name="nHtmlId">the id of the page in the customscreen table</param>
    /// <param name="sHtml">the html to update</param>
    /// <returns>whether or not the change was a success</returns>
    bool SaveScreen(int nHtmlId, string sHtml);

    /**** Javascript Functions ****/

    /// <summary>
    /// Saves javascript changes to the database
    /// </summary>
    /// <param name="sJS">the new javascript</param>
    /// <param name="nJsId">its id</param>
    /// <returns>true if successfull, false otherwise</returns>
    bool SaveScreenJS(string sJS, int nJsId);

    /// <summary>
    /// Adds a new javascript entry to the page's customlist
    /// </summary>
    /// <param name="Page">the page to get customization for</param>
    /// <param name="sType">whether or not to find the javascript overall or only custom javascript for the panel</param>
    /// <param name="sCustomizationName">the name of the customization</param>
    /// <returns>the outcome of the add</returns>
    int AddScreenJS(CPageID Page, string sType, string sCustomizationName);

    /// <summary>
    /// Updates the javascript description field
    /// </summary>
    /// <param name="nJsId">Unique key to the PRESTOCUSTOMPAGE record</param>
    /// <param name="sDescription">Updated description of the page</param>
    /// <returns></returns>
    bool UpdateScreenJSDesc(int nJsId, string sDescription);

    /// <summary>removes a javascript customization
    /// </summary>
    /// <param name="nJsId">the javascript to remove</param>
    /// <returns>whether or not the remove was successful</returns>
    bool DeleteScreenJS(int nJsId);

    /// <summary>
    ///  attaches the javascript to a panel's screen
    /// </summary>
    /// <param name="nJsId">the unique ID of the custompage customization</param>
    /// <param name="sPanelKey">the panel to add the custom javascript to</param>
    /// <param name="sScreenSeq">the screen sequence</param>
    /// <param name="sType">the type of the customization</param>
    /// <returns>whether or not the attach was successfull</returns>
    bool AttachCustomJS(int nJsId, string sPanelKey, string sScreenSeq, string sType);

    /// <summary>
    /// Updates the panel description
    /// </summary>
    /// <param name="sUniqueKey"></param>
    /// <param name="sSequence"></param>
    /// <param name="sDescription"></param>
    void UpdatePanelDescription(string sUniqueKey, string sSequence, string sDescription);
    #endregion

    #region Page options tab

    /**** Page options tab ****/

    /// <summary>
    /// saves a page options customization to the database
    /// </summary>
    /// <param name="Page">the page to save for</param>
    /// <param name="sConfig">the configuration settings</param>
    /// <param name="sTableDetail">the grid details</param>
    /// <param name="sWindowDetail">the window details</param>
    /// <returns>whether or not the save was successful</returns>
    bool SavePanelOption(CPageID Page, string sConfig, string sTableDetail, string sWindowDetail);

    /// <summary>
    /// deletes a grid or window customization from a panel
    /// </summary>
    /// <param name="Page">the page to delete from</param>
    /// <param name="sDltType">the type of delete (grid or window)</param>
    /// <returns>whether or not the delete was successful</returns>
    bool DeleteCustomTableWindow(CPageID Page, string sDltType);

    /// <summary>
    /// resets the page's custom details to zero and 0,0
    /// </summary>
    /// <param name="Page">the page to reset</param>
    /// <returns>whether or not the reset successful</returns>
    bool ResetPanelOption(CPageID Page);

    /// <summary>
    /// Gets a page's transformation details
    /// </summary>
    /// <param name="Page">the page to get the transformations for</param>
    /// <param name="nTransformationId">the transformationid attached to panelcustompage</param>
    /// <returns>a transformation object</returns>
    CTransformation GetPanelTransformations(CPageID Page, int nTransformationId);
    #endregion

    /// <summary>
    /// Save an image from browser to the mount directory
    /// </summary>
    /// <param name="pImageData">the image data in a byte array</param>
    /// <param name="sFileName">the filename within the mounted directory to save to</param>
    /// <returns>the status</returns>
    bool SaveImage(byte[] pImageData, string sFileName);

    /// <summary>
    /// Gets a list of identifier keys/values for a parent key
    /// </summary>
    /// <param name="Page">Unique id and identifiers to search on</param>
    /// <returns>list of identifier objects</returns>
    List<Identifier> GetScreenIdentifierList(CPageID Page);

    /// <summary>
    /// Return a list of identity objects for the given parent key
    /// </summary>
    /// <param name="nKey">the parent key</param>
    /// <returns>list of identity objects</returns>
    List<Identity> GetScreenIdentityList(int nKey);

    #endregion
    #region IFS access

    /// <summary>
    /// Gets the specified ifs directory/file
    /// </summary>
    /// <param name="sPath"></param>
    /// <returns></returns>
    CPrestoIfsFile GetIfsFile(string sPath);

    /// <summary>
    /// Writes a file to the IFS
    /// </summary>
    /// <param name="sPath"></param>
    /// <param name="sData"></param>
    /// <returns></returns>
    bool UpdateIfsFile(string sPath, string sData);

    /// <summary>
    /// Writes a binary stream to the IFS
    /// </summary>
    /// <param name="sPath"></param>
    /// <param name="Data"></param>
    /// <returns></returns>
    bool UpdateIfsBinaryFile(string sPath, byte[] Data);

    /// <summary>
    /// Updates a file on the IFS a certain number of times before overwriting it (provides auto-backups for versioning)
    /// </summary>
    /// <param name="sPath">sPath to the file</param>
    /// <param name="nBackups">maximum number of versions to retain</param>
    /// <param name="sData">contents of the file</param>
    /// <returns>true if saved, false otherwise</returns>
    bool UpdateIfsFileWithBackups(string sPath, int nBackups, string sData);

    /// <summary>
    /// Deletes a file from the IFS
    /// </summary>
    /// <param name="sPath"></param>
    /// <returns></returns>
    bool DeleteIfsFile(string sPath);

    /// <summary>
    /// Lists the contents of a directory.
    /// </summary>
    /// <param name="sPath">sPath to the directory</param>
    /// <returns>list of items in the directory</returns>
    List<string> ListIfsDirectory(string sPath);

    /// <summary>
    /// Copies all the files in a directory to a new directory
    /// </summary>
    /// <param name="sOldPath">path and name of the directory to copy</param>
    /// <param name="sNewPath">path and name of the new directory where copies will be put</param>
    /// <returns></returns>
    bool CopyIfsDirectory(string sOldPath, string sNewPath);
    #endregion

    #region Macro Methods
    /// <summary>
    /// Macros are keyed by name and not by a numeric id.
    /// </summary>
    CMacro GetMacro(string sMacroName);

    bool SaveMacro(CMacro Macro);

    List<MacroLink> GetMacroList();

    bool DeleteMacro(string sMacroName);
    #endregion

    /// <summary>
    /// perform a change management task
    /// </summary>
    /// <param name="sQueryString">the change management task to perform</param>
    /// <returns></returns>
    ChangeManagementStatus ExecChgMng(string sQueryString);

    /// <summary>
    /// Records an audit entry for a custom HTML page, identified by panel key and sequence.
    /// </summary>
    void AddCustomHtmlAudit(int nKey, int nSequence, string action);

    #region Change Management Methods

    /// <summary>
    /// Fetches one customization by type and id. Pair the id with the matching ECustomizationType.
    /// </summary>
    CPrestoCustomization GetCustomization(ECustomizationType eType, int nId);

    /// <summary>
    /// Lists the pages that use a customization. Useful before deleting one.
    /// </summary>
    List<CPageID> GetPagesUsingCustomization(ECustomizationType eType, int nId);

    ///<summary>Renames the file in the remote Ifs to a new file while keeping the original as a backup</summary>
    /// <param name="sCurrentPath">Remote path and file currently saved as</param>
    /// <param name="sNewPath">New remote path and file to be saved as</param>
    /// <returns></returns>
    bool RenameIfsFile(string sCurrentPath, string sNewPath);

    /// <summary>
    /// bIncludeRelated also pulls in screens related to the chosen pages.
    /// </summary>
    ChangeManagementStatus Export(List<CPageID> PageIds, List<string> Queries, List<string> Macros, bool bIncludeContents, bool bIncludeRelated);

    /// <summary>
    /// bIncludeRelated is passed by ref, so validation may change it. EXPORT_RELATED_SCREENS_FOUND
    /// reports that related screens exist.
    /// </summary>
    ChangeManagementStatus ValidateExport(List<CPageID> PageIds, List<string> Queries, List<string> Macros, ref bool bIncludeRelated);

    /// <summary>
    /// Shared worker for export, selected by sTask. bIncludeRelated is passed by ref, as in
    /// ValidateExport.
    /// </summary>
    ChangeManagementStatus ExportTask(string sTask, List<CPageID> PageIds, List<string> Queries, List<string> Macros, bool bIncludeContents, ref bool bIncludeRelated);

    /// <summary>
    /// sContents is the text of an exported customization package.
    /// </summary>
    ChangeManagementStatus Import(string sContents);

    /// <summary>
    /// Checks a package before importing it. Failures come back as the IMPORT_* status codes.
    /// </summary>
    ChangeManagementStatus ValidateImport(string sContents);

    /// <summary>
    /// Shared worker for import, selected by sTask.
    /// </summary>
    ChangeManagementStatus ImportTask(string sTask, string sContents);

    CPrestoCustomHtmlPage GetHtml(int nId);

    CPrestoJavascriptPage GetJavascript(int nId);

    CPrestoTransformationPage GetTransformation(int nId);
    #endregion
    /// <summary>
    /// Checks that the connected server version matches what this designer expects.
    /// </summary>
    bool IsCorrectServerVersion();
  }
}
