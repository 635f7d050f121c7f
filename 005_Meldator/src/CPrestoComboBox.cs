using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Meldator
{
    /// <summary>
    /// Drop-down editor for a property whose values are picked from a list of checkable entries
    /// (the spec's "Name:value;..." default value). The checked values are joined by ';' into the
    /// new CPrestoString value.
    /// </summary>
    public class CPrestoComboBox : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext Context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext Context, IServiceProvider Provider, object oValue)
        {
            IWindowsFormsEditorService EditorService = Provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (EditorService == null || !(oValue is CPrestoString))
            {
                return oValue;
            }

            using (PrestoComboBoxControl ComboControl = new PrestoComboBoxControl())
            {
                ComboControl.SetData(Context, EditorService, oValue);
                EditorService.DropDownControl(ComboControl);
                return new CPrestoString(ComboControl.GetValue());
            }
        }
    }
}
