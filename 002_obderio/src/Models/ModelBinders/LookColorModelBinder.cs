/*
 * Binds a LookColor from the value posted under the model name, returning null when nothing was
 * posted.
 */
using System.Web;
using System.Web.Mvc;
using ixrinia.Utilities;

namespace obderio.Models.ModelBinders
{
    public class LookColorModelBinder : IModelBinder
    {
        #region Implementation of IModelBinder
        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            // Null when the key was not posted.
            var valueResult = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
            if (valueResult == null)
            {
                return null;
            }

            LookColor lookColor;

            if (LookColor.TryParse(valueResult.AttemptedValue, out lookColor))
            {
                return lookColor;
            }

            // On a parse failure the error is recorded and the raw value is put into model state
            // so the form can redisplay it. An empty LookColor is returned instead of null.
            bindingContext.ModelState.AddModelError(bindingContext.ModelName, "Invalid colour format");
            bindingContext.ModelState.SetModelValue(bindingContext.ModelName, valueResult);

            return new LookColor();
        }

        #endregion
    }
}
