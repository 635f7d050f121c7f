/*
 * Hosts one editable server file as a tab page, wrapping a Scintilla editor box plus close and
 * save menu items built in code. The constructor builds the controls and then calls SetPage, which
 * loads the text and sets the tab name through the virtual SetTabDocumentName. Editor edits
 * trigger TextModified, which re-applies the name so SetTabTitle can add or drop a trailing "*"
 * from the editor's modify flag. Subclasses override SaveDocument to upload the text and set a
 * save point, then call the base, which raises DocumentSaved. ClosePage and CheckSave ask the user
 * to save unsaved edits before a close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Meldator
{
    internal abstract class CScintillaDocTab : TabPage
    {
        /// <summary>
        /// DocumentSaved is raised by the base SaveDocument with the shown file, after the subclass
        /// has tried to save it, whether or not that save succeeded.
        /// </summary>
        public delegate void DocumentSavedHandler(CPrestoIfsFile File);
        public event DocumentSavedHandler DocumentSaved;

        //---------------------------------------------------------------------
        protected CPrestoIfsFile m_File;

        protected CScintillaTextBox m_scintillaBox;
        protected ToolStripMenuItem closeMenuItem;
        protected ToolStripMenuItem saveMenuItem;
        protected ContextMenuStrip contextMenuStrip;
        /// <summary>
        /// Holds the last name given to SetTabDocumentName, without any suffix or "*"; the menu
        /// texts and the control Name "cust.&lt;name&gt;" are built from it.
        /// </summary>
        protected string m_sInternalName;
        //---------------------------------------------------------------------
		public string PageDescription
		{
			// Reads and writes the file's Description directly, so a change here is seen by
			// CheckSave, which uses Description for HTML and JavaScript pages.
			get {return m_File.Description;}
			set {m_File.Description = value;}
		}
		//---------------------------------------------------------------------
		public string Extension
		{
			get {return m_File.FileExt;}
		}
		//---------------------------------------------------------------------
		public string BaseName
		{
			get {return m_sInternalName;}
		}
		//---------------------------------------------------------------------
		public CScintillaTextBox ScintillaBox
		{
			get {return m_scintillaBox;}
		}
		//---------------------------------------------------------------------
		public CScintillaDocTab(CPrestoIfsFile PageToShow, string sConfigLang)
			: base(PageToShow.Description)
		{
            // The language string chosen by the subclass ("html" or "js") goes to the editor box.
            m_scintillaBox = new CScintillaTextBox(sConfigLang); 
		    Controls.Add(m_scintillaBox);
			Location = new System.Drawing.Point(1, 24);
			Size = new System.Drawing.Size(755, 515);
			ToolTipText = "Design the page";

            m_scintillaBox.AutoScroll = true;
            m_scintillaBox.Dock = System.Windows.Forms.DockStyle.Fill;
            m_scintillaBox.Location = new System.Drawing.Point(0, 0);
            m_scintillaBox.Name = "scintillaBox";
            m_scintillaBox.Size = new System.Drawing.Size(755, 515);
            m_scintillaBox.TabIndex = 0;
            // Both focus entry and mouse entry point the code snippet form, if it is open, at this
            // tab's editor.
            m_scintillaBox.Enter += new System.EventHandler(onMouseEnter);
            m_scintillaBox.MouseEnter += new System.EventHandler(onMouseEnter);
            // Every text change re-runs SetTabDocumentName, so the "*" in the tab title follows
            // the editor's modify flag.
            m_scintillaBox.ScintillaControlObject.Modified += new System.EventHandler<Scintilla.ModifiedEventArgs>(TextModified);
            //
            // closeMenuItem
            //
            closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            closeMenuItem.Name = "closeMenuItem";
            closeMenuItem.Size = new System.Drawing.Size(152, 22);
            closeMenuItem.Click += new System.EventHandler(closeMenuItem_Click);
            //
            // saveMenuItem
            //
            saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            saveMenuItem.Name = "saveMenuItem";
            saveMenuItem.Size = new System.Drawing.Size(152, 22);
            saveMenuItem.Click += new System.EventHandler(saveMenuItem_Click);
            //
            // contextMenuStrip
            //
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.closeMenuItem,
            this.saveMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(153, 46);

			// SetPage runs last because it writes the menu item texts, which must already exist;
			// its SetTabDocumentName call is virtual, so a subclass override runs here before the
			// subclass constructor body.
			SetPage(PageToShow);
		}
		//---------------------------------------------------------------------
		public void SetPage(CPrestoIfsFile PageToShow)
		{
			m_File = PageToShow;
			ScintillaBox.InitContent(m_File.Content);
			// A null Description falls back to the file name, so the tab is never titled from a
			// null.
			if (m_File.Description == null)
				SetTabDocumentName(m_File.FileName);
			else
				SetTabDocumentName(m_File.Description);
			
			closeMenuItem.Text = "Close " + m_sInternalName;
			saveMenuItem.Text = "Save " + m_sInternalName;
		}
		//---------------------------------------------------------------------
		private void saveMenuItem_Click(object sender, EventArgs e)
		{
			SaveDocument();
		}
		//---------------------------------------------------------------------
		private void closeMenuItem_Click(object sender, EventArgs e)
		{
			throw new Exception("The method or operation is not implemented.");
		}
		//---------------------------------------------------------------------
        public System.Windows.Forms.DialogResult ClosePage(bool bForceClose) 
		{
			// A forced close returns Yes without a prompt; otherwise the prompt from CheckSave
			// allows Cancel, which a caller can use to keep the tab open.
			DialogResult Result = DialogResult.Yes;
			if (bForceClose == false)
			{
                bool bAllowCancel = true;
				Result = CheckSave(bAllowCancel);
			}

			return Result;
		}
        //---------------------------------------------------------------------
        public bool HasChanges() 
		{
			// The flag is cleared by SetSavePoint in a subclass save and set again by any later
			// edit.
			return ScintillaBox.ScintillaControlObject.IsModify;
		}
        //---------------------------------------------------------------------
		public DialogResult CheckSave(bool bAllowCancel)
		{
			// With no unsaved edits the result is Yes and no dialog is shown.
			DialogResult Result = DialogResult.Yes;
		
			if (HasChanges() == true)
			{
                string sName;
                // HTML and JavaScript pages are named in the prompt by Description, all other
                // files by FileName.
                if (m_File is CPrestoCustomHtmlPage || m_File is CPrestoJavascriptPage)
                    sName = m_File.Description;
                else
                    sName = m_File.FileName;
                MessageBoxButtons buttons = MessageBoxButtons.YesNoCancel;
                if (!bAllowCancel)
                    buttons = MessageBoxButtons.YesNo;
                Result = MessageBox.Show("File '" + sName + "' has been modified. Do you want to save it?", "Presto", buttons);

				if (Result == DialogResult.Yes)
				{
					SaveDocument();
					// A save counts as failed when the connection object reports a non-empty last
					// error; the result becomes Cancel so the caller treats the close as refused.
					if (CPrestoConv.Instance.sLastCommError != string.Empty)
					{
						MessageBox.Show("Something went wrong and we were unable to save the file.", "Presto",
							System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Stop);
						Result = DialogResult.Cancel;
					}
				}
            }
            return Result;
        }
		//---------------------------------------------------------------------
		public void tabPage_MouseClick(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				ToolStripMenuItem m_pCloseMenuItem = new ToolStripMenuItem();
				m_pCloseMenuItem.Name = "closeMenuItem";
				ContextMenuStrip m_pContextMenu = new ContextMenuStrip();
			}
		}

        public void onMouseEnter(Object sender, System.EventArgs e)
        {
            // CODE SNIPPETS SUPPORT
            e.ToString();
            // Does nothing while the snippet form is not open.
            if (FormProvider.Instance.CodeSnippetForm != null)
                FormProvider.Instance.CodeSnippetForm.SetScintillaBox(m_scintillaBox);
        }
		//---------------------------------------------------------------------
		private void TextModified(object sender, Scintilla.ModifiedEventArgs e)
		{
			// Re-applies the unchanged name only so the title is recomputed against the new modify
			// state.
			SetTabDocumentName(m_sInternalName);
		}
		//---------------------------------------------------------------------
		protected void SetTabTitle(string sTitle)
		{
			// Example: a modified page named "Home" shows "Home*"; once saved it shows "Home"
			// again.
			if (ScintillaBox.ScintillaControlObject.IsModify)
			{
				Text = sTitle + "*";
				return;
			}
			Text = sTitle;
		}
		//---------------------------------------------------------------------
		public virtual void SetTabDocumentName(string sName)
		{
			m_sInternalName = sName;
			// The control Name gets the "cust." prefix; the visible title is set separately.
			base.Name = "cust." + m_sInternalName;
			SetTabTitle(sName);
		}
		//---------------------------------------------------------------------
		public virtual void SaveDocument()
		{
            // Subclasses call this after their own save attempt, so listeners get the file after
            // the upload.
            if (DocumentSaved != null)
                DocumentSaved(m_File);
		}
		//---------------------------------------------------------------------
		public bool IsMatch(string sServer, ECustomizationType Type, int nCustomization)
		{
            // Only customization files match; the server, type and customization number must all
            // be equal.
            return (m_File is CPrestoCustomization && sServer == m_File.Server && Type == (m_File as CPrestoCustomization).Type && nCustomization == (m_File as CPrestoCustomization).nCustomization);
		}
		//---------------------------------------------------------------------
		public void SetUndoRedo()
		{
			// Hands undo and redo state handling to the editor box.
			m_scintillaBox.SetUndoRedo();
		}
	}
}
