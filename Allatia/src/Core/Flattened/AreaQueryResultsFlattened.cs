/*
 * Exposes a ResultDataArea and a TxData to a grid as string properties. Getters format with the
 * invariant culture and a fixed number of decimals, and setters parse with TryParse, so text that
 * does not parse stores 0 and no exception reaches the grid. Area is the only value whose units
 * follow MapPrefInfo.MeasurementSystem. That setting is read on every get and set, so switching
 * systems changes what is shown without touching the stored numbers. Unlike the coordinate rows,
 * none of these setters changes ObjectState.
 */
using System;
using System.Globalization ;

using ALLATIA.Geo;
using ALLATIA.Core.Query;

namespace ALLATIA.Core.Flattened
{
    //Area query results
    public class AreaQueryResultsFlattened : ALLATIABaseObject
    {
        /// <summary>
        /// The constructor replaces this default. Unlike txData, a null data argument is not
        /// replaced, and every result property dereferences it, so data must be non-null.
        /// </summary>
        private ALLATIA.Core.Query.ResultDataArea _resultData = new ResultDataArea();
        /// <summary>
        /// Chooses the unit pair for Area: km² and mi² when true, m² and ft² when false.
        /// </summary>
        private bool _bAreaIsKM = true;
        private TxData _TxData;

        /// <summary>
        /// A null txData is replaced by a default, so the TxData properties below never hit null.
        /// </summary>
        public AreaQueryResultsFlattened(ResultDataArea data, TxData txData, bool bAreaIsKM)
        {
            _resultData = data;
            _TxData = txData;
            _bAreaIsKM = bAreaIsKM;

            if (_TxData == null)
            {
                _TxData = new TxData();
            }
        }

        public string ServerID
        {
            get { return _resultData.ServerID; }
            set { _resultData.ServerID = value; }
        }

        /// <summary>
        /// Stored area is metric: km² when _bAreaIsKM is true, otherwise m². It is converted only
        /// for the English system, e.g. 10 km² shows "3.861" mi².
        /// </summary>
        public string Area     
        {
            get 
            {
                double areaVal = _resultData.Area;
                // Metric display returns the stored value unchanged, so only the English branch
                // converts.
                if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
                {
                    if (_bAreaIsKM)
                    { 
                        // km² to mi².
                        areaVal *= .386102;
                    }
                    else
                    {
                        // m² to ft².
                        areaVal *= 10.7639;
                    }
                }
                // Three decimals with a dot separator and no grouping, whatever the user's locale.
                return areaVal.ToString("F3", CultureInfo.InvariantCulture);
            }
            set 
            {
                // Text that does not parse stores 0. The factors undo those in the getter: mi² to
                // km², ft² to m².
                double newVal = 0.0 ;
                // AllowThousands with the invariant culture treats ',' as grouping, so "1,234.5"
                // parses as 1234.5. For example, entering "3.861" in the English system with km
                // gives 3.861 * 2.58999 ≈ 9.99995 km². Because of the F3 rounding in the getter, a
                // round trip is close to the stored 10 but not exact.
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
                _resultData.Area = newVal;
            }
        }

        public string AreaPercent     
        {
            // The percentage is shown as stored, with two decimals and no unit conversion.
            get { return _resultData.AreaPercent.ToString("F2", CultureInfo.InvariantCulture); }
            set 
            {
                double atVal = 0.0;
                // Unparsable text stores 0 here too.
                Double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out atVal);
                _resultData.AreaPercent = atVal;
            }
        }

        public string AverageValue
        {
            get { return _resultData.AverageValue; }
            set { _resultData.AverageValue = value; }
        }

        // TxData
        public string MaxEiRP
        {
            // MaxEiRP is shown and stored unchanged, with two decimals.
            get { return _TxData.MaxEiRP.ToString("F2", CultureInfo.InvariantCulture); }
            set 
            { 
                double powPfVal = 0.0;
                Double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out powPfVal);
                _TxData.MaxEiRP = powPfVal;
            }
        }

        /// <summary>
        /// Height is stored in metres and always shown in feet, whatever the measurement system.
        /// The setter converts back.
        /// </summary>
        public string AntennaHeight
        {
            get 
            { 
                // Because the getter rounds to one decimal in feet, typing the shown value back
                // can store metres that differ slightly from the original.
                return (_TxData.AntennaHeight * MapPrefInfo.CALC_M_FT).ToString("F1", CultureInfo.InvariantCulture );
            }
            set 
            { 
                double htRxm = 0.0;
                Double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out htRxm);
                // The conversion is applied after parsing, so a failed parse still stores 0 m.
                htRxm *= MapPrefInfo.CALC_FT_M;
                _TxData.AntennaHeight = htRxm;
            }
        }

        public string AntennaAzimuth
        {
            // Azimuth is passed through with no unit change, with one decimal.
            get { return _TxData.AntennaAzimuth.ToString("F1", CultureInfo.InvariantCulture); }
            set 
            { 
                double azimuth = 0.0;
                Double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out azimuth);
                _TxData.AntennaAzimuth = azimuth;
            }
        }

        public string Frequency
        {
            // Frequency is passed through as stored. There is no MHz or other unit conversion
            // here.
            get { return _TxData.Frequency.ToString( "F1", CultureInfo.InvariantCulture); }
            set 
            { 
                double freqMhz = 0.0;
                Double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out freqMhz);
                _TxData.Frequency = freqMhz;
            }
        }
    }//AreaQueryResultsFlattened
}
