/*
 * Reports exceptions that escape the application. ThreadExceptionHandler takes Windows Forms
 * thread exceptions: it writes a dump, shows a dialog and then exits. UnHandledExceptionHandler
 * takes exceptions from the AppDomain event: it writes a dump and logs to the event log, showing a
 * message box and exiting only if logging fails. Both use SendErrorReport, which always calls
 * CreateDumpFile and, when the loaded configuration enables it, starts an external reporter
 * process with the dump path and version.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using System.IO;
using System.Diagnostics;

namespace Meldator
{
	/// <summary>
	/// exception handling for the application
	/// </summary>
	class ExceptionHandler
	{
        public static void ThreadExceptionHandler(object sender, ThreadExceptionEventArgs t)
        {
            try
            {
                Exception ex = t.Exception;

                SendErrorReport(ex);

                ShowThreadExceptionDialog("Presto", ex);
            }
            catch (Exception)
            {
                // Do not continue execution - the app might be in a bad state.
            }
            finally
            {
                // finally exits even when reporting or the dialog throws, so execution never
                // resumes after an exception reaches this handler.
                Application.Exit();
            }
        }

        public static void UnHandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // The cast throws if the thrown object is not an Exception, which the catch below
                // then handles.
                Exception ex = (Exception)e.ExceptionObject;

                string errorMsg = "An application error occurred. Please contact Fabrikam Support with the following information:\n\n";

                string sDumpFile = SendErrorReport(ex);

                // Since we can't prevent the app from terminating, log this to the event log.
                if (!EventLog.SourceExists("ThreadException"))
                {
                    EventLog.CreateEventSource("ThreadException", "Application");
                }
                EventLog myLog = new EventLog();
                myLog.Source = "ThreadException";
                myLog.WriteEntry((errorMsg + ex.Message) + "\n\nStack Trace:\n" + ex.StackTrace);
            }
            catch (Exception exc)
            {
                try
                {
                    System.Windows.Forms.MessageBox.Show("Fatal Non-UI Error. Could not write the error to the event log. Reason: " + exc.Message, "Fatal Non-UI Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
                finally
                {
                    Application.Exit();
                }
            }
        }

        private static DialogResult ShowThreadExceptionDialog(string title, Exception e)
        {
            string errorMsg = "An application error occurred. Please contact the adminstrator" +
                " with the following information:\n\n";

            return MessageBox.Show(errorMsg + (e.Message) + "\n\nStack Trace:\n" + e.StackTrace, title,
                MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// Writes a dump file for the error and, if configured, launches the error reporter with it.
        /// </summary>
        private static string SendErrorReport(Exception e)
        {
            string sDumpFile = CreateDumpFile(e);

            // The dump file is written whether or not sending is enabled.
            if (CIdeConfigManager.LoadedConfig.IsSendingErrors)
            {
                // Build the dump file args
                string sOptionalArgs = "-ex";
                string sVersion = System.Windows.Forms.Application.ProductVersion.Split('.')[2];
                string sProductVersion = "-v Presto " + sVersion;
                string sDumpFileArg = "-f \"" + sDumpFile + "\"";
                string sServerKeyArg = "";

                if (CIdeConfigManager.LoadedConfig.IsSendingErrKey)
                {
                    foreach (ServerLicense license in CLocalKeyStore.RetrieveLocalKeyStore())
                    {
                        // Each stored entry adds -k "server" key; quotes are stripped from the
                        // server name so it stays one quoted argument, and a null name becomes
                        // empty.
                        sServerKeyArg = sServerKeyArg + "-k \"" + (license.sServerName ?? string.Empty).Replace("\"", string.Empty) + "\" " + license.sLicenseKey + " ";
                    }
                }

                string sArgs = sOptionalArgs + " " + sProductVersion + " " + sDumpFileArg + " " + sServerKeyArg;

                // Launch the dump manager
                try
                {
                    // The reporter executable is looked up in the startup folder; a missing file
                    // or failed start is swallowed so the handler carries on.
                    System.Diagnostics.Process.Start(System.Windows.Forms.Application.StartupPath + "\\wssndrpt.exe", sArgs);
                }
                catch (System.InvalidOperationException) { }
                catch (System.IO.FileNotFoundException) { }
                catch (System.ComponentModel.Win32Exception) { }
            }

            return sDumpFile;
        }

        private static string CreateDumpFile(Exception pIncomingException)
        {
            // Build File Name
            string sFileName;
            DateTime sDT = DateTime.Now;

            // The name is built from the current time to the second, so two dumps within one
            // second share a name and FileMode.Create overwrites the first.
            sFileName = System.Windows.Forms.Application.StartupPath + "\\"
                + sDT.Year.ToString("0000") + sDT.Month.ToString("00") + sDT.Day.ToString("00")
                + sDT.Hour.ToString("00") + sDT.Minute.ToString("00") + sDT.Second.ToString("00")
                + ".err";

            // Create FileStream
            FileStream fs = null;

            try
            {
                fs = new FileStream(sFileName, FileMode.Create, FileAccess.Write, FileShare.None);
            }
            catch (Exception)
            {
                // An empty path is returned when the file cannot be opened, and SendErrorReport
                // still passes it on.
                return "";
            }

            // Create file with stream writer
            StreamWriter writer = new StreamWriter(fs);
            Exception e = pIncomingException;

            int i = 0;
            // One numbered block per exception, starting at 1 for the outer one and following
            // InnerException until it is null.
            while (e != null)
            {
                i++;
                writer.WriteLine("+++++++++Exception #" + i.ToString() + "+++++++++");
                writer.WriteLine("");
                writer.WriteLine("Exception Type:");
                writer.WriteLine(e.GetType().ToString());
                writer.WriteLine("------------------------------");
                writer.WriteLine("Error Message:");
                writer.WriteLine(e.Message);

                // TargetSite can be null, for example when the method that threw is not known, so
                // that section is optional.
                if (e.TargetSite != null)
                {
                    writer.WriteLine("------------------------------");
                    writer.WriteLine("Faulty Method:");
                    writer.WriteLine(e.TargetSite.ToString());
                }
                writer.WriteLine("=============================");
                writer.WriteLine("Stack Trace:");
                writer.WriteLine(e.StackTrace);

                e = e.InnerException;
            }

            // Close and release the stream writer (which releases the file stream as well)
            writer.Close();
            fs.Close();

            return sFileName;
        }
	}
}
