using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using ixrinia.ApplicationContext;
using ixrinia.Fields;
using obderio.Web;
using obderio.Web.Configuration;
using Xunit;

namespace obderio.Tests
{
    /// <summary>
    /// Loaded by the hosted web app (a copy of its web root that names this module): once the app
    /// has started, its session provider counts sessions without asking the licence, and the
    /// repository holds a form with containers (panel, tab page, smart-nav group), so the tests begin behind the licence check.
    /// </summary>
    public class BehindTheLicenceModule : IHttpModule
    {
        private static bool s_Done;

        public void Init(HttpApplication context)
        {
            // ASP.NET calls Init once for each HttpApplication instance it creates. The static
            // flag makes the swap and the form registration happen only once.
            if (s_Done)
                return;
            s_Done = true;
            var provider = DependencyResolver.Current.GetService(typeof(ISessionProvider));
            // SessionMonitor has no setter here, so the monitor is written into its auto-property
            // backing field. If the property is renamed, GetField returns null and SetValue
            // throws.
            provider.GetType().GetField("<SessionMonitor>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(provider, new SessionTestBase.AllowingSessionMonitor());

            var settings = ((IConfigurationProvider)DependencyResolver.Current.GetService(typeof(IConfigurationProvider))).Settings;
            ((ISharedSessionResourceManager)DependencyResolver.Current.GetService(typeof(ISharedSessionResourceManager))).GetResources(settings, "").Repository.Forms["MAIN"] = MainForm;
        }

        /// <summary>A form with a field and containers, new for each session.</summary>
        private static Screen MainForm()
        {
            var form = new Screen("MAIN", 640, 480) { Title = "Main form" };
            form.Controls.Add("txtName", ControlType.Textbox, "old name", 10, 10, 100, 20);
            var panel = (PanelField)form.Controls.Add("pnlAddress", ControlType.Panel, "", 10, 40, 300, 100);
            MoveInto(form, panel.Children, form.Controls.Add("lblCity", ControlType.Label, "City in panel", 5, 5, 100, 20));
            var tabs = (TabControlField)form.Controls.Add("tabOrders", ControlType.TabControl, "", 10, 150, 300, 100);
            MoveInto(form, tabs.AddPage("Open").Children, form.Controls.Add("lblOpen", ControlType.Label, "Open orders in tab", 5, 5, 100, 20));
            var nav = (SmartNavField)form.Controls.Add("navMenu", ControlType.SmartNav, "", 320, 10, 200, 200);
            MoveInto(form, nav.AddGroup("Menu").Children, form.Controls.Add("lblMenu", ControlType.Label, "Menu entry in group", 5, 5, 100, 20));
            return form;
        }

        private static void MoveInto(Screen form, IList<IField> children, IField field)
        {
            // Controls.Add puts each field at the form's top level. It is taken off there so it
            // belongs only to the container's children.
            form.Children.Remove(field);
            children.Add(field);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The hosted web app behind the licence check: a copy of the web root whose configuration
    /// adds <see cref="BehindTheLicenceModule"/>.
    /// </summary>
    public sealed class BehindTheLicenceApp : IDisposable
    {
        /// <summary>
        /// A fresh temp folder for each fixture, so the copied web root and its App_Data never
        /// collide with another run.
        /// </summary>
        private readonly string m_WebRoot = Path.Combine(Path.GetTempPath(), "obderio." + Guid.NewGuid().ToString("N"));
        private readonly EmbeddedServer m_Server;

        public BehindTheLicenceApp()
        {
            var source = WebAppFixture.BuiltWebRoot();
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Cutting the source root off the path keeps each file's place in the tree under
                // the new root.
                var target = m_WebRoot + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // The web.config entry names the type by "obderio.Tests", so this assembly must sit in
            // the copy's bin folder under that file name.
            File.Copy(typeof(BehindTheLicenceApp).Assembly.Location, Path.Combine(m_WebRoot, "bin", "obderio.Tests.dll"));
            var config = Path.Combine(m_WebRoot, "web.config");
            // The module entry is inserted just before the closing tag. If web.config has no
            // </httpModules>, Replace changes nothing and the module never loads.
            File.WriteAllText(config, File.ReadAllText(config).Replace("</httpModules>", "  <add name=\"BehindTheLicence\" type=\"obderio.Tests.BehindTheLicenceModule, obderio.Tests\" />\n    </httpModules>"));

            var settings = new HttpSettings();
            settings.General.StoredRepositoryShared = Path.Combine(m_WebRoot, "App_Data", "Shared.sid");
            m_Server = new EmbeddedServer(settings, settings, m_WebRoot, 50000, 60000, randomPort: true);
            m_Server.Start();
        }

        /// <summary>A browser of its own (its own session cookie).</summary>
        public HttpClient NewClient()
        {
            // Each HttpClient keeps its own cookies, so each test runs in a session of its own.
            // The long timeout covers the app's first requests.
            return new HttpClient { BaseAddress = m_Server.LocalUri, Timeout = TimeSpan.FromSeconds(90) };
        }

        public void Dispose()
        {
            m_Server.Stop();
            // The server is stopped first, so its files are released before the folder is deleted.
            Directory.Delete(m_WebRoot, true);
        }
    }

    /// <summary>
    /// xUnit runs the classes of one collection one after another, never side by side.
    /// </summary>
    [Collection("Hosted web app")]
    public class RenderedSessionTests : IClassFixture<BehindTheLicenceApp>
    {
        private readonly BehindTheLicenceApp m_App;

        public RenderedSessionTests(BehindTheLicenceApp app)
        {
            m_App = app;
        }

        [Fact]
        public void TheSessionPageRendersTheFormsFieldsAndTheContainersChildren()
        {
            using (var client = m_App.NewClient())
            {
                var response = client.GetAsync("?form=MAIN").Result;
                var page = response.Content.ReadAsStringAsync().Result;

                Assert.True(response.IsSuccessStatusCode, page);
                Assert.Contains("<title>Main form</title>", page);
                Assert.Contains("value=\"old name\"", page);
                Assert.Matches("(?s)pnlAddress.*City in panel", page);
                Assert.Matches("(?s)tabOrders.*Open orders in tab", page);
                Assert.Matches("(?s)navMenu.*Menu entry in group", page);
            }
        }

        [Fact]
        public void APostedValueAndKeyComeBackInTheSessionsPage()
        {
            using (var client = m_App.NewClient())
            {
                // The post below depends on the page using exactly this input name for the text
                // box.
                Assert.Contains("name=\"MasterScreen._nlctl1.Text\"", client.GetStringAsync("?form=MAIN").Result);
                var response = client.PostAsync("", new FormUrlEncodedContent(new Dictionary<string, string> { { "MasterScreen._nlctl1.Text", "new name" }, { "Action", "{F3}" } })).Result;
                var page = response.Content.ReadAsStringAsync().Result;

                Assert.True(response.IsSuccessStatusCode, page);
                Assert.Contains("value=\"new name\"", page);
            }
        }

        [Fact]
        public void TheWebApiReadsBackAValueItSetInTheBrowsersSession()
        {
            using (var client = m_App.NewClient())
            {
                var put = client.PutAsync("api/v1/colour", new StringContent("\"blue\"", System.Text.Encoding.UTF8, "application/json")).Result;
                Assert.True(put.IsSuccessStatusCode, put.Content.ReadAsStringAsync().Result);

                // The same client sends the session cookie from the PUT, so the GET reads the same
                // session's value.
                Assert.Equal("\"blue\"", client.GetStringAsync("api/v1/colour").Result);
            }
        }
    }
}
