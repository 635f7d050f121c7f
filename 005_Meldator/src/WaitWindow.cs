/*
 * A small topmost message window with an image and a wait cursor. EndDialog sets an OK result,
 * which ends the window when it is shown modally. Closing queues Hide through BeginInvoke, so Hide
 * runs after the closing event.
 */
namespace Meldator
{
 using System.ComponentModel;
 using System.Drawing;
 using System.Windows.Forms;

 public class WaitWindow : Form
 {
  private IContainer components;
  public Label labelText;
  private PictureBox pictureBox1;

  public WaitWindow()
  {
   InitializeComponent();
  }

  public WaitWindow(string sMsg) : this()
  {
   labelText.Text = sMsg;
  }

  public void EndDialog()
  {
   DialogResult = DialogResult.OK;
  }

  private void WaitWindow_FormClosing(object sender, FormClosingEventArgs e)
  {
   this.BeginInvoke(new MethodInvoker(Hide));
  }

  protected override void Dispose(bool disposing)
  {
   if (disposing && components != null)
   {
    components.Dispose();
   }
   base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
   this.labelText = new System.Windows.Forms.Label();
   this.pictureBox1 = new System.Windows.Forms.PictureBox();
   ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
   this.SuspendLayout();
   //
   // labelText
   //
   this.labelText.AutoSize = true;
   this.labelText.Location = new System.Drawing.Point(73, 22);
   this.labelText.Name = "labelText";
   this.labelText.Size = new System.Drawing.Size(50, 13);
   this.labelText.TabIndex = 1;
   this.labelText.Text = "labelText";
   this.labelText.UseWaitCursor = true;
   //
   // pictureBox1
   //
   this.pictureBox1.Image = global::Meldator.Properties.Resources.Build;
   this.pictureBox1.InitialImage = null;
   this.pictureBox1.Location = new System.Drawing.Point(18, 8);
   this.pictureBox1.Name = "pictureBox1";
   this.pictureBox1.Padding = new System.Windows.Forms.Padding(5);
   this.pictureBox1.Size = new System.Drawing.Size(42, 42);
   this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
   this.pictureBox1.TabIndex = 2;
   this.pictureBox1.TabStop = false;
   this.pictureBox1.WaitOnLoad = true;
   //
   // WaitWindow
   //
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
   this.ClientSize = new System.Drawing.Size(277, 60);
   this.ControlBox = false;
   this.Controls.Add(this.pictureBox1);
   this.Controls.Add(this.labelText);
   this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
   this.Name = "WaitWindow";
   this.ShowIcon = false;
   this.ShowInTaskbar = false;
   this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
   this.TopMost = true;
   this.UseWaitCursor = true;
   this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WaitWindow_FormClosing);
   ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
   this.ResumeLayout(false);
   this.PerformLayout();
  }
 }
}
