/*
 * Builds the view model for one page of a tab control. The tab button's size comes from the
 * caption's measured text plus fixed padding, raised to minimum values, and is passed to a
 * TabButtonViewModel. The page element gets foreground, border and background colors, and its
 * picture settings are stored as data attributes. Picture color and opacity styles go on a
 * separate ImageAttributes set. A CanvasViewModel built with the child form holds the page
 * contents. The IsActive setter keeps an "active" CSS class in step with the page's active state.
 */
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using obderio.Web.Helpers;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace obderio.ViewModels.Session.Controls
{
    public class TabPageViewModel : FieldViewModelBase<ITabPageField>
    {
        /// <summary>
        /// These pixel values are applied to the measured caption size when the tab button is
        /// sized.
        /// </summary>
        public const int MinTabWidth = 38;
        public const int MinTabHeight = 21;
        public const int TabPaddingWidth = 15;
        public const int TabPaddingHeight = 6;
        private bool m_IsActive;

        #region Public Constructors

        public TabPageViewModel(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, ITabPageField field, bool isActive, FormViewModel childForm)
            : base(browserCapabilities, httpSettings, field)
        {
            // The caption is measured with the parent tab control's Layout, not the page's own.
            // For example, a caption measuring 20 by 12 gives 35 by 18, which the Math.Max calls
            // then raise to 38 by 21.
            TabButtonWidth = (field.Parent.Layout.CalculateTextSize(field.Caption).Width + TabPaddingWidth);
            TabButtonHeight = (field.Parent.Layout.CalculateTextSize(field.Caption).Height + TabPaddingHeight);

            TabButtonWidth = Math.Max(TabButtonWidth, MinTabWidth);
            TabButtonHeight = Math.Max(TabButtonHeight, MinTabHeight);

            // IsActive is assigned through the setter, starting from the default false. The
            // "active" class is therefore added only when isActive is true.
            IsActive = isActive;
            TabButton = new TabButtonViewModel(browserCapabilities, httpSettings, field, isActive)
            {
                Width = TabButtonWidth,
                Height = TabButtonHeight
            };

            Attributes.AppendCssClass("tabpage");

            Attributes.CssStyle.ApplyForegroundColor(field);
            Attributes.CssStyle.SetBorder(field);
            // When BackColor is null, a new LookColor is used, and the emitted color is whatever
            // that default instance converts to.
            Attributes.CssStyle[HtmlTextWriterStyle.BackgroundColor] = (field.BackColor ?? new LookColor()).ToHtmlColorString();

            // Each value is appended with ',' as the separator, and the enum settings are written
            // as their integer values.
            Attributes.AppendDataAttribute("picture-size", ((int)Field.PictureSize).ToString(), ',');
            Attributes.AppendDataAttribute("picture-opacity", Field.PictureOpacity.ToString(), ',');
            Attributes.AppendDataAttribute("picture-alignment", ((int)Field.PictureAlignment).ToString(), ',');
            Attributes.AppendDataAttribute("picture-tile", ((int)Field.PictureTile).ToString(), ',');

            ImageAttributes = new AttributeCollection(new StateBag());

            ImageAttributes.CssStyle.SetPictureColor(browserCapabilities, Field.PictureColor);
            ImageAttributes.CssStyle.SetPictureOpacity(browserCapabilities, Field.PictureOpacity);

            SetClickEvents(Attributes);
            SetMouseEvents(Attributes);

            Canvas = new CanvasViewModel(browserCapabilities, httpSettings, field, childForm);
        }

        #endregion Public Constructors

        #region Public Properties

        public override HtmlString HtmlText
        {
            get
            {
                // The caption is rendered through HtmlStringHelper, and RawText returns true for
                // this type.
                return new HtmlString(HtmlStringHelper.BuildHtmlString(Field.Caption));
            }
        }

        public int Index => Field.Index;

        public int NodeIndex => Field.ID;

        public override bool RawText
        {
            get
            {
                return true;
            }
        }

        public int TabButtonWidth { get; private set; }

        public int TabButtonHeight { get; private set; }

        public override string Text
        {
            get
            {
                // Text always throws, so callers have to read HtmlText to get the caption.
                throw new InvalidOperationException("Use the 'HtmlText' property.");
            }
        }

        public bool IsActive
        {
            get
            {
                return m_IsActive;
            }
            set
            {
                // CSS classes change only when the value actually changes. Repeated assignments of
                // true therefore never append "active" twice.
                if (value != m_IsActive)
                {
                    m_IsActive = value;

                    if (m_IsActive)
                    {
                        Attributes.AppendCssClass("active");
                    }
                    else
                    {
                        Attributes.RemoveCssClass("active");
                    }
                }
            }
        }

        public CanvasViewModel Canvas { get; }

        public AttributeCollection ImageAttributes { get; private set; }

        public TabButtonViewModel TabButton { get; private set; }

        #endregion Public Properties
    }
}
