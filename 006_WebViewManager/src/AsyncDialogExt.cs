/*
 * Shows modal dialogs from async code: awaiting Task.Yield first hands the caller a pending Task
 * before the modal loop starts, and a disposed form returns Cancel unshown.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;

namespace WebViewManager
{
	internal static class AsyncDialogExt
	{
		public static async Task<DialogResult> ShowDialogAsync(this Form @this)
		{
			await Task.Yield();
			if (@this.IsDisposed)
				return DialogResult.Cancel;
			return @this.ShowDialog();
		}

		public static async Task<DialogResult> ShowDialogAsync(this FileDialog @this)
		{
			await Task.Yield();
			return @this.ShowDialog();
		}
	}
}
