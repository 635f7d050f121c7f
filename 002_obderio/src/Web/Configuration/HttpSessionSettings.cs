/*
 * Wraps another IHttpSettings and passes every property through to it, both reads and writes,
 * except Commands. For commands, each instance keeps its own CommandSettings object. The
 * constructor fills that object once with the source's MaxCommands and its History entries, so
 * commands added through this wrapper go to that separate object rather than to the wrapped one.
 */
using ixrinia.Configuration;
using ixrinia.Utilities;

namespace obderio.Web.Configuration
{
    public class HttpSessionSettings : IHttpSettings
    {
		/// <summary>
		/// The wrapped settings. Every member except Commands reads from and writes to this object,
		/// so setting ActiveSkin or SignonPassword here changes it on the wrapped instance.
		/// </summary>
		IHttpSettings SourceSettings { get; }
		ICommandSettings SessionCommandSettings { get; }

		public HttpSessionSettings(IHttpSettings httpSettings)
		{
			SourceSettings = httpSettings;
			// A new CommandSettings instance, not the source's, so the wrapper's command list can
			// diverge from the source's. Only MaxCommands and the history strings are carried
			// over.
			SessionCommandSettings = new CommandSettings
			{
				MaxCommands = httpSettings.Commands.MaxCommands
			};
			// Each history entry is added through the new object's Add, in the order the source
			// enumerates them.
			foreach (string item in httpSettings.Commands.History)
				SessionCommandSettings.Add(item);
		}

		#region ISettings implementation
		
		public IPreferenceSettings Preferences => SourceSettings.Preferences;

		public IDisplaySettings Display => SourceSettings.Display;

	    public IGeneralSettings General => SourceSettings.General;

	    public ICommandSettings Commands => SessionCommandSettings;

	    public IKeyboardSettings Keyboard => SourceSettings.Keyboard;

		#endregion

		#region ICommonUserConfiguration implementation

		public string SignonUsername
		{
			get => SourceSettings.SignonUsername;
			set => SourceSettings.SignonUsername = value;
		}

		public string SignonPassword
		{
			get => SourceSettings.SignonPassword;
		    set => SourceSettings.SignonPassword = value;
		}

		#endregion

		#region IHttpSettings implementation

		public string ActiveSkin
        {
            get { return SourceSettings.ActiveSkin; }
            set { SourceSettings.ActiveSkin = value; }
        }

		public string[] AdminsList
		{
			get { return SourceSettings.AdminsList; }
			set { SourceSettings.AdminsList = value; }
		}
		
		public string ConnectionName
		{
			get { return SourceSettings.ConnectionName; }
			set { SourceSettings.ConnectionName = value; }
		}

		public int RedirectionDelay
        {
            get { return SourceSettings.RedirectionDelay; }
            set { SourceSettings.RedirectionDelay = value; }
        }

        public string StartupMacro
		{
			get { return SourceSettings.StartupMacro; }
			set { SourceSettings.StartupMacro = value; }
		}

		public string StartupOption
		{
			get { return SourceSettings.StartupOption; }
			set { SourceSettings.StartupOption = value; }
		}

		public string ShowImages
		{
			get { return SourceSettings.ShowImages; }
			set { SourceSettings.ShowImages = value; }
		}

		public string ShowFunctionkey
		{
			get { return SourceSettings.ShowFunctionkey; }
			set { SourceSettings.ShowFunctionkey = value; }
		}

        public string WebServicesNamespace
        {
            get { return SourceSettings.WebServicesNamespace; }
            set { SourceSettings.WebServicesNamespace = value; }
        }

		#endregion
    }
}
