/*
 * Lets a property grid pick an image through a modal file-open dialog, which shows as the grid's
 * ellipsis button. EditValue opens the dialog over the main form and returns a new CPrestoImage
 * for the chosen file.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;


namespace Meldator
{
	public class CustomFileNameEditor : UITypeEditor
	{
		[DefaultValue("Image files(*.bmp;*.gif;*.jpg;*.png) | *bmp;*jpg;*gif;*png|All files (*.*)|*.*")]
		String CustomFilter
		{
			get
			{
				return m_sCustomFilter;
			}
			set
			{
				m_sCustomFilter = value;
			}
		}
		String m_sCustomFilter = "Image files (*.bmp;*.gif;*.jpg;*.png) | *bmp;*jpg;*gif;*png|All files (*.*)|*.*";
		
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{ 
			return UITypeEditorEditStyle.Modal;
		}
		
		public override object EditValue(ITypeDescriptorContext context, 
			IServiceProvider provider, object oValue)
		{
			using (OpenFileDialog dlg = new OpenFileDialog()) 
			{
				dlg.Filter = CustomFilter;
				// Any result other than OK returns the incoming value unchanged, so the property
				// keeps its old image.
				if (dlg.ShowDialog(CMainForm.Main) == DialogResult.OK)
				{
					oValue = new CPrestoImage(dlg.FileName);
				}
			}
			return oValue;
		}
	}
}
