/*
 * Builds the view model for a tab control. The outer element is positioned and sized, and each
 * visible tab page is wrapped in a TabPageViewModel that is flagged active when its Index equals
 * ActivePageIndex. Two more attribute sets are made, one for the strip of tab buttons ("tabs") and
 * one for the page area ("pages"). The strip's width is the sum of the button widths that the page
 * view models measure from their captions. Enabled controls get click, mouse and selection events;
 * disabled ones are marked disabled and unselectable instead.
 */
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace obderio.ViewModels.Session.Controls
{
    public class TabControlViewModel : FieldViewModelBase<ITabControlField>
    {
        #region Public Constructors

        public TabControlViewModel(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, ITabControlField field, FormViewModel childForm)
            : base(browserCapabilities, httpSettings, field)
        {
            Attributes.CssStyle[HtmlTextWriterStyle.Left] = field.Left + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Top] = field.Top + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Width] = field.Width + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Height] = field.Height + "px";

            // TabPages is deferred, so each enumeration, including the one inside
            // TotalWidthOfTabButtons, builds fresh TabPageViewModel instances and measures their
            // captions again.
            TabPages = (from innerField in Field.TabPages
                        select new { innerField, tabPage = innerField } into c where c.tabPage.Visible select new TabPageViewModel(BrowserCapabilities, Settings, c.tabPage, c.tabPage.Index == Field.ActivePageIndex, childForm));

            TabsAttributeCollection = new AttributeCollection(new StateBag());
            TabsAttributeCollection.AppendCssClass("tabs");
            // For example, three visible tabs with button widths 38, 52 and 60 give "150px".
            // Hidden pages are left out of the sum because TabPages already excludes them.
            TabsAttributeCollection.CssStyle[HtmlTextWriterStyle.Width] = TotalWidthOfTabButtons + "px";

            PagesAttributeCollection = new AttributeCollection(new StateBag());
            PagesAttributeCollection.AppendCssClass("pages");

            Attributes.CssStyle.ApplyFont(field);

            // The enum member name is lowercased to form the data-alignment value.
            Attributes["data-alignment"] = Field.Alignment.ToString().ToLower();

            if (field.Enabled)
            {
                SetEvents();
            }
            else
            {
                Attributes["unselectable"] = "on";
                Attributes.Disabled();
            }
        }

        #endregion Public Constructors

        #region Public Properties

        public IEnumerable<TabPageViewModel> TabPages { get; }

        public int TotalWidthOfTabButtons
        {
            get
            {
                // Each call enumerates TabPages again, so the width is recomputed from newly
                // created page view models.
                return TabPages.Sum(tabPage => tabPage.TabButtonWidth);
            }
        }

        public AttributeCollection TabsAttributeCollection { get; private set; }

        public AttributeCollection PagesAttributeCollection { get; private set; }

        #endregion Public Properties

        #region Private Methods

        private void SetEvents()
        {
            SetClickEvents(Attributes);
            SetMouseEvents(Attributes);

            // Each selection event is appended only when the field's OnSelChanged or OnSelChanging
            // value is not empty.
            Field.OnSelChanged.CallActionWhenNotEmpty(() => Attributes.AppendEvent("selchanged"));
            Field.OnSelChanging.CallActionWhenNotEmpty(() => Attributes.AppendEvent("selchanging"));
        }

        #endregion Private Methods
    }
}
