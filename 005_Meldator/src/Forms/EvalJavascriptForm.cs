using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Meldator.Forms
{
    /// <summary>
    /// Hidden developer window (Ctrl+F12): runs a piece of JavaScript in the current page and
    /// shows what it returned.
    /// </summary>
    public partial class EvalJavascriptForm : Form
    {
        public static async Task ShowEvalJavascriptForm()
        {
            using (EvalJavascriptForm Form = new EvalJavascriptForm())
            {
                await DialogExt.ShowDialogAsync(Form);
            }
        }

        public EvalJavascriptForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The script goes through the page's eval, so its last expression is the result. Before the
        /// page has loaded there is no result, shown as "(null)".
        /// </summary>
        private async void buttonEval_Click(object sender, EventArgs e)
        {
            buttonEval.Enabled = false;
            try
            {
                object oResult = await CPrestoWebBrowser.InvokePrestoScript("eval", textBoxScript.Text);
                textBoxResult.Text = oResult == null ? "(null)" : oResult.ToString();
            }
            catch (Exception ex)
            {
                textBoxResult.Text = "Error: " + ex.Message;
            }
            finally
            {
                buttonEval.Enabled = true;
            }
        }
    }
}
