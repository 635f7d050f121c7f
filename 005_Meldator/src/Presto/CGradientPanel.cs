/*
 * A Windows Forms panel that fills its whole client area with a two-color linear gradient and
 * draws a caption near the left edge, centered vertically. The gradient runs from BeginColor to an
 * end color that follows the control's BackColor, horizontally or vertically according to
 * Orientation. All drawing happens in OnPaint, with double buffering.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace Presto
{
	public class CGradientPanel : Panel
	{
        public enum Direction { Horizontal, Vertical };

        private Color        m_pBeginColor		= SystemColors.ActiveCaption;
		private Color        m_pEndColor			= SystemColors.Control;
        private Direction    m_pOrientation      = Direction.Horizontal;
        private string m_sCaption;
        
        // Required designer variable
		private System.ComponentModel.IContainer components = null;

		public CGradientPanel()
        {
            // This call is required by the Windows.Forms Designer
			InitializeComponent();
            // Double buffering with UserPaint lets OnPaint draw the gradient and caption in a
            // single buffered pass.
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint, true);
        }

        [Category("Gradient"),Description("First Gradient Color")]
		public Color BeginColor
		{
			get { return m_pBeginColor; }
			set { m_pBeginColor = value; }
		}

        [Category("Gradient"),Description("Orientation")]
        public Direction Orientation
		{
			get { return m_pOrientation; }
			set { m_pOrientation = value; }
		}

        [Category("Gradient"), Description("Caption")]
        public string Caption
        {
            get { return m_sCaption; }
            set { m_sCaption = value; }
	    }

		protected override void OnPaint(PaintEventArgs e)
		{
            LinearGradientBrush linearBrush;
            Rectangle rect = new Rectangle(0, 0, Width, Height);
            // LinearGradientBrush rejects a rectangle with zero width or height, so a collapsed
            // panel paints nothing.
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            
        	if (m_pOrientation == Direction.Horizontal)
                linearBrush = new LinearGradientBrush(rect, m_pBeginColor, m_pEndColor, LinearGradientMode.Horizontal);
            else
                linearBrush = new LinearGradientBrush(rect, m_pBeginColor, m_pEndColor, LinearGradientMode.Vertical);

            Rectangle newrect = new Rectangle(0, 0, Width, Height);
			e.Graphics.FillRectangle(linearBrush, newrect);

            SolidBrush textBrush = new SolidBrush(ForeColor);
            StringFormat stringFormat = new StringFormat();
            stringFormat.Alignment = StringAlignment.Near;
            // The text area starts 10 px from the left, and y centers one line. Example: Height 40
            // and Font.Height 14 give 20 − 7 = 13, using integer division.
            RectangleF newRect = new RectangleF(10,Height/2 - Font.Height/2,Width-10,Height);

            e.Graphics.DrawString(this.Caption,Font,textBrush ,newRect,stringFormat );

		}

        protected override void OnBackColorChanged(System.EventArgs e)
        {
            // The gradient's end color tracks BackColor, so setting BackColor is how the end color
            // is chosen. Until BackColor changes, the end color is SystemColors.Control.
            m_pEndColor = BackColor;
        }

		/// <summary> 
		/// Clean up any resources being used
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // CGradientPanel
            // 
            this.ResumeLayout(false);

		}
		#endregion
    }
}
