// Short example of 006 against the WebView2 stand-in (stubs/WebView2): no page is rendered and
// no script is run, so the stand-in's page side plays the page's messages.
using System;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using WebViewManager;

namespace WebViewManagerExample
{
    internal class CConsoleErrorHandler : IWebMessageErrorHandler
    {
        public void HandleError(string sMsg)
        {
            Console.WriteLine("error handler: " + sMsg);
        }
    }

    internal class CGreetingMessage : IDOMPostableMessage
    {
        public string Text = "";

        public string Type
        {
            get { return "greeting"; }
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Form MainForm = new Form();
            WebView2 WebView = new WebView2();
            WebView.Dock = DockStyle.Fill;
            MainForm.Controls.Add(WebView);

            // Joined as the designer program joins them: manager, message handler, poster.
            CWebViewManager WebViewManager = new CWebViewManager(WebView);
            CWebMessageHandler WebMessageHandler = new CWebMessageHandler(WebViewManager, new CJsonMessageHandlers(), new CConsoleErrorHandler());
            CWebMessagePoster WebMessagePoster = new CWebMessagePoster(WebViewManager);

            MainForm.Shown += async (sender, e) =>
            {
                bool bInit = await WebViewManager.Init("WebViewManagerExample");
                Console.WriteLine("Init: " + bInit + ", Initialized: " + WebViewManager.Initialized + ", ReadyState: " + WebViewManager.ReadyState);

                WebMessageHandler.JsonMessageHandlers.Add("mouseclick", (s, sMessage) => Console.WriteLine("mouseclick handler: " + sMessage));
                WebMessageHandler.JsonMessageHandlers.Add("keydown", (s, sMessage) => Console.WriteLine("keydown handler: " + sMessage));

                WebViewManager.Navigate("http://localhost/page.html");
                Console.WriteLine("Navigated: " + WebViewManager.Source + ", ReadyState: " + WebViewManager.ReadyState + ", scripts injected on DOM load: " + WebView.CoreWebView2.Page.Scripts.Count);

                WebView.CoreWebView2.Page.PostMessage("{\"Type\":\"mouseclick\",\"MouseX\":10,\"MouseY\":20,\"Button\":0}");
                WebView.CoreWebView2.Page.PostMessage("{\"Type\":\"keydown\",\"Key\":\"a\",\"CtrlKey\":false}");
                WebView.CoreWebView2.Page.PostMessage("{\"Type\":");

                CGreetingMessage Greeting = new CGreetingMessage();
                Greeting.Text = "hello page";
                bool bPosted = WebMessagePoster.PostMessage(Greeting);
                Console.WriteLine("posted to page: " + bPosted + ", page received: " + string.Join(" ", WebView.CoreWebView2.Page.Messages));

                MainForm.Close();
            };

            Application.Run(MainForm);
        }
    }
}
