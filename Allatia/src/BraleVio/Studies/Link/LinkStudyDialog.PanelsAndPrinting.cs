/*
 * Builds the four text panels for the focused link. They cover end 1, end 2, the path, and the
 * reliability results. Each value is formatted with its unit and passed through
 * BottomPanelPrintLine, which can draw the line on a panel and also records it in a list of
 * per-panel line lists. Printing and PDF export read _printStringList, a list of such line lists.
 * PrintResults_PrintPage draws the heading and chart, then those lists as a column grid, then the
 * plot notes. It keeps its stage, list and line in fields, so each page resumes where the last one
 * stopped.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

using allatia.geoMap;
using allatia.propBasics;
using allatia.sphericalGeometry;

using ALLATIA.Core;
using ALLATIA.Core.GeoMap;
using ALLATIA.Core.Link;
using ALLATIA.Core.PropModel;
using ALLATIA.Core.Studies;
using static ALLATIA.Core.Studies.Fortran.Global;
using static ALLATIA.Core.Studies.UplinkIX;
using ALLATIA.Core.Tx;

using Float64 = System.Double;
using MeasurementSystem = ALLATIA.Geo.MeasurementSystem;

#endregion Using directives

namespace BraleVio.Studies.Link {
    /// <summary>
    /// Link Study Dialog
    /// </summary>
    /// <remarks>
    /// This dialog shows information about a DLINK.
    /// </remarks>
    public partial class LinkStudyDialog : System.Windows.Forms.Form {
        #region Private Methods

        /// <summary>
        /// Paint the first Bottom Panel
        /// </summary>
        /// <param name="e"></param>
        public static void PanelBottom1_CreateText(PaintEventArgs e, LinkInfo focusLink,
                                                   ProjectedCoordinateSystem projectedCoordSystem, Datum datum,
                                                   bool isMetric, ref List<List<String>> printStringList) {
            // Link end 1 is the site in focus: when the link is reverse focused the stored Second
            // site takes the first role, so every end 1 value below comes from that swapped site.
            LinkSiteInfo firstSite = focusLink.First;
            LinkSiteInfo secondSite = focusLink.Second;

            if (focusLink.IsReverseFocused()) {
                firstSite = focusLink.Second;
                secondSite = focusLink.First;
            }

            // curY starts at 1 so the first BottomPanelPrintLine call clears this panel's old
            // lines, and each call moves down yInc, 15 pixels. panelOrder 1 sends these lines to
            // printStringList[0].
            Int32 curY = 1;
            Int32 yInc = 15;
            Char degree = '°';
            Int32 panelOrder = 1;

            // Left side
            BottomPanelPrintLine(e, panelOrder, ref curY, yInc, "Link end 1 ID:",
                                 firstSite.ID.ToString(), ref printStringList);

            BottomPanelPrintLine(e, panelOrder, ref curY, yInc, "Site name:",
                                 firstSite.Name, ref printStringList);

            Float64 lat = firstSite.Latitude;
            Float64 lon = firstSite.Longitude;
            Float64 secondSiteLat = secondSite.Latitude;
            Float64 secondSiteLon = secondSite.Longitude;

            // The first two arguments are zeros. Only entries 2, 3 and, when present, 4 of the
            // returned list are shown, paired with labels[0..2] from the layout for the same
            // projected system.
            List<String> projCoordStrings = LinkStudyUtils.GetProjectedCoordStrings(0, 0, lat, lon,
                                                                                    projectedCoordSystem, datum, isMetric);

            Boolean leftRightLayout;
            List<String> labels = LinkStudyUtils.GetLocationTextLayout(projectedCoordSystem, out leftRightLayout);

            BottomPanelPrintLine(e, panelOrder, ref curY, yInc, labels[0], projCoordStrings[2], ref printStringList);
            BottomPanelPrintLine(e, panelOrder, ref curY, yInc, labels[1], projCoordStrings[3], ref printStringList);

            // A third coordinate line appears only when the list has more than four entries.
            if (projCoordStrings.Count > 4) {
                BottomPanelPrintLine(e, panelOrder, ref curY, yInc, labels[2], projCoordStrings[4], ref printStringList);
            }

            String newTxt = "";

            Float64 freqMHz = firstSite.Frequency;
            // F0 rounds to whole megahertz, e.g. 5947.6 prints as "5948 MHz".
            newTxt = freqMHz.ToString("F0") + " MHz";

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Transmitter Frequency:",
                          newTxt, ref printStringList);

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Polarization:",
                          firstSite.TXLinkAntennaInfo.Polarization.ToString(), ref printStringList);

            // The map's measurement system, not the isMetric argument, picks the unit here.
            // Example: a height of 30 prints "30.00 m", or times 3.2808… "98.43 ft".
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC) {
                Float64 antennaHeight = firstSite.TXLinkAntennaInfo.AntennaHeight;
                newTxt = antennaHeight.ToString("F2") + " m";
            } else {
                Float64 antennaHeight = firstSite.TXLinkAntennaInfo.AntennaHeight * 3.280839895013123;
                newTxt = antennaHeight.ToString("F2") + " ft";
            }

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Antenna Height (AGL):",
                          newTxt, ref printStringList);

            // The AMSL height adds the site's ground elevation to the antenna height above ground,
            // e.g. 30 on 120 gives 150. Both ends' values also feed the elevation angle below.
            Float64 firstSiteAntennaHeightM = firstSite.TXLinkAntennaInfo.AntennaHeight + firstSite.Elevation;
            Float64 secondSiteAntennaHeightM = secondSite.TXLinkAntennaInfo.AntennaHeight + secondSite.Elevation;

            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC) {
                newTxt = firstSiteAntennaHeightM.ToString("F2") + " m";
            } else {
                newTxt = (firstSiteAntennaHeightM * 3.280839895013123).ToString("F2") + " ft";
            }

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Antenna elevation (AMSL):",
                          newTxt, ref printStringList);

            Float64 angle = 0.0;
            // Bearing is taken from end 1 toward end 2 and printed with two decimals and a degree
            // sign.
            allatia.sphericalGeometry.SphereUtils.GetBearing(lat, lon, secondSiteLat, secondSiteLon, out angle);

            newTxt = angle.ToString("F2") + degree;

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Point az. to link end 2:",
                          newTxt, ref printStringList);

            // Passed with the two AMSL heights and the path length in km to the elevation-angle
            // calculation, whose result is in radians.
            Float64 earthDiameterKm = 12739.2166;

            Float64 pathLength = LinkStudyUtils.PathLengthInKM(focusLink);
            Float64 elevation = Utils.GetAngleOfElevationInRads(firstSiteAntennaHeightM,
                                                                secondSiteAntennaHeightM,
                                                                pathLength, earthDiameterKm);
            // Radians to degrees, e.g. 0.0175 × 180/π ≈ 1.00°.
            Float64 elevationInDeg = elevation * (180.0 / Math.PI);

            newTxt = elevationInDeg.ToString("F2") + degree;

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Pointing elev. to link end 2:",
                          newTxt, ref printStringList);

            // Gain is shown in dBi unless the dBd display preference is set. In that case
            // DBI_TO_DBD is subtracted and the unit label switches.
            Float64 gain = firstSite.TXLinkAntennaInfo.AntennaGain;
            String strAntenna = " dBi";
            if (MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd) {
                gain -= MapPrefInfo.DBI_TO_DBD;
                strAntenna = " dBd";
            }

            newTxt = gain.ToString("F2") + strAntenna;

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Antenna gain toward link end 2:",
                          newTxt, ref printStringList);

            // The CalcMaxERP result always has DBI_TO_DBD taken off before conversion to the
            // chosen power units. The gain-type preference below only picks the ERPi or ERPd
            // label.
            Float64 eirp = firstSite.TXLinkAntennaInfo.CalcMaxERP();
            // E.I.R.P.
            eirp -= MapPrefInfo.DBI_TO_DBD; // make into E.R.P

            // Adjust display units for e.r.p.
            Float64 eirp2 = MapPrefInfo.ConvertToPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits,
                                                                   eirp);

            // Get display units
            String strPower = MapPrefInfo.GetDisplayUnits(MapPrefInfo.PowerDisplayUnits);

            newTxt = eirp2.ToString("F2") + " " + strPower;

            String strErp = "ERPi";
            if (MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd) {
                strErp = "ERPd";
            }

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, (strErp + " toward link end 2:"),
                          newTxt, ref printStringList);
        }

        /// <summary>
        /// Paint the 2nd Bottom Panel
        /// </summary>
        /// <param name="e"></param>
        public static void PanelBottom2_CreateText(PaintEventArgs e, LinkInfo focusLink,
                                                   CommonBlocksInfo commonBlocksInfo,
                                                   PathLossInfo pathLossInfo,
                                                   ref List<List<String>> printStringList) {
            // Same focus swap as the first panel. Here it decides whose frequency feeds the
            // free-space loss.
            LinkSiteInfo firstSite = focusLink.First;
            LinkSiteInfo secondSite = focusLink.Second;

            if (focusLink.IsReverseFocused()) {
                firstSite = focusLink.Second;
                secondSite = focusLink.First;
            }

            Int32 curY = 1;
            Int32 yInc = 15;
            // panelOrder 3 places this path summary in printStringList[2], after the two end
            // panels.
            Int32 panelOrder = 3;

            String newTxt = "";

            // Left side
            newTxt = focusLink.First.ID + " -> " + focusLink.Second.ID;

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Path:",
                          newTxt, ref printStringList);

            Float64 pathLength = LinkStudyUtils.PathLengthInKM(focusLink);

            // 10 km prints "10.0000 km", or times 0.62137… "6.2137 mi".
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC) {
                newTxt = pathLength.ToString("F4") + " km";
            } else {
                Float64 pathLengthMi = pathLength * 0.621371192237334;
                newTxt = pathLengthMi.ToString("F4") + " mi";
            }

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Length:",
                          newTxt, ref printStringList);

            // The obstacle count is the number of entries in ClutterPathLossData.
            newTxt = pathLossInfo.ClutterPathLossData.Count.ToString();

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Number of obstacles:",
                          newTxt, ref printStringList);

            Float64 excessPathLoss = pathLossInfo.ExcessPathLoss;
            newTxt = excessPathLoss.ToString("F2") + " dB";

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Excess pathloss:",
                          newTxt, ref printStringList);

            Float64 atmosphericLoss = pathLossInfo.AtmosphericLoss;
            newTxt = atmosphericLoss.ToString("F2") + " dB";

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Atm. Absorption loss:",
                          newTxt, ref printStringList);

            Float64 freqMHz = firstSite.Frequency;
            // Free-space loss for the focused end's frequency in MHz and the path length in km.
            Float64 fs_loss = CalcFreeSpaceLoss(freqMHz, pathLength);

            // Stats path loss is free-space loss plus excess loss; the atmospheric loss shown
            // above is not added. Example: 130.50 + 4.25 prints "134.75 dB".
            Float64 statsPathLoss = fs_loss + pathLossInfo.ExcessPathLoss;
            newTxt = statsPathLoss.ToString("F2") + " dB";

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Path loss for Stats:",
                          newTxt, ref printStringList);

            Float64 fresnelClearance = pathLossInfo.FresnelZoneClearance;
            newTxt = fresnelClearance.ToString("F2");
            // Clearances of 99.9 or more print as dashes instead of a number.
            if (pathLossInfo.FresnelZoneClearance >= 99.9) {
                newTxt = "----";
            }

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Path Fresnel zone clearance:",
                          newTxt, ref printStringList);

            // PropagationGroup is cast to an integer and looked up as a one-based model number.
            // When no model comes back the K factor reads "N/A"; otherwise it shows three
            // decimals.
            Int32 propModelNum = (Int32)firstSite.PropagationGroup;

            PropModel propModel = commonBlocksInfo.PropModels.GetOneBasedPropModel(propModelNum);
            String strKFactor = "N/A";

            if (propModel != null) {
                strKFactor = propModel.KFactor.ToString("F3");
            }

            newTxt = strKFactor;

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "K factor:",
                          newTxt, ref printStringList);
        }

        /// <summary>
        /// Paint the 3rd Bottom Panel
        /// </summary>
        /// <param name="e"></param>
        public static void PanelBottom3_CreateText(PaintEventArgs e, LinkInfo focusLink,
                                                   LinkReliabilityInfos linkReliabilityInfos,
                                                   PathLossInfo pathLossInfo, Float64 flatFadeMargin,
                                                   Float64 fadeMargin, Float64 fadeOutageTime,
                                                   Float64 rainOutageTime, Float64 totalReliability,
                                                   ref List<List<String>> printStringList) {
            // Same focus swap. The reliability settings come from the receiver at end 2.
            LinkSiteInfo firstSite = focusLink.First;
            LinkSiteInfo secondSite = focusLink.Second;

            if (focusLink.IsReverseFocused()) {
                firstSite = focusLink.Second;
                secondSite = focusLink.First;
            }

            // Lookup to see if this is a valid GUID
            Int32 linkReliabilityIndex =
                linkReliabilityInfos.GetZeroIndexFromLinkReliabilityName(secondSite.LinkReceiverInfo
                                                                                   .LinkReliabilityName);
            // The index from the name lookup is used directly on the collection. The chosen record
            // supplies the two outage-method names at the end of this panel.
            LinkReliabilityInfo linkReliability = linkReliabilityInfos[linkReliabilityIndex];

            Int32 curY = 1;
            Int32 yInc = 15;
            // panelOrder 4 fills printStringList[3]. The margins and outage times arrive
            // precomputed and are only formatted here.
            Int32 panelOrder = 4;
            String newTxt;

            // Left side;
            newTxt = flatFadeMargin.ToString("F2") + " dB";

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Flat fade margin:",
                          newTxt, ref printStringList);

            newTxt = fadeMargin.ToString("F2") + " dB";

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Net fade margin:",
                          newTxt, ref printStringList);

            newTxt = fadeOutageTime.ToString("F2") + " sec";

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Annual fade outage:",
                          newTxt, ref printStringList);

            newTxt = rainOutageTime.ToString("F2") + " sec";

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Annual rain outage:",
                          newTxt, ref printStringList);

            String newTxt2;
            String newTxt3;
            // Reliability arrives as a fraction, e.g. 0.999912 becomes "99.9912" with four
            // decimals and no percent sign.
            Double percentReliability = totalReliability * 100;
            newTxt2 = percentReliability.ToString("F4");

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Percent availability:",
                          newTxt2, ref printStringList);

            Double rqdcin = pathLossInfo.RequiredCIN;
            newTxt = rqdcin.ToString("F2") + " dB";

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Required C/(I+N) Ratio:", newTxt,
                          ref printStringList);

            newTxt = pathLossInfo.DataRate.ToString("F3") + " Mbps";

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Link throughput:",
                          newTxt, ref printStringList);

            // The table name shows only when the site uses an adaptive modulation table; otherwise
            // dashes are shown.
            newTxt = firstSite.UseAmodTable ? firstSite.AmodTableName : "-----";

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Adaptive modulation table:",
                          newTxt, ref printStringList);

            newTxt = pathLossInfo.AmodLabel;

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Adaptive modulation label:",
                          newTxt, ref printStringList);

            // EnumTypeToString receives the record, the enum value and the property name, and its
            // result is the text shown for each method.
            newTxt2 = EnumTypeToString(linkReliability, linkReliability.FadeOutageAnalysisMethod, "FadeOutageAnalysisMethod");
            newTxt = newTxt2;

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Fade outage method:",
                          newTxt, ref printStringList);

            newTxt3 = EnumTypeToString(linkReliability, linkReliability.RainOutageAnalysisMethod, "RainOutageAnalysisMethod");
            newTxt = newTxt3;

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Rain outage method:",
                          newTxt, ref printStringList);
        }

        /// <summary>
        /// Paint the 4th Bottom Panel
        /// </summary>
        /// <param name="e"></param>
        public static void PanelBottom4_CreateText(PaintEventArgs e, LinkInfo focusLink,
                                                   CommonBlocksInfo commonBlocksInfo,
                                                   PathLossInfo pathLossInfo,
                                                   ProjectedCoordinateSystem projectedCoordSystem, Datum datum, bool isMetric,
                                                   ref List<List<String>> printStringList) {
            // Same focus swap. This panel describes link end 2 and reads that site's RX antenna
            // and receiver.
            LinkSiteInfo firstSite = focusLink.First;
            LinkSiteInfo secondSite = focusLink.Second;

            if (focusLink.IsReverseFocused()) {
                firstSite = focusLink.Second;
                secondSite = focusLink.First;
            }

            Int32 curY = 1;
            Int32 yInc = 15;
            Char degree = '°';
            // panelOrder 2 puts end 2 into printStringList[1]. The recorded order is therefore end
            // 1, end 2, path, reliability, although this is the fourth panel method.
            Int32 panelOrder = 2;

            String newTxt, strAntenna;
            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Link end 2 ID:",
                          secondSite.ID.ToString(), ref printStringList);
            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Site name:",
                          secondSite.Name, ref printStringList);

            // End 1's position is used only as the target of the bearing below; the coordinate
            // lines show end 2.
            Float64 lat = firstSite.Latitude;
            Float64 lon = firstSite.Longitude;
            Float64 secondSiteLat = secondSite.Latitude;
            Float64 secondSiteLon = secondSite.Longitude;

            List<String> projCoordStrings = LinkStudyUtils.GetProjectedCoordStrings(0, 0, secondSiteLat, secondSiteLon,
                                                                                    projectedCoordSystem, datum, isMetric);

            Boolean leftRightLayout;
            List<String> labels = LinkStudyUtils.GetLocationTextLayout(projectedCoordSystem, out leftRightLayout);

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, labels[0], projCoordStrings[2], ref printStringList);
            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, labels[1], projCoordStrings[3], ref printStringList);

            if (projCoordStrings.Count > 4) {
                BottomPanelPrintLine(e,panelOrder, ref curY, yInc, labels[2], projCoordStrings[4], ref printStringList);
            }

            Float64 rxSignalLevel = pathLossInfo.RxSignalLevel;
            String strSignalLevel = rxSignalLevel.ToString("F2") + " dBmW";
            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Received signal level:", strSignalLevel, ref printStringList);

            // The flag is true only when the study temperature setting is STANDARD, and the
            // receiver uses it to return its noise level.
            Float64 rxNoiseLevel = secondSite.LinkReceiverInfo.GetNoiseLevel(commonBlocksInfo.UplinkIX.Temperature == TemperatureType.STANDARD);
            String strNoiseLevel = rxNoiseLevel.ToString("F2") + " dBmW";
            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Receiver noise level:", strNoiseLevel, ref printStringList);

            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC) {
                Float64 antennaHeight = secondSite.RXLinkAntennaInfo.AntennaHeight;
                newTxt = antennaHeight.ToString("F2") + " m";
            } else {
                Float64 antennaHeight = secondSite.RXLinkAntennaInfo.AntennaHeight * 3.280839895013123;
                newTxt = antennaHeight.ToString("F2") + " ft";
            }

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Antenna Height (AGL):",
                          newTxt, ref printStringList);

            // End 1 uses its TX antenna height and end 2 its RX antenna height, each plus ground
            // elevation. The end 2 value is printed and both feed the elevation angle.
            Float64 firstSiteAntennaHeightM = firstSite.TXLinkAntennaInfo.AntennaHeight + firstSite.Elevation;
            Float64 secondSiteAntennaHeightM = secondSite.RXLinkAntennaInfo.AntennaHeight + secondSite.Elevation;

            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC) {
                newTxt = secondSiteAntennaHeightM.ToString("F2") + " m";
            } else {
                newTxt = (secondSiteAntennaHeightM * 3.280839895013123).ToString("F2") + " ft";
            }

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Antenna elevation (AMSL):",
                          newTxt, ref printStringList);

            Float64 angle = 0.0;
            // Bearing runs from end 2 back to end 1, the reverse of the first panel.
            allatia.sphericalGeometry.SphereUtils.GetBearing(secondSiteLat, secondSiteLon, lat, lon, out angle);

            newTxt = angle.ToString("F2") + degree;

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Point az. to link end 1:",
                          newTxt, ref printStringList);

            Float64 earthDiameterKm = 12739.2166;

            Float64 pathLength = LinkStudyUtils.PathLengthInKM(focusLink);
            // The heights are swapped relative to the first panel, so the angle is computed from
            // end 2 toward end 1.
            Float64 elevation = Utils.GetAngleOfElevationInRads(secondSiteAntennaHeightM,
                                                                firstSiteAntennaHeightM,
                                                                pathLength, earthDiameterKm);
            Float64 elevationInDeg = elevation * (180.0 / Math.PI);

            newTxt = elevationInDeg.ToString("F2") + degree;

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Pointing elev. to link end 1:",
                          newTxt, ref printStringList);

            // RX antenna gain, converted to dBd the same way as on the first panel when that
            // preference is set.
            Float64 gain = secondSite.RXLinkAntennaInfo.AntennaGain;
            strAntenna = " dBi";
            if (MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd) {
                gain -= MapPrefInfo.DBI_TO_DBD;
                strAntenna = " dBd";
            }

            newTxt = gain.ToString("F2") + strAntenna;

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Antenna gain toward link end 1:",
                          newTxt, ref printStringList);

            Float64 diversityGain = secondSite.LinkReceiverInfo.EffectiveDiversityGain;

            // A diversity type exactly equal to "unprotected" forces the shown gain to 0. Any
            // other string, including different casing, keeps EffectiveDiversityGain.
            if (secondSite.LinkReceiverInfo.DiversityType == "unprotected") {
                diversityGain = 0;
            }

            newTxt = diversityGain.ToString("F2") + " dB";

            BottomPanelPrintLine(e,panelOrder, ref curY, yInc, "Net diversity gain:",
                          newTxt, ref printStringList);
        }

        /// <summary>
        /// Print a line to the correct bottom panel
        /// </summary>
        /// <param name="e"></param>
        /// <param name="panelNumOrderToPrint"></param>
        /// <param name="curY"></param>
        /// <param name="yInc"></param>
        /// <param name="leftStr"></param>
        /// <param name="rtStr"></param>
        /// <param name="stringList"></param>
        public static void BottomPanelPrintLine(PaintEventArgs e, Int32 panelNumOrderToPrint,
                                                ref Int32 curY, Int32 yInc,
                                                String leftStr, String rtStr,
                                                ref List<List<String>> stringList) {
            // Each panel method starts curY at 1, so its first line clears that panel's old
            // entries and a repaint replaces the list instead of appending. panelNumOrderToPrint
            // is one-based: order 4 needs stringList to hold at least four lists.
            if (curY <= 1) {
                stringList[panelNumOrderToPrint - 1].Clear();
            }

            // The stored line pads the label to 32 characters before the value, e.g. "Length:"
            // plus 25 spaces, then "10.0000 km". Labels longer than 32 are not cut and run
            // straight into the value.
            stringList[panelNumOrderToPrint - 1].Add(leftStr.PadRight(32) + rtStr);

            // With a null event only the text is recorded, so the lines can be collected for print
            // or PDF without drawing.
            if (e != null) {
                Rectangle clientRect = e.ClipRectangle;
                Font font = new Font("Microsoft Sans Serif", 7);

                // The label is drawn at x = 1. The value is measured so that its right end meets
                // the right edge of the clip rectangle.
                e.Graphics.DrawString(leftStr, font, Brushes.Black, 1, curY);
                SizeF size = e.Graphics.MeasureString(rtStr, font);
                e.Graphics.DrawString(rtStr, font, Brushes.Black, clientRect.Right - size.Width, curY);
            }

            // Advances the caller's position for its next line, e.g. 1, 16, 31.
            curY += yInc;
        }

        /// <summary>
        /// Minimize the text field area, if window narrows a lot.
        /// </summary>
        /// <param name="e"></param>
        private void LinkStudyDialog_ResizeEnd(object sender, EventArgs e) {
            // Once the user finishes a resize, rebuilding the bottom panel text is left to
            // UpdateBottomPanelInformation.
            UpdateBottomPanelInformation();
        }

        #region Buttons and Menus

        /// <summary>
        /// Button that prints out a page-sized representation of the results.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPrint_Click(object sender, EventArgs e) {
            Print();
        }

        /// <summary>
        /// Button that lets the user control the print setup.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPrintSetup_Click(object sender, EventArgs e) {
            // Binding the document first makes the printer chosen in the dialog apply to
            // _PrintDocument.
            _PrintDialog.Document = _PrintDocument;
            DialogResult rVal = _PrintDialog.ShowDialog();

            // The group box caption is blanked whenever the document has page and printer
            // settings, whatever the dialog result.
            if (_PrintDocument != null && _PrintDocument.DefaultPageSettings != null &&
                _PrintDocument.DefaultPageSettings.PrinterSettings != null) {
                groupBoxPrint.Text = "";
            }

            // The chart receives the document before the result check, so this also happens when
            // the dialog is cancelled.
            linkChart1.PrintDocument = _PrintDocument;

            if (rVal != DialogResult.OK) {
                return;
            }

            // Only an OK result goes on to print.
            Print();
        }

        private void buttonWritePDF_Click(object sender, EventArgs e) {
            // Hands the recorded panel line lists, the same lists the printout lays out, to
            // CreateMigraDocTable.
            CreateMigraDocTable(_printStringList);
        }

        #endregion Buttons and Menus

        #region Private Methods

        /// <summary>
        /// Try to print, if something is set up for print
        /// </summary>
        private void Print() {
            // PrintDocument.Print raises PrintPage once per page until a handler leaves
            // HasMorePages false. PrintResults_PrintPage has the matching signature and keeps its
            // position between those calls.
            _PrintDocument.Print();
        }

        /// <summary>
        /// Overriden create Print Sheet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintResults_PrintPage(object sender, PrintPageEventArgs e) {
            // Each call draws one page and advances a stage held in _CurPrintGroup: Title with
            // heading and chart, Boxes with the recorded text lists in columns, then Notes.
            // Returning early with HasMorePages true keeps _CurPrintColNum and _CurPrintLine, so
            // the next page resumes there; finishing the notes resets all three for the next job.
            Font courierNew8 = new Font("Courier New", 8);
            SizeF sizeF = new SizeF(0f, 0f);

            Single curPrintHeightYInPts = 0.0f;

            RectangleF pageRect = e.PageSettings.PrintableArea;
            // pageHeight and pageWidth take the printable area's height and width in landscape,
            // and are swapped in portrait. Below, pageWidth is the limit for vertical positions
            // and pageHeight the limit for horizontal extent.
            Single pageHeight = e.PageSettings.Landscape ? pageRect.Height : pageRect.Width;
            Single pageWidth = e.PageSettings.Landscape ? pageRect.Width : pageRect.Height;

            // Left margin added before every text column and note line.
            const Single indent = 38;

            //Determine the size of a single line in Courier New 8 and Courier New 16pt Bold using the current machine's resolution.
            SizeF sizeLinesPerPageRef = e.Graphics.MeasureString("A", courierNew8, new PointF(0f, 0f), StringFormat.GenericDefault);
            PointF sizePerLinePtCourier8 = sizeLinesPerPageRef.ToPointF();
            Single linesPerPageCourier8Height = sizePerLinePtCourier8.Y; //line height

            SizeF sizeLinesPerPageWidthRef = e.Graphics.MeasureString("AbCD_e", courierNew8, new PointF(0f, 0f), StringFormat.GenericDefault);
            PointF sizePerLinePtWidthCourier8 = sizeLinesPerPageWidthRef.ToPointF();
            // Courier New is fixed-pitch, so the six-character sample divided by 6 gives one
            // character's width, used for all column arithmetic.
            Single courier8CharWidth = sizePerLinePtWidthCourier8.X / 6.0f; //character width

            Font courier16Bold = new Font("Courier New", 16, FontStyle.Bold);
            SizeF sizeLinesPerPageRef16cb = e.Graphics.MeasureString("A", courier16Bold, new PointF(0f, 0f), StringFormat.GenericDefault);
            PointF sizePerLinePt16cb = sizeLinesPerPageRef16cb.ToPointF();
            Single linesPerPage16cbHeight = sizePerLinePt16cb.Y; //line height

            SizeF sizeLinesPerPageWidthRef16cb = e.Graphics.MeasureString("AbCD_e", courier16Bold, new PointF(0f, 0f), StringFormat.GenericDefault);
            PointF sizePerLinePtWidthCourier16cb = sizeLinesPerPageWidthRef16cb.ToPointF();
            Single courier16cbCharWidth = sizePerLinePtWidthCourier16cb.X / 6.0f; //character width

            // Every page starts one Courier 8 line below the top of the printable area.
            curPrintHeightYInPts += linesPerPageCourier8Height;
            Single chartHeight = 0.0f;

            // Only the first page of a job is in the Title stage; later pages skip the heading and
            // chart.
            if (_CurPrintGroup == PrintEnum.Title) {
                String linkAsString;
                LinkInfo linkInfo = _LinkInfoList.GetFocusLink();

                if (linkInfo.IsReverseFocused()) {
                    linkAsString = linkInfo.Second.ID + " -> " + linkInfo.First.ID;
                } else {
                    linkAsString = linkInfo.First.ID + " -> " + linkInfo.Second.ID;
                }

                String linkText = ("Link: " + linkAsString);
                Int32 numChars = linkText.Length;
                // Centring takes half the printable width, truncated, minus half the character
                // count times the truncated bold character width. Example: Width 800 and X 25 give
                // 387; "Link: 12 -> 34" has 14 characters, so at width 13 the start is 387 − 91 =
                // 296.
                Int32 charOffset = (Int32)((pageRect.Width - pageRect.X) / 2.0f); //turn it to an int, so it rounds down
                Int32 startPosition = charOffset - ((Int32)courier16cbCharWidth * (numChars / 2));

                e.Graphics.DrawString(linkText, courier16Bold, new SolidBrush(System.Drawing.Color.Black),
                                      new PointF(startPosition, pageRect.Y + curPrintHeightYInPts));

                curPrintHeightYInPts += linesPerPage16cbHeight;
                // The chart is drawn directly below the heading and reports its drawn height
                // through chartHeight.
                linkChart1.Print(_PrintDocument, e, new PointF(pageRect.X, pageRect.Y + curPrintHeightYInPts),
                                 true, out chartHeight);

                // Text starts 10 units below the chart. chartHeight then also absorbs the heading
                // height, so the later column resets at line height plus chartHeight plus 10 or 20
                // land below both. On pages without the heading it stays 0.
                curPrintHeightYInPts += chartHeight + 10;
                chartHeight += linesPerPage16cbHeight;

                _CurPrintGroup = PrintEnum.Boxes;
            }

            Int32 maxLine = 0;
            Int32 maxRows = 0;

            // maxLine is the longest recorded line and maxRows the longest list; both size the
            // column grid.
            foreach (List<String> strList in _printStringList) {
                foreach (String str in strList) {
                    if (str.Length > maxLine) {
                        maxLine = str.Length;
                    }
                }

                if (strList.Count > maxRows) {
                    maxRows = strList.Count;
                }
            }

            // Number of columns that fit across, e.g. width 800 with 45-character lines at 5 units
            // per character gives 800 / 225 = 3.
            Int32 numCols = (Int32)pageRect.Width / (maxLine * (Int32)courier8CharWidth);
            Int32 xx = 0;
            Int32 yy = 0;

            // Notes go to the right of the grid when the grid width plus 30 more characters fits
            // inside pageHeight. Each column is spaced maxLine + 3 characters wide. Example: 3 ×
            // 48 + 30 = 174 characters × 5 = 870 units.
            Boolean notesBesideGrid = (numCols * (maxLine + 3) + 30) * courier8CharWidth < pageHeight;

            if (_CurPrintGroup == PrintEnum.Boxes) {
                //Figure out if there is enough space on the page for the tables, labels, and first three lines of the notes
                if ((maxRows + 1) * linesPerPageCourier8Height + chartHeight + 20 > pageWidth) {
                    e.HasMorePages = true;
                    return;
                }

                List<String> strList = _printStringList[_CurPrintColNum];

                while (_CurPrintLine < strList.Count) {
                    String txt = strList[_CurPrintLine];

                    // Horizontal offset of the current grid column, each column being maxLine + 3
                    // characters wide.
                    Single offset = xx * (maxLine + 3) * courier8CharWidth;

                    PointF curXY = new PointF(pageRect.X, pageRect.Y + curPrintHeightYInPts);

                    sizeF = e.Graphics.MeasureString(txt, courierNew8, new PointF(0f, 0f), StringFormat.GenericDefault);
                    PointF pointF = sizeF.ToPointF();

                    // A line that would pass the bottom ends the page without advancing
                    // _CurPrintLine, so it is printed first on the next page.
                    if (curXY.Y + pointF.Y > pageWidth) {
                        e.HasMorePages = true;
                        return;
                    }

                    e.Graphics.DrawString(txt, courierNew8, new SolidBrush(System.Drawing.Color.Black), new PointF(pageRect.X + indent + offset, curXY.Y));
                    curPrintHeightYInPts += pointF.Y;

                    //advance to the next group to print
                    if (_CurPrintLine + 1 == strList.Count) {
                        // After a list's last line the column number moves on, and _CurPrintLine
                        // becomes −1 so the increment below starts the next list at 0. After the
                        // final list the old list is kept, the line reaches its count and the loop
                        // ends.
                        _CurPrintColNum++;

                        if (_CurPrintColNum < _printStringList.Count) {
                            _CurPrintLine = -1;
                            strList = _printStringList[_CurPrintColNum];
                        }

                        // With more than one column, list n goes to grid cell column n mod
                        // numCols, row n div numCols. While n < numCols it starts at the top of
                        // row 0; otherwise it starts at row yy, e.g. numCols 3 and n 4 give column
                        // 1, row 1. With one column the lists simply continue downward.
                        if (_CurPrintColNum > 0 && numCols > 1) {
                            if (numCols > _CurPrintColNum) {
                                xx = _CurPrintColNum;
                                curPrintHeightYInPts = linesPerPageCourier8Height + chartHeight + 10;
                            } else {
                                xx = _CurPrintColNum % numCols;
                                yy = _CurPrintColNum / numCols;
                                curPrintHeightYInPts = (yy * (maxRows + 1) * linesPerPageCourier8Height) +
                                                        chartHeight + 20;
                            }
                        }
                    }

                    _CurPrintLine++;
                }

                // The notes start at their first line. If they sit below the grid and about 15
                // character widths of room are not left above the bottom, they move to a new page.
                _CurPrintLine = 0;
                _CurPrintGroup = PrintEnum.Notes;

                if (curPrintHeightYInPts + 15 * courier8CharWidth > pageWidth && !notesBesideGrid) {
                    e.HasMorePages = true;
                    return;
                }
            }

            if (_CurPrintGroup == PrintEnum.Notes) {
                //Print Notes
                Single offsetX = 0.0f;

                // Beside the grid, the notes start at the grid's right edge, 10 units below the
                // chart height. Below the grid, they follow the last text line after a 10-unit
                // gap.
                if (notesBesideGrid) {
                    offsetX = numCols * (maxLine + 3) * courier8CharWidth;
                    curPrintHeightYInPts = chartHeight + 10;
                } else {
                    curPrintHeightYInPts += 10;
                }

                // Titles and data pair by position, so the two arrays must keep the same length
                // and order. Padding to 11 aligns the values, e.g. "Date:" gets six spaces.
                String[] titles = {"Title:", "Sub Title:", "Date:", "Label:", "Note 1:", "Note 2:", "Note 3:", "Note 4:", "Note 5:", "Note 6:", "Note 7:"};
                String[] data = {_LinkLabels.PlotTitle, _LinkLabels.PlotSubtitle,
                                 _LinkLabels.PlotCreationDate, _LinkLabels.FigureLabel,
                                 _LinkLabels.Note1, _LinkLabels.Note2, _LinkLabels.Note3,
                                 _LinkLabels.Note4, _LinkLabels.Note5,
                                 _LinkLabels.Note6, _LinkLabels.Note7};

                // Starts at _CurPrintLine, which is 0 at this point. No bottom check is made, so
                // all eleven lines are drawn on this page.
                for (Int32 n = _CurPrintLine; n < titles.Length; n++) {
                    String noteLine = titles[n].PadRight(11) + data[n];

                    e.Graphics.DrawString(noteLine, courierNew8, new SolidBrush(System.Drawing.Color.Black),
                                          new PointF(pageRect.X + indent + offsetX,
                                              pageRect.Y + curPrintHeightYInPts));

                    sizeF = e.Graphics.MeasureString(noteLine, courierNew8, new PointF(0f, 0f), StringFormat.GenericDefault);
                    PointF p = sizeF.ToPointF();

                    curPrintHeightYInPts += p.Y;
                }
            }

            // Reset so the next print job starts again with the heading. HasMorePages is left
            // unset on this path, which ends the job.
            _CurPrintLine = 0;
            _CurPrintColNum = 0; // restart the drawing of the bottom panel data
            _CurPrintGroup = PrintEnum.Title;
        }

        #endregion Private Methods

        #endregion Private Methods

        #region PRIVATE VARIABLES

        // enumerations for printout

        /// <summary>
        /// Print enumeration.
        /// </summary>
        private enum PrintEnum {
            /// <summary>
            /// The printing code sets and tests Title, Boxes and Notes. It neither sets nor tests
            /// Image.
            /// </summary>
            Title,
            Image,
            /// <summary>
            /// Stage that lays out the recorded panel text lists as a grid of columns.
            /// </summary>
            Boxes,
            /// <summary>
            /// Stage that prints the plot title, subtitle, date, label and note lines.
            /// </summary>
            Notes,
            Finished
        }

        #endregion PRIVATE VARIABLES
    }
}
