/*
 * Compares two objects by one property value for sorting, with the order chosen by a sort
 * direction. The default comparer for the property's type is fetched through reflection. It
 * compares the boxed values, and the result is multiplied by 1 or -1.
 */
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.ComponentModel;

namespace Meldator
{
    public class PropertyComparer<T> : IComparer<T>
    {
        private IComparer comparer;
        private PropertyDescriptor propertyDescriptor;
        private int reverse;

        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            propertyDescriptor = property;
            var comparerForPropertyType = typeof (Comparer<>).MakeGenericType(property.PropertyType);
            // Reads the static Comparer<PropertyType>.Default through reflection, because the type
            // is only known at run time.
            comparer = (IComparer)comparerForPropertyType.InvokeMember("Default",
                BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.Public, null,
                null, null);
            SetListSortDirection(direction);
        }

        #region IComparer<T> Members

        public int Compare(T x, T y)
        {
            // With ascending direction, values 3 and 5 give a negative result; descending
            // multiplies it by -1, giving a positive one.
            return reverse*comparer.Compare(propertyDescriptor.GetValue(x),
                propertyDescriptor.GetValue(y));
        }

        #endregion

        private void SetPropertyDescriptor(PropertyDescriptor descriptor)
        {
            propertyDescriptor = descriptor;
            var comparerForPropertyType = typeof (Comparer<>).MakeGenericType(descriptor.PropertyType);
            comparer = (IComparer)comparerForPropertyType.InvokeMember("Default",
                BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.Public, null,
                null, null);
        }

        private void SetListSortDirection(ListSortDirection direction)
        {
            reverse = direction == ListSortDirection.Ascending ? 1 : -1;
        }

        /// <summary>
        /// Lets one comparer be reused for a new sort column and direction.
        /// </summary>
        public void SetPropertyAndDirection(PropertyDescriptor descriptor, ListSortDirection direction)
        {
            SetPropertyDescriptor(descriptor);
            SetListSortDirection(direction);
        }
    }
}
