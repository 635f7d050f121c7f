using System;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Edits the name and text of one SQL query. GetQuery shows the dialog and hands back a new
    /// query object, or null when cancelled; the callers show it again with the same values when
    /// the server refuses the query.
    /// </summary>
    public partial class CEditSqlString : Form
    {
        public CEditSqlString(CDynamicSqlQuery Query, Form ParentForm)
        {
            InitializeComponent();
            if (ParentForm != null)
                CUtilityApi.CenterForm(this, ParentForm);
            if (Query != null)
            {
                textBoxName.Text = Query.Name;
                textBoxQuery.Text = Query.Query;
            }
        }

        public void SetQueryText(string sQuery)
        {
            textBoxQuery.Text = sQuery;
        }

        public CDynamicSqlQuery GetQuery()
        {
            if (ShowDialog() != DialogResult.OK)
                return null;
            return new CDynamicSqlQuery(textBoxName.Text, textBoxQuery.Text);
        }

        /// <summary>
        /// The query's own rules (a name without spaces, some SQL) are checked before the dialog
        /// closes; a refused query keeps the dialog open with the reason shown.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            string sError;
            if (!new CDynamicSqlQuery(textBoxName.Text, textBoxQuery.Text).ValidateQuery(out sError))
            {
                MessageBox.Show(this, sError, "Presto");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
