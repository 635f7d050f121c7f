namespace Meldator.SettingsForms
{
    partial class CServerSettingsForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelServerPort;
        private System.Windows.Forms.NumericUpDown numericUpDownServerPort;
        private System.Windows.Forms.Label labelTimeout;
        private System.Windows.Forms.NumericUpDown numericUpDownTimeout;
        private System.Windows.Forms.Label labelWaitTime;
        private System.Windows.Forms.NumericUpDown numericUpDownWaitTime;
        private System.Windows.Forms.Label labelResponseWait;
        private System.Windows.Forms.NumericUpDown numericUpDownResponseWait;
        private System.Windows.Forms.CheckBox checkBoxPollServer;
        private System.Windows.Forms.Label labelPollInterval;
        private System.Windows.Forms.NumericUpDown numericUpDownPollInterval;
        private System.Windows.Forms.CheckBox checkBoxDebug;
        private System.Windows.Forms.CheckBox checkBoxInsight;
        private System.Windows.Forms.Button buttonSave;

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
            this.labelServerPort = new System.Windows.Forms.Label();
            this.numericUpDownServerPort = new System.Windows.Forms.NumericUpDown();
            this.labelTimeout = new System.Windows.Forms.Label();
            this.numericUpDownTimeout = new System.Windows.Forms.NumericUpDown();
            this.labelWaitTime = new System.Windows.Forms.Label();
            this.numericUpDownWaitTime = new System.Windows.Forms.NumericUpDown();
            this.labelResponseWait = new System.Windows.Forms.Label();
            this.numericUpDownResponseWait = new System.Windows.Forms.NumericUpDown();
            this.checkBoxPollServer = new System.Windows.Forms.CheckBox();
            this.labelPollInterval = new System.Windows.Forms.Label();
            this.numericUpDownPollInterval = new System.Windows.Forms.NumericUpDown();
            this.checkBoxDebug = new System.Windows.Forms.CheckBox();
            this.checkBoxInsight = new System.Windows.Forms.CheckBox();
            this.buttonSave = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownServerPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWaitTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResponseWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPollInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // labelServerPort
            // 
            this.labelServerPort.Location = new System.Drawing.Point(12, 15);
            this.labelServerPort.Size = new System.Drawing.Size(100, 13);
            this.labelServerPort.Text = "Server port:";
            this.labelServerPort.AutoSize = true;
            this.labelServerPort.Name = "labelServerPort";
            this.labelServerPort.TabIndex = 0;
            // 
            // numericUpDownServerPort
            // 
            this.numericUpDownServerPort.Location = new System.Drawing.Point(230, 12);
            this.numericUpDownServerPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numericUpDownServerPort.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownServerPort.Name = "numericUpDownServerPort";
            this.numericUpDownServerPort.TabIndex = 1;
            this.numericUpDownServerPort.ValueChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // labelTimeout
            // 
            this.labelTimeout.Location = new System.Drawing.Point(12, 44);
            this.labelTimeout.Size = new System.Drawing.Size(100, 13);
            this.labelTimeout.Text = "Session timeout (seconds):";
            this.labelTimeout.AutoSize = true;
            this.labelTimeout.Name = "labelTimeout";
            this.labelTimeout.TabIndex = 2;
            // 
            // numericUpDownTimeout
            // 
            this.numericUpDownTimeout.Location = new System.Drawing.Point(230, 41);
            this.numericUpDownTimeout.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numericUpDownTimeout.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownTimeout.Name = "numericUpDownTimeout";
            this.numericUpDownTimeout.TabIndex = 3;
            this.numericUpDownTimeout.ValueChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // labelWaitTime
            // 
            this.labelWaitTime.Location = new System.Drawing.Point(12, 73);
            this.labelWaitTime.Size = new System.Drawing.Size(100, 13);
            this.labelWaitTime.Text = "Wait time (seconds):";
            this.labelWaitTime.AutoSize = true;
            this.labelWaitTime.Name = "labelWaitTime";
            this.labelWaitTime.TabIndex = 4;
            // 
            // numericUpDownWaitTime
            // 
            this.numericUpDownWaitTime.Location = new System.Drawing.Point(230, 70);
            this.numericUpDownWaitTime.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.numericUpDownWaitTime.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownWaitTime.Name = "numericUpDownWaitTime";
            this.numericUpDownWaitTime.TabIndex = 5;
            this.numericUpDownWaitTime.ValueChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // labelResponseWait
            // 
            this.labelResponseWait.Location = new System.Drawing.Point(12, 102);
            this.labelResponseWait.Size = new System.Drawing.Size(100, 13);
            this.labelResponseWait.Text = "Server response wait (seconds):";
            this.labelResponseWait.AutoSize = true;
            this.labelResponseWait.Name = "labelResponseWait";
            this.labelResponseWait.TabIndex = 6;
            // 
            // numericUpDownResponseWait
            // 
            this.numericUpDownResponseWait.Location = new System.Drawing.Point(230, 99);
            this.numericUpDownResponseWait.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.numericUpDownResponseWait.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownResponseWait.Name = "numericUpDownResponseWait";
            this.numericUpDownResponseWait.TabIndex = 7;
            this.numericUpDownResponseWait.ValueChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // checkBoxPollServer
            // 
            this.checkBoxPollServer.AutoSize = true;
            this.checkBoxPollServer.Location = new System.Drawing.Point(12, 130);
            this.checkBoxPollServer.Size = new System.Drawing.Size(200, 17);
            this.checkBoxPollServer.Text = "Poll the server";
            this.checkBoxPollServer.Name = "checkBoxPollServer";
            this.checkBoxPollServer.TabIndex = 8;
            this.checkBoxPollServer.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // labelPollInterval
            // 
            this.labelPollInterval.Location = new System.Drawing.Point(12, 157);
            this.labelPollInterval.Size = new System.Drawing.Size(100, 13);
            this.labelPollInterval.Text = "Poll interval (seconds):";
            this.labelPollInterval.AutoSize = true;
            this.labelPollInterval.Name = "labelPollInterval";
            this.labelPollInterval.TabIndex = 9;
            // 
            // numericUpDownPollInterval
            // 
            this.numericUpDownPollInterval.Location = new System.Drawing.Point(230, 154);
            this.numericUpDownPollInterval.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.numericUpDownPollInterval.Size = new System.Drawing.Size(90, 20);
            this.numericUpDownPollInterval.Name = "numericUpDownPollInterval";
            this.numericUpDownPollInterval.TabIndex = 10;
            this.numericUpDownPollInterval.ValueChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // checkBoxDebug
            // 
            this.checkBoxDebug.AutoSize = true;
            this.checkBoxDebug.Location = new System.Drawing.Point(12, 184);
            this.checkBoxDebug.Size = new System.Drawing.Size(200, 17);
            this.checkBoxDebug.Text = "Debug";
            this.checkBoxDebug.Name = "checkBoxDebug";
            this.checkBoxDebug.TabIndex = 11;
            this.checkBoxDebug.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // checkBoxInsight
            // 
            this.checkBoxInsight.AutoSize = true;
            this.checkBoxInsight.Location = new System.Drawing.Point(12, 208);
            this.checkBoxInsight.Size = new System.Drawing.Size(200, 17);
            this.checkBoxInsight.Text = "Insight recording";
            this.checkBoxInsight.Name = "checkBoxInsight";
            this.checkBoxInsight.TabIndex = 12;
            this.checkBoxInsight.CheckedChanged += new System.EventHandler(this.Setting_Changed);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(333, 265);
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.Text = "Save";
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.TabIndex = 13;
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // CServerSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(420, 300);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.checkBoxInsight);
            this.Controls.Add(this.checkBoxDebug);
            this.Controls.Add(this.numericUpDownPollInterval);
            this.Controls.Add(this.labelPollInterval);
            this.Controls.Add(this.checkBoxPollServer);
            this.Controls.Add(this.numericUpDownResponseWait);
            this.Controls.Add(this.labelResponseWait);
            this.Controls.Add(this.numericUpDownWaitTime);
            this.Controls.Add(this.labelWaitTime);
            this.Controls.Add(this.numericUpDownTimeout);
            this.Controls.Add(this.labelTimeout);
            this.Controls.Add(this.numericUpDownServerPort);
            this.Controls.Add(this.labelServerPort);
            this.Name = "CServerSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Server Settings";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownServerPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWaitTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownResponseWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPollInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
