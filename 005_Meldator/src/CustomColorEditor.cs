using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Property-grid editor for CPrestoColor: a "..." button opens the colour dialog, and the value
    /// cell shows a swatch of the colour.
    /// </summary>
    public class CustomColorEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext Context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Only OK replaces the value; Cancel returns the incoming value unchanged.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext Context, IServiceProvider Provider, object oValue)
        {
            using (ColorDialog Dialog = new ColorDialog())
            {
                Dialog.FullOpen = true;
                CPrestoColor Current = oValue as CPrestoColor;
                if (Current != null && !Current.Color.IsEmpty)
                {
                    Dialog.Color = Current.Color;
                }

                if (Dialog.ShowDialog(CMainForm.Main) == DialogResult.OK)
                {
                    oValue = new CPrestoColor(Dialog.Color);
                }
            }
            return oValue;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext Context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            CPrestoColor Value = e.Value as CPrestoColor;
            if (Value != null && !Value.Color.IsEmpty)
            {
                using (SolidBrush Brush = new SolidBrush(Value.Color))
                {
                    e.Graphics.FillRectangle(Brush, e.Bounds);
                }
            }
        }
    }
}
