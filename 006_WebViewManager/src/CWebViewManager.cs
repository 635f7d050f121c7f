/*
 * Wraps a WinForms WebView2 control. Init builds an environment through the factory, attaches the
 * core browser and hooks DOMContentLoaded; only after that do the script, host object, navigation
 * and messaging methods act. Before Init, they report "Not Initialized" through LastError and
 * return false or null, except AttachHostObject, which runs Init itself. Navigation events keep
 * ReadyState current. Incoming web messages and DOMContentLoaded are re-raised as this class's own
 * events for CWebMessageHandler and CWebMessagePoster. Each public method clears LastError on
 * entry, so it describes only the latest call.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace WebViewManager
{
    public class CWebViewManager
    {
        private WebView2 m_WebView;
        private ICoreWebView2EnvironmentFactory m_CoreWebView2EnvironmentFactory;
        private WebBrowserReadyState m_ReadyState;
        private string m_sLastError;

        public delegate Task DOMContentLoadedHandler(object sender, CoreWebView2DOMContentLoadedEventArgs e);
        public delegate void WebMessageReceivedHandler(object sender, string sMessage);
        /// <summary>
        /// True once EnsureCoreWebView2Async has created the core browser; the settings properties
        /// below read false and ignore writes until then.
        /// </summary>
        public bool Initialized
        {
            get { return m_WebView.CoreWebView2 != null; }
        }

        public bool AreDevToolsEnabled
        {
            get
            {
                if (!Initialized)
                    return false;

                return m_WebView.CoreWebView2.Settings.AreDevToolsEnabled;
            }

            set
            {
                if (Initialized)
                    m_WebView.CoreWebView2.Settings.AreDevToolsEnabled = value;
            }
        }

        public bool AreDefaultContextMenusEnabled
        {
            get
            {
                if (!Initialized)
                    return false;

                return m_WebView.CoreWebView2.Settings.AreDefaultContextMenusEnabled;
            }

            set
            {
                if (Initialized)
                    m_WebView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = value;
            }
        }

        /// <summary>
        /// Uninitialized until Init succeeds, then Loaded; NavigationStarting sets Loading and
        /// NavigationCompleted sets Complete whether or not the navigation succeeded.
        /// </summary>
        public WebBrowserReadyState ReadyState
        {
            get { return m_ReadyState; }
        }

        public Uri Source
        {
            get { return m_WebView.Source; }
        }

        public bool IsWebMessageEnabled
        {
            get
            {
                if (!Initialized)
                    return false;

                return m_WebView.CoreWebView2.Settings.IsWebMessageEnabled;
            }

            set
            {
                if (Initialized)
                    m_WebView.CoreWebView2.Settings.IsWebMessageEnabled = value;
            }
        }

        public string LastError
        {
            get { return m_sLastError; }
        }

        /// <summary>
        /// A null factory falls back to CCoreWebView2EnvironmentFactory. Control events are hooked
        /// here, but the core DOMContentLoaded only in Init, once the core object exists.
        /// </summary>
        public CWebViewManager(WebView2 WebView, ICoreWebView2EnvironmentFactory CoreWebView2EnvironmentFactory = null)
        {
            m_sLastError = string.Empty;
            m_WebView = WebView;
            m_CoreWebView2EnvironmentFactory = CoreWebView2EnvironmentFactory ?? new CCoreWebView2EnvironmentFactory();

            m_WebView.NavigationStarting += OnNavigationStarting;
            m_WebView.NavigationCompleted += OnNavigationCompleted;
            m_WebView.WebMessageReceived += OnWebMessageReceived;
            m_WebView.CoreWebView2InitializationCompleted += OnCoreWebView2InitializationCompleted;
        }

        public event DOMContentLoadedHandler DOMContentLoaded;
        public event WebMessageReceivedHandler WebMessageReceived;

        private void OnNavigationCompleted(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationCompletedEventArgs e)
        {
            m_ReadyState = WebBrowserReadyState.Complete;
        }

        private void OnNavigationStarting(object sender, Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs e)
        {
            m_ReadyState = WebBrowserReadyState.Loading;
        }

        /// <summary>
        /// Invoking a Task-returning multicast event runs every subscriber, but the await covers
        /// only the Task returned by the last one.
        /// </summary>
        private async void OnDOMContentLoaded(object sender, Microsoft.Web.WebView2.Core.CoreWebView2DOMContentLoadedEventArgs e)
        {
            if (DOMContentLoaded != null)
                await DOMContentLoaded(sender, e);
        }

        /// <summary>
        /// Passes the message as JSON text, so an object posted by page script arrives in
        /// serialized form.
        /// </summary>
        private void OnWebMessageReceived(object sender, Microsoft.Web.WebView2.Core.CoreWebView2WebMessageReceivedEventArgs e)
        {
            if (WebMessageReceived != null)
                WebMessageReceived(sender, e.WebMessageAsJson);
        }

        private async void OnCoreWebView2InitializationCompleted(object sender, CoreWebView2InitializationCompletedEventArgs e)
        {
            // If the web page has SSL/TSL certificate errors, it will not load.
            // Certificate validation is left to the browser's default handling.
            await Task.CompletedTask;
        }

        /// <summary>
        /// Settings are applied and DOMContentLoaded is hooked only after EnsureCoreWebView2Async,
        /// because CoreWebView2 is null before it. Any exception from creation or setup returns
        /// false with its message in LastError.
        /// </summary>
        public async Task<bool> Init(string sInstanceName = "", string sEnvironmentOptions = "")
        {
            m_sLastError = string.Empty;

            try
            {
                CoreWebView2Environment CoreWebView2Environment = await m_CoreWebView2EnvironmentFactory.CreateAsync(sInstanceName, sEnvironmentOptions);
                await m_WebView.EnsureCoreWebView2Async(CoreWebView2Environment);

                m_WebView.CoreWebView2.Settings.IsStatusBarEnabled = false;
                m_WebView.CoreWebView2.Settings.IsGeneralAutofillEnabled = false;
                m_WebView.CoreWebView2.Settings.IsPasswordAutosaveEnabled = false;
                m_WebView.CoreWebView2.DOMContentLoaded += OnDOMContentLoaded;

                m_ReadyState = WebBrowserReadyState.Loaded;
            }
            catch (Exception ex)
            {
                m_sLastError = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Initializes on demand with the default instance name and options. A null object or empty
        /// identifier is skipped, yet the call still returns true.
        /// </summary>
        public async Task<bool> AttachHostObject(string sHostObjectIdentifier, object HostObject)
        {
            m_sLastError = string.Empty;

            if (!Initialized)
            {
                if (!await Init())
                {
                    // Keeps Init's exception message when there is one.
                    m_sLastError = string.IsNullOrEmpty(m_sLastError) ? "Not Initialized" : m_sLastError;
                    return false;
                }
            }

            if (HostObject != null && !string.IsNullOrEmpty(sHostObjectIdentifier))
                m_WebView.CoreWebView2.AddHostObjectToScript(sHostObjectIdentifier, HostObject);

            return true;
        }

        /// <summary>
        /// ExecuteScriptAsync yields the script's result as JSON text, parsed here: objects and
        /// arrays become Newtonsoft tokens, primitives their CLR values.
        /// </summary>
        public async Task<object> InjectScript(string sScript)
        {
            m_sLastError = string.Empty;
            if (!Initialized)
            {
                m_sLastError = "Not Initialized";
                return null;
            }

            return JsonConvert.DeserializeObject(await m_WebView.ExecuteScriptAsync(sScript));
        }

        /// <summary>
        /// Arguments are JSON-serialized, so InvokeScript("f", 1, "a") executes f(1,"a"); with
        /// strings quoted and escaped.
        /// </summary>
        public async Task<object> InvokeScript(string sFunctionName, params object[] args)
        {
            m_sLastError = string.Empty;
            if (!Initialized)
            {
                m_sLastError = "Not Initialized";
                return null;
            }

            return JsonConvert.DeserializeObject(await m_WebView.ExecuteScriptAsync($@"{sFunctionName}({MakeParametersList(args)});"));
        }

        /// <summary>
        /// The path is taken relative to the executable's folder: scripts\a.js becomes that folder
        /// plus \scripts\a.js. The file text is embedded as a JSON string literal in a script
        /// element appended to head, inside a block so its let names don't clash between calls.
        /// Read errors return null with LastError set.
        /// </summary>
        public async Task<object> InjectScriptFromFile(string sFilePath)
        {
            m_sLastError = string.Empty;
            try
            {
                var oFileInfo = new FileInfo(Application.ExecutablePath);
                sFilePath = oFileInfo.Directory.FullName + "\\" + sFilePath;
                var file = File.ReadAllText(sFilePath);
                var script = $"{{ let head = document.getElementsByTagName('head')[0];" +
                    $"let script = document.createElement('script');" +
                    $"script.type = 'text/javascript';" +
                    $"script.text = {JsonConvert.SerializeObject(file)};" +
                    $"head.appendChild(script); }}";

                return await InjectScript(script);
            }
            catch (Exception ex)
            {
                m_sLastError = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// An empty identifier is skipped, yet the call still returns true.
        /// </summary>
        public bool DetachHostObject(string sHostObjectIdentifier)
        {
            m_sLastError = string.Empty;
            if (!Initialized)
            {
                m_sLastError = "Not Initialized";
                return false;
            }

            if (!string.IsNullOrEmpty(sHostObjectIdentifier))
                m_WebView.CoreWebView2.RemoveHostObjectFromScript(sHostObjectIdentifier);

            return true;
        }

        /// <summary>
        /// new Uri throws for relative or malformed strings, and that exception reaches the caller.
        /// A Uri equal to the current Source reloads the page instead of assigning it.
        /// </summary>
        public bool Navigate(string sUrl)
        {
            m_sLastError = string.Empty;
            if (!Initialized)
            {
                m_sLastError = "Not Initialized";
                return false;
            }

            Uri NewUri = new Uri(sUrl);
            if (NewUri == m_WebView.Source)
                m_WebView.Reload();
            else
                m_WebView.Source = NewUri;

            return true;
        }

        /// <summary>
        /// Besides initialization, web messages must be enabled in settings; an exception from
        /// PostWebMessageAsJson returns false with its message in LastError.
        /// </summary>
        public bool PostMessageAsJson(string sMsg)
        {
            m_sLastError = string.Empty;

            if (!Initialized)
            {
                m_sLastError = "Not Initialized";
                return false;
            }

            if (!IsWebMessageEnabled)
            {
                m_sLastError = "Web Message not enabled";
                return false;
            }

            try
            {
                m_WebView.CoreWebView2.PostWebMessageAsJson(sMsg);
            }
            catch (Exception ex)
            {
                m_sLastError = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Joins the serialized arguments with commas and cuts the trailing one: (1, "a") builds
        /// 1,"a", and returns 1,"a".
        /// </summary>
        private string MakeParametersList(params object[] args)
        {
            if (args.Length == 0)
                return "";

            string sParams = "";
            foreach (var item in args)
                sParams += JsonConvert.SerializeObject(item) + ",";

            return sParams.Substring(0, sParams.Length - 1);
        }
    }
}
