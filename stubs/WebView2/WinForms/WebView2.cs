// Replaces the browser control (Microsoft.Web.WebView2.WinForms, Windows only).
// Stand-in: a plain WinForms control; no page is rendered and no script is run. Navigating sets
// Source and raises NavigationStarting, DOMContentLoaded and NavigationCompleted in turn; scripts
// and messages go to the stand-in page (CoreWebView2.Page).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control, ISupportInitialize
    {
        private CoreWebView2 m_CoreWebView2;
        private Uri m_Source;

        public CoreWebView2CreationProperties CreationProperties { get; set; }

        public Color DefaultBackgroundColor { get; set; } = Color.White;

        public double ZoomFactor { get; set; } = 1.0;

        public bool AllowExternalDrop { get; set; } = true;

        /// <summary>
        /// Null until EnsureCoreWebView2Async has run.
        /// </summary>
        public CoreWebView2 CoreWebView2
        {
            get { return m_CoreWebView2; }
        }

        /// <summary>
        /// Setting another address navigates to it; setting the current one does nothing. Before
        /// initialization the address is only kept.
        /// </summary>
        public Uri Source
        {
            get { return m_Source; }
            set
            {
                if (value == m_Source)
                    return;

                if (m_CoreWebView2 == null)
                    m_Source = value;
                else
                    Navigate(value);
            }
        }

        public event EventHandler<CoreWebView2InitializationCompletedEventArgs> CoreWebView2InitializationCompleted;
        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;
        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;

        /// <summary>
        /// Creates CoreWebView2 once and raises CoreWebView2InitializationCompleted; later calls do
        /// nothing. No browser is started in the environment.
        /// </summary>
        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            if (m_CoreWebView2 != null)
                return Task.CompletedTask;

            m_CoreWebView2 = new CoreWebView2();
            m_CoreWebView2.WebMessageReceived += (sender, e) => WebMessageReceived?.Invoke(this, e);

            CoreWebView2InitializationCompleted?.Invoke(this, new CoreWebView2InitializationCompletedEventArgs());
            return Task.CompletedTask;
        }

        public void Reload()
        {
            CheckInitialized();
            if (m_Source != null)
                Navigate(m_Source);
        }

        /// <summary>
        /// The page keeps the text in Html; the address becomes about:blank.
        /// </summary>
        public void NavigateToString(string htmlContent)
        {
            CheckInitialized();
            m_CoreWebView2.Page.Html = htmlContent;
            Navigate(new Uri("about:blank"));
        }

        /// <summary>
        /// The script is kept by the page, and its result is the JSON set for it there.
        /// </summary>
        public Task<string> ExecuteScriptAsync(string script)
        {
            CheckInitialized();
            return Task.FromResult(m_CoreWebView2.Page.ExecuteScript(script));
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void Navigate(Uri NewSource)
        {
            m_Source = NewSource;
            NavigationStarting?.Invoke(this, new CoreWebView2NavigationStartingEventArgs());
            m_CoreWebView2.RaiseDOMContentLoaded(m_CoreWebView2);
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs());
        }

        private void CheckInitialized()
        {
            if (m_CoreWebView2 == null)
                throw new InvalidOperationException("CoreWebView2 is not initialized yet; call EnsureCoreWebView2Async first.");
        }
    }
}
