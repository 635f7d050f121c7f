/*
 * A reusable dialog that lists the dynamic SQL queries held by the CPrestoConv singleton. The user
 * can add, edit, copy, delete and preview them, or, in Select mode, pick one for a caller. Each
 * row shows the name and a one-line form of the query text, and keeps the CDynamicSqlQuery in its
 * Tag, which the handlers read back from the first selected row. Server calls go through
 * IPrestoConv: on success the list is updated in place and SqlQueriesChange fires, and on failure
 * sLastCommError is shown. A user close only hides the form, so the same instance is shown again,
 * with SetMode switching its role.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Meldator.Forms;

namespace Meldator
{
  public partial class CManageSqlQueries : Form
  {
    /// <summary>
    /// In Manage mode the Select button is hidden and a double-click edits. In Select mode the
    /// Select button shows, Close is relabelled Cancel, and a double-click picks the query.
    /// </summary>
    public enum EMode
    {
      Manage, Select
    }

    /// <summary>
    /// Raised after each successful add, edit, copy or delete on the server so that other views can
    /// refresh. Callers check it for null because it may have no subscribers.
    /// </summary>
    public delegate void SqlQueriesChangeHandler();
    public event SqlQueriesChangeHandler SqlQueriesChange;

    private EMode m_Mode;

    /// <summary>
    /// Result of Select mode. It starts as an empty CDynamicDataQuery rather than null, is replaced
    /// when a query is selected, and is reset to empty when one is deleted.
    /// </summary>
    private CDynamicDataQuery m_SelectedDataQuery;

    public CDynamicDataQuery SelectedDataQuery
    {
      get { return m_SelectedDataQuery; }
      set { m_SelectedDataQuery = value; }
    }

    /// <summary>
    /// Starts in Manage mode, which matches the designer's hidden Select button, so SetMode only
    /// has to act on a change. Saved form settings are restored last, after InitializeComponent and
    /// centring.
    /// </summary>
    public CManageSqlQueries(Form ParentForm)
    {
      m_Mode = EMode.Manage;
      m_SelectedDataQuery = new CDynamicDataQuery(); 
      InitializeComponent();
      CUtilityApi.CenterForm(this, ParentForm);
      RestoreFormSettings();
    }

    /// <summary>
    /// Rebuilds the list from the server and disables the per-row buttons, since clearing the items
    /// drops any selection. The Select button is left to QueryListView_SelectedIndexChanged.
    /// </summary>
    public void ReloadQueries()
    {
      QueryListView.Items.Clear();
      LoadSqlList();

      buttonEdit.Enabled = false;
      buttonCopy.Enabled = false;
      buttonDelete.Enabled = false;
      buttonPreview.Enabled = false;
    }

    private void CManageSQL_Shown(object sender, System.EventArgs e)
    {
      InitializeForm();
    }

    private void InitializeForm()
    {
      ReloadQueries();
      // Called directly so that every button state, including Select, matches the selection. After
      // a reload the count is 0, so all of them end up disabled.
      QueryListView_SelectedIndexChanged(null, null);
      buttonSelectQuery.Focus();
    }

    private void LoadSqlList()
    {
      IPrestoConv Presto = CPrestoConv.Instance;

      List<CDynamicSqlQuery> QueryList = Presto.ListDynamicSql();
      foreach (CDynamicSqlQuery Query in QueryList)
      {
        ListViewItem Item = new ListViewItem(Query.Name);
        // Line breaks become spaces so a multi-line query fits one row, while the Tag keeps the
        // unaltered object. Because the list sorts ascending, rows appear in name order whatever
        // order the server returns.
        Item.SubItems.Add(Query.Query.Replace("\r\n", " "));
        Item.Tag = Query;
        QueryListView.Items.Add(Item);
      }
    }

    private void buttonAdd_Click(object sender, System.EventArgs e)
    {
      IPrestoConv Presto = CPrestoConv.Instance;

      using (CEditSqlString NewQuery = new CEditSqlString(null, this))
      {
        CDynamicSqlQuery Query = null;
        bool bSuccess = false;
        // Loops until the server accepts the query or the user cancels, which GetQuery signals by
        // returning null. After a rejection the editor is shown again so the name or text can be
        // changed.
        while (!bSuccess)
        {
          Query = NewQuery.GetQuery();
          if (Query == null) break;

          if (Presto.AddDynamicSql(Query))
          {
            ListViewItem Item = new ListViewItem(Query.Name);
            Item.SubItems.Add(Query.Query.Replace("\r\n", " "));
            Item.Tag = Query;
            QueryListView.Items.Add(Item);
            // Selecting the new row raises SelectedIndexChanged, which enables the buttons for it.
            Item.Selected = true;
            Item.EnsureVisible();
            bSuccess = true;

            if (SqlQueriesChange != null)
              SqlQueriesChange();
          }
          else
          {
            // These two codes are treated as a duplicate name; any other error is reported with
            // its raw text.
            if (Presto.sLastCommError == "23505" || Presto.sLastCommError == "EXIST")
            {
              MessageBox.Show("Query '" + Query.Name + "' already exists!", "Presto");
            }
            else
            {
              MessageBox.Show("Error adding query.  Message: " + Presto.sLastCommError, "Presto");
            }
          }
        }
      }
    }

    private void buttonEdit_Click(object sender, System.EventArgs e)
    {
      IPrestoConv Presto = CPrestoConv.Instance;
      if (QueryListView.SelectedItems.Count > 0)
      {
        CDynamicSqlQuery OriginalQuery = QueryListView.SelectedItems[0].Tag as CDynamicSqlQuery;
        using (CEditSqlString EditQuery = new CEditSqlString(OriginalQuery, this))
        {
          CDynamicSqlQuery NewQuery = null;
          bool bSuccess = false;
          while (!bSuccess)
          {
            NewQuery = EditQuery.GetQuery();
            if (NewQuery == null) break;
            // The editor returns a new object, so the original id is copied in for
            // UpdateDynamicSql.
            NewQuery.QueryId = OriginalQuery.QueryId;

            if (Presto.UpdateDynamicSql(NewQuery))
            {
              // The row is changed in place rather than reloaded, which keeps the selection. The
              // Tag is switched to the new object so later actions use the edited values.
              QueryListView.SelectedItems[0].SubItems[0].Text = NewQuery.Name;
              QueryListView.SelectedItems[0].SubItems[1].Text = NewQuery.Query.Replace("\r\n", " ");
              QueryListView.SelectedItems[0].Tag = NewQuery;
              bSuccess = true;

              if (SqlQueriesChange != null)
                SqlQueriesChange();
            }
            else
            {
              if (Presto.sLastCommError == "23505" || Presto.sLastCommError == "EXIST")
              {
                MessageBox.Show("Query " + NewQuery.Name + " already exists!", "Presto");
              }
              else
              {
                MessageBox.Show("Error adding query.  Message: " + Presto.sLastCommError, "Presto");
              }
            }
          }
        }
      }
    }

    private void buttonDelete_Click(object sender, System.EventArgs e)
    {
      IPrestoConv Presto = CPrestoConv.Instance;
      if (QueryListView.SelectedItems.Count > 0)
      {
        CDynamicSqlQuery Query = QueryListView.SelectedItems[0].Tag as CDynamicSqlQuery;
        // Clears the selection result before confirming, so SelectedDataQuery holds an empty query
        // afterwards whatever the answer.
        m_SelectedDataQuery = new CDynamicDataQuery();
        using (CMsgBox oMsgBox = new CMsgBox(eMsgType.CONFIRMATION, "Warning: You are about to delete query '" + Query.Name + "' from the server. If this query is used on any of your pages deleting it will result in run time errors. Do you wish to continue?", false, eOptType.YES, eOptType.NO))
        {
          if (oMsgBox.ShowDialog() == DialogResult.Yes)
          {
            if (Presto.DeleteDynamicSql(Query))
            {
              // The row is removed only once the server delete succeeds, so a failure leaves the
              // list unchanged.
              QueryListView.SelectedItems[0].Remove();

              if (SqlQueriesChange != null)
                SqlQueriesChange();
            }
            else
            {
              MessageBox.Show("Error deleting query.  Message: " + Presto.sLastCommError, "Presto");
            }
          }
        }
      }
    }

    private void buttonCopy_Click(object sender, System.EventArgs e)
    {
      IPrestoConv Presto = CPrestoConv.Instance;
      CDynamicSqlQuery Query = QueryListView.SelectedItems[0].Tag as CDynamicSqlQuery;

      using (CEditSqlString NewQuery = new CEditSqlString(null, this))
      {
        bool bSuccess = false;
        // The editor gets the selected query's text but no query object, so the result is saved as
        // a new query under whatever name the user gives.
        NewQuery.SetQueryText(Query.Query.ToString());

        while (!bSuccess)
        {
          CDynamicSqlQuery newquery = NewQuery.GetQuery();
          if (newquery == null) return;

          if (Presto.AddDynamicSql(newquery))
          {
            ListViewItem Item = new ListViewItem(newquery.Name);
            Item.SubItems.Add(newquery.Query.Replace("\r\n", " "));
            Item.Tag = newquery;
            QueryListView.Items.Add(Item);
            bSuccess = true;

            if (SqlQueriesChange != null)
              SqlQueriesChange();
          }
          else
          {
            if (Presto.sLastCommError == "23505" || Presto.sLastCommError == "EXIST")
            {
              MessageBox.Show("Query '" + newquery.Name + "' already exists!", "Presto");
            }
            else
            {
              MessageBox.Show("Error adding query.  Message: " + Presto.sLastCommError, "Presto");
            }
          }
        }
      }
    }

    /// <summary>
    /// Delete needs at least one selected row and the other buttons exactly one; with MultiSelect
    /// off, both tests agree.
    /// </summary>
    private void QueryListView_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      int nCount = QueryListView.SelectedItems.Count;
      buttonEdit.Enabled = (nCount == 1);
	    buttonCopy.Enabled = (nCount == 1);
	    buttonDelete.Enabled = (nCount > 0);
	    buttonSelectQuery.Enabled = (nCount == 1);
      buttonPreview.Enabled = (nCount == 1);
    }

    /// <summary>
    /// Uses the same per-user registry key as RestoreFormSettings, so values written on close are
    /// read back on construction.
    /// </summary>
    private void SaveFormSettings()
    {
      string KeyPath = @"HKEY_CURRENT_USER\Software\Esdi\Presto\managesql";
      CUtilityApi.SaveFormSetting(this, KeyPath);
    }

    private void RestoreFormSettings()
    {
      string KeyPath = @"HKEY_CURRENT_USER\Software\Esdi\Presto\managesql";
      CUtilityApi.RestoreFormSetting(this, KeyPath, false);
    }

    /// <summary>
    /// Only the Close label and the Select button's visibility change; the list and the per-row
    /// buttons are untouched.
    /// </summary>
    public void SetMode(EMode Mode)
    {
      if (m_Mode == Mode)
        return;

      m_Mode = Mode;
      if (m_Mode == EMode.Select)
      {
        buttonClose.Text = "Cancel";
        buttonSelectQuery.Visible = true;
      }
      else
      {
        buttonClose.Text = "Close";
        buttonSelectQuery.Visible = false;
      }
    }

    /// <summary>
    /// Focusing the owner first hands activation back to it. The form is hidden rather than closed,
    /// so it can be shown again.
    /// </summary>
    private void buttonClose_Click(object sender, System.EventArgs e)
    {
      if (Owner != null
      && Owner.CanFocus)
        Owner.Focus();

      this.Hide();
    }

    private void buttonSelectQuery_Click(object sender, System.EventArgs e)
    {
      if (QueryListView.SelectedItems.Count > 0)
      {
        CDynamicSqlQuery DynamicSqlQuery = QueryListView.SelectedItems[0].Tag as CDynamicSqlQuery;
        // Wraps the SQL query in a new CDynamicDataQuery, which the caller reads through
        // SelectedDataQuery after the form hides.
        m_SelectedDataQuery = new CDynamicDataQuery(DynamicSqlQuery);
        this.Hide(); 
      }
    }

    /// <summary>
    /// A double-click follows the mode: edit in Manage mode, select in Select mode.
    /// </summary>
    private void QueryListView_DoubleClick(object sender, System.EventArgs e)
    {
      if (m_Mode == EMode.Manage)
      {
        buttonEdit_Click(sender, e);
      }
      else
      {
        buttonSelectQuery_Click(sender, e);
      }
    }

    private void CManageSqlQueries_VisibleChanged(object sender, System.EventArgs e)
    {

    }

    private void CManageSqlQueries_Leave(object sender, System.EventArgs e)
    {
      Hide();
    }

    /// <summary>
    /// Settings are saved on every close attempt. A user close is cancelled and turned into Hide,
    /// which keeps this instance and its list for reuse. Other close reasons, such as application
    /// shutdown, let the form close.
    /// </summary>
    private void CManageSqlQueries_FormClosing(object sender, FormClosingEventArgs e)
    {
      SaveFormSettings();
      if (e.CloseReason == CloseReason.UserClosing)
      {
        e.Cancel = true;
        Hide();
      }
    }

    /// <summary>
    /// Builds the viewer for the selected query asynchronously and then awaits it as a dialog.
    /// Being async void lets the click handler await both steps without blocking the UI thread.
    /// </summary>
    private async void buttonPreview_Click(object sender, System.EventArgs e)
    {
      if (QueryListView.SelectedItems.Count > 0)
      {
        var DynamicSqlQuery = QueryListView.SelectedItems[0].Tag as CDynamicSqlQuery;
        SqlQueryViewerForm CSqlViewer = await SqlQueryViewerForm.CreateSqlQueryViewerFormAsync(DynamicSqlQuery, "");
        await DialogExt.ShowDialogAsync(CSqlViewer);
      }
    }
  }
}
