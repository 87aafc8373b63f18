/*
 * Orders ints ascending but never returns zero; equal values compare as less, so sorted
 * collections keep duplicate keys.
 */
using System.Collections.Generic;

namespace AutoRouterPlacement
{
    class DuplicateKeysOkComparer : IComparer<int>
    {
        public int Compare(int x, int y)
        {
            // https://msdn.microsoft.com/en-us/library/Aa664464(v=VS.71).aspx

            if (x < y) return -1;
            else if (x > y) return 1; else return -1;
        }
    }

}
