using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Meldator
{
	internal static class MessageBoxAsync
	{
		public static Task<DialogResult> Show(IntPtr Handle, string sMessage, string sTitle = "", MessageBoxButtons Buttons = MessageBoxButtons.OK, MessageBoxIcon Icon = MessageBoxIcon.None)
		{
			// The box runs on a pool thread, so the calling thread is not blocked. The handle is
			// only attached as an owner; it is not a UI-thread call.
			return Task.Run(() =>
			{
				// Create a native WIN32 window wrapper from the handle owner.
				NativeWindow win32Window = new NativeWindow();
				win32Window.AssignHandle(Handle);

				// Now it will be possible to pass the win32Window as an IWin32Window instance
				// parameter to the MsgBox function to get a modal Message box.
				return MessageBox.Show(win32Window, sMessage, sTitle, Buttons, Icon);
			});
		}
	}
}
