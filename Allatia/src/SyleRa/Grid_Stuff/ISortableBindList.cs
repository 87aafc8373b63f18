/*
 * Declares a row-adding delegate and an interface for bracketing large deletes and sorts.
 */
using System;

namespace SyleRa.Grid_Stuff
{
    public delegate void AddRowDelegate( object rowObj );

    public interface ISortableBindList
    {
        void BeginLargeDelete();
        event EventHandler BeginSort;
        void EndLargeDelete();
        event EventHandler EndSort;
    }
}
