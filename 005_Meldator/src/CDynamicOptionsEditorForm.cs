using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Meldator
{
    public partial class CDynamicOptionsEditorForm : Form
    {
        // Property grid members
        private PropertySpec    m_pPropertySpec = null;

        /// <summary>
        /// Holds the single shared instance; the constructor overwrites it, so the last form built
        /// becomes the one the accessor returns.
        /// </summary>
        private static          CDynamicOptionsEditorForm   m_This = null;
        private                 CDynamicDataQuery           m_DynamicDataQuery = null;
        private                 CDynamicSqlQuery            m_SelectedSqlQuery = null;
        /// <summary>
        /// Compared against the last communication error text to tell a duplicate name apart from
        /// other save failures.
        /// </summary>
        private const string DUPLICATE_QUERY_NAME = "23505";

        public delegate void SelectOptionsSetHandler(object oSender, PropertySpecEventArgs PropertySpec);

        public event SelectOptionsSetHandler DynamicSelectOptionsSet;

        // ctor
        public CDynamicOptionsEditorForm(Form ParentForm)
        {
            InitializeComponent();

            // Center our form over the main window
            CUtilityApi.CenterForm(this, ParentForm);

            // Reset
            m_pPropertySpec = null;
            m_This = this;
            m_DynamicDataQuery = null;
            m_SelectedSqlQuery = null;

            // The editor hides itself when the selected element changes or the visual editor is
            // turned off, so it never stays open against a stale element.
            CElementPropertiesForm.ElementPropertiesForm.SelectedElementChanged += new CElementPropertiesForm.SelectedElementChangedHandler(HideEditor);
            CMainForm.Main.TurnVisualEditorOff += new CMainForm.VisualEditorOff(HideEditor);
        }

        // Accessors
        public static CDynamicOptionsEditorForm DynamicOptionsEditor
        {
            get { 
                // Created on first use, centered over the main form.
                if (m_This == null)
                    m_This = new CDynamicOptionsEditorForm(CMainForm.Main); 

                return m_This; 
            }
        }

        // Populate the dialog
        public void SetOptions(CDynamicDataQuery Query)
        {
            // The grid is unbound before the query changes so it never shows the old query's
            // parameter list.
            QueryParameters.DataSource = null;
            m_DynamicDataQuery = Query;
            // An empty name means a new query that has not been saved yet; any other name means an
            // existing stored query.
            if (m_DynamicDataQuery.name == string.Empty)
            {
                FormatDialogForAdd();
            }
            else
            {
                FormatDialogForEdit();
            }

            QueryParameters.DataSource = m_DynamicDataQuery.PrestoQueryParms;
        }

        // Make the property visible with 
        // current values
        public void ShowEditor(PropertySpec PropertySpec)
        {
            m_pPropertySpec = PropertySpec;

            InitializeAndShowForm();
        }

        // Display the form
        private void InitializeAndShowForm()
        {
            bool bFound = false;
            QueryTextBox.Text = string.Empty;
            QueryParameters.DataSource = null;
            // With no query set, the text fields stay cleared and only the position and visibility
            // change.
            if (m_DynamicDataQuery != null)
            {
                // Adding a new one?
                if (m_DynamicDataQuery.name == string.Empty)
                    bFound = true;

                // The query is looked up by name among the stored queries; the first match
                // supplies the SQL text and the parameters are rebuilt from that text.
                List<CDynamicSqlQuery> lQueryList = CPrestoConv.Instance.ListDynamicSql(); 
                foreach (CDynamicSqlQuery DynamicQuery in lQueryList)
                {
                    if (m_DynamicDataQuery.name == DynamicQuery.Name)
                    {
                        m_SelectedSqlQuery = DynamicQuery;
                        QueryTextBox.Text = DynamicQuery.Query;

                        UpdateParametersForQuery();
                        QueryParameters.DataSource = m_DynamicDataQuery.PrestoQueryParms;
                        bFound = true;
                        break;
                    }
                }

                QueryNameTextBox.Text = m_DynamicDataQuery.name;

                // Safety net in case the query was deleted,
                // but someone still has a reference to it
                if (bFound == false)
                {
                    // A name that no longer matches any stored query is reset to a blank query,
                    // and the dialog switches to add mode.
                    MessageBox.Show("Query '" + m_DynamicDataQuery.name + "' is missing! Please recreate or select a different query.", "Presto");
                    m_DynamicDataQuery = new CDynamicDataQuery();
                    FormatDialogForAdd();
                }
            }

            // Centered on the main window's current bounds. With a main width of 1000 and a dialog
            // width of 767, the left edge is X + 116.
            Location = new Point(CMainForm.Main.Location.X + (CMainForm.Main.Width - this.Width) / 2,
                                 CMainForm.Main.Location.Y + (CMainForm.Main.Height - this.Height) / 2);

            Show();

            // add a little whitespace to the end of the sql text
            // to prevent Dotnetmagic from eliminating an ending ':'.
            if( m_DynamicDataQuery != null && m_DynamicDataQuery.name != string.Empty)
            {
                // The appended space also fires TextChanged, which rebuilds the parameters because
                // the form is visible by now.
                QueryTextBox.AppendText(" ");
                // clear the highlighting
                QueryTextBox.SelectionStart = QueryTextBox.Text.Length;
                // set the focus
                QueryTextBox.Select();
                }
        }

        // Prep the dialog for adding
        // a new query
        private void FormatDialogForAdd()
        {
            this.Text = "Add Query and Parameters";
            SwitchQueryButton.Text = "Select Existing Query";
            EditNameToolTip.Active = false;
            QueryNameTextBox.ReadOnly = false;

            QueryNameTextBox.Select();
        }

        // Prep the dialog for editing
        // existing query parameters
        private void FormatDialogForEdit()
        {
            this.Text = "Edit Query and Parameters";
            SwitchQueryButton.Text = "Switch Query";
            EditNameToolTip.Active = true;
            QueryNameTextBox.ReadOnly = true;

            QueryTextBox.Select();
        }

        // Make the dialog invisible
        private void HideEditor()
        {
            // Focus goes back to the owner before hiding, so the focus does not move to some other
            // window.
            if (Owner != null && Owner.CanFocus == true)
                Owner.Focus();

            this.Hide();
        }

        // Save a query from Sql Query editor
        private bool SaveQuery()
        {
            // grab the original sql to restore on validation failure
            string sOrigSql = m_SelectedSqlQuery.Query;

            // get rid of extra whitespace to prevent errors
            m_SelectedSqlQuery.Query = QueryTextBox.Text.Trim();

            string sError = string.Empty;
            // On failure the in-memory query keeps its previous SQL, so a rejected edit does not
            // leak into later saves.
            if (m_SelectedSqlQuery.ValidateQuery(out sError) == false)
            {
                // restore sql string
                m_SelectedSqlQuery.Query = sOrigSql;

                MessageBox.Show(sError, "Presto");
                return false;
            }

            if( CPrestoConv.Instance.UpdateDynamicSql(m_SelectedSqlQuery) == true)
            {
                QueryTextBox.Focus();
            }
            else
            {
                // The stored error is checked only after the update call has failed, so it
                // reflects that call.
                if (CPrestoConv.Instance.sLastCommError == DUPLICATE_QUERY_NAME)
                {
                    MessageBox.Show("Query '" + m_SelectedSqlQuery.Name + "' " +
                                    "already exists!",
                                    "Presto");
                }
                else
                {
                    MessageBox.Show("Error adding query.  Message: " + CPrestoConv.Instance.sLastCommError,
                                    "Presto");
                }

                return false;
            }

            return true;
        }

        // Update parameters based on the parameter
        // placeholders in the sql string.  This is 
        // called whenever the sql string is changed, prior
        // to saving it to the database
        private void UpdateParametersForQuery()
        {
            if (m_DynamicDataQuery == null)
                return;

            QueryParameters.DataSource = null;
            // Parameters are rebuilt from the box's raw text, which still holds the trailing space
            // that is trimmed only at save time.
            m_DynamicDataQuery.ReplaceParmsFromSQLQueryString(QueryTextBox.Text);
            QueryParameters.DataSource = m_DynamicDataQuery.PrestoQueryParms;
        }

        // No longer showing or destroying... we
        // are just hiding this editor
        private void CDynamicOptionsEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Closing with the user's close box is cancelled and the form is hidden instead,
                // so the single instance can be reused.
                e.Cancel = true;
                this.HideEditor();
            }
        }

        // For add, query is already created and parm populated (which
        // happens inside AddQuery()).
        // For edit, query and parms must be created based on
        // the sql samples and what they have specified in the
        // query parameters that have been entered
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Add goes through AddQuery, which builds a new data query; edit saves the existing
            // SQL after refreshing its parameters.
            if (m_DynamicDataQuery.name == string.Empty)
            {
                if ( AddQuery() == false)
                    return;
            }
            else
            {
                // update the parameter list if something changed
                // in the query that would impact the parms
                UpdateParametersForQuery();

                if (SaveQuery() == false )
                    return;
            }

            // Subscribers receive the property spec together with the saved data query, and are
            // notified only after a successful add or save.
            if (DynamicSelectOptionsSet != null)
                DynamicSelectOptionsSet(this, new PropertySpecEventArgs(m_pPropertySpec, m_DynamicDataQuery));

            HideEditor();
        }

        // Create this type off of SELECT Query
        private bool AddQuery()
        {
            // Name and text are trimmed before validation, so a name made only of spaces counts as
            // empty.
            m_SelectedSqlQuery = new CDynamicSqlQuery(QueryNameTextBox.Text.Trim(),
                                         QueryTextBox.Text.Trim());
                string sError = string.Empty;
                if (m_SelectedSqlQuery.ValidateQuery(out sError) == false)
                {
                    MessageBox.Show(sError, "Presto");
                    // This keeps the OK button's DialogResult from being applied after a failed
                    // validation.
                    DialogResult = DialogResult.None;
                    return false;
                }

                if (CPrestoConv.Instance.AddDynamicSql(m_SelectedSqlQuery) == false)
                {

                    if (CPrestoConv.Instance.sLastCommError == DUPLICATE_QUERY_NAME)
                    {
                        MessageBox.Show("Query '" + m_SelectedSqlQuery.Name + "' " +
                                        "already exists!",
                                        "Presto");
                    }
                    else
                    {
                        MessageBox.Show("Error adding query.  Message: " + CPrestoConv.Instance.sLastCommError,
                                        "Presto");
                    }

                    return false;
                }

                m_DynamicDataQuery = new CDynamicDataQuery(m_SelectedSqlQuery);
                // The parameters are taken from the grid's current binding, so any values typed
                // into the grid before OK are kept.
                m_DynamicDataQuery.PrestoQueryParms = QueryParameters.DataSource as List<CPrestoQueryParm>;

                return true;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            HideEditor();
        }

        private void QueryParameters_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            // Columns are generated from the bound parameter type; only these two names get custom
            // styling, and the name column is read-only.
            if (e.Column.Name == "ParmName")
            {
                e.Column.ReadOnly = true;
                e.Column.FillWeight = 30.0F;
                e.Column.DefaultCellStyle.BackColor = SystemColors.Control;
                e.Column.HeaderText = "Name";
            }
            else if (e.Column.Name == "ParmValue")
            {
                e.Column.Selected = true;
                e.Column.HeaderText = "Value";
            }
        }

        // Needed to allow drop of column pills onto the grid
        // We require a drag start from the pill to get enter event
        private void QueryParameters_DragEnter(object sender, DragEventArgs e)
        {
            // Every drag is accepted as a copy; the drop handler filters on string data and on the
            // target cell.
            e.Effect = DragDropEffects.Copy;
        }

        // Place column pill into the target cell in the parameter grid
        private void QueryParameters_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(string)))
            {
                // Get location where they dragged the pill
                Point Location = new Point(e.X, e.Y);

                // Convert drag pill coords to parmeter grid coords
                Point MyPoint = QueryParameters.PointToClient(Location);

                // Retrieve cell information of where the pill was dragged
                DataGridView.HitTestInfo MyHitTest = QueryParameters.HitTest(MyPoint.X, MyPoint.Y);

                // Make sure they dropped onto the cell where we are 
                // trying to set the parameter
                if (MyHitTest.ColumnIndex == 1 && MyHitTest.RowIndex >= 0)
                {
                    // Get the entry
                    string sText = e.Data.GetData(typeof(string)) as string;

                    // Add syntax for parameter reference
                    sText = "{" + sText.Trim(new char[] { '<', '%', '=', '>', '{', '}' }) + "}";

                    // Need this bit so we can update cell contents
                    // without clearing out the row and turning a cell
                    // back into a combo / text box
                    object DataSource = QueryParameters.DataSource;
                    // Rebinding the grid to the same list ends the active cell edit, so the value
                    // set next is not overwritten by the editing control.
                    QueryParameters.DataSource = null;
                    QueryParameters.DataSource = DataSource;

                    // Update the target cell with the column reference
                    QueryParameters.Rows[MyHitTest.RowIndex].Cells[MyHitTest.ColumnIndex].Value = sText;
                }
            }
        }


        // After a sql query has changed, update the
        // parameter list
        private void QueryTextBox_TextChanged(object sender, EventArgs e)
        {
            // Skips the rebuilds caused by filling the box while the form is hidden.
            if (Visible == false)
                return;

            UpdateParametersForQuery();
        }


        private void QueryTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control == true)
            {
                // A multiline TextBox does not select all its text on Ctrl+A, so the shortcut is
                // handled here.
                if (e.KeyCode.ToString() == "A")
                    QueryTextBox.SelectAll();
            }
        }

        private void SwitchQueryButton_Click(object sender, EventArgs e)
        {
            // Prompt user for SqlSelectQuery to edit
            CManageSqlQueries EditQueryForm = new CManageSqlQueries(this);
            EditQueryForm.SetMode(CManageSqlQueries.EMode.Select);
            EditQueryForm.ShowDialog();
            // The data query is replaced with whatever the selection dialog returns before the
            // form is reinitialized from it.
            m_DynamicDataQuery = EditQueryForm.SelectedDataQuery;

            // Reinit query and parameter fields to database values
            InitializeAndShowForm();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
