/*
 * Turns a WGS84 latitude and longitude into labelled display lines for one of several entry
 * formats, and maps the format labels back to their enum values. The Datum setter looks the datum
 * name up and stores the resulting datum object, which DisplayCoords then uses in the deg/min/sec,
 * deg/min.mmm, UTM and default decimal branches. The XY, Australian Map Grid and British National
 * Grid branches ignore the selected datum and convert with their own fixed datums. DisplayCoords
 * picks exactly one branch from DataEntryDisplayType and returns two lines, or three for the UTM,
 * map grid and national grid formats.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALLATIA.Core.GeoMap {
    /// <summary>
    /// Turns a WGS84 position into display lines for the chosen entry format, converting to the
    /// selected datum first where the format uses one.
    /// </summary>
    public class ProjectedCoordinateSystem {

        /// <summary>
        /// Each enum member has exactly one label here. GetTypeFromString reverses this map by
        /// exact string match, so two entries with the same label would make the later one
        /// unreachable.
        /// </summary>
        public static readonly Dictionary<DataEntryDisplayTypes, string> DataEntryDisplayTypeMap = new Dictionary<DataEntryDisplayTypes, string> {
            { DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC, "lat/long: deg/min/sec" },
            { DataEntryDisplayTypes.LAT_LONG_DECIMAL_DEGREES, "lat/long: decimal degrees" },
            { DataEntryDisplayTypes.COORDINATE_SYSTEM_XY, "coordinate system x,y" },
            { DataEntryDisplayTypes.UTM_COORDS, "UTM" },
            { DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID, "Australian Map Grid" },
            { DataEntryDisplayTypes.UK_COORDS, "British National Grid" },
            { DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS, "lat/long: deg/min.mmm" }
        };

        /// <summary>
        /// LAT_LONG_DECIMAL_DEGREES has no branch of its own in DisplayCoords and is served by the
        /// final else.
        /// </summary>
        public enum DataEntryDisplayTypes {
            LAT_LONG_DEG_MIN_SEC,
            LAT_LONG_DECIMAL_DEGREES,
            COORDINATE_SYSTEM_XY,
            UTM_COORDS,
            AUSTRALIAN_MAP_GRID,
            UK_COORDS,
            LAT_LONG_DEG_MIN_THOUSANDS 
        };

        /// <summary>
        /// The constructor runs the Datum setter, which keeps this field in step with _Datum.
        /// </summary>
        private allatia.geoMap.Datum _DatumGeo;

        /// <summary>
        /// An unknown or null label falls back to decimal degrees.
        /// </summary>
        public static DataEntryDisplayTypes GetTypeFromString(string s) {
            DataEntryDisplayTypes result = DataEntryDisplayTypes.LAT_LONG_DECIMAL_DEGREES;
            // The comparison is ordinal and case-sensitive, so "UTM" gives UTM_COORDS but "utm"
            // falls back to decimal degrees.
            var found = DataEntryDisplayTypeMap.Where(item => item.Value == s);
            if (found.Any()) {
                // With unique labels there is at most one match, so First simply takes it.
                result = found.First().Key;
            }
            return result;
        }

        /// <summary>
        /// The map centre is read only by the COORDINATE_SYSTEM_XY branch, where it is the origin
        /// of the X/Y offsets.
        /// </summary>
        public double MapCenterLatitude { get; set; }
        public double MapCenterLongitude { get; set; }
        public DataEntryDisplayTypes DataEntryDisplayType { get; set; }
        /// <summary>
        /// DisplayCoords never reads ProjectedCoordinateSystemName or Projection.
        /// </summary>
        public string ProjectedCoordinateSystemName { get; set; }
        public string Projection { get; set; }

        private string _Datum = "";
        public string Datum {
            get { return _Datum; }
            set {
                _Datum = value;
                // An unknown datum name, including the empty name set by the constructor, falls
                // back to WGS84.
                if (!allatia.geoMap.DatumTable.TryGetValue(_Datum, out _DatumGeo)) {
                    _DatumGeo = allatia.geoMap.Datum.WGS84Datum;
                }
            }
        }

        public static string GetLatLongCoordinateSystemName() { return "Latitude/Longitude"; }
        public static string GetUnprojectedCoordinateSystemName() { return "Unprojected flat linear"; }

        /// <summary>
        /// The defaults give a deg/min/sec lat/long display centred at 44, -123.
        /// </summary>
        public ProjectedCoordinateSystem() {
            MapCenterLatitude = 44;
            MapCenterLongitude = -123;
            DataEntryDisplayType = DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC;
            ProjectedCoordinateSystemName = GetLatLongCoordinateSystemName();
            Projection = "";
            Datum = "";
        }

        /// <summary>
        /// outputPadding pads each label to a fixed width so the values line up; for example, 12
        /// turns "Zone: " into "Zone:" followed by seven spaces. PadRight does not cut labels that
        /// are already longer.
        /// </summary>
        public List<string> DisplayCoords(int outputPadding, double startLatWGS84, double startLngWGS84) {

            List<string> strings = new List<string>();

            int startXDeg = 0;
            int startXMin = 0;
            double startXSec = 00.00;
            int startYDeg = 0;
            int startYMin = 0;
            double startYSec = 0.00;

            // The altitude is converted from 0 and its result is never printed.
            double startLatToDisplay=0, startLngToDisplay=0, startAltToDisplay=0.0;

            // Guards the case where the Datum setter has never run, which would leave _DatumGeo
            // null.
            if (_DatumGeo == null) {
                _DatumGeo = allatia.geoMap.Datum.WGS84Datum;
            }

            if (DataEntryDisplayType == DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC)
            {
                startLatToDisplay = 0.0; startLngToDisplay = 0.0; startAltToDisplay = 0.0;
                // Latitude and longitude are converted to the selected datum first and only then
                // split into degrees, minutes and seconds.
                _DatumGeo.convertFromWGS84(startLatWGS84, startLngWGS84, 0, ref startLatToDisplay, ref startLngToDisplay, ref startAltToDisplay);
                allatia.geoMap.DegreeFormat.DecimalDegToDMS(startLatToDisplay, ref startXDeg, ref startXMin, ref startXSec);
                startYDeg = 0; startYMin = 0; startYSec = 0.00;
                allatia.geoMap.DegreeFormat.DecimalDegToDMS(startLngToDisplay, ref startYDeg, ref startYMin, ref startYSec);

                char separator = (char)0x00B0; /* '°' */
                // The hemisphere letter comes from the WGS84 input while the degree parts come
                // from the converted values, and the parts are printed as absolute values.
                char latDir = startLatWGS84 < 0.0 ? 'S' : 'N';
                char lngDir = startLngWGS84 < 0.0 ? 'W' : 'E';
                // Minutes are printed with two digits and seconds as 00.00. If the split gives 44,
                // 5 and 3.2, the line ends "N 44°05'03.20"".
                strings.Add("Latitude: ".PadRight(outputPadding) + latDir + " " +
                    Math.Abs(startXDeg) + separator + Math.Abs(startXMin).ToString("D2") + "\'" + Math.Abs(startXSec).ToString("00.00") + "\"");
                strings.Add("Longitude: ".PadRight(outputPadding) + lngDir + " " +
                    Math.Abs(startYDeg) + separator + Math.Abs(startYMin).ToString("D2") + "\'" + Math.Abs(startYSec).ToString("00.00") + "\"");
            }
            else if (DataEntryDisplayType == DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS)
            {
                startLatToDisplay = 0.0; startLngToDisplay = 0.0; startAltToDisplay = 0.0;
                _DatumGeo.convertFromWGS84(startLatWGS84, startLngWGS84, 0, ref startLatToDisplay, ref startLngToDisplay, ref startAltToDisplay);
                // Unlike the branch above, the latitude parts are reset here before the split,
                // although the split call fills them anyway.
                startXDeg = 0; startXMin = 0; startXSec = 00.00;
                allatia.geoMap.DegreeFormat.DecimalDegToDMS(startLatToDisplay, ref startXDeg, ref startXMin, ref startXSec);
                startYDeg = 0; startYMin = 0; startYSec = 0.00;
                allatia.geoMap.DegreeFormat.DecimalDegToDMS(startLngToDisplay, ref startYDeg, ref startYMin, ref startYSec);

                char separator = (char)0x00B0; /* '°' */
                char latDir = startLatWGS84 < 0.0 ? 'S' : 'N';
                char lngDir = startLngWGS84 < 0.0 ? 'W' : 'E';
                
                // Seconds are turned into a fraction of a minute and printed after the whole
                // minutes, e.g. 30" gives 30/60 = .500, so 12 minutes prints as "12.500".
                var xMin = startXSec / 60;
                var yMin = startYSec / 60;
                // "0.000" rounds the fractional minutes to three places, so 12 minutes 59.9999
                // seconds prints as 13.000 while the degrees stay unchanged.
                strings.Add("Latitude: ".PadRight(outputPadding) + latDir + " " +
                    Math.Abs(startXDeg) + separator + (Math.Abs(startXMin) + Math.Abs(xMin)).ToString("0.000"));
                strings.Add("Longitude: ".PadRight(outputPadding) + lngDir + " " +
                    Math.Abs(startYDeg) + separator + (Math.Abs(startYMin) + Math.Abs(yMin)).ToString("0.000"));
            }
            else if (DataEntryDisplayType == DataEntryDisplayTypes.COORDINATE_SYSTEM_XY)
            {
                // These starting values are overwritten by the out arguments of the conversions
                // below.
                double startLatAsDouble = MapCenterLatitude;
                double startLngAsDouble = MapCenterLongitude;
                double latAsDouble = startLatWGS84;
                double lngAsDouble = startLngWGS84;

                // X and Y are offsets from the map centre: both the centre and the point are
                // projected with the same fixed datum and a scale factor of 0.9996, and the
                // results are subtracted.
                allatia.geoMap.blockProjections.UTM.Fortran_cd_conv_UTM_datum.convertFromWGS84(MapCenterLatitude, MapCenterLongitude, out startLatAsDouble, out startLngAsDouble);
                allatia.geoMap.blockProjections.UTM.Fortran_cd_conv_UTM_datum.convertFromWGS84(startLatWGS84, startLngWGS84, out latAsDouble, out lngAsDouble);

                double startXMerid = 0.0;
                double startYMerid = 0.0;
                // The zone is found from the centre and then passed by ref into the point's
                // projection, so both positions use the same zone.
                int startXYZone = 1;
                double startXUTM = 0.0;
                double startYUTM = 0.0;
                // 0.9996 is passed to the UTM projection as its scale factor.
                var utmCoords = new allatia.geoMap.blockProjections.UTM(allatia.geoMap.blockProjections.UTM.Fortran_cd_conv_UTM_datum, 0.9996);
                // The zone found for the centre is passed by ref into the point's projection; the
                // ref arguments are in the order northing then easting, so the "x" below is built
                // from the first result.
                utmCoords.latDLngDToxy(startLatAsDouble, startLngAsDouble, ref startXYZone, ref startYMerid, ref startXMerid);
                utmCoords.latDLngDToxy(latAsDouble, lngAsDouble, ref startXYZone, ref startYUTM, ref startXUTM);

                // For example, a point projected 250 m further along the first result than the
                // centre gives x = 250.
                var x = startYUTM - startYMerid;
                var y = startXUTM - startXMerid;

                // The unit comes from the global measurement preference and not from this object.
                if (MapPrefInfo.MeasurementSystem == Geo.MeasurementSystem.METRIC) {
                    strings.Add("X: ".PadRight(outputPadding) + x.ToString("F1") + " m");
                    strings.Add("Y: ".PadRight(outputPadding) + y.ToString("F1") + " m");
                } else {
                    // Metres to feet (1 m = 3.2808... ft), e.g. 100 m prints as 328.08 ft.
                    var xFt = x * 3.280839895013123;
                    var yFt = y * 3.280839895013123;
                    strings.Add("X: ".PadRight(outputPadding) + xFt.ToString("F2") + " ft");
                    strings.Add("Y: ".PadRight(outputPadding) + yFt.ToString("F2") + " ft");
                }

            }
            else if (DataEntryDisplayType == DataEntryDisplayTypes.UTM_COORDS)
            {
                double latAsDouble = 0, lngAsDouble = 0;
                // Unlike the deg/min branches, this overload has no altitude and takes out
                // parameters.
                _DatumGeo.convertFromWGS84(startLatWGS84, startLngWGS84, out latAsDouble, out lngAsDouble);
                double startXMerid = 0.0;
                double startYMerid = 0.0;
                int startXYZone = 1;
                var utmCoords = new allatia.geoMap.blockProjections.UTM(_DatumGeo, 0.9996);
                // Here the easting is the first ref result and the northing the second, so they
                // are labelled in that order below.
                utmCoords.latDLngDToxy(latAsDouble, lngAsDouble, ref startXYZone, ref startXMerid, ref startYMerid);

                // E/W and N/S are picked from the sign of the projected easting and northing, not
                // from the hemisphere.
                char latDir = startYMerid < 0.0 ? 'S' : 'N';
                char lngDir = startXMerid < 0.0 ? 'W' : 'E';

                // The zone comes from the projection, starting from 1, and easting and northing
                // print to one decimal, such as 512345.6.
                strings.Add("Zone: ".PadRight(outputPadding) + startXYZone.ToString());
                strings.Add((lngDir + ": ").PadRight(outputPadding) + startXMerid.ToString("F1"));
                strings.Add((latDir + ": ").PadRight(outputPadding) + startYMerid.ToString("F1"));

            }
            else if (DataEntryDisplayType == DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID)
            {
                double latAsDouble = 0, lngAsDouble = 0;
                // The Australian grid always converts with its own datum, whatever the Datum
                // property holds.
                allatia.geoMap.blockProjections.AustraliaMapGrid66.Datum.convertFromWGS84(startLatWGS84, startLngWGS84, out latAsDouble, out lngAsDouble);
                double startXMerid = 0.0;
                double startYMerid = 0.0;
                int startXYZone = 1;
                // As in the UTM branch, the first ref result is printed as the easting and the
                // second as the northing.
                allatia.geoMap.blockProjections.AustraliaMapGrid66.latDLngDToxy(latAsDouble, lngAsDouble, ref startXYZone, ref startXMerid, ref startYMerid);

                char latDir = startYMerid < 0.0 ? 'S' : 'N';
                char lngDir = startXMerid < 0.0 ? 'W' : 'E';

                // The zone is printed without its sign.
                startXYZone = Math.Abs(startXYZone);
                strings.Add("Zone: ".PadRight(outputPadding) + startXYZone.ToString());
                strings.Add((lngDir + ": ").PadRight(outputPadding) + startXMerid.ToString("F1"));
                strings.Add((latDir + ": ").PadRight(outputPadding) + startYMerid.ToString("F1"));

            }
            else if (DataEntryDisplayType == DataEntryDisplayTypes.UK_COORDS)
            {
                double latAsDouble = startLatWGS84;
                double lngAsDouble = startLngWGS84;
                // The British grid converts with its own OSGS36 datum and ignores the Datum
                // property.
                allatia.geoMap.blockProjections.UK_NationalGrid.Datum_OSGS36.convertFromWGS84(startLatWGS84, startLngWGS84, out latAsDouble, out lngAsDouble);
                double startXMerid = 0.0;
                double startYMerid = 0.0;
                string xyPrefix = "";
                double x = 0, y = 0;
                // A failed conversion is not checked, so the zero start values and an empty block
                // prefix may be printed.
                allatia.geoMap.blockProjections.UK_NationalGrid.TryLatLngToUK(latAsDouble, lngAsDouble, ref startXMerid, ref startYMerid, ref xyPrefix, ref x, ref y);

                char latDir = startYMerid < 0.0 ? 'S' : 'N';
                char lngDir = startXMerid < 0.0 ? 'W' : 'E';

                // The block prefix prints as its own line, ahead of the easting and northing.
                strings.Add("Coordinate Block: ".PadRight(outputPadding) + xyPrefix);
                strings.Add((lngDir + ": ").PadRight(outputPadding) + startXMerid.ToString("F1"));
                strings.Add((latDir + ": ").PadRight(outputPadding) + startYMerid.ToString("F1"));
            }
            else
            {
                // default - "Latitude/Longitude"

                startLatToDisplay = 0.0; startLngToDisplay = 0.0; startAltToDisplay = 0.0;
                // Only this branch keeps the sign in the values and prints no hemisphere letters,
                // so 44.1234567 south shows as -44.123457 to six decimals.
                _DatumGeo.convertFromWGS84(startLatWGS84, startLngWGS84, 0, ref startLatToDisplay, ref startLngToDisplay, ref startAltToDisplay);
                strings.Add("Latitude: ".PadRight(outputPadding) + startLatToDisplay.ToString("F6"));
                strings.Add("Longitude: ".PadRight(outputPadding) + startLngToDisplay.ToString("F6"));
            }

            // Latitude-type lines always come after any zone or block line, and for degree formats
            // latitude precedes longitude.
            return strings;
        }


    }
}
