namespace Meldator
{
    partial class CScintillaTextBox
    {
        System.ComponentModel.IContainer components = null;
        Scintilla.ScintillaControl scintillaControl1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deletToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createSnippetToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deletToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createSnippetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scintillaControl1 = new Scintilla.ScintillaControl();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deletToolStripMenuItem,
            this.toolStripMenuItem1,
            this.selectAllToolStripMenuItem,
            this.createSnippetToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(130, 120);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deletToolStripMenuItem
            // 
            this.deletToolStripMenuItem.Name = "deletToolStripMenuItem";
            this.deletToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.deletToolStripMenuItem.Text = "Delete";
            this.deletToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(126, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // createSnippetToolStripMenuItem
            // 
            this.createSnippetToolStripMenuItem.Name = "createSnippetToolStripMenuItem";
            this.createSnippetToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.createSnippetToolStripMenuItem.Text = "Create Snippet";
            this.createSnippetToolStripMenuItem.Visible = false;
            this.createSnippetToolStripMenuItem.Click += new System.EventHandler(this.createSnippetToolStripMenuItem_Click);
            // 
            // scintillaControl1
            // 
            this.scintillaControl1.Configuration = null;
            this.scintillaControl1.ConfigurationLanguage = null;
            this.scintillaControl1.ContextMenuStrip = this.contextMenuStrip;
            this.scintillaControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scintillaControl1.LegacyConfiguration = null;
            this.scintillaControl1.Location = new System.Drawing.Point(0, 0);
            this.scintillaControl1.Name = "scintillaControl1";
            this.scintillaControl1.Size = new System.Drawing.Size(393, 261);
            this.scintillaControl1.SmartIndentingEnabled = false;
            this.scintillaControl1.TabIndex = 1;
            this.scintillaControl1.Modified += new System.EventHandler<Scintilla.ModifiedEventArgs>(this.scintillaControl1_Modified);
            // 
            // CScintillaTextBox
            // 
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.scintillaControl1);
            this.Name = "CScintillaTextBox";
            this.Size = new System.Drawing.Size(393, 261);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public Scintilla.ScintillaControl ScintillaControlObject
        {
            get
            {
                return scintillaControl1;
            }
        }
    }
}
