namespace Meldator
{
    partial class CConnectionConfig
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListBox listBoxConnections;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelHost;
        private System.Windows.Forms.TextBox textBoxHost;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.NumericUpDown numericUpDownPort;
        private System.Windows.Forms.Label labelLibrary;
        private System.Windows.Forms.TextBox textBoxLibrary;
        private System.Windows.Forms.Label labelContentsURL;
        private System.Windows.Forms.TextBox textBoxContentsURL;
        private System.Windows.Forms.CheckBox checkBoxDefault;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonSetDefault;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ErrorProvider errorProvider;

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
            this.listBoxConnections = new System.Windows.Forms.ListBox();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelHost = new System.Windows.Forms.Label();
            this.textBoxHost = new System.Windows.Forms.TextBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
            this.labelLibrary = new System.Windows.Forms.Label();
            this.textBoxLibrary = new System.Windows.Forms.TextBox();
            this.labelContentsURL = new System.Windows.Forms.Label();
            this.textBoxContentsURL = new System.Windows.Forms.TextBox();
            this.checkBoxDefault = new System.Windows.Forms.CheckBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonSetDefault = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
            this.SuspendLayout();
            // 
            // listBoxConnections
            // 
            this.listBoxConnections.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.listBoxConnections.FormattingEnabled = true;
            this.listBoxConnections.Location = new System.Drawing.Point(12, 12);
            this.listBoxConnections.Size = new System.Drawing.Size(200, 232);
            this.listBoxConnections.Name = "listBoxConnections";
            this.listBoxConnections.TabIndex = 0;
            this.listBoxConnections.SelectedIndexChanged += new System.EventHandler(this.listBoxConnections_SelectedIndexChanged);
            this.listBoxConnections.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.listBoxConnections_Format);
            // 
            // buttonNew
            // 
            this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonNew.Location = new System.Drawing.Point(12, 255);
            this.buttonNew.Size = new System.Drawing.Size(75, 23);
            this.buttonNew.Text = "New";
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.TabIndex = 1;
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDelete.Location = new System.Drawing.Point(93, 255);
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(224, 15);
            this.labelName.Size = new System.Drawing.Size(100, 13);
            this.labelName.Text = "Name:";
            this.labelName.AutoSize = true;
            this.labelName.Name = "labelName";
            this.labelName.TabIndex = 3;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(320, 12);
            this.textBoxName.Size = new System.Drawing.Size(228, 20);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TabIndex = 4;
            this.textBoxName.TextChanged += new System.EventHandler(this.Field_Changed);
            // 
            // labelHost
            // 
            this.labelHost.Location = new System.Drawing.Point(224, 44);
            this.labelHost.Size = new System.Drawing.Size(100, 13);
            this.labelHost.Text = "Server host:";
            this.labelHost.AutoSize = true;
            this.labelHost.Name = "labelHost";
            this.labelHost.TabIndex = 5;
            // 
            // textBoxHost
            // 
            this.textBoxHost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxHost.Location = new System.Drawing.Point(320, 41);
            this.textBoxHost.Size = new System.Drawing.Size(228, 20);
            this.textBoxHost.Name = "textBoxHost";
            this.textBoxHost.TabIndex = 6;
            this.textBoxHost.TextChanged += new System.EventHandler(this.Field_Changed);
            // 
            // labelPort
            // 
            this.labelPort.Location = new System.Drawing.Point(224, 73);
            this.labelPort.Size = new System.Drawing.Size(100, 13);
            this.labelPort.Text = "Port:";
            this.labelPort.AutoSize = true;
            this.labelPort.Name = "labelPort";
            this.labelPort.TabIndex = 7;
            // 
            // numericUpDownPort
            // 
            this.numericUpDownPort.Location = new System.Drawing.Point(320, 71);
            this.numericUpDownPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDownPort.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownPort.Name = "numericUpDownPort";
            this.numericUpDownPort.TabIndex = 8;
            this.numericUpDownPort.ValueChanged += new System.EventHandler(this.Field_Changed);
            // 
            // labelLibrary
            // 
            this.labelLibrary.Location = new System.Drawing.Point(224, 102);
            this.labelLibrary.Size = new System.Drawing.Size(100, 13);
            this.labelLibrary.Text = "Library:";
            this.labelLibrary.AutoSize = true;
            this.labelLibrary.Name = "labelLibrary";
            this.labelLibrary.TabIndex = 9;
            // 
            // textBoxLibrary
            // 
            this.textBoxLibrary.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLibrary.Location = new System.Drawing.Point(320, 99);
            this.textBoxLibrary.Size = new System.Drawing.Size(228, 20);
            this.textBoxLibrary.Name = "textBoxLibrary";
            this.textBoxLibrary.TabIndex = 10;
            this.textBoxLibrary.TextChanged += new System.EventHandler(this.Field_Changed);
            // 
            // labelContentsURL
            // 
            this.labelContentsURL.Location = new System.Drawing.Point(224, 131);
            this.labelContentsURL.Size = new System.Drawing.Size(100, 13);
            this.labelContentsURL.Text = "Contents URL:";
            this.labelContentsURL.AutoSize = true;
            this.labelContentsURL.Name = "labelContentsURL";
            this.labelContentsURL.TabIndex = 11;
            // 
            // textBoxContentsURL
            // 
            this.textBoxContentsURL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxContentsURL.Location = new System.Drawing.Point(320, 128);
            this.textBoxContentsURL.Size = new System.Drawing.Size(228, 20);
            this.textBoxContentsURL.Name = "textBoxContentsURL";
            this.textBoxContentsURL.TabIndex = 12;
            this.textBoxContentsURL.TextChanged += new System.EventHandler(this.Field_Changed);
            // 
            // checkBoxDefault
            // 
            this.checkBoxDefault.AutoSize = true;
            this.checkBoxDefault.Location = new System.Drawing.Point(320, 157);
            this.checkBoxDefault.Size = new System.Drawing.Size(140, 17);
            this.checkBoxDefault.Text = "Default connection";
            this.checkBoxDefault.Name = "checkBoxDefault";
            this.checkBoxDefault.TabIndex = 13;
            this.checkBoxDefault.CheckedChanged += new System.EventHandler(this.Field_Changed);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(392, 186);
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.Text = "Save";
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.TabIndex = 14;
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonSetDefault
            // 
            this.buttonSetDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSetDefault.Location = new System.Drawing.Point(473, 186);
            this.buttonSetDefault.Size = new System.Drawing.Size(75, 23);
            this.buttonSetDefault.Text = "Set Default";
            this.buttonSetDefault.Name = "buttonSetDefault";
            this.buttonSetDefault.TabIndex = 15;
            this.buttonSetDefault.UseVisualStyleBackColor = true;
            this.buttonSetDefault.Click += new System.EventHandler(this.buttonSetDefault_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(392, 255);
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.Text = "OK";
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.TabIndex = 16;
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(473, 255);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 17;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // errorProvider
            // 
            // 
            // CConnectionConfig
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(560, 290);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonSetDefault);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.checkBoxDefault);
            this.Controls.Add(this.textBoxContentsURL);
            this.Controls.Add(this.labelContentsURL);
            this.Controls.Add(this.textBoxLibrary);
            this.Controls.Add(this.labelLibrary);
            this.Controls.Add(this.numericUpDownPort);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.textBoxHost);
            this.Controls.Add(this.labelHost);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.listBoxConnections);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CConnectionConfig";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connections";
            this.VisibleChanged += new System.EventHandler(this.CConnectionConfig_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
