using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Small window with a running progress bar, shown while a connection or a page loads. It is
    /// created once by the main form and shown and hidden again as often as needed.
    /// </summary>
    public partial class CLoadingForm : Form
    {
        public CLoadingForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shown without an owner so it can come up before the main form has a page; TopMost keeps
        /// it above the main form while the menus are disabled.
        /// </summary>
        public void ShowLoadingBar()
        {
            progressBarLoading.Style = ProgressBarStyle.Marquee;
            Show();
            BringToFront();
        }

        public void CloseLoadingBar()
        {
            Hide();
        }
    }
}
