using System.Linq;
using System.Windows.Forms;
using Meldator;
using Scintilla;
using Xunit;

namespace Meldator.Tests
{
    /// <summary>
    /// Find and replace in an editor tab's control, through the dialogs the Edit menu opens.
    /// </summary>
    public class FindFormTests
    {
        private static ScintillaControl ShowEditor(Form Host, string sText)
        {
            ScintillaControl Editor = new ScintillaControl();
            Host.Controls.Add(Editor);
            Host.Show();
            Editor.SetText(sText);
            // The caret starts at offset 0, so the first FindNext selects the first match.
            Editor.SetSelection(0, 0);
            return Editor;
        }

        private static void SetText(Form Form, string sName, string sText)
        {
            ((TextBox)Form.Controls.Find(sName, true).Single()).Text = sText;
        }

        [Fact]
        public void FindNextAndPreviousSelectTheMatchesAndWrapAround()
        {
            using (Form Host = new Form())
            using (FindForm Find = new FindForm())
            {
                ScintillaControl Editor = ShowEditor(Host, "one Two two two");
                Find.Initialize(Editor);
                SetText(Find, "textBoxFind", "two");

                Assert.True(Find.FindNext());
                // Matches are three letters long, so SelectionEnd - 3 is where the match starts.
                // "Two" at 4 is found for "two", so this search ignores case: the matches are at
                // 4, 8 and 12.
                Assert.Equal(4, Editor.SelectionEnd - 3);
                Assert.True(Find.FindNext());
                Assert.Equal(8, Editor.SelectionEnd - 3);
                Assert.True(Find.FindNext());
                Assert.Equal(12, Editor.SelectionEnd - 3);
                Assert.True(Find.FindNext());
                // Past the last match at 12, the search wraps to the first one at 4.
                Assert.Equal(4, Editor.SelectionEnd - 3);

                // Searching back from the match at 4 wraps to the last match at 12.
                Assert.True(Find.FindPrevious());
                Assert.Equal(12, Editor.SelectionEnd - 3);
                Assert.Equal("two", Editor.GetSelectedText());
            }
        }

        [Fact]
        public void ReplaceChangesTheSelectedMatchAndMovesToTheNext()
        {
            using (Form Host = new Form())
            using (ReplaceForm Replace = new ReplaceForm())
            {
                ScintillaControl Editor = ShowEditor(Host, "a1 b a1 c a1");
                Replace.Initialize(Editor);
                // PerformClick only raises Click on a button that can be selected, and that needs
                // the form shown.
                Replace.Show();
                SetText(Replace, "textBoxFind", "a1");
                SetText(Replace, "textBoxReplace", "zz9");

                // The first press only finds, since nothing matching is selected yet.
                ((Button)Replace.Controls.Find("buttonReplace", true).Single()).PerformClick();
                Assert.Equal("a1 b a1 c a1", Editor.GetText());
                ((Button)Replace.Controls.Find("buttonReplace", true).Single()).PerformClick();

                Assert.Equal("zz9 b a1 c a1", Editor.GetText());
                // "zz9" fills offsets 0 to 2, so the next "a1" runs from 6 to 8.
                Assert.Equal(6, Editor.SelectionEnd - 2);
            }
        }
    }
}
