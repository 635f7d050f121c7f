namespace PrestoStrPcCmd
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemServers = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrograms = new System.Windows.Forms.ToolStripMenuItem();
            this.viewExpressionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.listBoxOrigins = new System.Windows.Forms.ListBox();
            this.buttonRemoveServer = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageServers = new System.Windows.Forms.TabPage();
            this.groupBoxServers = new System.Windows.Forms.GroupBox();
            this.tabPagePrograms = new System.Windows.Forms.TabPage();
            this.groupBoxPrograms = new System.Windows.Forms.GroupBox();
            this.listBoxPrograms = new System.Windows.Forms.ListBox();
            this.buttonRemoveProgram = new System.Windows.Forms.Button();
            this.tabPageRegEx = new System.Windows.Forms.TabPage();
            this.buttonRemoveRegEx = new System.Windows.Forms.Button();
            this.groupBoxAddNewRegEx = new System.Windows.Forms.GroupBox();
            this.buttonAddNewRegEx = new System.Windows.Forms.Button();
            this.textBoxNewRegEx = new System.Windows.Forms.TextBox();
            this.groupBoxRegEx = new System.Windows.Forms.GroupBox();
            this.listBoxRegEx = new System.Windows.Forms.ListBox();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonSaveSettings = new System.Windows.Forms.Button();
            this.groupBoxSettings = new System.Windows.Forms.GroupBox();
            this.labelEnableLogging = new System.Windows.Forms.Label();
            this.checkBoxEnableLogging = new System.Windows.Forms.CheckBox();
            this.checkBoxMinOnClose = new System.Windows.Forms.CheckBox();
            this.labelMinOnClose = new System.Windows.Forms.Label();
            this.labelListenError = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.numericUpDownPort = new System.Windows.Forms.NumericUpDown();
            this.contextMenuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageServers.SuspendLayout();
            this.groupBoxServers.SuspendLayout();
            this.tabPagePrograms.SuspendLayout();
            this.groupBoxPrograms.SuspendLayout();
            this.tabPageRegEx.SuspendLayout();
            this.groupBoxAddNewRegEx.SuspendLayout();
            this.groupBoxRegEx.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.groupBoxSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).BeginInit();
            this.SuspendLayout();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Presto - StrPcCmd Utility";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemServers,
            this.toolStripMenuItemPrograms,
            this.viewExpressionsToolStripMenuItem,
            this.toolStripMenuItemSettings,
            this.toolStripSeparator1,
            this.toolStripMenuItemQuit});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(164, 120);
            // 
            // toolStripMenuItemServers
            // 
            this.toolStripMenuItemServers.Name = "toolStripMenuItemServers";
            this.toolStripMenuItemServers.Size = new System.Drawing.Size(163, 22);
            this.toolStripMenuItemServers.Text = "View &Servers";
            this.toolStripMenuItemServers.Click += new System.EventHandler(this.toolStripMenuItemServers_Click);
            // 
            // toolStripMenuItemPrograms
            // 
            this.toolStripMenuItemPrograms.Name = "toolStripMenuItemPrograms";
            this.toolStripMenuItemPrograms.Size = new System.Drawing.Size(163, 22);
            this.toolStripMenuItemPrograms.Text = "View &Programs";
            this.toolStripMenuItemPrograms.Click += new System.EventHandler(this.toolStripMenuItemPrograms_Click);
            // 
            // viewExpressionsToolStripMenuItem
            // 
            this.viewExpressionsToolStripMenuItem.Name = "viewExpressionsToolStripMenuItem";
            this.viewExpressionsToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.viewExpressionsToolStripMenuItem.Text = "View Expressions";
            this.viewExpressionsToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemExpressions_Click);
            // 
            // toolStripMenuItemSettings
            // 
            this.toolStripMenuItemSettings.Name = "toolStripMenuItemSettings";
            this.toolStripMenuItemSettings.Size = new System.Drawing.Size(163, 22);
            this.toolStripMenuItemSettings.Text = "View S&ettings";
            this.toolStripMenuItemSettings.Click += new System.EventHandler(this.toolStripMenuItemSettings_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(160, 6);
            // 
            // toolStripMenuItemQuit
            // 
            this.toolStripMenuItemQuit.Name = "toolStripMenuItemQuit";
            this.toolStripMenuItemQuit.Size = new System.Drawing.Size(163, 22);
            this.toolStripMenuItemQuit.Text = "&Quit";
            this.toolStripMenuItemQuit.Click += new System.EventHandler(this.toolStripMenuItemQuit_Click);
            // 
            // listBoxOrigins
            // 
            this.listBoxOrigins.FormattingEnabled = true;
            this.listBoxOrigins.HorizontalScrollbar = true;
            this.listBoxOrigins.Location = new System.Drawing.Point(6, 19);
            this.listBoxOrigins.Name = "listBoxOrigins";
            this.listBoxOrigins.Size = new System.Drawing.Size(526, 199);
            this.listBoxOrigins.Sorted = true;
            this.listBoxOrigins.TabIndex = 1;
            this.listBoxOrigins.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // buttonRemoveServer
            // 
            this.buttonRemoveServer.Location = new System.Drawing.Point(552, 207);
            this.buttonRemoveServer.Name = "buttonRemoveServer";
            this.buttonRemoveServer.Size = new System.Drawing.Size(103, 23);
            this.buttonRemoveServer.TabIndex = 4;
            this.buttonRemoveServer.Text = "Remove Server";
            this.buttonRemoveServer.UseVisualStyleBackColor = true;
            this.buttonRemoveServer.Click += new System.EventHandler(this.buttonRemoveServer_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageServers);
            this.tabControl1.Controls.Add(this.tabPagePrograms);
            this.tabControl1.Controls.Add(this.tabPageRegEx);
            this.tabControl1.Controls.Add(this.tabPageSettings);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(674, 264);
            this.tabControl1.TabIndex = 5;
            // 
            // tabPageServers
            // 
            this.tabPageServers.Controls.Add(this.groupBoxServers);
            this.tabPageServers.Controls.Add(this.buttonRemoveServer);
            this.tabPageServers.Location = new System.Drawing.Point(4, 22);
            this.tabPageServers.Name = "tabPageServers";
            this.tabPageServers.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageServers.Size = new System.Drawing.Size(666, 238);
            this.tabPageServers.TabIndex = 0;
            this.tabPageServers.Text = "Servers";
            this.tabPageServers.UseVisualStyleBackColor = true;
            // 
            // groupBoxServers
            // 
            this.groupBoxServers.Controls.Add(this.listBoxOrigins);
            this.groupBoxServers.Location = new System.Drawing.Point(8, 6);
            this.groupBoxServers.Name = "groupBoxServers";
            this.groupBoxServers.Size = new System.Drawing.Size(538, 224);
            this.groupBoxServers.TabIndex = 5;
            this.groupBoxServers.TabStop = false;
            this.groupBoxServers.Text = "Allowed Servers";
            // 
            // tabPagePrograms
            // 
            this.tabPagePrograms.Controls.Add(this.groupBoxPrograms);
            this.tabPagePrograms.Controls.Add(this.buttonRemoveProgram);
            this.tabPagePrograms.Location = new System.Drawing.Point(4, 22);
            this.tabPagePrograms.Name = "tabPagePrograms";
            this.tabPagePrograms.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePrograms.Size = new System.Drawing.Size(666, 238);
            this.tabPagePrograms.TabIndex = 1;
            this.tabPagePrograms.Text = "Programs";
            this.tabPagePrograms.UseVisualStyleBackColor = true;
            // 
            // groupBoxPrograms
            // 
            this.groupBoxPrograms.Controls.Add(this.listBoxPrograms);
            this.groupBoxPrograms.Location = new System.Drawing.Point(8, 6);
            this.groupBoxPrograms.Name = "groupBoxPrograms";
            this.groupBoxPrograms.Size = new System.Drawing.Size(538, 224);
            this.groupBoxPrograms.TabIndex = 6;
            this.groupBoxPrograms.TabStop = false;
            this.groupBoxPrograms.Text = "Allowed Programs";
            // 
            // listBoxPrograms
            // 
            this.listBoxPrograms.FormattingEnabled = true;
            this.listBoxPrograms.HorizontalScrollbar = true;
            this.listBoxPrograms.Location = new System.Drawing.Point(6, 19);
            this.listBoxPrograms.Name = "listBoxPrograms";
            this.listBoxPrograms.Size = new System.Drawing.Size(526, 199);
            this.listBoxPrograms.Sorted = true;
            this.listBoxPrograms.TabIndex = 2;
            this.listBoxPrograms.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // buttonRemoveProgram
            // 
            this.buttonRemoveProgram.Location = new System.Drawing.Point(552, 207);
            this.buttonRemoveProgram.Name = "buttonRemoveProgram";
            this.buttonRemoveProgram.Size = new System.Drawing.Size(103, 23);
            this.buttonRemoveProgram.TabIndex = 5;
            this.buttonRemoveProgram.Text = "Remove Program";
            this.buttonRemoveProgram.UseVisualStyleBackColor = true;
            this.buttonRemoveProgram.Click += new System.EventHandler(this.buttonRemoveProgram_Click);
            // 
            // tabPageRegEx
            // 
            this.tabPageRegEx.Controls.Add(this.buttonRemoveRegEx);
            this.tabPageRegEx.Controls.Add(this.groupBoxAddNewRegEx);
            this.tabPageRegEx.Controls.Add(this.groupBoxRegEx);
            this.tabPageRegEx.Location = new System.Drawing.Point(4, 22);
            this.tabPageRegEx.Name = "tabPageRegEx";
            this.tabPageRegEx.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRegEx.Size = new System.Drawing.Size(666, 238);
            this.tabPageRegEx.TabIndex = 3;
            this.tabPageRegEx.Text = "Expressions";
            this.tabPageRegEx.UseVisualStyleBackColor = true;
            // 
            // buttonRemoveRegEx
            // 
            this.buttonRemoveRegEx.Location = new System.Drawing.Point(552, 207);
            this.buttonRemoveRegEx.Name = "buttonRemoveRegEx";
            this.buttonRemoveRegEx.Size = new System.Drawing.Size(103, 23);
            this.buttonRemoveRegEx.TabIndex = 2;
            this.buttonRemoveRegEx.Text = "Remove RegEx";
            this.buttonRemoveRegEx.UseVisualStyleBackColor = true;
            this.buttonRemoveRegEx.Click += new System.EventHandler(this.buttonRemoveRegEx_Click);
            // 
            // groupBoxAddNewRegEx
            // 
            this.groupBoxAddNewRegEx.Controls.Add(this.buttonAddNewRegEx);
            this.groupBoxAddNewRegEx.Controls.Add(this.textBoxNewRegEx);
            this.groupBoxAddNewRegEx.Location = new System.Drawing.Point(8, 6);
            this.groupBoxAddNewRegEx.Name = "groupBoxAddNewRegEx";
            this.groupBoxAddNewRegEx.Size = new System.Drawing.Size(538, 49);
            this.groupBoxAddNewRegEx.TabIndex = 1;
            this.groupBoxAddNewRegEx.TabStop = false;
            this.groupBoxAddNewRegEx.Text = "Add New Regular Expression";
            // 
            // buttonAddNewRegEx
            // 
            this.buttonAddNewRegEx.Location = new System.Drawing.Point(429, 17);
            this.buttonAddNewRegEx.Name = "buttonAddNewRegEx";
            this.buttonAddNewRegEx.Size = new System.Drawing.Size(103, 23);
            this.buttonAddNewRegEx.TabIndex = 1;
            this.buttonAddNewRegEx.Text = "Add";
            this.buttonAddNewRegEx.UseVisualStyleBackColor = true;
            this.buttonAddNewRegEx.Click += new System.EventHandler(this.buttonAddNewRegEx_Click);
            // 
            // textBoxNewRegEx
            // 
            this.textBoxNewRegEx.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxNewRegEx.Location = new System.Drawing.Point(6, 19);
            this.textBoxNewRegEx.Name = "textBoxNewRegEx";
            this.textBoxNewRegEx.Size = new System.Drawing.Size(417, 21);
            this.textBoxNewRegEx.TabIndex = 0;
            // 
            // groupBoxRegEx
            // 
            this.groupBoxRegEx.Controls.Add(this.listBoxRegEx);
            this.groupBoxRegEx.Location = new System.Drawing.Point(8, 61);
            this.groupBoxRegEx.Name = "groupBoxRegEx";
            this.groupBoxRegEx.Size = new System.Drawing.Size(538, 169);
            this.groupBoxRegEx.TabIndex = 0;
            this.groupBoxRegEx.TabStop = false;
            this.groupBoxRegEx.Text = "Allowed Regular Expressions";
            // 
            // listBoxRegEx
            // 
            this.listBoxRegEx.FormattingEnabled = true;
            this.listBoxRegEx.HorizontalScrollbar = true;
            this.listBoxRegEx.Location = new System.Drawing.Point(6, 16);
            this.listBoxRegEx.Name = "listBoxRegEx";
            this.listBoxRegEx.Size = new System.Drawing.Size(526, 147);
            this.listBoxRegEx.TabIndex = 0;
            this.listBoxRegEx.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.Controls.Add(this.buttonExport);
            this.tabPageSettings.Controls.Add(this.buttonImport);
            this.tabPageSettings.Controls.Add(this.buttonSaveSettings);
            this.tabPageSettings.Controls.Add(this.groupBoxSettings);
            this.tabPageSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Size = new System.Drawing.Size(666, 238);
            this.tabPageSettings.TabIndex = 2;
            this.tabPageSettings.Text = "Settings";
            this.tabPageSettings.UseVisualStyleBackColor = true;
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(553, 46);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(103, 23);
            this.buttonExport.TabIndex = 4;
            this.buttonExport.Text = "Export Settings";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(552, 16);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(103, 23);
            this.buttonImport.TabIndex = 3;
            this.buttonImport.Text = "Import Settings";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonSaveSettings
            // 
            this.buttonSaveSettings.Location = new System.Drawing.Point(552, 207);
            this.buttonSaveSettings.Name = "buttonSaveSettings";
            this.buttonSaveSettings.Size = new System.Drawing.Size(103, 23);
            this.buttonSaveSettings.TabIndex = 0;
            this.buttonSaveSettings.Text = "Apply Settings";
            this.buttonSaveSettings.UseVisualStyleBackColor = true;
            this.buttonSaveSettings.Click += new System.EventHandler(this.buttonSaveSettings_Click);
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.Controls.Add(this.labelEnableLogging);
            this.groupBoxSettings.Controls.Add(this.checkBoxEnableLogging);
            this.groupBoxSettings.Controls.Add(this.checkBoxMinOnClose);
            this.groupBoxSettings.Controls.Add(this.labelMinOnClose);
            this.groupBoxSettings.Controls.Add(this.labelListenError);
            this.groupBoxSettings.Controls.Add(this.labelPort);
            this.groupBoxSettings.Controls.Add(this.numericUpDownPort);
            this.groupBoxSettings.Location = new System.Drawing.Point(8, 6);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.Size = new System.Drawing.Size(538, 224);
            this.groupBoxSettings.TabIndex = 2;
            this.groupBoxSettings.TabStop = false;
            this.groupBoxSettings.Text = "Settings";
            // 
            // labelEnableLogging
            // 
            this.labelEnableLogging.AutoSize = true;
            this.labelEnableLogging.Location = new System.Drawing.Point(6, 71);
            this.labelEnableLogging.Name = "labelEnableLogging";
            this.labelEnableLogging.Size = new System.Drawing.Size(84, 13);
            this.labelEnableLogging.TabIndex = 5;
            this.labelEnableLogging.Text = "Enable Logging:";
            // 
            // checkBoxEnableLogging
            // 
            this.checkBoxEnableLogging.AutoSize = true;
            this.checkBoxEnableLogging.Location = new System.Drawing.Point(111, 71);
            this.checkBoxEnableLogging.Name = "checkBoxEnableLogging";
            this.checkBoxEnableLogging.Size = new System.Drawing.Size(15, 14);
            this.checkBoxEnableLogging.TabIndex = 4;
            this.checkBoxEnableLogging.UseVisualStyleBackColor = true;
            // 
            // checkBoxMinOnClose
            // 
            this.checkBoxMinOnClose.AutoSize = true;
            this.checkBoxMinOnClose.Location = new System.Drawing.Point(111, 46);
            this.checkBoxMinOnClose.Name = "checkBoxMinOnClose";
            this.checkBoxMinOnClose.Size = new System.Drawing.Size(15, 14);
            this.checkBoxMinOnClose.TabIndex = 3;
            this.checkBoxMinOnClose.UseVisualStyleBackColor = true;
            // 
            // labelMinOnClose
            // 
            this.labelMinOnClose.AutoSize = true;
            this.labelMinOnClose.Location = new System.Drawing.Point(6, 46);
            this.labelMinOnClose.Name = "labelMinOnClose";
            this.labelMinOnClose.Size = new System.Drawing.Size(96, 13);
            this.labelMinOnClose.TabIndex = 2;
            this.labelMinOnClose.Text = "Minimize On Close:";
            // 
            // labelListenError
            // 
            this.labelListenError.AutoSize = true;
            this.labelListenError.ForeColor = System.Drawing.Color.Red;
            this.labelListenError.Location = new System.Drawing.Point(172, 20);
            this.labelListenError.Name = "labelListenError";
            this.labelListenError.Size = new System.Drawing.Size(0, 13);
            this.labelListenError.TabIndex = 1;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(6, 21);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(60, 13);
            this.labelPort.TabIndex = 1;
            this.labelPort.Text = "Listen Port:";
            // 
            // numericUpDownPort
            // 
            this.numericUpDownPort.Location = new System.Drawing.Point(111, 18);
            this.numericUpDownPort.Maximum = new decimal(new int[] {
            65534,
            0,
            0,
            0});
            this.numericUpDownPort.Minimum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.numericUpDownPort.Name = "numericUpDownPort";
            this.numericUpDownPort.Size = new System.Drawing.Size(93, 20);
            this.numericUpDownPort.TabIndex = 0;
            this.numericUpDownPort.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 264);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Presto - StrPcCmd Utility";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageServers.ResumeLayout(false);
            this.groupBoxServers.ResumeLayout(false);
            this.tabPagePrograms.ResumeLayout(false);
            this.groupBoxPrograms.ResumeLayout(false);
            this.tabPageRegEx.ResumeLayout(false);
            this.groupBoxAddNewRegEx.ResumeLayout(false);
            this.groupBoxAddNewRegEx.PerformLayout();
            this.groupBoxRegEx.ResumeLayout(false);
            this.tabPageSettings.ResumeLayout(false);
            this.groupBoxSettings.ResumeLayout(false);
            this.groupBoxSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPort)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ListBox listBoxOrigins;
        private System.Windows.Forms.Button buttonRemoveServer;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageServers;
        private System.Windows.Forms.TabPage tabPagePrograms;
        private System.Windows.Forms.Button buttonRemoveProgram;
        private System.Windows.Forms.ListBox listBoxPrograms;
        private System.Windows.Forms.GroupBox groupBoxPrograms;
        private System.Windows.Forms.TabPage tabPageSettings;
        private System.Windows.Forms.Button buttonSaveSettings;
        private System.Windows.Forms.Label labelListenError;
        private System.Windows.Forms.GroupBox groupBoxSettings;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.NumericUpDown numericUpDownPort;
        private System.Windows.Forms.GroupBox groupBoxServers;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemServers;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPrograms;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemQuit;
        private System.Windows.Forms.CheckBox checkBoxMinOnClose;
        private System.Windows.Forms.Label labelMinOnClose;
        private System.Windows.Forms.TabPage tabPageRegEx;
        private System.Windows.Forms.GroupBox groupBoxRegEx;
        private System.Windows.Forms.ListBox listBoxRegEx;
        private System.Windows.Forms.Button buttonRemoveRegEx;
        private System.Windows.Forms.GroupBox groupBoxAddNewRegEx;
        private System.Windows.Forms.Button buttonAddNewRegEx;
        private System.Windows.Forms.TextBox textBoxNewRegEx;
        private System.Windows.Forms.ToolStripMenuItem viewExpressionsToolStripMenuItem;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Label labelEnableLogging;
        private System.Windows.Forms.CheckBox checkBoxEnableLogging;
    }
}
