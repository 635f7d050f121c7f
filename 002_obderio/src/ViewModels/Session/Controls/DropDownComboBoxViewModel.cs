/*
 * Builds the render attributes for a combo box with a drop-down list. Property overrides change
 * the displayed text and read-only state to match the field's mode and style. The constructor
 * prepares a separate font-styled attribute set for the list, then configures the text input. That
 * covers autocomplete, HTML input type, maximum length, uppercase, tooltip and placeholder. It
 * then adds disabled marking and a "dropdown" button event.
 */
using System.Web.UI;
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using obderio.Web.Helpers;

namespace obderio.ViewModels.Session.Controls
{
    public class DropDownComboBoxViewModel : TextBoxButtonViewModelBase<IComboBoxField>
    {
        public AttributeCollection DropDownAttributes { get; private set; }
        public override string Text
        {
            get
            {
                // When ShowOnlyDescriptions is set, the description is shown instead of the
                // Text/Caption value from the base class.
                if(Field.ShowOnlyDescriptions)
                {
                    return Field.Description;
                }

                return base.Text;
            }
        }
        public bool IsTwoColumnMode
        {
            get { return Field.IsTwoColumnMode; }
        }
        public override bool ReadOnly
        {
            // The input counts as read-only when the field is read-only or its style is anything
            // other than `ComboBoxStyle.List`. `ComboBoxReadonly` exposes only the field's own
            // flag, so a view can tell the two cases apart.
            get { return Field.ReadOnly || Field.Style != ComboBoxStyle.List; }
        }
        public bool ComboBoxReadonly
        {
            get { return Field.ReadOnly; }
        }
        public DropDownComboBoxViewModel(System.Web.HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, IComboBoxField field) : base(browserCapabilities, httpSettings, field)
        {
            // The list element gets its own attribute collection, which carries only the field's
            // font.
            DropDownAttributes = new AttributeCollection(new StateBag());
            DropDownAttributes.CssStyle.ApplyFont(Field);

            InputAttributes["autocomplete"] = "off";


            SetInputType();

            if (!Field.Enabled)
            {
                Attributes.Disabled();
                Attributes["unselectable"] = "on";
            }

            InputAttributes.SetMaxLength(Field.MaxLength);

            if (Field.Uppercase)
            {
                InputAttributes.IsUpperCase();
            }

            Attributes.SetToolTip(Field.ToolTipText);

            SetPlaceholderText();
            
            Field.OnDropDown.CallActionWhenNotEmpty(() => ButtonAttributes.AppendEvent("dropdown"));
        }

        /// <summary>
        /// A Text input type leaves the `type` attribute untouched. Number is applied only on
        /// mobile devices, as decided by `IsInputTypeOnlyForMobile`. Any other type is mapped by
        /// `InputTypeToHtmlString`; for example, Number on a desktop writes nothing, while
        /// EmailAddress writes "email".
        /// </summary>
        private void SetInputType()
        {
            if (Field.InputType == InputType.Text)
            {
                return;
            }

            if (IsInputTypeOnlyForMobile(Field.InputType) && !BrowserCapabilities.IsMobileDevice)
            {
                return;
            }

            InputAttributes["type"] = InputTypeToHtmlString(Field.InputType);
        }

        private void SetPlaceholderText()
        {
            Field.Placeholder.CallActionWhenNotEmpty(() => InputAttributes["placeholder"] = Field.Placeholder);
        }
    }
}
