// Stand-in for the REST API server that 005_Meldator's CPrestoApi / CRestRequest call under <base>/api.
// A small loopback HTTP program: it serves only the routes and verbs the client sends, keeps what the
// client posts (records in memory, files in a folder) and answers from that. Sign-in takes any profile;
// the licence check always refuses. Other paths answer a skin's theme list (task=getskinthemes), a
// stored IFS file under the content URL, the library it serves (task=getPrLib), the changed state of
// the posted screens (task=isddschanged), or else a plain home page.
// Start: mono ApiServer.exe <port> [folder] [library]
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ApiServer
{
    /// <summary>
    /// One answer: JSON {data|code|message} or, for the routes whose content the client reads as a
    /// file, the raw text.
    /// </summary>
    class CReply
    {
        public int nHttpStatus = 200;
        public JToken Data;
        public string sRaw;
        public int nCode;
        public string sMessage;

        public static CReply Ok(object Data = null)
        {
            return new CReply { Data = Data == null ? null : JToken.FromObject(Data) };
        }

        public static CReply File(string sContent)
        {
            return new CReply { sRaw = sContent };
        }

        public static CReply Error(int nHttpStatus, int nCode, string sMessage)
        {
            return new CReply { nHttpStatus = nHttpStatus, nCode = nCode, sMessage = sMessage };
        }

        // Codes of the client's CApiResponse.ResponseCode
        public const int MISSING_PARAMETER = 100000;
        public const int NOT_FOUND = 100002;
        public const int WRITE_FAILED = 100004;
        public const int RENAME_FAILED = 100005;
        public const int ALREADY_EXISTS = 100006;
        public const int DELETE_FAILED = 100007;
        public const int UNSPECIFIED_ERROR = 100010;

        public static CReply NotFound(string sWhat)
        {
            return Error(404, NOT_FOUND, sWhat + " not found");
        }
    }

    class Program
    {
        private static CApiStore m_Store;
        private static string m_sLibrary;

        static int Main(string[] args)
        {
            int nPort;
            if (args.Length < 1 || !int.TryParse(args[0], out nPort))
            {
                Console.Error.WriteLine("usage: ApiServer.exe <port> [folder] [library]");
                return 1;
            }
            // A fresh folder each start unless one is given.
            string sFolder = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "ApiServer." + Guid.NewGuid().ToString("N"));
            m_Store = new CApiStore(sFolder);
            m_sLibrary = args.Length > 2 ? args[2] : "PRESTOLIB";

            HttpListener Listener = new HttpListener();
            Listener.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
            Listener.Start();
            Console.WriteLine("API stand-in listening on http://127.0.0.1:" + nPort + "/ (files in " + m_Store.Root + ")");

            // One request at a time, so the store needs no locking.
            while (Listener.IsListening)
            {
                HttpListenerContext Context = Listener.GetContext();
                try
                {
                    Handle(Context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    try
                    {
                        Write(Context, CReply.Error(500, CReply.UNSPECIFIED_ERROR, ex.Message));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return 0;
        }

        private static void Handle(HttpListenerContext Context)
        {
            HttpListenerRequest Request = Context.Request;
            string sPath = Request.Url.AbsolutePath;
            int nApi = sPath.IndexOf("/api/");

            if (nApi < 0)
            {
                // The page's request for a skin's themes, the page server's library and changed
                // screens, a stored IFS file under the content URL, else the home page the browser
                // view navigates to
                NameValueCollection Q = ReadParameters(Request);
                CReply Page;
                switch (Q["task"])
                {
                    case "getskinthemes": Page = m_Store.ListThemes(Q["skin"]); break;
                    case "getPrLib": Page = CReply.File(m_sLibrary); break;
                    case "isddschanged": Page = ScreensChanged(Q); break;
                    default: Page = m_Store.GetFile(sPath.Substring(sPath.IndexOf('/', 1) + 1)); break;
                }
                if (Page.nHttpStatus == 200)
                {
                    Write(Context, Page);
                    return;
                }
                WriteText(Context, 200, "text/html", "<html><head><title>API stand-in</title></head><body><p>API stand-in home page.</p></body></html>");
                return;
            }

            // Any profile and password signs in; a request without credentials gets the challenge.
            if (string.IsNullOrEmpty(Request.Headers["Authorization"]))
            {
                Context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"api\"");
                WriteText(Context, 401, "application/json", "{\"message\":\"FAILEDLOGIN\"}");
                return;
            }

            string sRoute = sPath.Substring(nApi + 4).TrimEnd('/');
            NameValueCollection P = ReadParameters(Request);
            CReply Reply = Route(Request.HttpMethod, sRoute, P);
            Console.WriteLine(Request.HttpMethod + " " + sRoute + " -> " + Reply.nHttpStatus);
            Write(Context, Reply);
        }

        /// <summary>
        /// One entry {key, seq, changed} for each posted screens[i]: the stand-in holds no display
        /// files, so none has changed.
        /// </summary>
        private static CReply ScreensChanged(NameValueCollection Q)
        {
            JArray Screens = new JArray();
            for (int i = 0; Q["screens[" + i + "][key]"] != null; i++)
            {
                Screens.Add(new JObject { ["key"] = Q["screens[" + i + "][key]"], ["seq"] = Q["screens[" + i + "][seq]"], ["changed"] = "0" });
            }
            return CReply.File(Screens.ToString(Formatting.None));
        }

        private static CReply Route(string sMethod, string sRoute, NameValueCollection P)
        {
            CApiStore S = m_Store;
            switch (sMethod + " " + sRoute)
            {
                case "GET /version": return S.GetVersion();
                case "GET /licenses": return S.GetLicense(P);
                case "GET /featurepromptlevels": return S.GetPromptLevel();
                case "PUT /featurepromptlevels": return S.SetPromptLevel(P);

                case "GET /configs": return S.GetFile(P["file"]);
                case "POST /configs": return S.PutFile(P["file"], P["content"], "1208");
                case "GET /ifsfiles": return P["file"] != null ? S.GetFile(P["file"]) : S.ListDirectory(P["dir"]);
                case "POST /ifsfiles": return S.PutFile(P["file"], P["content"], P["ccsid"]);
                case "PUT /ifsfiles": return S.CopyOrRename(P);
                case "DELETE /ifsfiles": return S.DeleteFile(P["file"]);
                case "GET /skins": return S.ListSkins();

                case "GET /macros": return P["file"] != null ? S.GetFile(CApiStore.MacroPath(P["file"])) : S.ListMacros();
                case "POST /macros": return S.PutFile(CApiStore.MacroPath(P["file"]), P["content"], "1208");
                case "DELETE /macros": return S.DeleteFile(CApiStore.MacroPath(P["file"]));

                case "GET /screens": return P["target"] == "details" ? S.GetPageDetails(P) : S.ListScreens();
                case "PATCH /screens": return S.SetScreenDescription(P);
                case "DELETE /screenhashes": return S.DeleteHashes(P);
                case "PATCH /screenhashes": return S.RebuildHashes();

                case "GET /customizations": return S.GetCustomizations(P);
                case "PUT /customizations": return S.Attach("H", P["id"], P["key"], P["seq"], P["type"]);
                case "PATCH /customizations": return P["enabled"] != null ? S.Enable(P) : S.Detach(P);
                case "DELETE /customizations": return S.DeleteScreen(P["key"], P["seq"]);

                case "POST /custompages": return S.AddCustom("H", P["key"], P["sequence"], P["type"], P["customizationName"], P["content"], P);
                case "GET /custompages": return S.GetCustomContent("H", P["id"]);
                case "PATCH /custompages": return S.RenameCustom("H", P["id"], P["description"]);
                case "PUT /custompages": return S.SaveCustomContent("H", P["id"], P["content"]);
                case "DELETE /custompages": return S.DeleteCustom("H", P["id"]);

                case "POST /customjs": return S.AddCustom("J", P["id"], P["sequence"], P["type"], P["name"], P["content"], P);
                case "GET /customjs": return S.GetCustomContent("J", P["id"]);
                case "PATCH /customjs": return P["key"] != null ? S.Attach("J", P["id"], P["key"], P["seq"], P["type"]) : S.RenameCustom("J", P["id"], P["description"]);
                case "PUT /customjs": return S.SaveCustomContent("J", P["id"], P["content"]);
                case "DELETE /customjs": return S.DeleteCustom("J", P["id"]);

                case "POST /transformations": return S.SaveTransformation(P);
                case "GET /transformations": return S.GetCustomContent("T", P["TransformationId"]);
                case "PATCH /transformations": return P["mode"] == "attach" ? S.Attach("T", P["TransformationId"], P["Key"], P["Seq"], P["Type"]) : S.RenameCustom("T", P["TransformationId"], P["Description"]);
                case "DELETE /transformations": return S.DeleteCustom("T", P["TransformationId"]);

                case "POST /cpaudits": return S.AddAudit(P);

                case "GET /paneloptions": return S.GetPanelOptions(P);
                case "POST /paneloptions": return S.SavePanelOptions(P);
                case "PUT /paneloptions": return S.SaveScreenFields(P);
                case "PATCH /paneloptions": return S.ResetPanelOptions(P);
                case "DELETE /paneloptions": return S.DeletePanelOption(P);

                case "GET /identity": return S.ListIdentities(P);
                case "POST /identity": return S.CreateIdentity(P);
                case "DELETE /identity": return S.DeleteScreen(P["key"], P["sequence"]);
                case "GET /identifiers": return S.ListIdentifiers(P);
                case "PUT /identifiers": return S.SaveIdentifier(P);
                case "DELETE /identifiers": return S.DeleteIdentifier(P);

                case "GET /autologins": return S.GetAutoLogins(P);
                case "POST /autologins": return S.SaveAutoLogin(P);
                case "DELETE /autologins": return S.DeleteAutoLogin(P);
                case "GET /exitpoints": return S.ListExitPoints(P);
                case "POST /exitpoints": return S.AddExitPoint(P);
                case "DELETE /exitpoints": return S.DeleteExitPoint(P);

                case "GET /sqlqueries": return S.ListQueries();
                case "POST /sqlqueries": return S.SaveQuery(P, false);
                case "PATCH /sqlqueries": return S.SaveQuery(P, true);
                case "DELETE /sqlqueries": return S.DeleteQuery(P);

                case "POST /changemanagement": return S.ChangeManagement(P["query"]);
            }
            return CReply.Error(404, CReply.NOT_FOUND, "No route " + sMethod + " " + sRoute);
        }

        /// <summary>
        /// Query string plus the multipart body the client sends for every verb but GET and DELETE, or the
        /// form the page posts.
        /// </summary>
        private static NameValueCollection ReadParameters(HttpListenerRequest Request)
        {
            NameValueCollection P = new NameValueCollection();
            int nQuery = Request.RawUrl.IndexOf('?');
            if (nQuery >= 0)
            {
                AddPairs(P, Request.RawUrl.Substring(nQuery + 1));
            }

            if (Request.HasEntityBody)
            {
                string sBody;
                using (StreamReader Reader = new StreamReader(Request.InputStream, Encoding.UTF8))
                {
                    sBody = Reader.ReadToEnd();
                }
                Match Boundary = Regex.Match(Request.ContentType ?? "", "boundary=\"?([^\";]+)");
                if (Boundary.Success)
                {
                    // Parts are framed "\r\n--boundary\r\n<headers>\r\n\r\n<value>", closed by "\r\n--boundary--".
                    string[] Parts = ("\r\n" + sBody).Split(new[] { "\r\n--" + Boundary.Groups[1].Value }, StringSplitOptions.None);
                    for (int i = 1; i < Parts.Length; i++)
                    {
                        string sPart = Parts[i];
                        if (sPart.StartsWith("--"))
                        {
                            break;
                        }
                        int nHeaderEnd = sPart.IndexOf("\r\n\r\n");
                        Match Name = Regex.Match(nHeaderEnd < 0 ? "" : sPart.Substring(0, nHeaderEnd), "name=\"([^\"]*)\"");
                        // A value the client sends both as a field and as a file part is taken once.
                        if (Name.Success && P[Name.Groups[1].Value] == null)
                        {
                            P.Add(Name.Groups[1].Value, sPart.Substring(nHeaderEnd + 4));
                        }
                    }
                }
                else if ((Request.ContentType ?? "").StartsWith("application/x-www-form-urlencoded"))
                {
                    // The page's requests post their values as a form.
                    AddPairs(P, sBody);
                }
            }
            return P;
        }

        private static void AddPairs(NameValueCollection P, string sPairs)
        {
            foreach (string sPair in sPairs.Split('&'))
            {
                if (sPair.Length == 0)
                {
                    continue;
                }
                int nEq = sPair.IndexOf('=');
                string sName = nEq < 0 ? sPair : sPair.Substring(0, nEq);
                string sValue = nEq < 0 ? "" : sPair.Substring(nEq + 1);
                P.Add(Uri.UnescapeDataString(sName.Replace('+', ' ')), Uri.UnescapeDataString(sValue.Replace('+', ' ')));
            }
        }

        private static void Write(HttpListenerContext Context, CReply Reply)
        {
            if (Reply.sRaw != null)
            {
                WriteText(Context, Reply.nHttpStatus, "text/plain", Reply.sRaw);
                return;
            }
            // A missing member reads as null in the client; an explicit null would not.
            JObject Body = new JObject();
            if (Reply.Data != null)
            {
                Body["data"] = Reply.Data;
            }
            if (Reply.nHttpStatus != 200)
            {
                Body["code"] = Reply.nCode;
                Body["message"] = Reply.sMessage;
            }
            WriteText(Context, Reply.nHttpStatus, "application/json", Body.ToString(Formatting.None));
        }

        private static void WriteText(HttpListenerContext Context, int nStatus, string sContentType, string sText)
        {
            byte[] Bytes = Encoding.UTF8.GetBytes(sText);
            Context.Response.StatusCode = nStatus;
            Context.Response.ContentType = sContentType + "; charset=utf-8";
            Context.Response.ContentLength64 = Bytes.Length;
            Context.Response.OutputStream.Write(Bytes, 0, Bytes.Length);
            Context.Response.OutputStream.Close();
        }
    }
}
