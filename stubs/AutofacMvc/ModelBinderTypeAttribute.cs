// Replaces the MVC integration library of Autofac (not served by NuGet at a version that goes with
// MVC 5.2.6 here): only the attribute that names the model types a model binder binds.
using System;

namespace Autofac.Integration.Mvc
{
    /// <summary>
    /// Marks a model binder with the model types it binds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ModelBinderTypeAttribute : Attribute
    {
        public ModelBinderTypeAttribute(params Type[] targetTypes)
        {
            if (targetTypes == null)
            {
                throw new ArgumentNullException(nameof(targetTypes));
            }
            TargetTypes = targetTypes;
        }

        public Type[] TargetTypes { get; }
    }
}
