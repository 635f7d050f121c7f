using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Meldator.Api;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// Runs CPrestoApi against a one-request HTTP server on loopback and checks the method and path
    /// it sends and how it reads answers and errors.
    /// </summary>
    public class PrestoApiTests
    {
        // Answers exactly one request on a loopback port and records what came in.
        private sealed class COneShotServer : IDisposable
        {
            private readonly HttpListener m_Listener = new HttpListener();
            private readonly Task m_Serving;
            /// <summary>
            /// These are written on the serving task and read only after Dispose has waited for it.
            /// </summary>
            public string sMethod, sPathAndQuery;

            public COneShotServer(int nStatus, string sBody)
            {
                // Binding port 0 lets the system pick a free port. The probe is stopped so the
                // listener can take that port.
                TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
                Probe.Start();
                Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
                Probe.Stop();
                // HttpListener prefixes have to end with "/".
                m_Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
                m_Listener.Start();
                // GetContext blocks until the request arrives, so it runs on a task and the
                // constructor can return.
                m_Serving = Task.Run(() =>
                {
                    HttpListenerContext Context = m_Listener.GetContext();
                    sMethod = Context.Request.HttpMethod;
                    sPathAndQuery = Context.Request.Url.PathAndQuery;
                    byte[] pBody = Encoding.UTF8.GetBytes(sBody);
                    Context.Response.StatusCode = nStatus;
                    Context.Response.ContentType = "application/json";
                    Context.Response.OutputStream.Write(pBody, 0, pBody.Length);
                    Context.Response.Close();
                });
            }

            public int Port { get; }

            public CPrestoApi Client()
            {
                // CPrestoApi.Instance is shared, so the timeout, URL and credentials are set again
                // for each server.
                CPrestoApi Api = CPrestoApi.Instance;
                Api.SetTimeoutInSeconds(10);
                Api.SetPrestoUrl("http://127.0.0.1:" + Port + "/presto/");
                Api.SetCredentials("QUSER", "pw", "test");
                return Api;
            }

            public void Dispose()
            {
                // The wait makes sure the request fields are written. Its bound keeps a request
                // that never comes from hanging the test.
                m_Serving.Wait(TimeSpan.FromSeconds(10));
                m_Listener.Close();
            }
        }

        [Fact]
        public void ListMacrosReadsNamesAndChangeDates()
        {
            List<MacroLink> Macros;
            using (COneShotServer Server = new COneShotServer(200, "{\"data\":[{\"NAME\":\"logon.xml\",\"CHGDATE\":\"20240102030405\"}]}"))
            {
                Macros = Server.Client().ListMacros();
                // Disposed here to wait for the request before its fields are checked. The using
                // block disposes again.
                Server.Dispose();
                Assert.Equal("GET", Server.sMethod);
                // The call goes to /api/macros at the host root, not under the /presto/ of the
                // URL.
                Assert.Equal("/api/macros", Server.sPathAndQuery);
            }
            MacroLink Macro = Assert.Single(Macros);
            Assert.Equal("logon.xml", Macro.Name);
            // CHGDATE's 14 digits are read as year, month, day, hour, minute and second.
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), Macro.Changed);
        }

        [Fact]
        public void ListIfsDirectorySendsTheFolderAndKeepsTheServerError()
        {
            using (COneShotServer Server = new COneShotServer(404, "{\"message\":\"Folder not found\",\"code\":100002}"))
            {
                CPrestoApi Api = Server.Client();
                List<string> Files = Api.ListIfsDirectory("/presto/skins");
                Server.Dispose();

                // The folder is sent URL-encoded, with slashes as %2f. Case is ignored because the
                // hex digits may come in upper case.
                Assert.Equal("/api/ifsfiles?dir=%2fpresto%2fskins", Server.sPathAndQuery, ignoreCase: true);
                Assert.Empty(Files);
                // A 404 gives an empty list, and LastError keeps the message from the JSON body.
                Assert.Equal("Folder not found", Api.LastError);
            }
        }

        [Fact]
        public void GetPanelDetailsFillsThePageOptions()
        {
            CPageID Page = new CPageID("000000012", "00003", "D");
            using (COneShotServer Server = new COneShotServer(200, "{\"data\":{\"PageDescription\":\"Orders\",\"nHtmlId\":7,\"bEnabled\":true}}"))
            {
                PanelOptions Options = Server.Client().GetPanelDetails(Page);
                Server.Dispose();

                Assert.StartsWith("/api/screens?", Server.sPathAndQuery);
                Assert.Contains("target=details", Server.sPathAndQuery);
                Assert.Contains("key=000000012", Server.sPathAndQuery);
                // The options hold the very CPageID passed in, not a copy.
                Assert.Same(Page, Options.PageId);
                Assert.Equal("Orders", Options.PageDescription);
                Assert.Equal(7, Options.nHtmlId);
                Assert.True(Options.bEnabled);
            }
        }
    }
}
