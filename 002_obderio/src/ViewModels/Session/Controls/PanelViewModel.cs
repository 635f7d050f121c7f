/*
 * Builds the view model for a panel. The outer element is positioned, coloured, bordered and given
 * a tooltip, and it is marked disabled and unselectable when the field is disabled. Click and
 * mouse events are added only when the panel is enabled. Finally a CanvasViewModel is built from
 * the same field and the child form, holding what is drawn inside the panel.
 */
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.UI;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using ixrinia.Fields;


namespace obderio.ViewModels.Session.Controls
{
    public class PanelViewModel : FieldViewModelBase<IPanelField>
    {
        /// <summary>Gets information about the form or panel that is associated with this panel.</summary>
        public CanvasViewModel Canvas { get; }


        public PanelViewModel([NotNull] HttpBrowserCapabilitiesBase browserCapabilities, [NotNull] IHttpSettings httpSettings, [NotNull] IPanelField field, FormViewModel childForm)
            : base(browserCapabilities, httpSettings, field)
        {
            Attributes.AppendCssClass(field.CssDisplayCategoryName);

            Attributes.CssStyle[HtmlTextWriterStyle.Left] = Field.Left + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Top] = Field.Top + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Width] = Field.Width + "px";
            Attributes.CssStyle[HtmlTextWriterStyle.Height] = Field.Height + "px";

            Attributes.CssStyle.ApplyBackgroundColor(Field);
            Attributes.CssStyle.SetBorder(Field);
            Attributes.SetToolTip(Field.ToolTipText);
            Attributes.ApplyBackStyle(Field.BackStyle);

            // A disabled panel is both marked disabled and made unselectable.
            if (!Field.Enabled)
            {
                Attributes.Disabled();
                Attributes["unselectable"] = "on";
            }

            SetEvents();

            // The canvas is built last, after all attributes and events of the panel itself are
            // set.
            Canvas = new CanvasViewModel(browserCapabilities, httpSettings, field, childForm);
        }


        private void SetEvents()
        {
            if(Enabled)
            {
                SetClickEvents(Attributes);
                SetMouseEvents(Attributes);
            }
        }
    }
}
