using System;
using System.IO;
using obderio.Web.Configuration;

namespace obderio
{
    /// <summary>
    /// Starts the embedded web server over the web root beside the program, with default engine
    /// settings (the shared repository in App_Data) and user configuration, prints its address and stops on Enter or at the end of
    /// input. The optional argument is the port; without it the first free port from 49152 is
    /// taken.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var settings = new HttpSettings();
            settings.General.StoredRepositoryShared = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Shared.sid");
            var server = args.Length > 0
                ? new EmbeddedServer(settings, settings, AppDomain.CurrentDomain.BaseDirectory, int.Parse(args[0]), int.Parse(args[0]))
                : new EmbeddedServer(settings, settings, AppDomain.CurrentDomain.BaseDirectory);

            server.Start();
            Console.WriteLine(server.LocalUri);
            Console.ReadLine();
            server.Stop();
        }
    }
}
