using System.Windows.Forms;

namespace Meldator.Forms
{
    /// <summary>
    /// Placeholder shown in the right-hand pane of the manage windows while nothing is selected;
    /// it only shows a hint.
    /// </summary>
    public partial class SelectAPageForm : Form
    {
        public SelectAPageForm()
        {
            InitializeComponent();
        }

        public void SetText(string sText)
        {
            labelText.Text = sText;
        }
    }
}
