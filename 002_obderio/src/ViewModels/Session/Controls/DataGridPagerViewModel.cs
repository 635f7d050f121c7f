/*
 * Builds, all in its constructor, the view model for a data grid's pager from an IDataGridField.
 * It reads the enabled flag, block size, active page and page total, and works out a window of at
 * most five numbered page buttons around the active page. It then creates anchor models for first,
 * previous, next, last and update, a " Page " label, a numeric text input and an " of N" label.
 * Navigation links are disabled at the ends of the range. A MaxPages of zero or less counts as an
 * unknown total, which changes the window, which links are disabled and the total label.
 */
using obderio.Web.Extensions;
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace obderio.ViewModels.Session.Controls
{
    public class DataGridPagerViewModel : ViewModelBase
    {
        public const String DotsString = "...";
        public const Int32 MaxTotalPagingButtons = 5;        
        public const Int32 FixedPagingHeight = 16;
        
        public Boolean Enabled { get; }

        public Int32 BlockSize { get; }
        public Int32 FirstPage { get; }
        public Int32 ActivePage { get; }        
        public Int32 MaxPages { get; }
        public Int32 TotalPages { get; }
        public Int32 VisiblePages { get; }

        /// <summary>
        /// The pager reports the constant FixedPagingHeight whatever it contains; Unit's implicit
        /// conversion from Int32 makes that 16 pixels.
        /// </summary>
        public override Unit Height => FixedPagingHeight;

        //MEMBERS.
        public HtmlTagViewModel NextPageLink { get; }
        public HtmlTagViewModel LastPageLink { get; }
        public HtmlTagViewModel FirstPageLink { get; }
        public HtmlTagViewModel PreviousPageLink { get; }
        public HtmlTagViewModel PageLabel { get; }
        public HtmlTagViewModel PageTextBox { get; }
        public HtmlTagViewModel PageTotalLabel { get; }
        public HtmlTagViewModel UpdateLink { get; }
        public HtmlTagViewModel[] VisiblePageLinks { get; }
                
        public DataGridPagerViewModel(HttpBrowserCapabilitiesBase browserCapabilities, ixrinia.Fields.IDataGridField dataGridField)
            : base(browserCapabilities)
        {            
            Enabled = dataGridField.Enabled;

            BlockSize = dataGridField.BlockSize;
            CssClass = "look-subfile-pager";

            ActivePage = dataGridField.ActivePage;
            // Until the active page reaches the last button slot, the window starts at page 0,
            // e.g. with 5 buttons, active pages 0 to 3 all show links for pages 0 to 4.
            FirstPage = 0;

            // MaxPages keeps the raw value, negatives included, and the checks further down test
            // that raw value; TotalPages is the adjusted copy used to size the button window.
            MaxPages = dataGridField.MaxPages;
            TotalPages = dataGridField.MaxPages;
            // A negative total is treated as unknown and becomes Int32.MaxValue, so the cap below
            // gives the full five buttons.
            if (TotalPages < 0)
                TotalPages = Int32.MaxValue;

            // The number of buttons is the total capped at five, e.g. 3 pages give 3 buttons, 8
            // pages or an unknown total give 5, and a total of 0 gives no numbered buttons at all.
            VisiblePages = TotalPages;
            if (VisiblePages > MaxTotalPagingButtons)
                VisiblePages = MaxTotalPagingButtons;
           
            // Once the active page reaches the last button slot, the window shifts. With a known
            // total it centres on the active page but pins to the end, e.g. MaxPages 8, 5 buttons
            // and active 6 gives FirstPage 3 and links for 3 to 7. With an unknown total it centres
            // on the active page, e.g. active 6 gives FirstPage 4.
            if (ActivePage >= (VisiblePages - 1))
            {
                // With a known total smaller than the active page plus the button count, FirstPage
                // comes from the total, so the window does not run past the last page.
                if (dataGridField.MaxPages > 0)
                    FirstPage = Math.Min(dataGridField.MaxPages - VisiblePages, ActivePage - (VisiblePages / 2));
                else
                    FirstPage = ActivePage - (VisiblePages / 2);
            }

            // FIRST PAGE -------------------------------------------------------------
            FirstPageLink = new HtmlTagViewModel
            {                
                Tag = HtmlTextWriterTag.A,
                ToolTip = "First",
                CssClass = "look-subfile-pager-first"
            };

            // PREVIOUS PAGE ----------------------------------------------------------
            PreviousPageLink = new HtmlTagViewModel
            {
                Tag = HtmlTextWriterTag.A,                
                ToolTip = "Previous",
                CssClass = "look-subfile-pager-previous"
            };

            // VISIBLE PAGE BUTTONS ---------------------------------------------------
            VisiblePageLinks = new HtmlTagViewModel[VisiblePages];
            // Each button covers one page index counted from FirstPage. Its text is the end of
            // that block, not the page number, e.g. BlockSize 20 and page index 2 show "60".
            for (Int32 i = 0; i < VisiblePages; i++)
            {
                var pageIndex = i + FirstPage;
                var tagViewModel = new HtmlTagViewModel
                {                    
                    Tag = HtmlTextWriterTag.A,
                    Text = ((pageIndex + 1) * BlockSize).ToString(),
                    CssClass = "look-subfile-pager-link"
                };

                // Only the button whose index equals ActivePage gets the extra "active" class.
                if (pageIndex == ActivePage)
                    tagViewModel.Attributes.AppendCssClass("active");

                // data-index holds the zero-based page index, so the attribute and the visible
                // text differ, e.g. index 2 carries text "60" when BlockSize is 20.
                tagViewModel.Attributes["data-index"] = pageIndex.ToString();

                VisiblePageLinks[i] = tagViewModel;
            }

            // NEXT PAGE --------------------------------------------------------------
            NextPageLink = new HtmlTagViewModel
            {                
                Tag = HtmlTextWriterTag.A,
                ToolTip = "Next",
                CssClass = "look-subfile-pager-next"
            };

            // LAST PAGE --------------------------------------------------------------
            LastPageLink = new HtmlTagViewModel
            {                
                Tag = HtmlTextWriterTag.A,
                ToolTip = "Last",
                CssClass = "look-subfile-pager-last"
            };

            // PAGE LABEL -------------------------------------------------------------
            PageLabel = new HtmlTagViewModel
            {                
                Tag = HtmlTextWriterTag.Label,
                Text = " Page ",
            };

            PageLabel.Style["margin-left"] = "10px";

            ///////////////////////
            // DISABLE THE STUFF //
            ///////////////////////

            if (ActivePage == 0)
            {
                // On the first page, First and Previous are disabled twice over: once through the
                // attribute collection's Disabled helper and once through the Disabled property.
                FirstPageLink.Attributes.Disabled();
                FirstPageLink.Disabled = true;

                PreviousPageLink.Attributes.Disabled();
                PreviousPageLink.Disabled = true;
            }

            // Next and Last are disabled only on the final page of a known total, e.g. MaxPages 8
            // with ActivePage 7.
            if (dataGridField.MaxPages > 0 && ActivePage == (dataGridField.MaxPages - 1))
            {
                NextPageLink.Attributes.Disabled();
                NextPageLink.Disabled = true;

                LastPageLink.Attributes.Disabled();
                LastPageLink.Disabled = true;
            }

            // With an unknown total there is no last page to jump to, so only Last is disabled and
            // Next stays enabled on every page.
            if (dataGridField.MaxPages <= 0)
            {
                LastPageLink.Attributes.Disabled();
                LastPageLink.Disabled = true;
            }

            // PAGE TEXTBOX -----------------------------------------------------------

            PageTextBox = new HtmlTagViewModel
            {                
                Tag = HtmlTextWriterTag.Input,
                Type = "text"
            };

            // "EventCharsImmutable" covers all versions of IE.
            if (BrowserCapabilities.EventCharsImmutable())
                PageTextBox.Attributes.AppendMethod("onkeypress", "IENumOnly");
            else
                PageTextBox.Attributes.AppendMethod("onkeypress", "NumOnly", "this");

            // PAGE TOTAL LABEL -----------------------------------------------------------
            PageTotalLabel = new HtmlTagViewModel
            {                
                Tag = HtmlTextWriterTag.Label,
            };

            // A known total shows as " of 8"; a total of zero or less shows " of 'NA'" instead.
            if (dataGridField.MaxPages > 0)
                PageTotalLabel.Text = " of " + dataGridField.MaxPages.ToString();
            else
                PageTotalLabel.Text = " of 'NA'";

            // UPDATE LINK --------------------------------------------------------
            UpdateLink = new HtmlTagViewModel
            {                
                Tag = HtmlTextWriterTag.A,
                ToolTip = "Update",
                CssClass = "look-subfile-pager-update"
            };
        }
    }
}
