/*
 * Small immutable value types: one tags a push update with its kind, and one captures the title
 * and screens of a display. In the display state, TopScreen is the active screen, and
 * OuterMostScreen falls back to the base screen when there is no master screen.
 */
using ixrinia.Fields;

namespace obderio.Web
{
	public struct PushUpdate
	{
		public PushUpdateType Type { get; }

		public PushUpdate(PushUpdateType type)
		{
			Type = type;
		}
	}

	public struct DisplayState
	{
		public string Title { get; }

		public IScreen MasterScreen { get; }

		public IScreen ActiveScreen { get; }

		public IScreen TopScreen => ActiveScreen;

		public IScreen BaseScreen { get; }

		public IScreen OuterMostScreen => MasterScreen ?? BaseScreen;

		public DisplayState(string title, IScreen masterScreen, IScreen activeScreen, IScreen baseScreen)
		{
			Title = title;
			MasterScreen = masterScreen;
			ActiveScreen = activeScreen;
			BaseScreen = baseScreen;
		}
	}
}
