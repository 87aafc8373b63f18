/*
 * Exposes one clutter query result as display strings and converts the stored area when the map
 * preferences use the English measurement system. The Area getter formats with three decimals and
 * the setter parses text back, both culture-invariant. Each conversion factor is chosen by the
 * flag given at construction.
 */
using System;
using System.Globalization ;

using ALLATIA.Geo;
using ALLATIA.Core.Query;

namespace ALLATIA.Core.Flattened
{
    // Clutter query results
    public class ClutterQueryResultsFlattened : ALLATIABaseObject
    {
        private ALLATIA.Core.Query.ResultDataClutter _resultData = new ResultDataClutter();
        private bool _bAreaIsKM = true;

        public ClutterQueryResultsFlattened(ResultDataClutter data, bool bAreaIsKM)
        {
            _resultData = data;
            _bAreaIsKM = bAreaIsKM;
        }

        public string Clutter   
        {
            get { return _resultData.ClutterType ; }
            set { _resultData.ClutterType = value; }
        }

        public string Area     
        {
            get {
                double areaVal = _resultData.Area;
                // Example with the flag set: a stored 10 reads as 10 × 0.386102 = "3.861"; without
                // the flag the factor is 10.7639. In any other measurement system the stored value
                // is shown unchanged.
                if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
                {
                    if (_bAreaIsKM)
                    {
                        areaVal *= .386102;
                    }
                    else
                    {
                        areaVal *= 10.7639 ;
                    }
                }
                return areaVal.ToString("F3", CultureInfo.InvariantCulture);
            }
            set 
            {
                double newVal = 0.0;
                // Text that fails to parse leaves newVal at 0, which is then stored, and
                // AllowThousands lets "1,234.5" parse. The factors below are the reciprocals of
                // the getter's, so entering 3.861 with the flag set stores about 10.
                Double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out newVal);
                if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
                {
                    if (_bAreaIsKM)
                    {
                        newVal *= 2.58999;
                    }
                    else
                    {
                        newVal *= 0.092903;
                    }
                }
                _resultData.Area = newVal ;
            }
        }

        public string AreaPercent     
        {
            get { return _resultData.AreaPercent.ToString("F2", CultureInfo.InvariantCulture); }
            set 
            { 
                double atPct = 0.0;
                // Text that fails to parse is likewise stored as 0, and no range is enforced on
                // the percentage.
                Double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out atPct);
                _resultData.AreaPercent = atPct;
            }
        }
    }//ClutterQueryResultsFlattened
}
