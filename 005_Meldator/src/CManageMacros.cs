/*
 * Lists the repository's macros in a grid and shows the selected one in an edit form embedded
 * beside it. The list is fetched on a background worker and bound when the worker completes. Each
 * selection change fetches that macro by name and embeds a new edit form, whose rename event
 * updates the bound list in place. Delete, export, import and a name filter act on the grid rows.
 * The window subscribes to the main form's import event on load, drops it on closing, and reloads
 * whenever an import brought in macros.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Meldator.Forms;

namespace Meldator
{

	[ComVisible(true)]
	public class CManageMacros : Form
	{
		/// <summary>
		/// The full, unfiltered list; FilterMacros binds a separate list holding the same MacroLink
		/// objects, so renames and deletes still find their items here.
		/// </summary>
		private SortableBindingList<MacroLink> m_MacroList;
		/// <summary>
		/// Replaced on every selection change and set to null once the last macro is deleted.
		/// </summary>
		private EditMacro m_EditForm;
		private static CManageMacros m_Instance = null;
		private BackgroundWorker m_LoadTabWorker;

		private IContainer components = null;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private DataGridView dataGridViewMacros;
		private ColumnHeader columnHeader5;
		private SplitContainer splitContainer1;
		private Panel panel1;
		private Button buttonDeleteMacro;
		private Button buttonRefreshMacros;
		private FormWrapperUserControl formWrapper;
		private Panel panelGrid;
		private DataGridView dataGridViewSqlQueries;
		private Button buttonImport;
		private Button buttonExport;
		private TextBox textBoxSearch;
		private Button buttonSearch;

		// -------------------------------------------------------------------------
		// -------------------------------------------------------------------------
		/// <summary>
		/// Gets the singleton, and creates if it has not been
		/// created already.
		/// </summary>
		/// <value>The singleton instance.</value>
		public static CManageMacros Instance
		{
			get
			{
				// Created on first access only; the constructor already starts the macro load.
				if (m_Instance == null)
				{
					m_Instance = new CManageMacros();
				}

				// Return the legacy
				return m_Instance;
			}
		}

		public CManageMacros()
		{
			InitializeComponent();

			// The grid is disabled by the designer code and stays so until the load completes, so
			// no selection can be made against an empty binding.
			ReloadMacros();
		}

		/// <summary>
		/// Each call creates a new worker: DoWork fetches the list off the UI thread, and
		/// RunWorkerCompleted binds it back on the thread that started the worker.
		/// </summary>
		public void ReloadMacros()
		{
			 // Load macros in their own thread
			m_LoadTabWorker = new BackgroundWorker();
			m_LoadTabWorker.DoWork += m_LoadTabWorker_DoWork;
			m_LoadTabWorker.RunWorkerCompleted += m_LoadTabWorker_RunWorkerCompleted;
			
			m_LoadTabWorker.RunWorkerAsync();
		}

		private void m_LoadTabWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// open up repository and pull down the macro list
			var list = CPrestoConv.Instance.GetMacroList();
			// Handed to the completion handler; an exception thrown here reaches it as e.Error
			// instead.
			e.Result = list;
		}

		private void m_LoadTabWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// On failure the previous list and binding are left as they were.
			if (e.Error != null)
			{
				MessageBox.Show(e.Error.Message, "Load Macros Error");
				return;
			}

			// Put the list in the local variable
			m_MacroList = new SortableBindingList<MacroLink>(e.Result as List<MacroLink>);
			Reload();
			// Enable the grid
			dataGridViewMacros.Enabled = true;            

			// With no macro selected after the reload, a placeholder page takes the right-hand
			// panel.
			if (this.dataGridViewMacros.SelectedRows.Count < 1)
			{
				this.formWrapper.EmbedForm(new SelectAPageForm());
			}
		}

		/// <summary>
		/// Rebinding the full list also discards any active filter.
		/// </summary>
		public void Reload()
		{
			dataGridViewMacros.DataSource = this.m_MacroList;

			// There is at least 1, select the first
			if (dataGridViewMacros.Rows.Count > 0)
			{
				// Selecting a row raises SelectionChanged, which embeds that macro's edit form.
				dataGridViewMacros.Rows[0].Selected = true;
			}
		}

		/// <summary>
		/// Delete the macro from the database.
		/// No way to undo this.
		/// </summary>
		private void buttonDeleteMacro_Click(System.Object sender, System.EventArgs e)
		{
			// Every selected row gets its own confirmation, and a row leaves the grid only when
			// the repository delete returns true.
			foreach (var item in dataGridViewMacros.SelectedRows)
			{
				// Get the link bound to this row
				var link = (item as DataGridViewRow).DataBoundItem as MacroLink;

				// Confirm
				if (MessageBox.Show("You are about to permanently remove the selected macro. Do you wish to continue?", "Confirm Macro Deletion", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// Try to remove it from the repository
					if (CPrestoConv.Instance.DeleteMacro(link.Name))
					{
						dataGridViewMacros.Rows.Remove(item as DataGridViewRow);
						this.m_MacroList.Remove(link);
						int count = dataGridViewMacros.Rows.Count;

						// If the grid is now empty, the edit form is dropped; otherwise, if no row
						// is left selected, the last one is, e.g. with 3 rows remaining, index 2.
						if (count < 1)
						{
							m_EditForm = null;
							this.formWrapper.EmbedForm(new SelectAPageForm());
						}
						else
						{
							if (dataGridViewMacros.SelectedRows.Count < 1)
							{
								dataGridViewMacros.Rows[count - 1].Selected = true;
							}
						}
					}
				}
			}
		}

		private void buttonRefreshMacros_Click(object sender, EventArgs e)
		{
			ReloadMacros();
		}

		private void CManageMacros_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Undoes the subscription made in CManageMacros_Load so that imports no longer call
			// into this closed window.
			CMainForm.Main.PagesImportedEvent -= PagesImported;
			CMainForm.Main.EnableMacroToolbar();
		}

		/// <summary>
		/// Renaming a macro shouldn't reload the whole list, so find the rename
		/// and make the change in the list silently.
		/// </summary>
		private void OnMacroRenamed(string sNewName)
		{
			// Should be only one
			if (dataGridViewMacros.SelectedRows.Count > 0)
			{
				// Get the macro out of the list
				MacroLink link = dataGridViewMacros.SelectedRows[0].DataBoundItem as MacroLink;
				// The selected row's bound item is the same object held in m_MacroList, so its
				// position can be found there even while a filtered list is bound.
				int index = this.m_MacroList.IndexOf(link);

				// Change
				this.m_MacroList.ElementAt(index).Name = sNewName;

				// Tell the list to reset, without all the overhead of ReloadMacros()
				this.m_MacroList.ResetItem(index);
			}
		}

		/// <summary>
		/// Clicked on a macro, load up it's contents.
		/// </summary>
		private void dataGridViewMacros_SelectionChanged(object sender, EventArgs e)
		{
			// Only one at a time.
			if (dataGridViewMacros.SelectedRows.Count > 0)
			{
				// A CCommException from GetMacro turns these buttons off again and leaves the
				// previously embedded form in place.
				this.buttonDeleteMacro.Enabled = true;
				this.buttonExport.Enabled = true;

				// Get the macro out of the list
				MacroLink link = dataGridViewMacros.SelectedRows[0].DataBoundItem as MacroLink;

				// Get the contents of the Macro.
				try
				{
					// Fetched synchronously on the UI thread for every selection change.
					var macro = CPrestoConv.Instance.GetMacro(link.Name);

					// Create a new edit form
					m_EditForm = new EditMacro(macro);
					// Lets a rename made in the editor update the grid without calling
					// ReloadMacros.
					m_EditForm.MacroRenamed += OnMacroRenamed;
					formWrapper.EmbedForm(m_EditForm);
				}
				catch (CCommException)
				{
					// Cannot Navigate
					this.buttonDeleteMacro.Enabled = false;
					this.buttonExport.Enabled = false;
				}
			}
			else
			{
				this.buttonDeleteMacro.Enabled = false;
				this.buttonExport.Enabled = false;
			}
		}

		private void buttonExport_Click(object sender, EventArgs e)
		{
			// Collects the name of every selected row; a multi-row selection exports all of them.
			List<string> macroNames = new List<string>();
			foreach (var item in dataGridViewMacros.SelectedRows)
			{
				var macro = (item as DataGridViewRow).DataBoundItem as MacroLink;
				macroNames.Add(macro.Name);
			}
			if (macroNames.Count < 1)
			{
				MessageBox.Show("A macro must be selected", "Export Error");
				return;
			}

			// Page IDs and table names are passed empty, so only the macro names are given to
			// Export.
			List<CPageID> PageIDs = new List<CPageID>();
			List<string> TableNames = new List<string>();

			CMainForm.Main.Export(PageIDs, TableNames, macroNames, "macros");
		}

		/// <summary>
		/// Importing a macro will replace the macros that exist, but
		/// only if the macro name exists
		/// </summary>
		private void buttonImport_Click(object sender, EventArgs e)
		{
			// Double Check Dialog
			if(MessageBox.Show("Please note that imported Macros replace existing ones.\n\nDo you want to continue?",
				"Import", MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
			{
				return;
			}

			// The reload happens later, through PagesImported, once the main form reports an
			// import status.
			CMainForm.Main.Import();
		}

		private void buttonSearch_Click(object sender, EventArgs e)
		{
			FilterMacros();
		}

		/// <summary>
		/// The match is a case-insensitive substring test because both sides are lower-cased, e.g.
		/// "Rep" matches "Monthly Report".
		/// </summary>
		private void FilterMacros()
		{
			var filter = textBoxSearch.Text;
			filter = filter.ToLower();

			// An empty filter rebinds the full list rather than building a copy.
			if (filter == string.Empty)
			{
				this.dataGridViewMacros.DataSource = this.m_MacroList;
				return;
			}

			var filteredList = new BindingList<MacroLink>();
			foreach (MacroLink macro in this.m_MacroList)
			{
				if (macro.Name.ToLower().Contains(filter))
				{
					filteredList.Add(macro);
				}
			}

			dataGridViewMacros.DataSource = filteredList;
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Returning true marks Enter as handled, so the base dialog key processing never sees
			// it while the search box has focus.
			if (keyData == Keys.Enter && textBoxSearch.Focused)
			{
				FilterMacros();
				return true;
			}

			return base.ProcessDialogKey(keyData);
		}

		// -------------------------------------------------------------------------
		// -------------------------------------------------------------------------
		/// <summary>
		/// Imported, so reload macroes
		/// </summary>
		/// <param name="Status">The import status, holding the count of imported macros.</param>
		private void PagesImported(ChangeManagementStatus Status)
		{
			// Imports that brought in no macros leave the current list and selection untouched.
			if ( Status.nMacrosCount > 0 )
			{
				// Reload
				ReloadMacros();
			}
		}

		// -------------------------------------------------------------------------
		// -------------------------------------------------------------------------
		private void CManageMacros_Load(object sender, EventArgs e)
		{
			// Paired with the removal in CManageMacros_FormClosing.
			CMainForm.Main.PagesImportedEvent += PagesImported;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Both grids are docked to fill the same panel, but only dataGridViewMacros is bound and
		/// wired to events. Delete and Export start disabled until a row is selected.
		/// </summary>
		private void InitializeComponent()
		{
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.columnHeader3 = new ColumnHeader();
			this.columnHeader4 = new ColumnHeader();
			this.dataGridViewMacros = new DataGridView();
			this.columnHeader5 = new ColumnHeader();
			this.splitContainer1 = new SplitContainer();
			this.panelGrid = new Panel();
			this.dataGridViewSqlQueries = new DataGridView();
			this.panel1 = new Panel();
			this.formWrapper = new FormWrapperUserControl();
			this.buttonDeleteMacro = new Button();
			this.buttonRefreshMacros = new Button();
			this.buttonImport = new Button();
			this.buttonExport = new Button();
			this.textBoxSearch = new TextBox();
			this.buttonSearch = new Button();
			((ISupportInitialize)(this.dataGridViewMacros)).BeginInit();
			((ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panelGrid.SuspendLayout();
			((ISupportInitialize)(this.dataGridViewSqlQueries)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridViewMacros
			// 
			this.dataGridViewMacros.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridViewMacros.BackgroundColor = SystemColors.ButtonHighlight;
			this.dataGridViewMacros.BorderStyle = BorderStyle.None;
			this.dataGridViewMacros.CellBorderStyle = DataGridViewCellBorderStyle.None;
			this.dataGridViewMacros.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			this.dataGridViewMacros.ColumnHeadersHeight = 24;
			this.dataGridViewMacros.Dock = DockStyle.Fill;
			this.dataGridViewMacros.Enabled = false;
			this.dataGridViewMacros.Location = new Point(0, 0);
			this.dataGridViewMacros.Name = "dataGridViewMacros";
			this.dataGridViewMacros.ReadOnly = true;
			this.dataGridViewMacros.RowHeadersVisible = false;
			this.dataGridViewMacros.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewMacros.Size = new Size(248, 318);
			this.dataGridViewMacros.TabIndex = 0;
			this.dataGridViewMacros.SelectionChanged += new EventHandler(this.dataGridViewMacros_SelectionChanged);
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Description";
			this.columnHeader5.Width = 250;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.splitContainer1.BackColor = Color.Transparent;
			this.splitContainer1.FixedPanel = FixedPanel.Panel1;
			this.splitContainer1.Location = new Point(5, 5);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.panelGrid);
			this.splitContainer1.Panel1MinSize = 150;
			this.splitContainer1.Panel2.Controls.Add(this.panel1);
			this.splitContainer1.Panel2MinSize = 300;
			this.splitContainer1.Size = new Size(675, 320);
			this.splitContainer1.SplitterDistance = 250;
			this.splitContainer1.TabIndex = 24;
			// 
			// panelGrid
			// 
			this.panelGrid.BackColor = SystemColors.Control;
			this.panelGrid.BorderStyle = BorderStyle.FixedSingle;
			this.panelGrid.Controls.Add(this.dataGridViewMacros);
			this.panelGrid.Controls.Add(this.dataGridViewSqlQueries);
			this.panelGrid.Dock = DockStyle.Fill;
			this.panelGrid.Location = new Point(0, 0);
			this.panelGrid.Name = "panelGrid";
			this.panelGrid.Size = new Size(250, 320);
			this.panelGrid.TabIndex = 1;
			// 
			// dataGridViewSqlQueries
			// 
			this.dataGridViewSqlQueries.AllowUserToAddRows = false;
			this.dataGridViewSqlQueries.AllowUserToDeleteRows = false;
			this.dataGridViewSqlQueries.AllowUserToResizeRows = false;
			this.dataGridViewSqlQueries.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridViewSqlQueries.BackgroundColor = SystemColors.ButtonHighlight;
			this.dataGridViewSqlQueries.BorderStyle = BorderStyle.None;
			this.dataGridViewSqlQueries.CellBorderStyle = DataGridViewCellBorderStyle.None;
			this.dataGridViewSqlQueries.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			this.dataGridViewSqlQueries.ColumnHeadersHeight = 24;
			this.dataGridViewSqlQueries.Dock = DockStyle.Fill;
			this.dataGridViewSqlQueries.Location = new Point(0, 0);
			this.dataGridViewSqlQueries.MultiSelect = false;
			this.dataGridViewSqlQueries.Name = "dataGridViewSqlQueries";
			this.dataGridViewSqlQueries.ReadOnly = true;
			this.dataGridViewSqlQueries.RowHeadersVisible = false;
			this.dataGridViewSqlQueries.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewSqlQueries.Size = new Size(248, 318);
			this.dataGridViewSqlQueries.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.BackColor = SystemColors.Control;
			this.panel1.Controls.Add(this.formWrapper);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.ForeColor = SystemColors.WindowText;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(421, 320);
			this.panel1.TabIndex = 0;
			// 
			// formWrapper
			// 
			this.formWrapper.AutoScroll = true;
			this.formWrapper.AutoSize = true;
			this.formWrapper.Dock = DockStyle.Fill;
			this.formWrapper.EmbeddedForm = null;
			this.formWrapper.ForeColor = SystemColors.ControlText;
			this.formWrapper.Location = new Point(0, 0);
			this.formWrapper.Margin = new Padding(0);
			this.formWrapper.Name = "formWrapper";
			this.formWrapper.Padding = new Padding(1);
			this.formWrapper.Size = new Size(421, 320);
			this.formWrapper.TabIndex = 1;
			// 
			// buttonDeleteMacro
			// 
			this.buttonDeleteMacro.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.buttonDeleteMacro.Enabled = false;
			this.buttonDeleteMacro.Location = new Point(519, 359);
			this.buttonDeleteMacro.Name = "buttonDeleteMacro";
			this.buttonDeleteMacro.Size = new Size(77, 23);
			this.buttonDeleteMacro.TabIndex = 25;
			this.buttonDeleteMacro.Text = "Delete";
			this.buttonDeleteMacro.UseVisualStyleBackColor = true;
			this.buttonDeleteMacro.Click += new EventHandler(this.buttonDeleteMacro_Click);
			// 
			// buttonRefreshMacros
			// 
			this.buttonRefreshMacros.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.buttonRefreshMacros.Location = new Point(602, 359);
			this.buttonRefreshMacros.Name = "buttonRefreshMacros";
			this.buttonRefreshMacros.Size = new Size(77, 23);
			this.buttonRefreshMacros.TabIndex = 23;
			this.buttonRefreshMacros.Text = "Refresh";
			this.buttonRefreshMacros.UseVisualStyleBackColor = true;
			this.buttonRefreshMacros.Click += new EventHandler(this.buttonRefreshMacros_Click);
			// 
			// buttonImport
			// 
			this.buttonImport.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.buttonImport.Location = new Point(353, 359);
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new Size(77, 23);
			this.buttonImport.TabIndex = 29;
			this.buttonImport.Text = "Import";
			this.buttonImport.UseVisualStyleBackColor = true;
			this.buttonImport.Click += new EventHandler(this.buttonImport_Click);
			// 
			// buttonExport
			// 
			this.buttonExport.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.buttonExport.Enabled = false;
			this.buttonExport.Location = new Point(436, 359);
			this.buttonExport.Name = "buttonExport";
			this.buttonExport.Size = new Size(77, 23);
			this.buttonExport.TabIndex = 30;
			this.buttonExport.Text = "Export";
			this.buttonExport.UseVisualStyleBackColor = true;
			this.buttonExport.Click += new EventHandler(this.buttonExport_Click);
			// 
			// textBoxSearch
			// 
			this.textBoxSearch.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.textBoxSearch.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.textBoxSearch.Location = new Point(5, 360);
			this.textBoxSearch.Name = "textBoxSearch";
			this.textBoxSearch.Size = new Size(181, 21);
			this.textBoxSearch.TabIndex = 31;
			// 
			// buttonSearch
			// 
			this.buttonSearch.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.buttonSearch.Location = new Point(188, 359);
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.Size = new Size(97, 23);
			this.buttonSearch.TabIndex = 32;
			this.buttonSearch.Text = "Filter";
			this.buttonSearch.UseVisualStyleBackColor = true;
			this.buttonSearch.Click += new EventHandler(this.buttonSearch_Click);
			// 
			// CManageMacros
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(685, 390);
			this.Controls.Add(this.textBoxSearch);
			this.Controls.Add(this.buttonSearch);
			this.Controls.Add(this.buttonImport);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.buttonExport);
			this.Controls.Add(this.buttonDeleteMacro);
			this.Controls.Add(this.buttonRefreshMacros);
			this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CManageMacros";
			this.Padding = new Padding(5);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Manage Macros";
			this.FormClosing += new FormClosingEventHandler(this.CManageMacros_FormClosing);
			this.Load += new EventHandler(this.CManageMacros_Load);
			((ISupportInitialize)(this.dataGridViewMacros)).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.panelGrid.ResumeLayout(false);
			((ISupportInitialize)(this.dataGridViewSqlQueries)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
