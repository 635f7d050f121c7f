/*
 * Builds the view model for one screen. Its CSS classes, padding, size, background, stacking order
 * and the optional page up and page down buttons are written into the inherited attribute
 * collection and a few separate collections. The constructor does all the layout work in a fixed
 * order and also builds a CanvasViewModel from the same screen, which supplies the child field
 * view models. Popup screens get a border, and their size, z-index and button positions are
 * adjusted to match. ApplyScaling is separate and must be called by the owner to add the scaling
 * data attribute.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using obderio.Web;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using obderio.ViewModels.Session.Controls;
using obderio.ViewModels;
using ixrinia.Fields;
using ixrinia.Fields.Interfaces;
using ixrinia.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace obderio.ViewModels.Session
{
    public class FormViewModel : ViewModelBase
    {
        public static readonly string REDIRECT_NODE_NAME = "/Redirect";
        public static readonly string ROOT_FORM_NODE_NAME = "/Form";
        public static readonly string CHILD_FORM_NODE_NAME = "Form";

        // Constants for CSS
        public const int PopupBorderWidth = 5; // = The px width of a modal screen's border (popup/activePopup).
        public const int PageUpDownSize = 15; // = The x/y px size of page up/down buttons.

        public const int BaseZIndex = 999; // = The top z-index of normal screens.
        public const int PopupZIndex = 2999; // = The top z-index of modal popup screens.

        public IScreen Screen { get; private set; }

        public CanvasViewModel Canvas { get; private set; }

        public IHttpSettings Settings { get; private set; }


        /// <summary>
        /// Returns -1 when the screen has no active control; otherwise returns that control's field
        /// ID.
        /// </summary>
        public int FocusFieldID
        {
            get
            {
                if (Screen.ActiveControl == null)
                    return -1;
                return Screen.ActiveControl.ID;
            }
        }

        /// <summary>
        /// Read only inside the constructor, when the z-index is computed, so assigning it after
        /// construction does not change the z-index already written.
        /// </summary>
        public int Level { get; set; }

        // Background image.
        public AttributeCollection BackgroundImageAttributes { get; private set; }
        public string BackgroundImage { get; private set; }

        public AttributeCollection PageUpAttributes { get; private set; }
        public AttributeCollection PageDownAttributes { get; private set; }

        public bool Popup
        {
            get { return Screen.Popup; }
        }

        public FormViewModel( HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, IScreen screen, FormViewModel childForm = null ) : base( browserCapabilities )
        {
            Settings = httpSettings;
            Screen = screen;

            // No properties set: does not set screen or its children to any layout/size.
            if( Screen == null )
                return;

            // The screen itself serves as the control canvas whose children become field view
            // models.
            Canvas = new CanvasViewModel( browserCapabilities, httpSettings, screen, childForm );

            ixrinia.Fields.Interfaces.Thickness padding = Screen.ScreenLayout.Padding;
            // CSS shorthand order is top, right, bottom, left: Top 1, Right 2, Bottom 3, Left 4
            // gives "1px 2px 3px 4px".
            Attributes.CssStyle[HtmlTextWriterStyle.Padding] = $"{padding.Top}px {padding.Right}px {padding.Bottom}px {padding.Left}px";

            Attributes.AppendCssClass( "look-screen" );
            Attributes.AppendCssClass( Screen.Popup ? "look-background look-popupscreen look-popup" : "look-scaled" );
            Attributes.AppendCssClass( this.Screen.CssClass );
            Attributes.SetFormAttributes( this.Screen );
            Size panelSize = CalculatePanelSize();

            // Only an explicitly set BackColor adds the background class and color; an unset
            // BackColor writes no background-color.
            if( Screen.HasPropertyValue( nameof(IScreen.BackColor) ) ) {
                Attributes.AppendCssClass( "look-background" );
                Attributes.CssStyle["background-color"] = Screen.BackColor.ToHtmlColorString();
            }

            GenerateBackgroundPicture();

            // Must be BEFORE setting the height and width attributes below
            // so that PageUp/Down is sized too, since it's based on the parent
            // The size needs to be adjusted for the border making the screen 
            // actually a bit bigger than IScreen.PreferredSize specifies.
            if( Screen.Popup ) {
                Attributes.CssStyle["border-width"] = PopupBorderWidth + "px";
            }

            Attributes.CssStyle["width"] = panelSize.Width + "px";
            Attributes.CssStyle["height"] = panelSize.Height + "px";

            // Higher levels sit lower in the stack. Level 2 gives 997 for a normal screen and 2997
            // for a popup, so popups stay above normal screens while the level is below 2000.
            Attributes.CssStyle["z-index"] = ( BaseZIndex - Level ).ToString();
            if( Screen.Popup ) {
                Attributes.CssStyle["z-index"] = ( PopupZIndex - Level ).ToString();
            }

            // Create PageUP and PageDown buttons.
            CreatePageUpDown( panelSize );
        }

        public void ApplyScaling()
        {
            // Nothing is written at exactly 100 percent, or when the browser cannot do CSS
            // transforms.
            if( Settings.Display.ScalingPercentage != 100 && BrowserCapabillitiesExtensions.SupportsCssTransform(BrowserCapabilities) )
            {
                double scale = Settings.Display.ScalingPercentage / 100d;
                // Invariant culture keeps a dot as the decimal separator, so 125 percent becomes
                // "1.25" under any server culture.
                Attributes["data-screen-scaling"] = scale
                    .ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        private Size CalculatePanelSize()
        {
            int width = Screen.Width;
            int height = Screen.Height;
            Trace.Assert(width > 0);
            Trace.Assert(height > 0);

            // A popup grows by the border on both sides, so a 400 by 300 popup becomes 410 by 310;
            // other screens keep Screen.Width and Screen.Height. The asserts require positive
            // screen dimensions.
            if( Screen.Popup ) {
                width += 2 * PopupBorderWidth;
                height += 2 * PopupBorderWidth;
            }

            Trace.Assert(width > 0);
            Trace.Assert(height > 0);
            return new Size(width, height);
        }

        private void GenerateBackgroundPicture()
        {
            // Without a picture, BackgroundImage and BackgroundImageAttributes stay null.
            if( string.IsNullOrEmpty( Screen.Picture ) )
                return;

            BackgroundImage = Screen.Picture;

            // Create attributes on a tag for the picture.
            BackgroundImageAttributes = new AttributeCollection(new StateBag());
            BackgroundImageAttributes.CssStyle.SetPictureOpacity(BrowserCapabilities, Screen.PictureOpacity);
            BackgroundImageAttributes.CssStyle.SetPictureColor(BrowserCapabilities, Screen.PictureColor);
        }

        private void CreatePageUpDown( Size size )
        {
            int xOffset = 0;

            if( Screen.Popup ) {
                xOffset = PopupBorderWidth;
            }

            // Create attributes for the page up/down buttons if needed.
            if (Screen.HasScrollUp || Screen.HasScrollDown) {
                // When neither direction scrolls, both collections stay null. Otherwise both are
                // created, and the direction that cannot scroll is marked disabled.
                PageUpAttributes = new AttributeCollection(new StateBag());
                PageDownAttributes = new AttributeCollection(new StateBag());

                // Look's screen scrolling is fixed on "initial position"
                // and not relative to the parent container's height.
                if (!Screen.HasScrollUp) PageUpAttributes.Disabled();
                PageUpAttributes.AppendCssClass("look-pageup");
                // The border offset is subtracted twice. A popup with panel width 410 puts the
                // buttons at 410 - 15 - 10 = 385px, the same as a normal 400-wide screen at 400 -
                // 15 = 385px.
                PageUpAttributes.CssStyle["left"] = ( size.Width - PageUpDownSize - xOffset * 2 ) + "px";
                PageUpAttributes.CssStyle["top"] = "0px";

                if (!Screen.HasScrollDown) PageDownAttributes.Disabled();
                PageDownAttributes.AppendCssClass("look-pagedown");
                PageDownAttributes.CssStyle["left"] = ( size.Width - PageUpDownSize - xOffset * 2 ) + "px";
                // The same arithmetic applies vertically: a popup with panel height 310 puts the
                // down button at 310 - 15 - 10 = 285px.
                PageDownAttributes.CssStyle["top"] = ( size.Height - PageUpDownSize - xOffset * 2 ) + "px";
            }
        }
    }
}
