/*
 * Builds the plain-text lines of a link study printout, one list entry per printed line, with each
 * label padded to a fixed column so values line up. ParameterDataForPrintout picks the
 * transmitting (focus) and receiving ends from the direction flag. It can add equipment blocks for
 * both ends through EquipmentData, then propagation-model and reliability sections looked up in
 * the shared CommonBlocksInfo. CreateLinkPerformanceList takes already computed results, such as
 * path loss, fade margins and outages, and formats them with a few derived values like C/(I+N) and
 * ERP. Callers concatenate the returned lists; none of the methods write to a device themselves.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using ALLATIA.Core;
using ALLATIA.Core.GeoMap;
using ALLATIA.Core.Link;
using ALLATIA.Core.PropModel;
using ALLATIA.Core.Studies;
using static ALLATIA.Core.Studies.UplinkIX;
using ALLATIA.Core.Tx;
using ALLATIA.Util;
using static ALLATIA.Core.Studies.Fortran.Global;
using ALLATIA.Core.Studies.Fortran;
using ALLATIA.Core.Studies.Fortran.Links;

namespace BraleVio.Studies.Link
{
    internal class LinkStudyReport
    {
        /// <summary>
        /// Width of the label column. PadRight only adds spaces to labels shorter than this, so a
        /// longer label is not cut and pushes its value to the right.
        /// </summary>
        const int PRINT_PADDING = 35;

        #region public methods

        /// <summary>
        /// This method return a list of strings that should be
        /// printed out at the top of the Link Study printout details.
        /// </summary>
        /// <param name="linkInfo"></param>
        /// <param name="bIsForward"></param>
        /// <param name="bPrintEndPoints"></param>
        /// <param name="bPrintLinkStudyParameters"></param>
        /// <param name="commonBlocksInfo"></param>
        /// <returns></returns>
        public static List<string> ParameterDataForPrintout(LinkInfo linkInfo, bool bIsForward,
            bool bPrintEndPoints, bool bPrintLinkStudyParameters, CommonBlocksInfo commonBlocksInfo,
            ProjectedCoordinateSystem projectedCoordSys)
        {
            // Each entry becomes one printed line. Entries of "\n" are used as spacing between
            // sections.
            List<string> largeListBox = new List<string>();
            LinkSiteInfo focusLink = null;
            LinkSiteInfo nonFocusLink = null;

            // In the forward direction the First site transmits and the Second receives. Otherwise
            // the roles swap, and every later lookup follows the focus/non-focus choice made here.
            if(bIsForward)
            {
                focusLink = linkInfo.First;
                nonFocusLink = linkInfo.Second;

            }
            else
            {
                focusLink = linkInfo.Second;
                nonFocusLink = linkInfo.First;

            }


            // Transmitter data
            if (bPrintEndPoints)
            {
                //focusLink
                List<string> txEntries = EquipmentData(focusLink, true, projectedCoordSys);
                // The transmitter block for the focus site always comes first, before the receiver
                // block.
                largeListBox.AddRange(txEntries);

                //RX
                //nonFocusLink
                List<string> rxEntries = EquipmentData(nonFocusLink, false, projectedCoordSys);
                // The receiver block is built from the opposite end, with bForTX false so only
                // receive-side fields are printed.
                largeListBox.AddRange(rxEntries);
            }

            // Link study data
            if (bPrintLinkStudyParameters)
            { 
                // The focus site's propagation group is a one-based number, so group 1 selects the
                // first model through GetOneBasedPropModel.
                int PROP_MODEL_ONE_BASED_GROUP_NUM = (int)focusLink.PropagationGroup;
                ALLATIA.Core.PropModel.PropModel propModel = commonBlocksInfo.PropModels.GetOneBasedPropModel(PROP_MODEL_ONE_BASED_GROUP_NUM);
                // The reliability settings are found by the name stored on the focus site's
                // receiver info, turned into a zero-based index into LinkRelInfos.
                int reliabilityRegionIndex = commonBlocksInfo.LinkRelInfos.GetZeroIndexFromLinkReliabilityName(focusLink.LinkReceiverInfo.LinkReliabilityName);
                LinkReliabilityInfo reliabilityRec = commonBlocksInfo.LinkRelInfos[reliabilityRegionIndex];

                // Two spacing entries separate the propagation header from whatever was printed
                // before it.
                largeListBox.Add("\n");
                largeListBox.Add("\n");
                largeListBox.Add("Propagation:");
                largeListBox.Add("------------");
                largeListBox.Add("Propagation Model Group: ".PadRight(PRINT_PADDING) + propModel.MethodName);
                largeListBox.Add("Propagation Model: ".PadRight(PRINT_PADDING) + ALLATIA.Core.PropModel.PropModel.EnumTypeToString(propModel.ModelType, "PropModelType"));

                // The environment setting only applies to the four Hata-family model types, so
                // only those models print an environment line.
                if (propModel.ModelType == ALLATIA.Core.PropModel.PropModel.PropModelType.PMT_OKUMURA_HATA ||
                    propModel.ModelType == ALLATIA.Core.PropModel.PropModel.PropModelType.PMT_COST_231_HATA ||
                    propModel.ModelType == ALLATIA.Core.PropModel.PropModel.PropModelType.PMT_HATA_EXTENDED_EP_DIFFRACTION ||
                    propModel.ModelType == ALLATIA.Core.PropModel.PropModel.PropModelType.PMT_MODIFIED_SHORTRANGE_HATA)
                {
                    // The environment enum is one-based while the string table is zero-based, so
                    // value 1 reads element 0. The atmosphere table below is indexed directly,
                    // without the subtraction.
                    largeListBox.Add("Hata model environment: ".PadRight(PRINT_PADDING) + ALLATIA.Core.PropModel.PropModel.OkumuraHataEnvironmentTypeStrings[(int)propModel.OkumuraHataEnvironment - 1]);
                }
                largeListBox.Add("Percent of time: ".PadRight(PRINT_PADDING) + propModel.PercentageOfTime.ToString("F2") + "%");

                largeListBox.Add("Percent of locations: ".PadRight(PRINT_PADDING) + propModel.PercentageOfLocation.ToString("F2") + "%");
                largeListBox.Add("Margin: ".PadRight(PRINT_PADDING) + propModel.Margin.ToString("F2") + " dB");
                largeListBox.Add("Earth Effective Radius: ".PadRight(PRINT_PADDING) + propModel.KFactor.ToString("F3"));
                largeListBox.Add("Ground conductivity: ".PadRight(PRINT_PADDING) + propModel.Conductivity.ToString("F2") + " mS/m");
                largeListBox.Add("Ground dielectric constant: ".PadRight(PRINT_PADDING) + propModel.DielectricConst.ToString("F2"));

                // Unlike the neighbouring lookups, the absorption type indexes its string table
                // without subtracting one.
                largeListBox.Add("Atmosphere type: ".PadRight(PRINT_PADDING) +
                    ALLATIA.Core.PropModel.PropModel.AtmosphericAbsorptionTypeStrings[(int)propModel.AtmosphericAbsorption]);
                largeListBox.Add("Climate type: ".PadRight(PRINT_PADDING) + 
                    ALLATIA.Core.PropModel.PropModel.ClimateTypesStrings[(int)propModel.ClimateType - 1]);
                largeListBox.Add("Use clutter data: ".PadRight(PRINT_PADDING) + ((propModel.UseLandUseClutterData) ? "Yes" : "No"));
                largeListBox.Add("Use building data: ".PadRight(PRINT_PADDING) + ((propModel.UseBuildingData) ? "Yes" : "No"));
                largeListBox.Add("Include reflection: ".PadRight(PRINT_PADDING) + ((propModel.InclGroundReflection) ? "Yes" : "No"));
                largeListBox.Add("Include Fresnel zone loss: ".PadRight(PRINT_PADDING) + ((propModel.InclFresnelZoneLoss) ? "Yes" : "No"));
                largeListBox.Add("Use clutter height: ".PadRight(PRINT_PADDING) + ((propModel.InclClutterHeight) ? "Yes" : "No"));
                // The exclusion distance is only meaningful, and only printed, when clutter height
                // is in use.
                if (propModel.InclClutterHeight) largeListBox.Add("Clutter height exclusion distance: ".PadRight(PRINT_PADDING) + propModel.ClutterHeightDistance.ToString("F2") + " km");

                // Spacing and header for the reliability section, which follows the propagation
                // section only when study parameters are requested.
                largeListBox.Add("\n");
                largeListBox.Add("\n");
                largeListBox.Add("Reliability Parameters:");
                largeListBox.Add("-----------------------");

                largeListBox.Add("Link Reliability Name: ".PadRight(PRINT_PADDING) + reliabilityRec.Name);
                // The fade method enum is one-based against its zero-based label table. The
                // branches below add method-specific detail lines, indented by three spaces.
                largeListBox.Add("Fade outage calculation method: ".PadRight(PRINT_PADDING) +
                    LinkReliabilityInfo.FadeOutageAnalysisMethodTypeStrings[(int)reliabilityRec.FadeOutageAnalysisMethod - 1]);
                int ret;
                double latitude, longitude, distanceInKM, bearingInDegs;
                string msg;
                // Only three fade methods print extra lines. Any other method prints just its name
                // and goes on to the common reliability lines.
                if (LinkReliabilityInfo.FadeOutageAnalysisMethodType.VigantsBarnett == reliabilityRec.FadeOutageAnalysisMethod)
                {
                    largeListBox.Add("   Vigants-Barnett C factor: ".PadRight(PRINT_PADDING) + reliabilityRec.CFactor.ToString("F1"));
                }
                else if (LinkReliabilityInfo.FadeOutageAnalysisMethodType.ITUR_530_7 == reliabilityRec.FadeOutageAnalysisMethod)
                {
                    largeListBox.Add("   Path region: ".PadRight(PRINT_PADDING) + 
                        LinkReliabilityInfo.PathRegionsTypeStrings[(int)reliabilityRec.PathRegionType - 1]);
                    largeListBox.Add("   % time refractivity gradient: ".PadRight(PRINT_PADDING) + reliabilityRec.PercentRefractGrad.ToString("F2"));
                    largeListBox.Add("   Antenna height coefficient Co: ".PadRight(PRINT_PADDING) + reliabilityRec.AntennaHeightCoeffecient.ToString("F2") + " dB");
                    largeListBox.Add("   Fraction of path over/near water: ".PadRight(PRINT_PADDING) + reliabilityRec.FractionOverWater.ToString("F4"));
                }
                else if (LinkReliabilityInfo.FadeOutageAnalysisMethodType.ITUR_530_10 == reliabilityRec.FadeOutageAnalysisMethod)
                {
                    // ret starts at zero so that, when no roughness is calculated here, the stored
                    // roughness value is still printed below.
                    ret = 0;

                    // IturIturMethod 0 is labelled Planning and any other value Detailed. The
                    // automatic roughness step below only runs for value 1.
                    largeListBox.Add("   ITU-R 530-10 " + 
                        (reliabilityRec.IturIturMethod == 0 ? "Planning Method" : "Detailed Method"));

                    // Automatic roughness is computed at the path midpoint, and only for the
                    // detailed method with auto-calc switched on. Otherwise the roughness already
                    // held in the record is shown.
                    if (reliabilityRec.IturIturMethod == 1 &&
                        reliabilityRec.IturAutoCalcRoughness == 1)
                    {
                        // The outputs are reset before the geodesic calls fill them.
                        distanceInKM = 0.0;
                        bearingInDegs = 0.0;
                        latitude = 0.0;
                        longitude = 0.0;

                        // get distance in km 
                        // get bearing in degrees 
                        allatia.geoMap.SphereUtils.GetBearingAndDistance_ALLATIA_Radius(focusLink.Latitude, focusLink.Longitude,
                            nonFocusLink.Latitude, nonFocusLink.Longitude, out bearingInDegs, out distanceInKM);
                        // Next get lat lon at half way point in between
                        allatia.geoMap.SphereUtils.GetRemoteLatLng_ALLATIA_Radius(focusLink.Latitude, focusLink.Longitude, bearingInDegs, distanceInKM / 2.0,
                            out latitude, out longitude);
                        // Store adjusted lat and lon in link reliability object
                        reliabilityRec.SetIturAutoLat(latitude);
                        // Formatting this section writes into the reliability record: the midpoint
                        // and the computed roughness are stored on it, not just printed.
                        reliabilityRec.SetIturAutoLon(longitude);

                        // Terrain RMS roughness is sampled at the stored midpoint. A nonzero ret
                        // is an error code from the routine.
                        reliabilityRec.IturRoughness = Reliability.GetTerrainRMS(reliabilityRec.GetIturAutoLat(), reliabilityRec.GetIturAutoLon(), out ret);
                        if (ret != 0)
                        {
                            // On failure the formatted error text takes the place of the roughness
                            // value, and the numeric line below is skipped because ret is nonzero.
                            msg = Error.ReportFtnError("Error calculating surface roughness:\n", ret, false, true);
							largeListBox.Add("   Terrain roughness (m): ".PadRight(PRINT_PADDING) + msg);
                        }
                    }
                    // Reached with ret 0 when no calculation ran or when it succeeded, so exactly
                    // one roughness line is printed for this method.
                    if (ret == 0)
                    {
                        largeListBox.Add("   Terrain roughness (m): ".PadRight(PRINT_PADDING) + reliabilityRec.IturRoughness.ToString("F1"));
                    }

                }

                // These lines are printed for every fade method.
                largeListBox.Add("Other external interference: ".PadRight(PRINT_PADDING) + reliabilityRec.OtherExtInterf.ToString("F2") + " dBmW");
                largeListBox.Add("Dispersive fade margin: ".PadRight(PRINT_PADDING) + reliabilityRec.DispFadeMargin.ToString("F1") + " dB");
                largeListBox.Add("Fade occurence factor: ".PadRight(PRINT_PADDING) + reliabilityRec.FadeOccurenceFactor.ToString("F1"));
                // The rain method enum is one-based against its label table.
                largeListBox.Add("Rain outage calculation method: ".PadRight(PRINT_PADDING) +
                    LinkReliabilityInfo.RainOutageAnalysisMethodTypeStrings[(int)reliabilityRec.RainOutageAnalysisMethod - 1]);

                // The rain rate table line is only printed when the rain method's numeric value is
                // below 3.
                if ((int)reliabilityRec.RainOutageAnalysisMethod < 3)
                {
                    largeListBox.Add("Rain rate table: ".PadRight(PRINT_PADDING) + 
                        LinkReliabilityInfo.RainRateDataTypeStrings[(int)reliabilityRec.RainRateData - 1]);
                }
                // The region letter is only shown when the rate table is at or before ITUR_LEGACY
                // in enum order and the rain method comes before ITUR_R_rain_rate.
                if ((int)reliabilityRec.RainRateData < ((int)LinkReliabilityInfo.RainRateDataType.ITUR_LEGACY + 1) && 
                    (int)reliabilityRec.RainOutageAnalysisMethod < (int)LinkReliabilityInfo.RainOutageAnalysisMethodType.ITUR_R_rain_rate)
                {
                    largeListBox.Add("Rain region: ".PadRight(PRINT_PADDING) + reliabilityRec.RainRegion);
                }


                // The rate for 0.01% of the time is printed for the same set of rain methods that
                // show a region.
                if ((int)reliabilityRec.RainOutageAnalysisMethod < (int)LinkReliabilityInfo.RainOutageAnalysisMethodType.ITUR_R_rain_rate)
                {
                    double dRainRate;
                    // Set rain table as specified for now
                    dRainRate = reliabilityRec.IturSpecifiedRainRate;
                    // Now check if a custom table is selected and adjust
                    if (reliabilityRec.RainRateData == LinkReliabilityInfo.RainRateDataType.ITUR_LEGACY)
                    {
                        switch (reliabilityRec.RainRegion)
                        {
                            case "A": dRainRate = 15.0; break;
                            case "B": dRainRate = 19.0; break;
                            case "C": dRainRate = 28.0; break;
                            case "D1": dRainRate = 37.0; break;
                            case "D2": dRainRate = 49.0; break;
                            case "D3": dRainRate = 63.0; break;
                            case "E": dRainRate = 98.0; break;
                            case "F": dRainRate = 23.0; break;
                            case "G": dRainRate = 67.0; break;
                            case "H": dRainRate = 147.0; break;
                            case "LZ": dRainRate = 28.0; break;
                            default: break;
                        }
                    }
                    // Now check if a custom table is selected and adjust
                    if (reliabilityRec.RainRateData == LinkReliabilityInfo.RainRateDataType.ITUR_P837_5)
                    {
                        switch (reliabilityRec.RainRegion)
                        {
                            case "A": dRainRate = 9.9; break;
                            case "B": dRainRate = 21.1; break;
                            case "B1": dRainRate = 16.1; break;
                            case "B2": dRainRate = 25.8; break;
                            case "C": dRainRate = 29.5; break;
                            case "D1": dRainRate = 36.2; break;
                            case "D2": dRainRate = 46.8; break;
                            case "D3": dRainRate = 61.6; break;
                            case "E": dRainRate = 91.5; break;
                            case "F": dRainRate = 22.2; break;
                            case "G": dRainRate = 90.2; break;
                            case "H": dRainRate = 209.3; break;
                            default: break;
                        }
                    }
                    // This table uses single letters from A to Q without D subregions, so a value
                    // such as "D1" matches nothing here and keeps the specified rate.
                    if (reliabilityRec.RainRateData == LinkReliabilityInfo.RainRateDataType.ITUR)
                    {
                        switch (reliabilityRec.RainRegion)
                        {
                            case "A": dRainRate = 8.0; break;
                            case "B": dRainRate = 12.0; break;
                            case "C": dRainRate = 15.0; break;
                            case "D": dRainRate = 19.0; break;
                            case "E": dRainRate = 22.0; break;
                            case "F": dRainRate = 28.0; break;
                            case "G": dRainRate = 30.0; break;
                            case "H": dRainRate = 32.0; break;
                            case "J": dRainRate = 35.0; break;
                            case "K": dRainRate = 42.0; break;
                            case "L": dRainRate = 60.0; break;
                            case "M": dRainRate = 63.0; break;
                            case "N": dRainRate = 95.0; break;
                            case "P": dRainRate = 145.0; break;
                            case "Q": dRainRate = 115.0; break;
                            default: break;
                        }
                    }
                    largeListBox.Add("Rain rate 0.01% of the time: ".PadRight(PRINT_PADDING) + dRainRate.ToString("F1") + " (mm/hr)");
                }
     

                // Printed regardless of the rain method, as the final line of the reliability
                // section.
                largeListBox.Add("Use correlated rain fade analysis: ".PadRight(PRINT_PADDING) + ((reliabilityRec.UseCorrelatedRainFadeAnalysis) ? "Yes" : "No"));
            }

            // The list is empty when both print flags are false.
            return largeListBox;
        }

        /// <summary>
        /// Return list of strings that contain the performance details for the link
        /// </summary>
        /// <param name="focusLink"></param>
        /// <param name="bIsForward"></param>
        /// <param name="distInKm"></param>
        /// <param name="pathLossInfo"></param>
        /// <param name="commonBlocksInfo"></param>
        /// <param name="flatFadeMargin"></param>
        /// <param name="netFadeMargin"></param>
        /// <param name="annualFadeOutage"></param>
        /// <param name="annualRainOutage"></param>
        /// <param name="percentAvailability"></param>
        /// <returns></returns>
        public static List<string> CreateLinkPerformanceList(LinkInfo focusLink, bool bIsForward, double distInKm,
            PathLossInfo pathLossInfo, CommonBlocksInfo commonBlocksInfo, double flatFadeMargin, double netFadeMargin,
            double annualFadeOutage, double annualRainOutage, double percentAvailability)
        {
            // Results are passed in already computed. This method mostly formats them, deriving
            // only C/(I+N), availability percent, ERP and the stats path loss.
            List<string> largeListBox = new List<string>();
            largeListBox.Add("\n");
            largeListBox.Add("\n");

            double txERP;
            string sTemp, txERPSpec, txERPUnits;
            LinkSiteInfo cLink;

            string sLineText = "Link Performance Details:";
            largeListBox.Add(sLineText);
            System.Text.StringBuilder sbLineText = new System.Text.StringBuilder();
            // The underline is as long as the header: "Link Performance Details:" has 25
            // characters, so it gets 25 dashes.
            sbLineText.Append('-', sLineText.Length);
            largeListBox.Add(sbLineText.ToString());

            // cLink is the transmitting site for the chosen direction. It supplies the modulation
            // table, ERP and frequency used below.
            cLink = (bIsForward) ? focusLink.First : focusLink.Second;

            sTemp = pathLossInfo.RxSignalLevel.ToString("F1");
            largeListBox.Add("Received signal level: ".PadRight(PRINT_PADDING) + sTemp + " dBmW");

            double dFocusRxNoise, dNonRxNoise, dNoise;
            // Noise is computed for both ends using the standard-temperature setting from
            // UplinkIX, and the receiving end is picked afterwards.
            dFocusRxNoise = focusLink.First.LinkReceiverInfo.GetNoiseLevel(commonBlocksInfo.UplinkIX.Temperature == TemperatureType.STANDARD);
            dNonRxNoise = focusLink.Second.LinkReceiverInfo.GetNoiseLevel(commonBlocksInfo.UplinkIX.Temperature == TemperatureType.STANDARD);

            // The receiver is the site opposite the transmitter, so the forward direction uses the
            // Second site's noise and the reverse direction uses the First's.
            dNoise = (bIsForward) ? dNonRxNoise : dFocusRxNoise;

            sTemp = dNoise.ToString("F1");
            largeListBox.Add("Received noise level: ".PadRight(PRINT_PADDING) + sTemp + " dBmW");

            //Better clamp
            double dNow = pathLossInfo.RxSignalLevel - dNoise;
            // Only the upper end is capped. For example, a signal of -40 dBmW over noise of -150
            // dBmW gives 110, which prints as 99.9, while negative ratios print as they are.
            if (dNow > 99.9) dNow = 99.9;
            sTemp = dNow.ToString("F1");
            largeListBox.Add("Net C/(I+N) ratio: ".PadRight(PRINT_PADDING) + sTemp + " dB");

            sTemp = pathLossInfo.RequiredCIN.ToString("F1");
            largeListBox.Add("Required C/(I+N): ".PadRight(PRINT_PADDING) + sTemp + " dB");

            sTemp = flatFadeMargin.ToString("F1");
            largeListBox.Add("Flat fade margin: ".PadRight(PRINT_PADDING) + sTemp + " dB");
            sTemp = netFadeMargin.ToString("F1");
            largeListBox.Add("Net fade margin: ".PadRight(PRINT_PADDING) + sTemp + " dB");
            sTemp = annualFadeOutage.ToString("F1");
            largeListBox.Add("Annual fade outage: ".PadRight(PRINT_PADDING) + sTemp + " Secs");
            sTemp = annualRainOutage.ToString("F1");
            largeListBox.Add("Annual rain outage: ".PadRight(PRINT_PADDING) + sTemp + " Secs");

            double dBigNum;
            // Availability arrives as a fraction. 0.99999 becomes 99.999 and prints with five
            // decimals as "99.99900%".
            dBigNum = percentAvailability * 100;
            sTemp = dBigNum.ToString("F5");
            largeListBox.Add("Percent availability: ".PadRight(PRINT_PADDING) + sTemp + "%");

            sTemp = pathLossInfo.DataRate.ToString("F2");
            largeListBox.Add("Link throughput: ".PadRight(PRINT_PADDING) + sTemp + " Mbps");
            sTemp = pathLossInfo.FresnelZoneClearance.ToString("F1");
            largeListBox.Add("Fresnel zone clearance: ".PadRight(PRINT_PADDING) + sTemp);

            // Shows the table name only when the transmitting site uses adaptive modulation, and
            // dashes otherwise. The label line below comes from the path loss result either way.
            sTemp = cLink.UseAmodTable ? cLink.AmodTableName : "----";
            largeListBox.Add("Adaptive Modulation Table: ".PadRight(PRINT_PADDING) + sTemp);
            sTemp = pathLossInfo.AmodLabel;
            largeListBox.Add("Adaptive Modulation Label: ".PadRight(PRINT_PADDING) + sTemp);

            // ERP is computed as dBi-referenced power. The "i" suffix in the label records that
            // reference.
            txERP = cLink.TXLinkAntennaInfo.CalcMaxERP();
            txERPSpec = "i";
            // When the map preferences show gain in dBd, 2.15 dB is subtracted and the suffix
            // becomes "d". For example, 40.00 ERPi shows as 37.85 ERPd, then converted to the
            // preferred power units.
            if (MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd)
            {
                txERPSpec = "d";
                txERP -= 2.15;
            }
            txERPUnits = MapPrefInfo.GetDisplayPowerAndUnits(MapPrefInfo.PowerDisplayUnits, txERP);
            string tempStr = "Net TX ERP" + txERPSpec + ": ";
            largeListBox.Add(tempStr.PadRight(PRINT_PADDING) + txERPUnits);

            sTemp = pathLossInfo.ExcessPathLoss.ToString("F1");
            largeListBox.Add("Total excess path loss: ".PadRight(PRINT_PADDING) + sTemp + " dB");
            // The obstacle count is the number of clutter path loss entries.
            sTemp = pathLossInfo.ClutterPathLossData.Count.ToString();
            largeListBox.Add("Number of obstacles: ".PadRight(PRINT_PADDING) + sTemp);

            sTemp = pathLossInfo.AtmosphericLoss.ToString("F1");
            largeListBox.Add("Atmospheric absorption loss: ".PadRight(PRINT_PADDING) + sTemp + " dB");
            sTemp = pathLossInfo.ClutterLoss.ToString("F1");
            largeListBox.Add("Clutter loss: ".PadRight(PRINT_PADDING) + sTemp + " dB");

            double dFreqMHZ, dLoss;
            string sLabel;
            dFreqMHZ = cLink.Frequency;
            // The stats path loss is free-space loss at the transmitter frequency over distInKm,
            // plus the excess path loss printed above.
            dLoss = LinkStudyDialog.CalcFreeSpaceLoss(dFreqMHZ, distInKm) + pathLossInfo.ExcessPathLoss;
            sLabel = dLoss.ToString("F2");
            largeListBox.Add("Path loss for stats: ".PadRight(PRINT_PADDING) + sLabel + " dB");

            return largeListBox;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Formats one end of the link. bForTX selects the transmit antenna and adds
        /// transmitter-only lines (frequency, power, ERP); otherwise it uses the receive antenna
        /// and prints the diversity type.
        /// </summary>
        private static List<string> EquipmentData(LinkSiteInfo focusLink, bool bForTX, ProjectedCoordinateSystem projectedCoordSys)
        {
            List<string> largeListBox = new List<string>();
            double temp;
            string tempStr, nonDirLabel;
            // The receive antenna info is cast to AntennaInfo so that both branches of the
            // conditional share one type for antennaInfo.
            var antennaInfo = (bForTX) ? focusLink.TXLinkAntennaInfo : (AntennaInfo)focusLink.RXLinkAntennaInfo;
            // Units are fixed labels. The values are printed as stored, with no conversion.
            string siteElevationUnits = "m";
            string antennaAzimuthUnits = "degs";
            string transmissionLineLengthUnits = "m";
            string transmissionLineLossUnits = "dB";

            largeListBox.Add("\n");
            largeListBox.Add("\n");
            if (bForTX)
            {
                largeListBox.Add("Transmitter data:");
                largeListBox.Add("-----------------");
            }
            else
            {
                largeListBox.Add("Receiver data:");
                largeListBox.Add("--------------");
            }

            // The coordinate lines come from the projected coordinate system, which is given the
            // same padding so they align with the other labels.
            List<string> coordData = projectedCoordSys.DisplayCoords(PRINT_PADDING, focusLink.Latitude, focusLink.Longitude);
            largeListBox.AddRange(coordData);

            temp = focusLink.Elevation;

            tempStr = temp.ToString("F1") + " " + siteElevationUnits;
            largeListBox.Add("Site Elevation: ".PadRight(PRINT_PADDING) + tempStr);

            if (bForTX)
            {
                temp = focusLink.Frequency;
                tempStr = temp.ToString("F4") + " MHz";
                largeListBox.Add("Transmitter frequency: ".PadRight(PRINT_PADDING) + tempStr);
            }

            // Isotropic antennas print a non-directional label and no pattern file. Other types
            // print their type and the pattern file path.
            if (antennaInfo.GetAntennaType() == AntennaInfo.DirectionalType.ISOTROPIC)
            {
                nonDirLabel = "non-directional";
                largeListBox.Add("Antenna type: ".PadRight(PRINT_PADDING) + nonDirLabel);
            }
            else
            {
                // The stored pattern path is untokenized before display.
                var patternDisplayed = PathTokenizer.UntokenizePath(antennaInfo.AntennaPatternFilename, false);
                largeListBox.Add("Antenna type: ".PadRight(PRINT_PADDING) + antennaInfo.AntennaType);
                largeListBox.Add("Antenna pattern file name: ".PadRight(PRINT_PADDING) + patternDisplayed);
            }

            tempStr = antennaInfo.AntennaHeight.ToString("F1");
            largeListBox.Add("Antenna COR height AGL: ".PadRight(PRINT_PADDING) + tempStr + " m");

            // Orientation, beamtilt and beamtilt azimuth all use the same degree unit label.
            tempStr = antennaInfo.AzOrient.ToString("F2") + " " + antennaAzimuthUnits;
            largeListBox.Add("Antenna orientation: ".PadRight(PRINT_PADDING) + tempStr);

            tempStr = antennaInfo.BeamTilt.ToString("F2") + " " + antennaAzimuthUnits;
            largeListBox.Add("Antenna beamtilt: ".PadRight(PRINT_PADDING) + tempStr);

            tempStr = antennaInfo.BeamTiltAz.ToString("F2") + " " + antennaAzimuthUnits;
            largeListBox.Add("Antenna beamtilt azimuth: ".PadRight(PRINT_PADDING) + tempStr);

            tempStr = antennaInfo.Polarization;
            largeListBox.Add("Antenna polarization: ".PadRight(PRINT_PADDING) + tempStr);

            tempStr = antennaInfo.CrossPolarizationRejection.ToString("F2") + " dB";
            largeListBox.Add("Cross polarization rejection: ".PadRight(PRINT_PADDING) + tempStr);

            // Transmit power limits apply to the sending end only. The receiving end shows its
            // diversity type instead.
            if (bForTX)
            {
                tempStr = antennaInfo.MaxTransmitPowerPerChannel.ToString("F2") + " dBW";
                largeListBox.Add("Transmitter power (max): ".PadRight(PRINT_PADDING) + tempStr);
                tempStr = antennaInfo.MinTransmitPowerPerChannel.ToString("F2") + " dBW";
                largeListBox.Add("Transmitter power (min): ".PadRight(PRINT_PADDING) + tempStr);
            }
            else
            {
                tempStr = focusLink.LinkReceiverInfo.DiversityType.ToString();
                largeListBox.Add("Diversity type: ".PadRight(PRINT_PADDING) + tempStr);
            }

            tempStr = antennaInfo.TransLineLength.ToString("F2") + " " + transmissionLineLengthUnits;
            largeListBox.Add("Transmission line length: ".PadRight(PRINT_PADDING) + tempStr);

            tempStr = antennaInfo.TransLineLoss.ToString("F2") + " " + transmissionLineLossUnits;
            largeListBox.Add("Transmission line loss: ".PadRight(PRINT_PADDING) + tempStr);

            // The multiplexer loss field is printed under the label "Circulator loss".
            tempStr = antennaInfo.MultiplexerLoss.ToString("F2") + " dB";
            largeListBox.Add("Circulator loss: ".PadRight(PRINT_PADDING) + tempStr);

            tempStr = antennaInfo.MiscSystemLosses.ToString("F2") + " dB";
            largeListBox.Add("Other system loss: ".PadRight(PRINT_PADDING) + tempStr);

            tempStr = antennaInfo.RadomeLoss.ToString("F2") + " dB";
            largeListBox.Add("Radome loss: ".PadRight(PRINT_PADDING) + tempStr);

            tempStr = antennaInfo.AntennaGain.ToString("F2") + " dBi";
            largeListBox.Add("Maximum antenna gain: ".PadRight(PRINT_PADDING) + tempStr);

            // Unlike the performance list, this ERP is always shown dBi-referenced in dBW,
            // whatever the gain preference.
            if (bForTX)
            {
                tempStr = antennaInfo.CalcMaxERP().ToString("F2") + " dBW";
                largeListBox.Add("Total Transmitted ERPi: ".PadRight(PRINT_PADDING) + tempStr);
            }

            return largeListBox;
        }
        #endregion
    }
}
