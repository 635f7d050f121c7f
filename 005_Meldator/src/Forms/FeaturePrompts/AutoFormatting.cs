/*
 * Wizard step that asks how label text is auto formatted. It offers three choices, stores the
 * picked one under the option name "autointell", and shows a preview image scaled to 800 pixels
 * wide.
 */
using System;
using System.Drawing;
using System.Security.Authentication;
using System.Security.Policy;
using System.Windows.Forms;

namespace Meldator.Forms.FeaturePrompts
{
    public class AutoFormatting : FeaturePrompt
    {
        public AutoFormatting(int nPromptIndex, int nPromptCount)
            : base("autointell", nPromptIndex, nPromptCount)
        {
            // Being the first choice added, None starts checked and is what GetChoice returns if
            // the user changes nothing.
            AddChoice("None", "N");
            AddChoice("Left", "Y");
            AddChoice("Right", "Right");

            labelTitle.Text = "Auto Formatting";
            Image oImage = Image.FromFile(Application.StartupPath + "/Images/autoformatting_preview.png");
            int iWidth = 800;
            // The height keeps the source aspect ratio: a 1600x900 image becomes 800x450, and
            // integer division drops any fraction.
            pictureBoxBeforeText.Image = oImage.GetThumbnailImage(iWidth, (iWidth * oImage.Height) / oImage.Width, null, IntPtr.Zero);
            labelText.Text = "Autoformatting allows you to automatically adjust the appearance of label text. You can remove the guidelines and either left or right align shorter field. The none option will cause the labels to remain unmodified.";
            Size = new Size(900, 500);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private new void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(96F, 96F);
            ClientSize = new Size(475, 312);
            Name = "AutoFormatting";
            ResumeLayout(false);

        }
    }
}
