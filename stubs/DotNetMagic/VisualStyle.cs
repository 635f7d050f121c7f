// Replaces Crownwood.DotNetMagic.Common.VisualStyle (the outside docking library's look setting);
// the stand-in draws plain WinForms panels whatever style is asked for.
namespace Crownwood.DotNetMagic.Common
{
    public enum VisualStyle
    {
        IDE
    }
}
