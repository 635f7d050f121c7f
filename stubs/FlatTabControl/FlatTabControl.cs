// Replaces FlatTabControl.FlatTabControl (an outside flat-drawn tab control used by 005's settings
// window): a WinForms TabControl whose owner-drawn tabs are painted flat on myBackColor.
using System.Drawing;
using System.Windows.Forms;

namespace FlatTabControl
{
    public class FlatTabControl : TabControl
    {
        public Color myBackColor { get; set; } = SystemColors.Control;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            TabPage page = TabPages[e.Index];
            using (Brush back = new SolidBrush(e.Index == SelectedIndex ? SystemColors.Window : myBackColor))
                e.Graphics.FillRectangle(back, e.Bounds);
            if (ImageList != null && page.ImageIndex >= 0 && page.ImageIndex < ImageList.Images.Count)
                ImageList.Draw(e.Graphics, e.Bounds.Left + 4, e.Bounds.Top + 4, page.ImageIndex);
            TextRenderer.DrawText(e.Graphics, page.Text, Font, e.Bounds, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.Bottom);
            base.OnDrawItem(e);
        }
    }
}
