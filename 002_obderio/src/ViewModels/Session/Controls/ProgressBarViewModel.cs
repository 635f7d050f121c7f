/*
 * Builds the view model for a progress bar. It sets the position and size through Style, marks the
 * element disabled when the field is disabled, and adds click and focus events only when enabled.
 */
using ixrinia.Fields;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using obderio.Web.Configuration;
using obderio.Web.Extensions;


namespace obderio.ViewModels.Session.Controls
{
    public class ProgressBarViewModel : FieldViewModelBase<IProgressBarField>
    {
        public ProgressBarViewModel([NotNull] HttpBrowserCapabilitiesBase browserCapabilities, [NotNull] IHttpSettings httpSettings, [NotNull] IProgressBarField field)
            : base(browserCapabilities, httpSettings, field)
        {
            Style["left"] = Field.Left + "px";
            Style["top"] = Field.Top + "px";
            Style["width"] = Field.Width + "px";
            Style["height"] = Field.Height + "px";

            // A literal disabled attribute is written, and then the Disabled extension is also
            // applied to the same collection.
            if (!field.Enabled)
            {
                Attributes["disabled"] = "disabled";
                Attributes.Disabled();
            }

            SetEvents();
        }


        private void SetEvents()
        {
            if (Enabled)
            {
                SetClickEvents(Attributes);
                SetFocusEvents(Attributes);
            }
        }
    }
}
