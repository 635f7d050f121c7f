/*
 * Appends text lines to one log file that stays open between OpenLog and CloseLog. The m_bActive
 * flag makes repeated opens or closes do nothing. WriteToLog expects an opened log and reports
 * failure through its return value rather than throwing.
 */
using System;
using System.IO;

namespace Catapult
{
    public class CCommLog
    {
        bool m_bActive;
        string m_sLogFileName;
        FileStream m_pLogFileStream;
        StreamWriter m_pLogWriter;

        public CCommLog(string sInFileName, bool bAutoStart)
        {
            m_bActive = false;
            m_sLogFileName = sInFileName;
            if (bAutoStart)
                OpenLog();
        }

        public void OpenLog()
        {
            if (!m_bActive)
            {
                try
                {
                    // Append mode keeps earlier entries, and FileShare.Read lets other processes
                    // read the file while this one writes.
                    m_pLogFileStream = new FileStream(m_sLogFileName, FileMode.Append, FileAccess.Write, FileShare.Read);
                    m_pLogWriter = new StreamWriter(m_pLogFileStream);
                }
                catch (System.IO.IOException)
                {
                    //if there is an error, try renaming the file, this is in case there are two
                    //programs trying to access the same log file.
                    m_sLogFileName = m_sLogFileName + "1";
                    // The changed name is kept, so later opens use it too; for example "comm.log"
                    // becomes "comm.log1". A second failure here is not caught.
                    m_pLogFileStream = new FileStream(m_sLogFileName, FileMode.Append, FileAccess.Write, FileShare.Read);
                    m_pLogWriter = new StreamWriter(m_pLogFileStream);
                }
                m_bActive = true;
            }
        }

        public void CloseLog()
        {
            if (m_bActive)
            {
                try
                {
                    m_pLogWriter.Close();
                    m_pLogFileStream.Close();
                }
                catch (System.ObjectDisposedException)
                {
                }
                m_bActive = false;
            }
        }

        public bool WriteToLog(CCommLogEntry pIncEntry)
        {
            try
            {
                m_pLogWriter.WriteLine(pIncEntry.sCreatedMsg);
                // Flushing after every line puts each entry in the file at once rather than when
                // the writer closes.
                m_pLogWriter.Flush();
                return true;
            }
            catch (System.IO.IOException)
            {
                // After this close, later writes hit the closed writer and return false until
                // OpenLog runs again.
                CloseLog();
                return false;
            }
            catch (System.ObjectDisposedException)
            {
                return false;
            }
        }

    }
}
