/*
 * Computes and reports a point-to-point radio link study for the focused link, and turns its
 * obstruction profile into Fresnel-zone geometry for map export. TerrainPathFileAndObstructions
 * and ExternalPathLossToPoint rebuild the terrain path file. They then go through
 * CalculatePathLossThruFortran to CalculateSignalPathLoss, which fills a shared PathLossInfo using
 * either the managed propagation model or the native GetPathLossToPoint, and writes a CRC file
 * that later calls compare to reuse cached rays. LinkBudgetReport adds fade-margin and reliability
 * results and the text for four report panels. The Fresnel export builds a signal path through the
 * obstruction tops and lower Fresnel edges between them, converts distances to lat/lng, and passes
 * one XML string to KmlExport. Engine state must be initialised first (F_InitPropModels,
 * AdaptiveModulationTables.InitToEngineStatic), and ray-tracing runs share the static
 * _WaitDlgProgress with the progress poller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Threading;
using System.Runtime.InteropServices;


using ALLATIA.Core;
using ALLATIA.Core.SystemInfo;
using ALLATIA.Core.Tx;
using ALLATIA.Core.Link;
using ALLATIA.Core.Link.Group;
using ALLATIA.Core.PropModel;
using ALLATIA.Core.FileIO.Rays;
using ALLATIA.Core.GeoMap;
using ALLATIA.Core.Studies.Fortran.Links;


using ALLATIA.Util;
using ALLATIA.WinUtil;
using allatia.geoMap;
using allatia.geoMap.blockProjections;

using allatia.pathProfile;
using allatia.antenna;

using CommonBlocksInfo = ALLATIA.Core.Studies.Fortran.Global.CommonBlocksInfo;

namespace BraleVio.Studies.Link
{
    /// <summary>
    /// Holds only static members, so nothing is instantiated. The one piece of shared state is
    /// _WaitDlgProgress, which is used during a ray-tracing path-loss run.
    /// </summary>
    public class LinkStudyUtils
    {

        #region External DLL functions

        /// <summary>
        /// Native path-loss entry point, called with the cdecl convention. The four profile arrays
        /// are read for no_points entries. clutterPath is marshalled in both directions, so the
        /// native side fills obstruction records into the caller's array, which must be large
        /// enough; CalculateSignalPathLoss allocates PathLossInfo.MAX_NO_OF_OBSTRUCTIONS entries.
        /// amodLabel receives text, and a nonzero error_code means the call failed.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", EntryPoint = "GetPathLossToPoint", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetPathLossToPoint(
            int link_focus,
            float tx_rx_distance,
            int no_points,
            [MarshalAs(UnmanagedType.LPArray)] double[] distances,
            [MarshalAs(UnmanagedType.LPArray)] double[] elevations,
            [MarshalAs(UnmanagedType.LPArray)] int[] clutter_codes,
            [MarshalAs(UnmanagedType.LPArray)] int[] clutter_heights,
            float frequency,
            int polarization,
            int group_no,
            out float excess_path_loss,
            out int no_of_obstaces,
            [MarshalAs(UnmanagedType.LPArray)]
            [In]
            [Out]
            PathLossInfo.ClutterPathInfo[] clutterPath,
            out float atm_abs_loss,
            out float clutter_loss,
            out float net_tx_erp,
            out float rx_signal_lvl,
            out float c_data_rate,
            StringBuilder amodLabel,
            out float fresnelZoneClearance,
            out float requiredCIN,
            out int error_code);



        #endregion

        /// <summary>
        /// Set by CalculatePathLossThruFortran only while a ray-tracing worker runs, and read by
        /// UpdateWaitDlgThread on each poll. It is null at all other times, and being a single
        /// static slot it supports one such run at a time.
        /// </summary>
        public static WaitDlg _WaitDlgProgress;

        /// <summary>
        /// Great-circle distance between the First and Second sites. It does not depend on which
        /// end is focused.
        /// </summary>
        public static double PathLengthInKM(LinkInfo focusLink)
        {
            double distanceKm = 0;
            double bearing = 0;
            // The bearing result is discarded; only the distance in km is returned.
            SphereUtils.GetBearingAndDistance_ALLATIA_Radius(focusLink.First.Latitude, focusLink.First.Longitude, focusLink.Second.Latitude, focusLink.Second.Longitude, out bearing, out distanceKm);
            return distanceKm;
        }

        /// <summary>
        /// Returns a height that is zero at both path ends and largest mid-path; callers treat it
        /// as meters and pass it through YToUnits. Example: tx_distanceInKm 10, rxTxDistInKm 30 and
        /// k_factor 1.3333 give 0.0785 * 10 * 20 / 1.3333 ≈ 11.78.
        /// </summary>
        public static double GetEffEarth(double tx_distanceInKm, double k_factor, double rxTxDistInKm)
        {
            return 0.0785 * tx_distanceInKm * (rxTxDistInKm - tx_distanceInKm) / k_factor;
        }

        /// <summary>
        /// Metric values pass through unchanged; otherwise meters become feet, for example 100 m
        /// gives 328.08 ft.
        /// </summary>
        public static double YToUnits(double metersValue, bool isMetric)
        {
            double unitsValue = metersValue;
            if (!isMetric)
            {                 // use miles and feet for display
                unitsValue = unitsValue * 3.280839895013123;
            }
            return unitsValue;
        }

        /// <summary>
        /// Metric values are already km; otherwise miles become km, for example 10 mi gives 16.09
        /// km.
        /// </summary>
        public static double XUnitsToKm(double unitsValue, bool isMetric)
        {
            double kmValue = unitsValue;
            if (!isMetric)
            {                 // use miles and feet for display
                kmValue = kmValue * 1.609344;
            }
            return kmValue;
        }

        /// <summary>
        /// Builds the terrain path file name from the two site IDs, transmitting end first, and
        /// returns the full path under the project's trn folder.
        /// </summary>
        public static string GetTerrainPathFileName(LinkInfo focusLink, out string linkName)
        {
            // With a forward focus the order is First then Second; with any other focus state the
            // IDs are swapped.
            string firstIDWithName = focusLink.IsForwardFocused() ? focusLink.First.ID : focusLink.Second.ID;
            string secondIDWithName = focusLink.IsForwardFocused() ? focusLink.Second.ID : focusLink.First.ID;
            linkName = firstIDWithName + "-" + secondIDWithName + ".link";
            // Example: IDs "A" and "B" with a forward focus give linkName "A-B.link" and a
            // returned path of project dir plus "trn\A-B.link".
            return DataPath.PrependProjectDir("trn\\" + linkName);
        }

        /// <summary>
        /// Looks up the real on-disk casing of a directory path by listing its parent's
        /// subdirectories. The input is expected to end with a backslash: for "C:\Proj\Site1\"
        /// GetParent yields "C:\Proj\Site1", and .Parent then yields "C:\Proj", the folder whose
        /// entries are searched.
        /// </summary>
        public static string GetDirWithCorrectCase(string pathStr)
        {
            string correctCase = pathStr;

            string parentDir = Directory.GetParent(pathStr).Parent.FullName;

            // A parent of length 3 or less, such as a drive root "C:\", is not searched, and the
            // input casing is kept.
            if ((parentDir.Length > 3) && (Directory.Exists(parentDir)))
            {
                // GetDirectories returns paths without a trailing separator, so the separator is
                // trimmed before comparing.
                if (pathStr[pathStr.Length - 1] == '\\')
                {
                    pathStr = pathStr.Substring(0, pathStr.Length - 1);
                }
                string[] dirs = Directory.GetDirectories(parentDir);
                foreach (string dir in dirs)
                {
                    // Compares after lower-casing both sides; the first match wins, and with no
                    // match the input string is returned as given.
                    if (dir.ToLower() == pathStr.ToLower())
                    {
                        correctCase = dir;
                        break;
                    }
                }
            }

            // The result always ends with a backslash, whether or not a match was found.
            // ExportMultipleLinkOfFresnelToKMZ depends on this when it cuts off the project name.
            if (correctCase[correctCase.Length - 1] != '\\')
            {
                correctCase += "\\";
            }
            return correctCase;
        }

        /// <summary>
        /// Writes a two-line CRC file: a header line, then the "linkCrc, propModelsCrc" string.
        /// IsLinkCRCFileTheSame reads back only the second line, so the line order and the file
        /// naming here must stay in step with it.
        /// </summary>
        public static void WriteLinkCRCFile(LinkInfo focusLink, PropModels propModels)
        {
            string crcString = GetLinkCRC(focusLink, propModels);
            List<string> strList = new List<string>();
            strList.Add("linksCRC_v8.2 contains linkCRC, propModelsCRC");
            strList.Add(crcString);
            string fileName = focusLink.GetFirstID() + "-" + focusLink.GetSecondID();
            // With a reverse focus the name is Second-First; otherwise it is First-Second.
            // IsLinkCRCFileTheSame and ExternalPathLossToPoint build the same name.
            if (focusLink.IsReverseFocused())
            {
                fileName = focusLink.GetSecondID() + "-" + focusLink.GetFirstID();
            }
            // File.WriteAllLines replaces any earlier CRC file for this link.
            string crcFileName = DataPath.PrependProjectDir("rays\\links\\" + fileName + ".CRC");
            File.WriteAllLines(crcFileName, strList.ToArray());
        }

        /// <summary>
        /// True only when the stored CRC line equals a freshly computed one. That means neither the
        /// link's XML nor the propagation models have changed since the last successful path-loss
        /// run.
        /// </summary>
        public static bool IsLinkCRCFileTheSame(LinkInfo focusLink, PropModels propModels)
        {
            bool isTheSame = false;
            string fileName = focusLink.GetFirstID() + "-" + focusLink.GetSecondID();
            if (focusLink.IsReverseFocused())
            {
                fileName = focusLink.GetSecondID() + "-" + focusLink.GetFirstID();
            }
            string crcFileName = DataPath.PrependProjectDir("rays\\links\\" + fileName + ".CRC");
            // A missing file counts as a change, so the cached ray file is only reused after a run
            // that wrote this file.
            if (!File.Exists(crcFileName))
            {
                return isTheSame;
            }

            string[] strList = File.ReadAllLines(crcFileName);
            // A file with fewer than two lines has no CRC line and also counts as a change.
            if (strList.Length > 1)
            {
                string crc = strList[1];
                string newCrc = GetLinkCRC(focusLink, propModels);

                if (crc == newCrc)
                {
                    isTheSame = true;
                }
            }

            return isTheSame;
        }

        /// <summary>
        /// Returns two CRC-32 values as decimal text joined by ", ": one over the link's XML and
        /// one over the propagation models' XML, for example "305419896, 2596069104".
        /// </summary>
        public static string GetLinkCRC(LinkInfo focusLink, PropModels propModels)
        {
            string resultString = "";

            XmlDocument doc = new XmlDocument();
            // The wrapper element is never attached to the document. InnerXml leaves out the
            // wrapper and its count attribute, so only what focusLink.WriteXML appends feeds the
            // link CRC.
            XmlNode linkInfoListNode = doc.CreateNode(XmlNodeType.Element, "LinkInfoList", null);
            {
                XmlAttribute attrib = doc.CreateAttribute("count");
                attrib.Value = "1";
                linkInfoListNode.Attributes.Append(attrib);
                focusLink.WriteXML(linkInfoListNode);
            }
            string strLinkInfo = linkInfoListNode.InnerXml;
            uint linkCrcInt = CRC_32.getCRCforString(strLinkInfo);

            string strPropModels = propModels.WriteXML();
            uint propModelCrcInt = CRC_32.getCRCforString(strPropModels);

            resultString = linkCrcInt.ToString() + ", " + propModelCrcInt.ToString();

            return resultString;
        }

        /// <summary>
        /// True when the transmitting site's propagation group uses one of the three ray-tracing
        /// model types. CalculatePathLossThruFortran uses this to decide whether to run the
        /// calculation on a worker thread behind a wait dialog.
        /// </summary>
        public static bool IsFocusLinkRayTracingModel(LinkInfo focusLink, PropModels propModels)
        {
            bool isRT = false;
            // A forward focus makes First the transmitter; any other focus state makes Second the
            // transmitter.
            LinkSiteInfo focusedTxSite = focusLink.IsForwardFocused() ? focusLink.First : focusLink.Second;
            int propGroup = (int)focusedTxSite.PropagationGroup;
            // PropagationGroup is looked up as a one-based index into the models.
            PropModel propModel = propModels.GetOneBasedPropModel(propGroup);
            if ((propModel.ModelType == PropModel.PropModelType.PMT_2D_RAYTRACING) ||
                 (propModel.ModelType == PropModel.PropModelType.PMT_3D_RAYTRACING) ||
                 (propModel.ModelType == PropModel.PropModelType.PMT_REMCOM_X3D_RAY_TRACING))
            {
                isRT = true;
            }
            return isRT;
        }


        /// <summary>
        /// The returned list starts with the height and distance, each followed by a unit label.
        /// Then come the location entries for the chosen display type: two for the lat/long, XY and
        /// fallback types, and three for UTM, Australian grid and UK grid. GetLocationTextLayout
        /// supplies the matching labels.
        /// </summary>
        public static List<string> GetProjectedCoordStrings(double distance, double height, double startLatWGS84, double startLngWGS84, ProjectedCoordinateSystem projectedCoordSystem, Datum datum, bool isMetric)
        // convert lat-lng to desired projected crd., using the User selected DataEntryDisplay, projection, etc.
        {
            List<string> strList = new List<string>();
            if (isMetric)
            {
                // Height and distance are only formatted, not converted, so the caller must
                // already have them in meters and km, or feet and miles.
                strList.Add(height.ToString("F3") + " m");
                strList.Add(distance.ToString("F3") + " km");
            }
            else
            {
                strList.Add(height.ToString("F3") + " ft");
                strList.Add(distance.ToString("F3") + " mi");
            }

            if (projectedCoordSystem.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC)
            {
                int degreesInt = 0;
                int minInt = 0;
                double minDouble = 0;
                double lat = 0;
                double lon = 0;
                double bestEllHt = 0;
                // The WGS84 point is converted to the user's datum at zero height; the ellipsoid
                // height output is not used.
                datum.convertFromWGS84(startLatWGS84, startLngWGS84, 0, ref lat, ref lon, ref bestEllHt);
                DegreeFormat.DecimalDegToDMS(lat, ref degreesInt, ref minInt, ref minDouble);
                int degreesInt2 = 0;
                int minInt2 = 0;
                double minDouble2 = 0;
                DegreeFormat.DecimalDegToDMS(lon, ref degreesInt2, ref minInt2, ref minDouble2);

                char degreeChar = '\u00B0';

                // The hemisphere letters come from the sign of the WGS84 input, and every printed
                // magnitude goes through Math.Abs, so the letter alone carries the sign.
                char hemisphereLat = startLatWGS84 < 0 ? 'S' : 'N';
                char hemisphereLon = startLngWGS84 < 0 ? 'W' : 'E';

                // Example: degrees 33, minutes 5 and a third value 7.25 print as N33°05'07.25",
                // with minutes padded to two digits and seconds to 00.00.
                strList.Add(hemisphereLat + Math.Abs(degreesInt).ToString() + degreeChar + Math.Abs(minInt).ToString("D2") + "'" + Math.Abs(minDouble).ToString("00.00") + "\"");
                strList.Add(hemisphereLon + Math.Abs(degreesInt2).ToString() + degreeChar + Math.Abs(minInt2).ToString("D2") + "'" + Math.Abs(minDouble2).ToString("00.00") + "\"");
            }

            else if (projectedCoordSystem.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS)
            {
                double lat = 0;
                double lon = 0;
                double bestEllHt = 0;
                datum.convertFromWGS84(startLatWGS84, startLngWGS84, 0, ref lat, ref lon, ref bestEllHt);
                int latDegreesInt = 0;
                int latMinInt = 0;
                double latMinDouble = 0;
                DegreeFormat.DecimalDegToDMS(lat, ref latDegreesInt, ref latMinInt, ref latMinDouble);
                int lonDegreesInt = 0;
                int lonMinInt = 0;
                double lonMinDouble = 0;
                DegreeFormat.DecimalDegToDMS(lon, ref lonDegreesInt, ref lonMinInt, ref lonMinDouble);

                char degreeChar = '\u00B0';
                char hemisphereLat = startLatWGS84 < 0 ? 'S' : 'N';
                char hemisphereLon = startLngWGS84 < 0 ? 'W' : 'E';

                // The third value from DecimalDegToDMS is treated as seconds and divided by 60 to
                // give a fraction of a minute. For example, 30 minutes and 36 seconds print as
                // 30.600.
                double lonMinDecimal = lonMinDouble / 60.0;
                double latMinDecimal = latMinDouble / 60.0;

                // Example: 33 degrees, 30 minutes and 36 seconds, south, print as S33°30.600.
                strList.Add(hemisphereLat + Math.Abs(latDegreesInt).ToString() + degreeChar + (Math.Abs(latMinInt) + Math.Abs(latMinDecimal)).ToString("0.000"));
                strList.Add(hemisphereLon + Math.Abs(lonDegreesInt).ToString() + degreeChar + (Math.Abs(lonMinInt) + Math.Abs(lonMinDecimal)).ToString("0.000"));
            }

            else if (projectedCoordSystem.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.COORDINATE_SYSTEM_XY)
            {
                // XY mode reports offsets in projected meters from the projection's map centre,
                // not absolute coordinates.
                double projectionLat = projectedCoordSystem.MapCenterLatitude;
                double projectionLon = projectedCoordSystem.MapCenterLongitude;

                double nwLat = startLatWGS84;
                double nwLon = startLngWGS84;

                // The centre and the point are both converted to the fixed Fortran UTM datum, not
                // to the user's datum, so both offsets are in the same frame.
                UTM.Fortran_cd_conv_UTM_datum.convertFromWGS84(projectedCoordSystem.MapCenterLatitude, projectedCoordSystem.MapCenterLongitude, out projectionLat, out projectionLon);
                UTM.Fortran_cd_conv_UTM_datum.convertFromWGS84(startLatWGS84, startLngWGS84, out nwLat, out nwLon);

                double nwX = 0;
                double nwY = 0;
                double projectionCenterX = 0;
                double projectionCenterY = 0;
                int mapZone = 0;
                // One UTM instance projects both points, and the same mapZone variable is passed
                // to both calls.
                UTM thisUTM = new UTM(UTM.Fortran_cd_conv_UTM_datum, 0.9996);
                thisUTM.latDLngDToxy(projectionLat, projectionLon, ref mapZone, ref projectionCenterX, ref projectionCenterY);
                thisUTM.latDLngDToxy(nwLat, nwLon, ref mapZone, ref nwX, ref nwY);

                // Example: the point projected at X 512340.0 with the centre at 500000.0 gives an
                // X offset of 12340.0 m.
                double offsetMetersX = nwX - projectionCenterX;
                double offsetMetersY = nwY - projectionCenterY;

                if (isMetric)
                {
                    strList.Add(offsetMetersX.ToString("F1") + " m");
                    strList.Add(offsetMetersY.ToString("F1") + " m");
                }
                else
                {                                                                       // use miles and feet for display
                    // Imperial offsets are converted to feet and printed with two decimals instead
                    // of one.
                    double offsetFeetX = offsetMetersX * 3.280839895013123;
                    double offsetFeetY = offsetMetersY * 3.280839895013123;
                    strList.Add(offsetFeetX.ToString("F2") + " ft");
                    strList.Add(offsetFeetY.ToString("F2") + " ft");
                }
            }

            else if (projectedCoordSystem.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.UTM_COORDS)
            {
                double bestLat = 0;
                double bestLon = 0;

                // UTM mode uses the user's datum. The zone starts at 1 and is passed by ref to the
                // projection, and the value that comes back is printed as the third entry.
                datum.convertFromWGS84(startLatWGS84, startLngWGS84, out bestLat, out bestLon);

                double aX = 0;
                double aY = 0;

                int mapZone = 1;
                UTM thisUTM = new UTM(datum, 0.9996);
                thisUTM.latDLngDToxy(bestLat, bestLon, ref mapZone, ref aX, ref aY);

                // The N/S and E/W letters reflect the sign of the projected X and Y values, not of
                // the geographic coordinates.
                char northSouth = aY < 0 ? 'S' : 'N';
                char eastWest = aX < 0 ? 'W' : 'E';

                strList.Add(aX.ToString("F1") + eastWest);
                strList.Add(aY.ToString("F1") + northSouth);
                strList.Add(mapZone.ToString());
            }
            else if (projectedCoordSystem.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID)
            {
                double aX = 0;
                double aY = 0;

                // aY and aX first receive the converted latitude and longitude; the projection
                // below then overwrites the same variables with grid X and Y through ref.
                AustraliaMapGrid66.Datum.convertFromWGS84(startLatWGS84, startLngWGS84, out aY, out aX);

                int mapZone = 1;
                AustraliaMapGrid66.latDLngDToxy(aY, aX, ref mapZone, ref aX, ref aY);

                char northSouth = aY < 0 ? 'S' : 'N';
                char eastWest = aX < 0 ? 'W' : 'E';

                // Any sign on the returned zone is dropped before it is printed.
                mapZone = Math.Abs(mapZone);

                strList.Add(aX.ToString("F1") + eastWest);
                strList.Add(aY.ToString("F1") + northSouth);
                strList.Add(mapZone.ToString());
            }
            else if (projectedCoordSystem.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS)
            {
                double lat = 0;
                double lon = 0;

                double easting = 0;
                double northing = 0;
                string gridReference = "";
                double eastingRnd = 0;
                double northingRnd = 0;

                // UK mode converts to the OSGB36 datum first. It prints the rounded easting and
                // northing, and uses the grid reference string as the third entry.
                UK_NationalGrid.Datum_OSGS36.convertFromWGS84(startLatWGS84, startLngWGS84, out lat, out lon);

                UK_NationalGrid.TryLatLngToUK(lat, lon, ref easting, ref northing, ref gridReference, ref eastingRnd, ref northingRnd);

                char northSouth = northing < 0 ? 'S' : 'N';
                char eastWest = easting < 0 ? 'W' : 'E';

                strList.Add(eastingRnd.ToString("F1") + eastWest);
                strList.Add(northingRnd.ToString("F1") + northSouth);
                strList.Add(gridReference);
            }
            else
            {
                double lat = 0;
                double lon = 0;
                double bestEllHt = 0;
                // Any other display type falls back to datum-converted decimal degrees with six
                // decimals.
                datum.convertFromWGS84(startLatWGS84, startLngWGS84, 0, ref lat, ref lon, ref bestEllHt);
                strList.Add(lat.ToString("F6"));
                strList.Add(lon.ToString("F6"));
            }

            return strList;
        }

        /// <summary>
        /// The labels line up with the location entries that GetProjectedCoordStrings appends after
        /// height and distance, so adding a display type means changing both methods together.
        /// </summary>
        public static List<string> GetLocationTextLayout(ProjectedCoordinateSystem projectedCoordSystem, out bool labelLocation3Visible)
        // return the correct text for the "Location" box at upper left of the dialog
        // "WGS84-Latitude: " or "MGA-Zone: " etc.
        //" and also the correct text for "Location" box at bottom right of dialog
        {
            // Starts true; only the XY type, which has no third value, sets it false.
            labelLocation3Visible = true;
            List<string> strList = new List<string>();

            if ((projectedCoordSystem.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC) ||
                    (projectedCoordSystem.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_THOUSANDS))
            {
                strList.Add("Latitude:");
                strList.Add("Longitude:");
            }
            else if (projectedCoordSystem.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.COORDINATE_SYSTEM_XY)
            {
                strList.Add("X:");
                strList.Add("Y:");
                labelLocation3Visible = false;
                labelLocation3Visible = false;
            }
            else if ((projectedCoordSystem.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.UTM_COORDS) ||
                        (projectedCoordSystem.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.AUSTRALIAN_MAP_GRID) ||
                        (projectedCoordSystem.DataEntryDisplayType == ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS))
            {
                strList.Add("X:");
                strList.Add("Y:");
                strList.Add("Zone:");
            }
            else
            {
                strList.Add("Latitude:");
                strList.Add("Longitude:");
            }

            return strList;
        }

        /// <summary>
        /// Fills rtnPoints with lat, lng and height triples, and appends distance/height items to
        /// rtnList, tracing the lower edge of a Fresnel zone. The zone runs along the straight line
        /// from (rxDist, rxTotalHt) to (txDist, txTotalHt). rtnPoints needs room for three values
        /// per point, and rtnList is appended to without being cleared.
        /// </summary>
        public static int GetCoordsAndYForFresnel(
            int numOfPtsToCreate,
            double txLat,
            double txLng,
            double rxLat,
            double rxLng,
            double txDist,
            double txTotalHt,
            double rxDist,
            double rxTotalHt,
            double txFreq,
            double kFactor,
            double fresnelZoneRadius,
            bool isMetric,
            CurvedFlatDisplay curvedFlatDisplay,
            ref double[] rtnPoints,
            List<PathLossInfo.ClutterPathInfo> rtnList)
        {
            int errorCode = 0;
            // The start point comes from the rx parameters and the end point from the tx
            // parameters. FresnelFromObstructions passes the segment start as rxDist and the
            // segment end as txDist.
            double startXInUnits = rxDist;
            double startYInUnits = rxTotalHt;
            double endXInUnits = txDist;
            double endYInUnits = txTotalHt;
            double xRange = endXInUnits - startXInUnits;                         //  in units
            double xRangeInKm = XUnitsToKm(xRange, isMetric);

            double totalDistInKm = XUnitsToKm(txDist, isMetric); //  in km
            // In metric the denominator below equals xRange, so the point count equals
            // numOfPtsToCreate. In imperial, xRange is in miles and the denominator in km, which
            // scales the count by about 0.62.
            double totalRxXInKm = XUnitsToKm(rxDist, isMetric);         //  in km

            // base our step size for obstructions according to graph size, for Prodmodel tool, just use txDist and rxDist.
            int numPtsToCreate = (int)(numOfPtsToCreate * xRange / (totalDistInKm - totalRxXInKm));

            // With angle = atan(dx/dy), the factor cos/sin cancels to dy/dx. Each step below
            // therefore moves x by xRange/(n-1) and y by (endY-startY)/(n-1), a plain linear
            // interpolation. Equal heights use pi/2, whose cosine is near zero, so y stays flat.
            double angleInRadians = 0;
            if (endYInUnits != startYInUnits)
            {
                angleInRadians = Math.Atan(xRange / (endYInUnits - startYInUnits));
            }
            else
            {
                angleInRadians = Math.PI / 2.0;
            }

            double sinAngle = Math.Sin(angleInRadians);
            double cosAngle = Math.Cos(angleInRadians);
            // At least two points are needed; with one point the divisor is zero.
            double deltaPercent = 1.0 / ((double)numPtsToCreate - 1.0);
            double offsetDiagonal = xRange * deltaPercent / sinAngle;

            double thisTxRxBearing = 0;
            double thisTxRxDist = 0;
            // The bearing from tx to rx places every generated point along the great circle
            // between the two sites.
            SphereUtils.GetBearingAndDistance_ALLATIA_Radius(txLat, txLng, rxLat, rxLng, out thisTxRxBearing, out thisTxRxDist);

            double firstPtLat = txLat, firstPtLng = txLng;
            if (Math.Acos(xRange) > 0.00001)
            {
                SphereUtils.GetRemoteLatLng_ALLATIA_Radius(txLat, txLng, thisTxRxBearing, XUnitsToKm(xRange, isMetric), out firstPtLat, out firstPtLng);
            }

            // Each point sits on the straight line between the segment ends, lowered by the
            // Fresnel radius, and lowered again by the earth bulge when the display is curved.
            for (int i = 0; i < numPtsToCreate; i++)
            {
                double curX = startXInUnits + Math.Abs(((double)i * sinAngle * offsetDiagonal));
                double curY = startYInUnits + ((double)i * cosAngle * offsetDiagonal);
                // Distance of this point from the segment start in km; it runs from 0 at i = 0 to
                // xRangeInKm at the last point.
                double curXInKm = xRangeInKm * i * deltaPercent;                  // km

                // This is the product d1*d2 of the distances to both segment ends, so the radius
                // is zero at each end and largest in the middle.
                double eSquared = Math.Abs(curXInKm * (xRangeInKm - curXInKm));
                // Example: fresnelZoneRadius 1, 6000 MHz, a 10 km segment and its midpoint (d1 =
                // d2 = 5) give 17.3145 * sqrt(25 / (6 * 10)) ≈ 11.18 m below the line.
                double distFromCenterLineInUnits = YToUnits(fresnelZoneRadius * 17.3145 * Math.Sqrt(eSquared / (txFreq / 1000.0 * XUnitsToKm(xRange, isMetric))), isMetric);    // in units

                curY -= distFromCenterLineInUnits;                          // units

                // Curved display also lowers each point by GetEffEarth, measured over this
                // segment's own length.
                if (curvedFlatDisplay == CurvedFlatDisplay.CURVEDEARTH)
                {
                    double effEarth = GetEffEarth(XUnitsToKm(curX - startXInUnits, isMetric), kFactor, XUnitsToKm(endXInUnits - startXInUnits, isMetric));

                    effEarth = YToUnits(effEarth, isMetric);

                    curY -= effEarth;
                }

                double thisPtLat = 0; double thisPtLng = 0;
                // The point's position is measured from firstPtLat/firstPtLng along the tx-to-rx
                // bearing.
                SphereUtils.GetRemoteLatLng_ALLATIA_Radius(firstPtLat, firstPtLng, thisTxRxBearing, curXInKm, out thisPtLat, out thisPtLng);
                // The last point is placed at exactly xRange, so floating error in i *
                // deltaPercent cannot leave it short of the segment end.
                if (i + 1 == numPtsToCreate)
                {
                    SphereUtils.GetRemoteLatLng_ALLATIA_Radius(firstPtLat, firstPtLng, thisTxRxBearing, XUnitsToKm(xRange, isMetric), out thisPtLat, out thisPtLng);
                }

                // Triple layout: index 3i holds latitude, 3i+1 longitude and 3i+2 the adjusted
                // height.
                rtnPoints[i * 3] = thisPtLat;
                rtnPoints[i * 3 + 1] = thisPtLng;
                rtnPoints[i * 3 + 2] = curY;

                // Distances go into rtnList in the caller's x units, not km, next to the
                // Fresnel-adjusted height.
                PathLossInfo.ClutterPathInfo item = new PathLossInfo.ClutterPathInfo();
                item.obstructionDistance = curX;
                item.obstructionHeight = curY;
                rtnList.Add(item);
            }

            // No step here changes errorCode, so the return value is always 0.
            return errorCode;
        }

        /// <summary>
        /// Example: tx and rx both at 100 m, 10 km apart, a point 5 km out at 90 m, and 6000 MHz.
        /// The slant legs are 5000.01 m each, so the path difference is 0.02 m. Lambda is 0.05 m,
        /// which gives 0.4 wavelengths, and the point lies below the line, so the result is +0.8.
        /// </summary>
        public static double FresnelZone_FlatEarth(
            double txElev,
            double dstTx2Pt_Km,
            double ptElev,
            double dstTx2Rx_Km,
            double rxElev,
            double freqMhz)
        //
        // FUNCTION:
        //  This function calculates the fresnel zone for flat earth.
        //  The calculation is based on the following relationship:
        //
        //         _________________________________________
        //  r  =  /      txPt          ptPt         txRx
        //       V   ----------  +  --------  -  ----------     n * lambda
        //             txpoint       ptpoint      txpoint    =  ----------
        //                                                           2
        //
        // ARGUMENTS:
        //      txElev      -  transmitter elevation in meters amsl
        //      dstTx2Pt    -  distance transmitter to obstruction point in km
        //      ptElev      -  obstruction point elevation in meters amsl
        //      dstTx2Rx    -  distance transmitter to receiver in km
        //      rxElev      -  receiver elevation in meters amsl
        //      freqMhz     -  frequency of the the path in MHz.
        //
        // RETURNS - double x Fresnel zone clearance.
        //
        // NOTE: Ray being above the Fresnel Zone in terms of ground elevation and Tx Rx elevation,
        //      indicates a positive Fresnel Zone clearance.
        //      This Fresnel value is considered true when positive and operator is '>='.
        //      If it is not true, the Fresnel value is negative and the operator is '<'.
        //

        {
            double txDistInMeters = 1000.0 * dstTx2Pt_Km;
            double rxDistInMeters = 1000.0 * dstTx2Rx_Km;

            // Slant distances include height differences: tx to rx, tx to the point, and the point
            // to rx.
            double txRxDist = Math.Sqrt((rxDistInMeters * rxDistInMeters) + ((rxElev - txElev) * (rxElev - txElev)));

            double txPtDist = Math.Sqrt((txDistInMeters * txDistInMeters) + ((ptElev - txElev) * (ptElev - txElev)));

            // Horizontal distance from the point to the receiver; this assumes the point lies
            // between the two sites.
            double ptRxDistInMeters = rxDistInMeters - txDistInMeters;

            double ptRxDist = Math.Sqrt((ptRxDistInMeters * ptRxDistInMeters) + ((rxElev - ptElev) * (rxElev - ptElev)));

            // Extra length of the path bent through the point compared with the direct tx-rx path,
            // in meters.
            double deltaDist = txPtDist + ptRxDist - txRxDist;

            // Wavelength in meters from MHz, for example 6000 MHz gives 0.05 m.
            double lambda = 300.0 / freqMhz;

            double fresnelZoneDist = deltaDist / lambda;

            double deltaDist1 = 0;
            
            LineSegment txRxSegment = new LineSegment(0, txElev, rxDistInMeters, rxElev);
            SideType sideType = txRxSegment.SideOf(txDistInMeters, ptElev);
            // Height of the direct tx-rx line above the point, by linear interpolation in
            // horizontal distance.
            double lineElev = txElev + (rxElev - txElev) * txDistInMeters / rxDistInMeters;
            // The sign comes from which side of the Tx-Rx line the point lies on. A point on the
            // segment boundary or above it counts as blocking and gives a negative result.
            if ((sideType == SideType.onSegmentBoundary) || (ptElev > lineElev))
            {
                deltaDist1 = -2.0 * fresnelZoneDist;
            }
            else
            {
                // A point below the line gives a positive value of twice the path difference in
                // wavelengths.
                deltaDist1 = 2.0 * fresnelZoneDist;
            }


            // Saturate Fresnel zone at -99.9
            if (deltaDist1 < -99.9)
            {
                // The result is clamped to the range -99.9 to 99.9, so large distances cannot
                // yield values outside that band.
                deltaDist1 = -99.9;
            }
            else if (deltaDist1 > 99.9)
            {
                deltaDist1 = 99.9;
            }

            // Return the calculated Fresnel Zone
            return deltaDist1;
        }


        /// <summary>
        /// Builds link budget results for the focused link: it computes path loss into
        /// pathLossInfo, then fade margins and reliability, then four text panels in
        /// printStringList, then freeSpace. Any error string is returned at once, and an empty
        /// string means success.
        /// </summary>
        public static string LinkBudgetReport(bool doInit, bool isMetric, LinkInfo focusLink, LinkInfoList linkInfoList, RFGroupsContainer rfGroups, CommonBlocksInfo commonBlocksInfo, LinkReliabilityInfos linkReliabilityInfos, OFDMInfoVectorLTE lteAmodList, ProjectedCoordinateSystem projectedCoordSystem, Datum datum, out double freeSpace, ref PathLossInfo pathLossInfo, ref List<List<string>> printStringList)
        {
            string errorStr = "";
            Form aForm = null;
            PaintEventArgs e = null;
            // freeSpace stays at -9999 on every early return; it is only set after all panels are
            // built.
            freeSpace = -9999;

            // doInit loads the propagation models into the engine here, and also triggers
            // InitLinkInfoList inside CalcFadeMarginsAndReliability.
            if (doInit)
            {
                ALLATIA.Core.Studies.Fortran.PropModel.F_InitPropModels(commonBlocksInfo.PropModels, commonBlocksInfo.BuildingDbInfo, commonBlocksInfo.GcvrDbInfo);
            }

            // linkGroups is null when the container has no "LINKS" entry.
            LinkGroups linkGroups = rfGroups.ContainsKey("LINKS") ? rfGroups["LINKS"] as LinkGroups : null;
            {
                printStringList = new List<List<string>>();
                // Four empty lists are created, one for each of panels A to D below. They are
                // replaced before the terrain step, so an error return still hands back four empty
                // lists.
                for (int i = 0; i < 4; ++i)
                {
                    printStringList.Add(new List<string>());
                }
                // Rebuilds the terrain file and fills pathLossInfo. The received signal level and
                // required CIN read below come from this call.
                errorStr = TerrainPathFileAndObstructions(focusLink, linkGroups, linkReliabilityInfos, commonBlocksInfo, ref pathLossInfo, aForm,
                                                            lteAmodList);
                if (errorStr.Length > 0)
                {
                    return errorStr;
                }
            }


            LinkSiteInfo recvSite = focusLink.Second;
            LinkSiteInfo txSite = focusLink.First;
            // Here a forward focus makes First the receiving site and Second the transmitting
            // site. txPt and rxPt below are then built from recvSite and txSite in turn, so with a
            // forward focus txPt holds First's location.
            if (focusLink.IsForwardFocused())
            {
                recvSite = focusLink.First;
                txSite = focusLink.Second;
            }

            float flatFadeMargin = 0.0f;
            float fadeMargin = 0.0f;
            float fadeOutageTimeSeconds = 0.0f;
            float rainOutageTimeSeconds = 0.0f;
            float totalReliabilityPercent = 0.0f;

            // calculate  Fade Margins and Reliability
            LatLong txPt = new LatLong(recvSite.Latitude, recvSite.Longitude);
            LatLong rxPt = new LatLong(txSite.Latitude, txSite.Longitude);
            float receivedSignalLevel = (float)pathLossInfo.RxSignalLevel;

            // Reliability only proceeds when this returns true. On failure the link ID is appended
            // to the error text and the panels are not built.
            if (!LinkStudyUtils.CalcFadeMarginsAndReliability(receivedSignalLevel, (float)pathLossInfo.RequiredCIN,
                txPt, rxPt,
                linkInfoList, linkGroups, linkReliabilityInfos, commonBlocksInfo, lteAmodList, doInit,
                out flatFadeMargin, out fadeMargin,
                out fadeOutageTimeSeconds, out rainOutageTimeSeconds, out totalReliabilityPercent))
            {
                errorStr += "\n Failed to call CalcFadeMarginsAndReliability() on focusLink: " + focusLink.GetLinkID();
                return errorStr;
            }

            // A. Create the Location Panel Items
            LinkStudyDialog.PanelBottom1_CreateText(e, focusLink, projectedCoordSystem, datum, isMetric, ref printStringList);

            // B. Create the Path Loss Information Panel
            LinkStudyDialog.PanelBottom2_CreateText(e, focusLink, commonBlocksInfo, pathLossInfo, ref printStringList);

            // C. Create the reliability panel
            LinkStudyDialog.PanelBottom3_CreateText(e, focusLink, linkReliabilityInfos, pathLossInfo, flatFadeMargin, fadeMargin, fadeOutageTimeSeconds, rainOutageTimeSeconds, totalReliabilityPercent, ref printStringList);

            // D. Create the Towers Panel
            LinkStudyDialog.PanelBottom4_CreateText(e, focusLink, commonBlocksInfo, pathLossInfo, projectedCoordSystem, datum, isMetric, ref printStringList);

            // E free space path loss
            double fsFreq = recvSite.Frequency;
            // Free-space loss uses recvSite's frequency and the great-circle length between the
            // two sites.
            double fsLengthKm = PathLengthInKM(focusLink);
            freeSpace = LinkStudyDialog.CalcFreeSpaceLoss(fsFreq, fsLengthKm);

            return errorStr;
        }


        /// <summary>
        /// Computes obstruction profiles and k-factors for the focus link, or for every link, then
        /// writes the Fresnel export through GenerateFresnelAndKML. Returns the first error string,
        /// or an empty string after the export.
        /// </summary>
        public static string LinksExportFresnelToKML(bool promptUser, string fileName, bool exportAllLinks, LinkInfoList linkInfoList, List<bool> showFresnelList, List<System.Drawing.Color> fresnelColorList, List<double> fresnelRadiusList, RFGroupsContainer rfGroups, CommonBlocksInfo commonBlocksInfo, Dictionary<string, string> linkColorDictionary, OFDMInfoVectorLTE lteAmodList)
        {
            // The propagation models are loaded into the engine on every call, before any path is
            // rebuilt.
            ALLATIA.Core.Studies.Fortran.PropModel.F_InitPropModels(commonBlocksInfo.PropModels, commonBlocksInfo.BuildingDbInfo, commonBlocksInfo.GcvrDbInfo);

            LinkGroups linkGroups = new LinkGroups();
            // Null when there is no "LINKS" group; it is passed on like that to each terrain
            // rebuild.
            linkGroups = rfGroups.ContainsKey("LINKS") ? rfGroups["LINKS"] as LinkGroups : null;
            LinkReliabilityInfos linkReliabilityInfos = commonBlocksInfo.LinkRelInfos;

            List<LinkInfo> focusLinkList = new List<LinkInfo>();
            List<List<PathLossInfo.ClutterPathInfo>> obstructionDistHtList = new List<List<PathLossInfo.ClutterPathInfo>>();
            List<double> kFactorList = new List<double>();

            {
                PathLossInfo pathLossInfo = new PathLossInfo();
                List<double> frequenciesList = new List<double>();

                Form aForm = null;
                string errorStr = "";

                // For all links, the first link that fails stops the loop, and its error is
                // returned before anything is exported.
                if (exportAllLinks)
                {
                    foreach (LinkInfo li in linkInfoList)
                    {
                        // Sets a forward focus on each link in the list before its path is
                        // computed; this change stays on the caller's list.
                        linkInfoList.SetListFocusForward(li);
                        focusLinkList.Add(li);

                        errorStr = TerrainPathFileAndObstructions(li, linkGroups, linkReliabilityInfos, commonBlocksInfo, ref pathLossInfo, aForm,
                                                                    lteAmodList);
                        if (errorStr.Length > 0)
                        {
                            break;
                        }

                        // The same pathLossInfo object is reused for every link, so a copy of
                        // the list it holds at that moment is added.
                        obstructionDistHtList.Add(new List<PathLossInfo.ClutterPathInfo>(pathLossInfo.ClutterPathLossData));
                        // The k-factor comes from the transmitting site's one-based propagation
                        // group.
                        int propGroup = (int)(li.IsForwardFocused() ? li.First.PropagationGroup : li.Second.PropagationGroup);
                        PropModel propModel = commonBlocksInfo.PropModels.GetOneBasedPropModel(propGroup);
                        kFactorList.Add(propModel.KFactor);
                    }
                }
                else
                {
                    // Only the list's current focus link is exported. Its obstruction list is
                    // stored directly, since pathLossInfo is not reused afterwards.
                    LinkInfo focusLink = linkInfoList.GetFocusLink();
                    focusLinkList.Add(focusLink);

                    errorStr = TerrainPathFileAndObstructions(focusLink, linkGroups, linkReliabilityInfos, commonBlocksInfo, ref pathLossInfo, aForm,
                                                                lteAmodList);
                    if (errorStr.Length == 0)
                    {
                        obstructionDistHtList.Add(pathLossInfo.ClutterPathLossData);
                        int propGroup = (int)(focusLink.IsForwardFocused() ? focusLink.First.PropagationGroup : focusLink.Second.PropagationGroup);
                        PropModel propModel = commonBlocksInfo.PropModels.GetOneBasedPropModel(propGroup);
                        kFactorList.Add(propModel.KFactor);
                    }
                }

                if (errorStr.Length > 0)
                {
                    return errorStr;
                }
            }

            // The signal path is exported in red, with the caller's Fresnel flags, colours and
            // radii.
            GenerateFresnelAndKML(promptUser, fileName, focusLinkList, obstructionDistHtList, System.Drawing.Color.Red, showFresnelList, fresnelColorList, fresnelRadiusList, kFactorList, linkColorDictionary);
            return "";
        }

        /// <summary>
        /// For each link, builds the signal path through the obstruction tops and up to three
        /// Fresnel zones, split into sections between obstructions, then exports them all at once.
        /// The lists indexed by link must match focusLinkList in length, and the show and colour
        /// lists must have at least three entries.
        /// </summary>
        public static void GenerateFresnelAndKML(bool promptUser, string fileName, List<LinkInfo> focusLinkList, List<List<PathLossInfo.ClutterPathInfo>> obstructionDistHtList, System.Drawing.Color signalPathColor, List<bool> showFresnelList, List<System.Drawing.Color> fresnelColorList, List<double> fresnelRadiusList, List<double> kFactorList, Dictionary<string, string> linkColorDictionary)
        {
            List<List<LatLngHt>> signalPathList = new List<List<LatLngHt>>();
            List<List<List<LatLngHt>>> fresnel1PerSectionCoordList = new List<List<List<LatLngHt>>>();
            List<List<List<LatLngHt>>> fresnel2PerSectionCoordList = new List<List<List<LatLngHt>>>();
            List<List<List<LatLngHt>>> fresnel3PerSectionCoordList = new List<List<List<LatLngHt>>>();

            for (int linkIndx = 0; linkIndx < focusLinkList.Count; linkIndx++)
            {
                LinkInfo focusLink = focusLinkList[linkIndx];
                // A link with neither end focused gets its First site focused, so the direction
                // checks below resolve; this changes the caller's LinkInfo.
                if ((!focusLink.IsForwardFocused()) && (!focusLink.IsReverseFocused()))
                    focusLink.First.Focus = true;
                string terrainPathFileName = "";
                string fullTerrainPathFileName = GetTerrainPathFileName(focusLink, out terrainPathFileName);
                LinkObstacleList userObstacleList = new LinkObstacleList();

                // Reads the link's terrain path file, which must already exist, for example after
                // TerrainPathFileAndObstructions has rebuilt it.
                TerrainPathFile terrainPathFile = new TerrainPathFile(fullTerrainPathFileName, userObstacleList, focusLink.IsForwardFocused());
                List<System.Drawing.Color> fresnelColorList1 = new List<System.Drawing.Color>();

                // A copy of the stored obstruction list is passed on, so the lists kept by the
                // caller are not shared with it.
                List<PathLossInfo.ClutterPathInfo> clutterPathInfoList = new List<PathLossInfo.ClutterPathInfo>(obstructionDistHtList[linkIndx]);
                List<PathLossInfo.ClutterPathInfo> obstructionDistHeights = CreatePathPointsWithObststructions(focusLink, terrainPathFile, clutterPathInfoList);

                List<List<PathLossInfo.ClutterPathInfo>> obsListList = new List<List<PathLossInfo.ClutterPathInfo>>();
                obsListList.Add(obstructionDistHeights);
                // The single path is wrapped as a one-section list for the converter, and its only
                // section is taken back out.
                List<List<LatLngHt>> clutterPtList = ConvertFromPtListToLatLngList(obsListList, terrainPathFile);
                signalPathList.Add(clutterPtList[0]);


                // One pass for each Fresnel radius the caller supplies.
                for (int x = 0; x < showFresnelList.Count; x++)
                {
                    // With a zero k-factor no Fresnel entry is added for this link, for any
                    // radius.
                    if (kFactorList[linkIndx] != 0)
                    {
                        // use all the obstruction height points
                        int numPtsToCreate = terrainPathFile.Count;
                        List<List<LatLngHt>> fresnelPathList = new List<List<LatLngHt>>();

                        // A hidden radius still adds an empty list below, which keeps each
                        // per-radius list's index equal to the link index.
                        if (showFresnelList[x] == true)         // i.e. Show_Fresnel is true
                        {
                            System.Drawing.Color fresnelZoneRadiusColorList = fresnelColorList[x];                     // LinksFresnel.fresnelPathColorAndShowList
                            double fresnelZoneRadius = fresnelRadiusList[x];                   //  dialog control -  script

                            List<List<PathLossInfo.ClutterPathInfo>> fresnelDistHeight = FresnelFromObstructions(focusLink, terrainPathFile, obstructionDistHtList[linkIndx], kFactorList[linkIndx], fresnelZoneRadius);
                            fresnelPathList = ConvertFromPtListToLatLngList(fresnelDistHeight, terrainPathFile);

                            fresnelColorList1.Add(fresnelZoneRadiusColorList);
                        }

                        // Only the first three radii are stored; any later entries in
                        // showFresnelList are computed but not kept.
                        if (x == 0)
                            fresnel1PerSectionCoordList.Add(fresnelPathList);
                        else if (x == 1)
                            fresnel2PerSectionCoordList.Add(fresnelPathList);
                        else if (x == 2)
                            fresnel3PerSectionCoordList.Add(fresnelPathList);
                    }       
                }
            }
            // The export reads elements 0 to 2 of the show and colour lists.
            ExportMultipleLinkOfFresnelToKMZ(promptUser, fileName, focusLinkList, signalPathColor, signalPathList,
                                            showFresnelList[0], showFresnelList[1], showFresnelList[2],
                                            fresnelColorList[0], fresnelColorList[1], fresnelColorList[2],
                                            fresnel1PerSectionCoordList, fresnel2PerSectionCoordList, fresnel3PerSectionCoordList, 
                                            linkColorDictionary);
        }

        /// <summary>
        /// Splits the tx-to-rx path at each obstruction top and traces a Fresnel lower edge over
        /// each piece. Each piece becomes its own section, and the outer list holds the sections in
        /// order from tx to rx.
        /// </summary>
        public static List<List<PathLossInfo.ClutterPathInfo>> FresnelFromObstructions(
            LinkInfo focusLink,
            TerrainPathFile terrainPathFile,
            List<PathLossInfo.ClutterPathInfo> obstructionDistHeights,
            double kFactor,
            double fresnelZoneRadius)
        //  returns distance and fresnel zone x and y

        {
            // A reverse focus makes Second the transmitter; any other focus state makes First the
            // transmitter.
            LinkSiteInfo txSite = focusLink.IsReverseFocused() ? focusLink.Second : focusLink.First;
            LinkSiteInfo rxSite = focusLink.IsReverseFocused() ? focusLink.First : focusLink.Second;

            double txAntennaHt = txSite.TXLinkAntennaInfo.AntennaHeight;
            double frequency = txSite.Frequency;
            double rxAntennaHt = rxSite.RXLinkAntennaInfo.AntennaHeight;

            List<List<PathLossInfo.ClutterPathInfo>> fresnelListList = new List<List<PathLossInfo.ClutterPathInfo>>();

            int lastElement = terrainPathFile.Count - 1;
            // Each call to GetCoordsAndYForFresnel makes at most 100 points here, so a 300-value
            // buffer is enough as long as obstruction distances lie within the path.
            int numPtsToCreate = 100;
            double[] clutter = new double[numPtsToCreate * 3];

            List<PathLossInfo.ClutterPathInfo> arr = new List<PathLossInfo.ClutterPathInfo>();
            {
                double txLat = terrainPathFile.TxLat;
                double txLng = terrainPathFile.TxLng;
                double rxLat = terrainPathFile.RxLat;
                double rxLng = terrainPathFile.RxLng;
                double txTotalHt = txAntennaHt + txSite.Elevation;
                double rxTotalHt = rxAntennaHt + rxSite.Elevation;

                // Distances are handled in km and heights in meters, on a flat earth.
                bool isMetric = true;
                CurvedFlatDisplay curvedFlatDisplay = CurvedFlatDisplay.FLATEARTH;

                // The terrain file's last distance is used as the full path length.
                double lastElemOrigDist = terrainPathFile[lastElement].DistanceOrig;
                // Without obstructions, one 100-point section is traced from (0, tx total height)
                // to (path length, rx total height).
                if ((obstructionDistHeights == null) || (obstructionDistHeights.Count == 0))
                {
                    List<PathLossInfo.ClutterPathInfo> fresnelDH = new List<PathLossInfo.ClutterPathInfo>();
                    // The end point is passed through the tx parameters and the start through the
                    // rx parameters, to match GetCoordsAndYForFresnel.
                    GetCoordsAndYForFresnel(100, txLat, txLng, rxLat, rxLng, lastElemOrigDist, rxTotalHt, 0, txTotalHt,
                                            frequency, kFactor, fresnelZoneRadius, isMetric, curvedFlatDisplay, ref clutter, arr);

                    // Fewer than three points leave this section empty, although it is still
                    // added.
                    int arrSize = arr.Count - 1;
                    if (arrSize > 1)
                    {
                        fresnelDH = new List<PathLossInfo.ClutterPathInfo>(arr);
                    }
                    fresnelListList.Add(fresnelDH);
                }
                else
                {
                    double x0 = 0;
                    double y0 = txTotalHt;
                    double x1 = lastElemOrigDist;
                    List<PathLossInfo.ClutterPathInfo> fresnelDH = new List<PathLossInfo.ClutterPathInfo>();

                    // The loop bound is inclusive: the extra final pass runs the last segment from
                    // the last obstruction to the receiver.
                    for (int i = 0; i <= obstructionDistHeights.Count; i++)
                    {
                        // arr is cleared on every pass because GetCoordsAndYForFresnel only
                        // appends to it.
                        arr.Clear();
                        // The transmitter point opens the first section.
                        if (i == 0)
                        {
                            PathLossInfo.ClutterPathInfo item = new PathLossInfo.ClutterPathInfo();
                            item.obstructionDistance = 0;
                            item.obstructionHeight = txTotalHt;
                            fresnelDH.Add(item);
                        }

                        if (i == obstructionDistHeights.Count)
                        {
                            double obstructionX = lastElemOrigDist;
                            double obstructionY = rxTotalHt;

                            double deltaX = obstructionX - x0;
                            // The span is measured as a share of the whole path. For example, a 6
                            // km span on a 20 km path gives 30, which becomes 30 points below.
                            double percentAvailable = (deltaX / x1) * 100;
                            // A span under 5 % of the path gets no curve, only its end point.
                            if (percentAvailable < 5.0)
                            {
                                PathLossInfo.ClutterPathInfo item = new PathLossInfo.ClutterPathInfo();
                                item.obstructionDistance = obstructionX;
                                item.obstructionHeight = obstructionY;
                                fresnelDH.Add(item);
                            }
                            else
                            {
                                int numberOfFresDrawPoints = (int)(percentAvailable);
                                GetCoordsAndYForFresnel(numberOfFresDrawPoints, txLat, txLng, rxLat, rxLng, obstructionX, obstructionY, x0, y0, frequency, kFactor, fresnelZoneRadius, isMetric, curvedFlatDisplay, ref clutter, arr);
                                int arrSize = arr.Count - 1;
                                if (arrSize > 1)
                                {
                                    fresnelDH.AddRange(arr);
                                }
                            }
                            // The final section is added and reset here, so the non-empty check at
                            // the end of the loop does not add it a second time.
                            fresnelListList.Add(fresnelDH);
                            fresnelDH = new List<PathLossInfo.ClutterPathInfo>();
                        }
                        else
                        {
                            double obstructionX = obstructionDistHeights[i].obstructionDistance;
                            double obstructionY = obstructionDistHeights[i].obstructionHeight;

                            double deltaX = obstructionX - x0;
                            double percentAvailable = (deltaX / x1) * 100;
                            if (percentAvailable < 5.0)
                            {
                                PathLossInfo.ClutterPathInfo item = new PathLossInfo.ClutterPathInfo();
                                item.obstructionDistance = obstructionX;
                                item.obstructionHeight = obstructionY;
                                fresnelDH.Add(item);
                            }
                            else
                            {
                                int numberOfFresDrawPoints = (int)(percentAvailable);

                                GetCoordsAndYForFresnel(numberOfFresDrawPoints, txLat, txLng, rxLat, rxLng, obstructionX, obstructionY, x0, y0, frequency, kFactor,
                                    fresnelZoneRadius, isMetric, curvedFlatDisplay, ref clutter, arr);

                                int arrSize = arr.Count - 1;
                                if (arrSize > 1)
                                {
                                    fresnelDH.AddRange(arr);
                                }
                            }
                            // The next segment starts at this obstruction's top. Because the
                            // radius uses each segment's own d1*d2, every Fresnel section narrows
                            // to zero at an obstruction.
                            x0 = obstructionX;
                            y0 = obstructionY;
                        }

                        // Every non-empty section is closed off after each obstruction, so each
                        // span between obstructions becomes its own list.
                        if (fresnelDH.Count > 0)
                        {
                            fresnelListList.Add(fresnelDH);
                            fresnelDH = new List<PathLossInfo.ClutterPathInfo>();
                        }
                    }
                }
            }

            return fresnelListList;
        }

        /// <summary>
        /// Returns numPtsToCreate points spaced evenly on the straight line from start to end, both
        /// ends included. For example, 10 points from (0 km, 50 m) to (9 km, 59 m) step by 1 km and
        /// 1 m.
        /// </summary>
        private static List<PathLossInfo.ClutterPathInfo> CreatePathPoints(int numPtsToCreate, double startXInKm, double endXInKm, double startYInMeters, double endYInMeters)
        {
            List<PathLossInfo.ClutterPathInfo> rtnList = new List<PathLossInfo.ClutterPathInfo>();
            double startYInUnits = startYInMeters;
            double endYInUnits = endYInMeters;

            double startXInUnits = startXInKm;
            double startYInUnits1 = startYInUnits;
            double endXInUnits = endXInKm;
            double endYInUnits2 = endYInUnits;
            // The count expression below divides xRange by itself, so it keeps the requested
            // count.
            double xRange = endXInUnits - startXInUnits;                         //  in units

            // base our step size for obstructions according to graph size, for Prodmodel tool, just use txDist and rxDist.
            int numPtsToCreate1 = (int)(numPtsToCreate * xRange / (endXInUnits - startXInUnits));

            double angleInRadians = 0;
            if (endYInUnits2 != startYInUnits1)
            {
                angleInRadians = Math.Atan(xRange / (endYInUnits2 - startYInUnits1));
            }
            else
            {
                angleInRadians = Math.PI / 2.0;
            }

            double sinAngle = Math.Sin(angleInRadians);
            double cosAngle = Math.Cos(angleInRadians);
            // At least two points are needed, or this step divides by zero.
            double deltaPercent = 1.0 / ((double)numPtsToCreate1 - 1.0);
            double offsetDiagonal = xRange * deltaPercent / sinAngle;

            for (int i = 0; i < numPtsToCreate1; i++)
            {
                // This is the same cancelling sin/cos interpolation as in GetCoordsAndYForFresnel,
                // without the Fresnel or earth offsets.
                double curX = startXInUnits + Math.Abs(((double)i * sinAngle * offsetDiagonal));
                double curY = startYInUnits1 + ((double)i * cosAngle * offsetDiagonal);

                PathLossInfo.ClutterPathInfo item = new PathLossInfo.ClutterPathInfo();
                item.obstructionDistance = curX;
                item.obstructionHeight = curY;
                rtnList.Add(item);
            }

            return rtnList;
        }

        /// <summary>
        /// Builds the signal path as a polyline: the tx antenna top, each obstruction top in order,
        /// and the rx antenna top. Without obstructions it returns a 10-point straight line between
        /// the two antenna tops.
        /// </summary>
        public static List<PathLossInfo.ClutterPathInfo> CreatePathPointsWithObststructions(
            LinkInfo focusLink,
            TerrainPathFile terrainPathFile,
            List<PathLossInfo.ClutterPathInfo> obstructionDistHeights)                      // normal - data from script
        {
            LinkSiteInfo txSite = focusLink.IsReverseFocused() ? focusLink.Second : focusLink.First;
            LinkSiteInfo rxSite = focusLink.IsReverseFocused() ? focusLink.First : focusLink.Second;

            double txAntennaHt = txSite.TXLinkAntennaInfo.AntennaHeight;
            double rxAntennaHt = rxSite.RXLinkAntennaInfo.AntennaHeight;

            List<PathLossInfo.ClutterPathInfo> rtnList = new List<PathLossInfo.ClutterPathInfo>();
            int lastElement = terrainPathFile.Count - 1;

            // Path length taken from the first and last terrain points' distances.
            double lengthTotal = terrainPathFile[lastElement].DistanceOrig - terrainPathFile[0].DistanceOrig;

            if ((obstructionDistHeights == null) || (obstructionDistHeights.Count == 0))
            {
                rtnList = CreatePathPoints(10, terrainPathFile[0].DistanceOrig, terrainPathFile[lastElement].DistanceOrig, txAntennaHt + txSite.Elevation, rxAntennaHt + rxSite.Elevation);
            }
            else
            {
                //First obstruction point, the TX point
                PathLossInfo.ClutterPathInfo item = new PathLossInfo.ClutterPathInfo();
                // The first point is the transmitter, at the first terrain distance and the tx
                // antenna height plus site elevation.
                item.obstructionDistance = terrainPathFile[0].DistanceOrig;
                item.obstructionHeight = txAntennaHt + txSite.Elevation;

                rtnList.Add(item);

                double nextX = 0;
                double nextY = 0;

                double x0 = terrainPathFile[0].DistanceOrig;  //  start x and y
                double x1 = lengthTotal - x0;                                  //  initial percent available

                // Last obstruction point, the RX point
                for (int i = 0; i <= obstructionDistHeights.Count; i++)
                {
                    // The extra pass at the end adds the receiver point at lengthTotal, using the
                    // site's elevation.
                    if (i == obstructionDistHeights.Count)
                    {
                        nextX = lengthTotal;
                        nextY = rxAntennaHt + rxSite.Elevation;
                    }
                    else
                    {
                        nextX = obstructionDistHeights[i].obstructionDistance;
                        nextY = obstructionDistHeights[i].obstructionHeight;
                    }

                    double deltaX = nextX - x0;
                    double percentAvailable = (deltaX / x1);
                    _ = percentAvailable;

                    // Each obstruction's distance and height are copied through unchanged.
                    item = new PathLossInfo.ClutterPathInfo();
                    item.obstructionDistance = nextX;
                    item.obstructionHeight = nextY;
                    rtnList.Add(item);

                    x0 = nextX;
                }

                // some additional checking for endpt, since usually the endpt of zzla file is coordinate(s) not distance from our calc
                double endPointDist = lengthTotal;
                // The last item added by the loop always sits at lengthTotal, so it is always
                // removed. It is replaced with a receiver point whose height uses the terrain
                // file's last elevation instead of the site elevation.
                if (endPointDist <= rtnList[rtnList.Count - 1].obstructionDistance)
                {
                    rtnList.RemoveAt(rtnList.Count - 1);
                }

                item = new PathLossInfo.ClutterPathInfo();
                item.obstructionDistance = endPointDist;
                item.obstructionHeight = rxAntennaHt + terrainPathFile[lastElement].TerrainElevationOrig;
                rtnList.Add(item);
            }

            return rtnList;
        }

        /// <summary>
        /// Turns distance/height sections into lat/lng/height sections along the tx-to-rx great
        /// circle, taken from the terrain file's end points. Distances are read as km from the
        /// transmitter.
        /// </summary>
        public static List<List<LatLngHt>> ConvertFromPtListToLatLngList(List<List<PathLossInfo.ClutterPathInfo>> pointList, TerrainPathFile terrainPathFile)
        {
            List<List<LatLngHt>> signalPathList = new List<List<LatLngHt>>();

            double txLat = terrainPathFile.TxLat;
            double txLng = terrainPathFile.TxLng;
            double rxLat = terrainPathFile.RxLat;
            double rxLng = terrainPathFile.RxLng;

            double txRxDist = 0;
            double txRxBearing = 0;

            // The tx-to-rx bearing and distance in km are used to place and clamp every point.
            SphereUtils.GetBearingAndDistance_ALLATIA_Radius(txLat, txLng, rxLat, rxLng, out txRxBearing, out txRxDist);
            for (int x = 0; x < pointList.Count; x++)
            {
                List<LatLngHt> list = new List<LatLngHt>();
                // Every section after the first starts with a copy of the previous section's last
                // point, so consecutive sections join on the map. This needs the previous section
                // to be non-empty.
                if (x > 0)
                {
                    List<LatLngHt> lastSection = signalPathList[signalPathList.Count - 1];
                    LatLngHt lastElem = lastSection[lastSection.Count - 1];
                    list.Add(new LatLngHt(lastElem.Latitude, lastElem.Longitude, lastElem.Height));
                }
                for (int i = 0; i < pointList[x].Count; i++)
                {
                    PathLossInfo.ClutterPathInfo item = pointList[x][i];

                    double currDist = item.obstructionDistance;
                    double currHt = item.obstructionHeight;

                    double ptLat;
                    double ptLng;

                    // A point past the receiver distance is placed at the receiver.
                    if (currDist > txRxDist)
                    {
                        ptLat = rxLat;
                        ptLng = rxLng;
                    }
                    else if ((i == 0) && (x == 0))
                    {
                        // The first point of the first section is pinned to the transmitter,
                        // without any great-circle step.
                        ptLat = txLat;
                        ptLng = txLng;
                    }
                    else
                    {
                        // Other points are placed currDist km from the transmitter along the
                        // tx-to-rx bearing.
                        SphereUtils.GetRemoteLatLng_ALLATIA_Radius(txLat, txLng, txRxBearing, currDist, out ptLat, out ptLng);
                    }

                    list.Add(new LatLngHt(ptLat, ptLng, currHt));
                }

                signalPathList.Add(list);
            }

            return signalPathList;
        }

        /// <summary>
        /// Builds one LinksFresnel XML document with project and export settings. For each link it
        /// holds the two sites, the signal path and every Fresnel section, and it hands the XML
        /// text to KmlExport.linksFresnel.
        /// </summary>
        public static void ExportMultipleLinkOfFresnelToKMZ(
            bool promptUser,
            string fileName,
            List<LinkInfo> focusLinkList,
            System.Drawing.Color signalPathColor,
            List<List<LatLngHt>> signalPathList,
            bool showFresnelZoneRadiusNo1,
            bool showFresnelZoneRadiusNo2,
            bool showFresnelZoneRadiusNo3,
            System.Drawing.Color fresnelZoneRadiusColorNo1,
            System.Drawing.Color fresnelZoneRadiusColorNo2,
            System.Drawing.Color fresnelZoneRadiusColorNo3,
            List<List<List<LatLngHt>>> fresnel1PerSectionCoordList,
            List<List<List<LatLngHt>>> fresnel2PerSectionCoordList,
            List<List<List<LatLngHt>>> fresnel3PerSectionCoordList,
            Dictionary<string, string> linkColorDictionary)
        {
            // GetDirWithCorrectCase returns the project folder with its on-disk casing and always
            // with a trailing backslash.
            string allProjectName = GetDirWithCorrectCase(DataPath.GetProjectDir().Replace("/", "\\\\"));
            int pIndex = allProjectName.LastIndexOf("\\");

            // deal with possible slash at end of dir
            if (pIndex == allProjectName.Length - 1)                // if directory has a slash at end, remove it
            {
                // Because of that trailing backslash this branch always runs. For example,
                // "D:\Work\Site1\" becomes "D:\Work\Site1", and pIndex moves to just after the
                // last backslash.
                allProjectName = allProjectName.Substring(0, allProjectName.Length - 1);
                pIndex = allProjectName.LastIndexOf("\\") + 1;
            }

            // The project name is the last path part, for example "Site1".
            string projectName = allProjectName.Substring(pIndex);

            XmlDocument doc = new XmlDocument();
            XmlNode mainNode = doc.CreateNode(XmlNodeType.Element, "LinksFresnel", null);
            {
                XmlAttribute exportProjectName = doc.CreateAttribute("projectName");
                exportProjectName.Value = projectName;
                mainNode.Attributes.Append(exportProjectName);

                XmlAttribute exportPromptUser = doc.CreateAttribute("promptUser");
                exportPromptUser.Value = promptUser ? "true" : "false";
                mainNode.Attributes.Append(exportPromptUser);

                XmlAttribute exportVersionNumbers = doc.CreateAttribute("versionNumber");
                exportVersionNumbers.Value = "8.2";
                mainNode.Attributes.Append(exportVersionNumbers);

                XmlAttribute exportOutputName = doc.CreateAttribute("outputName");
                exportOutputName.Value = fileName;
                mainNode.Attributes.Append(exportOutputName);

                XmlNode linkInfoListNode = doc.CreateNode(XmlNodeType.Element, "LinkInfoList", null);
                mainNode.AppendChild(linkInfoListNode);
                {
                    AddXMLAttribute(linkInfoListNode, "count", focusLinkList.Count.ToString());

                    System.Drawing.Color defaultSignalPathColor = System.Drawing.Color.Green;
                    // Colours are written in alpha, blue, green, red order; the default green
                    // gives "FF008000".
                    string argbHex = defaultSignalPathColor.A.ToString("X2") + System.Drawing.Color.Green.B.ToString("X2") + System.Drawing.Color.Green.G.ToString("X2") + System.Drawing.Color.Green.R.ToString("X2");
                    AddXMLAttribute(linkInfoListNode, "defaultColorAsArgbHex", argbHex);

                    for (int s = 0; s < focusLinkList.Count; s++)
                    {
                        LinkInfo li = focusLinkList[s];
                        LinkSiteInfo recvSite = li.Second;
                        LinkSiteInfo txSite = li.First;
                        // With a forward focus First is treated as the receiver. The receiving
                        // site's element is written before the transmitting site's.
                        if (li.IsForwardFocused())
                        {
                            recvSite = li.First;
                            txSite = li.Second;
                        }

                        XmlNode linkInfoNode = doc.CreateNode(XmlNodeType.Element, "LinkInfo", null);
                        linkInfoListNode.AppendChild(linkInfoNode);
                        {
                            // Link colour and name attributes come first, then the two sites, then
                            // the signal path, then all zone-1, zone-2 and zone-3 sections in that
                            // order.
                            LinkColorAttribToXml(li, linkColorDictionary, linkInfoNode);
                            linkSiteInfoToXml(recvSite, linkInfoNode);
                            linkSiteInfoToXml(txSite, linkInfoNode);

                            SignalPathPointsToXml(signalPathList[s], signalPathColor, linkInfoNode);

                            for (int i = 0; i < fresnel1PerSectionCoordList[s].Count; i++)
                            {
                                // Each section gets its own element, numbered from 1, with titles
                                // such as "Fresnel Zone1 Section2"; the show flag is repeated on
                                // every section.
                                FresnelPathPointsToXml(fresnel1PerSectionCoordList[s][i], fresnelZoneRadiusColorNo1, "Fresnel Zone1 Section" + (i + 1), showFresnelZoneRadiusNo1, 1, (i + 1), linkInfoNode);
                            }
                            for (int i = 0; i < fresnel2PerSectionCoordList[s].Count; i++)
                            {
                                FresnelPathPointsToXml(fresnel2PerSectionCoordList[s][i], fresnelZoneRadiusColorNo2, "Fresnel Zone2 Section" + (i + 1), showFresnelZoneRadiusNo2, 2, (i + 1), linkInfoNode);
                            }
                            for (int i = 0; i < fresnel3PerSectionCoordList[s].Count; i++)
                            {
                                FresnelPathPointsToXml(fresnel3PerSectionCoordList[s][i], fresnelZoneRadiusColorNo3, "Fresnel Zone3 Section" + (i + 1), showFresnelZoneRadiusNo3, 3, (i + 1), linkInfoNode);
                            }
                        }
                    }

                    string exportStr = mainNode.OuterXml;
                    // The XML text goes to the export as a string; nothing is written to disk
                    // here.
                    KmlExport.linksFresnel(exportStr);
                }
            }
        }

        /// <summary>
        /// Adds a LinkSiteInfo element with the site's name, position, elevation, ID, frequency and
        /// both antenna heights. Coordinates and elevation use 12 decimals; frequency and heights
        /// use one.
        /// </summary>
        public static void linkSiteInfoToXml(LinkSiteInfo linkSiteInfo, XmlNode node)
        {
            XmlDocument doc = node.OwnerDocument;
            XmlNode linkSiteInfoNode = doc.CreateNode(XmlNodeType.Element, "LinkSiteInfo", null);
            node.AppendChild(linkSiteInfoNode);
            {
                AddXMLAttribute(linkSiteInfoNode, "name", linkSiteInfo.Name);
                AddXMLAttribute(linkSiteInfoNode, "latitude", linkSiteInfo.Latitude.ToString("F12"));
                AddXMLAttribute(linkSiteInfoNode, "longitude", linkSiteInfo.Longitude.ToString("F12"));
                AddXMLAttribute(linkSiteInfoNode, "elevation", linkSiteInfo.Elevation.ToString("F12"));
                AddXMLAttribute(linkSiteInfoNode, "id", linkSiteInfo.ID);
                AddXMLAttribute(linkSiteInfoNode, "frequency", linkSiteInfo.Frequency.ToString("F1"));
                AddXMLAttribute(linkSiteInfoNode, "txHeight", linkSiteInfo.TXLinkAntennaInfo.AntennaHeight.ToString("F1"));
                AddXMLAttribute(linkSiteInfoNode, "rxHeight", linkSiteInfo.RXLinkAntennaInfo.AntennaHeight.ToString("F1"));
            }
        }

        /// <summary>
        /// Writes the link's colour and name. The dictionary key is always First-Second, whatever
        /// the focus, and a link missing from the dictionary gets opaque black.
        /// </summary>
        private static void LinkColorAttribToXml(LinkInfo focusLink, Dictionary<string, string> linkColorDictionary, XmlNode linkInfoNode)
        {
            string hexName1 = "FF000000";
            string linkName = focusLink.First.ID + "-" + focusLink.Second.ID;

            if (linkColorDictionary.ContainsKey(linkName))
            {
                string hexName = linkColorDictionary[linkName];
                // The eight hex digits are regrouped so the pairs come in the order 1, 4, 3, 2.
                // For example "FF112233" becomes "FF332211", which matches the
                // alpha-blue-green-red order of the other colours, and the stored string must be
                // at least eight characters.
                hexName1 = hexName[0].ToString() + hexName[1].ToString() + hexName[6].ToString() + hexName[7].ToString()
                + hexName[4].ToString() + hexName[5].ToString() + hexName[2].ToString() + hexName[3].ToString();
            }

            AddXMLAttribute(linkInfoNode, "linkColor", hexName1);
            AddXMLAttribute(linkInfoNode, "linkName", linkName);
        }

        /// <summary>
        /// Adds a SignalPathPoints element, always shown, whose count attribute and Point children
        /// match the list.
        /// </summary>
        public static void SignalPathPointsToXml(List<LatLngHt> signalPathPoints, System.Drawing.Color signalPathColor, XmlNode node)
        {
            XmlDocument doc = node.OwnerDocument;
            XmlNode signalPathNode = doc.CreateNode(XmlNodeType.Element, "SignalPathPoints", null);
            node.AppendChild(signalPathNode);
            {
                // Alpha, blue, green, red order; for example opaque red gives "FF0000FF".
                string argbHex = signalPathColor.A.ToString("X2") + signalPathColor.B.ToString("X2") + signalPathColor.G.ToString("X2") + signalPathColor.R.ToString("X2");
                AddXMLAttribute(signalPathNode, "PathColor", argbHex);
                AddXMLAttribute(signalPathNode, "PathTitle", "Signal Path");
                AddXMLAttribute(signalPathNode, "PathShow", "True");
                AddXMLAttribute(signalPathNode, "count", signalPathPoints.Count.ToString());

                for (int i = 0; i < signalPathPoints.Count; i++)
                {
                    XmlNode pathPointNode = doc.CreateNode(XmlNodeType.Element, "Point", null);
                    signalPathNode.AppendChild(pathPointNode);
                    {
                        AddXMLAttribute(pathPointNode, "lat", signalPathPoints[i].Latitude.ToString("F14"));
                        AddXMLAttribute(pathPointNode, "lng", signalPathPoints[i].Longitude.ToString("F14"));
                        AddXMLAttribute(pathPointNode, "pathY", signalPathPoints[i].Height.ToString("F14"));
                    }
                }
            }
        }

        /// <summary>
        /// Adds one FresnelPathPoints element for a single section of one radius, with its colour,
        /// title, show flag, radius and section numbers, and its points.
        /// </summary>
        public static void FresnelPathPointsToXml(List<LatLngHt> fresnelPoints, System.Drawing.Color fresnelPathColor, string title, bool show, int radiusNumber, int sectionNumber, XmlNode node)
        {
            XmlDocument doc = node.OwnerDocument;
            XmlNode fresnelPathNode = doc.CreateNode(XmlNodeType.Element, "FresnelPathPoints", null);
            node.AppendChild(fresnelPathNode);
            {
                string argbHex = fresnelPathColor.A.ToString("X2") + fresnelPathColor.B.ToString("X2") + fresnelPathColor.G.ToString("X2") + fresnelPathColor.R.ToString("X2");
                AddXMLAttribute(fresnelPathNode, "FresnelColor", argbHex);
                AddXMLAttribute(fresnelPathNode, "FresnelTitle", title);
                AddXMLAttribute(fresnelPathNode, "FresnelShow", (show == true) ? "True" : "False");
                AddXMLAttribute(fresnelPathNode, "RadiusNumber", radiusNumber.ToString());
                AddXMLAttribute(fresnelPathNode, "SectionNumber", sectionNumber.ToString());
                AddXMLAttribute(fresnelPathNode, "count", fresnelPoints.Count.ToString());


                for (int i = 0; i < fresnelPoints.Count; i++)
                {
                    XmlNode fresnelPointNode = doc.CreateNode(XmlNodeType.Element, "Point", null);
                    fresnelPathNode.AppendChild(fresnelPointNode);
                    {
                        AddXMLAttribute(fresnelPointNode, "lat", fresnelPoints[i].Latitude.ToString("F14"));
                        AddXMLAttribute(fresnelPointNode, "lng", fresnelPoints[i].Longitude.ToString("F14"));
                        AddXMLAttribute(fresnelPointNode, "pathY", fresnelPoints[i].Height.ToString("F14"));
                    }
                }
            }
        }

        /// <summary>
        /// Creates the attribute through the node's owner document and appends it. Every caller
        /// passes an element created from a document.
        /// </summary>
        public static void AddXMLAttribute(XmlNode node, string attribName, string attribVal)
        {
            XmlDocument doc = node.OwnerDocument;
            XmlAttribute attrib = doc.CreateAttribute(attribName);
            attrib.Value = attribVal;
            node.Attributes.Append(attrib);
        }

        /// <summary>
        /// Makes sure the link's terrain path file is current, then fills passLossInfo through
        /// CalculatePathLossThruFortran. Returns the rebuild's error text, a fixed message if the
        /// path loss fails, or an empty string.
        /// </summary>
        public static string TerrainPathFileAndObstructions(LinkInfo focusLink, LinkGroups linkGroups, LinkReliabilityInfos linkReliabilityInfos, CommonBlocksInfo commonBlocksInfo, ref PathLossInfo passLossInfo, Form aForm, OFDMInfoVectorLTE lteAmodList)
        {
            string errorStr = "";

            // will derive terrain path file name in trn\*.link format
            string stringBldr = "";
            // stringBldr receives only the "A-B.link" name; the full path is what gets checked and
            // used.
            string fullTerrainPathFileName = LinkStudyUtils.GetTerrainPathFileName(focusLink, out stringBldr);

            FileInfo tf;
            if (File.Exists(fullTerrainPathFileName))
            {
                tf = new FileInfo(fullTerrainPathFileName);
                // A terrain file under 30 bytes is deleted so the automatic rebuild below creates
                // it again.
                if (tf.Length < 30)
                {
                    File.Delete(fullTerrainPathFileName);
                }
            }
            // The adaptive modulation tables go to the engine before the rebuild and the path-loss
            // run.
            AdaptiveModulationTables.InitToEngineStatic(lteAmodList);

            PathProfile unusedRetPathProfile;
            // Any non-empty result from the rebuild skips the path-loss step; the returned path
            // profile is not used.
            errorStr = ALLATIA.Core.Studies.Fortran.Links.Link.TerrainPathRebuild(ALLATIA.Core.Studies.Fortran.Links.Link.RebuildStatus.AUTO_REBUILD, focusLink, linkGroups, linkReliabilityInfos, commonBlocksInfo, out unusedRetPathProfile);

            if (errorStr.Length == 0)
            {
                PropModels propModels = commonBlocksInfo.PropModels;
                if (!CalculatePathLossThruFortran(focusLink, commonBlocksInfo, linkGroups, ref passLossInfo, fullTerrainPathFileName, aForm))
                {
                    errorStr = "Failed to get obstructions for path!";
                }
            }

            return errorStr;
        }

        /// <summary>
        /// Prepares path-loss output for the first link in the list. When the link and models are
        /// unchanged since the last run, it only copies the stored ray file into the cache;
        /// otherwise it rebuilds the terrain file and recomputes the path loss.
        /// </summary>
        public static string ExternalPathLossToPoint(
            LinkInfoList linkInfoList,
            CommonBlocksInfo commonBlocksInfo,
            RFGroupsContainer rfGroups,
            PathLossInfo pathLossInfo,
            OFDMInfoVectorLTE lteAmodList,
            bool bDisplayProgress = true)
        {
            string errorStr = "";


            // An empty list does nothing and returns an empty string.
            if (linkInfoList.Count > 0)
            {
                PropModels propModels = commonBlocksInfo.PropModels;
                LinkInfo focusLink = linkInfoList[0];
                string nameTemp = focusLink.First.ID + "-" + focusLink.Second.ID;
                if (focusLink.IsReverseFocused())
                {
                    nameTemp = focusLink.Second.ID + "-" + focusLink.First.ID;
                }

                string projectDirPath = DataPath.GetProjectDir();
                // if CRC are the same then copy .ray file over to cache directory 
                if (LinkStudyUtils.IsLinkCRCFileTheSame(focusLink, propModels))
                {
                    string rayFileName = projectDirPath + "rays\\links\\" + nameTemp + ".ray";
                    if (File.Exists(rayFileName))
                    {
                        RayPoints rayPoints = new RayPoints(rayFileName);
                        bool isValidVersion = rayPoints.IsValidVersion() || rayPoints.IsPreviousVersion();
                        string cachePath = projectDirPath + "cache";
                        if (isValidVersion && Directory.Exists(cachePath))
                        {
                            string cacheFileName = cachePath + "\\rays.dat";
                            if (File.Exists(cacheFileName))
                            {
                                // File.Copy without overwrite fails on an existing target, so the
                                // old rays.dat is removed first.
                                File.Delete(cacheFileName);
                            }
                            File.Copy(rayFileName, cacheFileName);
                            // A successful cache copy returns here, without rebuilding or
                            // recomputing anything.
                            return errorStr;
                        }

                    }
                }

                if (pathLossInfo == null)
                {
                    // A null argument gets a fresh object so the calculation has somewhere to
                    // write.
                    pathLossInfo = new PathLossInfo();
                }

                // will derive terrain path file name in trn\*.link format
                string fullTerrainPathFileName = projectDirPath + "trn\\" + nameTemp + ".link";
                AdaptiveModulationTables.InitToEngineStatic(lteAmodList);

                {
                    LinkGroups linkGroups = new LinkGroups();
                    linkGroups = rfGroups.ContainsKey("LINKS") ? rfGroups["LINKS"] as LinkGroups : null;
                    LinkReliabilityInfos linkReliabilityInfos = commonBlocksInfo.LinkRelInfos;

                    PathProfile unusedRetPathProfile;
                    // The terrain file is rebuilt automatically; an error stops the run before any
                    // path loss is computed.
                    errorStr = ALLATIA.Core.Studies.Fortran.Links.Link.TerrainPathRebuild(ALLATIA.Core.Studies.Fortran.Links.Link.RebuildStatus.AUTO_REBUILD, focusLink, linkGroups, linkReliabilityInfos, commonBlocksInfo, out unusedRetPathProfile);
                    if (errorStr.Length > 0)
                    {
                        return errorStr;
                    }

                    Form aForm = null;
                    if (!CalculatePathLossThruFortran(focusLink, commonBlocksInfo, linkGroups, ref pathLossInfo, fullTerrainPathFileName, aForm))
                    {
                        errorStr = "Failed to calculate path loss to point!";
                    }
                }
            }

            return errorStr;
        }

        /// <summary>
        /// Runs CalculateSignalPathLoss and reports whether it wrote nothing to the error buffer.
        /// Results reach the caller only through the fields of the PathLossInfo object it was
        /// given.
        /// </summary>
        public static bool CalculatePathLossThruFortran(
            LinkInfo focusLink,
            CommonBlocksInfo commonBlocksInfo,
            LinkGroups linkGroups,
            ref PathLossInfo pathLossInfo,
            string txRxLinkFileName,
            Form theForm)
        {
            // Arguments are packed for the thread entry point; CalculateSignalPathLossThread reads
            // slots 0 to 5 in this order.
            object[] objArr = new object[7];
            objArr[0] = focusLink;
            objArr[1] = commonBlocksInfo;
            objArr[2] = linkGroups;
            objArr[3] = pathLossInfo;
            objArr[4] = new StringBuilder(txRxLinkFileName);
            // The error buffer: the worker appends text on failure, and any text there makes this
            // method return false.
            objArr[5] = new StringBuilder(200);               // error message

            // Ray-tracing models run on a worker thread behind a modal wait dialog; the other
            // models run on the calling thread.
            if (IsFocusLinkRayTracingModel(focusLink, commonBlocksInfo.PropModels))
            {
                Thread t = new Thread(CalculateSignalPathLossThread);
                t.Start(objArr);

                // The dialog is stored in the static field that UpdateWaitDlgThread reads.
                // ShowDialog blocks here until the dialog closes.
                _WaitDlgProgress = new WaitDlg(true, true, UpdateWaitDlgThread, t);
                // With no form the dialog is top-most without an owner. A visible form owns it,
                // and a hidden form's MDI parent owns it otherwise.
                if (theForm == null)
                {
                    _WaitDlgProgress.TopMost = true;
                    _WaitDlgProgress.TopLevel = true;
                    _WaitDlgProgress.ShowDialog();
                }
                else if (theForm.Visible)
                {
                    _WaitDlgProgress.ShowDialog(theForm);
                }
                else
                {
                    _WaitDlgProgress.ShowDialog(theForm.MdiParent);
                }
                // The field is cleared after the dialog closes, so nothing refers to the closed
                // dialog.
                _WaitDlgProgress = null;
            }
            else
            {
                CalculateSignalPathLossThread(objArr);
            }

            // Success is judged only by whether the error buffer is empty.
            StringBuilder commandLine = objArr[5] as StringBuilder;
            if (commandLine.ToString().Length > 0)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Thread entry point. It unpacks the argument array built by CalculatePathLossThruFortran
        /// and records a failure message in slot 5.
        /// </summary>
        public static void CalculateSignalPathLossThread(object theObject)
        {
            object[] objArr = theObject as object[];

            LinkInfo focusLink = objArr[0] as LinkInfo;
            CommonBlocksInfo commonBlocksInfo = objArr[1] as CommonBlocksInfo;
            LinkGroups linkGroups = objArr[2] as LinkGroups;
            PathLossInfo pathLossInfo = objArr[3] as PathLossInfo;
            StringBuilder txRxLinkFileName = objArr[4] as StringBuilder;
            StringBuilder commandLine = objArr[5] as StringBuilder;

            // A null link returns without writing to the error buffer, so the caller reports true.
            if (focusLink == null)
            {
                return;
            }

            // A fresh label buffer; CalculateSignalPathLoss stores the label in
            // PathLossInfo.AmodLabel, and the buffer is not passed back.
            StringBuilder amodLabel = new StringBuilder();

            if (!CalculateSignalPathLoss(focusLink, txRxLinkFileName.ToString(), commonBlocksInfo, linkGroups, ref pathLossInfo, amodLabel))
            {
                if (commandLine != null)
                {
                    commandLine.Append("Failed on CalculateSignalPathLoss");
                }
            }
        }


        /// <summary>
        /// Fills pathLossInfo either through the managed propagation engine, when the group's model
        /// is supported, or through the native GetPathLossToPoint. On success it writes the link
        /// CRC file. Exceptions are shown in a message box and make the result false.
        /// </summary>
        public static bool CalculateSignalPathLoss(  LinkInfo focusLink,
                                                    string txRxLinkFileName,
                                                    CommonBlocksInfo commonBlocksInfo,
                                                    LinkGroups linkGroups, ref PathLossInfo pathLossInfo,
                                                    StringBuilder amodLabel)
        {
            bool success = true;
            // A reverse focus makes Second the transmitter and First the receiver; otherwise the
            // roles are the other way round.
            LinkSiteInfo txSite = focusLink.IsReverseFocused() ? focusLink.Second : focusLink.First;
            LinkSiteInfo rxSite = !focusLink.IsReverseFocused() ? focusLink.Second : focusLink.First;
            bool hillyTerrainTreatment = true;
            bool isTropicalClimate = false;
            // The transmitter's study point spacing sets the managed model's sampling step.
            double pointSpacingInMeters = txSite.StudyPointSpacing;
            // 2000 m is the path length given to TxSpec; the actual receiver location comes from
            // the profile below.
            double defaultPathLengthInMeters = 2000;

            try
            {
                AntennaInfo.PolarizationType antPolType = txSite.TXLinkAntennaInfo.GetPolarizationType();

                // Vertical antennas use the OverNormal polarization axis; every other type uses
                // OverGround.
                allatia.enums.PolarizationAxisType cpPolAxisType = allatia.enums.PolarizationAxisType.OverGround;
                if (antPolType == AntennaInfo.PolarizationType.VERTICAL) 
                    cpPolAxisType = allatia.enums.PolarizationAxisType.OverNormal;

                allatia.propModel.TxSpec txSpec = new allatia.propModel.TxSpec(txSite.Latitude, txSite.Longitude, txSite.Elevation, txSite.TXLinkAntennaInfo.AntennaHeight, 
                    defaultPathLengthInMeters, txSite.Frequency, cpPolAxisType);

                // The terrain path file rebuilt earlier is read back as the profile for both
                // branches.
                PathProfile pathProfile = new PathProfile(txRxLinkFileName, null, false); 

                allatia.propModel.PropGroup propGroup = allatia.propModel.Singleton_PropGroup.Get((int)txSite.PropagationGroup);
                                
                // Groups whose model type the managed engine supports are computed here; all other
                // groups go to the native call.
                if (allatia.propBasics.ext.PropModelType_Extension.supportedByAllatiaCsSignal(propGroup.propModelType))
                {
                    allatia.propModel.PropModel propModel = new allatia.propModel.PropModel((int)txSite.PropagationGroup, txSpec, pointSpacingInMeters, hillyTerrainTreatment, isTropicalClimate);

                    // Receiver height defaults to above ground; only a MANUAL_AMSL site is treated
                    // as above mean sea level.
                    allatia.geoDBUtils.RemoteHeight.Type rxHeightType = allatia.geoDBUtils.RemoteHeight.Type.AGL;
                    if (rxSite.ElevationType == BaseStationInfo.ElevType.TRN_ONLY)
                        rxHeightType = allatia.geoDBUtils.RemoteHeight.Type.AGL;
                    else if (rxSite.ElevationType == BaseStationInfo.ElevType.MANUAL_AMSL)
                        rxHeightType = allatia.geoDBUtils.RemoteHeight.Type.AMSL;

                    allatia.pathProfile.PathProfileAndRxLoc pathProfileAndRxLocType = new allatia.pathProfile.PathProfileAndRxLoc(rxSite.Latitude, rxSite.Longitude, rxHeightType,
                                                                        rxSite.RXLinkAntennaInfo.AntennaHeight, pathProfile);

                    allatia.propModel.Pathloss_Response calcResp;
                    allatia.propModel.Pathloss_Request pathLossReq;

                    /// Perform all propModel calculations with one function call.
                    allatia.propModel.Pathloss_Mode pathLossMode = allatia.propModel.Pathloss_Mode.PathLoss;
                    propModel.calc_pathloss(pathLossMode, pathProfileAndRxLocType, out pathLossReq, out calcResp);

                    /// Applies the PTP calculation for LOS for Duct scenario.
                    double erp = txSite.TXLinkAntennaInfo.CalcMaxERP();
                    // Peak ERP is corrected by the transmitting antenna's pattern gain toward the
                    // receiver when it uses a pattern file.
                    erp = GetNetAntGain(erp, focusLink, focusLink.IsForwardFocused(), true, calcResp.DstTx2Rx_Km, calcResp.Tx_elev_angD);

                    double txAntennaGain = rxSite.RXLinkAntennaInfo.AntennaGain;
                    // The receiving antenna's gain is corrected by its pattern toward the
                    // transmitter.
                    double rxGain = GetNetAntGain(txAntennaGain, focusLink, focusLink.IsForwardFocused(), false, calcResp.DstTx2Rx_Km, calcResp.Tx_elev_angD);

                    double freeSpacePathLoss = propModel.freeSpacePathloss_Km(calcResp.DstTx2Rx_Km);// TXRX_GROWLOSS_dB

                    // Total loss is free-space loss plus the model's excess loss.
                    double pathLoss = freeSpacePathLoss + calcResp.Xpl;

                    double transLineLoss = rxSite.RXLinkAntennaInfo.TransLineLoss;// targetTowerInfo.TransmissionLineLosses;
                    double multiplexerLoss = rxSite.RXLinkAntennaInfo.MultiplexerLoss;// MultiplexerLosses;
                    double detailedMiscLoss = rxSite.RXLinkAntennaInfo.MiscSystemLosses;
                    double radomeLoss = rxSite.RXLinkAntennaInfo.RadomeLoss;// DetailedRadomeLosses;

                    // Example: ERP 40, path loss 145, receive gain 30 and losses totalling 2 give
                    // 40 - 145 + 30 - 2 = -77.
                    double recvSignalLevel = erp - pathLoss + rxGain - transLineLoss - multiplexerLoss - detailedMiscLoss - radomeLoss;// TXRX_REFSIG_dB

                    // A MIMO transmitter adds the downlink STC coverage gain of the entry chosen
                    // by GetMimoTypeAndSize.
                    if (txSite.HasMimo())
                    {
                        MimoInfoList mimoInfoList = commonBlocksInfo.MimoInfoList;
                        int propGroupOfTx = (int)txSite.GetMimoTypeAndSize();
                        MimoInfo mimoInfo = mimoInfoList.GetAt(propGroupOfTx);

                        recvSignalLevel += mimoInfo.DownlinkStcCoverageGain;
                    }

                    // Obstructions from any earlier run are cleared before the new results are
                    // stored.
                    pathLossInfo.ClutterPathLossData.Clear();
                    pathLossInfo.ClutterLoss = calcResp.Clutter_loss;//  TXRX_MONTH_CLLOS_dB
                    pathLossInfo.ExcessPathLoss = calcResp.Xpl;                // TXRX_PATH_CLLOS_dB
                    pathLossInfo.AtmosphericLoss = calcResp.Atm_absorbtion_loss;//TXRX_ATMABS_dB
                    pathLossInfo.NetTxERP = 0;     // TXRX_ERP_kW
                    // 30 is added before storing, so the -77 of the earlier example is stored as
                    // -47.
                    pathLossInfo.RxSignalLevel = recvSignalLevel + 30.0;                //  TXRX_REFSIG_dBm

                    // The +60 is 10*log10 of one million, so the bandwidth is read in MHz; for
                    // example 20 MHz gives 73.01 dBHz.
                    double bandWidth = 10.0 * System.Math.Log10(rxSite.LinkReceiverInfo.EffNoiseBandwidth) + 60.0; // bw, hz to dBhz  
                    // Example: a 5 dB noise figure gives about -170.63 from GetNoiseDBmW, and
                    // adding 73.01 gives a noise power of about -97.62.
                    double noisePower = GetNoiseDBmW(rxSite.LinkReceiverInfo.SystemNoiseFigure, true) + bandWidth;
                    // Continuing the example: -47 - (-97.62) gives a CIN of about 50.6 dB.
                    double bestCin = recvSignalLevel + 30.0 - noisePower;                                  //    TXRX_CIN_dB
                    double dataRate = 0.0;
                    double reqCin = rxSite.LinkReceiverInfo.RequiredServiceCIN_Ratio;
                    // Only a receiver that uses AMOD, paired with a transmitter that names a
                    // table, can replace the data rate and required CIN.
                    if (rxSite.UseAmodTable)
                    {
                        string tableName = txSite.AmodTableName;
                        if (tableName.Length > 0)
                        {
                            bool tableExist = AdaptiveModulationTables.DoesTableExist(tableName);
                            if (!tableExist)
                            {
                                // A table name that does not exist falls back to the table named
                                // "Global Table".
                                tableName = "Global Table";
                            }

                            OFDMInfoVector tableInfo = AdaptiveModulationTables.GetInfoVectorFromTableName(tableName);
                            if (!(tableInfo is null))
                            {
                                // The best table row for this CIN is chosen; an inactive row
                                // leaves the data rate at 0 and keeps the receiver's required CIN.
                                int dataIndex = tableInfo.GetBestAMODPositionUsingCIN(bestCin, false);
                                if (tableInfo[dataIndex].Active)
                                {
                                    dataRate = tableInfo[dataIndex].NetUserMbps;
                                    reqCin = tableInfo[dataIndex].RequiredCIN;       // note required CIN is stored in OFDMInfo
                                    OFDMInfo.ModType modType = tableInfo[dataIndex].ModulationType;
                                    // The modulation name goes into a new buffer held only in this
                                    // method; it reaches the caller through
                                    // pathLossInfo.AmodLabel.
                                    amodLabel = new StringBuilder(modType.ToString());
                                }
                            }
                        }
                    }
                    pathLossInfo.DataRate = dataRate;
                    // No AMOD row selected is reported as "none".
                    pathLossInfo.AmodLabel = (amodLabel.Length == 0) ? "none" : amodLabel.ToString();
                    pathLossInfo.RequiredCIN = reqCin;
                   
                    pathLossInfo.FresnelZoneClearance = calcResp.Fresnel_zone_clearance;
                    // if we have obstructions, then fresnel zone clearance has to be zero or greater, otherwise, we shouldn't have a valid path
                    if ((calcResp.ObstacleCount > 0) && (pathLossInfo.FresnelZoneClearance > 0.0))
                    {
                        pathLossInfo.FresnelZoneClearance = 0.0;
                    }

                    // Obstruction records are copied starting at index 1, so ObstacleCount - 1
                    // records are stored.
                    for (int i = 1; success && i < calcResp.ObstacleCount; i++)
                    {
                        PathLossInfo.ClutterPathInfo item = new PathLossInfo.ClutterPathInfo();
                        item.obstructionDistance = calcResp[i].dst2Tx_Km;
                        item.obstructionHeight = calcResp[i].elev_m;
                        item.obstructionLoss = calcResp[i].lossDB;
                        pathLossInfo.ClutterPathLossData.Add(item);
                    }
                }
                else
                {
                    // The native branch flattens the profile into plain arrays, calls
                    // GetPathLossToPoint, and copies its scalar and obstruction outputs.
                    PathLossInfo.ClutterPathInfo[] clutterPath = new PathLossInfo.ClutterPathInfo[PathLossInfo.MAX_NO_OF_OBSTRUCTIONS];
                    float excess_path_loss = 0;
                    float atm_abs_loss = 0;
                    float clutter_loss = 0;
                    float required_cin = 0f;
                    float net_tx_erp = 0;
                    float rxSignalLevel = 0;
                    float dataRate = 0;
                    float fresnel_zone_clearance = 0;

                    int obstacleNumber = 1;

                    // The profile is read again from the same file for the native call.
                    pathProfile = new PathProfile(txRxLinkFileName, null, false);
                    int pathProfileCount = pathProfile.Count;

                    double[] coord_dist = new double[pathProfileCount];
                    double[] coord_elevs = new double[pathProfileCount];
                    int[] coord_clutter_codes = new int[pathProfileCount];
                    int[] coord_clutter_heights = new int[pathProfileCount];
                    // Each profile point becomes one entry in each array; clutter heights are
                    // truncated to whole numbers.
                    for (int i = 0; i < pathProfileCount; i++)
                    {
                        coord_dist[i] = pathProfile[i].Distance_Km;
                        coord_elevs[i] = pathProfile[i].Elev;
                        coord_clutter_codes[i] = pathProfile[i].Clutter_id;
                        coord_clutter_heights[i] = (int)(pathProfile[i].Clut_ht);
                    }

                    // end of our clutter for length of path

                    int error_code_int = 0;
                    float frequency = (float)txSite.Frequency;
                    int groupNo = (int)txSite.PropagationGroup;
                    // PolarizationAxisType_OverGround = 1,
                    // PolarizationAxisType_OverNormal = 2
                    int polarization = (int)txSite.TXLinkAntennaInfo.GetPolarizationType();
                    // The path length is the last profile distance; an empty profile throws here,
                    // and the catch below reports the failure.
                    double pathLengthInKm = coord_dist[coord_dist.Length - 1];

                    LinkInfoList oneLi = new LinkInfoList();
                    oneLi.Add(focusLink);
                    // The index passed to the native call is the focus index within a list that
                    // holds only this link.
                    int focusLinkOneBasedIndex = oneLi.GetOneBasedIndexOfFocusLink();

                    GetPathLossToPoint(   focusLinkOneBasedIndex,
                                         (float)pathLengthInKm,
                                          pathProfileCount, coord_dist, coord_elevs, coord_clutter_codes, coord_clutter_heights, 
                                          frequency, polarization, groupNo,
                                          out excess_path_loss, out obstacleNumber, clutterPath, 
                                          out atm_abs_loss, out clutter_loss, out net_tx_erp, out rxSignalLevel,
                                          out dataRate, amodLabel, out fresnel_zone_clearance, out required_cin, out error_code_int);
                    // A nonzero native error is reported and marks the run as failed, so no
                    // obstruction records and no CRC file are written.
                    if (error_code_int != 0)
                    {
                        ALLATIA.Core.Studies.Fortran.Error.ReportFtnError("Error calling Path Loss to Point", error_code_int, true, true);
                        success = false;
                    }

                    // The scalar results are stored even when the native call failed.
                    pathLossInfo.ClutterPathLossData.Clear();
                    pathLossInfo.ClutterLoss = clutter_loss;
                    pathLossInfo.ExcessPathLoss = excess_path_loss;
                    pathLossInfo.AtmosphericLoss = atm_abs_loss;
                    pathLossInfo.NetTxERP = net_tx_erp;
                    pathLossInfo.RxSignalLevel = rxSignalLevel + 30.0;
                    pathLossInfo.DataRate = dataRate;
                    pathLossInfo.AmodLabel = amodLabel.ToString();
                    pathLossInfo.FresnelZoneClearance = fresnel_zone_clearance;
                    pathLossInfo.RequiredCIN = required_cin;

                    // obstacleNumber - 1 records are copied, starting at index 0.
                    for (int i = 0; success && i < (obstacleNumber - 1); i++)
                    {
                        PathLossInfo.ClutterPathInfo item = new PathLossInfo.ClutterPathInfo();
                        item.obstructionDistance = clutterPath[i].obstructionDistance;
                        item.obstructionHeight = clutterPath[i].obstructionHeight;
                        item.obstructionLoss = clutterPath[i].obstructionLoss;
                        pathLossInfo.ClutterPathLossData.Add(item);
                    }
                }

                // Only file names with a five-character extension such as ".link" have an annex
                // file updated; for example "A-B.link" pairs with "A-B.annex".
                if (System.IO.Path.GetExtension(txRxLinkFileName).Length == 5)
                {
                    string annexFileName = System.IO.Path.ChangeExtension(txRxLinkFileName, "annex");

                    Dictionary<string, string> strVectors;

                    ALLATIA.Core.Studies.Fortran.Links.Link.ReadPathProfileAnnexFile(annexFileName, out strVectors);
                    // RxSignalLevel is overwritten only if the annex already has that key, but the
                    // annex file is written back in every case.
                    if (strVectors.Keys.Contains("RxSignalLevel"))
                    {
                        strVectors["RxSignalLevel"] = pathLossInfo.RxSignalLevel.ToString();
                    }
                    // id retrieved it and it needed an update, write it back out
                    ALLATIA.Core.Studies.Fortran.Links.Link.WritePathProfileAnnexFile(annexFileName, strVectors);
                }

                {
                    PropModels propModels = commonBlocksInfo.PropModels;
                    // The CRC file is written only after a successful run, so a failed run never
                    // lets ExternalPathLossToPoint reuse stale rays.
                    if (success)
                    {
                        LinkStudyUtils.WriteLinkCRCFile(focusLink, propModels);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // For ray-tracing models this message box is shown from the worker thread.
                System.Windows.Forms.MessageBox.Show("Failed to Calculate Signal Path Loss\n\r" + ex.ToString(), "Link Study");
                success = false;
            }

            return success;
        }


        /// <summary>
        /// Caclulate the noise, or noise power, in dBmW
        /// </summary>
        /// <param name="noise">In.</param>             
        /// <param name="l_allatia">If this is a Licensed Mode system.</param>
        /// <returns>The noise power in dBmW</returns>
        private static double GetNoiseDBmW(double noise, bool l_allatia)
        {
            double result = 0;

            if (l_allatia)
            {
                // Example: noise 5 dB gives 10*log10(3.162 - 1) - 173.98 ≈ -170.63. This form
                // needs noise above 0 dB, because at 0 the logarithm's argument is zero.
                result = 10 * System.Math.Log10(System.Math.Pow(10.0, noise / 10) - 1) + -173.98;
            }
            else
            {
                // The other mode just offsets the input by the same constant.
                result = noise + -173.98;
            }

            return result;
        }

        /// <summary>
        /// Adds the pattern gain of one antenna to inERP. With doTxToRx it is the transmitting
        /// antenna toward the far site; otherwise it is the receiving antenna toward the near site.
        /// Without a pattern file that exists on disk, inERP is returned unchanged.
        /// </summary>
        private static double GetNetAntGain(double inERP, LinkInfo theLink, bool isForward, bool doTxToRx, double pathDistInKm, double elevAngInDeg)
        {
            // isForward picks First as site A; otherwise Second is site A.
            LinkSiteInfo siteA = isForward ? theLink.First : theLink.Second;
            LinkSiteInfo siteB = isForward ? theLink.Second : theLink.First;
            double ptpElevA = siteA.Elevation;         // Units: AMSL meters.
            double ptpElevB = siteB.Elevation;         // Units: AMSL meters.

            // The transmitting antenna of A is used for the tx direction, and the receiving
            // antenna of B for the rx direction.
            AntennaInfo.DirectionalType antPattern = siteA.TXLinkAntennaInfo.GetAntennaType();
            if (!doTxToRx)
            {
                antPattern = siteB.RXLinkAntennaInfo.GetAntennaType();
            }

            double netAntGainDb = inERP;
            AntennaPattern ai = null;
            int flags = 0;
            if (antPattern == AntennaInfo.DirectionalType.USE_FILE)
            {
                string antFileName = siteA.TXLinkAntennaInfo.AntennaPatternFilename;
                if (!doTxToRx)
                {
                    antFileName = siteB.RXLinkAntennaInfo.AntennaPatternFilename;
                }
                // Pattern paths may hold tokens, which are expanded before the existence check.
                string unTokenFileName = PathTokenizer.UntokenizePath(antFileName, false);

                if (System.IO.File.Exists(unTokenFileName))
                {
                    allatia.antenna.Singleton.LoadAntennaPattern(unTokenFileName, ref flags, ref ai);

                    // Azimuth, tilt and orientation for both ends are fetched with direction 1 for
                    // forward and 0 otherwise.
                    LinkAntennaAzTiltOrient antAzTiltOrient = ALLATIA.Core.Studies.Fortran.Links.Link.GetAntAzTiltOrient(theLink, isForward ? 1 : 0);

                    double vertAngle = elevAngInDeg;
                    // From the receiving end the path is seen at the opposite vertical angle, so
                    // the elevation sign is flipped.
                    if (!doTxToRx)
                    {
                        vertAngle = -elevAngInDeg;
                    }

                    double thisLatA = siteA.Latitude;
                    double thisLonA = siteA.Longitude;
                    double thisLatB = siteB.Latitude;
                    double thisLonB = siteB.Longitude;
                    // From the receiving end the bearing is taken from B toward A.
                    if (!doTxToRx)        // then reverse everything
                    {
                        thisLatA = siteB.Latitude;
                        thisLonA = siteB.Longitude;
                        thisLatB = siteA.Latitude;
                        thisLonB = siteA.Longitude;
                    }

                    double angleInDeg;
                    // The bearing toward the far end gives the horizontal angle used to look up
                    // the pattern.
                    allatia.sphericalGeometry.SphereUtils.GetBearing(thisLatA, thisLonA, thisLatB, thisLonB, out angleInDeg);

                    double horzGain, vertGain;
                    if (doTxToRx)
                    {
                        // (AngleAzimuth, AngleElevation, OrientationDegs, TiltDegs, AzimuthDegs, HorzGain, VertGain);
                        ai.getPatternValue(angleInDeg, vertAngle, antAzTiltOrient.txOrient, antAzTiltOrient.txTilt, antAzTiltOrient.txAz, out horzGain, out vertGain);
                    }
                    else
                    {
                        ai.getPatternValue(angleInDeg, vertAngle, antAzTiltOrient.rxOrient, antAzTiltOrient.rxTilt, antAzTiltOrient.rxAz, out horzGain, out vertGain);
                    }

                    // The two pattern factors are multiplied; for example 0.9 * 0.8 = 0.72 gives
                    // 20*log10(0.72) ≈ -2.85 dB added to inERP.
                    double antGain = 20.0 * System.Math.Log10(horzGain * vertGain);     // mult vert and horiz gains
                    netAntGainDb = inERP + antGain;
                }
            }

            return netAntGainDb;
        }

        /// <summary>
        /// Runs while the worker thread is alive, polling the engine's status every 500 ms. It
        /// pushes progress and labels to _WaitDlgProgress and sets the abort flag once the dialog
        /// is cancelled.
        /// </summary>
        public static void UpdateWaitDlgThread(object theObject)
        {
            System.Threading.Thread t = theObject as System.Threading.Thread;
            if (t == null)
            {
                // Anything other than a thread ends the poller at once.
                return;
            }

            while (t.IsAlive)
            {
                System.Threading.Thread.Sleep(500);
                double progress = 0;
                bool errorFlag = false;

                // Fresh buffers with fixed capacities are created on every poll for GetStatus to
                // fill.
                StringBuilder progressType = new StringBuilder(9);
                StringBuilder phaseType = new StringBuilder(257);
                StringBuilder task = new StringBuilder(51);
                StringBuilder unit = new StringBuilder(51);
                StringBuilder stat = new StringBuilder(51);

                ALLATIA.Core.Studies.Fortran.Global.GetStatus(
                    out progress, progressType, task, unit, stat, out errorFlag, phaseType);

                _WaitDlgProgress.updateProgressBar((int)progress);
                // Example: type "Study" and task "Rays" give "Study: Rays"; an empty type gives
                // just "Rays".
                string firstLabel = progressType.ToString() + ((progressType.ToString().Length > 0) ? ": " : "") + task.ToString();
                _WaitDlgProgress.updateFirstLabel(firstLabel);

                _WaitDlgProgress.updateSecondLabel(unit.ToString() + ": " + stat.ToString());

                // The abort request is sent on every poll after a cancel until the worker thread
                // ends.
                if (_WaitDlgProgress.IsCancelled)
                {
                    ALLATIA.Core.Studies.Fortran.Global.SetAbortFlag();
                }
            }
        }


        /// <summary>
        /// Runs the engine's fade-margin and reliability calculation for the list's focus link. It
        /// places the reliability record's automatic location at the path midpoint and caps the
        /// outage times. All outputs start at zero, and false means an engine step failed.
        /// </summary>
        public static bool CalcFadeMarginsAndReliability(float receivedSignalLevel, float requiredCIN,
            LatLong txPt, LatLong rxPt,
            LinkInfoList linkInfoList, LinkGroups linkGroups, LinkReliabilityInfos linkRels, CommonBlocksInfo commonBlocks, OFDMInfoVectorLTE lteAmodList, bool doInitLinkInfoList,
            out float flat_fade_margin,
            out float fade_margin,
            out float fade_outage_time,
            out float rain_outage_time,
            out float total_reliability)
        {
            flat_fade_margin = fade_margin = fade_outage_time = rain_outage_time = total_reliability = 0f;

            // We want automatic LAT and LON to be a convenient midpoint
            double bearing, dist;
            allatia.geoMap.SphereUtils.GetBearingAndDistance_ALLATIA_Radius(txPt.latitude_, txPt.longitude_, rxPt.latitude_, rxPt.longitude_, out bearing, out dist);
            double dmLatDegrees, dmLonDegrees;
            // Moving half the tx-to-rx distance along the bearing gives the path midpoint.
            allatia.geoMap.SphereUtils.GetRemoteLatLng_ALLATIA_Radius(txPt.latitude_, txPt.longitude_, bearing, dist / 2, out dmLatDegrees, out dmLonDegrees);


            LinkInfo focusLink = linkInfoList.GetFocusLink();
            // A forward focus makes Second the receiver; otherwise First is the receiver. Its
            // reliability name picks the record.
            LinkSiteInfo recvSite = focusLink.IsForwardFocused() ? focusLink.Second : focusLink.First;

            int indx = linkRels.GetZeroIndexFromLinkReliabilityName(recvSite.LinkReceiverInfo.LinkReliabilityName);
            LinkReliabilityInfo linkRel = linkRels[indx];

            // The midpoint becomes the record's automatic ITU-R location; this changes the shared
            // record.
            linkRel.SetIturAutoLat(dmLatDegrees);
            linkRel.SetIturAutoLon(dmLonDegrees);
            

            // Flat Fade Margin is calculated by the following formula:
            // Received_Signal_Level - 10 * log 10((10^(Marginal_EIRP_at_threshold/10) + 10^(Interference_Level/10)))', where
            // Marginal_EIRP_at_Threshold is the Rx Sensitivity of the target tower, or the Maximum TX Power per Channel for a link.
            // NOTE: see F_Margin_And_Reliability.FTN, SUBROUTINE RELIABILITY_REENTRY
            float siteSensitivity = (float)recvSite.RXLinkAntennaInfo.MaxTransmitPowerPerChannel;
            float margEirpAtThresh = (-receivedSignalLevel) - (-siteSensitivity);
            float interfLevel = (float)linkRel.OtherExtInterf;
            float recvSignalLevel = -receivedSignalLevel;
            flat_fade_margin = (float)-(10.0 * System.Math.Log10(System.Math.Pow(10, margEirpAtThresh / 10.0) + System.Math.Pow(10, (interfLevel + recvSignalLevel) / 10.0)));

            int errorCode = 9837;
            // The engine's reliability table is sized to one entry and then loaded with this
            // record; the order matters because the size is set before the entry is written.
            if (ALLATIA.Core.Studies.Fortran.Links.Reliability.InitReliabilitySize(1, out errorCode) == false)
            {
                return false;
            }

            if (ALLATIA.Core.Studies.Fortran.Links.Reliability.InitReliabilityInfo(1, linkRel, true) == false)
            {
                return false;
            }

            // The adaptive modulation tables are loaded into the engine before the calculation
            // runs.
            AdaptiveModulationTables.InitToEngineStatic(lteAmodList);

            if (doInitLinkInfoList)
            {
                if (ALLATIA.Core.Studies.Fortran.Links.Link.InitLinkInfoList(linkInfoList, linkGroups, linkRels, commonBlocks) == false)           // need to do this to recalculate output vectors in tower.cpp
                {
                    return false;
                }
            }

            errorCode = 9837;
            // The engine takes the focus link's one-based position in the full list.
            int oneBasedFocusLinkIndx = linkInfoList.GetOneBasedIndexOfFocusLink();
            // The engine call overwrites all five outputs; a nonzero error code is reported and
            // makes the method return false.
            ALLATIA.Core.Studies.Fortran.Links.Link.F_RealiabilityCalc(oneBasedFocusLinkIndx, receivedSignalLevel, requiredCIN,
                                out flat_fade_margin, out fade_margin,
                                out fade_outage_time, out rain_outage_time, out total_reliability,
                                out errorCode);
            if (errorCode != 0)
            {
                ALLATIA.Core.Studies.Fortran.Error.ReportFtnError("Fade-margin and reliability study failed:\n", errorCode, true, true);
                return false;
            }
            // sentinel values for non-outage
            if (fade_outage_time > 31536000.0)
            {
                // Both outage times are capped at the same 31536000-second ceiling.
                fade_outage_time = 31536000.0f;
            }
            if (rain_outage_time > 31536000.0)
            {
                rain_outage_time = 31536000.0f;
            }

            return true;
        }

        /// <summary>
        /// Rewrites a terrain path file in the current format. It takes the end points from the old
        /// file and the spacing and database flags from the link's transmitting site and its
        /// propagation group. Returns true in every case.
        /// </summary>
        public static bool CreateNewTerrainPathFileFromOld(string terrainPathFileName, LinkObstacleList userObstacleList, LinkInfo linkInfo)
        {
            bool success = true;
            // The old file supplies only the tx and rx coordinates used below.
            OldTerrainPathFile oldTerrainPathFile = new OldTerrainPathFile(terrainPathFileName, userObstacleList); 

            double thisPathFirstLat = oldTerrainPathFile.TxLat;
            double thisPathFirstLng = oldTerrainPathFile.TxLng;
            double thisPathSecondLat = oldTerrainPathFile.RxLat;
            double thisPathSecondLng = oldTerrainPathFile.RxLng;


            // Reads the ground-cover attenuation table from its singleton and discards the value.
            _ = allatia.gcvrAttn.Singleton.GcvrAttnTable;

            LinkInfoList li_list = new LinkInfoList();
            li_list.Add(linkInfo);
            // The link is placed in a one-item list, and that list's focus link is used from here
            // on.
            LinkInfo focusLink = li_list.GetFocusLink();

            LinkSiteInfo tx_site = focusLink.IsReverseFocused() ? focusLink.Second : focusLink.First;
            LinkSiteInfo rx_site = focusLink.IsReverseFocused() ? focusLink.First : focusLink.Second;
            
            // group_no is set but not read later.
            int group_no = (int)tx_site.PropagationGroup;


            allatia.propModel.PropGroup propGroup = allatia.propModel.Singleton_PropGroup.Get((int)tx_site.PropagationGroup);

            double firstSiteBearing = 0;
            double firstSiteDist = 0;

            // Bearing and distance from the old file's first point to its second.
            allatia.geoMap.SphereUtils.GetBearingAndDistance_ALLATIA_Radius(thisPathFirstLat, thisPathFirstLng,
                                                                   thisPathSecondLat, thisPathSecondLng,
                                                                   out firstSiteBearing, out firstSiteDist);

            // The profile starts at the old file's first point and uses the transmitter's study
            // spacing. Ground-cover and street database use follow the propagation group's
            // settings.
            PathProfile_Params pp_Params = new PathProfile_Params(
                                    thisPathFirstLat, thisPathFirstLng,
                                    firstSiteBearing, firstSiteDist,
                                    tx_site.StudyPointSpacing,
                                    true, true,
                                    propGroup.useGroundCoverDB(),
                                    propGroup.ky_use_strtDB,
                                    false);         // proxyLms

            System.Collections.Generic.List<allatia.pathProfile.ProfilePoint> terrainArray = new System.Collections.Generic.List<allatia.pathProfile.ProfilePoint>();
            PathProfile pp = new PathProfile(pp_Params, terrainArray);
            // The new profile is written under the same name, replacing the old file.
            pp.writePersistText(terrainPathFileName);

            return success;
        }
    }
}
