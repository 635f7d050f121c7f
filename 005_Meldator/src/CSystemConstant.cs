/*
 * Application-wide constants and values computed once when the type is first used.
 */
using System;

namespace Meldator
{
    class CSystemConstant
    {
        public static readonly double CONFIG_FILE_VERSION = 1.8;
        /// <summary>
        /// Roaming application-data folder plus a fixed subfolder, ending in a backslash so file
        /// names can be appended directly.
        /// </summary>
        public static readonly string CONFIG_FILE_PATH = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Contoso\\Presto\\";

        /// <summary>
        /// Parses the first eight characters of the server version code and appends 01 as two extra
        /// decimal digits (multiply by 100, add 1). It can use the constant declared below because
        /// constants are fixed at compile time.
        /// </summary>
        public static readonly int nVersionDateStamp = int.Parse(serverVersionCode.Substring(0, 8)) * 100 + 1;

        public const string productName = "Presto";
        public const string MSTR_APPLICATION_TITLE = productName;
        public const string KEYPATH_CODE_SNIPPETS = userRootRegistry + "\\Software\\ExampleVendor\\Presto\\codesnippetform";
        public const string userRootRegistry = "HKEY_CURRENT_USER";
        public const string classesRootRegistry = "HKEY_CLASSES_ROOT";
        public const string companyInitial = "Contoso";
        public static string m_sCopyright = "Copyright © 2015 - " + DateTime.Now.Year;
        public const string serverJavascriptCodeVersion = "5.16";
        public const string serverVersionCode = "20230905_150000";
        public const string m_sCommandNotSupported = "The version of Presto installed on the server did not recognize a request from the IDE. The most likely cause is that the IDE is newer than the version of Presto on the server. To successfully complete the operation you will need to upgrade Presto on the server. Please call VALRETEC Technical Support (555-0100) if you require assistance.";
    }

}
