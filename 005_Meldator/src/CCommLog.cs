using System;
using System.IO;

namespace Meldator
{
    /// <summary>
    /// Used to manage the communications logs
    /// </summary>
    public class CCommLog
    {
        private bool m_bActive;
        private string m_sLogFileName;
        private FileStream m_pLogFileStream;
        private StreamWriter m_pLogWriter;

        public CCommLog(string sInFileName, Boolean bAutoStart)
        {
            this.m_bActive = false;
            // Log files live under the roaming application-data folder; sInFileName should include
            // an extension, because the retry logic inserts a counter before the last '.'.
            m_sLogFileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\ESDI\Presto\Comm Logs\" + sInFileName;

            if (bAutoStart)
            {
                this.OpenLog();
            }
        }

        public void OpenLog()
        {
            bool bRetry = true;
            int nAddToFile = 1;

            if (this.m_bActive == false)
            {
                // The loop keeps going until a file opens. A missing folder is created and the
                // same name is tried again; any other IO error on an existing file renames the
                // file and retries, otherwise the log stays closed.
                while (bRetry)
                {
                    try
                    {
                        m_pLogFileStream = new FileStream(m_sLogFileName, FileMode.Append, FileAccess.Write, FileShare.Read);
                        m_pLogWriter = new StreamWriter(m_pLogFileStream);
                        bRetry = false;
                    }
                    catch (DirectoryNotFoundException)
                    {
                        FileInfo fInfo = new FileInfo(m_sLogFileName);
                        fInfo.Directory.Create();
                    }
                    catch (IOException)
                    {
                        if (!File.Exists(m_sLogFileName))
                        {
                            // Another name would not help here, so the log is left closed.
                            return;
                        }

                        //Better create another log so we don't conflict...
                        m_sLogFileName = m_sLogFileName.Insert(m_sLogFileName.LastIndexOf('.'), nAddToFile.ToString());
                        nAddToFile++;
                    }
                }

                m_bActive = true;
            }
        }

        public void CloseLog()
        {
            if (m_bActive == true)
            {
                try
                {
                    if (m_pLogWriter != null)
                    {
                        m_pLogWriter.Close();
                    }

                    if (m_pLogFileStream != null)
                    {
                        m_pLogFileStream.Close();
                    }
                }
                catch (System.ObjectDisposedException)
                {
                }

                m_bActive = false;
            }
        }

        public bool WriteToLog(CCommLogEntry pIncomingEntry)
        {
            try
            {
                if (m_pLogWriter != null && m_pLogWriter.BaseStream != null)
                {
                    m_pLogWriter.WriteLine(pIncomingEntry.sCreatedMsg);
                    // Flushing after every line keeps the log complete on disk if the process ends
                    // suddenly.
                    m_pLogWriter.Flush();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.IO.IOException)
            {
                // An IO error closes the log, and later writes keep failing until OpenLog is
                // called again.
                this.CloseLog();
                return false;
            }
            catch (System.ObjectDisposedException)
            {
                return false;
            }
        }
    }
}
