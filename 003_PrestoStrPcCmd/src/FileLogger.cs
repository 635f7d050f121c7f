/*
 * Appends timestamped, source-tagged lines to one text file unless the Logging setting is off. Log
 * captures the caller's file path and line through compiler attributes, BuildLogMessage formats
 * the line, and WriteToLogFile appends it under a per-instance mutex, creating the folder first
 * when it is absent.
 */
using System;

namespace PrestoStrPcCmd
{
    public class FileLogger : ILogger
    {
        private string m_sFilename;
        /// <summary>
        /// Unnamed mutex owned by this instance; it serializes appends from threads that share this
        /// logger.
        /// </summary>
        private System.Threading.Mutex m_FileWriteMutex = new System.Threading.Mutex();
        public FileLogger(string sFilename)
        {
            m_sFilename = sFilename;
        }

        public void Log(string sMessage, 
            [System.Runtime.CompilerServices.CallerFilePath] string sFilePath = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int nLineNumber = 0)
        {
            // The setting is read on every call, so switching it takes effect at once.
            if (!Properties.Settings.Default.Logging) {
                return; // no logging
            }

            string sLogMessage = BuildLogMessage(sMessage: sMessage,
                                                 sFilePath: sFilePath,
                                                 nLineNumber: nLineNumber);
            WriteToLogFile(sLogMessage);
        }

        private string BuildLogMessage(string sMessage,
            string sFilePath, int nLineNumber)
        {
            

            string sShortFileName = "";
            if (sFilePath != null)
            {
                sShortFileName = System.IO.Path.GetFileName(sFilePath);
            }

            // Format message
            // [yyyy-mm-dd hh:mm:ss.fff] [file.cs:<lineNumber>] Message\n
            string sFormattedDateTime =
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"); // Millisecond precision
            string sMessageLog = String.Format("{0} [{1}:{2}] {3}\n",
              sFormattedDateTime, 
              sShortFileName,
              nLineNumber,
              sMessage);

            return sMessageLog;
        }

        private void WriteToLogFile(string sLogMessage)
        {
            m_FileWriteMutex.WaitOne();
            try {
            string sPath = System.IO.Path.GetDirectoryName(m_sFilename);
            if (!System.IO.Directory.Exists(sPath)) {
                System.IO.Directory.CreateDirectory(sPath);
            }

            // AppendAllText creates the file when missing but not its folder, which is why the
            // directory is created above.
            System.IO.File.AppendAllText(m_sFilename, sLogMessage);
            } finally {
            m_FileWriteMutex.ReleaseMutex();
            }
        }
    }
}
