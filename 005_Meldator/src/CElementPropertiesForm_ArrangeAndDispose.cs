/*
 * Menu handlers pass distribute commands to a browser script through
 * CPrestoWebBrowser.InvokePrestoScript, set an element layer through SetLayer, insert a palette
 * element, and release the designer components when the form is disposed.
 */
using System;
using System.Windows.Forms;

namespace Meldator
{
	public partial class CElementPropertiesForm : Form
	{
		private async void distributeHorizontallyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			await CPrestoWebBrowser.InvokePrestoScript("VPUI_DistributeHorizontally");
		}

		private async void distributeVerticallyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			await CPrestoWebBrowser.InvokePrestoScript("VPUI_DistributeVertically");
		}

		private async void bringToFrontToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Bring to front and send to back differ only in the sign of the string value given to
			// SetLayer.
			await SetLayer("10");
		}

		private async void sendToBackToolStripMenuItem_Click(object sender, EventArgs e)
		{
			await SetLayer("-10");
		}

		private async void addFunctionKeyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			await InsertPaletteElement("functionkey");
		}

		protected override void Dispose(bool disposing)
		{
			// Managed components are released only when disposing is true, not from a finalizer,
			// and only if the designer created the container.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
