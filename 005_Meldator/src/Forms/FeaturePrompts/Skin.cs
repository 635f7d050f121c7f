/*
 * Wizard step that asks which starting skin to use and stores the choice under the option name
 * "skin". Each stored value is the same as its displayed text.
 */
using System;
using System.Drawing;
using System.Security.Authentication;
using System.Security.Policy;
using System.Windows.Forms;

namespace Meldator.Forms.FeaturePrompts
{
    public class Skin : FeaturePrompt
    {
        public Skin(int nPromptIndex, int nPromptCount)
            : base("skin", nPromptIndex, nPromptCount)
        {
            // Nightfall, added first, is the preselected answer.
            AddChoice("Nightfall", "Nightfall");
            AddChoice("Sonora", "Sonora");
            AddChoice("Cascadia", "Cascadia");

            labelTitle.Text = "Skin";
            Image oImage = Image.FromFile(Application.StartupPath + "/Images/skin_preview.png");
            int iWidth = 800;
            // Scales the preview to 800 pixels wide and keeps the source height-to-width ratio, so
            // a 400x300 image becomes 800x600.
            pictureBoxBeforeText.Image = oImage.GetThumbnailImage(iWidth, (iWidth * oImage.Height) / oImage.Width, null, IntPtr.Zero);
            labelText.Text = "Presto provides default skins to get you started, and the ability to create your own new skins. Which look would you like to start with?";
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
            Name = "Skin";
            ResumeLayout(false);

        }
    }
}
