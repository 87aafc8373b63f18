/*
 * Orders objects by the value of one named property, read through reflection, for non-generic
 * IComparer sorting.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SyleRa.Grid_Stuff
{
     public class ObjectPropertyComparer : System.Collections.IComparer
    {
        private string PropertyName;
        public ObjectPropertyComparer(String propertyName) { PropertyName = propertyName; }
        /// <summary>
        /// Null values sort first and other values must implement IComparable; a missing property
        /// or a null argument throws NullReferenceException.
        /// </summary>
        public int Compare(object x, object y)
        {
            object xValue = x.GetType().GetProperty(PropertyName).GetValue(x, null);
            object yValue = y.GetType().GetProperty(PropertyName).GetValue(y, null);

            if ((xValue != null) && (yValue == null)) return 1;
            if ((xValue == null) && (yValue != null)) return -1;
            if ((xValue == null) && (yValue == null)) return 0;
            return ((IComparable)xValue).CompareTo(yValue);
        }
    }
}
