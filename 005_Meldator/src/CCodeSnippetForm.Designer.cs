namespace Meldator
{
	partial class CCodeSnippetForm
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
			System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Default Snippets", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("User Snippets", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Item1");
			System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Item2");
			this.listViewSnippets = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStripSnippets = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.newSnippetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editSnippetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.insertSnippetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.openSnippetLocationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteSnippetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.renameSnippetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStripSnippets.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewSnippets
			// 
			this.listViewSnippets.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listViewSnippets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1});
			this.listViewSnippets.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewSnippets.FullRowSelect = true;
			listViewGroup1.Header = "Default Snippets";
			listViewGroup1.Name = "listViewGroupDefault";
			listViewGroup2.Header = "User Snippets";
			listViewGroup2.Name = "listViewGroupUser";
			this.listViewSnippets.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
			listViewGroup1,
			listViewGroup2});
			this.listViewSnippets.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewSnippets.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
			listViewItem1,
			listViewItem2});
			this.listViewSnippets.LabelEdit = true;
			this.listViewSnippets.LabelWrap = false;
			this.listViewSnippets.Location = new System.Drawing.Point(0, 0);
			this.listViewSnippets.Margin = new System.Windows.Forms.Padding(10, 10, 3, 3);
			this.listViewSnippets.MultiSelect = false;
			this.listViewSnippets.Name = "listViewSnippets";
			this.listViewSnippets.Size = new System.Drawing.Size(164, 568);
			this.listViewSnippets.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.listViewSnippets.TabIndex = 1;
			this.listViewSnippets.UseCompatibleStateImageBehavior = false;
			this.listViewSnippets.View = System.Windows.Forms.View.Details;
			this.listViewSnippets.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewSnippets_AfterLabelEdit);
			this.listViewSnippets.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewSnippets_BeforeLabelEdit);
			this.listViewSnippets.SizeChanged += new System.EventHandler(this.listViewSnippets_SizeChanged);
			this.listViewSnippets.DoubleClick += new System.EventHandler(this.listViewSnippets_DoubleClick);
			this.listViewSnippets.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewSnippets_MouseClick);
			this.listViewSnippets.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewSnippets_MouseDown);
			this.listViewSnippets.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewSnippets_MouseMove);
			this.listViewSnippets.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewSnippets_MouseUp);
			// 
			// contextMenuStripSnippets
			// 
			this.contextMenuStripSnippets.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.newSnippetToolStripMenuItem,
			this.editSnippetToolStripMenuItem,
			this.insertSnippetToolStripMenuItem,
			this.toolStripSeparator1,
			this.deleteSnippetToolStripMenuItem,
			this.renameSnippetToolStripMenuItem,
			this.openSnippetLocationToolStripMenuItem,
			this.toolStripSeparator2,
			this.refreshToolStripMenuItem});
			this.contextMenuStripSnippets.Name = "contextMenuStripSnippets";
			this.contextMenuStripSnippets.Size = new System.Drawing.Size(174, 192);
			// 
			// newSnippetToolStripMenuItem
			// 
			this.newSnippetToolStripMenuItem.Name = "newSnippetToolStripMenuItem";
			this.newSnippetToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.newSnippetToolStripMenuItem.Text = "&New Snippet";
			this.newSnippetToolStripMenuItem.Click += new System.EventHandler(this.newSnippetToolStripMenuItem_Click);
			// 
			// editSnippetToolStripMenuItem
			// 
			this.editSnippetToolStripMenuItem.Name = "editSnippetToolStripMenuItem";
			this.editSnippetToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.editSnippetToolStripMenuItem.Text = "&Edit Snippet";
			this.editSnippetToolStripMenuItem.Click += new System.EventHandler(this.editSnippetToolStripMenuItem_Click);
			// 
			// insertSnippetToolStripMenuItem
			// 
			this.insertSnippetToolStripMenuItem.Name = "insertSnippetToolStripMenuItem";
			this.insertSnippetToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.insertSnippetToolStripMenuItem.Text = "&Insert Snippet";
			this.insertSnippetToolStripMenuItem.Click += new System.EventHandler(this.insertSnippetToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(170, 6);
			// 
			// openSnippetLocationToolStripMenuItem
			// 
			this.openSnippetLocationToolStripMenuItem.Name = "openSnippetLocationToolStripMenuItem";
			this.openSnippetLocationToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.openSnippetLocationToolStripMenuItem.Text = "&Open File Location";
			this.openSnippetLocationToolStripMenuItem.Click += new System.EventHandler(this.openSnippetLocationToolStripMenuItem_Click);
			// 
			// deleteSnippetToolStripMenuItem
			// 
			this.deleteSnippetToolStripMenuItem.Name = "deleteSnippetToolStripMenuItem";
			this.deleteSnippetToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.deleteSnippetToolStripMenuItem.Text = "&Delete Snippet";
			this.deleteSnippetToolStripMenuItem.Click += new System.EventHandler(this.deleteSnippetToolStripMenuItem_Click);
			// 
			// renameSnippetToolStripMenuItem
			// 
			this.renameSnippetToolStripMenuItem.Name = "renameSnippetToolStripMenuItem";
			this.renameSnippetToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.renameSnippetToolStripMenuItem.Text = "&Rename Snippet";
			this.renameSnippetToolStripMenuItem.Click += new System.EventHandler(this.renameSnippetToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(170, 6);
			// 
			// refreshToolStripMenuItem
			// 
			this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
			this.refreshToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
			this.refreshToolStripMenuItem.Text = "Re&fresh";
			this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
			// 
			// CCodeSnippetForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(164, 568);
			this.Controls.Add(this.listViewSnippets);
			this.Name = "CCodeSnippetForm";
			this.Text = "Code Snippets";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CCodeSnippetForm_FormClosing);
			this.contextMenuStripSnippets.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ListView listViewSnippets;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripSnippets;
		private System.Windows.Forms.ToolStripMenuItem editSnippetToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newSnippetToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem insertSnippetToolStripMenuItem;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem openSnippetLocationToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteSnippetToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem renameSnippetToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
	}
}
