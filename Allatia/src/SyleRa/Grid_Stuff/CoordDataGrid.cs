/*
 * Shows and edits base-station locations in a vertical grid, one column per station and one row
 * per coordinate field. The formats are decimal degrees, degrees-minutes-seconds, degrees with
 * decimal minutes, X/Y offsets from the map centre, UTM, the Australian map grid and UK grid
 * squares. LatLngToGridCoords turns WGS84 points into the values for every format, and either
 * appends the coordinate rows or refreshes them. SetLocDataFromGrid reads the active format back
 * and stores WGS84 latitude, longitude and elevation on each BaseStationInfo. CalcElevation and
 * ValidateElevations handle the elevation rows through GetTerrain, and LocateItem takes a new
 * position from a native routine and refreshes the grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALLATIA.Core.GeoMap;
using ALLATIA.Core;
using ALLATIA.Core.Flattened;
using ALLATIA.Core.Tx;
using ALLATIA.Geo;
using allatia.geoMap;
using System.Linq;
using System.Runtime.InteropServices;
using allatia.geoMap.blockProjections;
using allatia.terrain;
using allatia.features;
using ALLATIA.Geo.LatLng;
namespace SyleRa.Grid_Stuff
{
    /// <summary>
    /// Each ROW_ field holds an index into Rows. Within a row, cell i belongs to the i-th station
    /// or point, so the loops below that are named 'row' actually walk cell positions. The row
    /// indices must match the order in which LatLngToGridCoords appends its rows, or values land in
    /// the wrong row.
    /// </summary>
    public class CoordDataGrid : VerticalDataGrid
    {
        /// <summary>
        /// Row indices come from the caller and are not range-checked here; an index past
        /// Rows.Count throws the first time it is used to index Rows.
        /// </summary>
        private int ROW_ELEVATION_SELECT;
        private int ROW_ELEVATION;
        private int ROW_LATITUDE;
        private int ROW_LONGITUDE;
        private int ROW_LATITUDE_DEGREES;
        private int ROW_LATITUDE_MINUTES;
        private int ROW_LATITUDE_SECONDS;
        private int ROW_LATITUDE_MIN_THOUS;
        private int ROW_LONGITUDE_DEGREES;
        private int ROW_LONGITUDE_MINUTES;
        private int ROW_LONGITUDE_SECONDS;
        private int ROW_LONGITUDE_MIN_THOUS;
        private int ROW_COORD_ZONE_NUM;
        private int ROW_COORD_UK_ZONE_LETTERS;
        private int ROW_COORD_EAST;
        private int ROW_COORD_NORTH;
        /// <summary>
        /// The texts shown in the elevation-select row, and their positions matter. Index 1 makes
        /// GetTerrain add building height. Index 2 marks manual entry in CalcElevation and
        /// ValidateElevations. StringToEnumElevationType maps position i to the i-th value of the
        /// elevation enum.
        /// </summary>
        public static string[] EnhancedElevationTypeStrings = new String[] {
           "Terrain elv. only (inside bldg. if present)", 
           "Terrain elv. + bldg. height (if present)",
           "Manual Entry"};
        /// <summary>
        /// Native entry point using the C calling convention. It receives the station's current
        /// latitude and longitude and returns a position through the out parameters; its bool
        /// result decides whether LocateItem changes anything.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool PInvokeLocateLatLong(double linkLat, double linkLong,
                          out double latitude, out double longitude);

        /// <summary>
        /// Only records the row indices. The parameter order differs from the field order: latitude
        /// and longitude rows come first and the two elevation rows last.
        /// </summary>
        public CoordDataGrid(
            int rowLatitude,
            int rowLongitude,
            int rowLatDegrees,
            int rowLatMinutes,
            int rowLatSeconds,
            int rowLatMinThous,
            int rowLongDegrees,
            int rowLongMins,
            int rowLongSecs,
            int rowLongMinThous,
            int rowCoordZoneNum,
            int rowCoordUK_ZoneLetters,
            int rowCoordEast,
            int rowCoordNorth,
            int rowElevationSelect,
            int rowElevation
            ) : base()
        {
            this.ROW_LATITUDE = rowLatitude;
            this.ROW_LONGITUDE = rowLongitude;
            this.ROW_LATITUDE_DEGREES = rowLatDegrees;
            this.ROW_LATITUDE_MINUTES = rowLatMinutes;
            this.ROW_LATITUDE_SECONDS = rowLatSeconds;
            this.ROW_LATITUDE_MIN_THOUS = rowLatMinThous;
            this.ROW_LONGITUDE_DEGREES = rowLongDegrees;
            this.ROW_LONGITUDE_MINUTES = rowLongMins;
            this.ROW_LONGITUDE_SECONDS = rowLongSecs;
            this.ROW_LONGITUDE_MIN_THOUS = rowLongMinThous;
            this.ROW_COORD_ZONE_NUM = rowCoordZoneNum;
            this.ROW_COORD_UK_ZONE_LETTERS = rowCoordUK_ZoneLetters;
            this.ROW_COORD_EAST = rowCoordEast;
            this.ROW_COORD_NORTH = rowCoordNorth;
            this.ROW_ELEVATION_SELECT = rowElevationSelect;
            this.ROW_ELEVATION = rowElevation;
        }
        /// <summary>
        /// Returns the row indices that make up the chosen display format. XY mode reuses the
        /// latitude and longitude rows because in that mode those rows hold X and Y. Any other
        /// display type gives an empty list, and the elevation rows are never included.
        /// </summary>
        public List<int> VisibleRowIDs(ProjectedCoordinateSystem.DataEntryDisplayTypes projCoordSys)
        {
            List<int> visibleRows = new List<int>();

            if (projCoordSys == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DECIMAL_DEGREES
                || projCoordSys == ProjectedCoordinateSystem.DataEntryDisplayTypes.COORDINATE_SYSTEM_XY)
            {
                visibleRows.Add(ROW_LATITUDE);
                visibleRows.Add(ROW_LONGITUDE);
            }
            else if (projCoordSys == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC)
            {
                // Degrees-minutes-seconds uses whole minutes and separate seconds rows, but not
                // the decimal-minute rows.
                visibleRows.Add(ROW_LATITUDE_DEGREES);
                visibleRows.Add(ROW_LATITUDE_MINUTES);
                visibleRows.Add(ROW_LATITUDE_SECONDS);

                visibleRows.Add(ROW_LONGITUDE_DEGREES);
                visibleRows.Add(ROW_LONGITUDE_MINUTES);
                visibleRows.Add(ROW_LONGITUDE_SECONDS);
            }
            else if (projCoordSys == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS)
            {
                // Decimal-minute mode has no seconds row, because seconds are folded into the
                // MIN_THOUS rows.
                visibleRows.Add(ROW_LATITUDE_DEGREES);
                visibleRows.Add(ROW_LATITUDE_MIN_THOUS);
                visibleRows.Add(ROW_LONGITUDE_DEGREES);
                visibleRows.Add(ROW_LONGITUDE_MIN_THOUS);
            }
            else if (projCoordSys == ProjectedCoordinateSystem.DataEntryDisplayTypes.UTM_COORDS
                || projCoordSys == ProjectedCoordinateSystem.DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID
                    || projCoordSys == ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS)
            {
                // UK references are keyed by square letters instead of a numeric zone. UTM and the
                // Australian map grid share the zone-number row.
                if (projCoordSys == ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS)
                {
                    visibleRows.Add(ROW_COORD_UK_ZONE_LETTERS);
                }
                else
                {
                    visibleRows.Add(ROW_COORD_ZONE_NUM);
                }
                visibleRows.Add(ROW_COORD_EAST);
                visibleRows.Add(ROW_COORD_NORTH);
            }
            return visibleRows;
        }

        /// <summary>
        /// Converts WGS84 points into the values for each display format. It returns an error
        /// message, or an empty string on success. With bUpdate true it writes into existing rows.
        /// With bUpdate false it appends fourteen rows, attaches numeric or combo editors with
        /// limits, and sets each row's visibility. An Australian or UK position outside its area
        /// returns a message before any cell is touched.
        /// </summary>
        public string LatLngToGridCoords(
            bool bUpdate,
            allatia.geoMap.Datum datum,
            ProjectedCoordinateSystem projCoordSys,
            List<ALLATIA.Geo.LatLng.LatLngHeightPt> coords)
        {
            // Feet are derived from metres at 3.280839895013123 per metre, so 100 m becomes about
            // 328.08 ft.
            bool bMetric = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC;
            List<double> lats = new List<double>();
            List<double> lngs = new List<double>();
            // Receives the converted height from the datum calls; that height is never displayed.
            double wgs84Height = 0.0;

            // lats and lngs start as datum-converted decimal degrees. The XY branch replaces them,
            // and in the other formats they are still written to the latitude and longitude rows.
            if (datum != null)
            {
                foreach (ALLATIA.Geo.LatLng.LatLngHeightPt coord in coords)
                {
                    double rLat = 0;
                    double rLng = 0;

                    // The point's own height is passed, but only the horizontal results are kept.
                    datum.convertFromWGS84
                        (coord.latitude, coord.longitude, coord.height, ref rLat, ref rLng, ref wgs84Height);
                    lats.Add(rLat);
                    lngs.Add(rLng);
                }
            }
            else
            { // copy base info directly
                // With no datum the WGS84 degrees are shown as they are.
                foreach (ALLATIA.Geo.LatLng.LatLngHeightPt coord in coords)
                {
                    lats.Add(coord.latitude);
                    lngs.Add(coord.longitude);
                }
            }
            // Each list is filled only by the branch for its format. A list left empty writes
            // nothing in update mode and adds a row with no values in build mode.
            List<int> LatDegs = new List<int>();
            List<int> LngDegs = new List<int>();
            List<int> LatMins = new List<int>();
            List<double> LatMinThous = new List<double>();
            List<double> LatSecsList = new List<double>();
            List<int> LngMins = new List<int>();
            List<double> LngSecsList = new List<double>();
            List<double> LngMinThous = new List<double>();
            List<int> zoneNums = new List<int>();
            List<double> EastList = new List<double>();
            List<double> NorthList = new List<double>();
            List<string> rowUKZoneLetters = new List<string>();

            // Zone, east, north and UK letters get one placeholder per point, so formats that
            // don't compute them still write 0 or an empty string. Branches that do compute a list
            // clear it first, so the list keeps one entry per point.
            for (int row = 0; row < coords.Count(); row++)
            {
                zoneNums.Add(0);
                EastList.Add(0);
                NorthList.Add(0);
                rowUKZoneLetters.Add("");
            }
            // Limits passed to CreateCellNumeric. The defaults suit decimal degrees and UTM; the
            // XY, Australian and UK branches replace some of them. The east and north limits are
            // scaled to feet later when the system isn't metric, and the degree rows are bounded
            // at ±89 latitude and ±179 longitude.
            decimal MIN_LAT = -90.0M, MAX_LAT = 90.0M,
                MIN_LNG = -180.0M, MAX_LNG = 180.0M,
                MIN_COORD_EAST = 165000.0M, MAX_COORD_EAST = 850000.0M,
                MIN_COORD_NORTH = 0.0M, MAX_COORD_NORTH = 9999999.9M,
                MIN_GEOG_LAT = -89, MAX_GEOG_LAT = 89,
                MIN_GEOG_LNG = -179, MAX_GEOG_LNG = 179;
            // Header texts for the two decimal rows. XY mode relabels them because those rows then
            // hold distances.
            string coordXText = "Latitude";
            string coordYText = "Longitude";
            // Decimal places for the latitude and longitude rows: 6 for degrees, and 4 once they
            // hold X/Y distances.
            int precision = 6;
            // Both the DMS and the decimal-minute values are computed here, so switching between
            // these two formats needs no further conversion.
            if (projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC
                || projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS)
            {
                double latDec = 0.0;
                double lngDec = 0.0;
                wgs84Height = 0.0;
                double latSec = 0.0;
                double lngSec = 0.0;
                int latDeg = 0;
                int lngDeg = 0;
                int latMin = 0;
                int lngMin = 0;

                foreach (ALLATIA.Geo.LatLng.LatLngHeightPt coord in coords)
                {
                    // Height is passed as 0 here, so only the horizontal position matters. A
                    // negative value keeps its sign in the degrees field, or in the minutes and
                    // seconds when degrees is 0; otherwise minutes and seconds are stored as
                    // absolute values and the sign is re-applied on read.
                    datum.convertFromWGS84(coord.latitude, coord.longitude, 0.0,
                        ref latDec, ref lngDec, ref wgs84Height);

                    // Example of the sign rule below. If DecimalDegToDMS returns 0 degrees and 30
                    // minutes for -0.5, latSign is -1 and the minutes cell holds -30, so the sign
                    // survives. With non-zero degrees latSign is 1, and minutes and seconds are
                    // stored as magnitudes.
                    DegreeFormat.DecimalDegToDMS(latDec, ref latDeg, ref latMin, ref latSec);
                    DegreeFormat.DecimalDegToDMS(lngDec, ref lngDeg, ref lngMin, ref lngSec);
                    LatDegs.Add(latDeg);
                    LngDegs.Add(lngDeg);

                    // The sign is moved only when degrees is zero, because a zero degrees field
                    // cannot carry it.
                    int latSign = (latDeg == 0 && latDec < 0) ? -1 : 1;
                    int lngSign = (lngDeg == 0 && lngDec < 0) ? -1 : 1;
                    LatMins.Add(latSign * Math.Abs(latMin));
                    LatSecsList.Add(latSign * Math.Abs(latSec));
                    LngMins.Add(lngSign * Math.Abs(lngMin));
                    LngSecsList.Add(lngSign * Math.Abs(lngSec));
                    // Decimal minutes add seconds/60 to the minutes, so 12' 30" gives 12.5.
                    LatMinThous.Add(latSign * Math.Abs(latMin + latSec / 60.0));
                    LngMinThous.Add(lngSign * Math.Abs(lngMin + lngSec / 60.0));
                }
            }
            else  if (projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.COORDINATE_SYSTEM_XY)
            {
                // XY mode measures offsets from the map centre in one UTM projection. Both the
                // centre and the point are projected, and the differences in easting and northing
                // become X and Y, held in the lats and lngs lists.
                coordXText = "X " + (bMetric ? "(m)" : "(ft)");
                coordYText = "Y " + (bMetric ? "(m)" : "(ft)");

                double mapCenterLat = projCoordSys.MapCenterLatitude,
                     mapCenterLng = projCoordSys.MapCenterLongitude;
                // Discards the decimal degrees so the lists hold only X/Y offsets, one per point.
                lats.Clear();
                lngs.Clear();
                foreach (ALLATIA.Geo.LatLng.LatLngHeightPt coord in coords)
                {
                    double lat = coord.latitude, lng = coord.longitude;
                    double tempEast = 0, tempNorth = 0, tempX = 0, tempY = 0;
                    int tempZone = 0;
                    // A new UTM object with scale factor 0.9996 on UTM.Fortran_cd_conv_UTM_datum
                    // is built for each point. tempZone is passed by ref to both calls, so
                    // whatever the centre's call leaves in it reaches the point's call.
                    allatia.geoMap.blockProjections.UTM tempUtm = new allatia.geoMap.blockProjections.UTM(
                                allatia.geoMap.blockProjections.UTM.Fortran_cd_conv_UTM_datum,
                                0.9996);

                    tempUtm.latDLngDToxy(mapCenterLat, mapCenterLng, ref tempZone, ref tempEast, ref tempNorth);
                    tempUtm.latDLngDToxy(lat, lng, ref tempZone, ref tempX, ref tempY);

                    // Example: a point at easting 500150 with the centre at 500000 gives X = 150
                    // m, or about 492.13 ft.
                    lats.Add((tempX - tempEast) * (bMetric ? 1.0 : 3.280839895013123));
                    lngs.Add((tempY - tempNorth) * (bMetric ? 1.0 : 3.280839895013123));

                    // These limits and the precision are set inside the loop. With no points they
                    // are never set, so the ±90/±180 limits and 6 decimals remain.
                    MIN_LAT = -9999.0M;
                    MIN_LNG = -9999.0M;
                    MAX_LAT = 9999.0M;
                    MAX_LNG = 9999.0M;
                    precision = 4;
                }
            }
            else if (projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.UTM_COORDS)
            {
                // The placeholders are cleared so each point adds exactly one zone, easting and
                // northing.
                zoneNums.Clear();
                EastList.Clear();
                NorthList.Clear();
                double lat = 0, lng = 0;

                foreach (ALLATIA.Geo.LatLng.LatLngHeightPt coord in coords)
                {
                    // The point is first moved into the selected datum, and the UTM projection
                    // below is built on that same datum.
                    datum.convertFromWGS84(coord.latitude, coord.longitude, out lat, out lng);
                    double easting = 0, northing = 0;
                    allatia.geoMap.blockProjections.UTM tempUtm = new allatia.geoMap.blockProjections.UTM ( datum, 0.9996);
                    int zone = 0;

                    // The projection returns the zone along with easting and northing; the
                    // distances are converted to feet when needed.
                    tempUtm.latDLngDToxy(lat, lng, ref zone, ref easting, ref northing);
                    zoneNums.Add(zone);
                    EastList.Add(easting * (bMetric ? 1.0 : 3.280839895013123));
                    NorthList.Add(northing * (bMetric ? 1.0 : 3.280839895013123));
                }
            }
            else if (projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID)
            {
                // The placeholders are cleared so each point adds exactly one zone, easting and
                // northing.
                zoneNums.Clear();
                EastList.Clear();
                NorthList.Clear();
                double lat = 0, lng = 0;

                foreach (ALLATIA.Geo.LatLng.LatLngHeightPt coord in coords)
                {
                    datum.convertFromWGS84(coord.latitude, coord.longitude, out lat, out lng);
                    double easting = 0, northing = 0;
                    int zone = 0;

                    // AustraliaMapGrid66 is called statically and returns its own zone number.
                    allatia.geoMap.blockProjections.AustraliaMapGrid66.latDLngDToxy(lat, lng, ref zone, ref easting, ref northing);
                    zoneNums.Add(zone);
                    EastList.Add(easting * (bMetric ? 1.0 : 3.280839895013123));
                    NorthList.Add(northing * (bMetric ? 1.0 : 3.280839895013123));
                    // Accepted zones run from -60 to -31. For example, -55 passes, while 55 or -20
                    // ends the method with the message. The return comes before any cell is
                    // written, so the grid stays unchanged even though the lists hold partial
                    // values.
                    if (zone > -31 || zone < -60)
                    {
                        return "Australian coordinates must be in the Southern hemisphere.  " +
                            "Please select different coordinate units to modify the coordinates.";
                    }
                }

                // The east limits widen to ±9999999.9, replacing the UTM defaults of 165000 to
                // 850000; north stays 0 to 9999999.9.
                MIN_COORD_EAST = -9999999.9M;
                MAX_COORD_EAST = 9999999.9M;
                MIN_COORD_NORTH = 0.0M;
                MAX_COORD_NORTH = 9999999.9M;
            }
            else if (projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS)
            {
                // TryLatLngToUK yields a square name plus an easting and northing inside that
                // square. The display keeps the square name together with outEasting and
                // outNorthing.
                double easting = 0, northing = 0, outEasting = 0, outNorthing = 0;
                double uklat = 0;
                double uklong = 0;

                // Only letters, east and north are rebuilt here; zoneNums keeps its 0
                // placeholders.
                rowUKZoneLetters.Clear();
                EastList.Clear();
                NorthList.Clear();

                foreach (ALLATIA.Geo.LatLng.LatLngHeightPt coord in coords)
                {
                    // Each point is converted from WGS84 into UK_NationalGrid.Datum_OSGS36 before
                    // gridding.
                    allatia.geoMap.blockProjections.UK_NationalGrid.Datum_OSGS36.convertFromWGS84(coord.latitude, coord.longitude, out uklat, out uklong);

                    bool bResult = true;
                    string outName = "";
                    allatia.geoMap.blockProjections.UK_NationalGrid.TryLatLngToUK(uklat, uklong, ref easting, ref northing, ref outName, ref outEasting, ref outNorthing);
                    rowUKZoneLetters.Add(outName);
                    EastList.Add(outEasting * (bMetric ? 1.0 : 3.280839895013123));
                    NorthList.Add(outNorthing * (bMetric ? 1.0 : 3.280839895013123));
                    // A point fails when no square name comes back, or when the converted position
                    // falls outside latitude 49.7661 to 61.0 or longitude -7.5564 to 2.01. For
                    // example, latitude 48.0 fails even when a square name was found.
                    bResult = !String.IsNullOrEmpty(outName);
                    if (uklat < 49.7661
                        || uklat > 61.0
                        || uklong < -7.5564
                        || uklong > 2.01)
                    {
                        bResult = false;
                    }
                    // The first failing point ends the method before any cell is written.
                    if (!bResult)
                    {
                        return "UK coordinates are only valid in the United Kingdom.  " +
                            "Please select different coordinate units to modify the coordinates.";
                    }
                }
                // Limits for offsets inside a square run from 0 to 99999.9.
                MIN_COORD_EAST = 0.0M;
                MAX_COORD_EAST = 99999.9M;
                MIN_COORD_NORTH = 0.0M;
                MAX_COORD_NORTH = 99999.9M;
            }


            // Only the east and north limits are scaled. For example, 850000 m becomes about
            // 2788713.9 ft.
            if (!bMetric)
            {
                MIN_COORD_EAST *= 3.280839895013123M;
                MAX_COORD_EAST *= 3.280839895013123M;
                MIN_COORD_NORTH *= 3.280839895013123M;
                MAX_COORD_NORTH *= 3.280839895013123M;
            }

            // Refresh mode writes each list cell by cell into its existing row, so every row needs
            // at least as many cells as there are points. A list that a format leaves empty skips
            // its row, and that row keeps its earlier contents.
            if (bUpdate)
            {//Start of bUpdate=true
                for (int row = 0; row < lats.Count(); row++)
                    Rows[ROW_LATITUDE].Cells[row].Value = lats[row];

                for (int row = 0; row < lngs.Count(); row++)
                    Rows[ROW_LONGITUDE].Cells[row].Value = lngs[row];

                for (int row = 0; row < LatDegs.Count(); row++)
                    Rows[ROW_LATITUDE_DEGREES].Cells[row].Value = LatDegs[row];

                for (int row = 0; row < LatMins.Count(); row++)
                    Rows[ROW_LATITUDE_MINUTES].Cells[row].Value = LatMins[row];

                for (int row = 0; row < LatSecsList.Count(); row++)
                    Rows[ROW_LATITUDE_SECONDS].Cells[row].Value = LatSecsList[row];

                for (int row = 0; row < LatMinThous.Count(); row++)
                    Rows[ROW_LATITUDE_MIN_THOUS].Cells[row].Value = LatMinThous[row];

                for (int row = 0; row < LngDegs.Count(); row++)
                    Rows[ROW_LONGITUDE_DEGREES].Cells[row].Value = LngDegs[row];

                for (int row = 0; row < LngMins.Count(); row++)
                    Rows[ROW_LONGITUDE_MINUTES].Cells[row].Value = LngMins[row];

                for (int row = 0; row < LngSecsList.Count(); row++)
                    Rows[ROW_LONGITUDE_SECONDS].Cells[row].Value = LngSecsList[row];

                for (int row = 0; row < LngMinThous.Count(); row++)
                    Rows[ROW_LONGITUDE_MIN_THOUS].Cells[row].Value = LngMinThous[row];

                // In formats other than UTM and the Australian grid, the zone cells receive the
                // placeholder 0.
                for (int row = 0; row < zoneNums.Count(); row++)
                    Rows[ROW_COORD_ZONE_NUM].Cells[row].Value = zoneNums[row];

                for (int row = 0; row < rowUKZoneLetters.Count(); row++)
                    Rows[ROW_COORD_UK_ZONE_LETTERS].Cells[row].Value = rowUKZoneLetters[row];

                for (int row = 0; row < EastList.Count(); row++)
                    Rows[ROW_COORD_EAST].Cells[row].Value = EastList[row];

                for (int row = 0; row < NorthList.Count(); row++)
                    Rows[ROW_COORD_NORTH].Cells[row].Value = NorthList[row];

                return "";
            }//End of bUpdate=true
            else
            { //Start of bUpdate=false
                // Build mode appends rows in a fixed order: lat, long, the eight DMS and
                // decimal-minute rows, zone, UK letters, east, north. The constructor's row
                // indices must follow this order. Each row gets its values, editor limits through
                // CreateCellNumeric or CreateCellCombo right after it is added, and visibility for
                // the current display type.
                bool bShowMetricCoords =
                    projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DECIMAL_DEGREES
                    || projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.COORDINATE_SYSTEM_XY;
                bool bShowUtmCoords =
                    projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.UTM_COORDS
                    || projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID
                    || projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS;
                // A reusable buffer of the current row's values as decimals, cleared after each
                // row. Casting a double to decimal throws OverflowException for NaN, infinity or
                // values beyond the decimal range.
                List<decimal> decimalValues = new List<decimal>();

                // In XY mode this row is headed X and holds distances, with limits of ±9999 and 4
                // decimals.
                Rows.Add(lats.ToArray()); Rows[Rows.Count - 1].HeaderCell.Value = coordXText;
                foreach (double d in lats) { double tmp = d; decimalValues.Add((decimal)tmp); }
                CreateCellNumeric(MIN_LAT, MAX_LAT, precision, decimalValues);
                Rows[Rows.Count - 1].Visible = bShowMetricCoords;
                decimalValues.Clear();

                Rows.Add(lngs.ToArray()); Rows[Rows.Count - 1].HeaderCell.Value = coordYText;
                foreach (double d in lngs) { double tmp = d; decimalValues.Add((decimal)tmp); }
                CreateCellNumeric(MIN_LNG, MAX_LNG, precision, decimalValues);
                Rows[Rows.Count - 1].Visible = bShowMetricCoords;
                decimalValues.Clear();

                Rows.Add(LatDegs.ToArray()); Rows[Rows.Count - 1].HeaderCell.Value = "Latitude Degrees";
                foreach (int d in LatDegs) decimalValues.Add(d);
                // The degree rows are whole numbers limited to ±89 for latitude and ±179 for
                // longitude.
                CreateCellNumeric(MIN_GEOG_LAT, MAX_GEOG_LAT, 0, decimalValues);
                Rows[Rows.Count - 1].Visible = (projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC) || (projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS);
                decimalValues.Clear();

                Rows.Add(LatMins.ToArray()); Rows[Rows.Count - 1].HeaderCell.Value = "Latitude Minutes";
                foreach (int d in LatMins) decimalValues.Add(d);
                // Minutes run from -59 to 59, so a negative minute can carry the sign when degrees
                // is 0.
                CreateCellNumeric(-59, 59, 0, decimalValues);
                Rows[Rows.Count - 1].Visible = projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC;
                decimalValues.Clear();

                Rows.Add(LatSecsList.ToArray()); Rows[Rows.Count - 1].HeaderCell.Value = "Latitude Seconds";
                foreach (double d in LatSecsList) { double tmp = d; decimalValues.Add((decimal)tmp); }
                // Seconds use 2 decimals and decimal minutes use 3, matching their ±59.99 and
                // ±59.999 limits.
                CreateCellNumeric(-59.99M, 59.99M, 2, decimalValues);
                Rows[Rows.Count - 1].Visible = projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC;
                decimalValues.Clear();

                Rows.Add(LatMinThous.ToArray()); Rows[Rows.Count - 1].HeaderCell.Value = "Latitude MinThousands";
                foreach (double d in LatMinThous) { double tmp = d; decimalValues.Add((decimal)tmp); }
                CreateCellNumeric(-59.999M, 59.999M, 3, decimalValues);
                Rows[Rows.Count - 1].Visible = projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS;
                decimalValues.Clear();

                Rows.Add(LngDegs.ToArray()); Rows[Rows.Count - 1].HeaderCell.Value = "Longitude Degrees";
                foreach (int d in LngDegs) decimalValues.Add(d);
                CreateCellNumeric(MIN_GEOG_LNG, MAX_GEOG_LNG, 0, decimalValues);
                Rows[Rows.Count - 1].Visible = (projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC) || (projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS);
                decimalValues.Clear();

                Rows.Add(LngMins.ToArray()); Rows[Rows.Count - 1].HeaderCell.Value = "Longitude Minutes";
                foreach (int d in LngMins) decimalValues.Add(d);
                CreateCellNumeric(-59, 59, 0, decimalValues);
                Rows[Rows.Count - 1].Visible = projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC;
                decimalValues.Clear();

                Rows.Add(LngSecsList.ToArray()); Rows[Rows.Count - 1].HeaderCell.Value = "Longitude Seconds";
                foreach (double d in LngSecsList) { double tmp = d; decimalValues.Add((decimal)tmp); }
                CreateCellNumeric(-59.99M, 59.99M, 2, decimalValues);
                Rows[Rows.Count - 1].Visible = projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC;
                decimalValues.Clear();

                Rows.Add(LngMinThous.ToArray()); Rows[Rows.Count - 1].HeaderCell.Value = "Longitude MinThousands";
                foreach (double d in LngMinThous) { double tmp = d; decimalValues.Add((decimal)tmp); }
                CreateCellNumeric(-59.999M, 59.999M, 3, decimalValues);
                Rows[Rows.Count - 1].Visible = projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS;
                decimalValues.Clear();

                // Zone numbers span -60 to 60 because the accepted Australian zones are negative.
                Rows.Add(zoneNums.ToArray()); Rows[Rows.Count - 1].HeaderCell.Value = "Zone";
                foreach (int d in zoneNums) decimalValues.Add(d);
                CreateCellNumeric(-60, 60, 0, decimalValues);
                Rows[Rows.Count - 1].Visible = projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.UTM_COORDS
                    || projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID;
                decimalValues.Clear();

                // The UK letters row uses a combo editor whose choices come from
                // CoordSysFlattened.UKCodes, and the computed letters are passed along as the
                // row's values.
                Rows.Add(new object[] { rowUKZoneLetters.ToArray() }); Rows[Rows.Count - 1].HeaderCell.Value = "Zone Letters";
                List<Object> utmStringValues = new List<Object>();
                foreach (string s in rowUKZoneLetters) utmStringValues.Add(s);
                CreateCellCombo(CoordSysFlattened.UKCodes.ToArray(), utmStringValues);
                Rows[Rows.Count - 1].Visible = projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS;
                decimalValues.Clear();

                // The east and north rows are shown for the UTM, Australian and UK formats, and
                // their headers carry the unit.
                Rows.Add(EastList.ToArray()); Rows[Rows.Count - 1].HeaderCell.Value = "East" + (bMetric ? " (m)" : " (ft)");
                foreach (double d in EastList) { double tmp = d; decimalValues.Add((decimal)tmp); }
                CreateCellNumeric(MIN_COORD_EAST, MAX_COORD_EAST, 1, decimalValues);
                Rows[Rows.Count - 1].Visible = bShowUtmCoords;
                decimalValues.Clear();

                // The Australian format labels the second row South instead of North.
                string northStr = projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID ?
                    "South" : "North";
                Rows.Add(NorthList.ToArray()); Rows[Rows.Count - 1].HeaderCell.Value = northStr + (bMetric ? " (m)" : " (ft)");
                foreach (double d in NorthList) { double tmp = d; decimalValues.Add((decimal)tmp); }
                CreateCellNumeric(MIN_COORD_NORTH, MAX_COORD_NORTH, 1, decimalValues);
                Rows[Rows.Count - 1].Visible = bShowUtmCoords;

                return "";

            }//End of bUpdate=false
        }

        /// Grid values are maintained in the display type
        /// Base station array values are stored in WGS84
        public void SetLocDataFromGrid(
            List<BaseStationInfo> baseStationInfos,
            allatia.geoMap.Datum datum,
            ProjectedCoordinateSystem projCoordSys)
        {
            // Reads the grid back into the stations in three passes. First, the decimal rows and
            // the elevation settings are read for every station. Then the active format's rows
            // override latitude and longitude. Finally, values still in the selected datum are
            // converted to WGS84.
            bool bMetric = ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC;
            List<double> lats = new List<double>();
            List<double> lngs = new List<double>();
            double rLat = 0.0,
                rLng = 0.0;

            // One cell is read per station, so each row needs at least baseStationInfos.Count
            // cells. A failed parse leaves 0, and a null cell throws when ToString is called on
            // it.
            for (int row = 0; row < baseStationInfos.Count(); row++)
            {
                // In XY mode these rows hold X/Y distances, which the XY branch below turns into
                // degrees.
                object cellValue = Rows[ROW_LATITUDE].Cells[row].Value;
                double.TryParse(cellValue.ToString(), out rLat);
                lats.Add(rLat);
                cellValue = Rows[ROW_LONGITUDE].Cells[row].Value;
                double.TryParse(cellValue.ToString(), out rLng);
                lngs.Add(rLng);
                // get and set elevation selection value for current row/column
                // 'type' is the enhanced elevation type grid value for the current row/column
                // 'elType' is the equivalent enum for the current row/column's 'type'
                BaseStationInfo item = baseStationInfos[row];                
                cellValue = Rows[ROW_ELEVATION_SELECT].Cells[row].Value;
                // Maps the selection text to the enum by position. An unknown text gives null, and
                // the station then keeps its current type.
                object elType = StringToEnumElevationType(item.ElevationType.GetType(), cellValue.ToString());

                if (elType != null)
                {
                    item.ElevationType = (BaseStationInfo.ElevType)elType;
                }                
                double elevation = 0.0;
                cellValue = Rows[ROW_ELEVATION].Cells[row].Value;
                double.TryParse(cellValue.ToString(), out elevation);
                // The stored elevation is the cell value times CALC_FT_M, the same scaling
                // ValidateElevations applies before it compares with terrain.
                item.Elevation = elevation * MapPrefInfo.CALC_FT_M;
            }

            // XY: feet become metres, the map centre's UTM easting and northing are added, and the
            // inverse projection in the centre's zone gives degrees. tempRLng receives the centre
            // easting and tempRLat the northing. Until xyToLatDLngD replaces them, rLat holds the
            // easting and rLng the northing. Example: X = 150 m with a centre easting of 500000
            // gives easting 500150.
            if (projCoordSys.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.COORDINATE_SYSTEM_XY)
            {
                double mapCenterLat = projCoordSys.MapCenterLatitude,
                    mapCenterLng = projCoordSys.MapCenterLongitude;
                int tempZone = 0;

                for (int row = 0; row < lats.Count(); row++)
                {
                    rLat = lats[row];
                    rLng = lngs[row];

                    // 0.3048 m per foot is the inverse of the factor used when writing, so 492.13
                    // ft returns to about 150 m.
                    rLat *= bMetric ? 1.0 : 0.3048;
                    rLng *= bMetric ? 1.0 : 0.3048;
                    double tempRLng = 0, tempRLat = 0;
                    allatia.geoMap.blockProjections.UTM tempUtm = new allatia.geoMap.blockProjections.UTM(
                        allatia.geoMap.blockProjections.UTM.Fortran_cd_conv_UTM_datum,
                        0.9996);
                    tempUtm.latDLngDToxy(mapCenterLat, mapCenterLng, ref tempZone, ref tempRLng, ref tempRLat);
                    rLat += tempRLng;
                    rLng += tempRLat;
                    tempUtm.xyToLatDLngD(tempZone, rLat, rLng, ref rLat, ref rLng);

                    lats[row] = rLat;
                    lngs[row] = rLng;
                }
            }
            else if (projCoordSys.DataEntryDisplayType ==
                ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC)
            {
                // The DMS rows are read directly, replacing the decimal values from the first
                // loop.
                int latDeg = 0, lonDeg = 0, latMin = 0, lonMin = 0;
                double latSec = 0, lonSec = 0;
                for (int row = 0; row < lats.Count(); row++)
                {
                    object displayValue = Rows[ROW_LATITUDE_DEGREES].Cells[row].Value;
                    int.TryParse(displayValue.ToString(), out latDeg);
                    displayValue = Rows[ROW_LATITUDE_MINUTES].Cells[row].Value;
                    int.TryParse(displayValue.ToString(), out latMin);
                    displayValue = Rows[ROW_LATITUDE_SECONDS].Cells[row].Value;
                    double.TryParse(displayValue.ToString(), out latSec);

                    displayValue = Rows[ROW_LONGITUDE_DEGREES].Cells[row].Value;
                    int.TryParse(displayValue.ToString(), out lonDeg);
                    displayValue = Rows[ROW_LONGITUDE_MINUTES].Cells[row].Value;
                    int.TryParse(displayValue.ToString(), out lonMin);
                    displayValue = Rows[ROW_LONGITUDE_SECONDS].Cells[row].Value;
                    double.TryParse(displayValue.ToString(), out lonSec);

                    // The sign comes from the degrees field, or from the minutes or seconds when
                    // degrees is 0, with minutes and seconds added to its magnitude. For example,
                    // -33° 30' 0" gives -(33 + 0.5) = -33.5.
                    lats[row] = Math.Abs(latDeg) + Math.Abs(latMin) / 60.0 + Math.Abs(latSec) / 3600.0;
                    if (latDeg < 0 || latMin < 0 || latSec < 0) lats[row] *= -1.0;
                    lngs[row] = Math.Abs(lonDeg) + Math.Abs(lonMin) / 60.0 + Math.Abs(lonSec) / 3600.0;
                    if (lonDeg < 0 || lonMin < 0 || lonSec < 0) lngs[row] *= -1.0;

                }
            }
            else if (projCoordSys.DataEntryDisplayType ==
                ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS)
            {
                // Decimal minutes: for example, -12° 30.5' gives -(12 + 30.5/60) = -12.5083. A
                // negative minute with degrees 0 also makes the result negative.
                int latDeg = 0, lonDeg = 0;
                double latMin = 0.0, lonMin = 0.0;
                for (int row = 0; row < lats.Count(); row++)
                {
                    object displayValue = Rows[ROW_LATITUDE_DEGREES].Cells[row].Value;
                    int.TryParse(displayValue.ToString(), out latDeg);
                    displayValue = Rows[ROW_LATITUDE_MIN_THOUS].Cells[row].Value;
                    double.TryParse(displayValue.ToString(), out latMin);
                    displayValue = Rows[ROW_LONGITUDE_DEGREES].Cells[row].Value;
                    int.TryParse(displayValue.ToString(), out lonDeg);
                    displayValue = Rows[ROW_LONGITUDE_MIN_THOUS].Cells[row].Value;
                    double.TryParse(displayValue.ToString(), out lonMin);

                    lats[row] = Math.Abs(latDeg) + Math.Abs(latMin) / 60.0;
                    if (latDeg < 0 || latMin < 0) lats[row] *= -1.0;
                    lngs[row] = Math.Abs(lonDeg) + Math.Abs(lonMin) / 60.0;
                    if (lonDeg < 0 || lonMin < 0) lngs[row] *= -1.0;
                }
            }
            else if (projCoordSys.DataEntryDisplayType ==
                ProjectedCoordinateSystem.DataEntryDisplayTypes.UTM_COORDS ||
                projCoordSys.DataEntryDisplayType ==
                ProjectedCoordinateSystem.DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID ||
                projCoordSys.DataEntryDisplayType ==
                ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS)
            {
                // Projected formats: the zone row is read for all three but used only by UTM and
                // the Australian grid. East and north are scaled from feet to metres first.
                int zoneNum = 0;
                double east = 0, north = 0;
                for (int row = 0; row < lats.Count(); row++)
                {
                    object displayValue = Rows[ROW_COORD_ZONE_NUM].Cells[row].Value;
                    int.TryParse(displayValue.ToString(), out zoneNum);
                    displayValue = Rows[ROW_COORD_EAST].Cells[row].Value;
                    double.TryParse(displayValue.ToString(), out east);
                    east *= bMetric ? 1.0 : 0.3048;
                    displayValue = Rows[ROW_COORD_NORTH].Cells[row].Value;
                    double.TryParse(displayValue.ToString(), out north);
                    north *= bMetric ? 1.0 : 0.3048;

                    if (projCoordSys.DataEntryDisplayType ==
                        ProjectedCoordinateSystem.DataEntryDisplayTypes.UTM_COORDS)
                    {
                        // Inverse UTM on the selected datum. The result stays in that datum and is
                        // converted to WGS84 in the final loop.
                        allatia.geoMap.blockProjections.UTM utm = new allatia.geoMap.blockProjections.UTM(datum,
                                  0.9996);
                        utm.xyToLatDLngD(zoneNum, east, north, ref rLat, ref rLng);
                        lats[row] = rLat;
                        lngs[row] = rLng;
                    }
                    else if (projCoordSys.DataEntryDisplayType ==
                        ProjectedCoordinateSystem.DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID)
                    {
                        // With no datum, the Australian result is converted to WGS84 here through
                        // AustraliaMapGrid66.Datum. With a datum, the final loop converts it
                        // instead.
                        allatia.geoMap.blockProjections.AustraliaMapGrid66.xyToLatDLngD(zoneNum, east,
                            north, ref rLat, ref rLng);
                        if (datum == null)
                        {
                            allatia.geoMap.blockProjections.AustraliaMapGrid66.Datum.convertToWGS84
                                (rLat, rLng, ref rLat, ref rLng);
                        }
                        lats[row] = rLat;
                        lngs[row] = rLng;
                    }
                    else if (projCoordSys.DataEntryDisplayType ==
                        ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS)
                    {
                        // The square letters come from their own row, and TryUKToLatLng combines
                        // them with the offsets. The result is moved from Datum_OSGS36 to WGS84
                        // here, which is why the final loop skips UK values.
                        displayValue = Rows[ROW_COORD_UK_ZONE_LETTERS].Cells[row].Value;
                        string square = displayValue.ToString();
                        allatia.geoMap.blockProjections.UK_NationalGrid.TryUKToLatLng(square, east, north,
                                    ref rLat, ref rLng);
                        allatia.geoMap.blockProjections.UK_NationalGrid.Datum_OSGS36.convertToWGS84
                            (rLat, rLng, ref rLat, ref rLng);
                        lats[row] = rLat;
                        lngs[row] = rLng;
                    }
                }
            }
            // Output buffers for the datum conversion; heightTemp is not stored on the station.
            double latTemp = 0.0,
                lngTemp = 0.0,
                heightTemp = 0.0;

            for (int row = 0; row < baseStationInfos.Count(); row++)
            {
                BaseStationInfo item = baseStationInfos[row];
                // A null datum, or the map-centre and UK grid modes, mean the values are already
                // WGS84 and are stored as they are. Only
                // latitude and longitude are written back; elevation was already set in the first
                // loop.
                if (datum != null
                    && projCoordSys.DataEntryDisplayType != ProjectedCoordinateSystem.DataEntryDisplayTypes.COORDINATE_SYSTEM_XY
                    && projCoordSys.DataEntryDisplayType != ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS)
                {
                        // Height 0 is passed because only the horizontal position is written back.
                        datum.convertToWGS84(lats[row], lngs[row], 0.0,
                            out latTemp, out lngTemp, out heightTemp);                    
                }
                else
                {
                    latTemp = lats[row];
                    lngTemp = lngs[row];
                }
                item.Latitude = latTemp;
                item.Longitude = lngTemp;
            }
        }
        /// Verifies that manually entered elevations are not below the
        /// terrain elevation; otherwise the user is asked whether to accept them.
        public bool ValidateElevations(
            List<ALLATIA.Geo.LatLng.LatLngHeightPt> coords,
            ProjectedCoordinateSystem projCoordSys)
        {
            // Checks only manual-entry columns. Each manual elevation, scaled by CALC_FT_M, is
            // compared with GetTerrain's value. GetTerrain adds building height only for the
            // second option, so for these columns it returns bare terrain.
            double elevation = 0;

            // The cell count of the selection row sets the number of columns checked, so coords
            // needs at least that many entries.
            for (int x = 0; x < Rows[ROW_ELEVATION_SELECT].Cells.Count; x++)
            {
                string elevationType = Rows[ROW_ELEVATION_SELECT].Cells[x].Value.ToString();
                bool bEditAble = elevationType == EnhancedElevationTypeStrings[2];
                if (bEditAble)
                {
                    double terrain = GetTerrain(x, coords[x], projCoordSys);
                    object cellValue = Rows[ROW_ELEVATION].Cells[x].Value;
                    double.TryParse(cellValue.ToString(), out elevation);
                    double elevation_m = elevation * MapPrefInfo.CALC_FT_M;
                    if (elevation_m < terrain)
                    {
                        // Answering No focuses and opens the offending cell, then stops at that
                        // column. Yes moves on, and true is returned once every column passes or
                        // is accepted.
                        DialogResult result = MessageBox.Show(
                            "The elevation is less than the value from the terrain database!\nAccept anyway?", "Elevation Warning", MessageBoxButtons.YesNo);
                        if (result == DialogResult.No)
                        {
                            CurrentCell = Rows[ROW_ELEVATION].Cells[x];
                            BeginEdit(true);
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        public void CalcElevation(
            List<ALLATIA.Geo.LatLng.LatLngHeightPt> coords,
            ProjectedCoordinateSystem projCoordSys)
        {
            // Manual-entry columns get an editable elevation cell and keep their value. The other
            // columns are locked and filled from GetTerrain, which includes building height for
            // the second option.
            for (int x = 0; x < Rows[ROW_ELEVATION_SELECT].Cells.Count; x++)
            {
                string elevationSelection = Rows[ROW_ELEVATION_SELECT].Cells[x].Value.ToString();
                bool bEditAble = elevationSelection == EnhancedElevationTypeStrings[2];
                EnableRow(ROW_ELEVATION, x, bEditAble);
                if (!bEditAble)
                {
                    double terrain = GetTerrain(x, coords[x], projCoordSys);
                    // The displayed value is GetTerrain's result times CALC_M_FT.
                    Rows[ROW_ELEVATION].Cells[x].Value = terrain * MapPrefInfo.CALC_M_FT;
                    double building = 0;
                    int rID = 0;
                    allatia.terrain.TerrainDBType db = allatia.terrain.TerrainDBType.TERRAIN_USA;
                    
                    // terrain is then re-read without building height, so the tooltip can list
                    // terrain and building separately. db starts as TERRAIN_USA and is passed by
                    // reference.
                    allatia.terrain.Singleton.GetElevation(coords[x].latitude, coords[x].longitude, ref terrain, ref db);
                    allatia.features.Singleton.Get_building_height(coords[x].latitude,coords[x].longitude, out building, out rID);

                    // Both figures use CALC_M_FT and two decimals, and the unit suffix follows
                    // MapPrefInfo.MeasurementSystem.
                    string toolTip = "Terrain elevation: " + (terrain * MapPrefInfo.CALC_M_FT).ToString("F2") + (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC ? " m" : " ft")
                        + "\nBuilding height: " + (building * MapPrefInfo.CALC_M_FT).ToString("F2") + (MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC ? " m" : " ft");
                    
                    Rows[ROW_ELEVATION].Cells[x].ToolTipText = toolTip;
                }
            }
        }
        /// <summary>
        /// Returns the terrain elevation at the point, plus the building height when the column's
        /// selection is the second option. The selection is read from column, so coord and column
        /// must refer to the same station.
        /// </summary>
        public double GetTerrain(int column, ALLATIA.Geo.LatLng.LatLngHeightPt coord, 
            ProjectedCoordinateSystem projCoordSys)
        {          
                       
            double latDeg = 0.0;
            double lonDeg = 0.0;          
                        
            double elevation = 0.0;                        
            double building=0;                        

            
            latDeg = coord.latitude;
            lonDeg = coord.longitude;
            string bldOpt = Rows[ROW_ELEVATION_SELECT].Cells[column].Value.ToString();
            allatia.terrain.TerrainDBType db = allatia.terrain.TerrainDBType.TERRAIN_USA; 
            int rID=0;
            allatia.terrain.Singleton.GetElevation(latDeg, lonDeg, ref elevation, ref db);
            // Only the terrain-plus-building text adds the building; the terrain-only and manual
            // texts return bare terrain.
            if (bldOpt == EnhancedElevationTypeStrings[1])
            {
                allatia.features.Singleton.Get_building_height(latDeg,lonDeg, out building, out rID);
                elevation += building;
            }  
           
            return elevation;
        }

        /// <summary>
        /// Moves one station to the position returned by PInvokeLocateLatLong and refreshes the
        /// grid. If the native call returns false, nothing changes and the method still returns
        /// true. False comes back only when LatLngToGridCoords rejects a position, and by then the
        /// station's latitude and longitude have already changed.
        /// </summary>
        public bool LocateItem(int columnIndex, List<BaseStationInfo> baseStations,
            allatia.geoMap.Datum datum, ALLATIA.Core.GeoMap.ProjectedCoordinateSystem projCoordSys)
        {
            double outLat;
            double outLong;

            BaseStationInfo item = baseStations[columnIndex];
            double linkLat = item.Latitude;
            double linkLong = item.Longitude;

            bool bAppSupported = PInvokeLocateLatLong(linkLat, linkLong, out outLat,
                out outLong);
            if (bAppSupported)
            {//Start of bAppSupported=true

                item.Latitude = outLat;
                item.Longitude = outLong;
                // Raw decimal values go into the latitude and longitude cells first.
                // LatLngToGridCoords below rewrites them, along with every other format row, for
                // all columns.
                Rows[ROW_LATITUDE].Cells[columnIndex].Value = outLat;
                Rows[ROW_LONGITUDE].Cells[columnIndex].Value = outLong;
                // Every station is rebuilt as a point, with Elevation as its height, because the
                // refresh writes whole rows.
                List<ALLATIA.Geo.LatLng.LatLngHeightPt> locations = new List<ALLATIA.Geo.LatLng.LatLngHeightPt>();
                foreach (BaseStationInfo bsi in baseStations)
                {
                    locations.Add(new LatLngHeightPt(bsi.Latitude, bsi.Longitude, bsi.Elevation));
                }

                string validate = LatLngToGridCoords(
                    true,
                    datum,
                    projCoordSys,
                    locations);
                if (validate != "")
                {
                    MessageBox.Show(validate, "Invalid Coordinate Typed in");
                    return false;
                }
                // Elevation cells are recalculated only after a successful refresh.
                CalcElevation(locations, projCoordSys);
            }//End of bAppSupported=true
            return true;
        }        

        /// Converts the enhanced elevation type into the simple type.
        /// This is because the default ElevationType has a unit vertical type (i.e. feet or meters),
        /// which isn't desired
        public static object StringToEnumElevationType(Type enumType, string sEnumString)
        {
            // Matches sEnumString against EnhancedElevationTypeStrings and returns the enum value
            // at the same position, boxed as object. For example, the third text returns the third
            // value of GetEnumValues, which is ordered by underlying value. No match returns null.
            // The enum needs more values than the matched index, or GetValue throws.
            Object result = null;
            Array enumArray = enumType.GetEnumValues();
            Array stringArray = EnhancedElevationTypeStrings.ToArray();

            for (int i = 0;
                stringArray != null && i < stringArray.Length; i++)
            {
                if (stringArray.GetValue(i).ToString() == sEnumString)
                {
                    object enumValue = enumArray.GetValue(i);
                    result = enumValue;
                    break;
                }
            }
            return result;
        }
    }

}
