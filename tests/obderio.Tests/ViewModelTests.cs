using System.Collections;
using System.Linq;
using System.Web;
using ixrinia.ApplicationContext;
using ixrinia.Fields;
using obderio.ViewModels.Session;
using obderio.ViewModels.Session.Controls;
using obderio.Web.Configuration;
using Xunit;

namespace obderio.Tests
{
    public class ViewModelTests
    {
        internal static HttpBrowserCapabilitiesBase Browser()
        {
            // A few capability entries are enough to build view models without a real request.
            return new HttpBrowserCapabilitiesWrapper(new HttpBrowserCapabilities { Capabilities = new Hashtable { { "browser", "Chrome" }, { "browsers", new ArrayList { "chrome" } }, { "majorversion", "80" } } });
        }

        private static CanvasViewModel Canvas(Screen screen)
        {
            return new CanvasViewModel(Browser(), new HttpSettings(), screen, null);
        }

        [Fact]
        public void ScreenFieldsBecomeTheirViewModels()
        {
            var screen = new Screen("MAIN", 800, 600);
            var label = (LabelField)screen.Controls.Add("lblSave", ControlType.Label, "Sa&ve <now>", 10, 10, 80, 20);
            var price = (LabelField)screen.Controls.Add("lblPrice", ControlType.Label, "Price < 10", 100, 10, 80, 20);
            var textBox = (TextBoxField)screen.Controls.Add("txtName", ControlType.Textbox, "abc", 10, 40, 120, 20);
            textBox.MaxLength = 8;
            textBox.IsPassword = true;
            var checkBox = (CheckBoxField)screen.Controls.Add("chkOn", ControlType.CheckBox, "On", 10, 70, 80, 20);
            checkBox.IsChecked = true;

            var children = Canvas(screen).ChildControls;

            var labelModel = Assert.IsType<LabelViewModel>(children[label.ID]);
            // "&" marks the next letter as the mnemonic: it is underlined and returned in
            // capitals. The rest of the text is HTML-encoded.
            Assert.Equal("Sa<u>v</u>e &lt;now&gt;", labelModel.HtmlText.ToHtmlString());
            Assert.Equal("V", labelModel.Mnemonic);
            Assert.Equal("Price &lt; 10", ((LabelViewModel)children[price.ID]).HtmlText.ToHtmlString());
            var textBoxModel = Assert.IsType<TextBoxViewModel>(children[textBox.ID]);
            Assert.Equal("password", textBoxModel.InputAttributes["type"]);
            Assert.Equal("8", textBoxModel.InputAttributes["maxlength"]);
            var checkBoxModel = Assert.IsType<CheckBoxViewModel>(children[checkBox.ID]);
            Assert.True(checkBoxModel.Checked);
        }

        [Fact]
        public void LabelWithoutMnemonicKeepsTheAmpersand()
        {
            var screen = new Screen("MAIN", 800, 600);
            var label = (LabelField)screen.Controls.Add("lblSave", ControlType.Label, "Save & exit", 10, 10, 80, 20);
            label.UseMnemonic = false;

            var labelModel = (LabelViewModel)Canvas(screen).ChildControls[label.ID];

            // With mnemonics off, the ampersand is kept and encoded, and Mnemonic is an empty
            // string, not null.
            Assert.Equal("Save &amp; exit", labelModel.HtmlText.ToHtmlString());
            Assert.Equal(string.Empty, labelModel.Mnemonic);
        }

        /// <summary>
        /// Each row shows (page + 1) × 10 for pages in a window of five. Page 4 gets two pages
        /// before it (first 2), and page 7 pulls the window back to 3 so it ends at the last page,
        /// 7.
        /// </summary>
        [Theory]
        [InlineData(0, 0, "10 20 30 40 50")]
        [InlineData(4, 2, "30 40 50 60 70")]
        [InlineData(7, 3, "40 50 60 70 80")]
        public void PagedGridShowsAWindowOfPageLinks(int activePage, int firstPage, string linkTexts)
        {
            var screen = new Screen("MAIN", 800, 600);
            var grid = (DataGridField)screen.Controls.Add("sfl", ControlType.DataGrid, "", 10, 10, 400, 200);
            grid.AddColumn("code", "Code", 80);
            grid.AddColumn("name", "Name", 120);
            // The header row does not count toward paging. The 80 data rows at 10 per block give
            // the 8 pages checked below.
            grid.AddRow(true, "Code", "Name");
            for (var i = 0; i < 80; i++)
                grid.AddRow(false, i.ToString(), "row " + i);
            grid.IsPaged = true;
            grid.BlockSize = 10;
            grid.ActivePage = activePage;

            var gridModel = Assert.IsType<DataGridViewModel>(Canvas(screen).ChildControls[grid.ID]);

            Assert.Equal(8, gridModel.Pager.TotalPages);
            Assert.Equal(firstPage, gridModel.Pager.FirstPage);
            Assert.Equal(linkTexts, string.Join(" ", gridModel.Pager.VisiblePageLinks.Select(link => link.Text)));
            // Links are indexed from firstPage, so the active link is at activePage − firstPage.
            Assert.Contains("active", gridModel.Pager.VisiblePageLinks[activePage - firstPage].Attributes["class"]);
        }
    }
}
