using System.Collections.Generic;
using System.Linq;

namespace AMeshModel
{
    /// <summary>
    /// The span of a set of values widened by a margin on both sides.
    /// </summary>
    class Interval
    {
        double low;
        double high;

        public Interval(List<double> values, double margin)
        {
            if (values.Count == 0)
            {
                low = double.MaxValue;
                high = double.MinValue;
                return;
            }
            low = values.Min() - margin;
            high = values.Max() + margin;
        }

        public bool Contains(double x)
        {
            return x >= low && x <= high;
        }
    }
}
