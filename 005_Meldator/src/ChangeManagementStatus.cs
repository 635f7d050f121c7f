/*
 * Plain data holders reporting the result of a change-management run: a status code, per-kind item
 * counts, the screens, macros and queries that were not found, and a file path, with screens
 * identified by key and sequence number.
 */
using System.Collections.Generic;

namespace Meldator
{
	public class ChangeManagementScreenId
	{
		public int nKey;
		public int nSequence;

		public override string ToString()
		{
			return " key: " + nKey.ToString() + ", seq: " + nSequence.ToString();
		}
	}

	public class ChangeManagementStatus
	{
		public ChangeManagementStatusCode eStatusCode;

		public int nScreensCount;

		public int nCustomPagesCount = 0;

		public int nCustomJavascriptCount = 0;

		public int nTransformationsCount = 0;

		public int nPanelOptionsCount;

		public int nStoredQueriesCount = 0;

		public int nMacrosCount;

		public List<ChangeManagementScreenId> NotFoundScreens = new List<ChangeManagementScreenId>();

		public List<string> NotFoundMacros = new List<string>();

		public List<string> NotFoundQueries = new List<string>();

		public string FilePath = string.Empty;
	}
}
