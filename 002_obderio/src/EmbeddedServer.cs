/*
 * Hosts an ASP.NET web server (CassiniDev `Server`) on a port picked at construction, listening on
 * loopback or on all interfaces, and beside it keeps a pool of up to ten named pipe instances that
 * each hand one connecting client the current settings as XML. `Start` creates the pool
 * dictionary, fills it, starts the web server and only then sets `Running`. `Stop` clears
 * `Running` first, shuts the web server down, closes every pipe and nulls the dictionary under
 * `SettingsPipeLock`. Pipe callbacks run on other threads and read `Running` to decide whether to
 * replace themselves, so that flag and the lock are the state shared by `Start`, `Stop` and the
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Diagnostics;
using CassiniDev;
using ixrinia.Configuration;
using obderio.Web.Configuration;
using ixrinia.Utilities;
using XmlNode = System.Xml.XmlNode;

namespace obderio
{
    /// <summary>
    /// Class that mimics the web server embedded in VS and allows the app to be runned within a process.
    /// </summary>
    public class EmbeddedServer
    {
        /// <summary>
        /// How many pipes can exist simultaneously.
        /// </summary>
        private const int NumberOfSettingsPipeServers = 10;

        #region Public Properties

        /// <summary>
        /// Local Uri of the server. The uri contains the IP/Port variables determined from calling Start on the embedded server.
        /// For use by all local clients e.g. The loop back iface client and the task bar.
        /// </summary>
        public Uri LocalUri =>
            !Running ? null : new UriBuilder("http", "localhost", Port, WebAppServer.VirtualPath).Uri;

        /// <summary>
        /// Exposed for clients outside the local machine.
        /// Returns remote Uri
        /// </summary>
        public Uri RemoteUri =>
            !Running || LocalOnly ? null : new UriBuilder("http", WebAppServer.HostName, Port, WebAppServer.VirtualPath).Uri;
        /// <summary>
        /// Universal property that will be either Local or Remote,
        /// depending on the configuration.
        /// </summary>
        public Uri Uri => LocalOnly ? LocalUri : RemoteUri;

        #endregion

        #region Public Variables

        /// <summary>
        /// Used to identify whether the server is local only or not.
        /// </summary>
        public bool LocalOnly { get; }

        /// <summary>
        /// Flag that contains whether the server is running
        /// </summary>
        public bool Running { get; private set; } = false;

        /// <summary>
        /// Port used by the embedded server to listen to
        /// </summary>
        public int Port { get; }

        /// <summary>
        /// Setting for the embedded server.
        /// </summary>
        public ISettings Settings { get; }

        /// <summary>
        /// User configuration for the embedded server.
        /// </summary>
        public ICommonUserConfiguration UserConfiguration { get; }

        #endregion

        #region Private variables

        /// <summary>
        /// Embedded ASP.net server
        /// </summary>
        private Server WebAppServer { get; }

        /// <summary>
        ///    Named settings pipe server.
        /// </summary>
        private Dictionary<NamedPipeServerStream, IAsyncResult> SettingsPipeServers { get; set; }

        /// <summary>
        ///    Guards SettingsPipeServers across pipe callbacks, Start and Stop.
        /// </summary>
        private readonly object SettingsPipeLock = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// The port is picked here, once, from the TCP listeners active at construction time, not
        /// when `Start` runs. The defaults 49152 to 65535 are the dynamic/private port range.
        /// `localOnly` decides the listen address (loopback or any), the host name given to the
        /// server and whether `RemoteUri` is null.
        /// </summary>
        public EmbeddedServer(
            ISettings settings,
            ICommonUserConfiguration userConfiguration,
            string path = @".\",
            int startPort = 49152,
            int endPort = 65535,
            bool randomPort = false,
            bool localOnly = true)
        {
            // Only `settings` is checked here; the other arguments are stored as given.
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings), "The settings may not be null.");
            }
            // Configure instance
            Settings = settings;
            // `UserConfiguration` is read later by `SerializeSettings` for the sign-on name and
            // password sent over the pipes.
            UserConfiguration = userConfiguration;
            LocalOnly = localOnly;
            // Calculate absolute path.
            var absolutePath = Path.GetFullPath(path);
            // Get available port
            Port = FindNextAvailableServerPort(startPort, endPort, randomPort);
            // Determine Listen Address
            var listenAddress = LocalOnly ? IPAddress.Loopback : IPAddress.Any;
            // Determine Hostname
            var hostName = LocalOnly ? "localhost" : GetLocalIPAddress();
            // Create CassiniDev WebServer object
            WebAppServer = new Server(Port, "/", absolutePath, listenAddress, hostName);
        }

        #endregion

        #region Destructor

        /// <summary>
        /// Runs on the finalizer thread if the object is collected without `Stop`, so the web
        /// server and pipes are still shut down; it does nothing when the server is no longer
        /// running.
        /// </summary>
        ~EmbeddedServer()
        {
            // `Stop` returns at once when `Running` is false, so an earlier explicit `Stop` makes
            // this call harmless.
            Stop();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Begin running the server.
        /// </summary>
        /// <returns><c>true</c> if successful, otherwise <c>false</c>.</returns>
        public bool Start()
        {
            // A second `Start` while running leaves the existing pool and server alone and just
            // reports `true`.
            if (!Running)
            {
                // Initialise the state and start servers.
                SettingsPipeServers = new Dictionary<NamedPipeServerStream, IAsyncResult>();
                // Each call adds one waiting pipe instance and returns `true`, so the empty loop
                // keeps creating instances until the pool holds `NumberOfSettingsPipeServers` (10)
                // or a creation fails. All instances share one pipe name.
                while (StartSettingsPipeServer())
                {
                }
                // The pipes already exist when `Running` becomes true. A client that connects
                // before then is served by `PipeServerConnected`, but its instance is neither
                // removed nor replaced, because that callback checks `Running`.
                WebAppServer.Start();
                Running = true;
            }
            // Reports the flag rather than the outcome of `WebAppServer.Start`, so an exception
            // from that call propagates instead of yielding `false`.
            return Running;
        }

        /// <summary>
        /// Stop the server.
        /// </summary>
        /// <returns><c>true</c> if successful, otherwise <c>false</c>.</returns>
        public bool Stop()
        {
            if (Running)
            {
                // Closing a pipe that is still waiting makes its `PipeServerConnected` callback
                // run. That callback sees `Running` as false, so it does not touch the dictionary
                // or start a replacement while the loop below enumerates it.
                Running = false; // Set the running flag FIRST to indicate we are in an intentional termination.
                WebAppServer.ShutDown();

                // Close all pipes....
                lock (SettingsPipeLock)
                {
                    // Enumerating `SettingsPipeServers` inside the lock keeps
                    // `StartSettingsPipeServer` and the callbacks from changing the dictionary
                    // during the loop.
                    foreach (var pipe in SettingsPipeServers)
                    {
                        pipe.Key.Close();
                    }
                    // A null dictionary makes `StartSettingsPipeServer` return `false`, so no pipe
                    // can be added after `Stop`. The next `Start` builds a fresh dictionary.
                    SettingsPipeServers = null;
                }
            }
            // Also `true` when the server was not running to begin with.
            return !Running;
        }
        #endregion

        #region Utility Methods

        /// <summary>
        /// Picks a listening port in the inclusive range `[startPort, endPort]` from the machine's
        /// active TCP listeners. It draws randomly when `randomPort` is set, and otherwise walks
        /// upward from `startPort`.
        /// </summary>
        private int FindNextAvailableServerPort(int startPort, int endPort, bool randomPort)
        {

            // Deferred LINQ query over the listener endpoints in range. It is enumerated once, by
            // `ToList` or by `OrderBy`, depending on the branch.
            var ports =
                IPGlobalProperties.GetIPGlobalProperties()
                    .GetActiveTcpListeners()
                    .Where(endpoint => endpoint.Port >= startPort && endpoint.Port <= endPort)
                    .Select(endpoint => endpoint.Port);

            if (randomPort)
            {
                var rand = new Random();
                // `Random.Next` excludes its upper bound, hence `endPort + 1` to make `endPort`
                // itself reachable.
                var newPort = rand.Next(startPort, endPort + 1);
                var activePorts = ports.ToList();
                var used = new List<int>();
                // Each active port that is drawn is recorded in `used`, and later draws skip
                // recorded ports, so `used` holds distinct ports. For example, with range
                // 5000–5002 and ports 5000 and 5001 active: drawing 5001 records it; redrawing
                // gives 5000, which is recorded; the next redraw can only give 5002, which is
                // returned.
                while (activePorts.Contains(newPort))
                {
                    used.Add(newPort);
                    // `used` reaches the size of the range only once every port in the range has
                    // been drawn and found active.
                    if (used.Count >= (endPort - startPort) + 1)
                    {
                        // Socket error 10048 is the standard "address already in use" code.
                        throw new SocketException(10048);
                    }
                    do
                    {
                        newPort = rand.Next(startPort, endPort + 1);
                    } while (used.Contains(newPort));
                }
                return newPort;
            }
            else
            {
                // Candidate port. It moves up by one for each active port met in ascending order,
                // and the first active port above the candidate leaves a gap. For example, with
                // start 49152 and ports 49152, 49153 and 49155 active, the candidate goes to
                // 49153, then 49154, and 49155 > 49154 returns 49154.
                var porthandled = startPort;
                foreach (var port in ports.OrderBy(port => port))
                {
                    if (port > porthandled)
                    {
                        return porthandled;
                    }
                    porthandled++;
                }

                // Reached when no gap was found. The candidate is then one past the last active
                // port seen, or `startPort` when none is active, and it is rejected only if it has
                // moved beyond `endPort`.
                if (porthandled > endPort)
                {
                    throw new SocketException(10048);
                }

                return porthandled;
            }
        }

        /// <summary>
        /// Adds one waiting pipe instance to the pool. It returns `true` only when an instance was
        /// created and registered, and `false` when the server is stopped (dictionary null), when
        /// the pool is full, or when creation fails.
        /// </summary>
        private bool StartSettingsPipeServer()
        {
            // `Monitor` locks are re-entrant, so this lock is taken safely whether the call comes
            // from `Start` or from a callback thread.
            lock (SettingsPipeLock)
            {
                // A null dictionary means `Stop` has run or `Start` has not, and the count cap
                // keeps the pool at ten instances at most.
                if (SettingsPipeServers != null && SettingsPipeServers.Keys.Count < NumberOfSettingsPipeServers)
                {
                    NamedPipeServerStream pipe = null;

                    try
                    {
                        // The name carries the current process id, so a client must know this
                        // process's id to connect. `PipeOptions.Asynchronous` is required for
                        // `BeginWaitForConnection`. The instance cap matches the pool size, and
                        // buffer sizes of 0 leave buffer sizing to the system.
                        pipe = new NamedPipeServerStream("EmbeddedServerSettingsPipe_" + Process.GetCurrentProcess().Id, PipeDirection.InOut, NumberOfSettingsPipeServers, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 0, 0, CreateSettingsPipeSecurity());
                        // The pipe is passed as the async state so `PipeServerConnected` can
                        // recover it from the `IAsyncResult`.
                        var ar = pipe.BeginWaitForConnection(PipeServerConnected, pipe);
                        SettingsPipeServers.Add(pipe, ar);
                        return true;
                    }
                    catch (Exception) // Error occurred creating the pipe, close it.
                    {
                        // `pipe` is still null if the constructor itself threw, and there is then
                        // nothing to close.
                        if (pipe != null)
                        {
                            pipe.Close();
                            if (Running)
                            {
                                SettingsPipeServers?.Remove(pipe);
                            }
                        }
                        return false;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// On Windows, builds a pipe ACL containing a single allow rule that gives the current
        /// process user full control. A null result lets the pipe constructor apply its default
        /// security.
        /// </summary>
        private static PipeSecurity CreateSettingsPipeSecurity()
        {
            // Mono has no pipe access rules; off Windows the pipe keeps its default access.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return null;
            var security = new PipeSecurity();
            // The identity is needed only to read its user SID, so it is disposed straight after
            // the rule is added.
            using (var identity = WindowsIdentity.GetCurrent())
            {
                security.AddAccessRule(new PipeAccessRule(identity.User, PipeAccessRights.FullControl, AccessControlType.Allow));
            }
            return security;
        }

        /// <summary>
        /// Runs on a thread-pool thread when a client connects, and also when a waiting pipe is
        /// closed by `Stop`. Each instance serves a single client: it writes the settings once,
        /// closes, and is then replaced while the server is running.
        /// </summary>
        private void PipeServerConnected(IAsyncResult ar)
        {
            // This is the pipe that `StartSettingsPipeServer` passed as the async state.
            var pipe = ar.AsyncState as NamedPipeServerStream;
            try
            {
                // Throws when the pipe was closed rather than connected (the `Stop` path). The
                // empty catch absorbs that, as well as any write failure from a client that has
                // gone away.
                pipe.EndWaitForConnection(ar);
                // The settings are rebuilt on every connection, so each client receives the values
                // current at that moment. `WriteString` sends at most 65535 bytes of the UTF-16
                // XML.
                StreamString.WriteString(pipe, SerializeSettings().OuterXml);
            }
            catch (Exception)
            {
                //Do nothing
            }
            finally
            {
                // Closing in `finally` frees the instance slot whether or not the write succeeded.
                pipe.Close();
                // After `Stop` the dictionary is already null and every pipe is already closed, so
                // removal is skipped.
                if (Running)
                {
                    lock (SettingsPipeLock)
                    {
                        SettingsPipeServers?.Remove(pipe);
                    }
                }
            }
            // Starting a replacement keeps ten instances waiting for clients. It is skipped once
            // `Stop` has cleared `Running`.
            if (Running)
            {
                StartSettingsPipeServer();
            }
        }

        /// <summary>
        /// Builds a serializable `HttpConfiguration` from `Settings`, `UserConfiguration` and the
        /// `DebugSingleton` flags, then turns it into an XML node. The result includes the sign-on
        /// user name and password.
        /// </summary>
        private XmlNode SerializeSettings()
        {
            #region Convert Internal Settings to Serializable Configuration

            // Read internal settings and copy to serializable settings 
            var fgbsettings = Settings.Display.CurrentDisplayScheme ?? new GraphicalAppearanceScheme();
            // One display attribute string per display category. A new default
            // `GraphicalAppearanceScheme` is used when no current scheme is set, so this never
            // indexes a null scheme.
            var serialisedformatbackgroundsettings = new HttpConfiguration.GraphicalBits()
            {
                Background = fgbsettings[DisplayCategory.Background].DisplayAttributeString,
                UnknownProtected = fgbsettings[DisplayCategory.UnknownProtected].DisplayAttributeString,
                UnknownEntryCapable = fgbsettings[DisplayCategory.UnknownEntryCapable].DisplayAttributeString,
                FixedProtected = fgbsettings[DisplayCategory.FixedProtected].DisplayAttributeString,
                FixedEntryCapable = fgbsettings[DisplayCategory.FixedEntryCapable].DisplayAttributeString,
                MenuHeading = fgbsettings[DisplayCategory.MenuHeading].DisplayAttributeString,
                MenuItem = fgbsettings[DisplayCategory.MenuItem].DisplayAttributeString,
                Message = fgbsettings[DisplayCategory.Message].DisplayAttributeString,
                Instruction = fgbsettings[DisplayCategory.Instruction].DisplayAttributeString,
                HelpText = fgbsettings[DisplayCategory.HelpText].DisplayAttributeString,
                FieldPrompt = fgbsettings[DisplayCategory.FieldPrompt].DisplayAttributeString,
                OutputField = fgbsettings[DisplayCategory.OutputField].DisplayAttributeString,
                Url = fgbsettings[DisplayCategory.Url].DisplayAttributeString,
                Entryfield = fgbsettings[DisplayCategory.Entryfield].DisplayAttributeString,
                MultilineEntryfield = fgbsettings[DisplayCategory.MultilineEntryfield].DisplayAttributeString,
                OptionField = fgbsettings[DisplayCategory.OptionField].DisplayAttributeString,
                CheckField = fgbsettings[DisplayCategory.CheckField].DisplayAttributeString,
                SubfileHeading = fgbsettings[DisplayCategory.SubfileHeading].DisplayAttributeString,
                SubfileData = fgbsettings[DisplayCategory.SubfileData].DisplayAttributeString,
                SubfileDataalternate = fgbsettings[DisplayCategory.SubfileDataalternate].DisplayAttributeString,
                SubfileEntryfield = fgbsettings[DisplayCategory.SubfileEntryfield].DisplayAttributeString,
                SubfileOption = fgbsettings[DisplayCategory.SubfileOption].DisplayAttributeString,
                FunctionKey = fgbsettings[DisplayCategory.FunctionKey].DisplayAttributeString,
                PushButton = fgbsettings[DisplayCategory.PushButton].DisplayAttributeString,
                HoverColor = fgbsettings[DisplayCategory.HoverColor].DisplayAttributeString,
                FieldChoice = fgbsettings[DisplayCategory.FieldChoice].DisplayAttributeString,
                ScreenTitle = fgbsettings[DisplayCategory.ScreenTitle].DisplayAttributeString,
                ScreenInfo = fgbsettings[DisplayCategory.ScreenInfo].DisplayAttributeString
            };

            // Enum settings become strings through `Convert.ToString` and, for some, `TrimPrefix`.
            // Command history is joined with `;`, for example `a`, `b`, `c` become `a;b;c`. The
            // seedless `Aggregate` throws on an empty sequence, hence the `Any` check. The scaling
            // factor is the settings percentage only when scaling is fixed, and 100 otherwise. The
            // skin is always `PostModernSkin`.
            var serialisableconfiguration = new HttpConfiguration
            {
                Repository =
                {
                    SharedSidFile = Settings.General.StoredRepositoryShared,
                    LocalSidFile = Settings.General.StoredRepositoryUser,
                    LocalSidFileHistory = Settings.General.LocalSidHistoryItems.ToArray(),
                    SharedSidFileHistory = Settings.General.SharedSidHistoryItems.ToArray()
                },
                SignOn =
                {
                    SignonUsername = UserConfiguration.SignonUsername,
                    SignonPassword = UserConfiguration.SignonPassword
                },
                General =
                {
                    GoogleMapsApiKey = Settings.General.GoogleMapsApiKey
                },
                Commands =
                {
                    CommandMax = Convert.ToString(Settings.Commands.MaxCommands),
                    CommandHistory =
                        Settings.Commands.History.Any()
                            ? Settings.Commands.History.Aggregate((accumulatedValue, nextValue)
                                => accumulatedValue + ";" + nextValue)
                            : string.Empty // Avoid InvalidOperationException message (no value provided for sequence)
                },
                Display =
                {
                    BackGround =
                    {
                        BackgroundPicture = Settings.Display.BgPicture,
                        BackgroundAlign = Convert.ToString(Settings.Display.BgAlignment).TrimPrefix("PicAlign"),
                        BackgroundColor = Convert.ToString(Settings.Display.BgColor).TrimPrefix("PicColor"),
                        BackgroundOpacity = Convert.ToString(Settings.Display.BgOpacity),
                        BackgroundSize = Convert.ToString(Settings.Display.BgSize).TrimPrefix("PicSize"),
                        BackgroundTile = Convert.ToString(Settings.Display.BgTile).TrimPrefix("PicTile"),
                        BackgroundMaskcolor = Settings.Display.BgMaskColor.ToHexString(),
                        BackgroundUseMaskcolor = Settings.Display.BgUseMaskColor.ToString()
                    },
                    Menus =
                    {
                        MenusPicture = Settings.Display.MenuNormal,
                        MenusHover = Settings.Display.MenuHover,
                        MenusDown = Settings.Display.MenuDown,
                        MenusDisabled = Settings.Display.MenuDisabled,
                        MenusMaskcolor = Settings.Display.MenuMaskColor.ToHexString(),
                        MenusUseMaskcolor = Convert.ToString(Settings.Display.MenuUseMaskColor),
                        MenusShownumbers = Convert.ToString(Settings.Display.MenuUseOptionNumbers)
                    },
                    Appearance =
                    {
                        GraphicalBackgroundColours = serialisedformatbackgroundsettings
                    },
                    Maintain24x80FontAspectRatio = Settings.Display.Maintain24x80FontAspectRatio,
                    Maintain27x132FontAspectRatio = Settings.Display.Maintain27x132FontAspectRatio
                },
                Preferences =
                {                  
                    // If the scalingfactor in the user configuration is locked, then the ScalingPercentage value of the
                    //  Display settings will be 100 by default - This is unwanted behaviour, so enforce the value read 
                    //  from the user settings.

                    ScalingFactor = Settings.Display.IsScalingFixed ? Settings.Display.ScalingPercentage : 100 ,
                    SuppressIntermediateScreen = Settings.Preferences.SuppressIntermediateScreen,
                    IntermediateWait = Settings.Preferences.IntermediateWait
                },
                Debug =
                {
                    Tracing = DebugSingleton.DebugTrace,
                    Recognition = DebugSingleton.DebugRecognition,
                    FieldTable = DebugSingleton.DebugFieldTable,
                    Rules = DebugSingleton.DebugRules,
                    Layout = DebugSingleton.DebugLayout,
                    CommsApi = DebugSingleton.DebugCommsApi,
                    DataStream = DebugSingleton.DebugDataStream,
                    PrintDataStream = DebugSingleton.DebugPrintDataStream,
                    TransactionPlayer = DebugSingleton.DebugTransactionPlayer,
                    OpenAccess = DebugSingleton.DebugOpenAccess
                },
                Skins =
                {
                    ActiveSkin = "PostModernSkin"
                }
            };
            #endregion
            // The runtime type of the configuration object is passed to the serializer, and the
            // caller sends the node's `OuterXml`.
            return XmlNodeSerialiser.Serialize(serialisableconfiguration.GetType(), serialisableconfiguration);
        }

        /// <summary>
        /// Framing used on the settings pipe: a two-byte big-endian length followed by that many
        /// bytes of UTF-16 little-endian text (`Encoding.Unicode`).
        /// </summary>
        public static class StreamString
        {
            public static string ReadString(Stream ioStream)
            {
                int len;
                // `ReadByte` returns -1 at end of stream, so a stream that has already ended
                // yields -256 + -1 = -257 and the method returns null.
                len = ioStream.ReadByte() * 256;
                len += ioStream.ReadByte();
                // A zero length also returns null instead of an empty string.
                if (len <= 0)
                {
                    return null;
                }
                var inBuffer = new byte[len];
                ioStream.Read(inBuffer, 0, len);
                return Encoding.Unicode.GetString(inBuffer);
            }

            public static int WriteString(Stream ioStream, string outString)
            {
                // Null or empty input writes nothing at all, not even a length prefix, and returns
                // 0.
                if (string.IsNullOrEmpty(outString))
                {
                    return 0;
                }

                var outBuffer = Encoding.Unicode.GetBytes(outString);
                var len = outBuffer.Length;
                // The length must fit two bytes, so longer payloads are cut to their first 65535
                // bytes.
                if (len > UInt16.MaxValue)
                {
                    len = (int)UInt16.MaxValue;
                }
                // High byte then low byte. For example, 300 bytes gives 1 and 44, and `ReadString`
                // rebuilds 1 * 256 + 44 = 300.
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len & 255));
                ioStream.Write(outBuffer, 0, len);
                ioStream.Flush();

                // Counts the full encoded length plus the two prefix bytes, even when the payload
                // was cut to 65535 bytes.
                return outBuffer.Length + 2;
            }
        }

        /// <summary>
        /// Helper method to get local IP Address
        /// </summary>
        /// <returns><see cref="string"/> Of IP Address</returns>
        private string GetLocalIPAddress()
        {
            // Stays empty when the host has no IPv4 address, and the remote host name is then an
            // empty string.
            var ipaddr = "";
            var host = Dns.GetHostEntry(Dns.GetHostName());

            // DNS lookup of this machine's own name; the first IPv4 (`InterNetwork`) address in
            // list order wins, and IPv6 entries are skipped.
            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipaddr = ip.ToString();
                    break;
                }
            }
            return ipaddr;
        }
        #endregion

    }
}
