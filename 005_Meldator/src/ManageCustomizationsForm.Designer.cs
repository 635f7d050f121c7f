namespace Meldator
{
    partial class ManageCustomizationsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageCustomizationsForm));
            this.Main_splitContainer = new System.Windows.Forms.SplitContainer();
            this.treePanel = new System.Windows.Forms.Panel();
            this.dataGridViewCustomizations = new System.Windows.Forms.DataGridView();
            this.browserPanel = new System.Windows.Forms.Panel();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.formWrapper = new FormWrapperUserControl();
            this.ColumnId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPageIdentity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnUsed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnChangedDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ScreenType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ScreenSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsDDSChanged = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.Main_splitContainer)).BeginInit();
            this.Main_splitContainer.Panel1.SuspendLayout();
            this.Main_splitContainer.Panel2.SuspendLayout();
            this.Main_splitContainer.SuspendLayout();
            this.treePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCustomizations)).BeginInit();
            this.browserPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Main_splitContainer
            // 
            this.Main_splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Main_splitContainer.BackColor = System.Drawing.SystemColors.Control;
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
            this.Main_splitContainer.Size = new System.Drawing.Size(688, 255);
            this.Main_splitContainer.SplitterDistance = 423;
            this.Main_splitContainer.TabIndex = 0;
            // 
            // treePanel
            // 
            this.treePanel.BackColor = System.Drawing.SystemColors.Control;
            this.treePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treePanel.Controls.Add(this.dataGridViewCustomizations);
            this.treePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treePanel.Location = new System.Drawing.Point(0, 0);
            this.treePanel.Name = "treePanel";
            this.treePanel.Size = new System.Drawing.Size(423, 255);
            this.treePanel.TabIndex = 0;
            // 
            // dataGridViewCustomizations
            // 
            this.dataGridViewCustomizations.AllowUserToAddRows = false;
            this.dataGridViewCustomizations.AllowUserToDeleteRows = false;
            this.dataGridViewCustomizations.AllowUserToResizeRows = false;
            this.dataGridViewCustomizations.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.dataGridViewCustomizations.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewCustomizations.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewCustomizations.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridViewCustomizations.ColumnHeadersHeight = 24;
            this.dataGridViewCustomizations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnId,
            this.ColumnPageIdentity,
            this.ColumnPage,
            this.ColumnType,
            this.ColumMode,
            this.ColumnDescription,
            this.ColumnUsed,
            this.ColumnChangedDate,
            this.ScreenType,
            this.ScreenSize,
            this.IsDDSChanged});
            this.dataGridViewCustomizations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewCustomizations.Enabled = false;
            this.dataGridViewCustomizations.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridViewCustomizations.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewCustomizations.Name = "dataGridViewCustomizations";
            this.dataGridViewCustomizations.RowHeadersVisible = false;
            this.dataGridViewCustomizations.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCustomizations.ShowRowErrors = false;
            this.dataGridViewCustomizations.Size = new System.Drawing.Size(421, 253);
            this.dataGridViewCustomizations.TabIndex = 0;
            this.dataGridViewCustomizations.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCustomizations_RowEnter);
            this.dataGridViewCustomizations.SelectionChanged += new System.EventHandler(this.dataGridViewCustomizations_SelectionChanged);
            // 
            // browserPanel
            // 
            this.browserPanel.BackColor = System.Drawing.SystemColors.Control;
            this.browserPanel.Controls.Add(this.formWrapper);
            this.browserPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browserPanel.Location = new System.Drawing.Point(0, 0);
            this.browserPanel.Name = "browserPanel";
            this.browserPanel.Size = new System.Drawing.Size(261, 255);
            this.browserPanel.TabIndex = 0;
            // 
            // buttonEdit
            // 
            this.buttonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEdit.Enabled = false;
            this.buttonEdit.Location = new System.Drawing.Point(449, 294);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(77, 23);
            this.buttonEdit.TabIndex = 19;
            this.buttonEdit.Text = "Edit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Location = new System.Drawing.Point(532, 294);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(77, 23);
            this.buttonDelete.TabIndex = 15;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSearch.Location = new System.Drawing.Point(188, 294);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(97, 23);
            this.buttonSearch.TabIndex = 14;
            this.buttonSearch.Text = "Filter";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSearch.Location = new System.Drawing.Point(5, 295);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(181, 21);
            this.textBoxSearch.TabIndex = 13;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefresh.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonRefresh.Location = new System.Drawing.Point(615, 294);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(77, 23);
            this.buttonRefresh.TabIndex = 1;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // formWrapper
            // 
            this.formWrapper.AutoScroll = true;
            this.formWrapper.AutoSize = true;
            this.formWrapper.BackColor = System.Drawing.SystemColors.Control;
            this.formWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formWrapper.EmbeddedForm = null;
            this.formWrapper.Location = new System.Drawing.Point(0, 0);
            this.formWrapper.Margin = new System.Windows.Forms.Padding(0);
            this.formWrapper.Name = "formWrapper";
            this.formWrapper.Padding = new System.Windows.Forms.Padding(1);
            this.formWrapper.Size = new System.Drawing.Size(261, 255);
            this.formWrapper.TabIndex = 0;
            // 
            // ColumnId
            // 
            this.ColumnId.DataPropertyName = "Id";
            this.ColumnId.HeaderText = "Id";
            this.ColumnId.Name = "ColumnId";
            this.ColumnId.ReadOnly = true;
            this.ColumnId.Visible = false;
            // 
            // ColumnPageIdentity
            // 
            this.ColumnPageIdentity.DataPropertyName = "IdentityDescription";
            this.ColumnPageIdentity.HeaderText = "Page Identity";
            this.ColumnPageIdentity.Name = "ColumnPageIdentity";
            this.ColumnPageIdentity.ReadOnly = true;
            this.ColumnPageIdentity.Visible = false;
            // 
            // ColumnPage
            // 
            this.ColumnPage.DataPropertyName = "Page";
            this.ColumnPage.HeaderText = "Page";
            this.ColumnPage.Name = "ColumnPage";
            this.ColumnPage.ReadOnly = true;
            this.ColumnPage.Visible = false;
            // 
            // ColumnType
            // 
            this.ColumnType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnType.DataPropertyName = "Type";
            this.ColumnType.FillWeight = 47.59908F;
            this.ColumnType.HeaderText = "Type";
            this.ColumnType.Name = "ColumnType";
            this.ColumnType.ReadOnly = true;
            // 
            // ColumMode
            // 
            this.ColumMode.DataPropertyName = "Mode";
            this.ColumMode.HeaderText = "Mode";
            this.ColumMode.Name = "ColumMode";
            this.ColumMode.Visible = false;
            // 
            // ColumnDescription
            // 
            this.ColumnDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnDescription.DataPropertyName = "Description";
            this.ColumnDescription.FillWeight = 109.3835F;
            this.ColumnDescription.HeaderText = "Description";
            this.ColumnDescription.Name = "ColumnDescription";
            this.ColumnDescription.ReadOnly = true;
            // 
            // ColumnUsed
            // 
            this.ColumnUsed.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnUsed.DataPropertyName = "Used";
            this.ColumnUsed.FillWeight = 39.25672F;
            this.ColumnUsed.HeaderText = "Used";
            this.ColumnUsed.MaxInputLength = 2;
            this.ColumnUsed.Name = "ColumnUsed";
            this.ColumnUsed.ReadOnly = true;
            // 
            // ColumnChangedDate
            // 
            this.ColumnChangedDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnChangedDate.DataPropertyName = "LastChanged";
            this.ColumnChangedDate.FillWeight = 83.76069F;
            this.ColumnChangedDate.HeaderText = "Last Changed";
            this.ColumnChangedDate.Name = "ColumnChangedDate";
            this.ColumnChangedDate.ReadOnly = true;
            // 
            // ScreenType
            // 
            this.ScreenType.DataPropertyName = "ScreenType";
            this.ScreenType.HeaderText = "Screen Type";
            this.ScreenType.Name = "ScreenType";
            this.ScreenType.Visible = false;
            this.ScreenType.Width = 40;
            // 
            // ScreenSize
            // 
            this.ScreenSize.DataPropertyName = "ScreenSize";
            this.ScreenSize.HeaderText = "Size";
            this.ScreenSize.Name = "ScreenSize";
            this.ScreenSize.Visible = false;
            this.ScreenSize.Width = 40;
            // 
            // IsDDSChanged
            // 
            this.IsDDSChanged.DataPropertyName = "IsDDSChanged";
            this.IsDDSChanged.HeaderText = "DDS Changed";
            this.IsDDSChanged.Name = "IsDDSChanged";
            this.IsDDSChanged.ReadOnly = true;
            this.IsDDSChanged.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IsDDSChanged.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.IsDDSChanged.Visible = false;
            // 
            // ManageCustomizationsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(698, 325);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.Main_splitContainer);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonSearch);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "ManageCustomizationsForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Customizations";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ManageCustomizationsForm_FormClosing);
            this.Load += new System.EventHandler(this.ManageCustomizationsForm_Load);
            this.Main_splitContainer.Panel1.ResumeLayout(false);
            this.Main_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Main_splitContainer)).EndInit();
            this.Main_splitContainer.ResumeLayout(false);
            this.treePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCustomizations)).EndInit();
            this.browserPanel.ResumeLayout(false);
            this.browserPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer Main_splitContainer;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.TextBox textBoxSearch;
        private System.Windows.Forms.Panel treePanel;
        private System.Windows.Forms.Panel browserPanel;
        private FormWrapperUserControl formWrapper;
        private System.Windows.Forms.DataGridView dataGridViewCustomizations;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnId;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPageIdentity;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPage;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnUsed;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnChangedDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ScreenType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ScreenSize;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsDDSChanged;
    }
}
