using System;

namespace Meldator.Forms
{
    /// <summary>
    /// The SQL query manager as the main window's tab and the combined manage window host it: the
    /// CManageSqlQueries list, parented to the main form, loading its list once it is created
    /// (an embedded form gets no Shown event).
    /// </summary>
    public class ManageSqlQueries : CManageSqlQueries
    {
        public ManageSqlQueries()
            : base(CMainForm.Main)
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ReloadQueries();
        }
    }
}
