/*
 * Shows the text of a recorded macro and asks for a name, which must match a character pattern and
 * differ, ignoring case, from every macro name known when the dialog opened. Each name edit
 * re-runs the same check that Save uses, and a successful save hands the macro to the main form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Meldator
{
	public partial class CSaveMacroForm : Form
	{
		#region Member Variables
		/// <summary>
		/// Stored lower-cased, so the duplicate check ignores case.
		/// </summary>
		List<string> m_MacroNames;
		#endregion // Member Variables

		public CSaveMacroForm( string sMacroContent )
		{
			InitializeComponent();
			m_MacroNames = new List<string>();

			foreach( MacroLink Link in CPrestoConv.Instance.GetMacroList() )
			{
				m_MacroNames.Add( Link.Name.ToLower() );
			}

			MacroContentText.Text = sMacroContent;
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			if( ValidateMacroName() )
			{
				string sMacroName = MacroNameBox.Text;
				string sMacroContent = MacroContentText.Text;
				CMacro macro = new CMacro( sMacroName, sMacroContent, DateTime.Now );

				if( CPrestoConv.Instance.SaveMacro( macro ) )
				{
					// Add macro to main form's collection
					CMainForm.Main.AddMacro( macro );
					MacroSavedText.Visible = true;
					MacroNameBox.ReadOnly = true;
					// Read-only name and a disabled Save button stop the same macro being saved
					// twice.
					buttonSave.Enabled = false;
					CMainForm.Main.EnableMacroToolbar();
					this.DialogResult = DialogResult.OK;
				}
			}
		}

		private void buttonDiscard_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void MacroNameBox_TextChanged(object sender, EventArgs e)
		{
			buttonSave.Enabled = ValidateMacroName();
		}

		/// <summary>
		/// Checks if macro name contains only alphanumeric chars, underscores and hyphens
		/// and if it is a valid name to give.
		/// </summary>
		private bool ValidateMacroName()
		{
			MacroSavedText.Visible = false;

			// "+" needs at least one character, so an empty name fails; "my-macro_1" passes, "my
			// macro" fails on the space.
			if( !System.Text.RegularExpressions.Regex.IsMatch( MacroNameBox.Text, "^[a-zA-Z0-9_\\-]+$" ) )
			{
				errorProvider1.SetError( MacroNameBox, "Macro name can only contain English characters, digits, underscore and hyphen." );
				return false;
			}
			// "Foo" is rejected when "foo" already exists.
			if( m_MacroNames.Contains( MacroNameBox.Text.ToLower() ) )
			{
				errorProvider1.SetError( MacroNameBox, "A macro named '" + MacroNameBox.Text + "' already exists." );
				return false;
			}

			errorProvider1.SetError( MacroNameBox, "" );

			return true;
		}
	}
}
