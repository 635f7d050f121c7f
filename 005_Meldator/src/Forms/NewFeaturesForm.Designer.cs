namespace Meldator.Forms
{
    partial class NewFeaturesForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.LinkLabel linkLabelGuide;
        private System.Windows.Forms.Button buttonOk;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelText = new System.Windows.Forms.Label();
            this.linkLabelGuide = new System.Windows.Forms.LinkLabel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.labelTitle.Location = new System.Drawing.Point(12, 12);
            this.labelTitle.Size = new System.Drawing.Size(436, 24);
            this.labelTitle.Text = "What's new";
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.TabIndex = 0;
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(12, 44);
            this.labelText.Size = new System.Drawing.Size(436, 90);
            this.labelText.Text = "The changes of this version are described in the upgrader's guide.\r\n\r\nThis window opens once after each upgrade; it can be opened again from the Help menu.";
            this.labelText.Name = "labelText";
            this.labelText.TabIndex = 1;
            // 
            // linkLabelGuide
            // 
            this.linkLabelGuide.AutoSize = true;
            this.linkLabelGuide.Location = new System.Drawing.Point(12, 150);
            this.linkLabelGuide.Size = new System.Drawing.Size(200, 13);
            this.linkLabelGuide.Text = "Open the upgrader's guide";
            this.linkLabelGuide.Name = "linkLabelGuide";
            this.linkLabelGuide.TabIndex = 2;
            this.linkLabelGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelGuide_LinkClicked);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(373, 187);
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.Text = "OK";
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.TabIndex = 3;
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // NewFeaturesForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonOk;
            this.ClientSize = new System.Drawing.Size(460, 220);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.linkLabelGuide);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.labelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewFeaturesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "What's New";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.NewFeaturesForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
