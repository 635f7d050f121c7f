/*
 * Builds the view model for an up/down control. The outer element is positioned and sized, gets a
 * tooltip, and records its orientation as a lowercase data attribute. It is marked disabled and
 * unselectable when the field is disabled. Two button attribute sets are created, one with class
 * "up" and one with class "down". BuddyControl looks up a companion field by name on the same
 * screen.
 */
using ixrinia.Fields;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace obderio.ViewModels.Session.Controls
{
    public class UpDownViewModel : FieldViewModelBase<IUpDownField>
    {
        #region Public Constructors

        public UpDownViewModel(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, IUpDownField field)
            : base(browserCapabilities, httpSettings, field)
        {
            Attributes.CssStyle["left"] = field.Left + "px";
            Attributes.CssStyle["top"] = field.Top + "px";
            Attributes.CssStyle["width"] = field.Width + "px";
            Attributes.CssStyle["height"] = field.Height + "px";
            Attributes.SetToolTip(field.ToolTipText);
            Attributes["data-orientation"] = Field.Orientation.ToString().ToLower();

            // Only the outer element is marked disabled here; the two button attribute sets below
            // are built the same way in either state.
            if (!field.Enabled)
            {
                Attributes.Disabled();
                Attributes["unselectable"] = "on";
            }

            UpButtonAttributes = new AttributeCollection(new StateBag());
            UpButtonAttributes["type"] = "button";
            UpButtonAttributes.AppendCssClass("up");

            DownButtonAttributes = new AttributeCollection(new StateBag());
            DownButtonAttributes["type"] = "button";
            DownButtonAttributes.AppendCssClass("down");
        }

        #endregion Public Constructors

        #region Public Properties

        public AttributeCollection InnerContainerAttributes { get; private set; }

        public AttributeCollection UpButtonAttributes { get; private set; }

        public AttributeCollection DownButtonAttributes { get; private set; }

        public IField BuddyControl
        {
            get
            {
                // The property returns null unless both the buddy control name and the buddy
                // property are non-empty. Only the name is used for the lookup, and whatever
                // FindFieldByName returns is passed back unchanged.
                if (string.IsNullOrEmpty(Field.BuddyControl) || string.IsNullOrEmpty(Field.BuddyProperty))
                    return null;

                return Field.Screen.FindFieldByName(Field.BuddyControl);
            }
        }

        #endregion Public Properties
    }
}
