/*
 * Supplies HTTP settings by asking the hosting process over a local named pipe, and holds a lazily
 * created Stats object.
 */
using System.Diagnostics;
using System.IO.Pipes;
using System.Xml;
using static obderio.EmbeddedServer;

namespace obderio.Web.Configuration
{
    public class ConfigurationProvider : IConfigurationProvider
    {
        public HttpSettings Settings
        {
            get
            {
                // Each read of Settings opens a new connection to the pipe named after the current
                // process ID, reads one string, parses it as XML and deserializes its root
                // element; nothing is cached.
                using (var settingsStream = new NamedPipeClientStream(
                    ".", "EmbeddedServerSettingsPipe_" + Process.GetCurrentProcess().Id, PipeDirection.InOut,
                    PipeOptions.Asynchronous))
                {
                    // Connect without a timeout waits until the server end accepts.
                    settingsStream.Connect();
                    
                    var settings = StreamString.ReadString(settingsStream);
                    var document = new XmlDocument();
                    document.LoadXml(settings);
                    return HttpSettings.Deserialize(document.DocumentElement);
                }
            }
        }

        private Stats m_Stats;
        public Stats Stats
        {
            get
            {
                // Created on first access and reused afterwards.
                if (m_Stats == null)
                    m_Stats = new Stats();
                return m_Stats;
            }
        }

        public void WriteStats()
        {
        }
    }
}
