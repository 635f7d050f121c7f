namespace Meldator
{
	partial class CPaletteForm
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
			this.treeViewPalette = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// treeViewPalette
			// 
			this.treeViewPalette.AllowDrop = true;
			this.treeViewPalette.BackColor = System.Drawing.SystemColors.Menu;
			this.treeViewPalette.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeViewPalette.FullRowSelect = true;
			this.treeViewPalette.Location = new System.Drawing.Point(0, 0);
			this.treeViewPalette.Name = "treeViewPalette";
			this.treeViewPalette.Size = new System.Drawing.Size(255, 443);
			this.treeViewPalette.TabIndex = 0;
			this.treeViewPalette.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewPalette_ItemDrag);
			this.treeViewPalette.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewPalette_BeforeSelect);
			this.treeViewPalette.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewPalette_NodeMouseClick);
			// 
			// CPaletteForm
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(255, 443);
			this.Controls.Add(this.treeViewPalette);
			this.Name = "CPaletteForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Palette";
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.TreeView treeViewPalette;
	}
}
