/*
 * Builds the view model for a navigation control made of groups. The constructor puts position,
 * size, tooltip, an optional border color and the font on the outer element. It then wraps each
 * visible group in a SmartNavGroupViewModel and marks the group whose Index equals
 * ActiveGroupIndex as active. SmartNavGroups is a deferred LINQ query with no ToList, so every
 * enumeration re-reads Field.Groups and creates new group view models.
 */
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace obderio.ViewModels.Session.Controls
{
    public class SmartNavViewModel : FieldViewModelBase<ISmartNavField>
    {
        #region Public Constructors

        public SmartNavViewModel(HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, ISmartNavField field, FormViewModel childForm)
            : base(browserCapabilities, httpSettings, field)
        {
            Attributes.SetToolTip(field.ToolTipText);

            Attributes.CssStyle["left"] = field.Left + "px";
            Attributes.CssStyle["top"] = field.Top + "px";
            Attributes.CssStyle["width"] = field.Width + "px";
            Attributes.CssStyle["height"] = field.Height + "px";

            // A border-color entry is written only when the field has a border color; otherwise
            // the style gets no border-color key.
            if (field.BorderColor.IsNotNull())
                Attributes.CssStyle["border-color"] = field.BorderColor.ToHtmlColorString();

            Attributes.CssStyle.ApplyFont(Field);

            // The anonymous pair holds the same group object under two names, and only
            // smartNavGroup is read after the projection. Hidden groups are filtered out before
            // any view model is created.
            SmartNavGroups = (from innerField in Field.Groups
                              select new { innerField, smartNavGroup = innerField }
                              into c
                              where c.smartNavGroup.Visible
                              select new SmartNavGroupViewModel(BrowserCapabilities, Settings, c.smartNavGroup, childForm) { IsActive = (c.smartNavGroup.Index == field.ActiveGroupIndex) });
        }

        #endregion Public Constructors

        #region Public Properties

        public IEnumerable<SmartNavGroupViewModel> SmartNavGroups { get; }

        #endregion Public Properties
    }
}
