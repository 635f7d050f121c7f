/*
 * Builds the view model for a track bar. Position and size are written to Style instead of
 * Attributes.CssStyle, a tooltip is set, and click, change and focus events are attached to the
 * outer element whether or not the field is enabled.
 */
using ixrinia.Fields;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace obderio.ViewModels.Session.Controls
{
    public class TrackBarViewModel : FieldViewModelBase<ITrackBarField>
    {
        #region Public Constructors

        public TrackBarViewModel(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, ITrackBarField field)
            : base(browserCapabilities, httpSettings, field)
        {
            Style["left"] = field.Left + "px";
            Style["top"] = field.Top + "px";
            Style["width"] = field.Width + "px";
            Style["height"] = field.Height + "px";

            Attributes.SetToolTip(field.ToolTipText);

            SetEvents();
        }

        #endregion Public Constructors

        #region Private Methods

        private void SetEvents()
        {
            SetClickEvent(Attributes);
            SetChangeEvents(Attributes);
            SetFocusEvents(Attributes);
        }

        #endregion Private Methods
    }
}
