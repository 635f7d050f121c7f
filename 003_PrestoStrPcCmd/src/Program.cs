using System;
using System.Windows.Forms;

namespace PrestoStrPcCmd
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The log file lies in the same folder as the roaming copy of the configuration.
            ILogger Logger = new FileLogger(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\BRABELIA\Presto\PrestoStrPcCmd.log");

            Application.Run(new MainForm(Logger));
        }
    }
}
