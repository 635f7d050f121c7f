/*
 * Input that SyncInput hands to a script paused in WaitForInput.
 */
namespace obderio.Web
{
	public class SessionInput
	{
		public string Action;
		public int FieldID;
		public int FocusID;
	}
}
