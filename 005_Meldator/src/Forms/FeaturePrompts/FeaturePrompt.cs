/*
 * Base dialog for one step of a settings wizard. Subclasses add radio button choices and fill in
 * the title, preview and text. The caller then reads DialogResult along with GetOption and
 * GetChoice. Next or Finish closes with OK and Previous closes with Retry. The constructor's step
 * numbers drive the step label and decide whether Previous is enabled and Next becomes Finish.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Authentication;
using System.Windows.Forms;

namespace Meldator.Forms.FeaturePrompts
{
    public class FeaturePrompt : Form
    {
        string m_sOptionName;
        public FeaturePrompt(string sOptionName, int nStep, int nLastStep)
        {
            m_sOptionName = sOptionName;
            m_nStep = nStep;

            InitializeComponent();
            // Collapses the preview box until a subclass assigns an image; because its size mode
            // is AutoSize, it then grows to fit that image.
            pictureBoxBeforeText.Size = new Size(0, 0);
            labelStep.Text = string.Format("Step {0} of {1}", nStep, nLastStep);

            // Step 1 has no earlier step, so Previous is disabled; a wizard of one step gets both
            // this and Finish.
            if (nStep == 1)
            {
                buttonPrevious.Enabled = false;
            }
            if (nStep == nLastStep)
            {
                SetLast();
            }
        }

        private void buttonDone_Click(object sender, EventArgs e)
        {
            // Sets Cancel only while the Next/Finish button is visible; otherwise Close alone
            // decides the result.
            if (buttonSet.Visible)
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            Close();
        }

        protected void AddChoice(string sChoiceText, string sChoiceValue)
        {
            bool bChecked = true;
            Point oChoicePoint = new Point(10, 25);

            // Each new radio button goes just right of the last control in the group box. The
            // first one starts at (10, 25) and is the only one checked.
            int nChoiceCount = groupBoxChoices.Controls.Count;
            if (nChoiceCount > 0)
            {
                bChecked = false;
                oChoicePoint = groupBoxChoices.Controls[nChoiceCount - 1].Location;
                oChoicePoint.X += groupBoxChoices.Controls[nChoiceCount - 1].Width;
            }
            
            RadioButton oButton = new RadioButton();
            oButton.Text = sChoiceText;
            oButton.Location = oChoicePoint;
            // The width is the text width plus 30 pixels, which leaves room for the radio circle.
            oButton.Width = TextRenderer.MeasureText(oButton.Text, oButton.Font).Width + 30;
            oButton.Checked = bChecked;
            oButton.Tag = sChoiceValue;
            groupBoxChoices.Controls.Add(oButton);
        }

        public string GetOption()
        {
            return m_sOptionName;
        }

        public string GetChoice()
        {
            // Returns the tag of the first checked radio button, or an empty string when none is
            // checked.
            foreach (Control oControl in groupBoxChoices.Controls)
            {
                if (oControl is RadioButton && (oControl as RadioButton).Checked)
                {
                    return (oControl as RadioButton).Tag as string;
                }
            }
            return "";
        }

        private int m_nStep;
        private void buttonNext_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        public void SetLast()
        {
            buttonSet.Text = "Finish";
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Retry;
            Close();
        }

        private IContainer components = null;
        protected Label labelTitle;
        private Button buttonCancel;
        private FlowLayoutPanel flowLayoutPanel1;
        protected PictureBox pictureBoxBeforeText;
        protected GroupBox groupBoxChoices;
        protected Label label1;
        protected Label labelText;
        private Button buttonSet;
        private Label labelStep;
        private Button buttonPrevious;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            labelTitle = new Label();
            buttonCancel = new Button();
            flowLayoutPanel1 = new FlowLayoutPanel();
            pictureBoxBeforeText = new PictureBox();
            labelText = new Label();
            label1 = new Label();
            groupBoxChoices = new GroupBox();
            buttonSet = new Button();
            labelStep = new Label();
            buttonPrevious = new Button();
            flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)pictureBoxBeforeText).BeginInit();
            SuspendLayout();

            // labelTitle
            labelTitle.AutoSize = true;
            flowLayoutPanel1.SetFlowBreak(labelTitle, true);
            labelTitle.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Regular, GraphicsUnit.Point, 0);
            labelTitle.Location = new Point(5, 5);
            labelTitle.Margin = new Padding(5);
            labelTitle.Name = "labelTitle";
            labelTitle.Padding = new Padding(5);
            labelTitle.Size = new Size(131, 35);
            labelTitle.TabIndex = 0;
            labelTitle.Text = "Feature Title";

            // buttonCancel
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Location = new Point(386, 221);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(buttonDone_Click);

            // flowLayoutPanel1
            flowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel1.Controls.Add(labelTitle);
            flowLayoutPanel1.Controls.Add(pictureBoxBeforeText);
            flowLayoutPanel1.Controls.Add(labelText);
            flowLayoutPanel1.Controls.Add(label1);
            flowLayoutPanel1.Controls.Add(groupBoxChoices);
            flowLayoutPanel1.Location = new Point(8, 8);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(453, 202);
            flowLayoutPanel1.TabIndex = 5;

            // pictureBoxBeforeText
            flowLayoutPanel1.SetFlowBreak(pictureBoxBeforeText, true);
            pictureBoxBeforeText.Location = new Point(3, 59);
            pictureBoxBeforeText.Name = "pictureBoxBeforeText";
            pictureBoxBeforeText.Padding = new Padding(5);
            pictureBoxBeforeText.Size = new Size(100, 50);
            pictureBoxBeforeText.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBoxBeforeText.TabIndex = 6;
            pictureBoxBeforeText.TabStop = false;

            // labelText
            labelText.AutoSize = true;
            labelText.Location = new Point(5, 117);
            labelText.Margin = new Padding(5);
            labelText.Name = "labelText";
            labelText.Size = new Size(151, 13);
            labelText.TabIndex = 10;
            labelText.Text = "Text description blah blah blah";

            // label1
            label1.AutoSize = true;
            flowLayoutPanel1.SetFlowBreak(label1, true);
            label1.Location = new Point(164, 112);
            label1.MaximumSize = new Size(350, 0);
            label1.Name = "label1";
            label1.Padding = new Padding(5);
            label1.Size = new Size(10, 23);
            label1.TabIndex = 9;

            // groupBoxChoices
            groupBoxChoices.Anchor = AnchorStyles.None;
            groupBoxChoices.FlatStyle = FlatStyle.Flat;
            groupBoxChoices.Location = new Point(5, 140);
            groupBoxChoices.Margin = new Padding(5);
            groupBoxChoices.MinimumSize = new Size(200, 50);
            groupBoxChoices.Name = "groupBoxChoices";
            groupBoxChoices.Padding = new Padding(5, 20, 5, 5);
            groupBoxChoices.Size = new Size(443, 57);
            groupBoxChoices.TabIndex = 8;
            groupBoxChoices.TabStop = false;

            // buttonSet
            buttonSet.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonSet.Location = new Point(305, 221);
            buttonSet.Name = "buttonSet";
            buttonSet.Size = new Size(75, 23);
            buttonSet.TabIndex = 6;
            buttonSet.Text = "Next";
            buttonSet.UseVisualStyleBackColor = true;
            buttonSet.Click += new EventHandler(buttonNext_Click);

            // labelStep
            labelStep.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelStep.AutoSize = true;
            labelStep.Location = new Point(8, 226);
            labelStep.Name = "labelStep";
            labelStep.Size = new Size(61, 13);
            labelStep.TabIndex = 7;
            labelStep.Text = "Step X of Y";

            // buttonPrevious
            buttonPrevious.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonPrevious.Location = new Point(224, 221);
            buttonPrevious.Name = "buttonPrevious";
            buttonPrevious.Size = new Size(75, 23);
            buttonPrevious.TabIndex = 8;
            buttonPrevious.Text = "Previous";
            buttonPrevious.UseVisualStyleBackColor = true;
            buttonPrevious.Click += new EventHandler(buttonPrevious_Click);

            // FeaturePrompt
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(475, 252);
            Controls.Add(buttonPrevious);
            Controls.Add(labelStep);
            Controls.Add(buttonSet);
            Controls.Add(buttonCancel);
            Controls.Add(flowLayoutPanel1);
            Name = "FeaturePrompt";
            Padding = new Padding(5);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Settings Wizard";
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ((ISupportInitialize)pictureBoxBeforeText).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
