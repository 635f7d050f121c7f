using System;
using System.IO;

namespace Meldator
{
    /// <summary>
    /// Browser housekeeping for the embedded web view.
    /// </summary>
    public static class CWebBrowserHelper
    {
        /// <summary>
        /// Deletes the cached pages and scripts of the embedded browser. The browser keeps its data
        /// in the folder that CWebViewManager.Init creates for the instance name CMainForm gives it
        /// ("Presto - v" and the version), under the temporary folder; only the cache folders of
        /// its profile are removed, so cookies and settings stay. Folders in use are skipped.
        /// </summary>
        public static void ClearCache()
        {
            string sUserDataFolder = Path.GetTempPath() + "/" + "Presto - v" + CUtilityApi.sVersionMedium;
            string sProfileFolder = Path.Combine(Path.Combine(sUserDataFolder, "EBWebView"), "Default");

            foreach (string sCacheFolder in new string[] { "Cache", "Code Cache", "GPUCache" })
            {
                string sPath = Path.Combine(sProfileFolder, sCacheFolder);
                try
                {
                    if (Directory.Exists(sPath))
                    {
                        Directory.Delete(sPath, true);
                    }
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
        }
    }
}
