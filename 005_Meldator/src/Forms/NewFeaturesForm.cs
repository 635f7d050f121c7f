using System;
using System.Windows.Forms;

namespace Meldator.Forms
{
    /// <summary>
    /// "What's new" window. It opens by itself once for each new version of the program (the
    /// version it was last shown for is kept as the "NewFeatures" feature version) and from the
    /// Help menu at any time.
    /// </summary>
    public partial class NewFeaturesForm : Form
    {
        private const string FEATURE_NAME = "NewFeatures";

        public NewFeaturesForm()
        {
            InitializeComponent();
            labelTitle.Text = "What's new in " + CSystemConstant.productName + " IDE " + CUtilityApi.sVersionShort;
        }

        public bool ShouldShow()
        {
            return !new FeatureVersion(FEATURE_NAME).IsEqual(CUtilityApi.sVersionShort);
        }

        private void linkLabelGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CMainForm.Main.OpenUpgradersGuide();
        }

        private void NewFeaturesForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            new FeatureVersion(FEATURE_NAME).SetVersion(CUtilityApi.sVersionShort);
        }
    }
}
