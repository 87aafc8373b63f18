using System.Collections.Generic;

namespace DravoRo
{
    /// <summary>
    /// Orders channel choices: the empty choice first, then numbers by value, then other text.
    /// </summary>
    public class StringNumberComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (string.IsNullOrEmpty(x) || string.IsNullOrEmpty(y))
            {
                return string.IsNullOrEmpty(x) ? (string.IsNullOrEmpty(y) ? 0 : -1) : 1;
            }
            double xNum, yNum;
            bool bXNum = double.TryParse(x, out xNum);
            bool bYNum = double.TryParse(y, out yNum);
            if (bXNum && bYNum)
            {
                return xNum.CompareTo(yNum);
            }
            if (bXNum != bYNum)
            {
                return bXNum ? -1 : 1;
            }
            return string.Compare(x, y);
        }
    }
}
