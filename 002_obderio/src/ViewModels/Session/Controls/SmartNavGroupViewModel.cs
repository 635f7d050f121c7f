/*
 * Builds the view model for one group in an accordion-style navigation control. The group's header
 * button and its body each have their own attribute collection, built lazily on first access.
 * Setting IsActive switches the header between the normal and the selected class and adds or
 * removes "active" on both elements. The header gets an inline vertical gradient only when its
 * colours differ from the built-in defaults. A CanvasViewModel built from the field and the child
 * form holds the group's content.
 */
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.UI;
using ixrinia.Utilities;
using obderio.ViewModels.Session;
using obderio.Web.Extensions;
using obderio.Web.Helpers;
using ixrinia.Fields;
using obderio.Web.Configuration;


namespace obderio.ViewModels.Session.Controls
{
    public class SmartNavGroupViewModel : FieldViewModelBase<ISmartNavGroupField>
    {
        /// <summary>
        /// These are the default header gradient colours. An inline gradient is written only when
        /// the computed colours differ from these.
        /// </summary>
        private const string HeaderStartColor = "#7EA6E1";
        private const string HeaderEndColor = "#C9DAF3";


        private AttributeCollection m_GroupButtonAttributes;


        /// <summary>
        /// This collection is built on first read, so the button colour depends on IsActive at that
        /// moment.
        /// </summary>
        public AttributeCollection GroupButtonAttributes => m_GroupButtonAttributes ?? (m_GroupButtonAttributes = CreateGroupButtonAttributes());


        private AttributeCollection m_GroupAttributes;


        public AttributeCollection GroupAttributes => m_GroupAttributes ?? (m_GroupAttributes = CreateGroupAttributes());


        private bool m_IsActive;


        public bool IsActive
        {
            get
            {
                return m_IsActive;
            }
            set
            {
                // Setting the same value again does nothing. The new value is stored before the
                // collections are touched, so a first-time build inside this setter already sees
                // the new state. For example, when IsActive is set to true first, the collection
                // is built with the selected colour and the "look-accordionheader" class, and the
                // next line swaps that class for the selected one.
                if (value != m_IsActive)
                {
                    m_IsActive = value;

                    if (m_IsActive)
                    {
                        GroupButtonAttributes.ReplaceCssClass("look-accordionheader", "look-accordionheaderselected");
                        GroupButtonAttributes.AppendCssClass("active");

                        GroupAttributes.AppendCssClass("active");
                    }
                    else
                    {
                        GroupButtonAttributes.ReplaceCssClass("look-accordionheaderselected", "look-accordionheader");
                        GroupButtonAttributes.RemoveCssClass("active");

                        GroupAttributes.RemoveCssClass("active");
                    }
                }
            }
        }


        /// <summary>Gets information about the form or panel that is associated with this group.</summary>
        public CanvasViewModel Canvas { get; }


        readonly LookColor HeaderStartColorDefault = new LookColor(HeaderStartColor);

        readonly LookColor HeaderEndColorDefault = new LookColor(HeaderEndColor);


        public SmartNavGroupViewModel([NotNull] HttpBrowserCapabilitiesBase browserCapabilities, [NotNull] IHttpSettings httpSettings, [NotNull] ISmartNavGroupField field, FormViewModel childForm)
            : base(browserCapabilities, httpSettings, field)
        {
            Attributes.SetToolTip(Field.ToolTipText);

            Canvas = new CanvasViewModel(browserCapabilities, httpSettings, field, childForm);
        }


        private AttributeCollection CreateGroupAttributes()
        {
            AttributeCollection attributes = new AttributeCollection(new StateBag());

            attributes.AppendCssClass("group");

            if(Field.BackStyle == BackStyle.Transparent)
            {
                attributes.AppendCssClass("look-transparent");
            }
            else
            {
                attributes.CssStyle.ApplyBackgroundColor(Field);
            }

            return attributes;
        }

        private AttributeCollection CreateGroupButtonAttributes()
        {
            AttributeCollection attributes = new AttributeCollection(new StateBag());

            attributes.AppendCssClasses("look-accordionheader", "groupbutton");

            attributes.CssStyle[HtmlTextWriterStyle.Color] = Field.ButtonForeColor.ToHtmlColorString();

            // The active state uses ButtonSelectedColor and the inactive state uses
            // ButtonBackColor. That colour is the top of the gradient, and GetGradientColor
            // derives the bottom from it.
            LookColor headerForeColor = IsActive ? Field.ButtonSelectedColor : Field.ButtonBackColor;
            LookColor headerBackColor = GetGradientColor(headerForeColor);

            // The gradient is skipped only when both ends equal the defaults. GetGradientColor of
            // HeaderStartColor gives exactly HeaderEndColor, so in practice it is skipped when the
            // header colour is the default.
            if (!HeaderStartColorDefault.Equals(headerForeColor) || !HeaderEndColorDefault.Equals(headerBackColor))
            {
                attributes.SetBackgroundVerticalGradient(headerForeColor, headerBackColor);
            }

            return attributes;
        }

        /// <summary>
        /// Each channel is moved toward 255. The distance of the channel from 255, less 2.75, is
        /// divided by 2.375 and subtracted from 255, and the result is truncated to a byte. For
        /// example, red 126 gives (255 - 126 - 2.75) / 2.375 ≈ 53.16, and 255 - 53.16 ≈ 201.84,
        /// which truncates to 201. In the same way 166 becomes 218 and 225 becomes 243.
        /// </summary>
        public static LookColor GetGradientColor(LookColor color)
        {
            double r = (255 - color.R - 2.75) / 2.375;
            double g = (255 - color.G - 2.75) / 2.375;
            double b = (255 - color.B - 2.75) / 2.375;
            return new LookColor((byte)(255 - r), (byte)(255 - g), (byte)(255 - b));
        }
    }
}
