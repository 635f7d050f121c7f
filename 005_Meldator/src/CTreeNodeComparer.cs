/*
 * Orders TreeNodes by the string held in each node's Tag, using culture-sensitive comparison.
 */
using System.Collections;
using System.Windows.Forms;

namespace Meldator
{
	public class CTreeNodeComparer : IComparer
	{
		#region Implementation of IComparer

		public int Compare(object oObject1, object oObject2)
		{
			var oNode1 = oObject1 as TreeNode;
			var oNode2 = oObject2 as TreeNode;
			// A null or non-node first argument sorts before any node.
			if(oNode1 == null){
				if(oNode2 == null)
					return 0;
				return -1;
			}
			return string.Compare((string)oNode1.Tag, (string)oNode2.Tag);
		}

		#endregion
	}
}
