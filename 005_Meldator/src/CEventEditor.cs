/*
 * Lets a property grid edit CPrestoString values in a modal code dialog. EditValue shows
 * CEventEditorForm owned by the main form and takes the edited text only when the dialog returns
 * OK. A Cancel, or a value of any other type, comes back unchanged.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace Meldator
{
    public class CEventEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext Context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext Context, System.IServiceProvider Provider, object Value)
        {
            if (Value is CPrestoString)
            {
                CEventEditorForm Editor = new CEventEditorForm(Value as CPrestoString);
                DialogResult eResult = Editor.ShowDialog(CMainForm.Main);

                if (eResult == DialogResult.OK)
                {
                    Value = Editor.Value;
                }
                Editor.Close();
            }
            return Value;
        }
    }
}
