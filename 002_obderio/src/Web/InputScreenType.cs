/*
 * Which screen submitted input targets, as used by FindTargetScreen.
 */
namespace obderio.Web
{
    public enum InputScreenType
    {
        Unknown,
        ActiveScreen,
        MasterScreen
    }
}
