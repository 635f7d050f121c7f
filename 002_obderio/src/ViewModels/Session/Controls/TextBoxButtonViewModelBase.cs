/*
 * Base class for view models of a text box with an attached button, for field types that also have
 * font and color facets. The constructor positions and sizes the outer element and derives a
 * button width from the layout's font size. It then splits the field width between a text input
 * and a button, each with its own attribute set. A field narrower than that button width gets
 * empty input and button attribute sets and no events. Derived view models render from
 * InputAttributes and ButtonAttributes.
 */
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace obderio.ViewModels.Session.Controls
{
    public abstract class TextBoxButtonViewModelBase<TFieldType> : FieldViewModelBase<TFieldType> where TFieldType : IField, IFontFacet, IColorsFacet
    {
        #region Protected Constructors

        protected TextBoxButtonViewModelBase(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, TFieldType field)
            : base(browserCapabilities, httpSettings, field)
        {
            Attributes.AppendCssClass("textboxbutton");

            Attributes.CssStyle[HtmlTextWriterStyle.Width] = Field.Width + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Height] = Field.Height + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Left] = Convert.ToString(Field.Left) + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Top] = Convert.ToString(Field.Top) + "px";

            // The calculation is integer arithmetic with the multiplication done first. For
            // example, font size 12 gives 13*12/8 = 156/8 = 19, with the fraction truncated.
            var buttonWidth = 13 * Field.Layout.FontSize/8;

            // In this narrow case the constructor returns early, so SetEvents never runs and no
            // click or change events are attached.
            if (Field.Width < buttonWidth)
            {
                ButtonAttributes = new AttributeCollection(new StateBag());
                InputAttributes = new AttributeCollection(new StateBag());
                return;
            }

            ButtonAttributes = CreateButton(buttonWidth);
            InputAttributes = CreateInput(buttonWidth);

            SetEvents();
        }

        #endregion Protected Constructors

        #region Public Properties

        public AttributeCollection InputAttributes { get; private set; }

        public AttributeCollection ButtonAttributes { get; private set; }

        #endregion Public Properties

        #region Private Methods

        private AttributeCollection CreateInput(int buttonWidth)
        {
            var input = new AttributeCollection(new StateBag());

            // The input carries the field's display category class, not the outer element.
            input.AppendCssClass(Field.CssDisplayCategoryName);

            input.ApplyTabIndex(Field);
            input["type"] = "text";

            input.CssStyle.ApplyFont(Field);
            // The input takes whatever width the button leaves. For example, a field width of 100
            // and a button width of 19 give "81px".
            input.CssStyle[HtmlTextWriterStyle.Width] = Field.Width - buttonWidth + "px";
            input.CssStyle.SetAlignment(Field);

            if (!Field.Enabled)
            {
                input.Disabled();
                input["unselectable"] = "on";
            }
            else
            {
                // Read-only inputs skip ApplyColors and keep only the readonly attribute. Editable
                // ones get the field's colors.
                if (ReadOnly)
                {
                    input["readonly"] = "readonly";
                }
                else
                {
                    input.CssStyle.ApplyColors(Field);
                }
            }

            // The format and any field format word are applied whether the input is enabled,
            // disabled or read-only.
            input.SetFormat(Field, false);

            if (Field.FFW.IsNotNull())
                input.ApplyFieldFormatWord(Field.FFW);

            return input;
        }

        private void SetEvents()
        {
            SetClickEvents(Attributes);
            // Click events go on the outer element, while change events go on the input so they
            // follow edits to its text.
            SetChangeEvents(InputAttributes);
        }

        private static AttributeCollection CreateButton(int buttonWidth)
        {
            var button = new AttributeCollection(new StateBag());

            button["type"] = "button";

            // The size class thresholds are: below 16 is small, 16 to 19 is medium, and 20 or more
            // is large. A font size of 12 gives a width of 19, which falls in medium.
            if (buttonWidth < 16)
            {
                button.AppendCssClass("small");
            }
            else if (buttonWidth < 20)
            {
                button.AppendCssClass("medium");
            }
            else
            {
                button.AppendCssClass("large");
            }

            button.CssStyle[HtmlTextWriterStyle.Width] = buttonWidth + "px";
            // A tabindex of -1 leaves the button out of keyboard tab order, so tabbing reaches
            // only the input.
            button["tabindex"] = "-1";

            return button;
        }

        #endregion Private Methods
    }
}
