namespace Meldator.Forms
{
    partial class ManageLogs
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
            System.Windows.Forms.DataGridViewCellStyle cellStyleDefault = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewLogs = new System.Windows.Forms.DataGridView();
            this.ColumnLogName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonRecordNew = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonRename = new System.Windows.Forms.Button();
            this.buttonUpload = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.panelLogList = new System.Windows.Forms.Panel();
            this.buttonDownload = new System.Windows.Forms.Button();
            this.contextMenuStripReplay = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.launchInPrestoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.launchInBrowserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBoxAllLogs = new System.Windows.Forms.CheckBox();
            this.buttonReplay = new Meldator.HelperClasses.MenuButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLogs)).BeginInit();
            this.panelLogList.SuspendLayout();
            this.contextMenuStripReplay.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewLogs
            // 
            this.dataGridViewLogs.AllowUserToAddRows = false;
            this.dataGridViewLogs.AllowUserToDeleteRows = false;
            this.dataGridViewLogs.AllowUserToResizeColumns = false;
            this.dataGridViewLogs.AllowUserToResizeRows = false;
            this.dataGridViewLogs.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridViewLogs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewLogs.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridViewLogs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLogs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnLogName});
            cellStyleDefault.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            cellStyleDefault.BackColor = System.Drawing.SystemColors.Window;
            cellStyleDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cellStyleDefault.ForeColor = System.Drawing.SystemColors.ControlText;
            cellStyleDefault.Padding = new System.Windows.Forms.Padding(5, 2, 2, 2);
            cellStyleDefault.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            cellStyleDefault.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            cellStyleDefault.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewLogs.DefaultCellStyle = cellStyleDefault;
            this.dataGridViewLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewLogs.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewLogs.GridColor = System.Drawing.SystemColors.ButtonHighlight;
            this.dataGridViewLogs.Location = new System.Drawing.Point(2, 2);
            this.dataGridViewLogs.Margin = new System.Windows.Forms.Padding(6);
            this.dataGridViewLogs.Name = "dataGridViewLogs";
            this.dataGridViewLogs.RowHeadersVisible = false;
            this.dataGridViewLogs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewLogs.Size = new System.Drawing.Size(466, 704);
            this.dataGridViewLogs.TabIndex = 0;
            this.dataGridViewLogs.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewLogs_CellValidating);
            this.dataGridViewLogs.SelectionChanged += new System.EventHandler(this.dataGridViewLogs_SelectionChanged);
            // 
            // ColumnLogName
            // 
            this.ColumnLogName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnLogName.DataPropertyName = "RemoteFileNameWithoutExt";
            this.ColumnLogName.HeaderText = "Log Name";
            this.ColumnLogName.MaxInputLength = 200;
            this.ColumnLogName.Name = "ColumnLogName";
            this.ColumnLogName.ReadOnly = true;
            // 
            // buttonRecordNew
            // 
            this.buttonRecordNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRecordNew.Location = new System.Drawing.Point(504, 678);
            this.buttonRecordNew.Margin = new System.Windows.Forms.Padding(6);
            this.buttonRecordNew.Name = "buttonRecordNew";
            this.buttonRecordNew.Size = new System.Drawing.Size(158, 46);
            this.buttonRecordNew.TabIndex = 1;
            this.buttonRecordNew.Text = "Record New";
            this.buttonRecordNew.UseVisualStyleBackColor = true;
            this.buttonRecordNew.Click += new System.EventHandler(this.buttonRecordNew_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(504, 790);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(6);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(158, 46);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonRename
            // 
            this.buttonRename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRename.Enabled = false;
            this.buttonRename.Location = new System.Drawing.Point(504, 130);
            this.buttonRename.Margin = new System.Windows.Forms.Padding(6);
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.Size = new System.Drawing.Size(158, 44);
            this.buttonRename.TabIndex = 1;
            this.buttonRename.Text = "Rename";
            this.buttonRename.UseVisualStyleBackColor = true;
            this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
            // 
            // buttonUpload
            // 
            this.buttonUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonUpload.Location = new System.Drawing.Point(504, 562);
            this.buttonUpload.Margin = new System.Windows.Forms.Padding(6);
            this.buttonUpload.Name = "buttonUpload";
            this.buttonUpload.Size = new System.Drawing.Size(158, 46);
            this.buttonUpload.TabIndex = 2;
            this.buttonUpload.Text = "Upload";
            this.buttonUpload.UseVisualStyleBackColor = true;
            this.buttonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClear.Location = new System.Drawing.Point(504, 620);
            this.buttonClear.Margin = new System.Windows.Forms.Padding(6);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(158, 46);
            this.buttonClear.TabIndex = 5;
            this.buttonClear.Text = "Clear Logs";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Location = new System.Drawing.Point(504, 186);
            this.buttonDelete.Margin = new System.Windows.Forms.Padding(6);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(158, 46);
            this.buttonDelete.TabIndex = 6;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonOpen
            // 
            this.buttonOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpen.Enabled = false;
            this.buttonOpen.Location = new System.Drawing.Point(504, 12);
            this.buttonOpen.Margin = new System.Windows.Forms.Padding(6);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(158, 46);
            this.buttonOpen.TabIndex = 7;
            this.buttonOpen.Text = "Open";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // panelLogList
            // 
            this.panelLogList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelLogList.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelLogList.Controls.Add(this.dataGridViewLogs);
            this.panelLogList.Location = new System.Drawing.Point(14, 12);
            this.panelLogList.Margin = new System.Windows.Forms.Padding(6);
            this.panelLogList.Name = "panelLogList";
            this.panelLogList.Padding = new System.Windows.Forms.Padding(2);
            this.panelLogList.Size = new System.Drawing.Size(470, 708);
            this.panelLogList.TabIndex = 8;
            // 
            // buttonDownload
            // 
            this.buttonDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDownload.Enabled = false;
            this.buttonDownload.Location = new System.Drawing.Point(504, 244);
            this.buttonDownload.Margin = new System.Windows.Forms.Padding(6);
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.Size = new System.Drawing.Size(158, 46);
            this.buttonDownload.TabIndex = 9;
            this.buttonDownload.Text = "Download";
            this.buttonDownload.UseVisualStyleBackColor = true;
            this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
            // 
            // contextMenuStripReplay
            // 
            this.contextMenuStripReplay.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenuStripReplay.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.launchInPrestoToolStripMenuItem,
            this.launchInBrowserToolStripMenuItem});
            this.contextMenuStripReplay.Name = "contextMenuStripReplay";
            this.contextMenuStripReplay.Size = new System.Drawing.Size(285, 76);
            // 
            // launchInPrestoToolStripMenuItem
            // 
            this.launchInPrestoToolStripMenuItem.Name = "launchInPrestoToolStripMenuItem";
            this.launchInPrestoToolStripMenuItem.Size = new System.Drawing.Size(284, 36);
            this.launchInPrestoToolStripMenuItem.Text = "Launch in Presto";
            this.launchInPrestoToolStripMenuItem.Click += new System.EventHandler(this.buttonReplay_Click);
            // 
            // launchInBrowserToolStripMenuItem
            // 
            this.launchInBrowserToolStripMenuItem.Name = "launchInBrowserToolStripMenuItem";
            this.launchInBrowserToolStripMenuItem.Size = new System.Drawing.Size(284, 36);
            this.launchInBrowserToolStripMenuItem.Text = "Launch in Browser";
            this.launchInBrowserToolStripMenuItem.Click += new System.EventHandler(this.launchInBrowserToolStripMenuItem_Click);
            // 
            // checkBoxAllLogs
            // 
            this.checkBoxAllLogs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxAllLogs.AutoSize = true;
            this.checkBoxAllLogs.Location = new System.Drawing.Point(26, 739);
            this.checkBoxAllLogs.Margin = new System.Windows.Forms.Padding(6);
            this.checkBoxAllLogs.Name = "checkBoxAllLogs";
            this.checkBoxAllLogs.Size = new System.Drawing.Size(180, 29);
            this.checkBoxAllLogs.TabIndex = 10;
            this.checkBoxAllLogs.Text = "&Show All Logs";
            this.checkBoxAllLogs.UseVisualStyleBackColor = true;
            this.checkBoxAllLogs.CheckedChanged += new System.EventHandler(this.checkBoxAllLogs_CheckedChanged);
            // 
            // buttonReplay
            // 
            this.buttonReplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReplay.Enabled = false;
            this.buttonReplay.Location = new System.Drawing.Point(504, 70);
            this.buttonReplay.Margin = new System.Windows.Forms.Padding(6);
            this.buttonReplay.Menu = this.contextMenuStripReplay;
            this.buttonReplay.Name = "buttonReplay";
            this.buttonReplay.Size = new System.Drawing.Size(158, 48);
            this.buttonReplay.TabIndex = 4;
            this.buttonReplay.Text = "&Replay";
            this.buttonReplay.UseVisualStyleBackColor = true;
            this.buttonReplay.Click += new System.EventHandler(this.buttonReplay_Click);
            // 
            // ManageLogs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(678, 858);
            this.Controls.Add(this.checkBoxAllLogs);
            this.Controls.Add(this.buttonDownload);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonReplay);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonRecordNew);
            this.Controls.Add(this.buttonUpload);
            this.Controls.Add(this.buttonRename);
            this.Controls.Add(this.panelLogList);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(674, 729);
            this.Name = "ManageLogs";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Server Logs";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLogs)).EndInit();
            this.panelLogList.ResumeLayout(false);
            this.contextMenuStripReplay.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridViewLogs;
        private System.Windows.Forms.Button buttonRename;
        private System.Windows.Forms.Button buttonRecordNew;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonUpload;
        private Meldator.HelperClasses.MenuButton buttonReplay;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.Panel panelLogList;
        private System.Windows.Forms.Button buttonDownload;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripReplay;
        private System.Windows.Forms.ToolStripMenuItem launchInPrestoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem launchInBrowserToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxAllLogs;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLogName;
    }
}
