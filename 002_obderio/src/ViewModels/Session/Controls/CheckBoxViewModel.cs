/*
 * Builds the view model for a three-state check box field. The constructor reads layout, colour,
 * font, border, tooltip and handler settings from the field and writes them into three attribute
 * collections: the inherited Attributes gets position, size, background, border and tooltip;
 * CheckBoxAttributes gets tab index, disabled state and focus hooks; SpanAttributes gets
 * foreground colour, font, text style, blink and unselectable. The style strings are computed once
 * there, while the properties read the field each time to expose the check state, the encoded
 * caption and the mnemonic.
 */
using System;
using System.Web.UI;
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Extensions;
using obderio.Web.Configuration;
using obderio.Web.Helpers;
using System.Web;

namespace obderio.ViewModels.Session.Controls
{
    public class CheckBoxViewModel : FieldViewModelBase<ICheckBoxField>
    {
        /// <summary>
        /// Property id handed to HasPropertyValue; the background colour is applied only when the
        /// field reports a value for it.
        /// </summary>
        private const ushort BackColorPropertyId = 106;

        /// <summary>
        /// Maps the nullable check state to a number: true gives 1, false gives 0, and null
        /// (indeterminate) gives 2.
        /// </summary>
        public int CheckValue
        {
            get
            {
                if (Field.IsChecked == true)
                {
                    return 1;
                }
                else if (Field.IsChecked == false)
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }
        }

        public bool Checked
        {
            get
            {
                return Field.IsChecked == true;
            }
        }

        /// <summary>
        /// True only when IsChecked is null, the same case in which CheckValue returns 2.
        /// </summary>
        public bool Indetermite
        {
            get
            {
                return Field.IsChecked == null;
            }
        }

        public bool BuddyHandlerInstalled
        {
            get
            {
                // A blank or whitespace-only BuddyControl name counts as no buddy.
                return !string.IsNullOrWhiteSpace(((IBuddyFacet)Field).BuddyControl);
            }
        }

        public AttributeCollection CheckBoxAttributes { get; }

        public AttributeCollection SpanAttributes { get; }

        /// <summary>
        /// The caption is HTML-encoded on both paths; with mnemonics on, HtmlStringHelper does the
        /// encoding and is given HttpUtility.HtmlEncode as its encoder.
        /// </summary>
        public override HtmlString HtmlText
        {
            get
            {
                if (UseMnemonic)
                {
                    return new HtmlString(HtmlStringHelper.EncodeTextWithMnumonic(((ICaptionFacet)Field).Caption, HttpUtility.HtmlEncode));
                }
                else
                {
                    return new HtmlString(HttpUtility.HtmlEncode(((ICaptionFacet)Field).Caption));
                }
            }
        }

        public override bool RawText
        {
            get
            {
                return true;
            }
        }

        public override string Text
        {
            // Reading Text always throws, so renderers must use HtmlText.
            get { throw new InvalidOperationException("Use the 'HtmlText' property."); }
        }

        public bool UseMnemonic
        {
            get
            {
                return Field.UseMnemonic;
            }
        }

        public string Mnemonic
        {
            get
            {
                // Returns an empty string rather than null when mnemonics are off.
                if (!UseMnemonic)
                {
                    return string.Empty;
                }

                return HtmlStringHelper.GetMnumonic(((ICaptionFacet)Field).Caption);
            }
        }

        public CheckBoxViewModel(System.Web.HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, ICheckBoxField field) : base(browserCapabilities, httpSettings, field)
        {
            Attributes.AppendCssClass(((IField)Field).CssDisplayCategoryName);
            CheckBoxAttributes = new AttributeCollection(new StateBag());
            SpanAttributes = new AttributeCollection(new StateBag());
            CheckBoxAttributes.ApplyTabIndex(Field);
            SpanAttributes.CssStyle.ApplyForegroundColor(Field);
            // A transparent back style takes precedence: the look-transparent class is added and
            // any background colour the field holds is ignored.
            if (((IBackColorFacet)Field).BackStyle == BackStyle.Transparent)
            {
                Attributes.AppendCssClass("look-transparent");
            }
            else if (((IObjectAccessor)Field).HasPropertyValue(BackColorPropertyId))
            {
                Attributes.CssStyle.ApplyBackgroundColor(Field);
            }

            SpanAttributes.CssStyle.ApplyFont(Field);
            Attributes.CssStyle.SetBorder(Field);
            SpanAttributes.CssStyle.SetTextStyle(Field);
            Attributes.SetToolTip(Field.ToolTipText);
            // Position and size are absolute pixel values; height doubles as line-height and width
            // as max-width, so a field 20 high and 80 wide gets height and line-height 20px and
            // width and max-width 80px.
            Attributes.CssStyle["left"] = Field.Left + "px";
            Attributes.CssStyle["top"] = Field.Top + "px";
            Attributes.CssStyle["width"] = Field.Width + "px";
            Attributes.CssStyle["max-width"] = Field.Width + "px";
            Attributes.CssStyle["height"] = Field.Height + "px";
            Attributes.CssStyle["line-height"] = Field.Height + "px";
            if (Field.Blink)
            {
                SpanAttributes.AppendCssClass("blink");
            }

            if (!((IField)Field).Enabled)
            {
                CheckBoxAttributes.Disabled();
            }

            // The caption span is marked unselectable when a click should not take focus or the
            // field is disabled.
            if (!Field.TakeFocusOnClick || !((IField)Field).Enabled)
            {
                SpanAttributes["unselectable"] = "on";
            }

            // Event hooks are added only for an enabled field. autoenter excludes click; otherwise
            // click is added when any of OnClick, OnChange or BuddyControl is non-blank.
            if (((IField)Field).Enabled)
            {
                if (((IField)Field).IsAutoEnter)
                {
                    Attributes.AppendEvent("autoenter");
                }
                else if (!string.IsNullOrWhiteSpace(Field.OnClick) || !string.IsNullOrWhiteSpace(Field.OnChange) || !string.IsNullOrWhiteSpace(((IBuddyFacet)Field).BuddyControl))
                {
                    Attributes.AppendEvent("click");
                }

                if (!string.IsNullOrWhiteSpace(Field.OnGotFocus))
                {
                    CheckBoxAttributes.AppendEvent("gotfocus");
                }

                // This tests OnLostFocus, so the lostfocus hook follows the
                // lost-focus handler.
                if (!string.IsNullOrWhiteSpace(OnLostFocus))
                {
                    CheckBoxAttributes.AppendEvent("lostfocus");
                }
            }
        }
    }
}
