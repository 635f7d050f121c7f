/*
 * Extension methods that show a form or file dialog modally after first yielding, returning its
 * DialogResult as a task.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using System;

namespace Meldator
{
	internal static class DialogExt
	{
		// Usage:
		// Form frm;
		// frm.ShowDialogAsync();
		public static async Task<DialogResult> ShowDialogAsync(this Form @this)
		{
			// Yielding returns control to the caller first; a form disposed in the meantime yields
			// Cancel.
			await Task.Yield();
			if(@this.IsDisposed)
				return DialogResult.Cancel;
			return @this.ShowDialog();
		}

		// Usage:
		// OpenFileDialog ofd;
		// ofd.ShowDialogAsync();
		public static async Task<DialogResult> ShowDialogAsync(this FileDialog @this)
		{
			await Task.Yield();
			return @this.ShowDialog();
		}
	}
}
