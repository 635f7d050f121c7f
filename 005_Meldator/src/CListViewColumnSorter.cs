using System.Collections;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Orders list view items by the text of one column (the first by default), with a
    /// culture-sensitive comparison that ignores case.
    /// </summary>
    public class CListViewColumnSorter : IComparer
    {
        private int m_nColumn;

        public CListViewColumnSorter()
            : this(0)
        {
        }

        public CListViewColumnSorter(int nColumn)
        {
            m_nColumn = nColumn;
        }

        public int Compare(object oObject1, object oObject2)
        {
            ListViewItem Item1 = oObject1 as ListViewItem;
            ListViewItem Item2 = oObject2 as ListViewItem;
            if (Item1 == null || Item2 == null)
            {
                return (Item1 == null ? 0 : 1) - (Item2 == null ? 0 : 1);
            }

            return string.Compare(GetColumnText(Item1), GetColumnText(Item2), true);
        }

        private string GetColumnText(ListViewItem Item)
        {
            // An item with fewer sub-items than the column sorts as empty text.
            return m_nColumn < Item.SubItems.Count ? Item.SubItems[m_nColumn].Text : string.Empty;
        }
    }
}
