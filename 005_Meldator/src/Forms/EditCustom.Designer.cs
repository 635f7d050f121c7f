namespace Meldator.Forms
{
    partial class EditCustom
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Button buttonRename;
        private System.Windows.Forms.TextBox textBoxContent;
        private System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.Button buttonDetach;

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
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.buttonRename = new System.Windows.Forms.Button();
            this.textBoxContent = new System.Windows.Forms.TextBox();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.buttonDetach = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(12, 15);
            this.labelDescription.Size = new System.Drawing.Size(100, 13);
            this.labelDescription.Text = "Description:";
            this.labelDescription.AutoSize = true;
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.TabIndex = 0;
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.Location = new System.Drawing.Point(90, 12);
            this.textBoxDescription.Size = new System.Drawing.Size(337, 20);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.TabIndex = 1;
            // 
            // buttonRename
            // 
            this.buttonRename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRename.Location = new System.Drawing.Point(433, 10);
            this.buttonRename.Size = new System.Drawing.Size(75, 23);
            this.buttonRename.Text = "Rename";
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.TabIndex = 2;
            this.buttonRename.UseVisualStyleBackColor = true;
            this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
            // 
            // textBoxContent
            // 
            this.textBoxContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxContent.Location = new System.Drawing.Point(12, 40);
            this.textBoxContent.Size = new System.Drawing.Size(496, 320);
            this.textBoxContent.Multiline = true;
            this.textBoxContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxContent.AcceptsReturn = true;
            this.textBoxContent.WordWrap = false;
            this.textBoxContent.ReadOnly = true;
            this.textBoxContent.Name = "textBoxContent";
            this.textBoxContent.TabIndex = 3;
            // 
            // buttonOpen
            // 
            this.buttonOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpen.Location = new System.Drawing.Point(352, 368);
            this.buttonOpen.Size = new System.Drawing.Size(75, 23);
            this.buttonOpen.Text = "Open";
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.TabIndex = 4;
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // buttonDetach
            // 
            this.buttonDetach.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDetach.Location = new System.Drawing.Point(433, 368);
            this.buttonDetach.Size = new System.Drawing.Size(75, 23);
            this.buttonDetach.Text = "Detach";
            this.buttonDetach.Name = "buttonDetach";
            this.buttonDetach.TabIndex = 5;
            this.buttonDetach.UseVisualStyleBackColor = true;
            this.buttonDetach.Click += new System.EventHandler(this.buttonDetach_Click);
            // 
            // EditCustom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(520, 400);
            this.Controls.Add(this.buttonDetach);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.textBoxContent);
            this.Controls.Add(this.buttonRename);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelDescription);
            this.Name = "EditCustom";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Customization";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
