using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Docking;
using Meldator.Forms;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// The docked windows of the visual editor, as its tab is left and entered again.
    /// </summary>
    public partial class BrowserJobsTests
    {
        [Fact]
        public void PropertiesAndTransformationsAreDockedAgainWhenTheEditorIsEnteredAgain()
        {
            EnterVisualEditor();
            ToActivePage();
            EnterVisualEditor();

            // The two share one docked zone: each is a tab of a window of the main window.
            DockingManager Manager = Field<DockingManager>(m_Main, "m_DockingManager");
            foreach (Form Docked in new Form[] { FormProvider.Instance.ElementProperties, FormProvider.Instance.TransformationsList })
            {
                Content Pane = StartTests.OnUi(() => Manager.Contents.Single(c => c.Title == Docked.Text));
                Assert.True(StartTests.OnUi(() => Pane.Visible && !Pane.ParentWindowContent.IsDisposed && !Pane.ParentWindowContent.ParentZone.IsDisposed), Docked.Text);
            }
            Assert.True(StartTests.OnUi(() => Field<ToolStripMenuItem>(m_Main, "propertiesToolStripMenuItem").Checked));
        }
    }
}
