using System.ComponentModel;
namespace Meldator
{
    partial class HiddenSettingsForm
    {
        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonClearCache = new System.Windows.Forms.Button();
            this.stopOutputOnlyAutoReturnCheckBox = new System.Windows.Forms.CheckBox();
            this.checkBoxRefreshOnSave = new System.Windows.Forms.CheckBox();
            this.checkBoxDevMode = new System.Windows.Forms.CheckBox();
            this.checkBoxLogCommunication = new System.Windows.Forms.CheckBox();
            this.checkBoxAutoLogin = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.checkBoxPanelIdentities = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplayIncludeContents = new System.Windows.Forms.CheckBox();
            this.checkBoxUseApi = new System.Windows.Forms.CheckBox();
            flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.AutoSize = true;
            flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            flowLayoutPanel2.Controls.Add(this.buttonClearCache);
            flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new System.Drawing.Size(135, 32);
            flowLayoutPanel2.TabIndex = 0;
            // 
            // buttonClearCache
            // 
            this.buttonClearCache.Location = new System.Drawing.Point(3, 3);
            this.buttonClearCache.Name = "buttonClearCache";
            this.buttonClearCache.Size = new System.Drawing.Size(129, 26);
            this.buttonClearCache.TabIndex = 4;
            this.buttonClearCache.Text = "Clear Browser Cache";
            this.buttonClearCache.UseVisualStyleBackColor = true;
            this.buttonClearCache.Click += new System.EventHandler(this.buttonClearCache_Click);
            // 
            // stopOutputOnlyAutoReturnCheckBox
            // 
            this.stopOutputOnlyAutoReturnCheckBox.AutoSize = true;
            this.stopOutputOnlyAutoReturnCheckBox.Location = new System.Drawing.Point(3, 38);
            this.stopOutputOnlyAutoReturnCheckBox.Margin = new System.Windows.Forms.Padding(11, 3, 3, 3);
            this.stopOutputOnlyAutoReturnCheckBox.Name = "stopOutputOnlyAutoReturnCheckBox";
            this.stopOutputOnlyAutoReturnCheckBox.Size = new System.Drawing.Size(206, 17);
            this.stopOutputOnlyAutoReturnCheckBox.TabIndex = 3;
            this.stopOutputOnlyAutoReturnCheckBox.Text = "Temporary stop of output only screens";
            this.stopOutputOnlyAutoReturnCheckBox.UseVisualStyleBackColor = true;
            this.stopOutputOnlyAutoReturnCheckBox.CheckedChanged += new System.EventHandler(this.StopOutputOnlyAutoReturnCheckBox_Checked);
            // 
            // checkBoxRefreshOnSave
            // 
            this.checkBoxRefreshOnSave.AutoSize = true;
            this.checkBoxRefreshOnSave.Location = new System.Drawing.Point(3, 61);
            this.checkBoxRefreshOnSave.Margin = new System.Windows.Forms.Padding(11, 3, 3, 3);
            this.checkBoxRefreshOnSave.Name = "checkBoxRefreshOnSave";
            this.checkBoxRefreshOnSave.Size = new System.Drawing.Size(202, 17);
            this.checkBoxRefreshOnSave.TabIndex = 5;
            this.checkBoxRefreshOnSave.Text = "Refresh Page on Customization Save";
            this.checkBoxRefreshOnSave.UseVisualStyleBackColor = true;
            this.checkBoxRefreshOnSave.CheckedChanged += new System.EventHandler(this.checkBoxRefreshOnSave_CheckedChanged);
            // 
            // checkBoxDevMode
            // 
            this.checkBoxDevMode.AutoSize = true;
            this.checkBoxDevMode.Location = new System.Drawing.Point(3, 84);
            this.checkBoxDevMode.Margin = new System.Windows.Forms.Padding(11, 3, 3, 3);
            this.checkBoxDevMode.Name = "checkBoxDevMode";
            this.checkBoxDevMode.Size = new System.Drawing.Size(105, 17);
            this.checkBoxDevMode.TabIndex = 7;
            this.checkBoxDevMode.Text = "Developer Mode";
            this.checkBoxDevMode.UseVisualStyleBackColor = true;
            this.checkBoxDevMode.CheckedChanged += new System.EventHandler(this.checkBoxDevMode_CheckedChanged);
            // 
            // checkBoxLogCommunication
            // 
            this.checkBoxLogCommunication.AutoSize = true;
            this.checkBoxLogCommunication.Location = new System.Drawing.Point(3, 107);
            this.checkBoxLogCommunication.Margin = new System.Windows.Forms.Padding(11, 3, 3, 3);
            this.checkBoxLogCommunication.Name = "checkBoxLogComm";
            this.checkBoxLogCommunication.Size = new System.Drawing.Size(119, 17);
            this.checkBoxLogCommunication.TabIndex = 9;
            this.checkBoxLogCommunication.Text = "Log Communication";
            this.checkBoxLogCommunication.UseVisualStyleBackColor = true;
            this.checkBoxLogCommunication.CheckedChanged += new System.EventHandler(this.checkBoxLogComm_CheckedChanged);
            // 
            // checkBoxAutoLogin
            // 
            this.checkBoxAutoLogin.AutoSize = true;
            this.checkBoxAutoLogin.Location = new System.Drawing.Point(3, 130);
            this.checkBoxAutoLogin.Margin = new System.Windows.Forms.Padding(11, 3, 3, 3);
            this.checkBoxAutoLogin.Name = "checkBoxAutoLogin";
            this.checkBoxAutoLogin.Size = new System.Drawing.Size(102, 17);
            this.checkBoxAutoLogin.TabIndex = 10;
            this.checkBoxAutoLogin.Text = "Automatic Login";
            this.checkBoxAutoLogin.UseVisualStyleBackColor = true;
            this.checkBoxAutoLogin.CheckedChanged += new System.EventHandler(this.checkBoxAutoLogin_CheckedChanged);
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.AutoSize = true;
            this.flowLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel3.Controls.Add(this.buttonApply);
            this.flowLayoutPanel3.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel3.Controls.Add(this.buttonOk);
            this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(0, 273);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Padding = new System.Windows.Forms.Padding(0, 0, 3, 5);
            this.flowLayoutPanel3.Size = new System.Drawing.Size(259, 34);
            this.flowLayoutPanel3.TabIndex = 1;
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(178, 3);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 0;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(97, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(16, 3);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // checkBoxPanelIdentities
            // 
            this.checkBoxPanelIdentities.AutoSize = true;
            this.checkBoxPanelIdentities.Location = new System.Drawing.Point(3, 153);
            this.checkBoxPanelIdentities.Margin = new System.Windows.Forms.Padding(11, 3, 3, 3);
            this.checkBoxPanelIdentities.Name = "checkBoxPanelIdentities";
            this.checkBoxPanelIdentities.Size = new System.Drawing.Size(98, 17);
            this.checkBoxPanelIdentities.TabIndex = 11;
            this.checkBoxPanelIdentities.Text = "Panel Identities";
            this.checkBoxPanelIdentities.UseVisualStyleBackColor = true;
            this.checkBoxPanelIdentities.CheckedChanged += new System.EventHandler(this.checkBoxPanelIdentities_CheckedChanged);
            // 
            // checkBoxDisplayIncludeContents
            // 
            this.checkBoxDisplayIncludeContents.AutoSize = true;
            this.checkBoxDisplayIncludeContents.Location = new System.Drawing.Point(3, 176);
            this.checkBoxDisplayIncludeContents.Margin = new System.Windows.Forms.Padding(11, 3, 3, 3);
            this.checkBoxDisplayIncludeContents.Name = "checkBoxDisplayIncludeContents";
            this.checkBoxDisplayIncludeContents.Size = new System.Drawing.Size(242, 17);
            this.checkBoxDisplayIncludeContents.TabIndex = 12;
            this.checkBoxDisplayIncludeContents.Text = "Display Include Contents Checkbox on Export";
            this.checkBoxDisplayIncludeContents.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseApi
            // 
            this.checkBoxUseApi.AutoSize = true;
            this.checkBoxUseApi.Location = new System.Drawing.Point(3, 199);
            this.checkBoxUseApi.Margin = new System.Windows.Forms.Padding(11, 3, 3, 3);
            this.checkBoxUseApi.Name = "checkBoxUseApi";
            this.checkBoxUseApi.Size = new System.Drawing.Size(65, 17);
            this.checkBoxUseApi.TabIndex = 16;
            this.checkBoxUseApi.Text = "Use API";
            this.checkBoxUseApi.UseVisualStyleBackColor = true;
            this.checkBoxUseApi.CheckedChanged += new System.EventHandler(this.checkBoxUseApi_CheckedChanged);
            // 
            // HiddenSettingsForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(259, 307);
            this.ControlBox = false;
            this.Controls.Add(this.checkBoxUseApi);
            this.Controls.Add(this.checkBoxDisplayIncludeContents);
            this.Controls.Add(this.checkBoxPanelIdentities);
            this.Controls.Add(flowLayoutPanel2);
            this.Controls.Add(this.checkBoxAutoLogin);
            this.Controls.Add(this.checkBoxLogCommunication);
            this.Controls.Add(this.checkBoxDevMode);
            this.Controls.Add(this.checkBoxRefreshOnSave);
            this.Controls.Add(this.stopOutputOnlyAutoReturnCheckBox);
            this.Controls.Add(this.flowLayoutPanel3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HiddenSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Hidden Settings";
            this.Shown += new System.EventHandler(this.CIdeSettingsForm_Shown);
            flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.CheckBox stopOutputOnlyAutoReturnCheckBox;
        private System.Windows.Forms.Button buttonClearCache;
        private System.Windows.Forms.CheckBox checkBoxRefreshOnSave;
        private System.Windows.Forms.CheckBox checkBoxDevMode;
        private System.Windows.Forms.CheckBox checkBoxLogCommunication;
        private System.Windows.Forms.CheckBox checkBoxAutoLogin;
        private System.Windows.Forms.CheckBox checkBoxPanelIdentities;
        private System.Windows.Forms.CheckBox checkBoxDisplayIncludeContents;
        private System.Windows.Forms.CheckBox checkBoxUseApi;
    }
}
