/*
 * Builds the HTML attribute sets that render a label field: `Attributes` for the outer box
 * (position, size, colours, border, text-align, click and focus events), `SpanAttributes` for the
 * inner text (font, text style, blink, wrapping, vertical-align, disabled state, change and mouse
 * events) and `AnchorAttributes` for an optional hyperlink. The constructor fills them in a fixed
 * order: CSS class and tooltip, the anchor href, the width decision, position through `Create`,
 * styling through `Initialise`, and event hooks last. `m_Width` is set in the constructor before
 * `Initialise` runs, because `SetWordWrap` reads it again. Callers must read the caption through
 * `HtmlText`, because `Text` throws.
 */
using System;
using System.Diagnostics;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using JetBrains.Annotations;
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using obderio.Web.Helpers;

namespace obderio.ViewModels.Session.Controls
{
    public class LabelViewModel : FieldViewModelBase<ILabelField>
    {
        /// <summary>
        /// Stays null unless the field has an explicit Width, a non-MiddleLeft alignment, a
        /// BackColor or a BorderStyle. While null, neither `Create` nor `SetWordWrap` writes any
        /// width style.
        /// </summary>
        private readonly int? m_Width;

        #region Attributes

        /// <summary>
        /// True whenever BuddyControl is non-empty. A buddy hides the anchor and takes the place of
        /// the normal click events.
        /// </summary>
        public bool BuddyHandlerInstalled
        {
            get { return !string.IsNullOrEmpty(Field.BuddyControl); }
        }

        /// <summary>
        /// Each collection gets its own new StateBag, so styles written to the span, the anchor and
        /// the outer `Attributes` stay separate.
        /// </summary>
        public AttributeCollection SpanAttributes { get; private set; }

        public AttributeCollection AnchorAttributes { get; private set; }

        #endregion

        public override HtmlString HtmlText
        {
            get
            {
                string s;
                // AllowHtml is checked before mnemonics, so a caption that allows HTML is never
                // given mnemonic encoding.
                if (Field.AllowHtml)
                {
                    s = Field.Caption.BuildHtmlString(HtmlStringHelper.AllowHtml);
                }
                else
                {
                    s = UseMnemonic
                            ? Field.Caption.EncodeTextWithMnumonic(HtmlStringHelper.BuildHtmlString)
                            : Field.Caption.BuildHtmlString();
                }

                return new HtmlString(s);
            }
        }

        /// <summary>
        /// True because `HtmlText` already returns finished markup; `Text` throws so that nothing
        /// renders the caption a second time.
        /// </summary>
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
                // When mnemonics are off this returns an empty string, never null.
                if (!UseMnemonic)
                    return string.Empty;

                return Field.Caption.GetMnumonic();
            }
        }

        /// <summary>
        /// Null when mnemonics are off; otherwise the control found by
        /// FindNextControlInTabOrder for this label.
        /// </summary>
        public IField MnemonicField
        {
            get
            {
                return UseMnemonic
                           ? FindNextControlInTabOrder(Field)
                           : null;
            }
        }

        public string ToolTipText
        {
            get { return Field.ToolTipText; }
        }

        public string AnchorUrl
        {
            get
            {
                // Absolute, well-formed URIs are returned unchanged. Any other non-blank value is
                // made app-relative, e.g. "docs/a.htm" becomes "~/docs/a.htm". A null or blank
                // value gives an empty string.
                string url = Field.Hyperlink;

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
            // A buddy control wins over a hyperlink: with both set, no anchor is shown.
            get { return !BuddyHandlerInstalled && !string.IsNullOrEmpty(AnchorUrl); }
        }

        public LabelViewModel(
            HttpBrowserCapabilitiesBase browserCapabilities,
            IHttpSettings settings,
			ILabelField field)
            : base(browserCapabilities, settings, field)
        {
            Attributes.AppendCssClass(Field.CssDisplayCategoryName);
            Attributes.SetToolTip(Field.ToolTipText);

            SpanAttributes = new AttributeCollection(new StateBag());
            AnchorAttributes = new AttributeCollection(new StateBag());

            // The href is written only when the anchor will be shown, so a label with a buddy
            // never gets a link.
            if (AnchorVisible)
                AnchorAttributes.Add("href", AnchorUrl);

            // With none of these four properties set, the label gets no fixed width.
            if (Field.HasPropertyValue("Width")
                || Field.Alignment != Alignment.MiddleLeft
                || Field.HasPropertyValue("BackColor")
                || Field.HasPropertyValue("BorderStyle"))
            {
                m_Width = Field.Width;
            }

            Create(Field.Left, Field.Top, m_Width, Field.Height);

            Initialise();
            SetEvents();
        }

        /// <summary>
        /// Writes pixel positions onto the outer box. For example, (10, 20, 100, 15) gives left
        /// 10px, top 20px, width and max-width 100px, height 15px. A null width leaves out both
        /// width and max-width.
        /// </summary>
        public void Create(int left, int top, int? width, int height)
        {
            Attributes.CssStyle["left"] = left + "px";
            Attributes.CssStyle["top"] = top + "px";
            if (width != null)
            {
                Attributes.CssStyle["width"] = width.Value + "px";
                Attributes.CssStyle["max-width"] = width.Value + "px";
            }
            Attributes.CssStyle["height"] = height + "px";
        }

        private void Initialise()
        {
            Attributes.CssStyle.ApplyForegroundColor(Field);
            // Transparent back style only adds a CSS class and skips the background colour.
            // Otherwise a background colour is applied only when the field reports a value for
            // property 106.
            if (Field.BackStyle == BackStyle.Transparent)
            {
                Attributes.AppendCssClass("look-transparent");
            }
            else if (Field.HasPropertyValue((ushort)106))
                Attributes.CssStyle.ApplyBackgroundColor(Field);

            if (Field.Blink)
                SpanAttributes.AppendCssClass("blink");

            // Adds the hover class when a hover colour is used or when either an OnClick or an
            // OnDblClick script is present.
            if (Field.UseHoverColor || !string.IsNullOrWhiteSpace(Field.OnClick) || !string.IsNullOrWhiteSpace(Field.OnDblClick))
                Attributes.AppendCssClass("hover");

            SetAlignment();

            SpanAttributes.CssStyle.ApplyFont(Field);
            Attributes.CssStyle.SetBorder(Field);
            SpanAttributes.CssStyle.SetTextStyle(Field);
            SetTakeFocus();
            SetEnabled();
            SetWordWrap();
        }

        private void SetWordWrap()
        {
            // Runs only when WordWrap was set explicitly to false. The span is then kept on one
            // line and clipped to the field height, and to `m_Width` when a width was chosen.
            if (Field.HasPropertyValue("WordWrap") && !Field.WordWrap)
            {

                SpanAttributes.CssStyle["white-space"] = "nowrap";
                SpanAttributes.CssStyle["overflow"] = "hidden";

                if (m_Width != null)
                    SpanAttributes.CssStyle["width"] = m_Width.Value + "px";

                SpanAttributes.CssStyle["height"] = Field.Height + "px";
            }
        }

        private void SetVerticalAlignment(VerticalAlign verticalAlignent)
        {
            // VerticalAlign values other than Top, Middle and Bottom write nothing.
            switch (verticalAlignent)
            {
                case VerticalAlign.Top:
                    SpanAttributes.CssStyle["vertical-align"] = "top";
                    break;
                case VerticalAlign.Middle:
                    SpanAttributes.CssStyle["vertical-align"] = "middle";
                    break;
                case VerticalAlign.Bottom:
                    SpanAttributes.CssStyle["vertical-align"] = "bottom";
                    break;
            }
        }

        private void SetAlignment()
        {
            // The Left variants write no text-align, so the default alignment applies. CenterRight
            // is rendered the same as MiddleRight. Any other value is only traced.
            switch (Field.Alignment)
            {
                case Alignment.TopLeft:
                    SetVerticalAlignment(VerticalAlign.Top);
                    break;
                case Alignment.TopCenter:
                    SetVerticalAlignment(VerticalAlign.Top);
                    Attributes.CssStyle["text-align"] = "center";
                    break;
                case Alignment.TopRight:
                    SetVerticalAlignment(VerticalAlign.Top);
                    Attributes.CssStyle["text-align"] = "right";
                    break;
                case Alignment.MiddleLeft:
                    SetVerticalAlignment(VerticalAlign.Middle);
                    break;
                case Alignment.MiddleCenter:
                    SetVerticalAlignment(VerticalAlign.Middle);
                    Attributes.CssStyle["text-align"] = "center";
                    break;
                case Alignment.MiddleRight:
                    SetVerticalAlignment(VerticalAlign.Middle);
                    Attributes.CssStyle["text-align"] = "right";
                    break;
                case Alignment.BottomLeft:
                    SetVerticalAlignment(VerticalAlign.Bottom);
                    break;
                case Alignment.BottomCenter:
                    SetVerticalAlignment(VerticalAlign.Bottom);
                    Attributes.CssStyle["text-align"] = "center";
                    break;
                case Alignment.BottomRight:
                    SetVerticalAlignment(VerticalAlign.Bottom);
                    Attributes.CssStyle["text-align"] = "right";
                    break;
                case Alignment.CenterRight:
                    SetVerticalAlignment(VerticalAlign.Middle);
                    Attributes.CssStyle["text-align"] = "right";
                    break;
                default:
                    Trace.Write("Label - Unsupported alignment type.");
                    break;
            }
        }

        private void SetTakeFocus()
        {
            // When TakeFocusOnClick is false, the span is marked unselectable.
            if (Field.TakeFocusOnClick)
                return;

            SpanAttributes["unselectable"] = "on";
        }

        private void SetEnabled()
        {
            // An enabled label gets a tab index from its ZOrder: positive when TabStop is set,
            // negative otherwise. For example, ZOrder 4 gives 5 or -5.
            if (Enabled)
            {
                var zOrder = Field.ZOrder;
                if (Field.TabStop)
                    TabIndex = (short)(zOrder + 1);
                else
                    TabIndex = (short)(-(zOrder + 1));
                return;
            }

            // A disabled label gets no tab index; its span is marked disabled and unselectable
            // instead.
            SpanAttributes.Disabled();
            SpanAttributes["unselectable"] = "on";
        }

        private void SetEvents()
        {
            // Disabled labels get no event hooks at all.
            if (!Enabled)
            {
                return;
            }

            Field.BuddyControl.CallActionWhenNotEmpty(() => Attributes.AppendEvent("buddy"));
            SetChangeEvents(SpanAttributes);
            // Click events go on the outer box only when neither a buddy nor an anchor handles the
            // click. Change and mouse events go on the span, and focus events go on the outer box.
            if (!BuddyHandlerInstalled && !AnchorVisible)
            {
                SetClickEvents(Attributes);
            }
            SetFocusEvents(Attributes);
            SetMouseEvents(SpanAttributes);
        }
    }
}
