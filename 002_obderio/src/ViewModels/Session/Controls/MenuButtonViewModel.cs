/*
 * Builds the HTML attribute sets for a menu button: `Attributes` for the outer box (position,
 * size, colours, border, back style, events), `ImageAttributes` for its image, `SpanAttributes`
 * for the caption text, and `AnchorAttributes` for an optional hyperlink. Each image property is
 * resolved by `ExtractImage`, which is given a property name, a display setting and a built-in
 * default path. The tab index goes on the anchor when one is shown, and on the outer box
 * otherwise. Event hooks are added last, and only for an enabled button.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JetBrains.Annotations;
using ixrinia.Configuration;
using ixrinia.Fields;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using obderio.Web.Helpers;

namespace obderio.ViewModels.Session.Controls
{
    public class MenuButtonViewModel : FieldViewModelBase<IMenuButtonField>
    {
        #region Constants

        /// <summary>
        /// Built-in image paths, given to `ExtractImage` as its last argument. The hover and down
        /// states share one image.
        /// </summary>
        public const string DefaultMenuImage = "~/images/Menubulv.gif";
        public const string DefaultMenuHoverImage = "~/images/Menufocv.gif";
        public const string DefaultMenuDownImage = "~/images/Menufocv.gif";
        public const string DefaultMenuDisabledImage = "~/images/Menu_Disabled.gif";

        #endregion

        #region Internal Data

        public string Picture
        {
            get
            {
                // Only `Picture` changes with the enabled state. When disabled it returns
                // `DisabledPicture`; hover and down images are unaffected.
                return Enabled ? ExtractImage("Picture", Settings.Display.MenuNormal, DefaultMenuImage) : DisabledPicture;
            }
        }

        public string HoverPicture
        {
            get { return ExtractImage("HoverPicture", Settings.Display.MenuHover, DefaultMenuHoverImage); }
        }

        public string DownPicture
        {
            get { return ExtractImage("DownPicture", Settings.Display.MenuDown, DefaultMenuDownImage); }
        }

        public string DisabledPicture
        {
            get { return ExtractImage("DisabledPicture", Settings.Display.MenuDisabled, DefaultMenuDisabledImage); }
        }

        public bool BuddyHandlerInstalled
        {
            get { return !string.IsNullOrWhiteSpace(Field.BuddyControl); }
        }

        public bool AnchorHandlerInstalled
        {
            // Checks the raw Hyperlink, while `AnchorVisible` checks the resolved `AnchorUrl`. A
            // blank link resolves to an empty string, so the two agree. Both are false while a
            // buddy is set.
            get { return !BuddyHandlerInstalled && !string.IsNullOrWhiteSpace(Field.Hyperlink); }
        }

        public string AnchorUrl
        {
            get
            {
                // Absolute, well-formed URIs are returned as-is. Other non-blank values get a "~/"
                // prefix, e.g. "menu/a.htm" becomes "~/menu/a.htm". Blank gives an empty string.
                var url = Field.Hyperlink;
                
                switch (Uri.IsWellFormedUriString(url, UriKind.Absolute))
                {
                    case true: // if it's an absolute uri return it.
                        return url;
                    default: // otherwise prefix the root.
                        return string.IsNullOrWhiteSpace(url) ? string.Empty : "~/" + url;
                }
            }
        }

        public bool AnchorVisible
        {
            get { return !BuddyHandlerInstalled && !string.IsNullOrEmpty(AnchorUrl); }
        }

        public override HtmlString HtmlText
        {
            get
            {
                // Unlike the label, there is no path that allows HTML: the caption is always
                // HTML-encoded, with mnemonic handling when it is enabled.
                string html = UseMnemonic ? Field.Caption.EncodeTextWithMnumonic(HttpUtility.HtmlEncode) : HttpUtility.HtmlEncode(Field.Caption);
                return new HtmlString(html);
            }
        }

        public override bool RawText
        {
            get { return true; }
        }

        public override string Text
        {
            get { throw new InvalidOperationException("Use the 'HtmlText' property."); }
        }

        public bool UseMnemonic
        {
            get { return Field.UseMnemonic; }
        }

        public string Mnemonic
        {
            get
            {
                if (!UseMnemonic)
                    return string.Empty;

                return Field.Caption.GetMnumonic();
            }
        }

        public override string ToolTip
        {
            get { return Field.ToolTipText; }
        }

        public AttributeCollection ImageAttributes { get; private set; }

        public AttributeCollection SpanAttributes { get; private set; }
        
        public AttributeCollection AnchorAttributes { get; private set; }

        #endregion Internal Data

        public MenuButtonViewModel(
            HttpBrowserCapabilitiesBase browserCapabilities,
            [NotNull] IHttpSettings httpSettings,
			IMenuButtonField field)
            : base(browserCapabilities, httpSettings, field)
        {
            Attributes.AppendCssClass(Field.CssDisplayCategoryName);
            Attributes.SetToolTip(Field.ToolTipText);

            ImageAttributes = new AttributeCollection(new StateBag());
            SpanAttributes = new AttributeCollection(new StateBag());
            AnchorAttributes = new AttributeCollection(new StateBag());

            // The tab index goes on whichever element will take keyboard focus: the anchor when
            // there is a link, otherwise the outer box.
            if (AnchorVisible)
            {
                AnchorAttributes.Add("href", AnchorUrl);
                AnchorAttributes.ApplyTabIndex(Field);
            }
            else
            {
                Attributes.ApplyTabIndex(Field);
            }

            // The image height follows the caption font size, e.g. a font size of 12 gives an
            // image 12px high.
            ImageAttributes.CssStyle[HtmlTextWriterStyle.Height] = Field.Layout.FontSize + "px";

            Attributes.CssStyle.ApplyBackgroundColor(Field);
            Attributes.CssStyle.ApplyForegroundColor(Field);

            // Both a button that does not take focus on click and a disabled button mark the span
            // unselectable. Only the disabled case also marks it disabled.
            if (!Field.TakeFocusOnClick)
                SpanAttributes["unselectable"] = "on";

            if (!Field.Enabled)
            {
                SpanAttributes["unselectable"] = "on";
                SpanAttributes.Disabled();
            }

            SpanAttributes.CssStyle.ApplyFont(Field);
            SpanAttributes.CssStyle.SetTextStyle(Field);

            if (Field.Blink)
                SpanAttributes.AppendCssClass("blink");

            Attributes.CssStyle.SetBorder(Field);

            Attributes.CssStyle[HtmlTextWriterStyle.Left] = Field.Left + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Top] = Field.Top + "px";
            // A width of -1 means no width style is written.
            if (Field.Width != -1)
                Attributes.CssStyle[HtmlTextWriterStyle.Width] = Field.Width + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Height] = Field.Height + "px";
            Attributes.CssStyle["max-width"] = Field.Width + "px";
            Attributes.ApplyBackStyle(Field.BackStyle);

            SetEvents();
        }
        
        private void SetEvents()
        {
            // Disabled buttons get no event hooks.
            if (!Enabled)
              return;

            if (BuddyHandlerInstalled)
            {
                Attributes.AppendEvent("buddy");
            }
            // The click event is added only when neither a buddy nor a hyperlink handles the
            // click. Mouse and focus events are always placed on the outer box.
            if (!BuddyHandlerInstalled && !AnchorHandlerInstalled)
            {
                SetClickEvent(Attributes);
            }
            SetMouseEvents(Attributes);
            SetFocusEvents(Attributes);
        }
    }
}
