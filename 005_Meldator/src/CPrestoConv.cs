namespace Meldator
{
	public class CPrestoConv
	{
		public static IPrestoConv m_Conv;
		public static IPrestoConv Instance
		{
			get
			{
				// The implementation is chosen once, from UseAPI at first access. CloseConv clears
				// it so the next access chooses again.
				if (m_Conv == null)
				{
					if (CIdeConfigManager.LoadedConfig.UseAPI)
						m_Conv = new CRestRequest();
					else
						m_Conv = new CExodusRequest();
				}

				return m_Conv;
			}
			set
			{
				m_Conv = value;
			}
		}

		/// <summary>
		/// Convenience for consistency.  Just eliminate the Conv area now instead of at Dispose.
		/// </summary>
		public static void CloseConv()
		{
			Instance.CloseConv();
			Instance = null;
		}
	}
}
