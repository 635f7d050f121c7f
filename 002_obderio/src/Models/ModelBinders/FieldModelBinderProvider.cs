/*
 * Gives data grid fields the grid binder and other fields the general field binder. Any other type
 * gets null, so MVC falls back to its other binders. Both binders are created once and shared.
 */
using System;
using System.Web;
using System.Web.Mvc;
using ixrinia.Fields;

namespace obderio.Models.ModelBinders
{
    public class FieldModelBinderProvider : IModelBinderProvider
    {
        protected readonly FieldModelBinder m_FieldModelBinder;
        protected readonly DataGridFieldModelBinder m_DataGridFieldModelBinder;
        
        public FieldModelBinderProvider()
        {
            m_FieldModelBinder = new FieldModelBinder();
            m_DataGridFieldModelBinder = new DataGridFieldModelBinder();
        }

        #region Implementation of IModelBinderProvider

        public IModelBinder GetBinder(Type modelType)
        {
            // The grid check comes first so a type that is both a grid and a field gets the grid
            // binder.
            if (typeof(IDataGridField).IsAssignableFrom(modelType)) return m_DataGridFieldModelBinder;
            if (!typeof(IField).IsAssignableFrom(modelType)) return null;

            return m_FieldModelBinder;
        }

        #endregion
    }
}
