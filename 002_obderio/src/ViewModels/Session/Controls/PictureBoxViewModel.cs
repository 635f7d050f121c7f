/*
 * Builds the attribute sets for a picture box: `Attributes` for the outer box (background, border,
 * position, size, clickability, events), `ImageAttributes` for the image's opacity and colour, and
 * `AnchorAttributes` for an optional hyperlink. Each image property is resolved by `SelectedImage`
 * from the field's own value, with a fallback where one is given. A buddy control or an OnClick
 * script counts as a click handler; it hides the hyperlink and marks the box clickable. Event
 * hooks are added only for an enabled field.
 */
using System;
using System.Web;
using System.Web.UI;
using JetBrains.Annotations;
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Controllers;
using obderio.Web.Configuration;
using obderio.Web.Extensions;

namespace obderio.ViewModels.Session.Controls
{
    public class PictureBoxViewModel : FieldViewModelBase<IPictureBoxField>
    {
        /// <summary>
        /// CSS class added to the outer box whenever a click handler exists.
        /// </summary>
        public static readonly string CssClassClickable = "look-clickable";
        public static readonly string ImageNone = "~/images/None.gif";

        public AttributeCollection ImageAttributes { get; private set; }

        public AttributeCollection AnchorAttributes { get; private set; }
        
        #region Attributes

        public bool BuddyHandlerInstalled
        {
            get { return !string.IsNullOrWhiteSpace(Field.BuddyControl); }
        }

        public bool AnchorVisible
        {
            // A hyperlink is shown only when no buddy control and no OnClick script is present.
            get { return !string.IsNullOrEmpty(Field.Hyperlink) && !OnClickInstalled; }
        }

        public string AnchorUrl
        {
            get
            {
                // Absolute, well-formed URIs pass through unchanged. Other non-blank values get a
                // "~/" prefix, and blank gives an empty string.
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

        public bool OnClickInstalled
        {
            // Uses IsNullOrEmpty on BuddyControl, while `BuddyHandlerInstalled` uses
            // IsNullOrWhiteSpace. A whitespace-only buddy therefore counts here but not there.
            get { return !string.IsNullOrEmpty(Field.BuddyControl) || !string.IsNullOrEmpty(Field.OnClick); }
        }

        public string InternalPicture
        {
            get
            {
                // Falls back to `ImageNone` when the field's own picture is not selected.
                return SelectedImage(Field.Picture, ImageNone);
            }
            
        }

        public string Picture
        {
            get { return Enabled ? InternalPicture : DisabledPicture; }
        }

        public string HoverPicture
        {
            get
            {
                return SelectedImage(Field.HoverPicture);
            }
        }

        public string DownPicture
        {
            get
            {
                return SelectedImage(Field.DownPicture);
            }
        }

        public string DisabledPicture
        {
            get
            {
                // Falls back to `InternalPicture`, so a disabled box with no disabled image shows
                // its normal picture.
                return SelectedImage(Field.DisabledPicture, InternalPicture);
            }
        }

        public bool EmitImage
        {
            // Based on `Picture`, so it follows the enabled state. Opacity and colour styles are
            // written only when this is true.
            get { return !string.IsNullOrWhiteSpace(Picture); }
        }

        #endregion Attributes

        public PictureBoxViewModel(
            HttpBrowserCapabilitiesBase browserCapabilities,
            IHttpSettings httpSettings,
			IPictureBoxField field)
            : base(browserCapabilities, httpSettings, field)
        {
            Attributes.SetToolTip(Field.ToolTipText);

            ImageAttributes = new AttributeCollection(new StateBag());
            AnchorAttributes = new AttributeCollection(new StateBag());

            // A transparent box gets a CSS class and no colour. Otherwise the background colour is
            // always written.
            if (Field.BackStyle == BackStyle.Transparent)
            {
                Attributes.AppendCssClass("look-transparent");
            }
            else
            {
                Attributes.CssStyle["background-color"] = Field.BackColor.ToHtmlColorString();
            }

            if (OnClickInstalled)
                Attributes.AppendCssClass(CssClassClickable);
            
            if (EmitImage)
            {
                SetPictureOpacity();
                SetPictureColor();
            }
 
            Attributes.CssStyle.SetBorder(Field);
            if (!Field.TakeFocusOnClick)
                Attributes["unselectable"] = "on";

            // Disabled boxes are unselectable whatever the TakeFocusOnClick setting is.
            if (!Field.Enabled)
            {
                Attributes["unselectable"] = "on";
                Attributes.Disabled();
            }

            Attributes.CssStyle["left"] = Field.Left + "px";
            Attributes.CssStyle["top"] = Field.Top + "px";
            Attributes.CssStyle["width"] = Field.Width + "px";
            Attributes.CssStyle["height"] = Field.Height + "px";

            // Double-click is hooked for every enabled box. A buddy takes the place of the normal
            // click handler.
            if (Field.Enabled)
            {
                SetDoubleClickEvent(Attributes);
                if (BuddyHandlerInstalled)
                {
                    Field.BuddyControl.CallActionWhenNotEmpty(() => Attributes.AppendEvent("buddy"));
                    
                }
                else
                {
                    SetClickEvent(Attributes);
                }
                SetFocusEvents(Attributes);
                SetMouseEvents(Attributes);
                SetFocusEvents(Attributes);                
            }
        }

        private void SetPictureOpacity()
        {
            // Applied only when PictureOpacity was set explicitly. The browser capabilities are
            // passed on to the helper with the value.
            if (Field.HasPropertyValue("PictureOpacity"))
            {
                ImageAttributes.CssStyle.SetPictureOpacity(BrowserCapabilities, Field.PictureOpacity);
            }
        }

        private void SetPictureColor()
        {
            if (Field.HasPropertyValue("PictureColor"))
            {
                ImageAttributes.CssStyle.SetPictureColor(BrowserCapabilities, Field.PictureColor);
            }
        }
    }
}
