// Replaces Crownwood.DotNetMagic.Docking.Zone (one docked area of the outside docking library):
// a WinForms panel docked to one side of the managed container, or held by a floating form.
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Docking
{
    public class Zone : Panel
    {
        internal Zone(State state)
        {
            State = state;
        }

        internal State State { get; private set; }
        internal WindowContent WindowContent { get; set; }
    }
}
