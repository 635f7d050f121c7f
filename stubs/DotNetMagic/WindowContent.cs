// Replaces Crownwood.DotNetMagic.Docking.WindowContent (the tabbed window that shows contents in a zone):
// a WinForms TabControl with one page per content.
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Docking
{
    public class WindowContent : TabControl
    {
        internal WindowContent(Zone zone)
        {
            ParentZone = zone;
            Dock = DockStyle.Fill;
            zone.WindowContent = this;
            zone.Controls.Add(this);
        }

        public Zone ParentZone { get; private set; }
        public State State { get { return ParentZone.State; } }
    }
}
