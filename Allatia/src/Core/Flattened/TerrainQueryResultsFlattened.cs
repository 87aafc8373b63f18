/*
 * Wraps a ResultDataTerrain and exposes its threshold index, area, area percent and average, with
 * the last three as invariant-culture strings. Reading a property formats the stored double.
 * Writing one parses the string back into the wrapped object, which is the same instance passed to
 * the constructor. Area alone is converted when the English measurement system is selected.
 */
using System;
using ALLATIA.Core.Query;
using ALLATIA.Core;
using System.Globalization;

namespace ALLATIA.Core.Flattened
{
    public class TerrainQueryResultsFlattened : ALLATIABaseObject
    {
        // PROPERTIES
        public int ThresholdIndex
        {
            get
            {
                return _resultData.ThresholdIndex;
            }
            set
            {
                _resultData.ThresholdIndex = value;
            }
        }
        public string Area
        {
            get
            {
                // The English factor depends on _bAreaIsKM. Example: a stored area of 10 reads as
                // "3.861" (10 × 0.386102) under the English system when _bAreaIsKM is true, and as
                // "10.000" otherwise.
                double area = _resultData.Area;
                // See if area needs to be converted
                // Return results that is converted due to user preference for Unit of measurement
                if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
                {
                    if (_bAreaIsKM)
                    {
                        area *= 0.386102; // KM^2 to mi^2
                    }
                    else // Acres
                    {
                        area *= 10.7639;
                    }
                }
                return area.ToString("F3", CultureInfo.InvariantCulture);
            }
            set
            {
                double area = 0.0;
                // Text that fails to parse stores 0 rather than throwing, because TryParse sets
                // its output to 0 on failure.
                Double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out area);

                // See if area needs to be converted
                // Return results that is converted due to user preference for Unit of measurement
                if (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.ENGLISH)
                {
                    if (_bAreaIsKM)
                    {
                        // These factors are the inverses of the getter's: 0.386102 × 2.58999 and
                        // 10.7639 × 0.092903 both come to about 1. A value read and written back
                        // therefore returns close to the stored amount; for example, "3.861"
                        // stores about 9.99995.
                        area *= 2.58999; // mi^2 to KM^2
                    }
                    else // Acres
                    {
                        area *= 0.092903;
                    }
                }
                _resultData.Area = area;
            }
        }
        public string AreaPercent
        {
            get
            {
                return _resultData.AreaPercent.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                double areaPer = 0.0;
                Double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out areaPer);
                _resultData.AreaPercent = areaPer;
            }
        }
        public string Average
        {
            get
            {
                return _resultData.AverageValue.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                double avg = 0.0;
                Double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out avg);
                _resultData.AverageValue = avg;
            }
        }

        // MEMBER DATA
        private ResultDataTerrain _resultData = new ResultDataTerrain();
        private Boolean _bAreaIsKM = true;

        // CONSTRUCTOR
        public TerrainQueryResultsFlattened(ResultDataTerrain data, Boolean bAreaIsKM)
        {
            // The object from the field initializer is replaced by the caller's object, kept by
            // reference. A null data makes every property access throw.
            _resultData = data;
            _bAreaIsKM = bAreaIsKM;
        }
    }
}
