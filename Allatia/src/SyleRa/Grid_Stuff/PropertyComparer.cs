using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SyleRa.Grid_Stuff
{
    /// <summary>
    /// Orders list items by one property, nulls first, as SortableBindList sorts a column.
    /// </summary>
    public class PropertyComparer<T> : IComparer<T>
    {
        private PropertyDescriptor m_Property;
        private ListSortDirection m_Direction;

        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            m_Property = property;
            m_Direction = direction;
        }

        public int Compare(T x, T y)
        {
            object xValue = m_Property.GetValue(x);
            object yValue = m_Property.GetValue(y);
            int result;
            if (xValue == null)
            {
                result = yValue == null ? 0 : -1;
            }
            else if (yValue == null)
            {
                result = 1;
            }
            else if (xValue is IComparable)
            {
                result = ((IComparable)xValue).CompareTo(yValue);
            }
            else
            {
                result = string.Compare(xValue.ToString(), yValue.ToString());
            }
            return m_Direction == ListSortDirection.Ascending ? result : -result;
        }
    }
}
