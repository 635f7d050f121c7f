using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Windows.Forms;

namespace PrestoStrPcCmd
{
    /// <summary>
    /// Runs the program that a request names, e.g. GET /?cmd=notepad.exe&amp;args=file.txt, for a web
    /// origin and a program that are allowed, or that the user allows when asked.
    /// </summary>
    public class PcCmdServer : HttpServer
    {
        public PcCmdServer(ILogger Logger) : base(Logger)
        {
        }

        public override void handleGETRequest(HttpProcessor p)
        {
            string sOrigin = (string)p.m_hRequestHeaders["Origin"];
            string sProgram = (string)p.m_hRequestParms["cmd"];
            string sArguments = (string)p.m_hRequestParms["args"] ?? "";

            AddCorsHeaders(p, sOrigin);

            // Only a page's request carries its origin; without one there is nothing to allow.
            if (sOrigin == null || sProgram == null)
            {
                m_Logger.Log("Request without origin or command");
                p.WriteForbidden();
                return;
            }

            if (!OriginManager.GetInstance().IsOriginAllowed(sOrigin))
            {
                if (!Confirm("Do you want to allow the following server to run commands?", sOrigin, out bool bRemember))
                {
                    m_Logger.Log("Origin refused: " + sOrigin);
                    p.WriteForbidden();
                    return;
                }

                if (bRemember)
                {
                    OriginManager.GetInstance().AddOrigin(sOrigin);
                    MainForm.UpdateOrigins();
                }
            }

            if (!ProgramManager.GetInstance().IsProgramAllowed(sProgram) && !RegExManager.GetInstance().IsMatch(sProgram))
            {
                if (!Confirm("Are you sure you want to run the following command?", (sProgram + " " + sArguments).Trim(), out bool bRemember))
                {
                    m_Logger.Log("Program refused: " + sProgram);
                    p.WriteForbidden();
                    return;
                }

                if (bRemember)
                {
                    ProgramManager.GetInstance().AddProgram(sProgram);
                    MainForm.UpdatePrograms();
                }
            }

            try
            {
                m_Logger.Log("Run " + sProgram + " " + sArguments);
                Process.Start(sProgram, sArguments);
            }
            catch (Exception e)
            {
                m_Logger.Log("Cannot run " + sProgram + ": " + e.Message);
                p.WriteFailure();
                return;
            }

            p.WriteSuccess();
        }

        public override void handleOPTIONSRequest(HttpProcessor p)
        {
            // The browser's preflight: the real GET is asked about when it comes.
            AddCorsHeaders(p, (string)p.m_hRequestHeaders["Origin"]);
            p.m_hResponseHeaders["Access-Control-Allow-Methods"] = "GET, OPTIONS";

            string sHeaders = (string)p.m_hRequestHeaders["Access-Control-Request-Headers"];
            if (sHeaders != null)
            {
                p.m_hResponseHeaders["Access-Control-Allow-Headers"] = sHeaders;
            }

            p.WriteSuccess();
        }

        public override void handleListenError(SocketException ex)
        {
            m_Logger.Log("Listen error: " + ex.Message);
            MainForm.ServerStartError(ex.Message);
        }

        private void AddCorsHeaders(HttpProcessor p, string sOrigin)
        {
            if (sOrigin != null)
            {
                p.m_hResponseHeaders["Access-Control-Allow-Origin"] = sOrigin;
            }
        }

        /// <summary>
        /// Asks the user; true on Yes. bRemember tells whether "Always allow?" was ticked.
        /// </summary>
        private bool Confirm(string sQuestion, string sAllowText, out bool bRemember)
        {
            using (ConfirmDialog dlg = new ConfirmDialog(sQuestion, sAllowText))
            {
                bool bYes = (dlg.ShowDialog() == DialogResult.Yes);
                bRemember = bYes && dlg.Remember;
                return bYes;
            }
        }
    }
}
