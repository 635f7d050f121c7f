/*
 * Holds one matchable entry: a page identifier built from page number, id and mode, a description,
 * a match flag starting false, and an optional list row.
 */
using System.Windows.Forms;

namespace Meldator
{
    public class Identity
    {
        public CPageID Id { get; set; }
        public string Description { get; set; }
        public bool Match { get; set; }
        public ListViewItem ListViewItem { get; set; }

        public Identity( int nPage, int nId, string sDescription, string sPageMode )
        {
            Id = new CPageID( nPage, nId, sPageMode );
            Description = sDescription;
            Match = false;
        }
    }
}
