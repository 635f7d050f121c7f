using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Meldator.HelperClasses.TypeEditors;

namespace Meldator.HelperClasses
{
    /// <summary>
    /// Hands the keys typed into a property grid's edit box to the selected property's type editor
    /// first, when that editor implements IKeyDownEventHandler. A key the editor consumes does not
    /// reach the grid.
    /// </summary>
    public class PropertyGridKeyDownPropagator
    {
        private PropertyGrid m_PropertyGrid;

        public PropertyGridKeyDownPropagator(PropertyGrid PropertyGrid)
        {
            m_PropertyGrid = PropertyGrid;
            HookControl(m_PropertyGrid);
        }

        /// <summary>
        /// The grid builds its edit box among its inner controls, some only later, so every child,
        /// present or added afterwards, is hooked.
        /// </summary>
        private void HookControl(Control Parent)
        {
            foreach (Control Child in Parent.Controls)
            {
                Child.KeyDown += Control_KeyDown;
                HookControl(Child);
            }
            Parent.ControlAdded += Control_ControlAdded;
        }

        private void Control_ControlAdded(object sender, ControlEventArgs e)
        {
            e.Control.KeyDown += Control_KeyDown;
            HookControl(e.Control);
        }

        private void Control_KeyDown(object sender, KeyEventArgs e)
        {
            GridItem Item = m_PropertyGrid.SelectedGridItem;
            PropertyDescriptor Descriptor = Item?.PropertyDescriptor;
            if (Descriptor == null)
            {
                return;
            }

            IKeyDownEventHandler Handler = Descriptor.GetEditor(typeof(UITypeEditor)) as IKeyDownEventHandler;
            if (Handler != null && Handler.HandleKeyDown(e, m_PropertyGrid))
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }
    }
}
