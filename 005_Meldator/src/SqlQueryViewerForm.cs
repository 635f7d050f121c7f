using System.Threading.Tasks;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Read-only view of one SQL query: its name, its text and the parameters found in the text
    /// with their default values (or the values given in sParams, a query in its JSON form).
    /// </summary>
    public partial class SqlQueryViewerForm : Form
    {
        public static Task<SqlQueryViewerForm> CreateSqlQueryViewerFormAsync(CDynamicSqlQuery Query, string sParams)
        {
            SqlQueryViewerForm Form = new SqlQueryViewerForm();
            Form.ShowQuery(Query, sParams);
            return Task.FromResult(Form);
        }

        public SqlQueryViewerForm()
        {
            InitializeComponent();
        }

        private void ShowQuery(CDynamicSqlQuery Query, string sParams)
        {
            Text = "SQL Query - " + Query.Name;
            textBoxName.Text = Query.Name;
            textBoxQuery.Text = (Query.Query ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n");

            CDynamicDataQuery DataQuery = new CDynamicDataQuery(Query);
            if (!string.IsNullOrEmpty(sParams))
                DataQuery.UpdateParametersFromQuery(new CDynamicDataQuery(sParams));

            listViewParameters.Items.Clear();
            foreach (CPrestoQueryParm Parm in DataQuery.PrestoQueryParms)
            {
                ListViewItem Item = new ListViewItem(Parm.ParmName);
                Item.SubItems.Add(Parm.ParmValue);
                listViewParameters.Items.Add(Item);
            }
        }
    }
}
