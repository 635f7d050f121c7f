/*
 * A Button split into a normal click area and a drop-down area on its right, marked by a separator
 * line and a small triangle. Clicks in the rightmost 20 pixels open the attached ContextMenuStrip
 * below the button, and clicks elsewhere raise the normal Click event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Meldator.HelperClasses
{

    class MenuButton : Button
    {
        [DefaultValue(null)]
        public ContextMenuStrip Menu { get; set; }

        protected override void OnClick(EventArgs e)
        {
            // The current mouse position is read instead of event data, so a click raised from the
            // keyboard counts as a drop-down click only if the pointer happens to be over the
            // right edge.
            Point buttonClickPoint = this.PointToClient(
                new Point(Control.MousePosition.X,
                Control.MousePosition.Y));

            if (this.ClientRectangle.Contains(buttonClickPoint) && buttonClickPoint.X >= this.Size.Width - 20)
            {
                ShowButtonMenu();
            }
            else
            {
                base.OnClick(e);
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            // The arrow is a triangle 7 pixels wide and 4 high, starting 14 pixels from the right
            // edge and centred vertically. The separator sits 19 pixels from the right edge,
            // running from 4 pixels below the top to 5 above the bottom.
            int xPos = (this.ClientRectangle.Width - 14);
            int yPos = (this.ClientRectangle.Height / 2 - 1);

            Brush b = this.Enabled ? SystemBrushes.ControlText : SystemBrushes.ButtonShadow;
            Point[] pts = { 
                                new Point(xPos, yPos),
                                new Point(xPos + 7, yPos),
                                new Point(xPos + 3, yPos + 4) };

            pevent.Graphics.FillPolygon(b, pts);

            Pen p = SystemPens.ButtonShadow;
            Point[] linePts = {
                             new Point(xPos - 5, 4),
                             new Point(xPos - 5, this.ClientRectangle.Height - 5)};

            pevent.Graphics.DrawLine(p, linePts[0], linePts[1]);
        }

        public void ShowButtonMenu()
        {
            // Does nothing without a Menu; otherwise the menu opens at the button's bottom-left
            // corner.
            if (this.Menu != null)
            {
                this.Menu.Show(this, new Point(0, this.Height), ToolStripDropDownDirection.BelowRight);
            }
        }

    }
}
