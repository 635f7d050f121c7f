using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Meldator.HelperClasses
{
    /// <summary>
    /// A Yes/No message box with a check box under the message (for example "Do not ask again.").
    /// The caller gets the button pressed and the state of the check box.
    /// </summary>
    public class CMessageBoxCheckbox : Form
    {
        private Label m_labelMessage;
        private CheckBox m_checkBox;
        private Button m_buttonYes;
        private Button m_buttonNo;

        private CMessageBoxCheckbox(string sMessage, string sCaption, string sCheckboxText, bool bChecked)
        {
            Text = sCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            FlowLayoutPanel Layout = new FlowLayoutPanel();
            Layout.FlowDirection = FlowDirection.TopDown;
            Layout.AutoSize = true;
            Layout.AutoSizeMode = AutoSizeMode.GrowAndShrink;

            m_labelMessage = new Label();
            m_labelMessage.AutoSize = true;
            m_labelMessage.MaximumSize = new Size(420, 0);
            m_labelMessage.Text = sMessage;
            m_labelMessage.Margin = new Padding(3, 3, 3, 12);

            m_checkBox = new CheckBox();
            m_checkBox.AutoSize = true;
            m_checkBox.Text = sCheckboxText;
            m_checkBox.Checked = bChecked;

            FlowLayoutPanel Buttons = new FlowLayoutPanel();
            Buttons.AutoSize = true;
            Buttons.Anchor = AnchorStyles.Right;

            m_buttonYes = new Button();
            m_buttonYes.Text = "&Yes";
            m_buttonYes.DialogResult = DialogResult.Yes;

            m_buttonNo = new Button();
            m_buttonNo.Text = "&No";
            m_buttonNo.DialogResult = DialogResult.No;

            Buttons.Controls.Add(m_buttonYes);
            Buttons.Controls.Add(m_buttonNo);

            Layout.Controls.Add(m_labelMessage);
            Layout.Controls.Add(m_checkBox);
            Layout.Controls.Add(Buttons);
            Controls.Add(Layout);

            AcceptButton = m_buttonYes;
            CancelButton = m_buttonNo;
        }

        /// <summary>
        /// Shows the box modally. bChecked gives the starting state of the check box and receives
        /// its final state. Closing the box counts as No.
        /// </summary>
        public static DialogResult Show(string sMessage, string sCaption, string sCheckboxText, ref bool bChecked)
        {
            using (CMessageBoxCheckbox Box = new CMessageBoxCheckbox(sMessage, sCaption, sCheckboxText, bChecked))
            {
                DialogResult eResult = Box.ShowDialog(CMainForm.Main);
                bChecked = Box.m_checkBox.Checked;
                return eResult == DialogResult.Yes ? DialogResult.Yes : DialogResult.No;
            }
        }

        /// <summary>
        /// Same as Show, but returns to the caller first and gives the button and the check box
        /// state together.
        /// </summary>
        public static async Task<Tuple<DialogResult, bool>> ShowAsync(string sMessage, string sCaption, string sCheckboxText, bool bChecked)
        {
            await Task.Yield();
            DialogResult eResult = Show(sMessage, sCaption, sCheckboxText, ref bChecked);
            return new Tuple<DialogResult, bool>(eResult, bChecked);
        }
    }
}
