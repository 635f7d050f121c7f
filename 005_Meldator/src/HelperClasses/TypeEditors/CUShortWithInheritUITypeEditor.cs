/*
 * Edits CUShortWithInherit properties in a property grid. EditValue drops down a one-item list
 * offering the inherited default; choosing it returns a new inheriting value, while closing the
 * list leaves the value unchanged. HandleKeyDown filters typing in the grid's text box so only
 * digits, paste, Backspace and Delete change the text. Every change goes through
 * ReplaceTextInTextBox, which first strips an "Inherit" prefix via RemoveInheritPrefix and shifts
 * the selection to match, so an edited value becomes a plain number for the converter to parse.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using Meldator.HelperClasses.Types;
using System.Linq;

namespace Meldator.HelperClasses.TypeEditors
{
    public class CUShortWithInheritUITypeEditor : UITypeEditor, IKeyDownEventHandler
    {
        /// <summary>
        /// Kept in a field so the list's selection handler can close the dropdown that EditValue
        /// opened.
        /// </summary>
        private IWindowsFormsEditorService m_EditorService;
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) { return UITypeEditorEditStyle.DropDown; }

        /// <summary>
        /// Returns true when the key has been handled here and should go no further, and false to
        /// let the grid process it.
        /// </summary>
        public bool HandleKeyDown(KeyEventArgs e, PropertyGrid PropertyGrid)
        {
            TextBox InputField = PropertyGrid.ActiveControl as TextBox;
            if (InputField == null) { return false; }

            const bool bEventHandled = true;
            const bool bPassEvent = false;

            // Caret movement and Tab keep their normal behaviour.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Tab) { return bPassEvent; }

            if (e.Control && e.KeyCode == Keys.V)
            {
                // Clipboard text is inserted whole, replacing the selection, without checking that
                // it is numeric.
                ReplaceTextInTextBox(InputField, Clipboard.GetText());
                return bEventHandled;
            }

            if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))
            {
                // Maps the key code to its digit by its offset from the first key of its range, so
                // Keys.D5 gives '5' and Keys.NumPad3 gives '3'.
                char cKey = (char)((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) ? (ushort)'0' + (ushort)e.KeyCode - (ushort)Keys.D0 :
                                                                                   (ushort)'0' + (ushort)e.KeyCode - (ushort)Keys.NumPad0);
                ReplaceTextInTextBox(InputField, cKey.ToString());
                return bEventHandled;
            }

            if (e.KeyCode == Keys.Back)
            {
                int nSelectionLength = InputField.SelectionLength;
                int nSelectionStart = InputField.SelectionStart;
                // With no selection, Backspace removes the character before the caret; at position
                // 0 the length stays 0 and nothing is removed.
                if (nSelectionLength == 0 && nSelectionStart > 0)
                {
                    nSelectionStart--;
                    nSelectionLength = 1;
                }
                ReplaceTextInTextBox(InputField, "", nSelectionStart, nSelectionLength);
                return bEventHandled;
            }


            if (e.KeyCode == Keys.Delete)
            {
                // With no selection, Delete removes the one character after the caret. At the end
                // of the text that range falls outside it, so ReplaceTextInTextBox leaves the text
                // alone.
                int nSelectionLength = InputField.SelectionLength > 0 ? InputField.SelectionLength : 1;
                ReplaceTextInTextBox(InputField, "", InputField.SelectionStart, nSelectionLength);
                return bEventHandled;
            }

            
            // Any other key, such as a letter, is swallowed so it never reaches the text box.
            return bEventHandled;
        }


        /// <summary>
        /// Removes the first occurrence of "Inherit: ", or failing that "Inherit", and adjusts the
        /// selection to stay on the same remaining characters. For "Inherit: 12" with the caret at
        /// 11, the prefix is 9 characters at position 0, so the caret moves to 2 in "12". Selecting
        /// all 11 characters instead leaves a selection from 0 to 2 covering "12".
        /// </summary>
        private string RemoveInheritPrefix(string sValue, ref int nSelectionStart, ref int nSelectionLength)
        {
            string sInheritPrefix = "Inherit: ";
            int nInheritPrefixStartPos = sValue.IndexOf(sInheritPrefix);
            if (nInheritPrefixStartPos < 0)
            {
                sInheritPrefix = sInheritPrefix.Trim();
            }

            nInheritPrefixStartPos = sValue.IndexOf(sInheritPrefix);
            if (nInheritPrefixStartPos < 0) { return sValue; }

            sValue = sValue.Remove(nInheritPrefixStartPos, sInheritPrefix.Length);


            int nSelectionEnd = nSelectionStart + nSelectionLength;

            if (nSelectionStart < nInheritPrefixStartPos)
            {
                if (nSelectionEnd > nInheritPrefixStartPos) // Partially selected and before nInheritPrefixEnd
                {
                    // Only the part of the selection that overlaps the prefix is subtracted,
                    // capped at the prefix length.
                    int nprefixCharAffected = nSelectionEnd - nInheritPrefixStartPos;
                    nSelectionLength = nSelectionLength - Math.Min(nprefixCharAffected, sInheritPrefix.Length);
                }
            }
            else if (nSelectionStart >= nInheritPrefixStartPos && nSelectionStart <= nInheritPrefixStartPos + sInheritPrefix.Length)
            {
                // A selection starting inside or at the end of the prefix is moved to where the
                // prefix began and shortened by the prefix characters it covered.
                int nprefixCharAffected = nInheritPrefixStartPos + sInheritPrefix.Length - nSelectionStart;
                nSelectionStart = nInheritPrefixStartPos;
                nSelectionLength = nSelectionLength - nprefixCharAffected;
            }
            else
            {
                // A selection after the prefix only shifts left by the prefix length.
                nSelectionStart = nSelectionStart - sInheritPrefix.Length;
            }

            // Clamping keeps both values non-negative for the String.Remove call in the caller.
            if (nSelectionStart < 0) { nSelectionStart = 0; }
            if (nSelectionLength < 0) { nSelectionLength = 0; }

            return sValue;
        }

        private void ReplaceTextInTextBox(TextBox InputField, string sNewValue)
        {
            ReplaceTextInTextBox(InputField, sNewValue, InputField.SelectionStart, InputField.SelectionLength);
        }

        private void ReplaceTextInTextBox(TextBox InputField, string sNewValue, int nSelectionStart, int nSelectionLength)
        {
            // The range is checked against the text before the prefix is stripped, and an
            // out-of-range request changes nothing.
            if (nSelectionStart < 0 || nSelectionStart + nSelectionLength > InputField.Text.Length) { return; }

            string sValue = RemoveInheritPrefix(InputField.Text, ref nSelectionStart, ref nSelectionLength);

            // Deletes the selected range, inserts the new text at its start and puts the caret
            // after it. In "123" with "2" selected, typing 9 gives "193" with the caret at 2.
            sValue = sValue.Remove(nSelectionStart, nSelectionLength);
            sValue = sValue.Substring(0, nSelectionStart) + sNewValue + sValue.Substring(nSelectionStart);
            nSelectionStart += sNewValue.Length;
            nSelectionLength = 0;

            InputField.Text = sValue;
            InputField.SelectionStart = nSelectionStart;
            InputField.SelectionLength = nSelectionLength;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            m_EditorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (m_EditorService != null)
            {
                ListBox SelectBox = new ListBox();
                SelectBox.Items.Add(GetOptionText(context));
                SelectBox.SelectionMode = SelectionMode.One;
                // The list is sized to show exactly one item.
                SelectBox.Height = SelectBox.ItemHeight + SelectBox.Margin.Vertical;

                SelectBox.SelectedValueChanged += new EventHandler(SelectBox_SelectedValueChanged);

                m_EditorService.DropDownControl(SelectBox);

                // A selected item means the user chose the inherit option, and the parameterless
                // instance has Inherit set, so the property reverts to its inherited value.
                if (SelectBox.SelectedItem != null)
                {
                    return new CUShortWithInherit();
                }
            }

            return value;
        }

        private void SelectBox_SelectedValueChanged(object sender, EventArgs e)
        {
            // Closing on selection makes a single click commit the choice and return control to
            // EditValue.
            m_EditorService.CloseDropDown();
        }

        /// <summary>
        /// Builds the list text, either "Inherit" alone or followed by this property's default when
        /// the grid object is a CPanelConfig, in the same form the converter displays.
        /// </summary>
        private string GetOptionText(ITypeDescriptorContext context)
        {
            string sOptionText = "Inherit";

            CPanelConfig Config = context?.Instance as CPanelConfig;
            if (Config != null)
            {
                CUShortWithInherit DefaultValue = Config.GetDefaultValue(context?.PropertyDescriptor?.Name) as CUShortWithInherit;
                sOptionText += string.Format(": {0}", DefaultValue.Value);
            }

            return sOptionText;
        }
    }
}
