using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Xunit;

namespace WebViewManager.Tests
{
    // The WebView2 control is the stand-in (stubs/WebView2): no page is rendered, no script runs;
    // its Page plays the page side.
    public class WebViewManagerTests : IWebMessageErrorHandler
    {
        /// <summary>
        /// xUnit builds a new instance of this class for every test, so each test gets its own
        /// control, manager, handler, poster and lists.
        /// </summary>
        private readonly WebView2 m_WebView = new WebView2();
        private readonly CWebViewManager m_Manager;
        private readonly CWebMessageHandler m_Handler;
        private readonly CWebMessagePoster m_Poster;
        private readonly List<string> m_Errors = new List<string>();
        private readonly List<string> m_Received = new List<string>();

        public WebViewManagerTests()
        {
            // Joined as 005's CPrestoWebBrowser joins them.
            m_Manager = new CWebViewManager(m_WebView);
            // The test class passes itself as the error handler, so page messages that fail to
            // parse end up in m_Errors.
            m_Handler = new CWebMessageHandler(m_Manager, new CJsonMessageHandlers(), this);
            m_Poster = new CWebMessagePoster(m_Manager);
        }

        void IWebMessageErrorHandler.HandleError(string sMsg)
        {
            m_Errors.Add(sMsg);
        }

        private class CMessage : IDOMPostableMessage
        {
            public string Json;
            public string Type { get { return "t"; } }
            /// <summary>
            /// A null Json makes ToJson throw, which lets a test reach the poster's failure path
            /// with "no json" as the reason.
            /// </summary>
            public string ToJson() { return Json ?? throw new InvalidOperationException("no json"); }
        }

        private class CFailingFactory : ICoreWebView2EnvironmentFactory
        {
            /// <summary>
            /// Throws before any task exists, so Init must also catch a synchronous throw and keep
            /// its message.
            /// </summary>
            public Task<CoreWebView2Environment> CreateAsync(string sInstanceName = "", string sEnvironmentOptions = "")
            {
                throw new InvalidOperationException("no runtime");
            }
        }

        /// <summary>
        /// Navigation is what triggers DOM load and the interop script injection, so page-message
        /// tests call this first.
        /// </summary>
        private async Task InitAndNavigate()
        {
            Assert.True(await m_Manager.Init());
            Assert.True(m_Manager.Navigate("http://localhost/page.html"));
        }

        [Fact]
        public async Task Init_CreatesEnvironmentAndSettingsFollow()
        {
            // The instance name becomes the last segment of the user data folder, and the disk
            // cache argument is placed before the caller's arguments.
            CoreWebView2Environment Environment = await new CCoreWebView2EnvironmentFactory().CreateAsync("inst", "--x");
            Assert.EndsWith("/inst", Environment.UserDataFolder);
            Assert.Equal("--disk-cache-size=200 --x", Environment.Options.AdditionalBrowserArguments);

            // Before Init the setting does not stick: the getter still reports false.
            m_Manager.AreDevToolsEnabled = true;
            Assert.False(m_Manager.Initialized);
            Assert.False(m_Manager.AreDevToolsEnabled);

            Assert.True(await m_Manager.Init("inst"));
            Assert.True(m_Manager.Initialized);
            Assert.Equal("", m_Manager.LastError);
            Assert.Equal(WebBrowserReadyState.Loaded, m_Manager.ReadyState);
            Assert.False(m_WebView.CoreWebView2.Settings.IsStatusBarEnabled);
            // After Init the manager settings pass straight through to CoreWebView2.Settings.
            m_Manager.AreDevToolsEnabled = false;
            m_Manager.IsWebMessageEnabled = false;
            Assert.False(m_WebView.CoreWebView2.Settings.AreDevToolsEnabled);
            Assert.False(m_Manager.IsWebMessageEnabled);
        }

        [Fact]
        public async Task Init_FailureLeavesReasonInLastError()
        {
            CWebViewManager Manager = new CWebViewManager(new WebView2(), new CFailingFactory());
            Assert.False(await Manager.Init());
            Assert.Equal("no runtime", Manager.LastError);
            // Navigating without a successful Init returns false and replaces the earlier reason
            // in LastError.
            Assert.False(Manager.Navigate("http://localhost/"));
            Assert.Equal("Not Initialized", Manager.LastError);
        }

        [Fact]
        public async Task Navigate_SourceAndReadyStateFollowEvents()
        {
            Assert.True(await m_Manager.Init());
            WebBrowserReadyState OnDomLoad = WebBrowserReadyState.Uninitialized;
            // Records ReadyState at DOMContentLoaded: it is Loading then and becomes Complete only
            // once the navigation finishes.
            m_Manager.DOMContentLoaded += (s, e) => { OnDomLoad = m_Manager.ReadyState; return Task.CompletedTask; };

            Assert.True(m_Manager.Navigate("http://localhost/page.html"));
            Assert.Equal(WebBrowserReadyState.Loading, OnDomLoad);
            Assert.Equal(WebBrowserReadyState.Complete, m_Manager.ReadyState);
            Assert.Equal(new Uri("http://localhost/page.html"), m_Manager.Source);
        }

        [Fact]
        public async Task DomLoad_EveryLoadInjectsBothInteropScripts_SameUrlReloads()
        {
            await InitAndNavigate();
            // This list holds both the injected interop scripts and any invoked scripts, in
            // execution order.
            List<string> Scripts = m_WebView.CoreWebView2.Page.Scripts;
            Assert.Equal(2, Scripts.Count);
            Assert.Contains("'mousemove'", Scripts[0]);
            Assert.Contains("HandleMessageReceived", Scripts[1]);

            // Loading the same URL again injects both scripts again (2 to 4), so injection is not
            // skipped for a repeated URL.
            m_Manager.Navigate("http://localhost/page.html");
            Assert.Equal(4, Scripts.Count);
        }

        [Fact]
        public async Task PageMessages_RoutedByType()
        {
            await InitAndNavigate();
            m_Handler.JsonMessageHandlers.Add("mouseclick", (s, m) => m_Received.Add("click " + m));
            m_Handler.JsonMessageHandlers.Add("keydown", (s, m) => m_Received.Add("key " + m));

            // Handlers run as each message is posted, in posting order, and receive the raw JSON
            // text.
            m_WebView.CoreWebView2.Page.PostMessage("{\"Type\":\"keydown\",\"Key\":\"a\"}");
            m_WebView.CoreWebView2.Page.PostMessage("{\"Type\":\"mouseclick\",\"MouseX\":1}");

            Assert.Equal(new[] { "key {\"Type\":\"keydown\",\"Key\":\"a\"}", "click {\"Type\":\"mouseclick\",\"MouseX\":1}" }, m_Received);
            Assert.Empty(m_Errors);
        }

        [Theory]
        [InlineData("{\"Type\":")]
        [InlineData("{\"Type\":null}")]
        public async Task PageMessages_MalformedGoesToErrorHandler(string sJson)
        {
            await InitAndNavigate();
            m_WebView.CoreWebView2.Page.PostMessage(sJson);
            Assert.StartsWith("Error parsing message received: ", Assert.Single(m_Errors));
        }

        [Fact]
        public async Task PostMessage_SendsJsonToPage()
        {
            await InitAndNavigate();
            Assert.True(m_Poster.PostMessage(new CMessage { Json = "{\"Type\":\"t\",\"N\":1}" }));
            Assert.Equal("", m_Poster.LastError);
            Assert.Equal(new[] { "{\"Type\":\"t\",\"N\":1}" }, m_WebView.CoreWebView2.Page.Messages);
        }

        [Theory]
        [InlineData("{\"Type\":\"t\"}", false, "Web Message not enabled")]
        [InlineData(null, true, "no json")]
        [InlineData("{not json", true, "not valid JSON")]
        public async Task PostMessage_FailureLeavesReasonInLastError(string sJson, bool bEnabled, string sError)
        {
            await InitAndNavigate();
            m_Manager.IsWebMessageEnabled = bEnabled;
            Assert.False(m_Poster.PostMessage(new CMessage { Json = sJson }));
            Assert.Contains(sError, m_Poster.LastError);
            Assert.Empty(m_WebView.CoreWebView2.Page.Messages);
        }

        [Fact]
        public async Task Scripts_InjectedAndInvokedInOrderWithPageResults()
        {
            await InitAndNavigate();
            CoreWebView2Page Page = m_WebView.CoreWebView2.Page;
            // Keys are the exact script text: the arguments are JSON-encoded, comma-joined with no
            // spaces, and followed by ";".
            Page.ScriptResults["GetPageHash(1,\"a\\\"b\");"] = "\"key=5\"";
            Page.ScriptResults["1+1"] = "2";

            Assert.Equal("key=5", await m_Manager.InvokeScript("GetPageHash", 1, "a\"b"));
            // A JSON string result comes back unquoted ("key=5"), a number comes back as long, and
            // a script with no result gives null.
            Assert.Equal(2L, await m_Manager.InjectScript("1+1"));
            Assert.Null(await m_Manager.InvokeScript("OnLoaded"));
            // Skips the first two entries, which are the interop scripts injected by the
            // navigation.
            Assert.Equal(new[] { "GetPageHash(1,\"a\\\"b\");", "1+1", "OnLoaded();" }, Page.Scripts.GetRange(2, 3));
        }

        [Theory]
        [InlineData("", "A,B")]
        [InlineData("A", "B")]
        [InlineData("A,B", "")]
        [InlineData("*", "")]
        public void Handlers_ChainedAndRemoved(string sRemove, string sExpected)
        {
            CJsonMessageHandlers Handlers = new CJsonMessageHandlers();
            List<string> Called = new List<string>();
            CJsonMessageHandlers.JsonMessageHandler A = (s, m) => Called.Add("A");
            CJsonMessageHandlers.JsonMessageHandler B = (s, m) => Called.Add("B");
            Handlers.Add("x", A);
            Handlers.Add("x", B);
            Handlers.Add("y", (s, m) => Called.Add("Y"));

            foreach (string sName in sRemove.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                Handlers.Remove("x", sName == "A" ? A : sName == "B" ? B : null);

            Handlers.Invoke("{\"Type\":\"x\"}");
            Assert.Equal(sExpected, string.Join(",", Called));
        }

        [Theory]
        [InlineData("{\"Type\":\"unknown\"}")]
        [InlineData("{}")]
        [InlineData("")]
        [InlineData(null)]
        public void Handlers_UnknownTypeOrEmptyMessageCallsNothing(string sMessage)
        {
            CJsonMessageHandlers Handlers = new CJsonMessageHandlers();
            bool bCalled = false;
            Handlers.Add("x", (s, m) => bCalled = true);
            Handlers.Invoke(sMessage);
            Assert.False(bCalled);
        }
    }
}
