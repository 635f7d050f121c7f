// Stand-in for the REST API server that 005_Meldator's CPrestoApi / CRestRequest call: the server's
// store. Pages (screens), their customization links, panel options, identities and identifiers, custom
// HTML/JavaScript/transformations, auto logins with exit points and SQL queries are kept in memory;
// customization contents, IFS files, configs, skins, macros and logs are files under one folder.
// Every answer is built from what the client stored before.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace ApiServer
{
    class CScreen
    {
        public int nKey;
        public int nSeq;
        public string sDescription = "";
        public int nSize;
        public string sRawScreen = "";
        public string sFields = "";
        public string sChanged = CApiStore.Stamp();
        public List<CIdentifier> Identifiers = new List<CIdentifier>();
    }

    /// <summary>
    /// What one page type ("D" default, "M" mobile) of a screen has attached.
    /// </summary>
    class CLink
    {
        public int nKey;
        public int nSeq;
        public string sType;
        public int nHtmlId;
        public int nJsId;
        public int nTransId;
        public int nOptionId;
        public bool bEnabled = true;
        public string sConfig = "";
        public string sTable = "";
        public string sWindow = "";
        public string sChanged = CApiStore.Stamp();
    }

    /// <summary>
    /// A custom HTML ("H"), JavaScript ("J") or transformation ("T"); its content is the file at sPath.
    /// </summary>
    class CCustom
    {
        public string sKind;
        public int nId;
        public string sDescription = "";
        public string sRawScreen = "";
        public string sChanged = CApiStore.Stamp();
        public string sPath;
    }

    class CIdentifier
    {
        public string sName;
        public int nRow;
        public int nCol;
        public int nWidth;
        public int nHeight;
        public string sContent = "";
    }

    class CAutoLogin
    {
        public int nId;
        public string sProgram;
        public string sMenu;
        public string sLibrary;
        public string sDescription;
        public string sExitPath;
        public List<CExitPoint> ExitPoints = new List<CExitPoint>();
    }

    class CExitPoint
    {
        public int nId;
        public int nKey;
        public int nSeq;
        public string sDescription;
    }

    class CSqlQuery
    {
        public int nId;
        public string sName;
        public string sQuery;
        public int nCategory;
    }

    class CApiStore
    {
        // The version this server speaks; the client accepts only its own.
        private const string VERSION = "20230905_150000";

        private string m_sRoot;
        private List<CScreen> m_Screens = new List<CScreen>();
        private List<CLink> m_Links = new List<CLink>();
        private List<CCustom> m_Customs = new List<CCustom>();
        private List<CAutoLogin> m_AutoLogins = new List<CAutoLogin>();
        private List<CSqlQuery> m_Queries = new List<CSqlQuery>();
        private Dictionary<string, string> m_Hashes = new Dictionary<string, string>();
        private int m_nPromptLevel;
        private int m_nNextId = 1;

        public string Root => m_sRoot;

        public CApiStore(string sFolder)
        {
            m_sRoot = Path.GetFullPath(sFolder);
            Directory.CreateDirectory(m_sRoot);
            // A new server starts with an empty server configuration.
            if (!File.Exists(Path.Combine(m_sRoot, "config.bws")))
            {
                File.WriteAllText(Path.Combine(m_sRoot, "config.bws"), "<configoptions>\n</configoptions>");
            }
        }

        #region Helpers
        public static string Stamp()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmss");
        }

        private static string Hex(string sText)
        {
            return string.Concat(Encoding.UTF8.GetBytes(sText ?? "").Select(b => b.ToString("X2")));
        }

        private static int N(string sValue)
        {
            int nValue;
            int.TryParse((sValue ?? "").Trim(), out nValue);
            return nValue;
        }

        private static string Type(string sType)
        {
            return string.IsNullOrWhiteSpace(sType) ? "D" : sType.Trim();
        }

        private int NextId()
        {
            return m_nNextId++;
        }

        private CScreen FindScreen(int nKey, int nSeq)
        {
            return m_Screens.FirstOrDefault(s => s.nKey == nKey && s.nSeq == nSeq);
        }

        private CScreen GetScreen(int nKey, int nSeq)
        {
            CScreen Screen = FindScreen(nKey, nSeq);
            if (Screen == null)
            {
                Screen = new CScreen { nKey = nKey, nSeq = nSeq };
                m_Screens.Add(Screen);
            }
            return Screen;
        }

        private CLink FindLink(int nKey, int nSeq, string sType)
        {
            return m_Links.FirstOrDefault(l => l.nKey == nKey && l.nSeq == nSeq && l.sType == Type(sType));
        }

        private CLink GetLink(int nKey, int nSeq, string sType)
        {
            CLink Link = FindLink(nKey, nSeq, sType);
            if (Link == null)
            {
                GetScreen(nKey, nSeq);
                Link = new CLink { nKey = nKey, nSeq = nSeq, sType = Type(sType) };
                m_Links.Add(Link);
            }
            return Link;
        }

        private CCustom FindCustom(string sKind, int nId)
        {
            return m_Customs.FirstOrDefault(c => c.sKind == sKind && c.nId == nId);
        }

        private static int LinkedId(CLink Link, string sKind)
        {
            return sKind == "H" ? Link.nHtmlId : sKind == "J" ? Link.nJsId : Link.nTransId;
        }

        private static void SetLinkedId(CLink Link, string sKind, int nId)
        {
            if (sKind == "H") Link.nHtmlId = nId;
            else if (sKind == "J") Link.nJsId = nId;
            else Link.nTransId = nId;
            Link.sChanged = Stamp();
        }

        private static void SetOptions(CLink Link, string sConfig, string sTable, string sWindow, ref int nNextId)
        {
            Link.sConfig = sConfig ?? "";
            Link.sTable = sTable ?? "";
            Link.sWindow = sWindow ?? "";
            if (Link.nOptionId == 0 && (Link.sConfig + Link.sTable + Link.sWindow).Length > 0)
            {
                Link.nOptionId = nNextId++;
            }
            Link.sChanged = Stamp();
        }

        private void UpdateHash(CScreen Screen)
        {
            using (MD5 Md5 = MD5.Create())
            {
                m_Hashes[Screen.nKey + "/" + Screen.nSeq] = string.Concat(Md5.ComputeHash(Encoding.UTF8.GetBytes(Screen.sRawScreen)).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// Full path of a file under the folder, or null for none / a path leading out of it.
        /// </summary>
        private string FullPath(string sFile)
        {
            if (string.IsNullOrWhiteSpace(sFile))
            {
                return null;
            }
            string sFull = Path.GetFullPath(Path.Combine(m_sRoot, sFile.Replace('\\', '/').TrimStart('/')));
            return sFull == m_sRoot || sFull.StartsWith(m_sRoot + Path.DirectorySeparatorChar) ? sFull : null;
        }

        public static string MacroPath(string sName)
        {
            return string.IsNullOrWhiteSpace(sName) ? null : "macros/" + sName;
        }

        private static string CustomPath(string sKind, int nId)
        {
            return sKind == "H" ? "customhtml/" + nId + ".html" : sKind == "J" ? "customjs/" + nId + ".js" : "transformations/" + nId + ".json";
        }

        private void WriteText(string sFile, string sContent)
        {
            string sFull = FullPath(sFile);
            Directory.CreateDirectory(Path.GetDirectoryName(sFull));
            File.WriteAllText(sFull, sContent ?? "", new UTF8Encoding(false));
        }
        #endregion

        #region Version, licence, prompt level
        public CReply GetVersion()
        {
            return CReply.File(VERSION);
        }

        /// <summary>
        /// The key is never valid: the check answers status 1 (an expired key) and there is no key to hand out.
        /// </summary>
        public CReply GetLicense(NameValueCollection P)
        {
            if (P["target"] == "checkKey")
            {
                return CReply.Ok(new { status = "1" });
            }
            return CReply.NotFound("License key");
        }

        public CReply GetPromptLevel()
        {
            return CReply.Ok(new { promptlevel = m_nPromptLevel });
        }

        public CReply SetPromptLevel(NameValueCollection P)
        {
            if (P["promptLevel"] == null)
            {
                return CReply.Error(400, CReply.MISSING_PARAMETER, "promptLevel missing");
            }
            m_nPromptLevel = N(P["promptLevel"]);
            return CReply.Ok();
        }
        #endregion

        #region Files: IFS files, configs, macros, skins
        public CReply GetFile(string sFile)
        {
            string sFull = FullPath(sFile);
            if (sFull == null)
            {
                return CReply.Error(400, CReply.MISSING_PARAMETER, "file missing");
            }
            if (!File.Exists(sFull))
            {
                return CReply.NotFound("File " + sFile);
            }
            return CReply.File(File.ReadAllText(sFull, Encoding.UTF8));
        }

        /// <summary>
        /// CCSID 0 marks binary content, sent base64-encoded.
        /// </summary>
        public CReply PutFile(string sFile, string sContent, string sCcsid)
        {
            string sFull = FullPath(sFile);
            if (sFull == null || sContent == null)
            {
                return CReply.Error(400, CReply.MISSING_PARAMETER, "file or content missing");
            }
            Directory.CreateDirectory(Path.GetDirectoryName(sFull));
            if (sCcsid == "0")
            {
                File.WriteAllBytes(sFull, Convert.FromBase64String(sContent));
            }
            else
            {
                File.WriteAllText(sFull, sContent, new UTF8Encoding(false));
            }
            return CReply.Ok();
        }

        /// <summary>
        /// The names of the files in a folder; a folder that doesn't exist has none.
        /// </summary>
        public CReply ListDirectory(string sDir)
        {
            string sFull = string.IsNullOrWhiteSpace(sDir) ? m_sRoot : FullPath(sDir);
            if (sFull == null)
            {
                return CReply.Error(400, CReply.MISSING_PARAMETER, "dir missing");
            }
            List<string> Names = Directory.Exists(sFull) ? Directory.GetFiles(sFull).Select(Path.GetFileName).OrderBy(s => s).ToList() : new List<string>();
            return CReply.Ok(Names);
        }

        public CReply CopyOrRename(NameValueCollection P)
        {
            string sFrom = FullPath(P["fromFile"]);
            string sTo = FullPath(P["toFile"]);
            if (sFrom == null || sTo == null)
            {
                return CReply.Error(400, CReply.MISSING_PARAMETER, "fromFile or toFile missing");
            }
            if (!File.Exists(sFrom) && !Directory.Exists(sFrom))
            {
                return CReply.NotFound("File " + P["fromFile"]);
            }
            if (File.Exists(sTo) || Directory.Exists(sTo))
            {
                return CReply.Error(409, CReply.ALREADY_EXISTS, P["toFile"] + " already exists");
            }
            Directory.CreateDirectory(Path.GetDirectoryName(sTo.TrimEnd('/')));
            if (P["mode"] == "rename")
            {
                if (File.Exists(sFrom)) File.Move(sFrom, sTo);
                else Directory.Move(sFrom, sTo);
            }
            else if (File.Exists(sFrom))
            {
                File.Copy(sFrom, sTo);
            }
            else
            {
                foreach (string sFile in Directory.GetFiles(sFrom, "*", SearchOption.AllDirectories))
                {
                    string sTarget = Path.Combine(sTo, sFile.Substring(sFrom.TrimEnd('/').Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
                    File.Copy(sFile, sTarget);
                }
            }
            return CReply.Ok();
        }

        public CReply DeleteFile(string sFile)
        {
            string sFull = FullPath(sFile);
            if (sFull == null)
            {
                return CReply.Error(400, CReply.MISSING_PARAMETER, "file missing");
            }
            if (File.Exists(sFull))
            {
                File.Delete(sFull);
            }
            else if (Directory.Exists(sFull))
            {
                Directory.Delete(sFull, true);
            }
            else
            {
                return CReply.NotFound("File " + sFile);
            }
            return CReply.Ok();
        }

        public CReply ListSkins()
        {
            string sSkins = FullPath("skins");
            var Skins = Directory.Exists(sSkins) ? Directory.GetDirectories(sSkins).Select(d => new { dir = Path.GetFileName(d) }).OrderBy(d => d.dir).ToList() : null;
            return CReply.Ok(Skins ?? Enumerable.Empty<object>());
        }

        /// <summary>
        /// The names of a skin's themes, from its files theme_&lt;name&gt;.css, as the JSON list the
        /// page's request answers.
        /// </summary>
        public CReply ListThemes(string sSkin)
        {
            string sDir = FullPath("skins/" + sSkin);
            var Themes = sDir != null && Directory.Exists(sDir) ? Directory.GetFiles(sDir, "theme_*.css").Select(f => Path.GetFileNameWithoutExtension(f).Substring(6)).OrderBy(s => s).ToList() : new List<string>();
            return CReply.File(Newtonsoft.Json.JsonConvert.SerializeObject(Themes));
        }

        public CReply ListMacros()
        {
            string sMacros = FullPath("macros");
            var Macros = Directory.Exists(sMacros)
                ? Directory.GetFiles(sMacros).OrderBy(f => f).Select(f => (object)new { NAME = Path.GetFileName(f), CHGDATE = File.GetLastWriteTime(f).ToString("yyyyMMddHHmmss") }).ToList()
                : new List<object>();
            return CReply.Ok(Macros);
        }
        #endregion

        #region Screens
        public CReply ListScreens()
        {
            return CReply.Ok(m_Screens.OrderBy(s => s.nKey).ThenBy(s => s.nSeq).Select(s =>
            {
                List<CLink> Links = m_Links.Where(l => l.nKey == s.nKey && l.nSeq == s.nSeq).OrderBy(l => l.sType).ToList();
                return new
                {
                    KEY = s.nKey.ToString("D9"),
                    SEQ = s.nSeq.ToString("D5"),
                    SIZE = s.nSize,
                    DESCRIPTION = Hex(s.sDescription),
                    CHGDATE = s.sChanged,
                    CUSTOMHTML = Links.Select(l => l.nHtmlId).FirstOrDefault(n => n > 0),
                    OPTIONID = Links.Select(l => l.nOptionId).FirstOrDefault(n => n > 0),
                    CATAGORY = Links.Any(l => l.sWindow.Length > 0) ? "WINDOW" : "PANEL",
                };
            }).ToList());
        }

        /// <summary>
        /// A page's options with the names of the client's PanelOptions; an unknown page has none.
        /// </summary>
        public CReply GetPageDetails(NameValueCollection P)
        {
            int nKey = N(P["key"]), nSeq = N(P["sequence"]);
            CScreen Screen = FindScreen(nKey, nSeq) ?? new CScreen();
            CLink D = FindLink(nKey, nSeq, "D");
            CLink M = FindLink(nKey, nSeq, "M");
            Func<string, int, string> Desc = (sKind, nId) => FindCustom(sKind, nId)?.sDescription.Trim() ?? "";
            return CReply.Ok(new
            {
                PageDescription = Screen.sDescription.Trim(),
                ScreenWidth = Screen.nSize,
                RawScreen = Screen.sRawScreen,
                PageCustomizations = D?.sConfig ?? "",
                MobilePageCustomizations = M?.sConfig ?? "",
                nHtmlId = D?.nHtmlId ?? 0,
                nJsId = D?.nJsId ?? 0,
                nTransformationId = D?.nTransId ?? 0,
                bEnabled = D?.bEnabled ?? false,
                sHtmlDescription = Desc("H", D?.nHtmlId ?? 0),
                sJsDescription = Desc("J", D?.nJsId ?? 0),
                sTransformationDescription = Desc("T", D?.nTransId ?? 0),
                nMobileHtmlId = M?.nHtmlId ?? 0,
                nMobileJsId = M?.nJsId ?? 0,
                nMobileTransformationId = M?.nTransId ?? 0,
                bMobileEnabled = M?.bEnabled ?? false,
                sMobileHtmlDescription = Desc("H", M?.nHtmlId ?? 0),
                sMobileJsDescription = Desc("J", M?.nJsId ?? 0),
                sMobileTransformationDescription = Desc("T", M?.nTransId ?? 0),
                IsOa = false,
                IsDefaultCustFound = D != null,
                IsMobileCustFound = M != null,
                DisplayFile = "",
            });
        }

        public CReply SetScreenDescription(NameValueCollection P)
        {
            CScreen Screen = GetScreen(N(P["key"]), N(P["sequence"]));
            Screen.sDescription = P["description"] ?? "";
            Screen.sChanged = Stamp();
            return CReply.Ok();
        }

        /// <summary>
        /// Removes a page (identity) with everything attached to it; the customizations stay.
        /// </summary>
        public CReply DeleteScreen(string sKey, string sSeq)
        {
            int nKey = N(sKey), nSeq = N(sSeq);
            int nRemoved = m_Screens.RemoveAll(s => s.nKey == nKey && s.nSeq == nSeq) + m_Links.RemoveAll(l => l.nKey == nKey && l.nSeq == nSeq);
            m_Hashes.Remove(nKey + "/" + nSeq);
            return nRemoved > 0 ? CReply.Ok() : CReply.NotFound("Page " + nKey + "/" + nSeq);
        }

        /// <summary>
        /// The key's fingerprints go, and with them the key's pages and what was attached to them.
        /// </summary>
        public CReply DeleteHashes(NameValueCollection P)
        {
            int nKey = N(P["key"]);
            foreach (string sHashKey in m_Hashes.Keys.Where(k => k.StartsWith(nKey + "/")).ToList())
            {
                m_Hashes.Remove(sHashKey);
            }
            m_Screens.RemoveAll(s => s.nKey == nKey);
            m_Links.RemoveAll(l => l.nKey == nKey);
            return CReply.Ok();
        }

        public CReply RebuildHashes()
        {
            m_Hashes.Clear();
            m_Screens.ForEach(UpdateHash);
            return CReply.Ok(new { count = m_Hashes.Count });
        }
        #endregion

        #region Customizations
        private static string Kind(string sType)
        {
            switch ((sType ?? "").Trim())
            {
                case "H": case "Html": return "H";
                case "J": case "Javascript": return "J";
                case "T": case "Transformation": return "T";
            }
            return null;
        }

        private object LinkRow(CLink Link)
        {
            CScreen Screen = FindScreen(Link.nKey, Link.nSeq) ?? new CScreen();
            return new
            {
                BSKEY = Link.nKey.ToString("D9"),
                BSSEQ = Link.nSeq.ToString("D5"),
                BSTYPE = Link.sType,
                BSCSTP = Link.nHtmlId,
                BSJSID = Link.nJsId,
                BSTRNS = Link.nTransId,
                BSOPID = Link.nOptionId,
                BSOCHG = Link.sChanged,
                BSPNLD = Hex(Screen.sDescription),
                IDPNLD = Hex(Screen.sDescription),
                BOCAT = Link.sWindow.Length > 0 ? "WINDOW" : "PANEL",
            };
        }

        public CReply GetCustomizations(NameValueCollection P)
        {
            string sKind = Kind(P["type"]);
            int nId = N(P["customizationId"]);
            switch (P["target"])
            {
                case "customizationByType":
                    CCustom Custom = FindCustom(sKind, nId);
                    if (Custom == null)
                    {
                        return CReply.NotFound("Customization " + nId);
                    }
                    return CReply.Ok(new[] { new { DESC = Hex(Custom.sDescription), path = Custom.sPath, changeDate = Custom.sChanged, RAW = Custom.sRawScreen } });

                case "usingCustomization":
                    return CReply.Ok(m_Links.Where(l => nId > 0 && LinkedId(l, sKind) == nId).Select(l => new { BSKEY = l.nKey.ToString("D9"), BSSEQ = l.nSeq.ToString("D5"), BSTYPE = l.sType }).ToList());

                case "listByType":
                    return CReply.Ok(m_Customs.Where(c => c.sKind == sKind).OrderBy(c => c.nId).Select(c => new
                    {
                        ID = c.nId,
                        DESC = Hex(c.sDescription),
                        CHGDATE = c.sChanged,
                        USED = m_Links.Count(l => LinkedId(l, sKind) == c.nId),
                    }).ToList());

                case "panelCustomizations":
                    // Pages with nothing attached are listed as well, as a default-type row.
                    List<object> Rows = m_Links.OrderBy(l => l.nKey).ThenBy(l => l.nSeq).Select(LinkRow).ToList();
                    Rows.AddRange(m_Screens.Where(s => !m_Links.Any(l => l.nKey == s.nKey && l.nSeq == s.nSeq)).Select(s => LinkRow(new CLink { nKey = s.nKey, nSeq = s.nSeq, sType = "D", sChanged = s.sChanged })));
                    return CReply.Ok(Rows);
            }
            return CReply.Error(400, CReply.MISSING_PARAMETER, "unknown target " + P["target"]);
        }

        public CReply Attach(string sKind, string sId, string sKey, string sSeq, string sType)
        {
            int nId = N(sId);
            if (FindCustom(sKind, nId) == null)
            {
                return CReply.NotFound("Customization " + nId);
            }
            SetLinkedId(GetLink(N(sKey), N(sSeq), sType), sKind, nId);
            return CReply.Ok();
        }

        /// <summary>
        /// Detaches one customization from a page; answers how many pages still use it.
        /// </summary>
        public CReply Detach(NameValueCollection P)
        {
            string sKind = Kind(P["type"]);
            int nId = N(P["customId"]);
            CLink Link = FindLink(N(P["key"]), N(P["seq"]), P["screenType"]);
            if (sKind == null || Link == null || LinkedId(Link, sKind) != nId)
            {
                return CReply.NotFound("Attached customization " + nId);
            }
            SetLinkedId(Link, sKind, 0);
            return CReply.Ok(new[] { new { rowcount = m_Links.Count(l => LinkedId(l, sKind) == nId) } });
        }

        public CReply Enable(NameValueCollection P)
        {
            CLink Link = FindLink(N(P["key"]), N(P["seq"]), P["screenType"]);
            if (Link == null)
            {
                return CReply.NotFound("Page customization");
            }
            Link.bEnabled = P["enabled"] == "1";
            Link.sChanged = Stamp();
            return CReply.Ok();
        }

        /// <summary>
        /// Adds a custom HTML or JavaScript under a name not yet taken (else "EXIST") and attaches it to the page.
        /// </summary>
        public CReply AddCustom(string sKind, string sKey, string sSeq, string sType, string sName, string sContent, NameValueCollection P)
        {
            if (string.IsNullOrWhiteSpace(sName))
            {
                return CReply.Error(400, CReply.MISSING_PARAMETER, "name missing");
            }
            if (m_Customs.Any(c => c.sKind == sKind && string.Equals(c.sDescription.Trim(), sName.Trim(), StringComparison.OrdinalIgnoreCase)))
            {
                return CReply.Error(409, CReply.ALREADY_EXISTS, "EXIST");
            }
            CCustom Custom = new CCustom { sKind = sKind, nId = NextId(), sDescription = sName, sRawScreen = P["rawScreen"] ?? "" };
            Custom.sPath = CustomPath(sKind, Custom.nId);
            m_Customs.Add(Custom);
            WriteText(Custom.sPath, sContent);

            int nKey = N(sKey), nSeq = N(sSeq);
            if (P["screenSize"] != null)
            {
                CScreen Screen = GetScreen(nKey, nSeq);
                Screen.nSize = N(P["screenSize"]);
                Screen.sRawScreen = P["rawScreen"] ?? "";
                UpdateHash(Screen);
            }
            SetLinkedId(GetLink(nKey, nSeq, sType), sKind, Custom.nId);
            return CReply.Ok(new { id = Custom.nId });
        }

        /// <summary>
        /// Adds a transformation (id 0 or unknown) or replaces the one given.
        /// </summary>
        public CReply SaveTransformation(NameValueCollection P)
        {
            CCustom Custom = FindCustom("T", N(P["TransformationId"]));
            if (Custom == null)
            {
                Custom = new CCustom { sKind = "T", nId = NextId() };
                Custom.sPath = CustomPath("T", Custom.nId);
                m_Customs.Add(Custom);
            }
            Custom.sDescription = P["Description"] ?? "";
            Custom.sChanged = Stamp();
            WriteText(Custom.sPath, P["content"]);
            return CReply.Ok(new { id = Custom.nId });
        }

        public CReply GetCustomContent(string sKind, string sId)
        {
            CCustom Custom = FindCustom(sKind, N(sId));
            if (Custom == null)
            {
                return CReply.NotFound("Customization " + sId);
            }
            return GetFile(Custom.sPath);
        }

        public CReply SaveCustomContent(string sKind, string sId, string sContent)
        {
            CCustom Custom = FindCustom(sKind, N(sId));
            if (Custom == null)
            {
                return CReply.NotFound("Customization " + sId);
            }
            Custom.sChanged = Stamp();
            WriteText(Custom.sPath, sContent);
            return CReply.Ok();
        }

        public CReply RenameCustom(string sKind, string sId, string sDescription)
        {
            CCustom Custom = FindCustom(sKind, N(sId));
            if (Custom == null)
            {
                return CReply.NotFound("Customization " + sId);
            }
            Custom.sDescription = sDescription ?? "";
            Custom.sChanged = Stamp();
            return CReply.Ok();
        }

        public CReply DeleteCustom(string sKind, string sId)
        {
            CCustom Custom = FindCustom(sKind, N(sId));
            if (Custom == null)
            {
                return CReply.NotFound("Customization " + sId);
            }
            m_Customs.Remove(Custom);
            File.Delete(FullPath(Custom.sPath));
            foreach (CLink Link in m_Links.Where(l => LinkedId(l, sKind) == Custom.nId))
            {
                SetLinkedId(Link, sKind, 0);
            }
            return CReply.Ok();
        }

        public CReply AddAudit(NameValueCollection P)
        {
            string sFull = FullPath("log/audit.log");
            Directory.CreateDirectory(Path.GetDirectoryName(sFull));
            File.AppendAllText(sFull, Stamp() + " " + N(P["key"]) + "/" + N(P["seq"]) + " " + P["action"] + "\n");
            return CReply.Ok();
        }
        #endregion

        #region Panel options
        public CReply GetPanelOptions(NameValueCollection P)
        {
            int nKey = N(P["key"]), nSeq = N(P["sequence"]);
            CLink Link = FindLink(nKey, nSeq, P["type"]);
            CScreen Screen = FindScreen(nKey, nSeq);
            string sValue;
            switch (P["target"])
            {
                case "GETPANELINFO":
                    Dictionary<string, string> Info = new Dictionary<string, string>();
                    if (!string.IsNullOrEmpty(Link?.sTable)) Info["tabledata"] = Link.sTable;
                    if (!string.IsNullOrEmpty(Link?.sWindow)) Info["windowdata"] = Link.sWindow;
                    if (!string.IsNullOrEmpty(Screen?.sFields)) Info["fielddata"] = Screen.sFields;
                    return CReply.Ok(Info);
                case "WINDOW": sValue = Link?.sWindow; break;
                case "TABLE": sValue = Link?.sTable; break;
                case "FIELDS": sValue = Screen?.sFields; break;
                default: return CReply.Error(400, CReply.MISSING_PARAMETER, "unknown target " + P["target"]);
            }
            // Nothing stored answers no data.
            return CReply.Ok(string.IsNullOrEmpty(sValue) ? null : sValue);
        }

        public CReply SavePanelOptions(NameValueCollection P)
        {
            SetOptions(GetLink(N(P["key"]), N(P["sequence"]), P["type"]), P["config"], P["table"], P["window"], ref m_nNextId);
            return CReply.Ok();
        }

        public CReply SaveScreenFields(NameValueCollection P)
        {
            CScreen Screen = GetScreen(N(P["key"]), N(P["sequence"]));
            Screen.sFields = P["fields"] ?? "";
            Screen.sChanged = Stamp();
            return CReply.Ok();
        }

        public CReply ResetPanelOptions(NameValueCollection P)
        {
            CLink Link = FindLink(N(P["key"]), N(P["sequence"]), P["type"]);
            if (Link == null)
            {
                return CReply.NotFound("Page options");
            }
            SetOptions(Link, "", "", "", ref m_nNextId);
            Link.nOptionId = 0;
            return CReply.Ok();
        }

        public CReply DeletePanelOption(NameValueCollection P)
        {
            CLink Link = FindLink(N(P["key"]), N(P["sequence"]), P["type"]);
            if (Link == null)
            {
                return CReply.NotFound("Page options");
            }
            if (P["target"] == "TABLE") Link.sTable = "";
            else if (P["target"] == "WINDOW") Link.sWindow = "";
            else return CReply.Error(400, CReply.MISSING_PARAMETER, "unknown target " + P["target"]);
            Link.sChanged = Stamp();
            return CReply.Ok();
        }
        #endregion

        #region Identities and identifiers
        public CReply ListIdentities(NameValueCollection P)
        {
            int nKey = N(P["key"]);
            return CReply.Ok(m_Screens.Where(s => s.nKey == nKey).OrderBy(s => s.nSeq).Select(s => new { ID = s.nSeq, DESC = Hex(s.sDescription) }).ToList());
        }

        /// <summary>
        /// Sequence 0 makes a new identity under the key; its window and table options go on the default page type.
        /// </summary>
        public CReply CreateIdentity(NameValueCollection P)
        {
            int nKey = N(P["key"]), nSeq = N(P["sequence"]);
            if (nSeq == 0)
            {
                nSeq = m_Screens.Where(s => s.nKey == nKey).Select(s => s.nSeq).DefaultIfEmpty(0).Max() + 1;
            }
            CScreen Screen = GetScreen(nKey, nSeq);
            Screen.sDescription = P["description"] ?? "";
            Screen.nSize = N(P["screenSize"]);
            Screen.sRawScreen = P["rawScreen"] ?? "";
            Screen.sFields = P["screenFields"] ?? "";
            Screen.sChanged = Stamp();
            UpdateHash(Screen);
            CLink Link = GetLink(nKey, nSeq, "D");
            SetOptions(Link, Link.sConfig, P["tableOptions"], P["options"], ref m_nNextId);
            return CReply.Ok(new { sequence = nSeq });
        }

        public CReply ListIdentifiers(NameValueCollection P)
        {
            CScreen Screen = FindScreen(N(P["key"]), N(P["sequence"])) ?? new CScreen();
            return CReply.Ok(Screen.Identifiers.Select(i => new
            {
                NAME = i.sName,
                ROW = i.nRow.ToString(),
                COL = i.nCol.ToString(),
                HEIGHT = i.nHeight.ToString(),
                WIDTH = i.nWidth.ToString(),
                CONTENT = Hex(i.sContent),
            }).ToList());
        }

        public CReply SaveIdentifier(NameValueCollection P)
        {
            if (string.IsNullOrWhiteSpace(P["name"]))
            {
                return CReply.Error(400, CReply.MISSING_PARAMETER, "name missing");
            }
            CScreen Screen = GetScreen(N(P["key"]), N(P["sequence"]));
            string sName = P["name"].Trim();
            CIdentifier Ident = Screen.Identifiers.FirstOrDefault(i => i.sName == sName);
            if (Ident == null)
            {
                Ident = new CIdentifier { sName = sName };
                Screen.Identifiers.Add(Ident);
            }
            Ident.nRow = N(P["startRow"]);
            Ident.nCol = N(P["startColumn"]);
            Ident.nWidth = N(P["width"]);
            Ident.nHeight = N(P["height"]);
            Ident.sContent = P["content"] ?? "";
            Screen.sChanged = Stamp();
            return CReply.Ok();
        }

        public CReply DeleteIdentifier(NameValueCollection P)
        {
            CScreen Screen = FindScreen(N(P["key"]), N(P["sequence"]));
            string sName = (P["name"] ?? "").Trim();
            if (Screen == null || Screen.Identifiers.RemoveAll(i => i.sName == sName) == 0)
            {
                return CReply.NotFound("Identifier " + sName);
            }
            return CReply.Ok();
        }
        #endregion

        #region Auto logins and exit points
        public CReply GetAutoLogins(NameValueCollection P)
        {
            if (P["autoLoginId"] == null)
            {
                return CReply.Ok(m_AutoLogins.OrderBy(a => a.nId).Select(a => new { ID = a.nId, DESC = Hex(a.sDescription) }).ToList());
            }
            CAutoLogin Auto = m_AutoLogins.FirstOrDefault(a => a.nId == N(P["autoLoginId"]));
            if (Auto == null)
            {
                return CReply.NotFound("Auto login " + P["autoLoginId"]);
            }
            return CReply.Ok(new[] { new { program = Auto.sProgram, menu = Auto.sMenu, library = Auto.sLibrary, description = Hex(Auto.sDescription), url = Auto.sExitPath } });
        }

        /// <summary>
        /// Id 0 (or an unknown id) adds an auto login, else it is replaced; answers its id.
        /// </summary>
        public CReply SaveAutoLogin(NameValueCollection P)
        {
            CAutoLogin Auto = m_AutoLogins.FirstOrDefault(a => a.nId == N(P["autoLoginId"]));
            if (Auto == null)
            {
                Auto = new CAutoLogin { nId = NextId() };
                m_AutoLogins.Add(Auto);
            }
            Auto.sProgram = P["program"] ?? "";
            Auto.sMenu = P["menu"] ?? "";
            Auto.sLibrary = P["library"] ?? "";
            Auto.sDescription = P["description"] ?? "";
            Auto.sExitPath = P["exitPath"] ?? "";
            return CReply.Ok(new { autologin = Auto.nId });
        }

        public CReply DeleteAutoLogin(NameValueCollection P)
        {
            return m_AutoLogins.RemoveAll(a => a.nId == N(P["autoLogin"])) > 0 ? CReply.Ok() : CReply.NotFound("Auto login " + P["autoLogin"]);
        }

        public CReply ListExitPoints(NameValueCollection P)
        {
            CAutoLogin Auto = m_AutoLogins.FirstOrDefault(a => a.nId == N(P["autoLogin"]));
            if (Auto == null)
            {
                return CReply.NotFound("Auto login " + P["autoLogin"]);
            }
            return CReply.Ok(Auto.ExitPoints.Select(e => new { EXITPOINT = e.nId, KEY = e.nKey.ToString("D9"), SEQ = e.nSeq.ToString("D5"), DESC = Hex(e.sDescription) }).ToList());
        }

        public CReply AddExitPoint(NameValueCollection P)
        {
            CAutoLogin Auto = m_AutoLogins.FirstOrDefault(a => a.nId == N(P["autoLogin"]));
            if (Auto == null)
            {
                return CReply.NotFound("Auto login " + P["autoLogin"]);
            }
            CExitPoint Exit = new CExitPoint { nId = Auto.ExitPoints.Select(e => e.nId).DefaultIfEmpty(0).Max() + 1, nKey = N(P["key"]), nSeq = N(P["sequence"]), sDescription = P["description"] ?? "" };
            Auto.ExitPoints.Add(Exit);
            return CReply.Ok(new { exitId = Exit.nId });
        }

        public CReply DeleteExitPoint(NameValueCollection P)
        {
            CAutoLogin Auto = m_AutoLogins.FirstOrDefault(a => a.nId == N(P["autoLogin"]));
            if (Auto == null || Auto.ExitPoints.RemoveAll(e => e.nId == N(P["exitPoint"])) == 0)
            {
                return CReply.NotFound("Exit point " + P["exitPoint"]);
            }
            return CReply.Ok();
        }
        #endregion

        #region SQL queries
        public CReply ListQueries()
        {
            return CReply.Ok(m_Queries.OrderBy(q => q.nId).Select(q => new { qstr_id = q.nId, catid = q.nCategory, name = q.sName, qstr = q.sQuery }).ToList());
        }

        public CReply SaveQuery(NameValueCollection P, bool bUpdate)
        {
            if (P["name"] == null || P["qstr"] == null)
            {
                return CReply.Error(400, CReply.MISSING_PARAMETER, "name or qstr missing");
            }
            CSqlQuery Query = bUpdate ? m_Queries.FirstOrDefault(q => q.nId == N(P["qstr_id"])) : new CSqlQuery { nId = NextId() };
            if (Query == null)
            {
                return CReply.NotFound("Query " + P["qstr_id"]);
            }
            if (!bUpdate)
            {
                m_Queries.Add(Query);
            }
            Query.sName = P["name"];
            Query.sQuery = P["qstr"];
            Query.nCategory = N(P["catid"]);
            return CReply.Ok(new { qstr_id = Query.nId });
        }

        public CReply DeleteQuery(NameValueCollection P)
        {
            return m_Queries.RemoveAll(q => q.nId == N(P["qstr_id"])) > 0 ? CReply.Ok() : CReply.NotFound("Query " + P["qstr_id"]);
        }
        #endregion

        #region Change management (export and import files)
        // Codes of the client's ChangeManagementStatusCode
        private const int CM_SUCCESS = 0, CM_RELATED_SCREENS_FOUND = 2, CM_EXPORT_WRITE_FAILED = 4, CM_IMPORT_NOFILE = 5, CM_IMPORT_PARSE_FAILED = 7;

        /// <summary>
        /// Runs task=validateexport|export|validateimport|import given as a query string. An export
        /// writes the pages (with their customizations), SQL queries and macros asked for to the
        /// file named; an import reads such a file back into the store.
        /// </summary>
        public CReply ChangeManagement(string sQuery)
        {
            NameValueCollection Q = new NameValueCollection();
            foreach (string sPair in (sQuery ?? "").Split('&'))
            {
                int nEq = sPair.IndexOf('=');
                if (nEq > 0) Q.Add(sPair.Substring(0, nEq), sPair.Substring(nEq + 1));
            }
            string sTask = Q["task"];
            if (sTask == "validateexport" || sTask == "export")
            {
                return Export(Q, sTask == "export");
            }
            if (sTask == "validateimport" || sTask == "import")
            {
                return Import(Q, sTask == "import");
            }
            return CReply.Error(400, CReply.MISSING_PARAMETER, "unknown task " + sTask);
        }

        private static Dictionary<string, object> Status(int nCode)
        {
            return new Dictionary<string, object>
            {
                ["eStatusCode"] = nCode, ["nScreensCount"] = 0, ["nCustomPagesCount"] = 0, ["nCustomJavascriptCount"] = 0,
                ["nTransformationsCount"] = 0, ["nPanelOptionsCount"] = 0, ["nStoredQueriesCount"] = 0, ["nMacrosCount"] = 0,
                ["NotFoundScreens"] = new List<object>(), ["NotFoundMacros"] = new List<string>(), ["NotFoundQueries"] = new List<string>(),
            };
        }

        private CReply Export(NameValueCollection Q, bool bWrite)
        {
            Dictionary<string, object> Result = Status(CM_SUCCESS);
            List<CScreen> Screens = new List<CScreen>();
            for (int i = 0; Q["screens[" + i + "][key]"] != null; i++)
            {
                int nKey = N(Q["screens[" + i + "][key]"]), nSeq = N(Q["screens[" + i + "][seq]"]);
                CScreen Screen = FindScreen(nKey, nSeq);
                if (Screen != null) Screens.Add(Screen);
                else ((List<object>)Result["NotFoundScreens"]).Add(new { nKey = nKey, nSequence = nSeq });
            }

            // Pages outside the selection that share a customization with it
            Func<List<CScreen>, List<CLink>> LinksOf = l => m_Links.Where(k => l.Any(s => s.nKey == k.nKey && s.nSeq == k.nSeq)).ToList();
            List<CScreen> Related = m_Screens.Except(Screens).Where(s => LinksOf(new List<CScreen> { s }).Any(o => LinksOf(Screens).Any(k =>
                (o.nHtmlId > 0 && o.nHtmlId == k.nHtmlId) || (o.nJsId > 0 && o.nJsId == k.nJsId) || (o.nTransId > 0 && o.nTransId == k.nTransId)))).ToList();
            if (Related.Count > 0)
            {
                if (Q["relatedscreens"] == null)
                {
                    Result["eStatusCode"] = CM_RELATED_SCREENS_FOUND;
                    return CReply.Ok(Result);
                }
                if (Q["relatedscreens"] == "include") Screens.AddRange(Related);
            }

            List<CLink> Links = LinksOf(Screens);
            List<CCustom> Customs = m_Customs.Where(c => Links.Any(l => LinkedId(l, c.sKind) == c.nId)).ToList();
            List<CSqlQuery> Queries = new List<CSqlQuery>();
            List<string> Macros = new List<string>();
            for (int i = 0; Q["queries[" + i + "]"] != null; i++)
            {
                CSqlQuery Query = m_Queries.FirstOrDefault(q => q.sName.Trim() == Q["queries[" + i + "]"].Trim() || q.nId.ToString() == Q["queries[" + i + "]"]);
                if (Query != null) Queries.Add(Query);
                else ((List<string>)Result["NotFoundQueries"]).Add(Q["queries[" + i + "]"]);
            }
            for (int i = 0; Q["macros[" + i + "]"] != null; i++)
            {
                if (File.Exists(FullPath(MacroPath(Q["macros[" + i + "]"])))) Macros.Add(Q["macros[" + i + "]"]);
                else ((List<string>)Result["NotFoundMacros"]).Add(Q["macros[" + i + "]"]);
            }
            Count(Result, Screens.Count, Customs, Links.Count(l => l.nOptionId > 0), Queries.Count, Macros.Count);

            if (bWrite)
            {
                bool bContents = Q["includecontents"] != "0";
                XElement Root = new XElement("changemanagement", new XAttribute("version", VERSION),
                    Screens.Select(s => new XElement("screen", new XAttribute("key", s.nKey), new XAttribute("seq", s.nSeq), new XAttribute("size", s.nSize),
                        new XElement("description", s.sDescription), new XElement("rawscreen", s.sRawScreen), new XElement("fields", s.sFields),
                        LinksOf(new List<CScreen> { s }).Select(l => new XElement("link", new XAttribute("type", l.sType), new XAttribute("html", l.nHtmlId),
                            new XAttribute("js", l.nJsId), new XAttribute("trans", l.nTransId), new XAttribute("enabled", l.bEnabled ? "1" : "0"),
                            new XElement("config", l.sConfig), new XElement("table", l.sTable), new XElement("window", l.sWindow))),
                        s.Identifiers.Select(i => new XElement("identifier", new XAttribute("name", i.sName), new XAttribute("row", i.nRow), new XAttribute("col", i.nCol),
                            new XAttribute("width", i.nWidth), new XAttribute("height", i.nHeight), i.sContent)))),
                    Customs.Select(c => new XElement("customization", new XAttribute("kind", c.sKind), new XAttribute("id", c.nId),
                        new XElement("description", c.sDescription), new XElement("rawscreen", c.sRawScreen),
                        bContents && File.Exists(FullPath(c.sPath)) ? new XElement("content", File.ReadAllText(FullPath(c.sPath))) : null)),
                    Queries.Select(q => new XElement("query", new XAttribute("name", q.sName), new XAttribute("catid", q.nCategory), q.sQuery)),
                    Macros.Select(m => new XElement("macro", new XAttribute("name", m), File.ReadAllText(FullPath(MacroPath(m))))));
                try
                {
                    WriteText(Q["file"], Root.ToString());
                }
                catch (Exception)
                {
                    Result["eStatusCode"] = CM_EXPORT_WRITE_FAILED;
                }
            }
            return CReply.Ok(Result);
        }

        private static void Count(Dictionary<string, object> Result, int nScreens, List<CCustom> Customs, int nOptions, int nQueries, int nMacros)
        {
            Result["nScreensCount"] = nScreens;
            Result["nCustomPagesCount"] = Customs.Count(c => c.sKind == "H");
            Result["nCustomJavascriptCount"] = Customs.Count(c => c.sKind == "J");
            Result["nTransformationsCount"] = Customs.Count(c => c.sKind == "T");
            Result["nPanelOptionsCount"] = nOptions;
            Result["nStoredQueriesCount"] = nQueries;
            Result["nMacrosCount"] = nMacros;
        }

        private CReply Import(NameValueCollection Q, bool bApply)
        {
            string sFull = FullPath(Q["file"]);
            if (sFull == null || !File.Exists(sFull))
            {
                return CReply.Ok(Status(CM_IMPORT_NOFILE));
            }
            XElement Root;
            try
            {
                Root = XElement.Parse(File.ReadAllText(sFull));
            }
            catch (Exception)
            {
                return CReply.Ok(Status(CM_IMPORT_PARSE_FAILED));
            }
            Dictionary<string, object> Result = Status(CM_SUCCESS);
            List<CCustom> Customs = Root.Elements("customization").Select(c => new CCustom { sKind = (string)c.Attribute("kind"), nId = (int)c.Attribute("id") }).ToList();
            Count(Result, Root.Elements("screen").Count(), Customs, Root.Elements("screen").Elements("link").Count(l => ((string)l.Element("config") + (string)l.Element("table") + (string)l.Element("window")).Length > 0),
                Root.Elements("query").Count(), Root.Elements("macro").Count());
            if (!bApply)
            {
                return CReply.Ok(Result);
            }

            // Customizations keep their ids and replace the ones stored under them.
            foreach (XElement C in Root.Elements("customization"))
            {
                string sKind = (string)C.Attribute("kind");
                int nId = (int)C.Attribute("id");
                CCustom Custom = FindCustom(sKind, nId);
                if (Custom == null)
                {
                    Custom = new CCustom { sKind = sKind, nId = nId, sPath = CustomPath(sKind, nId) };
                    m_Customs.Add(Custom);
                    m_nNextId = Math.Max(m_nNextId, nId + 1);
                }
                Custom.sDescription = (string)C.Element("description") ?? "";
                Custom.sRawScreen = (string)C.Element("rawscreen") ?? "";
                Custom.sChanged = Stamp();
                if (C.Element("content") != null || !File.Exists(FullPath(Custom.sPath)))
                {
                    WriteText(Custom.sPath, (string)C.Element("content") ?? "");
                }
            }
            foreach (XElement S in Root.Elements("screen"))
            {
                int nKey = (int)S.Attribute("key"), nSeq = (int)S.Attribute("seq");
                DeleteScreen(nKey.ToString(), nSeq.ToString());
                CScreen Screen = GetScreen(nKey, nSeq);
                Screen.nSize = (int)S.Attribute("size");
                Screen.sDescription = (string)S.Element("description") ?? "";
                Screen.sRawScreen = (string)S.Element("rawscreen") ?? "";
                Screen.sFields = (string)S.Element("fields") ?? "";
                UpdateHash(Screen);
                foreach (XElement L in S.Elements("link"))
                {
                    CLink Link = GetLink(nKey, nSeq, (string)L.Attribute("type"));
                    Link.nHtmlId = (int)L.Attribute("html");
                    Link.nJsId = (int)L.Attribute("js");
                    Link.nTransId = (int)L.Attribute("trans");
                    Link.bEnabled = (string)L.Attribute("enabled") == "1";
                    SetOptions(Link, (string)L.Element("config"), (string)L.Element("table"), (string)L.Element("window"), ref m_nNextId);
                }
                Screen.Identifiers.AddRange(S.Elements("identifier").Select(i => new CIdentifier { sName = (string)i.Attribute("name"), nRow = (int)i.Attribute("row"),
                    nCol = (int)i.Attribute("col"), nWidth = (int)i.Attribute("width"), nHeight = (int)i.Attribute("height"), sContent = i.Value }));
            }
            foreach (XElement Qe in Root.Elements("query"))
            {
                CSqlQuery Query = m_Queries.FirstOrDefault(q => q.sName == (string)Qe.Attribute("name"));
                if (Query == null)
                {
                    Query = new CSqlQuery { nId = NextId(), sName = (string)Qe.Attribute("name") };
                    m_Queries.Add(Query);
                }
                Query.nCategory = (int)Qe.Attribute("catid");
                Query.sQuery = Qe.Value;
            }
            foreach (XElement M in Root.Elements("macro"))
            {
                WriteText(MacroPath((string)M.Attribute("name")), M.Value);
            }
            return CReply.Ok(Result);
        }
        #endregion
    }
}
