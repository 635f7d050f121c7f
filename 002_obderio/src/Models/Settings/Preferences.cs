/*
 * Form model for startup preferences. StartupGroup selects between a start macro and a startup
 * connection, and ConditionalRequired makes only the matching field required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Mvc;
using ixrinia.Runtime;

namespace obderio.Models.Settings
{
    public class Preferences
    {
        public static string[] StartUpStrings = { "Startup", "Connection" };
        public static string[] ThinClientStrings = { "Top", "Bottom", "Left", "Right"};
        public static string[] MobileClientStrings = { "Top", "Bottom"};

        public Preferences()
        {
            StartupGroup = "Startup";
        }

        [Required]
        public string StartupGroup { get; set; }

        /// <summary>
        /// With StartupGroup "Startup" only StartupMacro is required; with "Connection" only
        /// StartupConnection is.
        /// </summary>
        [ConditionalRequired("StartupGroup", "Startup", "Start Macro is required")]
        public string StartupMacro { get; set; }

        [ConditionalRequired("StartupGroup", "Connection", "Connection name is required")]
        public string StartupConnection { get; set; }

        [Range(0,99,ErrorMessage = "Timeout is not valid (0-99)")]
        public int Timeout { get; set; }

        /// <summary>
        /// "Startup" maps to "0"; any other group, including null, maps to "1".
        /// </summary>
        public string ConvertStartupGroupToStartupOption()
        {
            if (StartupGroup == "Startup")
                return "0";
            return "1";
        }
    }
    public class ConditionalRequired : RequiredAttribute
    {
        private readonly string m_PropertyName;
        private readonly string m_PropertyValue;

        public ConditionalRequired(string propertyName, string propertyValue, string errorMessage)
        {
            ErrorMessage = errorMessage;
            m_PropertyName = propertyName;
            m_PropertyValue = propertyValue;
        }

        /// <summary>
        /// Looks up the named property by reflection and applies the inherited Required check only
        /// when its value equals the configured string; otherwise the value passes. Equals is
        /// called on that value, so the property must exist and hold a value.
        /// </summary>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var property = validationContext.ObjectInstance.GetType().GetProperty(m_PropertyName);
            var propertyValue = property.GetValue(validationContext.ObjectInstance);

            if (propertyValue.Equals(m_PropertyValue))
            {
                return base.IsValid(value, validationContext);
            }

            return ValidationResult.Success;
        }
    }
}
