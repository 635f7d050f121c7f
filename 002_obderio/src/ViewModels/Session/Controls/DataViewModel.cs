/*
 * Builds the render attributes for a data navigation control that has four buttons: first, left,
 * right and last. The constructor runs after the base constructor has set `Field` and the shared
 * `Attributes`. It gives each button its own attribute collection, each with a button-specific CSS
 * class and the field's display category class. It then adds the fore color and back color to each
 * button only when the field sets them explicitly. Finally it divides the field width into
 * quarters to choose a size class, and writes the field's box in pixels onto the container.
 */
using System;
using System.Web.UI;
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using obderio.Web.Helpers;

namespace obderio.ViewModels.Session.Controls
{
    public class DataViewModel : FieldViewModelBase<IDataField>
    {
        /// <summary>
        /// Each button gets a separate collection backed by its own new `StateBag`, so a style
        /// written on one button does not appear on the others.
        /// </summary>
        public AttributeCollection ButtonFirstAttributes { get; private set; }
        public AttributeCollection ButtonLeftAttributes { get; private set; }
        public AttributeCollection ButtonRightAttributes { get; private set; }
        public AttributeCollection ButtonLastAttributes { get; private set; }

        public DataViewModel(System.Web.HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, IDataField field) : base(browserCapabilities, httpSettings, field)
        {
            // Create the attribute collections

            ButtonFirstAttributes = new AttributeCollection(new StateBag());
            ButtonFirstAttributes.AppendCssClass("look-datafirst-button");
            ButtonFirstAttributes.AppendCssClass(Field.CssDisplayCategoryName);
            ButtonLeftAttributes = new AttributeCollection(new StateBag());
            ButtonLeftAttributes.AppendCssClass("look-dataleft-button");
            ButtonLeftAttributes.AppendCssClass(Field.CssDisplayCategoryName);
            ButtonRightAttributes = new AttributeCollection(new StateBag());
            ButtonRightAttributes.AppendCssClass("look-dataright-button");
            ButtonRightAttributes.AppendCssClass(Field.CssDisplayCategoryName);
            ButtonLastAttributes = new AttributeCollection(new StateBag());
            ButtonLastAttributes.AppendCssClass("look-datalast-button");
            ButtonLastAttributes.AppendCssClass(Field.CssDisplayCategoryName);

            var foreColor = Field.ForeColor;
            // `foreColor` is read unconditionally, but the drop-shadow filter is written only when
            // ForeColor is explicitly set on the field and the browser reports support for the CSS
            // `filter` property.
            if (Field.HasPropertyValue("ForeColor") && BrowserCapabilities.SupportsCssFilter())
            {
                ButtonFirstAttributes.CssStyle["filter"] = "progid:DXImageTransform.Microsoft.DropShadow(color=" + foreColor.ToHtmlColorString() + ", offX=0, offY=10000)";
                ButtonLeftAttributes.CssStyle["filter"] = "progid:DXImageTransform.Microsoft.DropShadow(color=" + foreColor.ToHtmlColorString() + ", offX=0, offY=10000)";
                ButtonRightAttributes.CssStyle["filter"] = "progid:DXImageTransform.Microsoft.DropShadow(color=" + foreColor.ToHtmlColorString() + ", offX=0, offY=10000)";
                ButtonLastAttributes.CssStyle["filter"] = "progid:DXImageTransform.Microsoft.DropShadow(color=" + foreColor.ToHtmlColorString() + ", offX=0, offY=10000)";
            }

            // When BackColor is not explicitly set, no inline `background-color` is written on any
            // button.
            if (Field.HasPropertyValue("BackColor"))
            {
                ButtonFirstAttributes.CssStyle["background-color"] = Field.BackColor.ToHtmlColorString();
                ButtonLeftAttributes.CssStyle["background-color"] = Field.BackColor.ToHtmlColorString();
                ButtonRightAttributes.CssStyle["background-color"] = Field.BackColor.ToHtmlColorString();
                ButtonLastAttributes.CssStyle["background-color"] = Field.BackColor.ToHtmlColorString();
            }

            // Halving with `>> 1` rounds down, so for odd widths the four segments can differ. For
            // example, Left=100 and Width=81 give middle=140, leftPart=120 and rightPart=160,
            // which makes segments of 20, 20, 20 and 21.
            var height = Field.Height;
            var left = Field.Left;
            var middle = Field.Left + (Field.Width >> 1);
            var leftPart = left + ((middle - left) >> 1);
            var rightPart = middle + ((Field.Left + Field.Width - middle) >> 1);
            // The button size is the smallest of the four segments. In the Width=81 example that
            // is 20; for Left=100 and Width=80 all four segments are 20.
            var buttonSize = leftPart - left;
            buttonSize = Math.Min(buttonSize, middle - leftPart);
            buttonSize = Math.Min(buttonSize, rightPart - middle);
            buttonSize = Math.Min(buttonSize, Field.Left + Field.Width - rightPart);

            // The size class is chosen from the smaller of the button size and the height. If
            // either is below 16 the class is "small"; if either is below 20 it is "medium";
            // otherwise it is "large". A buttonSize of 20 with height 18 gives "medium".
            if (buttonSize < 16 || height < 16)
            {
                Attributes.AppendCssClass("small");
            }
            else if (buttonSize < 20 || height < 20)
            {
                Attributes.AppendCssClass("medium");
            }
            else
            {
                Attributes.AppendCssClass("large");
            }

            // The base constructor already marks a disabled field as disabled; this branch adds
            // `unselectable=on` on top of that.
            if (!Field.Enabled)
            {
                Attributes.Disabled();
                Attributes["unselectable"]= "on"; 
            }                
        
            // The container's left, top, width and height come straight from the field geometry as
            // whole pixel values.
            Attributes.CssStyle["left"] = Field.Left + "px";
            Attributes.CssStyle["top"] = Field.Top + "px";
            Attributes.CssStyle["width"] = Field.Width + "px";
            Attributes.CssStyle["height"] = Field.Height + "px";
            
        }
    }
}
