/*
 * Binds posted form values onto an existing field object, driven by the field's own property
 * metadata. BindModel first checks that the context holds a field with metadata. Each metadata
 * property is then looked up under "ModelName.PropertyName" and written only when posted and
 * different from the current value. A Text value rejected by the field's text facet records a
 * model error but is stored all the same.
 */
using System.Web.Mvc;
using ixrinia.Fields;
using ixrinia.Objects;

namespace obderio.Models.ModelBinders
{
    public class FieldModelBinder : IModelBinder
    {
        #region Implementation of IModelBinder
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            IField field;

            if (!ValidateBindingContext(bindingContext, out field))
            {
                return null;
            }

            return BindFieldModel(bindingContext, field);
        }
        #endregion


        protected virtual object BindFieldModel(ModelBindingContext bindingContext, IField field)
        {
            foreach (var poi in field.ObjectMetaInfo.Properties)
            {
                var modelName = CreateSubPropertyName(bindingContext.ModelName, poi.Name);

                SetPropertyValue(bindingContext, field, poi, modelName);
            }
            return field;
        }

        protected static void SetPropertyValue(ModelBindingContext bindingContext,
                                                IField field,
                                                PropertyMetaInfo property,
                                                string fullPropertyKey)
        {
            if (!bindingContext.ValueProvider.ContainsPrefix(fullPropertyKey)) return;

            var valueAccessor = bindingContext.ValueProvider.GetValue(fullPropertyKey);
            // Unchanged values are not written again. The current value must equal the posted
            // string for the write to be skipped.
            if (Equals(field.GetPropertyValue(property), valueAccessor.AttemptedValue)) return;

            var propertyValue = valueAccessor.AttemptedValue;

            if (property.Name == "Text")
            {
                var textFacet = field as ITextFacet;

                // Validate takes the value by reference, so whatever it leaves in propertyValue is
                // what gets stored.
                if (textFacet != null && !textFacet.Validate(ref propertyValue))
                {
                    bindingContext.ModelState.AddModelError(fullPropertyKey, textFacet.NonParsableString);
                }
            }

            field.SetPropertyValue(property, propertyValue);
        }


        protected internal static string CreateSubPropertyName(string prefix, string propertyName)
        {
            // Examples: ("", "Text") gives "Text", ("Grid", "") gives "Grid", and ("Grid", "Text")
            // gives "Grid.Text".
            if (string.IsNullOrEmpty(prefix))
                return propertyName;
            return string.IsNullOrEmpty(propertyName) ? prefix : prefix + "." + propertyName;
        }

        protected static bool ValidateBindingContext(ModelBindingContext bindingContext, out IField field)
        {
            field = null;

            // Only an instance already supplied in the context is updated. With no model nothing
            // is bound and BindModel returns null.
            if (bindingContext.Model == null)
            {
                return false;
            }
            if (!typeof (IField).IsAssignableFrom(bindingContext.ModelType))
            {
                return false;
            }

            field = (IField) bindingContext.Model;

            return field.ObjectMetaInfo != null;
        }

    }
}
