/*
 * Orders ToolStripItems alphabetically by their Text using culture-sensitive string comparison.
 */
using System.Windows.Forms;
using System.Collections;

namespace Meldator
{
	public class CToolStripItemComparer : IComparer
	{
		public int Compare(object oObject1, object oObject2)
		{
			ToolStripItem stripItem1 = oObject1 as ToolStripItem;
			ToolStripItem stripItem2 = oObject2 as ToolStripItem;
			// Two nulls or non-items are equal; otherwise such a first argument sorts first.
			if(stripItem1 == null){
				if(stripItem2 == null)
					return 0;
				return -1;
			}
			return string.Compare(stripItem1.Text, stripItem2.Text);
		}
	}
}
