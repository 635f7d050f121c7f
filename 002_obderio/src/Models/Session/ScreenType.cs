/*
 * Names the three screen layers a session exposes: base, master and top.
 */
#region


#endregion

namespace obderio.Models.Session
{
    public enum ScreenType
    {
        BaseScreen,
        MasterScreen,
        TopScreen
    }
}
