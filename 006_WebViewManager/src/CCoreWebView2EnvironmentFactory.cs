using Microsoft.Web.WebView2.Core;
using System;
using System.IO;
using System.Threading.Tasks;

namespace WebViewManager
{
    public class CCoreWebView2EnvironmentFactory : ICoreWebView2EnvironmentFactory
    {
        public CCoreWebView2EnvironmentFactory()
        {
        }

        /// <summary>
        /// An empty instance name shares the temp folder itself; a non-empty one gets its own user
        /// data subfolder, so separate instances don't share one profile.
        /// </summary>
        public virtual async Task<CoreWebView2Environment> CreateAsync(string sInstanceName = "", string sEnvironmentOptions = "")
        {
            string sUserDataFolder = Path.GetTempPath();
            if (sInstanceName != string.Empty)
                sUserDataFolder += "/" + sInstanceName;

            // Use of disk-cache disabled results in file stream errors after a MessageBox Alert is presented.
            // Use "--disk-cache-size=0" in the sEnvironmentOptions to disable the cache.
            var options = new CoreWebView2EnvironmentOptions("--disk-cache-size=200 " + sEnvironmentOptions);

            return await CoreWebView2Environment.CreateAsync(null, sUserDataFolder, options);
        }
    }
}
