namespace Meldator
{
    partial class CDynamicOptionsEditorForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDynamicOptionsEditorForm));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.GroupBoxQueries = new System.Windows.Forms.GroupBox();
            this.SwitchQueryButton = new System.Windows.Forms.Button();
            this.QueryNameLabel = new System.Windows.Forms.Label();
            this.QueryNameTextBox = new System.Windows.Forms.TextBox();
            this.QueryTextBox = new System.Windows.Forms.TextBox();
            this.SampleQueryTextBox = new System.Windows.Forms.TextBox();
            this.SampleQueryLabel = new System.Windows.Forms.Label();
            this.GroupBoxQueryParams = new System.Windows.Forms.GroupBox();
            this.QueryParameters = new System.Windows.Forms.DataGridView();
            this.SampleToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.EditNameToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.GroupBoxQueries.SuspendLayout();
            this.GroupBoxQueryParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.QueryParameters)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(683, 451);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(601, 451);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 4;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // GroupBoxQueries
            // 
            this.GroupBoxQueries.Controls.Add(this.SwitchQueryButton);
            this.GroupBoxQueries.Controls.Add(this.QueryNameLabel);
            this.GroupBoxQueries.Controls.Add(this.QueryNameTextBox);
            this.GroupBoxQueries.Controls.Add(this.QueryTextBox);
            this.GroupBoxQueries.Location = new System.Drawing.Point(8, 4);
            this.GroupBoxQueries.Name = "GroupBoxQueries";
            this.GroupBoxQueries.Size = new System.Drawing.Size(750, 238);
            this.GroupBoxQueries.TabIndex = 3;
            this.GroupBoxQueries.TabStop = false;
            this.GroupBoxQueries.Text = "Query";
            // 
            // SwitchQueryButton
            // 
            this.SwitchQueryButton.AutoSize = true;
            this.SwitchQueryButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.SwitchQueryButton.Location = new System.Drawing.Point(286, 17);
            this.SwitchQueryButton.Name = "SwitchQueryButton";
            this.SwitchQueryButton.Size = new System.Drawing.Size(80, 23);
            this.SwitchQueryButton.TabIndex = 5;
            this.SwitchQueryButton.Text = "Switch Query";
            this.SwitchQueryButton.UseVisualStyleBackColor = true;
            this.SwitchQueryButton.Click += new System.EventHandler(this.SwitchQueryButton_Click);
            // 
            // QueryNameLabel
            // 
            this.QueryNameLabel.AutoSize = true;
            this.QueryNameLabel.Location = new System.Drawing.Point(6, 22);
            this.QueryNameLabel.Name = "QueryNameLabel";
            this.QueryNameLabel.Size = new System.Drawing.Size(38, 13);
            this.QueryNameLabel.TabIndex = 8;
            this.QueryNameLabel.Text = "Name:";
            // 
            // QueryNameTextBox
            // 
            this.QueryNameTextBox.Cursor = System.Windows.Forms.Cursors.Help;
            this.QueryNameTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.QueryNameTextBox.Location = new System.Drawing.Point(50, 19);
            this.QueryNameTextBox.Name = "QueryNameTextBox";
            this.QueryNameTextBox.ReadOnly = true;
            this.QueryNameTextBox.Size = new System.Drawing.Size(230, 21);
            this.QueryNameTextBox.TabIndex = 0;
            this.EditNameToolTip.SetToolTip(this.QueryNameTextBox, "Cannot alter query name.  The name is the unique identifier for a query, and changing it \r\nwill orphan instances where it is used.");
            // 
            // QueryTextBox
            // 
            this.QueryTextBox.AcceptsReturn = true;
            this.QueryTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.QueryTextBox.Location = new System.Drawing.Point(9, 45);
            this.QueryTextBox.Multiline = true;
            this.QueryTextBox.Name = "QueryTextBox";
            this.QueryTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.QueryTextBox.Size = new System.Drawing.Size(735, 180);
            this.QueryTextBox.TabIndex = 0;
            this.QueryTextBox.TextChanged += new System.EventHandler(this.QueryTextBox_TextChanged);
            this.QueryTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.QueryTextBox_KeyDown);
            // 
            // SampleQueryTextBox
            // 
            this.SampleQueryTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SampleQueryTextBox.Cursor = System.Windows.Forms.Cursors.Help;
            this.SampleQueryTextBox.Location = new System.Drawing.Point(75, 456);
            this.SampleQueryTextBox.Name = "SampleQueryTextBox";
            this.SampleQueryTextBox.ReadOnly = true;
            this.SampleQueryTextBox.Size = new System.Drawing.Size(338, 13);
            this.SampleQueryTextBox.TabIndex = 10;
            this.SampleQueryTextBox.Text = "select ID, FULLNAME from EMPLOYEES where DEPT = :dept";
            this.SampleToolTip.SetToolTip(this.SampleQueryTextBox, "Use ':' followed by non-whitespace characters to specify a parameter");
            // 
            // SampleQueryLabel
            // 
            this.SampleQueryLabel.AutoSize = true;
            this.SampleQueryLabel.Location = new System.Drawing.Point(14, 456);
            this.SampleQueryLabel.Name = "SampleQueryLabel";
            this.SampleQueryLabel.Size = new System.Drawing.Size(60, 13);
            this.SampleQueryLabel.TabIndex = 9;
            this.SampleQueryLabel.Text = "EXAMPLE:";
            // 
            // GroupBoxQueryParams
            // 
            this.GroupBoxQueryParams.Controls.Add(this.QueryParameters);
            this.GroupBoxQueryParams.Location = new System.Drawing.Point(8, 248);
            this.GroupBoxQueryParams.Name = "GroupBoxQueryParams";
            this.GroupBoxQueryParams.Size = new System.Drawing.Size(750, 197);
            this.GroupBoxQueryParams.TabIndex = 4;
            this.GroupBoxQueryParams.TabStop = false;
            this.GroupBoxQueryParams.Text = "Parameters";
            // 
            // QueryParameters
            // 
            this.QueryParameters.AllowDrop = true;
            this.QueryParameters.AllowUserToAddRows = false;
            this.QueryParameters.AllowUserToDeleteRows = false;
            this.QueryParameters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.QueryParameters.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.QueryParameters.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.QueryParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.QueryParameters.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.QueryParameters.GridColor = System.Drawing.SystemColors.Control;
            this.QueryParameters.Location = new System.Drawing.Point(6, 19);
            this.QueryParameters.Name = "QueryParameters";
            this.QueryParameters.Size = new System.Drawing.Size(738, 172);
            this.QueryParameters.TabIndex = 5;
            this.QueryParameters.ColumnAdded += new System.Windows.Forms.DataGridViewColumnEventHandler(this.QueryParameters_ColumnAdded);
            this.QueryParameters.DragDrop += new System.Windows.Forms.DragEventHandler(this.QueryParameters_DragDrop);
            this.QueryParameters.DragEnter += new System.Windows.Forms.DragEventHandler(this.QueryParameters_DragEnter);
            // 
            // SampleToolTip
            // 
            this.SampleToolTip.AutoPopDelay = 5000;
            this.SampleToolTip.InitialDelay = 200;
            this.SampleToolTip.ReshowDelay = 100;
            // 
            // EditNameToolTip
            // 
            this.EditNameToolTip.AutoPopDelay = 5000;
            this.EditNameToolTip.InitialDelay = 200;
            this.EditNameToolTip.ReshowDelay = 100;
            // 
            // CDynamicOptionsEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(767, 483);
            this.Controls.Add(this.GroupBoxQueryParams);
            this.Controls.Add(this.SampleQueryLabel);
            this.Controls.Add(this.SampleQueryTextBox);
            this.Controls.Add(this.GroupBoxQueries);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDynamicOptionsEditorForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Edit Query and Parameters";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CDynamicOptionsEditorForm_FormClosing);
            this.GroupBoxQueries.ResumeLayout(false);
            this.GroupBoxQueries.PerformLayout();
            this.GroupBoxQueryParams.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.QueryParameters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.GroupBox GroupBoxQueries;
        private System.Windows.Forms.GroupBox GroupBoxQueryParams;
        private System.Windows.Forms.DataGridView QueryParameters;
        private System.Windows.Forms.TextBox QueryTextBox;
        private System.Windows.Forms.TextBox QueryNameTextBox;
        private System.Windows.Forms.Label QueryNameLabel;
        private System.Windows.Forms.Button SwitchQueryButton;
        private System.Windows.Forms.TextBox SampleQueryTextBox;
        private System.Windows.Forms.Label SampleQueryLabel;
        private System.Windows.Forms.ToolTip SampleToolTip;
        private System.Windows.Forms.ToolTip EditNameToolTip;
    }
}
