using System;
using System.Windows.Forms;

namespace Meldator
{
    /// <summary>
    /// Help/About: the product name, the version read from the assembly and the copyright line.
    /// </summary>
    public partial class CAboutDialog : Form
    {
        public CAboutDialog()
        {
            InitializeComponent();
            labelProduct.Text = CSystemConstant.productName + " IDE";
            labelVersion.Text = "Version " + CUtilityApi.sVersion;
            labelCopyright.Text = CSystemConstant.m_sCopyright;
        }
    }
}
