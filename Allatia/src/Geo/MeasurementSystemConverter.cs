/*
 * Converts a measurement system name to its enum value through the converter attribute placed on
 * the enum.
 */
using ALLATIA.Util;

namespace ALLATIA.Geo {  

    public class MeasurementSystemConverter : StringToIntConverterAttribute {
        public override int Convert(string s) {
            // Only an exact, case-sensitive "English" gives ENGLISH; any other string, including
            // null, gives METRIC.
            if (s == "English") {
                return (int)MeasurementSystem.ENGLISH;
            }
            return (int)MeasurementSystem.METRIC;
        }
    }

    [MeasurementSystemConverter]
    public enum MeasurementSystem { METRIC = 1, ENGLISH = 2 };

}
