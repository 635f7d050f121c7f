/*
 * Lists JavaScript snippet files from two folders, one beside the executable and one under the
 * configuration path, in a read-only default group and an editable user group. Each list item
 * keeps the full file path in its Tag, and the handlers read that path back to load, insert, drag,
 * delete or rename the file. Changes to files on disk are followed by LoadSnippets, which rebuilds
 * the whole list from the folders. Snippet text reaches the attached Scintilla box either through
 * AddText or by drag and drop, and the dragged text is also kept for the sDraggedSnippet property.
 * Closing by the user only hides the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;


namespace Meldator
{
	public partial class CCodeSnippetForm : Form
	{
		#region Member Variables

		/// <summary>
		/// Folder beside the executable; its snippets land in the default group, where edit, rename
		/// and delete are disabled.
		/// </summary>
		private string m_sSystemSnippetPath = null;
		/// <summary>
		/// Folder under the configuration path; the editor is always given this folder to save
		/// into, and its files fill the user group.
		/// </summary>
		private string m_sUserSnippetPath = null;
		/// <summary>
		/// Source of the last snippet dragged out of the list; it stays set after the drag ends
		/// until the next drag replaces it.
		/// </summary>
		private string m_sDraggedSnippet = string.Empty;
		/// <summary>
		/// Client position of the last mouse press. MouseMove measures drag distance from it and
		/// uses it to find the dragged item, and MouseUp resets it to Point.Empty.
		/// </summary>
		private Point m_MouseDownPos = Point.Empty;

		private CMainForm m_MainForm = null;

		/// <summary>
		/// Designer groups 0 and 1; comparing an item's Group against the system group decides
		/// whether editing is allowed.
		/// </summary>
		private ListViewGroup m_SystemSnippetGroup = null;
		private ListViewGroup m_UserSnippetGroup = null;

		/// <summary>
		/// Target editor for inserts; while it is null the Insert entry is hidden and double-click
		/// does nothing.
		/// </summary>
		private CScintillaTextBox m_ScintillaBox = null;

		#endregion Member Variables

		/// <summary>
		/// Exposes the text stored when the last drag started.
		/// </summary>
		public string sDraggedSnippet { get { return m_sDraggedSnippet; } }

		#region Public Methods

		public CCodeSnippetForm(CScintillaTextBox ScintillaBox = null)
		{
			InitializeComponent();

			m_MainForm = CMainForm.Main;

			FileInfo fi = new FileInfo(Application.ExecutablePath);
			m_sSystemSnippetPath = fi.Directory.FullName + @"\Snippets\js\";
			m_sUserSnippetPath = CSystemConstant.CONFIG_FILE_PATH + @"Snippets\js\";

			// Groups are taken by index, so their order in InitializeComponent (default first,
			// user second) must stay as it is.
			m_SystemSnippetGroup = listViewSnippets.Groups[0];
			m_UserSnippetGroup = listViewSnippets.Groups[1];

			RestoreFormSetting();

			// Loading clears the two placeholder items the designer adds before filling both
			// groups.
			LoadSnippets();

			SetScintillaBox(ScintillaBox);
		}


		/// <summary>
		/// Registers this form with the box and shows Insert Snippet only while a box is attached.
		/// </summary>
		public void SetScintillaBox(CScintillaTextBox ScintillaBox)
		{
			m_ScintillaBox = ScintillaBox;

			if (m_ScintillaBox != null)
			{
				m_ScintillaBox.SetCodeSnippetForm(this);
				insertSnippetToolStripMenuItem.Visible = true;
			}
			else
			{
				insertSnippetToolStripMenuItem.Visible = false;
			}
		}



		/// <summary>
		/// Opens the editor on the given text with an empty name, as a new user snippet.
		/// </summary>
		public void ShowSnippetEditor(string sSnippetSource)
		{
			ShowSnippetEditor("", sSnippetSource);
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Make sure all form setting have been saved to registry.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CCodeSnippetForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Settings are saved for every close reason. Only a close by the user is cancelled and
			// turned into Hide, so the form and its list survive to be shown again.
			SaveFormSetting();

			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}


		/// <summary>
		/// Load all system and user snippets into the snippet box.
		/// </summary>
		private void LoadSnippets()
		{
			// BeginUpdate and EndUpdate keep the list from redrawing for each item while it is
			// emptied and refilled.
			listViewSnippets.BeginUpdate();
			listViewSnippets.Items.Clear();

			LoadSnippets(m_sSystemSnippetPath, m_SystemSnippetGroup);
			LoadSnippets(m_sUserSnippetPath, m_UserSnippetGroup);
			
			listViewSnippets.EndUpdate();
		}


		/// <summary>
		/// Adds one item per *.js file, with the file name without its extension as text and the
		/// full path as Tag. A missing folder is created instead, which leaves that group empty.
		/// </summary>
		private void LoadSnippets(string sPath, ListViewGroup lvgSnippetType)
		{
			if (Directory.Exists(sPath) == true)
			{
				foreach (string sSnippet in Directory.GetFiles(sPath, "*.js"))
				{
					string sBasename = Path.GetFileNameWithoutExtension(sSnippet);
					ListViewItem lvi = listViewSnippets.Items.Add(sBasename);
					lvi.Group = lvgSnippetType;
					lvi.Tag = sSnippet;
				}
			}
			else
			{
				Directory.CreateDirectory(sPath);
			}
		}


		/// <summary>
		/// Given the full-pathname of a snippet, return its contents as a string.
		/// </summary>
		/// <param name="sSnippetPath"></param>
		/// <returns></returns>
		private string GetSnippetSource(string sSnippetPath)
		{
			// Returns null on any read failure, after telling the user and reloading the list so
			// that a snippet whose file has vanished disappears. Callers check for null before
			// using the text.
			string sSnippetSource = null;

			try
			{
				sSnippetSource = File.ReadAllText(sSnippetPath);
			}
			catch (Exception ex)
			{
				MessageBox.Show("There was a problem opening the snippet.\n" + ex.Message, CSystemConstant.MSTR_APPLICATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				LoadSnippets();
			}

			return sSnippetSource;
		}


		private void SaveFormSetting()
		{
			string sKeyPath = CSystemConstant.KEYPATH_CODE_SNIPPETS;
			CUtilityApi.SaveFormSetting(this, sKeyPath);
		}


		private void RestoreFormSetting()
		{
			string sKeyPath = CSystemConstant.KEYPATH_CODE_SNIPPETS;
			CUtilityApi.RestoreFormSetting(this, sKeyPath, false);
		}

		#endregion Private Methods

		#region Event Handling Methods

		private void listViewSnippets_DoubleClick(object sender, EventArgs e)
		{
			// Sends the selected snippet's text to the attached box; nothing happens when no box
			// is attached or the read failed.
			string sSnippetPath = listViewSnippets.SelectedItems[0].Tag as string;
			string sSnippetSource = GetSnippetSource(sSnippetPath);
			if((m_ScintillaBox != null) && (sSnippetSource != null))
			{
				m_ScintillaBox.AddText(sSnippetSource);
			}
		}


		private void listViewSnippets_MouseDown(object sender, MouseEventArgs e)
		{
			m_MouseDownPos = e.Location;
		}


		private void listViewSnippets_MouseUp(object sender, MouseEventArgs e)
		{
			m_MouseDownPos = Point.Empty;

			if (e.Button == MouseButtons.Right)
			{
				// If the context menu is visible, this could just be
				// an effect of losing focus for the window, so don't
				// show the context menu.
				if (contextMenuStripSnippets.Visible == false)
				{
					// Entries tied to an item are disabled, so a right-click on empty space offers
					// only New Snippet and Refresh.
					editSnippetToolStripMenuItem.Enabled = false;
					insertSnippetToolStripMenuItem.Enabled = false;
					renameSnippetToolStripMenuItem.Enabled = false;
					deleteSnippetToolStripMenuItem.Enabled = false;
					openSnippetLocationToolStripMenuItem.Enabled = false;
					contextMenuStripSnippets.Show(Cursor.Position);
				}
			}
		}


		private void listViewSnippets_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				//Prevent occasional drag occurring from a slight mouse jitter
				int mouseRelativeX = e.X - m_MouseDownPos.X;
				int mouseRelativeY = e.Y - m_MouseDownPos.Y;
				// With a double-click area of 4 by 4 pixels, a move of 3 right and 2 down returns
				// here, while a move of 4 right starts the drag.
				if ((Math.Abs(mouseRelativeX) < SystemInformation.DoubleClickSize.Width) && (Math.Abs(mouseRelativeY) < SystemInformation.DoubleClickSize.Height))
				{
					return;
				}

				// Get the item that the mouse is down over, and
				// load the corresponding snippet as a string,
				// then start dragging the operation.
				Point MousePos = m_MouseDownPos;
				// The item is found by the press position, not the current one, so the drag
				// carries the snippet where the button went down.
				foreach (ListViewItem lvi in listViewSnippets.Items)
				{
					if (lvi.Bounds.Contains(MousePos) == true)
					{
						string sSnippetPath = lvi.Tag as string;
						string sSnippetSource = GetSnippetSource(sSnippetPath);
						if (sSnippetSource == null) break;

						m_sDraggedSnippet = sSnippetSource;

						// The drag payload is the snippet text itself, not the file path, and both
						// Copy and Move are offered.
						listViewSnippets.DoDragDrop(sSnippetSource, DragDropEffects.Copy | DragDropEffects.Move);
						return;
					}
				}
			}
		}


		/// <summary>
		/// Only focused items can be right-clicked for the context menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void listViewSnippets_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// Show the snippets menu.
				if (listViewSnippets.FocusedItem.Bounds.Contains(e.Location) == true)
				{
					// System snippets can still be inserted or located, but not edited, renamed or
					// deleted.
					if (listViewSnippets.FocusedItem.Group == m_SystemSnippetGroup)
					{
						editSnippetToolStripMenuItem.Enabled = false;
						renameSnippetToolStripMenuItem.Enabled = false;
						deleteSnippetToolStripMenuItem.Enabled = false;
					}
					else
					{
						editSnippetToolStripMenuItem.Enabled = true;
						renameSnippetToolStripMenuItem.Enabled = true;
						deleteSnippetToolStripMenuItem.Enabled = true;
					}

					insertSnippetToolStripMenuItem.Enabled = true;
					openSnippetLocationToolStripMenuItem.Enabled = true;

					contextMenuStripSnippets.Show(Cursor.Position);
				}
			}
		}


		private void editSnippetToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string sSnippetPath = listViewSnippets.SelectedItems[0].Tag as string;
			string sSnippetName = listViewSnippets.SelectedItems[0].Text;
			// Passes the item's current name along with its text; if the read fails, the editor is
			// not opened.
			string sSnippetSource = GetSnippetSource(sSnippetPath);
			if (sSnippetSource != null)
			{
				ShowSnippetEditor(sSnippetName, sSnippetSource);
			}
		}


		private void newSnippetToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowSnippetEditor("", "");
		}


		private void insertSnippetToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string sSnippetPath = listViewSnippets.SelectedItems[0].Tag as string;
			string sSnippetSource = GetSnippetSource(sSnippetPath);
			if ((m_ScintillaBox != null) && (sSnippetSource != null))
			{
				m_ScintillaBox.AddText(sSnippetSource);
			}
		}


		private void renameSnippetToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Starts in-place label editing; AfterLabelEdit does the actual file rename.
			if (listViewSnippets.SelectedItems[0].Group != m_SystemSnippetGroup)
			{
				listViewSnippets.SelectedItems[0].BeginEdit();
			}
		}


		private void deleteSnippetToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string sSnippetName = listViewSnippets.SelectedItems[0].Text;
			string sSnippetPath = listViewSnippets.SelectedItems[0].Tag as string;

			DialogResult dr = MessageBox.Show("Are you sure you want to delete the snippet '" + sSnippetName + "'?", CSystemConstant.MSTR_APPLICATION_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			if (dr == DialogResult.Yes)
			{
				try
				{
					File.Delete(sSnippetPath);
				}
				catch (Exception ex)
				{
					MessageBox.Show("There was a problem deleting the snippet.\n" + ex.Message, CSystemConstant.MSTR_APPLICATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				// The list is reloaded whether or not the delete succeeded.
				LoadSnippets();
			}
		}


		private void openSnippetLocationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			string sSnippetName = listViewSnippets.SelectedItems[0].Text;
			string sSnippetPath = listViewSnippets.SelectedItems[0].Tag as string;

			// The /select switch opens the containing folder with the file highlighted; the path
			// is quoted so that spaces in it survive.
			Process.Start("explorer.exe", string.Format("/select, \"{0}\"", sSnippetPath));
		}


		private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
		{
			LoadSnippets();
		}


		private void listViewSnippets_SizeChanged(object sender, EventArgs e)
		{
			// When the size changes, the scroll bar visibility may change, resulting in 
			// the appearance of a junky scroll bar. This change resolves the problem.
			listViewSnippets.Columns[0].Width = listViewSnippets.Width - 6;
			// A list 164 pixels wide, for example, gets a column 158 pixels wide.
			listViewSnippets.Invalidate();
			Invalidate();
		}


		private void listViewSnippets_BeforeLabelEdit(object sender, LabelEditEventArgs e)
		{
			// Cannot rename system snippets.
			if (listViewSnippets.Items[e.Item].Group == m_SystemSnippetGroup)
			{
				e.CancelEdit = true;
				return;
			}
		}


		private void listViewSnippets_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// Validate edited name before renaming.
			if (String.IsNullOrWhiteSpace(e.Label) == true)
			{
				e.CancelEdit = true;
				return;
			}

			// For example, the label "a:b" gives index 1, so the message names ':' and editing
			// reopens on the same item.
			int iInvalidIndex = e.Label.IndexOfAny(Path.GetInvalidFileNameChars());
			if (iInvalidIndex >= 0)
			{
				MessageBox.Show("Invalid character " + e.Label.Substring(iInvalidIndex, 1) + " found in snippet name.", CSystemConstant.MSTR_APPLICATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				listViewSnippets.SelectedItems[0].BeginEdit();
				e.CancelEdit = true;
				return;
			}

			// Rename file.
			string sSnippetPath = listViewSnippets.SelectedItems[0].Tag as string;
			// The old extension is kept: renaming ...\old.js to loop gives loop.js in the same
			// folder.
			string sSnippetExt = Path.GetExtension(sSnippetPath);
			string sNewName = e.Label + sSnippetExt;
			string sNewPath = Path.Combine(Path.GetDirectoryName(sSnippetPath), sNewName);
			try
			{
				File.Move(sSnippetPath, sNewPath);
			}
			catch (Exception ex)
			{
				MessageBox.Show("There was a problem renaming the snippet.\n" + ex.Message, CSystemConstant.MSTR_APPLICATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// The item list is rebuilt from disk, so the edit is cancelled to keep the control
			// from applying the typed label. The name shown comes from the file, which keeps its
			// old name if the move failed.
			LoadSnippets();
			e.CancelEdit = true;
		}


		private void ShowSnippetEditor(string sSnippetName, string sSnippetSource)
		{
			// Show the editor for a particular snippet.
			CCodeSnippetEditorForm csef = new CCodeSnippetEditorForm(sSnippetSource, "js")
			{
				Text = @"Snippet Editor",
				SnippetName = sSnippetName,
				SnippetSavePath = m_sUserSnippetPath
			};
			// The editor is modal over the main form and receives the user folder as its save
			// path; the list reloads only when the editor returns OK.
			if (csef.ShowDialog(CMainForm.Main) == DialogResult.OK)
			{
				LoadSnippets();
			}

			csef.Close();
		}

		#endregion Event Handling Methods
	}
}
