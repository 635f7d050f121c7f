// Replaces Crownwood.DotNetMagic.Docking.State (where a docked content sits).
namespace Crownwood.DotNetMagic.Docking
{
    public enum State
    {
        Floating,
        DockTop,
        DockBottom,
        DockLeft,
        DockRight
    }
}
