/*
 * Builds the render attributes for a frame (group box) control. The attributes are split across
 * four collections: `Attributes` for the outer box, `FrameAttributes` for the bordered frame
 * element, `LegendAttributes` for the caption, and `ImageAttributes` for the picture. The caption
 * is exposed only as encoded HTML through `HtmlText`, optionally with a mnemonic. `MnemonicField`
 * resolves that mnemonic to the next control in tab order. The frame style decides which element
 * carries the border and whether picture styling applies.
 */
using System;
using System.Diagnostics;
using System.Web;
using System.Web.UI;
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using obderio.Web.Helpers;

namespace obderio.ViewModels.Session.Controls
{
    /// <summary>
    /// Provides data binding for a .Net frame control to the corresponding database frame control.
    /// </summary>
    public class FrameViewModel : FieldViewModelBase<IFrameField>
    {
        public AttributeCollection FrameAttributes { get; private set; }
        public AttributeCollection LegendAttributes { get; private set; }
        public AttributeCollection ImageAttributes { get; private set; }

        public string BackgroundPicture
        {
            // The background picture comes only from the field's Picture property, with no
            // settings or default fallback.
            get { return ExtractImage("Picture"); }
        }
        public override HtmlString HtmlText
        {
            // The caption is always HTML-encoded. With mnemonics on, `EncodeTextWithMnumonic`
            // receives `HttpUtility.HtmlEncode` as its encoder and marks the mnemonic character.
            get { return new HtmlString(UseMnemonic ? HtmlStringHelper.EncodeTextWithMnumonic(Field.Caption, HttpUtility.HtmlEncode) : HttpUtility.HtmlEncode(Field.Caption)); }
        }
        
        public override bool RawText
        {
            get { return true; }
        }
        public override string Text
        {
            get
            {
                // The caption is available only through `HtmlText`, so any use of the plain Text
                // property fails immediately.
                throw new InvalidOperationException("Use the 'HtmlText' property.");
            }
        }
        public bool UseMnemonic
        {
            get { return Field.UseMnemonic; }
        }
        public string Mnemonic
        {
            get { return UseMnemonic ? HtmlStringHelper.GetMnumonic(Field.Caption) : string.Empty; }
        }
        public IField MnemonicField
        {
            // This is recomputed on every access by scanning the screen's controls. It returns
            // null when mnemonics are off, or when no control has a suitable TabIndex.
            get { return (UseMnemonic) ? FindNextControlInTabOrder(Field) : null; }
        }

        public FrameViewModel(System.Web.HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, IFrameField field) : base(browserCapabilities, httpSettings, field)
        {
            // Setup attributes from parent
            Attributes.AppendCssClass(Field.CssDisplayCategoryName);
            Attributes.CssStyle.ApplyForegroundColor(Field);
            Attributes.CssStyle.ApplyBackgroundColor(Field);
            // Colors, back style, tooltip and font go on the outer box, while the caption's text
            // style goes on the legend.
            Attributes.ApplyBackStyle(Field.BackStyle);
            Attributes.SetToolTip(Field.ToolTipText);
            FrameAttributes = new AttributeCollection(new StateBag());
            LegendAttributes = new AttributeCollection(new StateBag());
            ImageAttributes = new AttributeCollection(new StateBag());
            Attributes.CssStyle.ApplyFont(Field);
            // `SetStyle` writes into `FrameAttributes` and `ImageAttributes`, so it must run after
            // both are created.
            SetStyle();
            LegendAttributes.CssStyle.SetTextStyle(Field);       


            // Setup attributes from children
            Attributes.CssStyle[HtmlTextWriterStyle.Left] = Field.Left + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Top] = Field.Top + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Width] = Field.Width + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Height] = Field.Height + "px";


            // Blinking applies only to the caption, not to the whole frame.
            if (Field.Blink)
            {
                LegendAttributes.AppendCssClass("blink");
            }

            // Focus events are attached to the outer box only when the field is enabled. A
            // disabled frame already has its outer box marked by the base constructor, and here
            // the legend is also made unselectable and disabled.
            if (Field.Enabled)
            {
                SetFocusEvents(Attributes);
            }
            else
            {
                LegendAttributes["unselectable"] = "on";
                LegendAttributes.Disabled();
            }     
        }

        /// <summary>
        /// Area puts the border on the frame element. Separator puts it on the outer box, removes
        /// the frame element's border, and styles the picture only when the Picture property is
        /// set. Absolute positioning needs both PictureAlignment and PictureSize set. Opacity and
        /// color depend on their own properties and on the browser capabilities. Any other style is
        /// only traced and gets no border.
        /// </summary>
        private void SetStyle()
        {
            switch (Field.Style)
            {
                case FrameStyle.Area:
                    FrameAttributes.CssStyle.SetBorder(Field);
                    break;
                case FrameStyle.Separator:
                    Attributes.CssStyle.SetBorder(Field);
                    FrameAttributes.CssStyle[HtmlTextWriterStyle.BorderStyle] = "none";
                    if (Field.HasPropertyValue("Picture"))
                    {
                        if (Field.HasPropertyValue("PictureAlignment") && Field.HasPropertyValue("PictureSize"))
                        {
                            ImageAttributes.CssStyle[HtmlTextWriterStyle.Position] = "absolute";
                        }
                        if (Field.HasPropertyValue("PictureOpacity"))
                        {
                            ImageAttributes.CssStyle.SetPictureOpacity(BrowserCapabilities, Field.PictureOpacity);
                        }
                        if (Field.HasPropertyValue("PictureColor"))
                        {
                            ImageAttributes.CssStyle.SetPictureColor(BrowserCapabilities, Field.PictureColor);
                        }
                    }
                    break;
                default:
                    // An unsupported style leaves every collection without border styling.
                    Trace.WriteLine(@"FrameControl - Unsupported style type (frame style).");
                    break;
            }
        }
    }
}
