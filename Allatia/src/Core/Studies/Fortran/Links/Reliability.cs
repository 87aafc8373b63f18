/*
 * Loads link reliability settings into the dem84 native engine and looks up terrain roughness for
 * them. InitLinkReliabilites is the batch path: it sizes the engine's reliability arrays from the
 * record count, then feeds each LinkReliabilityInfo through InitReliabilityInfo in list order.
 * InitReliabilityInfo turns one record into the engine's codes. For ITU-R 530-10 records with
 * automatic roughness, it can first query GetTerrainRMS and write the result back into the record.
 * Native failures are reported through Error.ReportFtnError and reach callers only as a false
 * return.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using ALLATIA.Core.Link;

namespace ALLATIA.Core.Studies.Fortran.Links
{
    /// <summary>
    /// Holds only static members, and the native entry points are protected, so code outside this
    /// class and its subclasses goes through the public wrappers that return bool.
    /// </summary>
    public class Reliability
    {
        /// <summary>
        /// num_array is the number of reliability records that later InitRel calls index, counting
        /// from one.
        /// </summary>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_reliability_arrays",
                   CallingConvention = CallingConvention.Cdecl)]
        protected static extern void F_InitReliabilityArrays(
           [In]	Int32 num_array,
           [Out] out Int32 error_code);

        /// <summary>
        /// Arguments are matched to the native routine by position, so the managed call below must
        /// follow this list exactly; booleans are sent as 1 or 0 and enums as their integer values.
        /// </summary>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_rel",
                   CallingConvention = CallingConvention.Cdecl)]
        protected static extern void F_InitRel(
            [In] Int32 reliability_index,
            [In] Int32 fade_method_type,
            [In] Int32 prop_cond,
            [In] Int32 terrain_type,
            [In] Single percent_refract_grad,
            [In] Single other_ext_int,
            [In] Single disper_fade_margin,
            [In] Int32 rain_outage_analysis_method,
            [In] StringBuilder rain_region,
            [In] Single c_x_itur_specified_rain_rate,
            [In] Single fade_occurance_factor,
            [In] Single x_ITUR_c_0,
            [In] Single x_ITUR_r_c,
            [In] Int32 use_rain_fade_correction,
            [In] Int32 rain_rate_table,
            [In] Int32 use_alternate_distr_method,
            [In] Int32 alternate_distr_method,
            [In] Single fade_std_dev,
            [In] Int32 itur_method,
            [In] Single itur_roughness,
            [Out] out Int32 errorCode);

        [DllImport("F_dem84.dll", EntryPoint = "c_get_terrain_rms",
                   CallingConvention = CallingConvention.Cdecl)]
        protected static extern void F_GetTerrainRMS(
            [In] Double lat,
            [In] Double lon,
            [Out] out Single roughness,
            [Out] out Int32 error_code);

        public static bool InitReliabilitySize(
            int numArray,
            out int errorCode)
        {
            // Reliability arrays must be sized before any InitRel call; the initial value only
            // matters if the native side never writes the out parameter.
            errorCode = 9292;
            F_InitReliabilityArrays(numArray, out errorCode);
            if (errorCode != 0)
            {
                Error.ReportFtnError("Error occurred while trying to Initialize Reliability:\n",
                    errorCode,
                    true,
                    true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the terrain roughness at one point, widened from Single to double.
        /// </summary>
        public static double GetTerrainRMS(
            double lat,
            double lon,
            out Int32 err)
        {
            Single roughness = 0;
            F_GetTerrainRMS(lat, lon, out roughness, out err);
            // On a native error, roughness is reported as 0 and the caller must check err.
            if (err != 0)
            {
                return 0.0;
            }

            return roughness;
        }

        /// <summary>
        /// Returns false in three cases: a failed roughness lookup, an unrecognised C-factor, or a
        /// nonzero native error code. In the first two cases the engine is not called for this
        /// index.
        /// </summary>
        public static bool InitReliabilityInfo(
            Int32 relIndex,
            LinkReliabilityInfo linkReliabilityInfo,
            bool bUpdateIturRoughness = true)
        {
            int multipathConditionOfPath = 0;
            int errorCode = 0;

            double rms = 0.0;

            // Roughness is looked up only when the auto flag equals exactly 1 and fade analysis is
            // ITU-R 530-10; every other record keeps its stored IturRoughness.
            if (linkReliabilityInfo.IturAutoCalcRoughness == 1 && 
                linkReliabilityInfo.FadeOutageAnalysisMethod == LinkReliabilityInfo.FadeOutageAnalysisMethodType.ITUR_530_10)
            {
                // When this flag is false, the stored roughness is passed through unchanged, so no
                // terrain lookup is made.
                if (bUpdateIturRoughness)
                {
                    rms = GetTerrainRMS(linkReliabilityInfo.GetIturAutoLat(),
                        linkReliabilityInfo.GetIturAutoLon(),
                        out errorCode);
                    if (errorCode != 0)
                    {
                        Error.ReportFtnError("Error calculating surface roughness:\n",
                            errorCode,
                            true,
                            true);
                        return false;
                    }
                    // Writes the new roughness into the caller's record, so a later call with
                    // bUpdateIturRoughness false, such as the one InitLinkReliabilites makes,
                    // sends this stored value.
                    linkReliabilityInfo.IturRoughness = rms;
                }
            }

            // The C-factor is mapped to the engine's 1 to 5 multipath codes, and it must match one
            // of these exact values. Any other value shows a message box and skips the native
            // call.
            if (linkReliabilityInfo.CFactor == 1.0)
            {
                multipathConditionOfPath = 1;
            }
            else if (linkReliabilityInfo.CFactor == 2.0)
            {
                multipathConditionOfPath = 2;
            }
            else if (linkReliabilityInfo.CFactor == 4.0)
            {
                multipathConditionOfPath = 3;
            }
            else if (linkReliabilityInfo.CFactor == 6.0)
            {
                multipathConditionOfPath = 4;
            }
            else if (linkReliabilityInfo.CFactor == 0.25)
            {
                multipathConditionOfPath = 5;
            }
            else
            {
                // Unlike the other failures, this one is shown in a dialog instead of going
                // through Error.ReportFtnError.
                System.Windows.Forms.MessageBox.Show(
                    "Invalid C-Factor",
                    "Error");
                return false;
            }

            // The rain region is fixed at two characters: a single letter is padded with a space.
            // The capacity of 2 also makes Append throw for longer input.
            StringBuilder rainRegion = new StringBuilder(2,2);
            // Example: region "K" becomes "K " after padding, while "KA" is passed unchanged.
            rainRegion.Append(linkReliabilityInfo.RainRegion);
            if (rainRegion.Length == 1)
            {
                rainRegion.Append(' ');
            }

            // The stored ITU-R method is sent one higher, so a stored 0 reaches the engine as 1.
            // The roughness sent is either the value just looked up or the one already in the
            // record.
            F_InitRel(
                relIndex,
                (int)linkReliabilityInfo.FadeOutageAnalysisMethod,
                multipathConditionOfPath,
                (int)linkReliabilityInfo.PathRegionType,
                (Single)linkReliabilityInfo.PercentRefractGrad,
                (Single)linkReliabilityInfo.OtherExtInterf,
                (Single)linkReliabilityInfo.DispFadeMargin,
                (int)linkReliabilityInfo.RainOutageAnalysisMethod,
                rainRegion,
                (Single)linkReliabilityInfo.IturSpecifiedRainRate,
                (Single)linkReliabilityInfo.FadeOccurenceFactor,
                (Single)linkReliabilityInfo.AntennaHeightCoeffecient,
                (Single)linkReliabilityInfo.FractionOverWater,
                linkReliabilityInfo.UseCorrelatedRainFadeAnalysis ? 1 : 0,
                (int)linkReliabilityInfo.RainRateData,
                linkReliabilityInfo.UseAlternateDistribution ? 1 : 0,
                (int)linkReliabilityInfo.AltFadeDistribution,
                (Single)linkReliabilityInfo.FixedStdDev,
                linkReliabilityInfo.IturIturMethod + 1,
                (Single)linkReliabilityInfo.IturRoughness,
                out errorCode);

            // Only an error code of exactly 0 counts as success; any other code is reported and
            // the method returns false.
            if (errorCode == 0)
            {
                return true;
            }
            else
            {
                Error.ReportFtnError("Error occurred while trying to initialize reliability:\n",
                    errorCode,
                    true,
                    true);
                return false;
            }
        }

        /// <summary>
        /// An empty list still sizes the engine arrays with 0, and then returns true without
        /// loading any record, as long as the sizing call reports no error.
        /// </summary>
        public static bool InitLinkReliabilites(LinkReliabilityInfos lri)
        {
            int numArray = lri.Count;
            int errorCode = 9807;
            bool inited = InitReliabilitySize(
                numArray,
                out errorCode);

            if (!inited)
            {
                return false;
            }

            // Reliability indexes passed to the engine are one-based. Roughness is not
            // recalculated here. A failed entry stops the loop and the method returns false.
            for (int linkIndex = 0; linkIndex < numArray; ++linkIndex)
            {
                LinkReliabilityInfo linkReliabilityInfo = lri[linkIndex];
                // Passing false keeps each record's stored IturRoughness, so the batch makes no
                // terrain lookups. Example: the record at linkIndex 2 is loaded as engine index 3.
                bool ok = InitReliabilityInfo(linkIndex + 1, linkReliabilityInfo, false);

                if (!ok)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
