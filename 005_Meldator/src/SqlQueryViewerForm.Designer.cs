namespace Meldator
{
    partial class SqlQueryViewerForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelQuery;
        private System.Windows.Forms.TextBox textBoxQuery;
        private System.Windows.Forms.Label labelParameters;
        private System.Windows.Forms.ListView listViewParameters;
        private System.Windows.Forms.ColumnHeader columnHeaderParmName;
        private System.Windows.Forms.ColumnHeader columnHeaderParmValue;
        private System.Windows.Forms.Button buttonClose;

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
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelQuery = new System.Windows.Forms.Label();
            this.textBoxQuery = new System.Windows.Forms.TextBox();
            this.labelParameters = new System.Windows.Forms.Label();
            this.listViewParameters = new System.Windows.Forms.ListView();
            this.columnHeaderParmName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderParmValue = new System.Windows.Forms.ColumnHeader();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(12, 12);
            this.labelName.Size = new System.Drawing.Size(100, 13);
            this.labelName.Text = "Name:";
            this.labelName.AutoSize = true;
            this.labelName.Name = "labelName";
            this.labelName.TabIndex = 0;
            // 
            // textBoxName
            // 
            this.textBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxName.Location = new System.Drawing.Point(12, 30);
            this.textBoxName.Size = new System.Drawing.Size(496, 20);
            this.textBoxName.ReadOnly = true;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TabIndex = 1;
            // 
            // labelQuery
            // 
            this.labelQuery.Location = new System.Drawing.Point(12, 58);
            this.labelQuery.Size = new System.Drawing.Size(100, 13);
            this.labelQuery.Text = "Query:";
            this.labelQuery.AutoSize = true;
            this.labelQuery.Name = "labelQuery";
            this.labelQuery.TabIndex = 2;
            // 
            // textBoxQuery
            // 
            this.textBoxQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxQuery.Location = new System.Drawing.Point(12, 76);
            this.textBoxQuery.Size = new System.Drawing.Size(496, 160);
            this.textBoxQuery.Multiline = true;
            this.textBoxQuery.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxQuery.AcceptsReturn = true;
            this.textBoxQuery.WordWrap = false;
            this.textBoxQuery.ReadOnly = true;
            this.textBoxQuery.Name = "textBoxQuery";
            this.textBoxQuery.TabIndex = 3;
            // 
            // labelParameters
            // 
            this.labelParameters.Location = new System.Drawing.Point(12, 244);
            this.labelParameters.Size = new System.Drawing.Size(100, 13);
            this.labelParameters.Text = "Parameters:";
            this.labelParameters.AutoSize = true;
            this.labelParameters.Name = "labelParameters";
            this.labelParameters.TabIndex = 4;
            // 
            // listViewParameters
            // 
            this.listViewParameters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderParmName,
            this.columnHeaderParmValue});
            this.listViewParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewParameters.Location = new System.Drawing.Point(12, 262);
            this.listViewParameters.Size = new System.Drawing.Size(496, 96);
            this.listViewParameters.View = System.Windows.Forms.View.Details;
            this.listViewParameters.FullRowSelect = true;
            this.listViewParameters.Name = "listViewParameters";
            this.listViewParameters.TabIndex = 5;
            // 
            // columnHeaderParmName
            // 
            this.columnHeaderParmName.Text = "Parameter";
            this.columnHeaderParmName.Width = 200;
            this.columnHeaderParmName.Name = "columnHeaderParmName";
            // 
            // columnHeaderParmValue
            // 
            this.columnHeaderParmValue.Text = "Value";
            this.columnHeaderParmValue.Width = 280;
            this.columnHeaderParmValue.Name = "columnHeaderParmValue";
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(433, 366);
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.Text = "Close";
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.TabIndex = 8;
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // SqlQueryViewerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(520, 400);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.listViewParameters);
            this.Controls.Add(this.labelParameters);
            this.Controls.Add(this.textBoxQuery);
            this.Controls.Add(this.labelQuery);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Name = "SqlQueryViewerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SQL Query";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
