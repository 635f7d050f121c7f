// Replaces Crownwood.DotNetMagic.Docking.Content (one dockable window of the outside docking library):
// a plain holder of the wrapped control, its title, name and sizes.
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Docking
{
    public class Content
    {
        private readonly DockingManager m_Manager;

        public Content(DockingManager manager, Control control)
        {
            m_Manager = manager;
            Control = control;
        }

        internal Control Control { get; private set; }
        public string Title { get; set; }
        public string FullTitle { get; set; }
        public string UniqueName { get; set; }
        public Point DisplayLocation { get; set; }
        public Size DisplaySize { get; set; }
        public Size AutoHideSize { get; set; }
        public Size FloatingSize { get; set; }
        public bool Visible { get; internal set; }
        public bool IsAutoHidden { get; internal set; }
        public WindowContent ParentWindowContent { get; internal set; }
    }
}
