using System.Drawing;
using System.Windows.Forms;

namespace Meldator
{
	/// <summary>
	/// This is used to dock a form into a panel, within the IDE, hacky, but workable.
	/// </summary>
	public partial class FormWrapperUserControl : UserControl
	{
		//-------------------------------------------------------------------------
		public Form EmbeddedForm { get; set; }
		//-------------------------------------------------------------------------

		public FormWrapperUserControl()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// This should be called to add a form to this user control.
		/// </summary>
	    public void EmbedForm(System.Windows.Forms.Form FormToEmbed )
		{
            // Only one form is hosted at a time, and any previous control is removed.
            this.Controls.Clear();

			// Set the form as an embedded form instead of top-level
			FormToEmbed.TopLevel = false;

			// Remove the border
            FormToEmbed.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

			// For some reason we need to set FormToEmbed.Visible to true.
			// If we don't, we get drawing problem when using the form, e.g. in CMainForm diagnostics
			// popup window changes part of the background to black.
			FormToEmbed.Visible = true;

			// Fill makes the form track the wrapper's size.
			FormToEmbed.Dock = DockStyle.Fill;
			FormToEmbed.BackColor = Color.White;

			// Now that the form is settings, add the form to the control
			this.Controls.Add( FormToEmbed );
			// Set last, so EmbeddedForm refers to the form only once it is hosted.
			EmbeddedForm = FormToEmbed;
		}
	}
}
