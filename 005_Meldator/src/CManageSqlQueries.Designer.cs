namespace Meldator
{
  partial class CManageSqlQueries
  {
    private System.ComponentModel.IContainer components = null;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CManageSqlQueries));
      this.buttonClose = new System.Windows.Forms.Button();
      this.buttonDelete = new System.Windows.Forms.Button();
      this.buttonEdit = new System.Windows.Forms.Button();
      this.buttonAdd = new System.Windows.Forms.Button();
      this.QueryListView = new System.Windows.Forms.ListView();
      this.QueryNameHeader = new System.Windows.Forms.ColumnHeader();
      this.QueryStringHeader = new System.Windows.Forms.ColumnHeader();
      this.buttonSelectQuery = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.buttonCopy = new System.Windows.Forms.Button();
      this.buttonPreview = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonClose
      // 
      this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonClose.Location = new System.Drawing.Point(642, 264);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new System.Drawing.Size(75, 24);
      this.buttonClose.TabIndex = 5;
      this.buttonClose.Text = "Close";
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
      // 
      // buttonDelete
      // 
      this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonDelete.Location = new System.Drawing.Point(642, 102);
      this.buttonDelete.Name = "buttonDelete";
      this.buttonDelete.Size = new System.Drawing.Size(75, 24);
      this.buttonDelete.TabIndex = 3;
      this.buttonDelete.Text = "Delete";
      this.buttonDelete.UseVisualStyleBackColor = true;
      this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
      // 
      // buttonEdit
      // 
      this.buttonEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonEdit.Location = new System.Drawing.Point(642, 42);
      this.buttonEdit.Name = "buttonEdit";
      this.buttonEdit.Size = new System.Drawing.Size(75, 24);
      this.buttonEdit.TabIndex = 2;
      this.buttonEdit.Text = "Edit";
      this.buttonEdit.UseVisualStyleBackColor = true;
      this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
      // 
      // buttonAdd
      // 
      this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonAdd.Location = new System.Drawing.Point(642, 12);
      this.buttonAdd.Name = "buttonAdd";
      this.buttonAdd.Size = new System.Drawing.Size(75, 24);
      this.buttonAdd.TabIndex = 1;
      this.buttonAdd.Text = "Add";
      this.buttonAdd.UseVisualStyleBackColor = true;
      this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
      // 
      // QueryListView
      // 
      this.QueryListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.QueryListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.QueryNameHeader,
            this.QueryStringHeader});
      this.QueryListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.QueryListView.FullRowSelect = true;
      this.QueryListView.HideSelection = false;
      this.QueryListView.Location = new System.Drawing.Point(6, 19);
      this.QueryListView.MultiSelect = false;
      this.QueryListView.Name = "QueryListView";
      this.QueryListView.Size = new System.Drawing.Size(617, 256);
      this.QueryListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.QueryListView.TabIndex = 0;
      this.QueryListView.UseCompatibleStateImageBehavior = false;
      this.QueryListView.View = System.Windows.Forms.View.Details;
      this.QueryListView.SelectedIndexChanged += new System.EventHandler(this.QueryListView_SelectedIndexChanged);
      this.QueryListView.DoubleClick += new System.EventHandler(this.QueryListView_DoubleClick);
      // 
      // QueryNameHeader
      // 
      this.QueryNameHeader.Text = "Name";
      this.QueryNameHeader.Width = 133;
      // 
      // QueryStringHeader
      // 
      this.QueryStringHeader.Text = "Query";
      this.QueryStringHeader.Width = 479;
      // 
      // buttonSelectQuery
      // 
      this.buttonSelectQuery.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSelectQuery.Enabled = false;
      this.buttonSelectQuery.Location = new System.Drawing.Point(642, 161);
      this.buttonSelectQuery.Name = "buttonSelectQuery";
      this.buttonSelectQuery.Size = new System.Drawing.Size(75, 24);
      this.buttonSelectQuery.TabIndex = 4;
      this.buttonSelectQuery.Text = "Select";
      this.buttonSelectQuery.UseVisualStyleBackColor = true;
      this.buttonSelectQuery.Visible = false;
      this.buttonSelectQuery.Click += new System.EventHandler(this.buttonSelectQuery_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.QueryListView);
      this.groupBox1.Location = new System.Drawing.Point(7, 7);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(629, 281);
      this.groupBox1.TabIndex = 0;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Available Queries";
      // 
      // buttonCopy
      // 
      this.buttonCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonCopy.Location = new System.Drawing.Point(642, 72);
      this.buttonCopy.Name = "buttonCopy";
      this.buttonCopy.Size = new System.Drawing.Size(75, 24);
      this.buttonCopy.TabIndex = 6;
      this.buttonCopy.Text = "Copy\r\n";
      this.buttonCopy.UseVisualStyleBackColor = true;
      this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
      // 
      // buttonPreview
      // 
      this.buttonPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonPreview.Enabled = false;
      this.buttonPreview.Location = new System.Drawing.Point(642, 132);
      this.buttonPreview.Name = "buttonPreview";
      this.buttonPreview.Size = new System.Drawing.Size(75, 23);
      this.buttonPreview.TabIndex = 7;
      this.buttonPreview.Text = "Preview";
      this.buttonPreview.UseVisualStyleBackColor = true;
      this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
      // 
      // CManageSqlQueries
      // 
      this.AcceptButton = this.buttonSelectQuery;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonClose;
      this.ClientSize = new System.Drawing.Size(727, 294);
      this.Controls.Add(this.buttonPreview);
      this.Controls.Add(this.buttonCopy);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.buttonAdd);
      this.Controls.Add(this.buttonSelectQuery);
      this.Controls.Add(this.buttonEdit);
      this.Controls.Add(this.buttonDelete);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(743, 332);
      this.Name = "CManageSqlQueries";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "SQL Queries";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CManageSqlQueries_FormClosing);
      this.Shown += new System.EventHandler(this.CManageSQL_Shown);
      this.VisibleChanged += new System.EventHandler(this.CManageSqlQueries_VisibleChanged);
      this.Leave += new System.EventHandler(this.CManageSqlQueries_Leave);
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.Button buttonDelete;
    private System.Windows.Forms.Button buttonEdit;
    private System.Windows.Forms.Button buttonAdd;
    private System.Windows.Forms.ListView QueryListView;
    private System.Windows.Forms.ColumnHeader QueryNameHeader;
    private System.Windows.Forms.ColumnHeader QueryStringHeader;
    private System.Windows.Forms.Button buttonSelectQuery;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Button buttonCopy;
    private System.Windows.Forms.Button buttonPreview;
  }
}
