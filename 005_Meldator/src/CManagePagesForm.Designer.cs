using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace Meldator
{
	partial class CManagePagesForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.SplitContainer Main_splitContainer;
		private System.Windows.Forms.Button         buttonRefresh;
		private System.Windows.Forms.Button         buttonSearch;
		private System.Windows.Forms.TextBox        textBoxSearch;
		private System.Windows.Forms.Panel          treePanel;
		private System.Windows.Forms.Panel          browserPanel;
		private FormWrapperUserControl              formWrapper;
		private System.Windows.Forms.Button         buttonExport;
		private System.Windows.Forms.Button         buttonImport;
		private System.Windows.Forms.CheckBox       checkBoxShowAllPages;
		private System.Windows.Forms.DataGridView   dataGridViewPages;
		private System.Windows.Forms.CheckBox       checkBoxShowKey;
		private System.Windows.Forms.Button         buttonDelete;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnKey;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSequence;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPage;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnType;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnChangedDate;
		private System.Windows.Forms.DataGridViewTextBoxColumn ScreenType;
		private System.Windows.Forms.CheckBox       checkBoxOnlyOutdatedScreens;
		private System.Windows.Forms.Button         buttonIgnore;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CManagePagesForm));
            this.Main_splitContainer = new System.Windows.Forms.SplitContainer();
            this.treePanel = new System.Windows.Forms.Panel();
            this.dataGridViewPages = new System.Windows.Forms.DataGridView();
            this.ColumnKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSequence = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnChangedDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ScreenType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.browserPanel = new System.Windows.Forms.Panel();
            this.formWrapper = new Meldator.FormWrapperUserControl();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.checkBoxShowAllPages = new System.Windows.Forms.CheckBox();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.checkBoxShowKey = new System.Windows.Forms.CheckBox();
            this.checkBoxOnlyOutdatedScreens = new System.Windows.Forms.CheckBox();
            this.buttonIgnore = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.Main_splitContainer)).BeginInit();
            this.Main_splitContainer.Panel1.SuspendLayout();
            this.Main_splitContainer.Panel2.SuspendLayout();
            this.Main_splitContainer.SuspendLayout();
            this.treePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPages)).BeginInit();
            this.browserPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Main_splitContainer
            // 
            this.Main_splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Main_splitContainer.BackColor = System.Drawing.Color.Transparent;
            this.Main_splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.Main_splitContainer.Location = new System.Drawing.Point(5, 5);
            this.Main_splitContainer.Name = "Main_splitContainer";
            // 
            // Main_splitContainer.Panel1
            // 
            this.Main_splitContainer.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.Main_splitContainer.Panel1.Controls.Add(this.treePanel);
            this.Main_splitContainer.Panel1MinSize = 250;
            // 
            // Main_splitContainer.Panel2
            // 
            this.Main_splitContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.Main_splitContainer.Panel2.Controls.Add(this.browserPanel);
            this.Main_splitContainer.Size = new System.Drawing.Size(785, 400);
            this.Main_splitContainer.SplitterDistance = 250;
            this.Main_splitContainer.TabIndex = 0;
            // 
            // treePanel
            // 
            this.treePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treePanel.Controls.Add(this.dataGridViewPages);
            this.treePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treePanel.Location = new System.Drawing.Point(0, 0);
            this.treePanel.Name = "treePanel";
            this.treePanel.Size = new System.Drawing.Size(250, 400);
            this.treePanel.TabIndex = 0;
            // 
            // dataGridViewPages
            // 
            this.dataGridViewPages.AllowUserToAddRows = false;
            this.dataGridViewPages.AllowUserToDeleteRows = false;
            this.dataGridViewPages.AllowUserToResizeRows = false;
            this.dataGridViewPages.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.dataGridViewPages.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewPages.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewPages.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridViewPages.ColumnHeadersHeight = 24;
            this.dataGridViewPages.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnKey,
            this.ColumnSequence,
            this.ColumnPage,
            this.ColumnType,
            this.ColumnChangedDate,
            this.ScreenType});
            this.dataGridViewPages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewPages.Enabled = false;
            this.dataGridViewPages.GridColor = System.Drawing.SystemColors.ButtonShadow;
            this.dataGridViewPages.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewPages.Name = "dataGridViewPages";
            this.dataGridViewPages.RowHeadersVisible = false;
            this.dataGridViewPages.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPages.ShowRowErrors = false;
            this.dataGridViewPages.Size = new System.Drawing.Size(248, 398);
            this.dataGridViewPages.TabIndex = 0;
            this.dataGridViewPages.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewPages_CellFormatting);
            this.dataGridViewPages.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPages_RowEnter);
            this.dataGridViewPages.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.dataGridViewPages_RowPrePaint);
            // 
            // ColumnKey
            // 
            this.ColumnKey.DataPropertyName = "Key";
            this.ColumnKey.FillWeight = 40F;
            this.ColumnKey.HeaderText = "Key";
            this.ColumnKey.Name = "ColumnKey";
            this.ColumnKey.ReadOnly = true;
            this.ColumnKey.Visible = false;
            this.ColumnKey.Width = 40;
            // 
            // ColumnSequence
            // 
            this.ColumnSequence.DataPropertyName = "Sequence";
            this.ColumnSequence.FillWeight = 25F;
            this.ColumnSequence.HeaderText = "Sequence";
            this.ColumnSequence.Name = "ColumnSequence";
            this.ColumnSequence.ReadOnly = true;
            this.ColumnSequence.Visible = false;
            this.ColumnSequence.Width = 25;
            // 
            // ColumnPage
            // 
            this.ColumnPage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnPage.DataPropertyName = "Description";
            this.ColumnPage.HeaderText = "Page";
            this.ColumnPage.Name = "ColumnPage";
            this.ColumnPage.ReadOnly = true;
            // 
            // ColumnType
            // 
            this.ColumnType.DataPropertyName = "Type";
            this.ColumnType.FillWeight = 90F;
            this.ColumnType.HeaderText = "Identity";
            this.ColumnType.Name = "ColumnType";
            this.ColumnType.ReadOnly = true;
            this.ColumnType.Width = 50;
            // 
            // ColumnChangedDate
            // 
            this.ColumnChangedDate.DataPropertyName = "LastChanged";
            this.ColumnChangedDate.FillWeight = 70F;
            this.ColumnChangedDate.HeaderText = "Last Changed";
            this.ColumnChangedDate.Name = "ColumnChangedDate";
            this.ColumnChangedDate.ReadOnly = true;
            this.ColumnChangedDate.Width = 90;
            // 
            // ScreenType
            // 
            this.ScreenType.DataPropertyName = "ScreenType";
            this.ScreenType.FillWeight = 80F;
            this.ScreenType.HeaderText = "Type";
            this.ScreenType.Name = "ScreenType";
            this.ScreenType.ReadOnly = true;
            this.ScreenType.Width = 55;
            // 
            // browserPanel
            // 
            this.browserPanel.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.browserPanel.Controls.Add(this.formWrapper);
            this.browserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browserPanel.Location = new System.Drawing.Point(0, 0);
            this.browserPanel.Name = "browserPanel";
            this.browserPanel.Size = new System.Drawing.Size(531, 400);
            this.browserPanel.TabIndex = 0;
            // 
            // formWrapper
            // 
            this.formWrapper.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.formWrapper.AutoScroll = true;
            this.formWrapper.AutoSize = true;
            this.formWrapper.BackColor = System.Drawing.SystemColors.Control;
            this.formWrapper.EmbeddedForm = null;
            this.formWrapper.Location = new System.Drawing.Point(0, 0);
            this.formWrapper.Margin = new System.Windows.Forms.Padding(0);
            this.formWrapper.Name = "formWrapper";
            this.formWrapper.Padding = new System.Windows.Forms.Padding(1);
            this.formWrapper.Size = new System.Drawing.Size(531, 400);
            this.formWrapper.TabIndex = 0;
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSearch.Location = new System.Drawing.Point(188, 439);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(97, 23);
            this.buttonSearch.TabIndex = 1;
            this.buttonSearch.Text = "Filter";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSearch.Location = new System.Drawing.Point(5, 440);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(181, 21);
            this.textBoxSearch.TabIndex = 0;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefresh.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonRefresh.Location = new System.Drawing.Point(712, 439);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(77, 23);
            this.buttonRefresh.TabIndex = 4;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExport.Enabled = false;
            this.buttonExport.Location = new System.Drawing.Point(546, 439);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(77, 23);
            this.buttonExport.TabIndex = 3;
            this.buttonExport.Text = "Export";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonImport.Location = new System.Drawing.Point(463, 439);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(77, 23);
            this.buttonImport.TabIndex = 2;
            this.buttonImport.Text = "Import";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // checkBoxShowAllPages
            // 
            this.checkBoxShowAllPages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxShowAllPages.AutoSize = true;
            this.checkBoxShowAllPages.Location = new System.Drawing.Point(6, 418);
            this.checkBoxShowAllPages.Name = "checkBoxShowAllPages";
            this.checkBoxShowAllPages.Size = new System.Drawing.Size(156, 17);
            this.checkBoxShowAllPages.TabIndex = 22;
            this.checkBoxShowAllPages.Text = "Show Uncustomized Pages";
            this.checkBoxShowAllPages.UseVisualStyleBackColor = true;
            this.checkBoxShowAllPages.CheckedChanged += new System.EventHandler(this.checkBoxShowAllPages_CheckedChanged);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Location = new System.Drawing.Point(629, 439);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(77, 23);
            this.buttonDelete.TabIndex = 23;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // checkBoxShowKey
            // 
            this.checkBoxShowKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxShowKey.AutoSize = true;
            this.checkBoxShowKey.Location = new System.Drawing.Point(181, 418);
            this.checkBoxShowKey.Name = "checkBoxShowKey";
            this.checkBoxShowKey.Size = new System.Drawing.Size(74, 17);
            this.checkBoxShowKey.TabIndex = 23;
            this.checkBoxShowKey.Text = "Show Key";
            this.checkBoxShowKey.UseVisualStyleBackColor = true;
            this.checkBoxShowKey.CheckedChanged += new System.EventHandler(this.checkBoxShowKey_CheckedChanged);
            // 
            // checkBoxOnlyOutdatedScreens
            // 
            this.checkBoxOnlyOutdatedScreens.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxOnlyOutdatedScreens.AutoSize = true;
            this.checkBoxOnlyOutdatedScreens.Location = new System.Drawing.Point(274, 418);
            this.checkBoxOnlyOutdatedScreens.Name = "checkBoxOnlyOutdatedScreens";
            this.checkBoxOnlyOutdatedScreens.Size = new System.Drawing.Size(166, 17);
            this.checkBoxOnlyOutdatedScreens.TabIndex = 24;
            this.checkBoxOnlyOutdatedScreens.Text = "Show Only Outdated Screens";
            this.checkBoxOnlyOutdatedScreens.UseVisualStyleBackColor = true;
            this.checkBoxOnlyOutdatedScreens.CheckedChanged += new System.EventHandler(this.checkBoxOnlyOutdatedScreens_CheckedChanged);
            // 
            // buttonIgnore
            // 
            this.buttonIgnore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonIgnore.Location = new System.Drawing.Point(380, 439);
            this.buttonIgnore.Name = "buttonIgnore";
            this.buttonIgnore.Size = new System.Drawing.Size(75, 23);
            this.buttonIgnore.TabIndex = 25;
            this.buttonIgnore.Text = "Ignore";
            this.buttonIgnore.UseVisualStyleBackColor = true;
            this.buttonIgnore.Click += new System.EventHandler(this.buttonIgnore_Click);
            // 
            // CManagePagesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(795, 470);
            this.Controls.Add(this.buttonIgnore);
            this.Controls.Add(this.checkBoxOnlyOutdatedScreens);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.checkBoxShowKey);
            this.Controls.Add(this.checkBoxShowAllPages);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.Main_splitContainer);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.buttonSearch);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "CManagePagesForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Pages";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CManagePagesForm_FormClosing);
            this.Main_splitContainer.Panel1.ResumeLayout(false);
            this.Main_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Main_splitContainer)).EndInit();
            this.Main_splitContainer.ResumeLayout(false);
            this.treePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPages)).EndInit();
            this.browserPanel.ResumeLayout(false);
            this.browserPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
