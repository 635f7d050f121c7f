/*
 * A Windows Forms control that draws an overlay whose look depends on its Name: a dashed outline,
 * a translucent header fill, alternating translucent row stripes, or a plain outline. It adds an
 * extended window style bit and skips background painting, so whatever lies beneath stays visible
 * around and through its drawing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class TransparentBox : Control
{
    public TransparentBox()
    {
        TabStop = false;
    }

    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams cp = base.CreateParams;
            // The OR keeps the styles the base class already set and adds this one bit.
            cp.ExStyle |= 0x20;
            return cp;
        }
    }

    /// <summary>
    /// The body is empty, so nothing erases the area before OnPaint draws.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        // Allow parent controls to paint background.
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        DrawBox(e.Graphics);
    }

    private void DrawBox(Graphics graphics)
    {
        Pen c;

        // This reads Parent.Parent.Name for every box, so the control must have a parent and a
        // grandparent or drawing fails here.
        if (Parent.Parent.Name == "formWrapperOriginalScreen")
            c = new Pen(Color.LimeGreen, 2);
        else
            c = new Pen(Color.LimeGreen, 2);

        if (Name == "WindowBox")
        {
            // DashPattern is in units of pen width, so {2, 2} with the 4 px pen gives 8 px dashes
            // and 8 px gaps. This branch also reads a third Parent level.
            float[] m_pDashValues = new float[2] { 2, 2 };

            if (Parent.Parent.Parent.Name == "formWrapperOriginalScreen")
                c = new Pen(Color.LimeGreen, 4);
            else
                c = new Pen(Color.LimeGreen, 4);


            c.DashPattern = m_pDashValues;

            Rectangle rect = new Rectangle(0, 0, System.Convert.ToInt32(Width), System.Convert.ToInt32(Height));
            graphics.DrawRectangle(c, rect);
        }
        else if (Name == "TableHeaderBox")
        {
            Rectangle rect = new Rectangle(1, 0, System.Convert.ToInt32(Width) - 1, System.Convert.ToInt32(Height));
            // An alpha of 160 keeps the header fill partly see-through. The fill starts at x 1 and
            // is 1 px narrower than the control.
            SolidBrush p = new SolidBrush(Color.FromArgb(160, 173, 216, 230));
            graphics.FillRectangle(p, rect);
        }
        else if (Name == "TableBox")
        {
            SolidBrush p = new SolidBrush(Color.FromArgb(100, 224, 255, 255));
            SolidBrush q = new SolidBrush(Color.FromArgb(100, 240, 248, 255));
            int h = Height;
            int r = 18;
            bool s = false;
            int t = 0;

            // Stripes are 18 px rows starting at y 2, beginning with q and alternating with p.
            // Example: Height 60 gives rows at y 2, 20 and 38, and the 6 px left over is not
            // filled.
            while (h >= r)
            {
                Rectangle b = new Rectangle(1, t * r + 2, System.Convert.ToInt32(Width - 2), r);
                if (s)
                {
                    graphics.FillRectangle(p, b);
                    s = false;
                }
                else
                {
                    graphics.FillRectangle(q, b);
                    s = true;
                }

                h -= r;
                t++;
            }
        }
        else if (Name == "Field")
        {
            // Outlined with the 2 px pen chosen at the top of the method.
            Rectangle rect = new Rectangle(0, 0, Convert.ToInt32(Width), Convert.ToInt32(Height));
            graphics.DrawRectangle(c, rect);
        }
    }
}
