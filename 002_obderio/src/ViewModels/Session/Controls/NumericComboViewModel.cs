/*
 * Builds the attribute sets for a numeric combo field. The outer `Attributes` holds position, size
 * and tooltip. `InputAttributes` holds everything for the inner input: display class, alignment,
 * upper-casing, tab index, font, the disabled/read-only/editable state, maximum length and format.
 * Event hooks are added last and attached to the input only.
 */
using System.Web;
using System.Web.UI;
using JetBrains.Annotations;
using ixrinia.Fields;
using obderio.Web.Configuration;
using obderio.Web.Extensions;

namespace obderio.ViewModels.Session.Controls
{
    public class NumericComboViewModel : FieldViewModelBase<INumericComboField>
    {
        public AttributeCollection InputAttributes { get; private set; }

        public NumericComboViewModel(
            HttpBrowserCapabilitiesBase browserCapabilities,
            IHttpSettings httpSettings,
			INumericComboField field)
            : base(browserCapabilities, httpSettings, field)
        {
            Attributes.CssStyle["left"] = Field.Left + "px";
            Attributes.CssStyle["top"] = Field.Top + "px";
            Attributes.CssStyle["width"] = Field.Width + "px";
            Attributes.CssStyle["height"] = Field.Height + "px";
            Attributes.SetToolTip(Field.ToolTipText);

            InputAttributes = new AttributeCollection(new StateBag());
            InputAttributes.AppendCssClass(Field.CssDisplayCategoryName);
            InputAttributes.CssStyle.SetAlignment(Field);
            if (Field.Uppercase)
                InputAttributes.IsUpperCase();
            InputAttributes.ApplyTabIndex(Field);
            InputAttributes.CssStyle.ApplyFont(Field);
            // Only one state applies, in this order: disabled first, then the base `ReadOnly`,
            // then editable. Only an editable input gets the field's colours.
            if (!Field.Enabled)
            {
                InputAttributes.Disabled();
                InputAttributes["unselectable"] = "on";
            }
            else if (ReadOnly)
            {
                InputAttributes["readonly"] = "readonly";
            }
            else
            {
                InputAttributes.CssStyle.ApplyColors(Field);
            }

            InputAttributes.SetMaxLength(Field.MaxLength);
            InputAttributes.SetFormat(Field.Format, false);

            // The field format word is applied only when the field is the concrete
            // ApplicationContext.Field type.
            if (Field is ixrinia.ApplicationContext.Field)
            {
                InputAttributes.ApplyFieldFormatWord(((ixrinia.ApplicationContext.Field)Field).FFW);
            }

            // The field's own ReadOnly flag is checked apart from the chain above, so it is
            // applied whatever branch ran there.
            if (Field.ReadOnly)
            {
                InputAttributes.ReadOnly();
            }

            SetEvents();
        }

        private void SetEvents()
        {
            // Disabled combos get no events. Change, click and focus events all go on the input.
            if (!Enabled)
              return;
            
            SetChangeEvents(InputAttributes);
            SetClickEvents(InputAttributes);
            SetFocusEvents(InputAttributes);
        }
    }
}
