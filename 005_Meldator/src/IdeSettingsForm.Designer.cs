namespace Meldator
{
    partial class IdeSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numericUpDownApiTimeout = new System.Windows.Forms.NumericUpDown();
            this.labelApiTimeout = new System.Windows.Forms.Label();
            this.labelChangeManagement = new System.Windows.Forms.Label();
            this.numericUpDownExodusTimeout = new System.Windows.Forms.NumericUpDown();
            this.comboBoxChangeManagement = new System.Windows.Forms.ComboBox();
            this.labelExodusTimeout = new System.Windows.Forms.Label();
            this.numericUpDownIDEWaitTime = new System.Windows.Forms.NumericUpDown();
            this.labelIDEWaitTime = new System.Windows.Forms.Label();
            this.checkBoxDisableSslValidation = new System.Windows.Forms.CheckBox();
            this.checkBoxRspWarnDlgDisabled = new System.Windows.Forms.CheckBox();
            this.panelSettingsNotice = new System.Windows.Forms.Panel();
            this.labelSettingsNotice = new System.Windows.Forms.Label();
            this.toolTipIdeSettings = new System.Windows.Forms.ToolTip( this.components );
            this.groupBox1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownApiTimeout ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownExodusTimeout ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownIDEWaitTime ) ).BeginInit();
            this.panelSettingsNotice.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.groupBox1.Controls.Add( this.numericUpDownApiTimeout );
            this.groupBox1.Controls.Add( this.labelApiTimeout );
            this.groupBox1.Controls.Add( this.labelChangeManagement );
            this.groupBox1.Controls.Add( this.numericUpDownExodusTimeout );
            this.groupBox1.Controls.Add( this.comboBoxChangeManagement );
            this.groupBox1.Controls.Add( this.labelExodusTimeout );
            this.groupBox1.Controls.Add( this.numericUpDownIDEWaitTime );
            this.groupBox1.Controls.Add( this.labelIDEWaitTime );
            this.groupBox1.Controls.Add( this.checkBoxDisableSslValidation );
            this.groupBox1.Controls.Add( this.checkBoxRspWarnDlgDisabled );
            this.groupBox1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.groupBox1.Location = new System.Drawing.Point( 5, 28 );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size( 632, 284 );
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "IDE Settings";
            // 
            // numericUpDownApiTimeout
            // 
            this.numericUpDownApiTimeout.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.numericUpDownApiTimeout.Location = new System.Drawing.Point( 220, 200 );
            this.numericUpDownApiTimeout.Maximum = new decimal( new int[] {
            99999,
            0,
            0,
            0} );
            this.numericUpDownApiTimeout.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.numericUpDownApiTimeout.Name = "numericUpDownApiTimeout";
            this.numericUpDownApiTimeout.Size = new System.Drawing.Size( 62, 22 );
            this.numericUpDownApiTimeout.TabIndex = 9;
            this.numericUpDownApiTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.numericUpDownApiTimeout.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.numericUpDownApiTimeout.ValueChanged += new System.EventHandler( this.numericUpDownApiTimeout_ValueChanged );
            // 
            // labelApiTimeout
            // 
            this.labelApiTimeout.AutoSize = true;
            this.labelApiTimeout.Cursor = System.Windows.Forms.Cursors.Help;
            this.labelApiTimeout.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.labelApiTimeout.Location = new System.Drawing.Point( 3, 200 );
            this.labelApiTimeout.Name = "labelApiTimeout";
            this.labelApiTimeout.Size = new System.Drawing.Size( 116, 16 );
            this.labelApiTimeout.TabIndex = 8;
            this.labelApiTimeout.Text = "API Timeout (sec):";
            this.toolTipIdeSettings.SetToolTip( this.labelApiTimeout, "The timeout used for commands like Save, Export, and Import." );
            // 
            // labelChangeManagement
            // 
            this.labelChangeManagement.AutoSize = true;
            this.labelChangeManagement.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F );
            this.labelChangeManagement.Location = new System.Drawing.Point( 3, 241 );
            this.labelChangeManagement.Name = "labelChangeManagement";
            this.labelChangeManagement.Size = new System.Drawing.Size( 139, 16 );
            this.labelChangeManagement.TabIndex = 10;
            this.labelChangeManagement.Text = "Change Management:";
            // 
            // numericUpDownExodusTimeout
            // 
            this.numericUpDownExodusTimeout.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.numericUpDownExodusTimeout.Location = new System.Drawing.Point( 220, 156 );
            this.numericUpDownExodusTimeout.Maximum = new decimal( new int[] {
            99999,
            0,
            0,
            0} );
            this.numericUpDownExodusTimeout.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.numericUpDownExodusTimeout.Name = "numericUpDownExodusTimeout";
            this.numericUpDownExodusTimeout.Size = new System.Drawing.Size( 62, 22 );
            this.numericUpDownExodusTimeout.TabIndex = 7;
            this.numericUpDownExodusTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.numericUpDownExodusTimeout.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.numericUpDownExodusTimeout.ValueChanged += new System.EventHandler( this.ExodusTimeout_ValueChanged );
            // 
            // comboBoxChangeManagement
            // 
            this.comboBoxChangeManagement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxChangeManagement.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F );
            this.comboBoxChangeManagement.FormattingEnabled = true;
            this.comboBoxChangeManagement.Items.AddRange( new object[] {
            "Export",
            "MDCMS"} );
            this.comboBoxChangeManagement.Location = new System.Drawing.Point( 220, 238 );
            this.comboBoxChangeManagement.Name = "comboBoxChangeManagement";
            this.comboBoxChangeManagement.Size = new System.Drawing.Size( 133, 24 );
            this.comboBoxChangeManagement.TabIndex = 11;
            this.comboBoxChangeManagement.SelectedIndexChanged += new System.EventHandler( this.comboBoxChangeManagement_SelectedIndexChanged );
            // 
            // labelExodusTimeout
            // 
            this.labelExodusTimeout.AutoSize = true;
            this.labelExodusTimeout.Cursor = System.Windows.Forms.Cursors.Help;
            this.labelExodusTimeout.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.labelExodusTimeout.Location = new System.Drawing.Point( 3, 156 );
            this.labelExodusTimeout.Name = "labelExodusTimeout";
            this.labelExodusTimeout.Size = new System.Drawing.Size( 210, 16 );
            this.labelExodusTimeout.TabIndex = 6;
            this.labelExodusTimeout.Text = "Exodus Connection Timeout (sec):";
            this.toolTipIdeSettings.SetToolTip( this.labelExodusTimeout, "The timeout used for commands like Save, Export, and Import." );
            // 
            // numericUpDownIDEWaitTime
            // 
            this.numericUpDownIDEWaitTime.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.numericUpDownIDEWaitTime.Location = new System.Drawing.Point( 220, 112 );
            this.numericUpDownIDEWaitTime.Maximum = new decimal( new int[] {
            99999,
            0,
            0,
            0} );
            this.numericUpDownIDEWaitTime.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.numericUpDownIDEWaitTime.Name = "numericUpDownIDEWaitTime";
            this.numericUpDownIDEWaitTime.Size = new System.Drawing.Size( 62, 22 );
            this.numericUpDownIDEWaitTime.TabIndex = 5;
            this.numericUpDownIDEWaitTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.numericUpDownIDEWaitTime.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.numericUpDownIDEWaitTime.ValueChanged += new System.EventHandler( this.IDEWaitTime_ValueChanged );
            // 
            // labelIDEWaitTime
            // 
            this.labelIDEWaitTime.AutoSize = true;
            this.labelIDEWaitTime.Cursor = System.Windows.Forms.Cursors.Help;
            this.labelIDEWaitTime.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.labelIDEWaitTime.Location = new System.Drawing.Point( 3, 112 );
            this.labelIDEWaitTime.Margin = new System.Windows.Forms.Padding( 5, 10, 5, 0 );
            this.labelIDEWaitTime.Name = "labelIDEWaitTime";
            this.labelIDEWaitTime.Size = new System.Drawing.Size( 183, 16 );
            this.labelIDEWaitTime.TabIndex = 4;
            this.labelIDEWaitTime.Text = "IDE Response Timeout (sec):";
            this.toolTipIdeSettings.SetToolTip( this.labelIDEWaitTime, "The number of seconds to wait for the IDE to load the specified environment." );
            // 
            // checkBoxDisableSslValidation
            // 
            this.checkBoxDisableSslValidation.AutoSize = true;
            this.checkBoxDisableSslValidation.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.checkBoxDisableSslValidation.Location = new System.Drawing.Point( 6, 74 );
            this.checkBoxDisableSslValidation.Name = "checkBoxDisableSslValidation";
            this.checkBoxDisableSslValidation.Size = new System.Drawing.Size( 185, 20 );
            this.checkBoxDisableSslValidation.TabIndex = 3;
            this.checkBoxDisableSslValidation.Text = "Disable HTTPS Validation";
            this.checkBoxDisableSslValidation.UseVisualStyleBackColor = true;
            this.checkBoxDisableSslValidation.CheckedChanged += new System.EventHandler( this.checkBoxDisableSslValidation_CheckedChanged );
            // 
            // checkBoxRspWarnDlgDisabled
            // 
            this.checkBoxRspWarnDlgDisabled.AutoSize = true;
            this.checkBoxRspWarnDlgDisabled.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.checkBoxRspWarnDlgDisabled.Location = new System.Drawing.Point( 6, 34 );
            this.checkBoxRspWarnDlgDisabled.Name = "checkBoxRspWarnDlgDisabled";
            this.checkBoxRspWarnDlgDisabled.Size = new System.Drawing.Size( 247, 20 );
            this.checkBoxRspWarnDlgDisabled.TabIndex = 2;
            this.checkBoxRspWarnDlgDisabled.Text = "Hide Responsive Warning on VE Exit";
            this.checkBoxRspWarnDlgDisabled.UseVisualStyleBackColor = true;
            this.checkBoxRspWarnDlgDisabled.CheckedChanged += new System.EventHandler( this.checkBoxRspWarnDlgDisabled_CheckedChanged );
            // 
            // panelSettingsNotice
            // 
            this.panelSettingsNotice.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.panelSettingsNotice.BackColor = System.Drawing.SystemColors.Info;
            this.panelSettingsNotice.Controls.Add( this.labelSettingsNotice );
            this.panelSettingsNotice.Location = new System.Drawing.Point( 0, 0 );
            this.panelSettingsNotice.Name = "panelSettingsNotice";
            this.panelSettingsNotice.Size = new System.Drawing.Size( 670, 25 );
            this.panelSettingsNotice.TabIndex = 65;
            // 
            // labelSettingsNotice
            // 
            this.labelSettingsNotice.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.labelSettingsNotice.AutoSize = true;
            this.labelSettingsNotice.BackColor = System.Drawing.SystemColors.Info;
            this.labelSettingsNotice.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F );
            this.labelSettingsNotice.ForeColor = System.Drawing.Color.Red;
            this.labelSettingsNotice.Location = new System.Drawing.Point( 4, 3 );
            this.labelSettingsNotice.Name = "labelSettingsNotice";
            this.labelSettingsNotice.Size = new System.Drawing.Size( 171, 16 );
            this.labelSettingsNotice.TabIndex = 66;
            this.labelSettingsNotice.Text = "* Settings have been saved";
            // 
            // toolTipIdeSettings
            // 
            this.toolTipIdeSettings.AutoPopDelay = 10000;
            this.toolTipIdeSettings.InitialDelay = 50;
            this.toolTipIdeSettings.ReshowDelay = 100;
            // 
            // IdeSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size( 645, 330 );
            this.Controls.Add( this.panelSettingsNotice );
            this.Controls.Add( this.groupBox1 );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IdeSettingsForm";
            this.Padding = new System.Windows.Forms.Padding( 5 );
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "IDE Settings";
            this.Load += new System.EventHandler( this.IdeSettingsForm_Load );
            this.Leave += new System.EventHandler( this.IdeSettingsForm_Leave );
            this.groupBox1.ResumeLayout( false );
            this.groupBox1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownApiTimeout ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownExodusTimeout ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.numericUpDownIDEWaitTime ) ).EndInit();
            this.panelSettingsNotice.ResumeLayout( false );
            this.panelSettingsNotice.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxRspWarnDlgDisabled;
        private System.Windows.Forms.CheckBox checkBoxDisableSslValidation;
        private System.Windows.Forms.NumericUpDown numericUpDownIDEWaitTime;
        private System.Windows.Forms.Label labelIDEWaitTime;
        private System.Windows.Forms.Panel panelSettingsNotice;
        private System.Windows.Forms.Label labelSettingsNotice;
        private System.Windows.Forms.ToolTip toolTipIdeSettings;
        private System.Windows.Forms.NumericUpDown numericUpDownExodusTimeout;
        private System.Windows.Forms.Label labelExodusTimeout;
        private System.Windows.Forms.Label labelChangeManagement;
        private System.Windows.Forms.ComboBox comboBoxChangeManagement;
        private System.Windows.Forms.NumericUpDown numericUpDownApiTimeout;
        private System.Windows.Forms.Label labelApiTimeout;
    }
}
