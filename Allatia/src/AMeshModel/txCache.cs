using System.Collections.Generic;

namespace AMeshModel
{
    /// <summary>
    /// Path results between pairs of meters, keyed by the pair.
    /// </summary>
    public class mmPairDict : Dictionary<mm_pair, double>
    {
    }

    /// <summary>
    /// The path-loss cache of one router: router-to-meter results, meter-to-meter results along
    /// the hop direction and sideways.
    /// </summary>
    public class txCache
    {
        public Dictionary<tm_pair, double> tranyMeterResults = new Dictionary<tm_pair, double>();
        public mmPairDict meterMeterResults = new mmPairDict();
        public mmPairDict sideMeterMeterResults = new mmPairDict();
    }
}
