/*
 * Wizard step that asks how errors are shown and stores the picked value under the option name
 * "javascriptoptions/errorhandling". For two of the choices, the value stored differs from the
 * text the user sees.
 */
using System;
using System.Drawing;
using System.Security.Authentication;
using System.Security.Policy;
using System.Windows.Forms;

namespace Meldator.Forms.FeaturePrompts
{
    public class ErrorHandling : FeaturePrompt
    {
        public ErrorHandling(int nPromptIndex, int nPromptCount)
            : base("javascriptoptions/errorhandling", nPromptIndex, nPromptCount)
        {
            // Both is checked by default because it is added first, and it stores Default; Message
            // stores Ignore.
            AddChoice("Both", "Default");
            AddChoice("Dialog", "Dialog");
            AddChoice("Message", "Ignore");

            labelTitle.Text = "Error Handling";
            Image oImage = Image.FromFile(Application.StartupPath + "/Images/errorhandling_preview.png");
            int iWidth = 800;
            // Scales the preview to 800 pixels wide with a matching height, so a 1000x600 image
            // becomes 800x480.
            pictureBoxBeforeText.Image = oImage.GetThumbnailImage(iWidth, (iWidth * oImage.Height) / oImage.Width, null, IntPtr.Zero);
            labelText.Text = "When Presto encounters an error, it can display it in a number of different ways. Dialog will pop up a message box containing the error text, Message will display in the message area on the screen without interruption, and Both will perform both of the other operations.";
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
            Name = "ErrorHandling";
            ResumeLayout(false);

        }
    }
}
