using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Meldator
{
    /// <summary>
    /// Property-grid editor for select options: static options (CStaticSelectOptions) open the
    /// static options editor, a data query (CDynamicDataQuery) the dynamic one. Both editors stay
    /// open beside the grid and hand the edited options back through their own events, so the
    /// value returned here is the one passed in.
    /// </summary>
    public class COptionsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext Context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext Context, IServiceProvider Provider, object oValue)
        {
            PropertySpec Spec = GetPropertySpec(Context);

            if (oValue is CStaticSelectOptions)
            {
                CStaticOptionsEditorForm Editor = CStaticOptionsEditorForm.StaticOptionsEditor;
                Editor.SetOptions(oValue as CStaticSelectOptions);
                Editor.ShowEditor(Spec);
            }
            else if (oValue is CDynamicDataQuery)
            {
                CDynamicOptionsEditorForm Editor = CDynamicOptionsEditorForm.DynamicOptionsEditor;
                Editor.SetOptions(oValue as CDynamicDataQuery);
                Editor.ShowEditor(Spec);
            }

            return oValue;
        }

        private static PropertySpec GetPropertySpec(ITypeDescriptorContext Context)
        {
            PropertyBag.PropertySpecDescriptor Descriptor = Context?.PropertyDescriptor as PropertyBag.PropertySpecDescriptor;
            return Descriptor?.GetItem();
        }
    }
}
