/*
 * Lists page customizations in a grid and edits the selected one in an embedded EditPage form.
 * ReloadPages locks the browser UI, reads the session id and dq name through browser scripts, then
 * runs a BackgroundWorker. The worker downloads the customizations, asks the server which screens
 * have changed display files, and builds one row per key and sequence; on completion the UI is
 * unlocked, the rows are bound, filtered and a row is selected. FilterPages rebuilds the bound
 * rows from the cached customization list without going back to the server. Delete, Ignore,
 * Refresh, F5, the uncustomized-pages checkbox and the main form's import event all end in
 * ReloadPages.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using WebViewManager;

namespace Meldator
{
	public partial class CManagePagesForm : Form
	{
        public enum PageType
        {
            Page = 0,
            Identity = 1,
            Global = 2,
        }

        /// <summary>
        /// One grid row. Its public properties feed the designer columns through DataPropertyName;
        /// the Browsable(false) members are hidden from the grid's property list but stay reachable
        /// through DataBoundItem.
        /// </summary>
        public class PageRowData
        {
            [Browsable(false)] // Extra member in Binding Source
            public CPageID            Page { get; set; }

            /// <summary>
            /// Key and Sequence read straight through Page and have no setter, so Page must be set
            /// before the grid reads them.
            /// </summary>
            public int                Key { get { return Page.nKey; } }
            public int                Sequence { get { return Page.nSequence; } }
            public DateTime           LastChanged { get; set; }
            public string             Description { get; set; }
            public string             Type { get; set; }
            public EScreenType        ScreenType { get; set; }
            [Browsable(false)] // Extra member in Binding Source
            public bool               IsDDSChanged { get; set; }

            public PageRowData(CPageID Page, string sDescription, string sType, DateTime LastChanged, EScreenType ScreenType, bool bIsDDSChanged)
            {
                this.Page = Page;
                this.Description = sDescription;
                this.Type = sType;
                this.LastChanged = LastChanged;
                this.ScreenType = ScreenType;
                this.IsDDSChanged = bIsDDSChanged;
            }
        }

		/// <summary>
		/// Every downloaded customization, duplicates of a key and sequence included; FilterPages
		/// filters this list, not the grid.
		/// </summary>
		List<CustomizationLink>          m_CustomizationList;
		/// <summary>
		/// The list bound to the grid. FilterPages clears and refills this same instance, so the
		/// grid keeps its data source.
		/// </summary>
		SortableBindingList<PageRowData> m_RowData;
		/// <summary>
		/// Row index to scroll to and select after binding; -1 means none, and LoadPages then
		/// selects row 0.
		/// </summary>
		int                              m_nEnsureVisible = -1;
	    /// <summary>
	    /// Index of the row last handed to the editor; EditForm_PageModified writes into this row.
	    /// </summary>
	    private int                      m_nSelectedRow = -1;
		/// <summary>
		/// Windows key-down message id, so ProcessCmdKey acts on the press only.
		/// </summary>
		private const int WM_KEYDOWN = 256;

		public delegate void PagesImportedHandler();
		public PagesImportedHandler PagesImportedEvent;
		public delegate void PagesClosedHandler();
		public PagesClosedHandler   PagesClosedEvent;

		/// <summary>
		/// A new worker is created on each reload.
		/// </summary>
		private BackgroundWorker    m_LoadTabWorker;
		/// <summary>
		/// True while LoadPages rebinds the grid, so SelectRow ignores the row events raised by
		/// binding.
		/// </summary>
		bool                        m_bSetProgrammatically;

		/// <summary>
		/// A single editor instance is reused for every selection; SelectRow puts it back if the
		/// placeholder form replaced it.
		/// </summary>
		private Meldator.Forms.EditPage  m_EditForm;

		/// <summary>
		/// Refreshed from the browser on each reload and sent as request headers by
		/// CheckIfDDSHaveChanged.
		/// </summary>
		string m_sSessionId;
		string m_sDqName;

		/// <summary>
		/// The editor's PageModified goes both to this form, which updates the grid cell, and to
		/// the main form. The import subscription is removed in FormClosing. ReloadPages is async
		/// void, so the constructor returns before the first load finishes.
		/// </summary>
		public CManagePagesForm()
		{
            InitializeComponent();

			m_nEnsureVisible = -1;

			m_EditForm = new Meldator.Forms.EditPage();
			m_EditForm.PageModified += new Meldator.Forms.EditPage.PageModifiedHandler(EditForm_PageModified);
			m_EditForm.PageModified += new Meldator.Forms.EditPage.PageModifiedHandler(CMainForm.Main.PageDescriptionModified);
			formWrapper.EmbedForm(m_EditForm);

			CMainForm.Main.PagesImportedEvent += new CMainForm.PagesImportedHandler(PagesImported);

			m_sSessionId = string.Empty;
            m_sDqName = string.Empty;
			ReloadPages();
		}

        /// <summary>
        /// Posts one request holding each distinct key and sequence as screens[i][key] and
        /// screens[i][seq], then sets IsDDSChanged from each response entry whose "changed" is "1".
        /// Example: links for 5/2, 5/2 and 7/1 send screens[0] as 5/2 and screens[1] as 7/1. On any
        /// failure a message is shown and the flags are left as they were.
        /// </summary>
        private void CheckIfDDSHaveChanged(List<CustomizationLink> AllCustomizations)
        {
            // The request is skipped only when there is no session id and also nothing to check.
            if (m_sSessionId == string.Empty && AllCustomizations.Count == 0)
            {
                return;
            }

            Dictionary<string, CustomizationLink> ScreensToCheck = new Dictionary<string, CustomizationLink>();
            NameValueCollection FormData = new NameValueCollection();
            FormData.Add("task", "isddschanged");

            // Counts only distinct pairs, so the indices stay contiguous from 0.
            int nRequestIndex = -1;
            for (int i = 0; i < AllCustomizations.Count; ++i)
            {
                string sKeySeq = AllCustomizations[i].Page.GetKeySeq();
                // Only the first link for a pair is stored, so only that link receives the flag.
                if (!ScreensToCheck.ContainsKey(sKeySeq))
                {
                    nRequestIndex++;
                    FormData.Add(String.Format("screens[{0}][key]", nRequestIndex), AllCustomizations[i].Page.nKey.ToString());
                    FormData.Add(String.Format("screens[{0}][seq]", nRequestIndex), AllCustomizations[i].Page.nSequence.ToString());

                    ScreensToCheck.Add(sKeySeq, AllCustomizations[i]);
                }
            }

            NameValueCollection Headers = new NameValueCollection();
            Headers.Add("X-Session-Id", m_sSessionId);
            Headers.Add("X-Dq", m_sDqName);

            try
            {
                string sResponse = PrestoWebRequest.GetString(FormData, Headers, true);

                JavaScriptSerializer Ser = new JavaScriptSerializer();
                List<Dictionary<string, string>> ScreenStatusList = Ser.Deserialize<List<Dictionary<string, string>>>(sResponse);
                for (int i = 0; i < ScreenStatusList.Count; ++i)
                {
                    // The response must be a JSON array of objects with string values "key", "seq"
                    // and "changed"; the built "key,seq" text must equal GetKeySeq for a match,
                    // and entries for pairs not asked about are ignored.
                    string sKeySeq = ScreenStatusList[i]["key"] + "," + ScreenStatusList[i]["seq"];
                    if (ScreensToCheck.ContainsKey(sKeySeq))
                        ScreensToCheck[sKeySeq].IsDDSChanged = (ScreenStatusList[i]["changed"] == "1");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error getting data from server: " + ex.Message, "Presto");
            }
        }

		/// <summary>
		/// Returns to the caller at the first await. The Filter button stays disabled and Ignore
		/// hidden until RunWorkerCompleted; the session id and dq name are read before the worker
		/// starts because CheckIfDDSHaveChanged uses them on the worker thread.
		/// </summary>
		public async void ReloadPages()
		{
            await CPrestoWebBrowser.InvokePrestoScript("LockUI");
            this.Cursor = Cursors.WaitCursor;

            // RowPrePaint shows Ignore again when a changed row is painted.
            buttonIgnore.Visible = false;

            buttonSearch.Enabled = false;

            object Result = await CPrestoWebBrowser.InvokePrestoScript("GetSession");
			m_sSessionId = Result as string;

            Result = await CPrestoWebBrowser.InvokePrestoScript("GetDqName");
            m_sDqName = Result as string;

            m_LoadTabWorker = new BackgroundWorker();
			m_LoadTabWorker.DoWork += new DoWorkEventHandler(m_LoadTabWorker_DoWork);
			m_LoadTabWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_LoadTabWorker_RunWorkerCompleted);
			m_LoadTabWorker.RunWorkerAsync();
		}

		void m_LoadTabWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// The result travels to RunWorkerCompleted; an exception here arrives there as
			// e.Error.
			e.Result = DownloadRowList(checkBoxShowAllPages.Checked);
		}
		
		/// <summary>
		/// Caches the customizations in m_CustomizationList for FilterPages, flags changed screens,
		/// then adds one row per key and sequence in list order, dropping later links with the same
		/// pair. An empty description becomes "*Unnamed Page", and an empty identity description
		/// falls back to that description.
		/// </summary>
		SortableBindingList<PageRowData> DownloadRowList(bool bGetUncustomized)
		{
			m_CustomizationList = CPrestoConv.Instance.GetAllPanelCustomizations(bGetUncustomized);
            CheckIfDDSHaveChanged(m_CustomizationList);

            Dictionary<string, bool> PagesAdded = new Dictionary<string, bool>();

            SortableBindingList<PageRowData> NewSortableBindingList = new SortableBindingList<PageRowData>();
			foreach (CustomizationLink Customization in m_CustomizationList)
			{
                string sKeyHash = GetPageKeyHash(Customization);
                if (!PagesAdded.ContainsKey(sKeyHash))
                {
                    PagesAdded[sKeyHash] = true;

                    string sDescription = Customization.Description;
                    if (sDescription == string.Empty)
                        sDescription = "*Unnamed Page";

                    string sIdentityDescription = Customization.IdentityDescription;
                    if (sIdentityDescription == string.Empty)
                        sIdentityDescription = sDescription;

                    NewSortableBindingList.Add(new PageRowData(Customization.Page, sIdentityDescription, PageIdToType(Customization.Page), Customization.LastChanged, Customization.ScreenType, Customization.IsDDSChanged));
                }
			}

			return NewSortableBindingList;
		}

        string GetPageKeyHash(CustomizationLink Customization)
        {
            // Example: key "12" and sequence "3" give "12-3".
            return Customization.Page.sKey + "-" + Customization.Page.sSequence;
        }

		/// <summary>
		/// Key 0 gives "Global Level" whatever the sequence; otherwise sequence above 1 gives "Page
		/// Level" and anything else "Auto". Example: key 12 sequence 1 is "Auto", key 12 sequence 3
		/// is "Page Level".
		/// </summary>
		string PageIdToType(CPageID pageId)
		{
			string sType = "Auto";

			if (pageId.nKey == 0)
				sType = "Global Level";
			else if (pageId.nSequence > 1)
				sType = "Page Level";

			return sType;
		}

		async void m_LoadTabWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
            // Unlocking comes first, so the browser is released even when the load failed or the
            // form was closed meanwhile.
            await CPrestoWebBrowser.InvokePrestoScript("UnlockUI");

            if (IsDisposed)
                return;

            if (e.Error != null)
            {
                this.Cursor = Cursors.Default;
                buttonSearch.Enabled = true;
                MessageBox.Show("Error getting data from server: " + e.Error.Message, "Presto");
                return;
            }

            // LoadPages binds the downloaded rows, then FilterPages refills them by the current
            // search text and outdated-screens checkbox.
            m_RowData = e.Result as SortableBindingList<PageRowData>;

            LoadPages();
			FilterPages();

			dataGridViewPages.Enabled = true;

			// With nothing selected, a placeholder form takes the editor's place.
			if (dataGridViewPages.SelectedRows.Count < 1)
			{
				formWrapper.EmbedForm(new Meldator.Forms.SelectAPageForm());
			}

            this.Cursor = Cursors.Default;
            buttonSearch.Enabled = true;
        }

		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			ReloadPages();
		}

		/// <summary>
		/// Returns "Y" only when the environment configuration loads without error and has
		/// debugging on; a load error is shown and gives "N".
		/// </summary>
		string GetPageListOption()
		{
			CEnvConfiguration EnvConfiguration = new CEnvConfiguration(null);
			if (EnvConfiguration.LastError != string.Empty)
			{
				MessageBox.Show(EnvConfiguration.LastError, "Presto");
				return "N";
			}

			if (EnvConfiguration.DebugOn)
				return "Y";

			return "N";
		}

		/// <summary>
		/// RowEnter is detached while DataSource is assigned and the flag blocks SelectRow, so
		/// binding does not load a page into the editor. Row 0 is selected only after the flag is
		/// cleared and only when the grid has rows.
		/// </summary>
		public void LoadPages()
		{
			m_bSetProgrammatically = true;

			dataGridViewPages.RowEnter -= new DataGridViewCellEventHandler(dataGridViewPages_RowEnter);
			dataGridViewPages.DataSource = m_RowData;
			dataGridViewPages.RowEnter += new DataGridViewCellEventHandler(dataGridViewPages_RowEnter);

			if (m_nEnsureVisible > -1)
			{
				dataGridViewPages.FirstDisplayedScrollingRowIndex = m_nEnsureVisible;
				dataGridViewPages.Rows[m_nEnsureVisible].Selected = true;
			}

			m_bSetProgrammatically = false;

			if (m_nEnsureVisible == -1 && dataGridViewPages.Rows.Count > 0)
			{
				SelectRow(0);
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (msg.Msg == WM_KEYDOWN)
			{
				// F5 reloads; returning true keeps the key from further processing.
				if (keyData == Keys.F5)
				{
					ReloadPages();					
					return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void buttonSearch_Click(object sender, EventArgs e)
		{
			FilterPages();
		}

		/// <summary>
		/// Clears the editor and refills m_RowData from m_CustomizationList. A link is kept when
		/// the trimmed search text is empty or its lower-cased identity description contains the
		/// lower-cased text, and, with the outdated checkbox ticked, only if IsDDSChanged. Only the
		/// emptiness test trims, so leading or trailing spaces are part of the match text. Example:
		/// "Order" matches "Customer orders". Duplicate pairs are dropped as in DownloadRowList.
		/// </summary>
		private void FilterPages()
		{
			m_EditForm.ClearPage();

			string value = textBoxSearch.Text;
			value = value.ToLower();

            Dictionary<string, bool> PagesAdded = new Dictionary<string, bool>();

			dataGridViewPages.SuspendLayout();
			m_RowData.Clear();
			foreach (CustomizationLink Customization in m_CustomizationList)
			{
				string sDescription = Customization.Description;
				if (sDescription == string.Empty)
					sDescription = "*Unnamed Page";

                string sIdentityDescription = Customization.IdentityDescription;
                if (sIdentityDescription == string.Empty)
                    sIdentityDescription = sDescription;

                bool bConditionMet = value.Trim().Length == 0;
                if (!bConditionMet)
                    bConditionMet = (sIdentityDescription.ToLower().Contains(value));

                if (bConditionMet && checkBoxOnlyOutdatedScreens.Checked)
                    bConditionMet = Customization.IsDDSChanged;

                if (bConditionMet)
                {
                    string sKeyHash = GetPageKeyHash(Customization);
                    if (!PagesAdded.ContainsKey(sKeyHash))
                    {
                        PagesAdded[sKeyHash] = true;

                        m_RowData.Add(new PageRowData(Customization.Page, sIdentityDescription, PageIdToType(Customization.Page), Customization.LastChanged, Customization.ScreenType, Customization.IsDDSChanged));
                    }
                }
			}
			dataGridViewPages.ResumeLayout();
		}

		/// <summary>
		/// Selected rows are walked from last to first. A key above 1 with sequence 1 that another
		/// visible row shares at a higher sequence needs a second Yes; No stops the loop, keeping
		/// deletions already done. Key 0 or a sequence other than 1 goes to DeletePanel, the rest
		/// to DeleteHash for the whole key. Example: key 7 sequence 1 with a key 7 sequence 3 row
		/// asks, then calls DeleteHash(7).
		/// </summary>
		private async void buttonDelete_Click(object sender, EventArgs e)
		{
			// Check all selected nodes
            bool bRemovedGlobalIdentity = false;
			string sMsg = "You are about to detach any customizations and options attached to the selected pages. Do you wish to continue?";
			string sCaption = "Delete Pages";

            if (await MessageBoxAsync.Show(this.Handle,sMsg, sCaption, MessageBoxButtons.YesNo, MessageBoxIcon.None) == DialogResult.No)
				return;

			for (int i = dataGridViewPages.SelectedRows.Count - 1; i >= 0; --i)
			{
				DataGridViewRow Row = dataGridViewPages.SelectedRows[i];
				PageRowData RowData = Row.DataBoundItem as PageRowData;
				if(RowData != null)
				{
					if(RowData.Page.nKey > 1 && HelperClasses.IntParser.Parse(RowData.Page.sSequence) == 1 && IsIdentityFound(RowData.Page.nKey))
					{
						sCaption = "Delete Key " + RowData.Page.nKey;
						sMsg = "You are about to permanently remove all identitites that share this key. This could result in one or many screens that will lose attached customizations. Do you wish to continue?";
                        if (await MessageBoxAsync.Show(this.Handle,sMsg, sCaption, MessageBoxButtons.YesNo, MessageBoxIcon.None) == DialogResult.No)
							break;
					}
					
					bool bSuccess = true;
					if(RowData.Page.nKey == 0 || HelperClasses.IntParser.Parse(RowData.Page.sSequence) != 1)
						bSuccess = CPrestoConv.Instance.DeletePanel(RowData.Page.sKey, RowData.Page.sSequence);
					else
						bSuccess = CPrestoConv.Instance.DeleteHash(RowData.Page.nKey);
                    if(bSuccess && RowData.Page.nKey == 0)
                    {
                        bRemovedGlobalIdentity = true;
                    }
				}
			}
			// ReloadPages returns at its first await, so ReloadIdentities starts before the reload
			// finishes.
			ReloadPages();

			if(bRemovedGlobalIdentity)
				await CPrestoWebBrowser.InvokePrestoScript("ReloadIdentities");
		}

		/// <summary>
		/// Scans only the rows in the grid now, so rows hidden by the filter are not seen; cells 0
		/// and 1 are the Key and Sequence columns by position.
		/// </summary>
		private bool IsIdentityFound(int nKey)
		{
			foreach(DataGridViewRow tmpRow in dataGridViewPages.Rows)
			{
				if(HelperClasses.IntParser.Parse(tmpRow.Cells[0].Value.ToString()) == nKey && HelperClasses.IntParser.Parse(tmpRow.Cells[1].Value.ToString()) > 1)
					return true;
			}
			return false;
		}

		private void CustomHtmlTabControl_Click(object sender, EventArgs e)
		{
			LoadPages();
		}

		/// <summary>
		/// Cell indices follow the designer column order: 0 Key, 1 Sequence, 3 the Type text. With
		/// one row selected that text, such as "Page Level", becomes the path; otherwise "screens".
		/// Page ids are rebuilt from cell text using the main form's current PageMode, and empty
		/// query and macro lists are passed.
		/// </summary>
		private void buttonExport_Click(object sender, EventArgs e)
		{
			List<CPageID> ExportList = new List<CPageID>();

			string sPath = "screens";
			if (dataGridViewPages.SelectedRows.Count == 1)
				sPath = dataGridViewPages.SelectedRows[0].Cells[3].Value.ToString();

			foreach (DataGridViewRow Row in dataGridViewPages.SelectedRows)
			{
				string sKey = Row.Cells[0].Value.ToString();
				string sSeq = Row.Cells[1].Value.ToString();
				ExportList.Add(new CPageID(sKey, sSeq, CMainForm.Main.PageMode));
			}

			if (ExportList.Count < 1)
			{
				MessageBox.Show("A page must be selected", "Export Error");
				return;
			}

			Cursor = Cursors.WaitCursor;

			List<string> Queries = new List<string>();
			List<string> Macros = new List<string>();

			CMainForm.Main.Export(ExportList, Queries, Macros, sPath);

			Cursor = Cursors.Default;
		}

		private void buttonImport_Click(object sender, EventArgs e)
		{
			DialogResult result = MessageBox.Show("Please note that imported customizations replace existing ones.\n\nDo you want to continue?", "Import", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.No)
				return;

			Cursor = Cursors.WaitCursor;
			
			// The grid is refreshed later through the main form's import event, which calls
			// PagesImported.
			CMainForm.Main.Import();

			Cursor = Cursors.Default;
		}

		private void checkBoxShowAllPages_CheckedChanged(object sender, EventArgs e)
		{
			ReloadPages();
		}

		/// <summary>
		/// Skipped during programmatic binding and for an index outside the grid. Records the index
		/// for EditForm_PageModified, enables Delete and Export, and loads the page into the shared
		/// editor.
		/// </summary>
		private void SelectRow(int nRowIndex)
		{
			if (m_bSetProgrammatically)
				return;

			if (nRowIndex < 0 || nRowIndex >= dataGridViewPages.Rows.Count)
				return;

			PageRowData RowData = dataGridViewPages.Rows[nRowIndex].DataBoundItem as PageRowData;
			m_nSelectedRow = nRowIndex;
			buttonDelete.Enabled = true;
			buttonExport.Enabled = true;

			m_EditForm.SetPage(RowData.Page);
			if (!formWrapper.Contains(m_EditForm))
			{
				formWrapper.EmbedForm(m_EditForm);
			}
		}

		private void EditForm_PageModified(string oldName, string newName)
		{
			// Writes into the row recorded by SelectRow.
			dataGridViewPages.Rows[m_nSelectedRow].Cells["ColumnPage"].Value = newName;
		}

		private void dataGridViewPages_RowEnter(object sender, DataGridViewCellEventArgs e)
		{
			// A row is handed to the editor only when there is no current row or the entered row
			// differs from it.
			if(dataGridViewPages.CurrentRow == null || dataGridViewPages.CurrentRow.Index != e.RowIndex)
			{
				SelectRow(e.RowIndex);
			}
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Return)
			{
				// Enter in the search box filters instead of going to the dialog's default
				// handling.
				if (textBoxSearch.Focused)
				{
					FilterPages();
					return true;
				}
			}
			return base.ProcessDialogKey(keyData);
		}

		private void checkBoxShowKey_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxShowKey.Checked)
			{
				dataGridViewPages.Columns["ColumnKey"].Visible = true;
				dataGridViewPages.Columns["ColumnSequence"].Visible = true;
			}
			else
			{
				dataGridViewPages.Columns["ColumnKey"].Visible = false;
				dataGridViewPages.Columns["ColumnSequence"].Visible = false;
			}
		}

		/// <summary>
		/// The status is not used; every import reloads the list.
		/// </summary>
		void PagesImported(ChangeManagementStatus Status)
		{
			ReloadPages();
		}

		private void CManagePagesForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Detaches the handler added in the constructor so the main form stops calling into
			// this closed form.
			CMainForm.Main.PagesImportedEvent -= new CMainForm.PagesImportedHandler(PagesImported);
		}

		/// <summary>
		/// Changed screens are painted beige and reveal Ignore, which stays visible until the next
		/// ReloadPages hides it.
		/// </summary>
		private void dataGridViewPages_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
		{
			PageRowData RowData = dataGridViewPages.Rows[e.RowIndex].DataBoundItem as PageRowData;
			if (RowData.IsDDSChanged)
			{
                dataGridViewPages.Rows[e.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.Beige;
                buttonIgnore.Visible = true;
			}
		}

		private void dataGridViewPages_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
		{
			PageRowData RowData = dataGridViewPages.Rows[e.RowIndex].DataBoundItem as PageRowData;
			if (RowData.IsDDSChanged)
			{
				// The tooltip is set per cell as each one is formatted.
				dataGridViewPages.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Display file has been modified";
			}
		}

        private void checkBoxOnlyOutdatedScreens_CheckedChanged(object sender, EventArgs e)
        {
            FilterPages();
        }

        /// <summary>
        /// For each selected row flagged as changed, sets the customization state to "0" and then
        /// "1" and counts it; unflagged rows are skipped. Ends with a count message and a reload,
        /// which refreshes the flags.
        /// </summary>
        private void buttonIgnore_Click(object sender, EventArgs e)
        {
            if (dataGridViewPages.SelectedRows.Count == 0)
                return;

            string sMsg = "Do you want to ignore changes in display file of selected screens?";
            string sCaption = "Presto";

            if (MessageBox.Show(sMsg, sCaption, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            int nImportedCount = 0;

            foreach (DataGridViewRow row in dataGridViewPages.SelectedRows)
            {
                PageRowData RowData = row.DataBoundItem as PageRowData;
                if (RowData.IsDDSChanged)
                {
                    CPageID ScreenId = new CPageID(RowData.Page.nKey, RowData.Page.nSequence, RowData.Page.sType);
                    CPrestoConv.Instance.SetCustomizationState(ScreenId, "0", RowData.Page.sType);
                    CPrestoConv.Instance.SetCustomizationState(ScreenId, "1", RowData.Page.sType);

                    nImportedCount++;
                }
            }

            MessageBox.Show(nImportedCount.ToString() + " screen have been marked to ignore DDS changes", "Presto");
            ReloadPages();
        }
    }
}
