using System.Collections;

namespace Meldator
{
	/// <summary>
	/// Sorts combo box entries alphabetically by the text they show, using a culture-sensitive
	/// string comparison. A null first argument sorts before everything else.
	/// </summary>
	public class CComboItemComparer : IComparer
	{
		public int Compare(object oObject1, object oObject2)
		{
			if (oObject1 == null)
			{
				if (oObject2 == null)
					return 0;
				return -1;
			}
			if (oObject2 == null)
				return 1;
			// CComboBoxItem shows its ToString, so that is what is compared.
			return string.Compare(oObject1.ToString(), oObject2.ToString());
		}
	}
}
