using System;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Starts the IDE: hooks the error handlers, runs the config upgrade, then shows the main window.
    /// </summary>
    static class CProgram
    {
        [STAThread]
        static void Main()
        {
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(ExceptionHandler.ThreadExceptionHandler);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(ExceptionHandler.UnHandledExceptionHandler);

            Upgrader.PerformUpgrade();

            Application.Run(new CMainForm());
        }
    }
}
