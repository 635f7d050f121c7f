/*
 * Builds the view model for a text box. Position, size and tooltip go on the outer element, and a
 * separate InputAttributes set holds what the input needs: category class, alignment, uppercase,
 * tab index, font, enabled or read-only state, type, placeholder, maximum length, format and field
 * format word. TextMode selects Password, SingleLine or MultiLine from the field's flags. Events
 * are attached only when the view model is enabled.
 */
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace obderio.ViewModels.Session.Controls
{
	public class TextBoxViewModel : FieldViewModelBase<ITextBoxField>
	{
		#region Public Constructors

		public TextBoxViewModel(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, ITextBoxField field)
			: base(browserCapabilities, httpSettings, field)
		{
			Attributes.CssStyle["left"] = field.Left + "px";
			Attributes.CssStyle["top"] = field.Top + "px";
			Attributes.CssStyle["width"] = field.Width + "px";
			Attributes.CssStyle["height"] = field.Height + "px";

			Attributes.SetToolTip(field.ToolTipText);

			InputAttributes = new AttributeCollection(new StateBag());

			InputAttributes.AppendCssClass(field.CssDisplayCategoryName);

			InputAttributes.CssStyle.SetAlignment(Field);

			// IsUpperCase is applied only when the field's Uppercase flag is set.
			if (Field.Uppercase)
				InputAttributes.IsUpperCase();

			InputAttributes.ApplyTabIndex(Field);
			InputAttributes.CssStyle.ApplyFont(Field);

			if (!field.Enabled)
			{
				InputAttributes.Disabled();
				InputAttributes["unselectable"] = "on";
			}
			else
			{
				// A read-only enabled input gets no field colors; only an editable input receives
				// ApplyColors.
				if (ReadOnly)
				{
					InputAttributes["readonly"] = "readonly";
				}
				else
				{
					InputAttributes.CssStyle.ApplyColors(Field);
				}
			}

			SetInputType();
			SetPlaceholderText();

			InputAttributes.SetMaxLength(field.MaxLength);
			InputAttributes.SetFormat(Field.Format, false);

			// The field format word is applied only when the field object is an
			// ixrinia.ApplicationContext.Field. Other ITextBoxField implementations get none.
			if (Field is ixrinia.ApplicationContext.Field)
				InputAttributes.ApplyFieldFormatWord(((ixrinia.ApplicationContext.Field)(object)Field).FFW);

			// This applies ReadOnly whenever Field.ReadOnly is set, separately from the base-class
			// ReadOnly check above.
			if (Field.ReadOnly)
				InputAttributes.ReadOnly();

			SetEvents();
		}

		#endregion Public Constructors

		#region Public Properties

		public TextBoxMode TextMode
		{
			get
			{
				// Password takes precedence, so a field that is both a password and multi-line
				// reports Password.
				if (Field.IsPassword)
					return TextBoxMode.Password;

				if (!Field.MultiLine)
					return TextBoxMode.SingleLine;

				return TextBoxMode.MultiLine;
			}
		}

		public AttributeCollection InputAttributes { get; private set; }

		#endregion Public Properties

		#region Private Methods

		private void SetInputType()
		{
			if (Field.IsPassword)
			{
				InputAttributes["type"] = "password";
				return;
			}

			// Multi-line fields get no type attribute.
			if (Field.MultiLine)
				return;

			// No type is written when InputType is Undefined, or when the type is mobile-only and
			// the browser is not a mobile device. In both cases the input keeps the HTML default
			// type, text.
			if (Field.InputType == InputType.Undefined || (FieldViewModelBase.IsInputTypeOnlyForMobile(Field.InputType) && !BrowserCapabilities.IsMobileDevice))
				return;

			InputAttributes["type"] = FieldViewModelBase.InputTypeToHtmlString(Field.InputType);
		}

		private void SetPlaceholderText()
		{
			// The placeholder attribute is set only when Placeholder is not empty.
			Field.Placeholder.CallActionWhenNotEmpty(() => InputAttributes["placeholder"] = Field.Placeholder);
		}

		private void SetEvents()
		{
			// Enabled comes from the base class. When it is false, no change, click or focus
			// events are attached to the input.
			if (!Enabled)
				return;

			SetChangeEvents(InputAttributes);
			SetClickEvents(InputAttributes);
			SetFocusEvents(InputAttributes);
		}

		#endregion Private Methods
	}
}
