/*
 * Builds the render attributes for a date combo box, that is, a text input with a drop-down
 * button. The constructor sets the tooltip, computes the displayed date text and the client
 * calendar format, marks the input uppercase when the field requires it, adds a placeholder, and
 * registers a "dropdown" event on the button. Both date outputs start from the field's
 * `DisplayDateFormat`, converted to a .NET pattern. This keeps the server-formatted text and the
 * jQuery UI calendar on the same format.
 */
using System.Globalization;
using System.Web;
using System.Web.Mvc;
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using obderio.Web.Helpers;

namespace obderio.ViewModels.Session.Controls
{
    public class DateComboBoxViewModel : TextBoxButtonViewModelBase<IDateComboField>
    {
        public string JQueryUICalendarFormat { get; private set; }

        public string FormattedText { get; private set; }
        public DateComboBoxViewModel(System.Web.HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, IDateComboField field) : base(browserCapabilities, httpSettings, field)
           
        {
            Attributes.SetToolTip(Field.ToolTipText);

            SetDateFormat();

            if (Field.Uppercase)
            {
                InputAttributes.IsUpperCase();
            }

            SetPlaceholderText();
            Field.OnDropDown.CallActionWhenNotEmpty(() => ButtonAttributes.AppendEvent("dropdown"));
        }

        private void SetDateFormat()
        {
            // Format the current date
            var date = Field.SelectedDate;
            // `DateTime.MinValue` counts as "no date selected". In that case `FormattedText` is
            // never assigned and stays null.
            if (date != System.DateTime.MinValue)
            {
                // The host format string is converted to a .NET format here, the same way the
                // calendar format below is derived.
                FormattedText = date.ToString(Field.DisplayDateFormat.ConvertToDotNetFormatString(), CultureInfo.CurrentUICulture);
            }
            var dotnetFormat = Field.DisplayDateFormat.ConvertToDotNetFormatString();

            // Set the jQuery UI calendar format
            JQueryUICalendarFormat = JQueryUIDateFormatConverter.ConvertDateFormat(dotnetFormat);
        }

        private void SetPlaceholderText()
        {
            // The placeholder attribute is written through `CallActionWhenNotEmpty` on the field's
            // Placeholder value.
            Field.Placeholder.CallActionWhenNotEmpty(() => InputAttributes["placeholder"] = Field.Placeholder);            
        }


    }
}
