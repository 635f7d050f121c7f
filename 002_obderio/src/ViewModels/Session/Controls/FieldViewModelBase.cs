/*
 * Shared base for field view models. The non-generic class holds the `IField` and HTTP settings.
 * Its constructor writes the attributes common to every field: CSS classes, control name,
 * `data-id`, focus state and disabled marking. This runs before any derived constructor. Many
 * properties are read by name through `GetPropertyStringOrDefault`, so a field type that lacks a
 * property simply yields the default. Protected helpers append client events to any attribute
 * collection, choose image paths, and find the next control in tab order. The generic subclass
 * re-exposes `Field` as the specific field type.
 */
using System;
using System.Linq;
using System.Web.UI;
using ixrinia.Fields;
using ixrinia.Objects;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using obderio.Web.Extensions;
using obderio.Web.Helpers;

namespace obderio.ViewModels.Session.Controls
{
    public class FieldViewModelBase : ViewModelBase
    {
        public string DisplayFormat
        {
            get { return GetPropertyStringOrDefault("DisplayFormat"); }
        }
        public bool Enabled
        {
            get { return Field.Enabled; }
        }
        
        public IField Field { get; protected set; }
        
        public bool HasFocus { get; protected set; }
        
        public int MaxLength
        {
            // When the field has no MaxLength property the result is -1. A value that is not an
            // integer string makes `Convert.ToInt32` throw.
            get { return Convert.ToInt32(GetPropertyStringOrDefault("MaxLength", "-1")); }
        }
        public string OnChange
        {
            get { return GetPropertyStringOrDefault("OnChange"); }
        }
        public string OnClick
        {
            get { return GetPropertyStringOrDefault("OnClick"); }
        }
        public string OnDblClick
        {
            get { return GetPropertyStringOrDefault("OnDblClick"); }
        }
        public string OnGotFocus
        {
            get { return GetPropertyStringOrDefault("OnGotFocus"); }
        }
        public string OnLostFocus
        {
            get { return GetPropertyStringOrDefault("OnLostFocus"); }
        }
        public string OnMouseEnter
        {
            get { return GetPropertyStringOrDefault("OnMouseEnter"); }
        }
        public string OnMouseExit
        {
            get { return GetPropertyStringOrDefault("OnMouseExit"); }
        }
        public string PlaceholderText
        {
            get { return GetPropertyStringOrDefault("Placeholder"); }
        }
        public virtual bool ReadOnly
        {
            // The default is "false". `Convert.ToBoolean` throws on any string other than true or
            // false, ignoring case.
            get { return Convert.ToBoolean(GetPropertyStringOrDefault("ReadOnly", "false")); }
        }
        public IHttpSettings Settings { get; private set; }
        
        /// <summary>
        /// ToolTip and Text are computed from the field, so their setters throw
        /// `NotSupportedException`.
        /// </summary>
        public override string ToolTip
        {
            get { return GetPropertyStringOrDefault("ToolTipText"); }
            set { throw new NotSupportedException();}
        }
        
        public override string Text
        {
            // Text falls back to Caption, then to an empty string when the field has neither
            // property.
            get { return GetPropertyStringOrDefault("Text", GetPropertyStringOrDefault("Caption")); }
            set { throw new NotSupportedException();}
        }
        public int ZIndex
        {
            // For example, ZOrder 0 gives a z-index of 1.
            get { return Field.ZOrder + 1; }
        }

        /// <summary>
        /// Text and any unlisted value map to an empty string.
        /// </summary>
        public static string InputTypeToHtmlString(InputType inputType)
        {
            switch (inputType)
            {
                case InputType.Text:
                    return string.Empty;
                case InputType.EmailAddress:
                    return "email";
                case InputType.Number:
                    return "number";
                case InputType.Search:
                    return "search";
                case InputType.PhoneNumber:
                    return "tel";
                case InputType.URL:
                    return "url";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only Number is limited to mobile devices.
        /// </summary>
        public static bool IsInputTypeOnlyForMobile(InputType inputType)
        {
            return inputType == InputType.Number;
        }

        /// <summary>
        /// `Field` must be assigned before the attribute calls, because each of them reads it.
        /// `HasFocus` is true only when the field is enabled and the screen's active control is
        /// this same field instance.
        /// </summary>
        protected FieldViewModelBase(System.Web.HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, IField field) : base(browserCapabilities)
        {            
            Settings = httpSettings;            
            Field = field;
            Attributes.AppendCssClasses(Field);
            Attributes.SetControlName(Field);
            Attributes.Add("data-id", Field.ID.ToString());
            HasFocus = Enabled && Field.Screen.ActiveControl == Field;
            if (!Enabled)
            {
                Attributes.Disabled();
            }
        }

        protected void SetClickEvents(AttributeCollection attributes)
        {
            SetDoubleClickEvent(attributes);
            SetClickEvent(attributes);
        }

        protected void SetClickEvent(AttributeCollection attributes)
        {
            OnClick.CallActionWhenNotEmpty(() => attributes.AppendEvent("click"));
        }

        protected void SetDoubleClickEvent(AttributeCollection attributes)
        {
            OnDblClick.CallActionWhenNotEmpty(() => attributes.AppendEvent("dblclick"));
        }

        protected void SetChangeEvents(AttributeCollection attributes)
        {
            OnChange.CallActionWhenNotEmpty(() => attributes.AppendEvent("change"));
        }

        protected void SetFocusEvents(AttributeCollection attributes)
        {
            OnGotFocus.CallActionWhenNotEmpty(() => attributes.AppendEvent("gotfocus"));
            OnLostFocus.CallActionWhenNotEmpty(() => attributes.AppendEvent("lostfocus"));
        }

        protected void SetMouseEvents(AttributeCollection attributes)
        {
            OnMouseEnter.CallActionWhenNotEmpty(() => attributes.AppendEvent("mouseover"));
            OnMouseExit.CallActionWhenNotEmpty(() => attributes.AppendEvent("mouseout"));
        }

        /// <summary>
        /// When the property exists, its value goes through `Convert.ToString`, so a found null
        /// becomes an empty string rather than `defaultValue`.
        /// </summary>
        protected string GetPropertyStringOrDefault(string propertyName, string defaultValue="")
        {
            object propertyValue;
            if (ObjectMetaInfo.TryGetProperty(Field, propertyName, out propertyValue))
            {
                return Convert.ToString(propertyValue);
            }

            return defaultValue;
        }

        /// <summary>
        /// The property is used only if it exists and holds a string. An empty result falls back to
        /// `settingsImage` and then to `defaultImage`, and the chosen path goes through
        /// `ConvertBackslashesToForwardSlashes`.
        /// </summary>
        protected string ExtractImage(string imagePropertyName, string settingsImage = "", string defaultImage = "")
        {            
            object propertyValue;
            string path = null;
            if (ObjectMetaInfo.TryGetProperty(Field, imagePropertyName, out propertyValue) && typeof(string).IsInstanceOfType(propertyValue))
            {
                path = (string)propertyValue;
            }

            if (string.IsNullOrEmpty(path))
            {
                path = settingsImage;
            }

            if (string.IsNullOrEmpty(path))
            {
                path = defaultImage;
            }

            return PathConversion.ConvertBackslashesToForwardSlashes(path);
        }

        /// <summary>
        /// Returns the first path that is not null or whitespace. For example, ("", " ", "a.png")
        /// gives "a.png". If every path is blank the last one is returned, and with no arguments
        /// the result is null.
        /// </summary>
        protected string SelectedImage(params string[] imagePaths)
        {            
            var paths = imagePaths.ToList().GetEnumerator();
            string path = null;
            while (string.IsNullOrWhiteSpace(path) && paths.MoveNext())
            {
                path = paths.Current;
            }            
            return PathConversion.ConvertBackslashesToForwardSlashes(path);
        }


        /// <summary>
        /// The first pass picks the control with the smallest TabIndex strictly greater than the
        /// absolute TabIndex of `initialField`. On ties, the first control in screen order wins. If
        /// none qualifies, the second pass wraps to the smallest positive TabIndex. With indexes 1,
        /// 3 and 5, starting at 3 gives 5, and starting at 5 wraps to 1. The wrap can return
        /// `initialField` itself.
        /// </summary>
        protected IField FindNextControlInTabOrder(IField initialField)
        {
            // The starting bound of 327670 sits above the largest 16-bit signed value, so any
            // TabIndex up to 32767 can be found.
            var smallestDefinedTabIndex = 32767 * 10;
            IField nextControl = null;
            foreach (var control in Field.Screen.Controls)
            {
                if (control.TabIndex > Math.Abs(initialField.TabIndex) && control.TabIndex < smallestDefinedTabIndex)
                {
                    smallestDefinedTabIndex = control.TabIndex;
                    nextControl = control;
                }
            }
            if (nextControl == null)
            {
                foreach (var control in Field.Screen.Controls)
                {
                    if (control.TabIndex > 0 && control.TabIndex < smallestDefinedTabIndex)
                    {
                        smallestDefinedTabIndex = control.TabIndex;
                        nextControl = control;
                    }
                }
            }        
            return nextControl;
        }

    }

    public class FieldViewModelBase<TFieldType> : FieldViewModelBase where TFieldType : IField
    {
        /// <summary>
        /// Casts `base.Field` to the specific field type, so derived view models can reach
        /// field-specific members without casting.
        /// </summary>
        public new TFieldType Field
        {
            get { return (TFieldType)base.Field; }
            protected set { base.Field = value; }
        }

        protected FieldViewModelBase(System.Web.HttpBrowserCapabilitiesBase browserCapabilities, IHttpSettings httpSettings, TFieldType field) : base(browserCapabilities, httpSettings, field)
        {
        }
    }
}
