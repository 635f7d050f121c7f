using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Insight_Import_Tool
{
    /// <summary>
    /// Parses the whole log in the constructor, building one InsightScreen for each HTML marker
    /// until "EXIT Session" or the end of the file.
    /// </summary>
    class InsightRecording
    {
        private StreamReader m_logReader;
        private string m_ccsid = "37";
        private string m_startTimestamp = "";
        private string m_endTimestamp = "";

        private List<InsightScreen> m_screens = new List<InsightScreen>();

        public InsightRecording(string logFile)
        {
            m_logReader = new StreamReader(logFile);

            // This first pass reads the ccsid and the start time, then rewinds so that the main
            // loop starts again from the top of the file.
            FindLogData();
            
            string logLine;
            while ((logLine = GetLogLine()) != null)
            {
                if (logLine.Contains("================ HTML ================"))
                {
                    ProcessScreenData();
                }

                if (logLine.Contains("EXIT Session"))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// The reader stays open until finalisation because parsing happens in the constructor and
        /// the object is never disposed.
        /// </summary>
        ~InsightRecording() {
            if (m_logReader != null) {
                m_logReader.Close();
                m_logReader.Dispose();
            }
        }

        public override string ToString() {
            StringBuilder sb = new StringBuilder();

            // Both timestamps are the text before the first space of a line. If that text is not a
            // valid date, Convert.ToDateTime throws here.
            DateTime startTimestamp = Convert.ToDateTime(m_startTimestamp);
            sb.AppendLine("[" + startTimestamp.ToString("yyyy-MM-dd HH:mm:ss.fff") + "] " + "<connected ccsid=\"" + m_ccsid + "\"/>");

            foreach (InsightScreen screen in m_screens)
            {
                sb.AppendLine(screen.ToXml());
            }

            DateTime endTimestamp = Convert.ToDateTime(m_endTimestamp);
            sb.AppendLine("[" + endTimestamp.ToString("yyyy-MM-dd HH:mm:ss.fff") + "] " + "<disconnected/>");

            return sb.ToString();
        }

        private void FindLogData()
        {
            string logLine;
            while ((logLine = GetLogLine()) != null)
            {
                // The first line that contains a space supplies the start timestamp, even when it
                // comes before the ccsid line.
                if (m_startTimestamp.Length == 0 && logLine.IndexOf(" ") > 0)
                {
                    m_startTimestamp = logLine.Substring(0, logLine.IndexOf(" "));
                }

                if (logLine.Contains("ccsid=")) {
                    Regex logParser = new Regex(@"ccsid=(\d+)", RegexOptions.IgnoreCase);
                    Match result = logParser.Match(logLine);
                    if (result.Success)
                    {
                        m_ccsid = result.Groups[1].Value;
                        break;
                    }
                }
            }

            // Rewind, and drop what the StreamReader had already buffered so that the main loop
            // reads again from the top of the file.
            m_logReader.BaseStream.Seek(0, SeekOrigin.Begin);
            m_logReader.DiscardBufferedData();
        }

        /// <summary>
        /// Reads the blocks of one screen in a fixed order. Each loop consumes lines up to its end
        /// marker, so a missing marker uses up the rest of the log.
        /// </summary>
        private void ProcessScreenData()
        {
            InsightScreen screen = new InsightScreen(m_ccsid);

            string logLine;
            while ((logLine = GetLogLine()) != null)
            {
                if (logLine.Contains("m_nScrnSeqNbr"))
                {
                    screen.SetScreenIdFromLog(logLine);
                }

                if (logLine.Contains("DebugPrintScreenBuffer"))
                {
                    break;
                }
            }

            while ((logLine = GetLogLine()) != null)
            {
                if (logLine.Contains("m_bAdminMode"))
                {
                    break;
                }
                else if (logLine.Contains("PageBuilder") && !logLine.Contains("Row"))
                {
                    screen.AddScreenDataFromLog(logLine);
                }
            }

            while ((logLine = GetLogLine()) != null)
            {
                if (logLine.Contains("BuildFieldInputTags"))
                {
                    break;
                }
            }

            while ((logLine = GetLogLine()) != null)
            {
                if (logLine.Contains("BuildDynamicPage"))
                {
                    break;
                }
                else if (logLine.Contains("Visible Row") && logLine.Contains("Visible Col") && logLine.Contains("Len"))
                {
                    screen.AddInputFromLog(logLine);
                }
            }

            while ((logLine = GetLogLine()) != null)
            {
                // Only the first line with Row, Col and Aid is used as the key sent.
                if (logLine.Contains("Row") && logLine.Contains("Col") && logLine.Contains("Aid"))
                {
                    screen.AddSendFromLog(logLine);
                    break;
                }
            }

            while ((logLine = GetLogLine()) != null)
            {
                if (logLine.Contains("WriteToVT"))
                {
                    break;
                }
                else
                {
                    // Every line up to WriteToVT is passed on, and lines that do not match are
                    // ignored there.
                    screen.AddChangedFieldFromLog(logLine);
                }
            }

            m_screens.Add(screen);
        }

        /// <summary>
        /// Every line read, including lines read during the first pass, updates the end timestamp.
        /// The last line with text before its first space sets the disconnect time.
        /// </summary>
        private string GetLogLine()
        {
            string logLine = m_logReader.ReadLine();
            if (logLine != null && logLine.IndexOf(" ") > 0)
            {
                m_endTimestamp = logLine.Substring(0, logLine.IndexOf(" "));
            }

            return logLine;
        }
    }
}
