namespace Meldator.Forms
{
    partial class EditCustomization
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Button buttonRename;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.Label labelTypeValue;
        private System.Windows.Forms.Label labelChanged;
        private System.Windows.Forms.Label labelChangedValue;
        private System.Windows.Forms.Label labelPages;
        private System.Windows.Forms.ListBox listBoxPages;
        private System.Windows.Forms.TextBox textBoxContent;
        private System.Windows.Forms.Button buttonOpen;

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
            this.labelType = new System.Windows.Forms.Label();
            this.labelTypeValue = new System.Windows.Forms.Label();
            this.labelChanged = new System.Windows.Forms.Label();
            this.labelChangedValue = new System.Windows.Forms.Label();
            this.labelPages = new System.Windows.Forms.Label();
            this.listBoxPages = new System.Windows.Forms.ListBox();
            this.textBoxContent = new System.Windows.Forms.TextBox();
            this.buttonOpen = new System.Windows.Forms.Button();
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
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(12, 42);
            this.labelType.Size = new System.Drawing.Size(100, 13);
            this.labelType.Text = "Type:";
            this.labelType.AutoSize = true;
            this.labelType.Name = "labelType";
            this.labelType.TabIndex = 3;
            // 
            // labelTypeValue
            // 
            this.labelTypeValue.Location = new System.Drawing.Point(90, 42);
            this.labelTypeValue.Size = new System.Drawing.Size(150, 13);
            this.labelTypeValue.Text = "";
            this.labelTypeValue.AutoSize = true;
            this.labelTypeValue.Name = "labelTypeValue";
            this.labelTypeValue.TabIndex = 4;
            // 
            // labelChanged
            // 
            this.labelChanged.Location = new System.Drawing.Point(250, 42);
            this.labelChanged.Size = new System.Drawing.Size(100, 13);
            this.labelChanged.Text = "Last changed:";
            this.labelChanged.AutoSize = true;
            this.labelChanged.Name = "labelChanged";
            this.labelChanged.TabIndex = 5;
            // 
            // labelChangedValue
            // 
            this.labelChangedValue.Location = new System.Drawing.Point(340, 42);
            this.labelChangedValue.Size = new System.Drawing.Size(170, 13);
            this.labelChangedValue.Text = "";
            this.labelChangedValue.AutoSize = true;
            this.labelChangedValue.Name = "labelChangedValue";
            this.labelChangedValue.TabIndex = 6;
            // 
            // labelPages
            // 
            this.labelPages.Location = new System.Drawing.Point(12, 64);
            this.labelPages.Size = new System.Drawing.Size(100, 13);
            this.labelPages.Text = "Used by pages (key / sequence):";
            this.labelPages.AutoSize = true;
            this.labelPages.Name = "labelPages";
            this.labelPages.TabIndex = 7;
            // 
            // listBoxPages
            // 
            this.listBoxPages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxPages.Location = new System.Drawing.Point(12, 82);
            this.listBoxPages.Size = new System.Drawing.Size(496, 82);
            this.listBoxPages.Name = "listBoxPages";
            this.listBoxPages.TabIndex = 8;
            // 
            // textBoxContent
            // 
            this.textBoxContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxContent.Location = new System.Drawing.Point(12, 172);
            this.textBoxContent.Size = new System.Drawing.Size(496, 228);
            this.textBoxContent.Multiline = true;
            this.textBoxContent.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxContent.AcceptsReturn = true;
            this.textBoxContent.WordWrap = false;
            this.textBoxContent.ReadOnly = true;
            this.textBoxContent.Name = "textBoxContent";
            this.textBoxContent.TabIndex = 9;
            // 
            // buttonOpen
            // 
            this.buttonOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpen.Location = new System.Drawing.Point(433, 408);
            this.buttonOpen.Size = new System.Drawing.Size(75, 23);
            this.buttonOpen.Text = "Open";
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.TabIndex = 10;
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // EditCustomization
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(520, 440);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.textBoxContent);
            this.Controls.Add(this.listBoxPages);
            this.Controls.Add(this.labelPages);
            this.Controls.Add(this.labelChangedValue);
            this.Controls.Add(this.labelChanged);
            this.Controls.Add(this.labelTypeValue);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.buttonRename);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelDescription);
            this.Name = "EditCustomization";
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
