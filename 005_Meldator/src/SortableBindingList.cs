using System.Collections.Generic;
using System.ComponentModel;

namespace Meldator
{
    /// <summary>
    /// A BindingList that a DataGridView can sort by clicking a column header: the items are
    /// ordered by the bound property, strings without regard to case, nulls first.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool m_bIsSorted;
        private ListSortDirection m_SortDirection;
        private PropertyDescriptor m_SortProperty;

        public SortableBindingList()
        {
        }

        /// <summary>
        /// The items are copied into a new List&lt;T&gt;, so sorting never reorders the caller's
        /// list and ApplySortCore finds a List&lt;T&gt;; null gives an empty list.
        /// </summary>
        public SortableBindingList(IList<T> Items)
            : base(new List<T>(Items ?? new List<T>()))
        {
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return m_bIsSorted; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return m_SortDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return m_SortProperty; }
        }

        protected override void ApplySortCore(PropertyDescriptor Property, ListSortDirection Direction)
        {
            // Sorting is done in place on a List<T>; with any other backing the call does nothing
            // and the sort state is unchanged.
            List<T> SortedItems = Items as List<T>;
            if (SortedItems == null)
            {
                return;
            }

            // List.Sort is not stable, so equal keys keep their order only by chance; a stable
            // ordering is built instead.
            List<KeyValuePair<int, T>> Indexed = new List<KeyValuePair<int, T>>();
            for (int i = 0; i < SortedItems.Count; i++)
            {
                Indexed.Add(new KeyValuePair<int, T>(i, SortedItems[i]));
            }
            Indexed.Sort(delegate (KeyValuePair<int, T> A, KeyValuePair<int, T> B)
            {
                int nResult = CompareValues(Property.GetValue(A.Value), Property.GetValue(B.Value));
                if (Direction == ListSortDirection.Descending)
                {
                    nResult = -nResult;
                }
                // Ties fall back to the original index in both directions. Rows B1, A, B2 sorted
                // by letter give A, B1, B2 ascending and B1, B2, A descending.
                return nResult != 0 ? nResult : A.Key.CompareTo(B.Key);
            });

            SortedItems.Clear();
            foreach (KeyValuePair<int, T> Item in Indexed)
            {
                SortedItems.Add(Item.Value);
            }

            m_SortProperty = Property;
            m_SortDirection = Direction;
            m_bIsSorted = true;

            // Changing Items directly raises no ListChanged events, so one Reset is sent once the
            // new order is in place.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // Only the sort state is cleared; the items keep their sorted order.
            m_bIsSorted = false;
            m_SortProperty = null;
        }

        private static int CompareValues(object Value1, object Value2)
        {
            if (Value1 == null)
            {
                // Null sorts before any value, so nulls come first when ascending.
                return Value2 == null ? 0 : -1;
            }
            if (Value2 == null)
            {
                return 1;
            }
            if (Value1 is string && Value2 is string)
            {
                return string.Compare((string)Value1, (string)Value2, System.StringComparison.OrdinalIgnoreCase);
            }
            if (Value1 is System.IComparable)
            {
                return ((System.IComparable)Value1).CompareTo(Value2);
            }
            return string.Compare(Value1.ToString(), Value2.ToString(), System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
