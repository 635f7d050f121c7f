/*
 * Lists Html, Javascript and Transformation customizations in a grid, and lets the user filter
 * them by description, delete them, or open Html and Javascript ones for editing. Loading runs on
 * a BackgroundWorker: DoWork gathers the three lists from CPrestoConv.Instance, and
 * RunWorkerCompleted wraps them in m_CustomizationList, binds the list and enables the grid.
 * Entering a row embeds an EditCustomization form in formWrapper, and renames made there are
 * written back into m_CustomizationList. While the form is open it listens to
 * CMainForm.Main.PagesImportedEvent and reloads when an import brings in customizations.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using Meldator.Forms;

namespace Meldator
{
    public partial class ManageCustomizationsForm : Form
    {
        /// <summary>
        /// Invoked with no arguments after each successful delete. It is a public delegate field,
        /// not an event, so any holder can also overwrite or invoke it.
        /// </summary>
        public delegate void CustomizationChangedDelegate();
        public CustomizationChangedDelegate CustomizationChangedEvent;

        /// <summary>
        /// Invoked once per deleted row, after the row is removed, with that item's type and Id.
        /// </summary>
        public delegate void CustomizationDeletedDelegate(ECustomizationType Type, int nCustomization);
        public CustomizationDeletedDelegate CustomizationDeletedEvent;

        /// <summary>
        /// Full, unfiltered list from the last completed load. The grid is bound either to this
        /// list or to a filtered copy of it. It stays null until the first load completes.
        /// </summary>
        SortableBindingList<CustomizationLink> m_CustomizationList = null;

        /// <summary>
        /// Row index to scroll to and select after binding; -1 means no row is forced into view.
        /// </summary>
        int m_nEnsureVisible = -1;

        /// <summary>
        /// A new worker is created on every reload and earlier ones are not cancelled, so
        /// overlapping reloads each complete and rebind in turn.
        /// </summary>
        BackgroundWorker m_LoadTabWorker;

        public ManageCustomizationsForm()
        {
            InitializeComponent();

            m_nEnsureVisible = -1;

            // Loading starts at construction. The designer leaves the grid disabled, and it stays
            // disabled until RunWorkerCompleted enables it.
            ReloadCustomizations();
        }

        public void ReloadCustomizations()
        {
            m_LoadTabWorker = new BackgroundWorker();
            m_LoadTabWorker.DoWork += new DoWorkEventHandler(m_LoadTabWorker_DoWork);
            m_LoadTabWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_LoadTabWorker_RunWorkerCompleted);
            // DoWork runs on a pool thread. RunWorkerCompleted is raised back on the UI thread
            // when the worker is started from it, which is why the completion handler can touch
            // controls.
            m_LoadTabWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs off the UI thread, so it touches no controls and hands its result back only through
        /// e.Result. The combined list holds all Html entries, then Javascript, then
        /// Transformation. An exception here surfaces as e.Error.
        /// </summary>
        void m_LoadTabWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<CustomizationLink> NewCustomizations = new List<CustomizationLink>();

            List<CustomizationLink> Htmls = CPrestoConv.Instance.GetCustomizationList(ECustomizationType.Html);
            List<CustomizationLink> Javascripts = CPrestoConv.Instance.GetCustomizationList(ECustomizationType.Javascript);
            List<CustomizationLink> Transformations = CPrestoConv.Instance.GetCustomizationList(ECustomizationType.Transformation);


            NewCustomizations.AddRange(Htmls);
            NewCustomizations.AddRange(Javascripts);
            NewCustomizations.AddRange(Transformations);

            e.Result = NewCustomizations;
        }

        void m_LoadTabWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When DoWork threw, reading e.Result would throw again, so an empty list is used and
            // the grid shows no rows.
            m_CustomizationList = new SortableBindingList<CustomizationLink>(e.Error == null ? e.Result as List<CustomizationLink> : new List<CustomizationLink>());

            LoadCustomizations();

            this.dataGridViewCustomizations.Enabled = true;
            // With no row selected, the right pane shows the SelectAPageForm placeholder in place
            // of an editor.
            if (dataGridViewCustomizations.SelectedRows.Count < 1)
            {
                formWrapper.EmbedForm(new SelectAPageForm());
            }
        }

        void buttonRefresh_Click(object sender, EventArgs e)
        {
            ReloadCustomizations();
        }

        public void LoadCustomizations()
        {
            // Rebinding to the full list also drops any filter in effect.
            dataGridViewCustomizations.DataSource = m_CustomizationList;

            if (m_nEnsureVisible > -1)
            {
                dataGridViewCustomizations.FirstDisplayedScrollingRowIndex = m_nEnsureVisible;
                dataGridViewCustomizations.Rows[m_nEnsureVisible].Selected = true;
            }

            // Embeds the editor for row 0 directly; this does not change which grid row is
            // selected.
            if (dataGridViewCustomizations.RowCount > 0)
            {
                SelectRow(0);
            }
        }

        /// <summary>
        /// Windows key-press message code; F5 is acted on only for this message.
        /// </summary>
        const int WM_KEYDOWN = 0x100;
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == WM_KEYDOWN)
            {
                if (keyData == Keys.F5)
                {
                    // Only rebinds the list already in memory; unlike Refresh, it does not fetch
                    // again from CPrestoConv.
                    LoadCustomizations();
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        void buttonSearch_Click(object sender, EventArgs e)
        {
            FilterCustomizations();
        }

        /// <summary>
        /// Case-insensitive substring match on Description, done by lowering both sides. Example:
        /// the text "Head" matches "Page header" because "page header" contains "head". Empty text
        /// restores the full list.
        /// </summary>
        private void FilterCustomizations()
        {
            string sSearchText = textBoxSearch.Text.ToLower();

            if (sSearchText == string.Empty)
            {
                dataGridViewCustomizations.DataSource = m_CustomizationList;
                return;
            }

            // New list holding the same item objects, so a change made through either list reaches
            // the same items.
            SortableBindingList<CustomizationLink> FilteredCustomizations = new SortableBindingList<CustomizationLink>();

            foreach (CustomizationLink Customization in m_CustomizationList)
            {
                if (Customization.Description.ToLower().Contains(sSearchText))
                {
                    FilteredCustomizations.Add(Customization);
                }
            }

            dataGridViewCustomizations.DataSource = FilteredCustomizations;
        }

        void buttonDelete_Click(object sender, EventArgs e)
        {
            string msg = "You are about to permanently delete the selected customizations. Do you wish to continue?";
            string caption = "Delete Customizations";
            if (MessageBox.Show(msg, caption, MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            // Each selected row is deleted on its own. A delete that returns false leaves its row
            // in place and raises no notification.
            foreach (DataGridViewRow Row in dataGridViewCustomizations.SelectedRows)
            {
                CustomizationLink Link = (CustomizationLink)Row.DataBoundItem;

                bool bDeleted = false;
                // Type picks the store call. A type outside the three cases leaves bDeleted false,
                // so nothing is removed.
                switch (Link.Type)
                {
                    case ECustomizationType.Html:
                        bDeleted = CPrestoConv.Instance.DeleteCustomHtml(Link.Id);
                        break;

                    case ECustomizationType.Javascript:
                        bDeleted = CPrestoConv.Instance.DeleteScreenJS(Link.Id);
                        break;

                    case ECustomizationType.Transformation:
                        bDeleted = CPrestoConv.Instance.DeleteTransformation(Link.Id);
                        break;

                    default:
                        //unsupported type.
                        break;
                }

                if (bDeleted)
                {
                    // The grid may be bound to the filtered copy. The item is removed from
                    // whichever list is bound, and also from the master list when that is a
                    // different object; otherwise the deleted item would reappear on the next
                    // rebind.
                    BindingList<CustomizationLink> Customizations = (BindingList<CustomizationLink>)dataGridViewCustomizations.DataSource;

                    Customizations.Remove(Link);
                    if (Customizations != m_CustomizationList)
                    {
                        m_CustomizationList.Remove(Link);
                    }

                    // Example: with 3 rows, a delete leaves 2; if no row is still selected, row
                    // index 1 (the last) is selected.
                    int nCount = dataGridViewCustomizations.Rows.Count;

                    if (nCount < 1)
                    {
                        formWrapper.EmbedForm(new SelectAPageForm());
                    }
                    else if (dataGridViewCustomizations.SelectedRows.Count < 1)
                    {
                        dataGridViewCustomizations.Rows[nCount - 1].Selected = true;
                    }

                    if (CustomizationChangedEvent != null)
                    {
                        CustomizationChangedEvent();
                    }

                    if (CustomizationDeletedEvent != null)
                    {
                        CustomizationDeletedEvent(Link.Type, Link.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Rebinds the in-memory list, as F5 does.
        /// </summary>
        void CustomHtmlTabControl_Click(object sender, EventArgs e)
        {
            LoadCustomizations();
        }

        void SelectRow(int nRowIndex)
        {
            Cursor = Cursors.WaitCursor;

            CustomizationLink Customization = (CustomizationLink)dataGridViewCustomizations.Rows[nRowIndex].DataBoundItem;
            // Reads Page and discards the value, so its getter runs before the editor is created.
            _ = Customization.Page;

            EditCustomization Form = new EditCustomization(Customization);
            // Renames made in the editor come back through EditForm_CustomizationRenamed so the
            // master list shows the new text.
            Form.CustomizationRenamed += new EditCustomization.CustomizationRenamedHandler(EditForm_CustomizationRenamed);
            formWrapper.EmbedForm(Form);

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Finds the link in the master list by IndexOf. Assigning it back through the indexer
        /// makes the binding list raise a change, so bound rows redraw. A filtered copy holds the
        /// same object, so its Description changes as well. A link not found in the master list is
        /// ignored.
        /// </summary>
        void EditForm_CustomizationRenamed(CustomizationLink Link, string sNewName)
        {
            int nIndex = m_CustomizationList.IndexOf(Link);

            if (nIndex > -1)
            {
                CustomizationLink NewLink = m_CustomizationList[nIndex];
                NewLink.Description = sNewName;
                m_CustomizationList[nIndex] = NewLink;
            }
        }

        void dataGridViewCustomizations_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Negative indices are skipped because SelectRow indexes Rows directly.
            if (e.RowIndex < 0)
            {
                return;
            }

            SelectRow(e.RowIndex);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter in the search box applies the filter instead of passing to the form's default
            // dialog-key handling.
            if (keyData == Keys.Return && textBoxSearch.Focused)
            {
                FilterCustomizations();
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Edit needs exactly one selected Html or Javascript row; Delete needs at least one row of
        /// any type. Example: with two rows selected, Edit is off and Delete is on.
        /// </summary>
        void dataGridViewCustomizations_SelectionChanged(object sender, EventArgs e)
        {
            buttonEdit.Enabled = false;

            if (dataGridViewCustomizations.SelectedRows.Count < 1)
            {
                buttonDelete.Enabled = false;
                return;
            }
            else if (dataGridViewCustomizations.SelectedRows.Count == 1)
            {
                CustomizationLink Link = dataGridViewCustomizations.SelectedRows[0].DataBoundItem as CustomizationLink;
                if (Link.Type == ECustomizationType.Html || Link.Type == ECustomizationType.Javascript)
                {
                    buttonEdit.Enabled = true;
                }
            }

            buttonDelete.Enabled = true;
        }

        void buttonEdit_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;

            // With any other selection count nothing is opened. A Transformation leaves
            // Customization null, which leads to the error message.
            if (dataGridViewCustomizations.SelectedRows.Count == 1)
            {
                CustomizationLink Link = (CustomizationLink)dataGridViewCustomizations.SelectedRows[0].DataBoundItem;

                CPrestoCustomization Customization = null;
                switch (Link.Type)
                {
                    case ECustomizationType.Html:
                        Customization = CPrestoConv.Instance.GetHtml(Link.Id);
                        break;

                    case ECustomizationType.Javascript:
                        Customization = CPrestoConv.Instance.GetJavascript(Link.Id);
                        break;
                }

                if (Customization != null)
                {
                    CMainForm.Main.ShowPage(Customization);
                }
                else
                {
                    MessageBox.Show("Error: The customization could not be retrieved.", "Edit Error");
                }
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Reloads from the store only when an import brought in at least one transformation,
        /// custom script or custom page.
        /// </summary>
        void PagesImported(ChangeManagementStatus Status)
        {
            if (Status.nTransformationsCount > 0 ||
                Status.nCustomJavascriptCount > 0 ||
                Status.nCustomPagesCount > 0)
            {
                ReloadCustomizations();
            }
        }

        private void ManageCustomizationsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A new delegate for the same method and target compares equal to the one added in
            // Load, so this removes it. Without this, CMainForm.Main would keep the closed form
            // reachable and keep calling PagesImported.
            CMainForm.Main.PagesImportedEvent -= new CMainForm.PagesImportedHandler(PagesImported);
        }

        private void ManageCustomizationsForm_Load(object sender, EventArgs e)
        {
            CMainForm.Main.PagesImportedEvent += new CMainForm.PagesImportedHandler(PagesImported);
        }
    }
}
