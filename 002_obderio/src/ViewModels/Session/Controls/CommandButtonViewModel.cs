/*
 * Builds the view model for a command button that can show a picture, a caption or both. The
 * constructor tags the outer Attributes with a content-kind class, creates ButtonAttributes,
 * ButtonSpanAttributes and ButtonImageAttributes, then runs Initialise, which fans out to helpers
 * for colour, picture, alignment, font, border, position and word wrap before event hooks are
 * attached. The picture properties choose enabled or disabled images through ExtractImage, and
 * EmitImage and EmitText decide which parts are rendered and which helpers run. Caption encoding
 * and mnemonic handling work as in the check box view model.
 */
using System;
using System.Diagnostics;
using System.Web;
using System.Web.UI;
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Extensions;
using obderio.Web.Configuration;
using obderio.Web.Helpers;

namespace obderio.ViewModels.Session.Controls
{
    public class CommandButtonViewModel : FieldViewModelBase<ICommandButtonField>
    {
        /// <summary>
        /// Receives the category class, type, tab index, background, back style, border, some
        /// alignment classes and the event hooks.
        /// </summary>
        public AttributeCollection ButtonAttributes { get; private set; }

        /// <summary>
        /// Receives foreground colour, font, text style, blink, wrapping, most alignment classes
        /// and the unselectable or disabled markers.
        /// </summary>
        public AttributeCollection ButtonSpanAttributes { get; private set; }

        /// <summary>
        /// Receives picture offset, opacity and colour; left empty when EmitImage is false.
        /// </summary>
        public AttributeCollection ButtonImageAttributes { get; private set; }

        /// <summary>
        /// Enabled buttons ask ExtractImage for the Picture property with
        /// PictureBoxViewModel.ImageNone as the third argument; disabled buttons return
        /// DisabledPicture instead, so Picture never yields the enabled image on a disabled button.
        /// </summary>
        public string Picture
        {
            get
            {
                if (Enabled)
                    return this.ExtractImage("Picture", string.Empty, PictureBoxViewModel.ImageNone);
                else
                    // but if the button is disabled then use the disable picture
                    return this.DisabledPicture;
            }
        }

        /// <summary>
        /// Passes the current Picture as ExtractImage's second argument, so on a disabled button
        /// that argument is already the disabled picture.
        /// </summary>
        public string HoverPicture
        {
            get { return this.ExtractImage("HoverPicture", this.Picture, ""); }
        }

        public string DownPicture
        {
            get { return this.ExtractImage("DownPicture", this.Picture, ""); }
        }

        public string DisabledPicture
        {
            get { return this.ExtractImage("DisabledPicture", "", ""); }
        }

        public bool BuddyHandlerInstalled
        {
            get { return !string.IsNullOrWhiteSpace(((IBuddyFacet)Field).BuddyControl); }
        }

        /// <summary>
        /// Enabled: true if any of Picture, DownPicture or HoverPicture is non-blank. Disabled:
        /// true only if DisabledPicture is non-blank, so a disabled button with only a normal
        /// picture renders no image.
        /// </summary>
        public bool EmitImage
        {
            get
            {
                if (Field.Enabled)
                {
                    return !string.IsNullOrWhiteSpace(Field.Picture) || !string.IsNullOrWhiteSpace(Field.DownPicture) || !string.IsNullOrWhiteSpace(Field.HoverPicture);
                }
                else
                {
                    return !string.IsNullOrWhiteSpace(Field.DisabledPicture);
                }
            }
        }

        public bool EmitText
        {
            get
            {
                // Uses IsNullOrEmpty, unlike the whitespace checks elsewhere, so a caption of
                // spaces still counts as text and yields textonly or imageandtext.
                return !string.IsNullOrEmpty(((ICaptionFacet)Field).Caption);
            }
        }

        /// <summary>
        /// The caption is always HTML-encoded, with the mnemonic helper doing the encoding when
        /// UseMnemonic is set.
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
            // Always throws; renderers read HtmlText.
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
                if (!UseMnemonic)
                {
                    return string.Empty;
                }

                return HtmlStringHelper.GetMnumonic(((ICaptionFacet)Field).Caption);
            }
        }

        public CommandButtonViewModel(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, ICommandButtonField field) : base(browserCapabilities, httpSettings, field)
        {
            // At most one content class is added, with imageandtext taking priority; a button with
            // neither image nor caption gets none.
            if (this.EmitImage && this.EmitText)
            {
                this.Attributes.AppendCssClass("imageandtext");
            }
            else if (this.EmitImage)
            {
                this.Attributes.AppendCssClass("imageonly");
            }
            else if (this.EmitText)
            {
                this.Attributes.AppendCssClass("textonly");
            }

            this.Attributes.SetToolTip(this.Field.ToolTipText);
            // The three collections must exist before Initialise runs, because it and its helpers
            // write into all of them; calling it earlier would dereference null properties.
            ButtonAttributes = new AttributeCollection(new StateBag());
            ButtonAttributes.AppendCssClass(((IField)this.Field).CssDisplayCategoryName);
            ButtonImageAttributes = new AttributeCollection(new StateBag());
            ButtonSpanAttributes = new AttributeCollection(new StateBag());
            // type=button keeps the HTML button from acting as a form submit button.
            ButtonAttributes["type"] = "button";
            ButtonAttributes.ApplyTabIndex(Field);
            Initialise();
            if (this.Field.Blink)
            {
                ButtonSpanAttributes.AppendCssClass("blink");
            }

            // The span is made unselectable when a click should not take focus or the button is
            // disabled.
            if (!this.Field.TakeFocusOnClick || !((IField)this.Field).Enabled)
            {
                this.ButtonSpanAttributes["unselectable"] = "on";
            }

            // For an enabled button, buddy replaces click when a BuddyControl is named, otherwise
            // click is added only for a non-blank OnClick, and mouse and focus events go onto
            // ButtonAttributes either way. A disabled button gets no hooks and its span is marked
            // disabled instead.
            if (((IField)this.Field).Enabled)
            {
                if (!string.IsNullOrWhiteSpace(((IBuddyFacet)Field).BuddyControl))
                {
                    ButtonAttributes.AppendEvent("buddy");
                }
                else if (!string.IsNullOrWhiteSpace(this.Field.OnClick))
                {
                    ButtonAttributes.AppendEvent("click");
                }

                SetMouseEvents(ButtonAttributes);
                SetFocusEvents(ButtonAttributes);
            }
            else
            {
                ButtonSpanAttributes.Disabled();
            }
        }

        /// <summary>
        /// Styles the button once at construction. Background colour is skipped for a transparent
        /// back style but ApplyBackStyle runs regardless, and picture styling runs only when
        /// EmitImage is true. Position and size go on the outer Attributes; everything else goes on
        /// the inner collections.
        /// </summary>
        private void Initialise()
        {
            ((CssStyleCollection)ButtonSpanAttributes.CssStyle).ApplyForegroundColor(Field);
            if (((IBackColorFacet)Field).BackStyle != BackStyle.Transparent)
            {
                ((CssStyleCollection)ButtonAttributes.CssStyle).ApplyBackgroundColor(Field);
            }

            ButtonAttributes.ApplyBackStyle(((IBackColorFacet)Field).BackStyle);
            if (EmitImage)
            {
                SetPicture();
            }

            SetAlignment();
            ((CssStyleCollection)ButtonSpanAttributes.CssStyle).ApplyFont(Field);
            SetBorder();
            ((CssStyleCollection)ButtonSpanAttributes.CssStyle).SetTextStyle(Field);
            Attributes.CssStyle["left"] = Field.Left + "px";
            Attributes.CssStyle["top"] = Field.Top + "px";
            Attributes.CssStyle["width"] = Field.Width + "px";
            Attributes.CssStyle["height"] = Field.Height + "px";
            SetWordWrap();
        }

        private void SetWordWrap()
        {
            // Only turns wrapping off; with WordWrap true no white-space rule is written.
            if (!Field.WordWrap)
            {
                ButtonSpanAttributes.CssStyle["white-space"] = "nowrap";
            }
        }

        private void SetPicture()
        {
            SetPictureAlignment();
            SetPictureOpacity();
            SetPictureColor();
        }

        /// <summary>
        /// Hyperlink buttons inset the picture 4px from top and left, others place it at 0px.
        /// IsHyperlink is compared with true, so null is treated like false.
        /// </summary>
        private void SetPictureAlignment()
        {
            if (Field.IsHyperlink == true)
            {
                ButtonImageAttributes.CssStyle["left"] = "4px";
                ButtonImageAttributes.CssStyle["top"] = "4px";
            }
            else
            {
                ButtonImageAttributes.CssStyle["left"] = "0px";
                ButtonImageAttributes.CssStyle["top"] = "0px";
            }
        }

        /// <summary>
        /// Opacity is written only when the field holds an explicit value for it, so a default
        /// leaves no CSS; SetPictureColor follows the same rule.
        /// </summary>
        private void SetPictureOpacity()
        {
            if (((IObjectAccessor)Field).HasPropertyValue("PictureOpacity"))
            {
                ((CssStyleCollection)ButtonImageAttributes.CssStyle).SetPictureOpacity(BrowserCapabilities, Field.PictureOpacity);
            }
        }

        private void SetPictureColor()
        {
            if (((IObjectAccessor)Field).HasPropertyValue("PictureColor"))
            {
                ((CssStyleCollection)ButtonImageAttributes.CssStyle).SetPictureColor(BrowserCapabilities, Field.PictureColor);
            }
        }

        /// <summary>
        /// Turns the field's text alignment, adjusted for an actual-size picture, into
        /// look-pushbutton-align CSS classes; unsupported values only write a trace line.
        /// </summary>
        private void SetAlignment()
        {
            Alignment pictureTextAlign = Field.Alignment;
            // With an actual-size picture, the text goes to the side opposite the picture: a
            // TopLeft picture gives BottomRight text, RightMiddle gives LeftCenter, and so on.
            // Picture alignments without a case are traced, and the field's own Alignment stays.
            if (Field.PictureSize == PictureSize.Actual && EmitImage)
            {
                switch (Field.PictureAlignment)
                {
                    case PictureAlignment.TopLeft:
                        pictureTextAlign = Alignment.BottomRight;
                        break;
                    case PictureAlignment.TopCenter:
                        pictureTextAlign = Alignment.BottomCenter;
                        break;
                    case PictureAlignment.TopRight:
                        pictureTextAlign = Alignment.BottomLeft;
                        break;
                    case PictureAlignment.RightTop:
                        pictureTextAlign = Alignment.LeftTop;
                        break;
                    case PictureAlignment.RightMiddle:
                        pictureTextAlign = Alignment.LeftCenter;
                        break;
                    case PictureAlignment.RightBottom:
                        pictureTextAlign = Alignment.LeftBottom;
                        break;
                    case PictureAlignment.BottomLeft:
                        pictureTextAlign = Alignment.TopRight;
                        break;
                    case PictureAlignment.BottomCenter:
                        pictureTextAlign = Alignment.TopCenter;
                        break;
                    case PictureAlignment.BottomRight:
                        pictureTextAlign = Alignment.TopLeft;
                        break;
                    default:
                        Trace.WriteLine("Button - Unsupported picture alignment");
                        break;
                }
            }

            // Classes naming both a vertical and a horizontal position go on the span and
            // horizontal-only classes go on the button; TopCenter, BottomCenter and Numeric add a
            // centring class to the button as well.
            switch (pictureTextAlign)
            {
                case Alignment.TopLeft:
                    ButtonSpanAttributes.AppendCssClass("look-pushbutton-align-top-left");
                    break;
                case Alignment.TopCenter:
                    ButtonSpanAttributes.AppendCssClass("look-pushbutton-align-top-center");
                    ButtonAttributes.AppendCssClass("look-pushbutton-align-center");
                    break;
                case Alignment.TopRight:
                    ButtonSpanAttributes.AppendCssClass("look-pushbutton-align-top-right");
                    break;
                case Alignment.LeftBottom:
                    ButtonAttributes.AppendCssClass("look-pushbutton-align-left");
                    break;
                // LeftCenter falls back to the field's own Alignment. Example: Field.Alignment
                // TopLeft with an actual-size picture at RightMiddle arrives here as LeftCenter,
                // and the inner switch adds look-pushbutton-align-top-left to the span. Alignments
                // without a case add no class.
                case Alignment.LeftCenter:
                    switch (Field.Alignment)
                    {
                        case Alignment.TopLeft:
                            ButtonSpanAttributes.AppendCssClass("look-pushbutton-align-top-left");
                            break;
                        case Alignment.TopCenter:
                            ButtonSpanAttributes.AppendCssClass("look-pushbutton-align-top-center");
                            break;
                        case Alignment.TopRight:
                            ButtonSpanAttributes.AppendCssClass("look-pushbutton-align-top-right");
                            break;
                        case Alignment.LeftBottom:
                            ButtonAttributes.AppendCssClass("look-pushbutton-align-left");
                            break;
                        case Alignment.LeftCenter:
                            ButtonAttributes.AppendCssClass("look-pushbutton-align-center");
                            break;
                        case Alignment.LeftTop:
                            ButtonAttributes.AppendCssClass("look-pushbutton-align-right");
                            break;
                        case Alignment.BottomLeft:
                            ButtonSpanAttributes.AppendCssClass("look-pushbutton-align-bottom-left");
                            break;
                        case Alignment.BottomCenter:
                            ButtonSpanAttributes.AppendCssClass("look-pushbutton-align-bottom-center");
                            break;
                        case Alignment.BottomRight:
                            ButtonSpanAttributes.AppendCssClass("look-pushbutton-align-bottom-right");
                            break;
                    }
                    break;
                case Alignment.LeftTop:
                    ButtonAttributes.AppendCssClass("look-pushbutton-align-right");
                    break;
                case Alignment.BottomLeft:
                    ButtonSpanAttributes.AppendCssClass("look-pushbutton-align-bottom-left");
                    break;
                case Alignment.BottomCenter:
                    ButtonSpanAttributes.AppendCssClass("look-pushbutton-align-bottom-center");
                    ButtonAttributes.AppendCssClass("look-pushbutton-align-center");
                    break;
                case Alignment.BottomRight:
                    ButtonSpanAttributes.AppendCssClass("look-pushbutton-align-bottom-right");
                    break;
                case Alignment.Numeric:
                    ButtonSpanAttributes.AppendCssClass("look-pushbutton-align-numeric");
                    ButtonAttributes.AppendCssClass("look-pushbutton-align-center");
                    break;
                default:
                    Trace.WriteLine("Button - Unsupported alignment type.");
                    break;
            }
        }

        /// <summary>
        /// Writes border CSS onto ButtonAttributes. A zero BorderWidth forces style None, so
        /// border-style none is written whatever GetBorderStyle would return. Solid always writes
        /// width and style, using the field's width even when it is not explicitly set; Dotted and
        /// Raised write width only when set and leave border-style alone; Sunken writes width and
        /// colour when set. Example: width 2, Solid and a set colour give border-width 2px,
        /// border-style solid and that colour.
        /// </summary>
        private void SetBorder()
        {
            bool hasBorderWidth = ((IObjectAccessor)Field).HasPropertyValue("BorderWidth");
            int borderWidth = Field.BorderWidth;
            bool hasBorderColor = ((IObjectAccessor)Field).HasPropertyValue("BorderColor");
            // Stays empty unless a colour is set; only the Solid and Sunken cases read it.
            string htmlBorderColor = "";
            if (hasBorderColor)
            {
                htmlBorderColor = Field.BorderColor.ToHtmlColorString();
            }

            BorderStyle borderStyle = BorderStyle.None;
            if (borderWidth != 0)
            {
                borderStyle = Field.GetBorderStyle();
            }

            switch (borderStyle)
            {
                case BorderStyle.None:
                    this.ButtonAttributes.CssStyle["border-style"] = "none";
                    break;
                case BorderStyle.Dotted:
                    if (hasBorderWidth)
                    {
                        this.ButtonAttributes.CssStyle[HtmlTextWriterStyle.BorderWidth] = Convert.ToString(borderWidth) + "px";
                    }
                    break;
                case BorderStyle.Solid:
                    this.ButtonAttributes.CssStyle[HtmlTextWriterStyle.BorderWidth] = Convert.ToString(borderWidth) + "px";
                    this.ButtonAttributes.CssStyle["border-style"] = "solid";
                    if (hasBorderColor)
                    {
                        this.ButtonAttributes.CssStyle["border-color"] = htmlBorderColor;
                    }

                    break;
                case BorderStyle.Raised:
                    if (hasBorderWidth)
                    {
                        this.ButtonAttributes.CssStyle[HtmlTextWriterStyle.BorderWidth] = Convert.ToString(borderWidth) + "px";
                    }

                    break;
                case BorderStyle.Sunken:
                    if (hasBorderWidth)
                    {
                        this.ButtonAttributes.CssStyle[HtmlTextWriterStyle.BorderWidth] = Convert.ToString(borderWidth) + "px";
                    }

                    if (hasBorderColor)
                    {
                        this.ButtonAttributes.CssStyle["border-color"] = htmlBorderColor;
                    }

                    break;
                default:
                    Trace.WriteLine("Button - Unsupported borderstyle type.");
                    break;
            }
        }
    }
}
