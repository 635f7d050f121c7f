namespace Meldator
{
    partial class CLoginForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelConnection;
        private System.Windows.Forms.ComboBox comboBoxConnection;
        private System.Windows.Forms.Button buttonConnections;
        private System.Windows.Forms.Label labelServer;
        private System.Windows.Forms.Label labelServerValue;
        private System.Windows.Forms.Label labelProfile;
        private System.Windows.Forms.TextBox textBoxProfile;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Button buttonLogin;
        private System.Windows.Forms.Button buttonCancel;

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
            this.labelConnection = new System.Windows.Forms.Label();
            this.comboBoxConnection = new System.Windows.Forms.ComboBox();
            this.buttonConnections = new System.Windows.Forms.Button();
            this.labelServer = new System.Windows.Forms.Label();
            this.labelServerValue = new System.Windows.Forms.Label();
            this.labelProfile = new System.Windows.Forms.Label();
            this.textBoxProfile = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelConnection
            // 
            this.labelConnection.Location = new System.Drawing.Point(12, 15);
            this.labelConnection.Size = new System.Drawing.Size(100, 13);
            this.labelConnection.Text = "Connection:";
            this.labelConnection.AutoSize = true;
            this.labelConnection.Name = "labelConnection";
            this.labelConnection.TabIndex = 0;
            // 
            // comboBoxConnection
            // 
            this.comboBoxConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxConnection.FormattingEnabled = true;
            this.comboBoxConnection.Location = new System.Drawing.Point(90, 12);
            this.comboBoxConnection.Size = new System.Drawing.Size(172, 21);
            this.comboBoxConnection.Name = "comboBoxConnection";
            this.comboBoxConnection.TabIndex = 1;
            this.comboBoxConnection.SelectedIndexChanged += new System.EventHandler(this.comboBoxConnection_SelectedIndexChanged);
            this.comboBoxConnection.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.comboBoxConnection_Format);
            // 
            // buttonConnections
            // 
            this.buttonConnections.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonConnections.Location = new System.Drawing.Point(268, 11);
            this.buttonConnections.Size = new System.Drawing.Size(82, 23);
            this.buttonConnections.Text = "Connections...";
            this.buttonConnections.Name = "buttonConnections";
            this.buttonConnections.TabIndex = 2;
            this.buttonConnections.UseVisualStyleBackColor = true;
            this.buttonConnections.Click += new System.EventHandler(this.buttonConnections_Click);
            // 
            // labelServer
            // 
            this.labelServer.Location = new System.Drawing.Point(12, 42);
            this.labelServer.Size = new System.Drawing.Size(100, 13);
            this.labelServer.Text = "Server:";
            this.labelServer.AutoSize = true;
            this.labelServer.Name = "labelServer";
            this.labelServer.TabIndex = 3;
            // 
            // labelServerValue
            // 
            this.labelServerValue.Location = new System.Drawing.Point(90, 42);
            this.labelServerValue.Size = new System.Drawing.Size(250, 13);
            this.labelServerValue.Text = "";
            this.labelServerValue.AutoSize = true;
            this.labelServerValue.Name = "labelServerValue";
            this.labelServerValue.TabIndex = 4;
            // 
            // labelProfile
            // 
            this.labelProfile.Location = new System.Drawing.Point(12, 68);
            this.labelProfile.Size = new System.Drawing.Size(100, 13);
            this.labelProfile.Text = "Profile:";
            this.labelProfile.AutoSize = true;
            this.labelProfile.Name = "labelProfile";
            this.labelProfile.TabIndex = 5;
            // 
            // textBoxProfile
            // 
            this.textBoxProfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxProfile.Location = new System.Drawing.Point(90, 65);
            this.textBoxProfile.Size = new System.Drawing.Size(258, 20);
            this.textBoxProfile.Name = "textBoxProfile";
            this.textBoxProfile.TabIndex = 6;
            // 
            // labelPassword
            // 
            this.labelPassword.Location = new System.Drawing.Point(12, 97);
            this.labelPassword.Size = new System.Drawing.Size(100, 13);
            this.labelPassword.Text = "Password:";
            this.labelPassword.AutoSize = true;
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.TabIndex = 7;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPassword.Location = new System.Drawing.Point(90, 94);
            this.textBoxPassword.Size = new System.Drawing.Size(258, 20);
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.TabIndex = 8;
            // 
            // buttonLogin
            // 
            this.buttonLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLogin.Location = new System.Drawing.Point(192, 147);
            this.buttonLogin.Size = new System.Drawing.Size(75, 23);
            this.buttonLogin.Text = "Login";
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.TabIndex = 9;
            this.buttonLogin.UseVisualStyleBackColor = true;
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(273, 147);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // CLoginForm
            // 
            this.AcceptButton = this.buttonLogin;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(360, 180);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxProfile);
            this.Controls.Add(this.labelProfile);
            this.Controls.Add(this.labelServerValue);
            this.Controls.Add(this.labelServer);
            this.Controls.Add(this.buttonConnections);
            this.Controls.Add(this.comboBoxConnection);
            this.Controls.Add(this.labelConnection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CLoginForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
