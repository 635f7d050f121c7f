using System;
using System.IO;
using System.Net;
using System.Net.Http;
using obderio.Web.Configuration;
using Xunit;

namespace obderio.Tests
{
    /// <summary>
    /// The web app as the program starts it: EmbeddedServer over 002's build output, on loopback.
    /// </summary>
    public sealed class WebAppFixture : IDisposable
    {
        public WebAppFixture()
        {
            WebRoot = BuiltWebRoot();
            Settings = new HttpSettings { SignonUsername = "user1" };
            // The shared repository file lives under the app's own App_Data.
            Settings.General.StoredRepositoryShared = Path.Combine(WebRoot, "App_Data", "Shared.sid");
            Settings.Display.ScalingPercentage = 150;
            // A file written while the app runs makes ASP.NET restart it, so the template comes first.
            TemplateName = "t" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Path.Combine(WebRoot, "Content"));
            // The expression joins "10" and "px", so the expanded CSS reads "10px".
            File.WriteAllText(Path.Combine(WebRoot, "Content", TemplateName + ".css.template"), ".x { width: <% \"10\" & \"px\" %>; }\n");
            // randomPort keeps parallel or repeated runs from fighting over a fixed port; the base
            // address comes from LocalUri.
            Server = new EmbeddedServer(Settings, Settings, WebRoot, 50000, 60000, randomPort: true);
            Server.Start();
            Client = new HttpClient { BaseAddress = Server.LocalUri, Timeout = TimeSpan.FromSeconds(90) };
        }

        /// <summary>002's build output: tests/obderio.Tests/bin/&lt;configuration&gt;/&lt;framework&gt; beside 002_obderio/bin/&lt;configuration&gt;/&lt;framework&gt;.</summary>
        internal static string BuiltWebRoot()
        {
            var testDirectory = new DirectoryInfo(Path.GetDirectoryName(typeof(WebAppFixture).Assembly.Location));
            // Five ".." steps climb from bin/<configuration>/<framework> to the repository root.
            // The configuration and framework folder names are then reused from the test output
            // path.
            return Path.GetFullPath(Path.Combine(testDirectory.FullName, "..", "..", "..", "..", "..", "002_obderio", "bin", testDirectory.Parent.Name, testDirectory.Name));
        }

        public string WebRoot { get; }
        public string TemplateName { get; }
        public HttpSettings Settings { get; }
        public EmbeddedServer Server { get; }
        public HttpClient Client { get; }

        public void Dispose()
        {
            // The template is deleted only after the server stops, so the running app does not see
            // a file change.
            Client.Dispose();
            Server.Stop();
            File.Delete(Path.Combine(WebRoot, "Content", TemplateName + ".css.template"));
        }
    }

    /// <summary>
    /// The hosted apps take their settings through one pipe per process, so they run one at a time.
    /// </summary>
    [CollectionDefinition("Hosted web app")]
    public class HostedWebAppCollection
    {
    }

    /// <summary>
    /// Classes in this collection run one after another, never in parallel.
    /// </summary>
    [Collection("Hosted web app")]
    public class HostedTests : IClassFixture<WebAppFixture>
    {
        private readonly WebAppFixture m_App;

        public HostedTests(WebAppFixture app)
        {
            m_App = app;
        }

        private string Get(string path, HttpStatusCode expectedStatus = HttpStatusCode.OK)
        {
            // Blocking on .Result keeps the test methods synchronous.
            var response = m_App.Client.GetAsync(path).Result;
            var body = response.Content.ReadAsStringAsync().Result;
            // The failure message carries the status and the body, so a failing test shows the
            // server's answer.
            Assert.True(expectedStatus == response.StatusCode, response.StatusCode + ": " + body);
            return body;
        }

        [Fact]
        public void TheSessionIsRefusedByTheLicenceWithAKillSessionForm()
        {
            // The root page is refused by the licence, and the refusal page offers the
            // kill-session form.
            var page = Get("");

            Assert.Contains("Maximum number of concurrent thinclient sessions reached.", page);
            Assert.Contains("action=\"/Session/KillSession\"", page);
        }

        [Theory]
        [InlineData("Session/CloseSession", "<h1>The session is closed</h1>")]
        [InlineData("Settings/Index", "<h1>Settings</h1>")]
        [InlineData("User/Home", "<h1>Home</h1>")]
        public void PagesWithoutASessionAnswer(string path, string heading)
        {
            Assert.Contains(heading, Get(path));
        }

        [Fact]
        public void DisplayAttributeCssComesFromTheSettings()
        {
            var css = Get("DynamicDisplayAttributes/GetContent");

            Assert.Contains(".look-background", css);
            // The 150% scaling from the fixture shows up as a 1.5 scale.
            Assert.Contains("scale(1.5,1.5)", css);
        }

        [Fact]
        public void CssTemplateIsExpanded()
        {
            Assert.Equal(".x { width: 10px; }", Get("Content/" + m_App.TemplateName + ".css").Trim());
        }

        [Fact]
        public void TheSettingsPipeAnswersWithTheSettings()
        {
            // A new ConfigurationProvider reads through the running server's pipe, so it sees the
            // fixture's values.
            var settings = new ConfigurationProvider().Settings;

            Assert.Equal("user1", settings.SignonUsername);
            Assert.Equal(150, settings.Display.ScalingPercentage);
        }

        [Fact]
        public void TheWebApiGetsNoSessionPastTheLicence()
        {
            // The controller is built over the request's session, which the licence refuses.
            Assert.Contains("GetSessionFromContext", Get("api/v1", HttpStatusCode.InternalServerError));
        }
    }
}
