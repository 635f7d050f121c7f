/*
 * Builds the attributes for one tab-page button. The outer `Attributes` carries the tab CSS
 * classes and the disabled state, and `AnchorAttributes` carries colours and colour data
 * attributes. The `IsActive` setter swaps "look-tab" for "look-tab-active" and adds or removes
 * "active". The constructor therefore adds "look-tab" before it sets `IsActive`, so the swap has a
 * class to replace.
 */
using System;
using System.Web;
using System.Web.UI;
using JetBrains.Annotations;
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using obderio.Web.Helpers;

namespace obderio.ViewModels.Session.Controls
{
    public class TabButtonViewModel : FieldViewModelBase<ITabPageField>
    {
        public const int MinTabWidth = 38;
        public const int TabPadding = 15;

        /// <summary>
        /// Starts false, the same state as the base "look-tab" class.
        /// </summary>
        private bool m_IsActive;

        #region Attributes

        public override HtmlString HtmlText
        {
            get
            {
                string html = Field.Caption.BuildHtmlString();
                return new HtmlString(html);
            }
        }

        public int Index
        {
            get { return Field.Index; }
        }

        public int NodeIndex
        {
            // Exposes the field's ID, not its position among the tabs.
            get { return Field.ID; }
        }

        public override bool RawText
        {
            get { return true; }
        }

        public override string Text
        {
            get { throw new InvalidOperationException("Use the 'HtmlText' property."); }
        }

        public bool IsActive
        {
            get { return m_IsActive; }
            set
            {
                // Returns early when the value is unchanged. Setting false in the constructor
                // therefore leaves "look-tab" in place and adds no classes.
                if (value == m_IsActive)
                    return;

                m_IsActive = value;
                if (m_IsActive)
                {
                    Attributes.ReplaceCssClass("look-tab", "look-tab-active");
                    Attributes.AppendCssClass("active");
                }
                else
                {
                    Attributes.ReplaceCssClass("look-tab-active", "look-tab");
                    Attributes.RemoveCssClass("active");
                }
            }
        }

        public AttributeCollection AnchorAttributes { get; private set; }

        #endregion Attributes

        public TabButtonViewModel(
            HttpBrowserCapabilitiesBase browserCapabilities,
            IHttpSettings httpSettings,
			ITabPageField field,
            bool isActive)
            : base(browserCapabilities, httpSettings, field)
        {
            // Must come before `IsActive = isActive`; the setter replaces "look-tab" and would
            // have nothing to swap without it.
            Attributes.AppendCssClasses("look-tab", "tabbutton");
            Attributes.SetToolTip(Field.ToolTipText);
            if (!Field.Enabled)
            {
                Attributes.Disabled();
                Attributes["unselectable"] = "on";
            }
            
            AnchorAttributes = new AttributeCollection(new StateBag());

            AnchorAttributes.CssStyle.ApplyForegroundColor(Field);
            IsActive = isActive;
            // The selected foreground colour overrides the normal one only for a tab that is
            // active at construction. Changing `IsActive` later does not update this colour.
            if (IsActive && Field.SelectedForeColor != null)
            {
                AnchorAttributes.CssStyle[HtmlTextWriterStyle.Color] = Field.SelectedForeColor.ToHtmlColorString();
            }

            if (Field.HasPropertyValue("TabColor"))
            {
                AnchorAttributes.CssStyle[HtmlTextWriterStyle.BackgroundColor] = Field.TabColor.ToHtmlColorString();
            }

            // A missing colour is replaced with a default LookColor, so every data attribute is
            // written with some colour string.
            AnchorAttributes.AppendDataAttribute("fore-color", (Field.ForeColor ?? new LookColor()).ToHtmlColorString());
            AnchorAttributes.AppendDataAttribute("selected-color", (Field.SelectedForeColor ?? new LookColor()).ToHtmlColorString());
            AnchorAttributes.AppendDataAttribute("hover-color", (Field.HoverColor ?? new LookColor()).ToHtmlColorString());
        }
    }
}
