/*
 * Prepares radio link data for a native link-study library and keeps small side files for each
 * link's terrain path profile. InitLinkInfoList is the entry point for loading links. It first
 * sizes the native arrays, then initializes the shared common blocks, then sends each link twice
 * as numbered directed records: an odd forward record and the even reverse record after it.
 * TerrainPathRebuild builds the path profile for a single link, loading the native library only
 * for propagation models the managed signal code does not support. It then writes a
 * comma-separated annex file beside the profile. The other annex helpers read and rewrite that
 * file, including the received signal level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using ALLATIA.Util;
using ALLATIA.Core.PropModel;
using ALLATIA.Core.SystemInfo;
using allatia.geoMap;
using ALLATIA.Core.Link;
using ALLATIA.Core.Link.Group;

namespace ALLATIA.Core.Studies.Fortran.Links
{
    public class Link
    {
        /// <summary>
        /// Sets the native array sizes. InitLinkInfoList calls this through SetLinkArraySizes
        /// before any link record or group is sent, and treats a nonzero errorCode as failure.
        /// </summary>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_link_array_sizes",
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_InitLinkArraySizes(
            [In] Int32 numOfLinks,
            [In] Int32 maxNumChannelsPerLink,
            [Out] out Int32 errorCode);

        /// <summary>
        /// Called once per directed record, with the same 1-based record number that was just
        /// passed to F_InitLinkData.
        /// </summary>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_link_groups",
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_InitLinkGroups(
            [In]	Int32		numberOfLink,
            [In]	Int32		numberGroupsWithThisLinkActive,
            [In]	Int32[]		groupIDs,
            [In]	Int32[]		activeKey,
            [Out]	out Int32	errorCode);

        /// <summary>
        /// Parameters are matched to the native routine by position, so the argument order in
        /// InitLinkInfo must follow this list exactly; strings are passed as StringBuilder.
        /// </summary>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_link_data",
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_InitLinkData(
            [In] Int32 link_number,
            [In] StringBuilder tx_id,
            [In] StringBuilder rx_id,
            [In] double tx_latitude,  // DEGREES
            [In] double tx_longitude, // DEGREES
            [In] double rx_latitude,  // DEGREES
            [In] double rx_longitude, // DEGREES
            [In] Int32 link_status,   // 1 = focus link
            [In] StringBuilder tx_site_name,
            [In] StringBuilder rx_site_name,
            [In] Single tx_site_elevation, // in meters
            [In] Single tx_antenna_height, // in meters
            [In] Int32 tx_antenna_type,    // ISOTROPIC(0), USER_DEFINED(1), OMNI_DIRECTIONAL(2)
            [In] Single point_increment_distance, // in meters
            [In] Single tx_frequency,
            [In] Int32 polarization,  // POL_TYPE_UNDEFINED(0), POL_TYPE_VERTICAL(1), POL_TYPE_HORIZONTAL(2)
            [In] Single tx_line_length,
            [In] Single tx_line_loss,
            [In] Single tx_power,   // in dBm  per carrier
            [In] Single tx_circulator_loss,
            [In] Single tx_misc_system_loss,
            [In] Single tx_radome_loss,
            [In] Single tx_antenna_gain,    // Includes Insertion loss
            [In] StringBuilder tx_antenna_filename,
            [In] Single rx_site_elevation,  // in meters
            [In] Single rx_antenna_height,  // in meters
            [In] Single rx_line_length,     // in meters
            [In] Single rx_line_loss,       // Line or Guide loss
            [In] Single rx_threshold,       // Receiver threshold level (dBm)
            [In] Single rx_circulator_loss,
            [In] Single rx_misc_system_loss,
            [In] Single rx_radome_loss,
            [In] Single rx_antenna_gain,    // Includes Insertion Loss Pointing Loss
            [In] StringBuilder rx_antenna_filename,
            [In] Int32 rx_antenna_type,             // 0 = isotropic, 1 = User, 2 = Omni
            [In] Int32 group_no,            // This link's  group
            [In] Int32 total_number_of_links, // "List_Size" = 2 * number of links
            [In] Int32 link_diversity,       // NO_DIVERSITY, FREQUENCY_DIVERSITY
            [In] Single diversity_antenna_spacing,
            [In] Int32 link_reliablity_method,
            [In] Single diversity_antenna_gain,    // Effective echo while in diversity mode
            [In] Single tx_link_cross_pol_rej, // dB specified cross pol rejection of transmitter
            [In] Single rx_link_cross_pol_rej, // dB specified cross pol rejection of result antenna
            [In] Single rx_link_noise_figure,
            [In] Single rx_link_eff_noise_bw,
            [In] Single rx_link_rqd_C_IN_ratio,
            [In] Int32 no_of_link_channels,
            [In] Int32[] link_channels,
            [In] Int32 tx_link_PSD_file_code,
            [In] Int32 rx_link_filter_file_code,
            [In] Single tx_power_min,   // improves multi link analysis speed
            [In] Single rx_link_adj_channel_rejection,
            [In] Single tx_antenna_az_orient,   // antenna az and tilt patterns are considered in terrain screening for
            [In] Single tx_antenna_beam_tilt,   // multiple assignment links -- likely applies to other multilink projects also -- at least those built from
            [In] Single tx_antenna_beam_tilt_az,    // allatiaLschedParladder solutions
            [In] Single rx_antenna_az_orient,
            [In] Single rx_antenna_beam_tilt,
            [In] Single rx_antenna_beam_tilt_az,
            [In] StringBuilder link_tx_model_name,
            [In] StringBuilder link_rx_model_name,
            [In] Int32 c_amod_table_index_tx,
            [In] Int32 c_link_mimo_index_tx);  // supporting MIMO

        [DllImport("F_dem84.dll", EntryPoint = "c_get_link_terrain_data",
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_GetLinkTerrainData(
            [In] Int32 link_number,
            [In] Int32 status,
            [Out] out Int32 error_code);

        [DllImport("F_dem84.dll", EntryPoint = "c_make_link_study_report",
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_MakeLinkStudyReport(
            [In] Int32 link_number,
            [In] StringBuilder filename,
            [Out] out Int32 error_code);

        [DllImport("F_dem84.dll", EntryPoint = "c_reliability_calc",
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_RealiabilityCalc(
            [In] Int32 num_focus_link,
            [In] Single c_rx_signal_lvl,   // dBm
            [In] Single c_required_cin,    // db
            [Out] out Single c_flat_fade_margin, // dB
            [Out] out Single c_fade_margin,     // dB
            [Out] out Single c_fade_outage_time, // %
            [Out] out Single c_rain_outage_time, //  %
            [Out] out Single c_total_reliability, // %
            [Out] out Int32 error_code);

        /// <summary>
        /// Receives the 1-based group number looked up in SetLinkStudyGroup.
        /// </summary>
        [DllImport("F_dem84.dll", EntryPoint = "c_set_link_study_groups",
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_SetLinkStudyGroups(
            [In] Int32 group);

        [DllImport("F_dem84.dll", EntryPoint = "c_multi_link_interference_study",
                   CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_MultiLinkInterferenceStudy(
            [In] Int32 c_ky_use_link_apc,
            [In] Int32 c_ky_link_apc_objective_type,
            [In] Single c_apc_link_obj_percentage,
            [In] Single c_apc_link_fade_margin_objective,
            [In] Int32 c_ky_do_single_link_study,
            [In] Int32 c_ns_link_to_study,
            [In] Int32 report_type,
            [In] StringBuilder c_cons_pnt_chan_plan_template_file,
            [In] StringBuilder link_performance_file,
            [Out] out Int32 error_code);

        private static bool InitLinkArraySizes(int numOfLinks, int maxNumChannelsPerLink, out int errorCode)
        {
            // The values of the array size control the size of the arrays in the fortran dem84 dll.
            F_InitLinkArraySizes(numOfLinks, maxNumChannelsPerLink, out errorCode);
            // Any code other than 0 is reported through Error.ReportFtnError, and the false result
            // makes InitLinkInfoList stop before common blocks or link data are sent.
            if (errorCode != 0)
            {
                Error.ReportFtnError("Error occurred in init of link array sizes:\n", errorCode, true, true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Scans all links for the largest channel set at either end, then requests twice as many
        /// records as links, because each link is sent once per direction. Example: three links
        /// whose end channel sets hold (4,2), (1,6) and (3,3) channels give 6 records with 6
        /// channels each. An empty list requests 0 and 0.
        /// </summary>
        private static bool SetLinkArraySizes(LinkInfoList linkInfoList)
        {
            int totalSiteCount = 0;
            int maxChannelCountPerLink = 0;

            int linkCount = 0;
            while (linkCount < linkInfoList.Count())
            {
                LinkInfo linkInfo = linkInfoList[linkCount];

                int maxChannelCountInThisLink = Math.Max(
                    linkInfo.Second.ChannelInfo.ChannelSet.Count(),
                    linkInfo.First.ChannelInfo.ChannelSet.Count());

                maxChannelCountPerLink = Math.Max(maxChannelCountPerLink, maxChannelCountInThisLink);
                
                linkCount++;
                // Advances in step with linkCount, so it ends equal to the number of links, not
                // the number of sites.
                totalSiteCount++;
            }

            // The preset value is replaced by the out value from the native call.
            Int32 errorCode = 9811;
            return InitLinkArraySizes(2 * totalSiteCount, maxChannelCountPerLink, out errorCode);
        }

        public static bool SetLinkStudyGroup(
            LinkGroups linkGroups,
            string linkName)
        {
            // Any number below 1 counts as no group: the native library is not told, and false is
            // returned.
            int linkGroupNo = linkGroups.GetOneBasedLinkGroupNumber(linkName);
            if (linkGroupNo < 1)
            {
                return false;
            }

            F_SetLinkStudyGroups(linkGroupNo);
            return true;
        }

        /// <summary>
        /// Sends one directed record. linkCount here is the 1-based record number, and list_size is
        /// the total record count. Odd numbers, which are the forward records from
        /// InitLinkInfoList, use First as transmitter; even numbers use Second. The antenna angles
        /// are derived exactly as in GetAntAzTiltOrient.
        /// </summary>
        private static void InitLinkInfo(
            LinkInfo theLink,
            Int32 linkCount,
            Int32 list_size,
            LinkReliabilityInfos linkRelInfos,
            LinkGroups linkGroups)
        {
            double txAz = 0.0;
            double txTilt = 0.0;
            double txOrient = 0.0;
            double rxAz = 0.0;
            double rxTilt = 0.0;
            double rxOrient = 0.0;

            double dist1;
            double dist2;

            // Example: the first link becomes record 1 (First transmits to Second) and record 2
            // (Second transmits to First).
            LinkSiteInfo tx = (linkCount % 2 == 0) ? theLink.Second : theLink.First;
            LinkSiteInfo rx = (linkCount % 2 == 0) ? theLink.First : theLink.Second;

            // With auto tilt, the great-circle bearing to the receiver is both orientation and
            // azimuth. The tilt is the angle of the height difference between antenna tops (site
            // elevation plus antenna height) over the distance scaled by 1000. Example:
            // transmitter 100+20, receiver 150+30, distance 3 gives atan2(60, 3000), about 1.15
            // degrees; the tilt is negative when the receiver is lower.
            if (tx.TXLinkAntennaInfo.UseAutoTilt)
            {
                dist2 = 0.0;
                SphereUtils.GetBearingAndDistance_ALLATIA_Radius(tx.Latitude, tx.Longitude, rx.Latitude, rx.Longitude, out txOrient, out dist2);
                txTilt = Math.Atan2(
                    rx.Elevation + rx.RXLinkAntennaInfo.AntennaHeight - (tx.Elevation + tx.TXLinkAntennaInfo.AntennaHeight),
                    1000 * dist2) * (180.0 / Math.PI);
                txAz = txOrient;
            }
            else
            {
                // Manual settings: the azimuth used for the tilt is BeamTiltAz only when
                // RotateAntenna is set, otherwise it follows the orientation.
                txOrient = tx.TXLinkAntennaInfo.AzOrient;
                txTilt = tx.TXLinkAntennaInfo.BeamTilt;
                txAz = tx.TXLinkAntennaInfo.RotateAntenna ? tx.TXLinkAntennaInfo.BeamTiltAz : txOrient;
            }
            // Mirrors the transmitter case: bearing from receiver back to transmitter, with the
            // height difference reversed, so the two auto tilts have opposite signs.
            if (rx.RXLinkAntennaInfo.UseAutoTilt)
            {
                dist1 = 0.0;
                SphereUtils.GetBearingAndDistance_ALLATIA_Radius(rx.Latitude, rx.Longitude, tx.Latitude, tx.Longitude, out rxOrient, out dist1);
                rxTilt = Math.Atan2(
                    tx.Elevation + tx.TXLinkAntennaInfo.AntennaHeight - (rx.Elevation + rx.RXLinkAntennaInfo.AntennaHeight),
                    1000 * dist1) * (180.0 / Math.PI);
                rxAz = rxOrient;
            }
            else
            {
                rxOrient = rx.RXLinkAntennaInfo.AzOrient;
                rxTilt = rx.RXLinkAntennaInfo.BeamTilt;
                rxAz = rx.RXLinkAntennaInfo.RotateAntenna ? rx.RXLinkAntennaInfo.BeamTiltAz : rxOrient;
            }

            // Channel numbers come only from the transmitting end. They are widened from short to
            // int for the native array, and their count is passed alongside.
            int[] channelIds = new int[tx.ChannelInfo.ChannelSet.Count];
            int i = 0;
            foreach (short channelId in tx.ChannelInfo.ChannelSet)
            {
                channelIds[i] = channelId;
                i++;
            }

            string reliabilityName = rx.LinkReceiverInfo.LinkReliabilityName;
            // The native side takes a 1-based reliability method number, so the zero-based index
            // is incremented.
            int one_based_index = linkRelInfos.GetZeroIndexFromLinkReliabilityName(reliabilityName);
            ++one_based_index;

            int amodTableIndex = AmodTableMapper.AmodTableIndex(tx.AmodTableName);
            if (!tx.UseAmodTable) // if link uses default table, tell F_link (very different from single path C_Amod_Prof_Data/C_Table_Index)
            {
                amodTableIndex = -99;  // false to F_Link
            }

            // The ini file is read again on every record. AntennaPatternDir is set before either
            // pattern file name is untokenized, first to the raw setting and then to its
            // untokenized form.
            var iniParser = new IniParser(
                Path.Combine(
                    DataPath.CommonDir, 
                    "config", 
                    "allatia.ini"));
            var antennaPatternPath = iniParser.GetSetting("FolderPaths", "ANTENNAEPATTERNFOLDER");
            PathTokenizer.AntennaPatternDir = antennaPatternPath;
            PathTokenizer.AntennaPatternDir = PathTokenizer.UntokenizePath(antennaPatternPath, false);
            string txAntennaPatternPath =
                PathTokenizer.UntokenizePath(tx.TXLinkAntennaInfo.AntennaPatternFilename, false);
            string rxAntennaPatternPath =
                PathTokenizer.UntokenizePath(rx.RXLinkAntennaInfo.AntennaPatternFilename, false);
            // link_status is 1 when the direction of this record is active: even records ask about
            // the reverse direction, odd records about the forward one.
            F_InitLinkData(
                linkCount,
                new StringBuilder(tx.ID),
                new StringBuilder(rx.ID),
                tx.Latitude,
                tx.Longitude,
                rx.Latitude,
                rx.Longitude,
                linkCount % 2 == 0 ?
                    (linkGroups.IsReverseActive(theLink) ? 1 : 0) :
                    (linkGroups.IsForwardActive(theLink) ? 1 : 0),
                new StringBuilder(tx.Name),
                new StringBuilder(rx.Name),
                (Single)tx.Elevation,
                (Single)tx.TXLinkAntennaInfo.AntennaHeight,
                (int)tx.TXLinkAntennaInfo.GetAntennaType(),
                (Single)tx.StudyPointSpacing,
                (Single)tx.Frequency,
                (int)tx.TXLinkAntennaInfo.GetPolarizationType(),
                (Single)tx.TXLinkAntennaInfo.TransLineLength,
                (Single)tx.TXLinkAntennaInfo.TransLineLoss,
                (Single)tx.TXLinkAntennaInfo.MaxTransmitPowerPerChannel,
                (Single)tx.TXLinkAntennaInfo.MultiplexerLoss, // circulator loss,
                (Single)tx.TXLinkAntennaInfo.MiscSystemLosses,
                (Single)tx.TXLinkAntennaInfo.RadomeLoss,
                (Single)tx.TXLinkAntennaInfo.AntennaGain,
                new StringBuilder(txAntennaPatternPath),
                (Single)rx.Elevation,
                (Single)rx.RXLinkAntennaInfo.AntennaHeight,
                (Single)rx.RXLinkAntennaInfo.TransLineLength,
                (Single)rx.RXLinkAntennaInfo.TransLineLoss,
                (Single)rx.RXLinkAntennaInfo.MaxTransmitPowerPerChannel,
                (Single)rx.RXLinkAntennaInfo.MultiplexerLoss, // circulator loss,
                (Single)rx.RXLinkAntennaInfo.MiscSystemLosses,
                (Single)rx.RXLinkAntennaInfo.RadomeLoss,
                (Single)rx.RXLinkAntennaInfo.AntennaGain,
                new StringBuilder(rxAntennaPatternPath),
                (int)rx.RXLinkAntennaInfo.GetAntennaType(),
                (int)tx.PropagationGroup,
                list_size,
                (int)rx.LinkReceiverInfo.GetDiversityType(),
                (Single)rx.LinkReceiverInfo.DiversitySpacing,
                one_based_index,
                (Single)rx.LinkReceiverInfo.EffectiveDiversityGain,
                (Single)tx.TXLinkAntennaInfo.CrossPolarizationRejection,
                (Single)rx.RXLinkAntennaInfo.CrossPolarizationRejection,
                (Single)rx.LinkReceiverInfo.SystemNoiseFigure,
                (Single)rx.LinkReceiverInfo.EffNoiseBandwidth,
                (Single)rx.LinkReceiverInfo.RequiredServiceCIN_Ratio,
                tx.ChannelInfo.ChannelSet.Count,
                channelIds.ToArray(),
                (Int32)tx.TXLinkAntennaInfo.PowerSpectralDensityFileCode,
                rx.LinkReceiverInfo.FilterFileCode,
                (Single)tx.TXLinkAntennaInfo.MinTransmitPowerPerChannel,
                (Single)rx.LinkReceiverInfo.AdjacentChannelRejection, // avoids multiple calls to apply filter file later
                (Single)txOrient,
                (Single)txTilt,
                (Single)txAz,
                (Single)rxOrient,
                (Single)rxTilt,
                (Single)rxAz,
                new StringBuilder(tx.TXLinkAntennaInfo.TxRxType),
                new StringBuilder(rx.RXLinkAntennaInfo.TxRxType), // stored in antenna info!
                amodTableIndex,
                (Int32)tx.GetMimoTypeAndSize()); // supporting MIMO
        }

        /// <summary>
        /// Passed to TerrainPathRebuild. Only FORCE_REBUILD changes its behaviour there, by
        /// deleting the cached .link file first.
        /// </summary>
        public enum RebuildStatus
        {
            AUTO_REBUILD = 0,
            FORCE_REBUILD = 1,
            FORCE_SIGNAL_RECALC_ONLY = 2
        }

        /// <summary>
        /// calculate TX and RX actual antenna azimuth, tilt, and orientation in the form of a class LinkAntennaAzTiltOrient
        /// </summary>
        public static LinkAntennaAzTiltOrient GetAntAzTiltOrient(LinkInfo theLink, Int32 linkCount)
        {
            // Uses the same record-number parity and angle formulas as InitLinkInfo. For a given
            // record it therefore returns the angles that were sent to the native library, so a
            // change to one method must be made in both.
            double txAz = 0.0;
            double txTilt = 0.0;
            double txOrient = 0.0;
            double rxAz = 0.0;
            double rxTilt = 0.0;
            double rxOrient = 0.0;

            double dist1;
            double dist2;

            // linkCount is a 1-based record number: odd makes First the transmitter, even makes
            // Second the transmitter.
            LinkSiteInfo tx = (linkCount % 2 == 0) ? theLink.Second : theLink.First;
            LinkSiteInfo rx = (linkCount % 2 == 0) ? theLink.First : theLink.Second;

            if (tx.TXLinkAntennaInfo.UseAutoTilt)
            {
                dist2 = 0.0;
                SphereUtils.GetBearingAndDistance_ALLATIA_Radius(tx.Latitude, tx.Longitude, rx.Latitude, rx.Longitude, out txOrient, out dist2);
                txTilt = Math.Atan2(
                    rx.Elevation + rx.RXLinkAntennaInfo.AntennaHeight - (tx.Elevation + tx.TXLinkAntennaInfo.AntennaHeight),
                    1000 * dist2) * (180.0 / Math.PI);
                txAz = txOrient;
            }
            else
            {
                txOrient = tx.TXLinkAntennaInfo.AzOrient;
                txTilt = tx.TXLinkAntennaInfo.BeamTilt;
                txAz = tx.TXLinkAntennaInfo.RotateAntenna ? tx.TXLinkAntennaInfo.BeamTiltAz : txOrient;
            }
            if (rx.RXLinkAntennaInfo.UseAutoTilt)
            {
                dist1 = 0.0;
                SphereUtils.GetBearingAndDistance_ALLATIA_Radius(rx.Latitude, rx.Longitude, tx.Latitude, tx.Longitude, out rxOrient, out dist1);
                rxTilt = Math.Atan2(
                    tx.Elevation + tx.TXLinkAntennaInfo.AntennaHeight - (rx.Elevation + rx.RXLinkAntennaInfo.AntennaHeight),
                    1000 * dist1) * (180.0 / Math.PI);
                rxAz = rxOrient;
            }
            else
            {
                rxOrient = rx.RXLinkAntennaInfo.AzOrient;
                rxTilt = rx.RXLinkAntennaInfo.BeamTilt;
                rxAz = rx.RXLinkAntennaInfo.RotateAntenna ? rx.RXLinkAntennaInfo.BeamTiltAz : rxOrient;
            }

            // Constructor order is azimuth, tilt, orientation for the transmitter, then the same
            // three for the receiver.
            return new LinkAntennaAzTiltOrient(txAz, txTilt, txOrient, rxAz, rxTilt, rxOrient);
        }

        /// <summary>
        /// Order matters: array sizes first, then common blocks, then records 1 to 2N with their
        /// group data. Returns false at the first native error, leaving the records already sent in
        /// place.
        /// </summary>
        public static bool InitLinkInfoList(
            LinkInfoList linkInfoList,
            LinkGroups linkGroups,
            LinkReliabilityInfos linkRelInfos,
            Global.CommonBlocksInfo commonBlocksInfo)
        {
            if (!SetLinkArraySizes(linkInfoList))
            {
                return false;
            }

            // Since this is the first call into the dem84, we init common blocks here. 
            Global.InitFortranCommonBlocksNew(commonBlocksInfo);

            // These arrays are sized by the number of link groups and reused for every link.
            // GetGroupsAndActivitiesForALink receives them, and its return value is sent as the
            // number of entries to read.
            int numOfLinks = linkGroups.Count;
            int[] activeKeys = new int[numOfLinks];
            int[] tmpGroupIDs = new int[numOfLinks];
            int[] tmpActiveKeys = new int[numOfLinks];

            int linkCountBase1 = 1;
            int linkCount = 0;
            while (linkCount < linkInfoList.Count())
            {
                LinkInfo linkInfo = linkInfoList[linkCount];

                //Normal direction
                InitLinkInfo(
                    linkInfo,
                    linkCountBase1,
                    2 * linkInfoList.Count(),
                    linkRelInfos,
                    linkGroups);

                // Computed once per link and reused for both the forward and the reverse record.
                var numberGroupsWithThisLinkActive =
                    linkGroups.GetGroupsAndActivitiesForALink(linkInfo, activeKeys, tmpGroupIDs, tmpActiveKeys);

                //Give DEM84 our (updated) group information
                Int32 errorCode = 9812;
                // The forward record receives activeKeys and tmpGroupIDs; the reverse record below
                // receives activeKeys and tmpActiveKeys. ToArray sends copies of the arrays.
                F_InitLinkGroups(
                    linkCountBase1,
                    numberGroupsWithThisLinkActive,
                    activeKeys.ToArray(),
                    tmpGroupIDs.ToArray(),
                    out errorCode);
                if (errorCode != 0)
                {
                    Error.ReportFtnError("Initialization of LinkGroupData:\n", errorCode, true, true);
                    return false;
                }
                // Moves to the next even number, so the reverse record directly follows its
                // forward record.
                ++linkCountBase1;

                //Reverse direction
                InitLinkInfo(
                    linkInfo,
                    linkCountBase1,
                    2 * linkInfoList.Count(),
                    linkRelInfos,
                    linkGroups);
                F_InitLinkGroups(
                    linkCountBase1,
                    numberGroupsWithThisLinkActive,
                    activeKeys.ToArray(),
                    tmpActiveKeys.ToArray(),
                    out errorCode);
                if (errorCode != 0)
                {
                    Error.ReportFtnError("Initialization of LinkGroupData:\n", errorCode, true, true);
                    return false;
                }

                // linkCount indexes the managed list and linkCountBase1 numbers the native
                // records. After N links the record counter is 2N+1.
                ++linkCount;
                ++linkCountBase1;
            }

            return true;
        }

        /// <summary>
        /// Returns an empty string on success, or an error message. On any exception, the .link
        /// file is deleted so no partial profile remains, and pathProfile stays null unless the
        /// profile run has already returned.
        /// </summary>
        public static string TerrainPathRebuild(
            RebuildStatus rebuild_status,
            LinkInfo linkInfo,
            LinkGroups linkGroups,
            LinkReliabilityInfos linkReliabilityInfos,
            Global.CommonBlocksInfo commonBlocksInfo,
            out allatia.pathProfile.PathProfile pathProfile)
        {
            string status_str = "";
            pathProfile = null;

            string linkName;
            // The .link path sits in the project's trn folder and is named after the transmitter
            // and receiver IDs of the focused direction.
            string trnFilePath = GetTerrainPathFileName(linkInfo, ".link", out linkName);

            // A one-element list lets GetFocusLink and InitLinkInfoList work on this link alone,
            // which becomes native records 1 and 2.
            LinkInfoList linkInfoList = new LinkInfoList();
            linkInfoList.Add(linkInfo);

            try
            {
                string projectDir = DataPath.GetProjectDir();

                LinkInfo inputLink = linkInfoList.GetFocusLink();
                // Other rebuild statuses leave an existing profile file in place.
                if (rebuild_status == Link.RebuildStatus.FORCE_REBUILD)
                {
                    // check if the file exists
                    if (File.Exists(trnFilePath))
                    {
                        // if it does exist, delete it/recreate it
                        File.Delete(trnFilePath);
                    }
                }

                // Here the direction comes from the link's focus flag, not from a record-number
                // parity.
                LinkSiteInfo tx = inputLink.IsReverseFocused() ? inputLink.Second : inputLink.First;
                LinkSiteInfo rx = !inputLink.IsReverseFocused() ? inputLink.Second : inputLink.First;

                // PropagationGroup is 1-based and PropModels is indexed from zero; group 1 maps to
                // entry 0.
                Int32 propGroup = (Int32)tx.PropagationGroup - 1;

                string attnFilePath = commonBlocksInfo.PropModels[propGroup].GcattnFile;

                // When no attenuation file is named, the singleton is not re-initialized, and
                // whatever table it already holds is passed to the profile run.
                if (attnFilePath.Length > 0)
                {
                    allatia.gcvrAttn.Singleton.InitSingleton(attnFilePath);
                }

                allatia.gcvrAttn.GcvrAttnTable gcvrAttnTable = allatia.gcvrAttn.Singleton.GcvrAttnTable;

                bool useStrDB;

                allatia.propModel.PropGroup propGroupObj = allatia.propModel.Singleton_PropGroup.Get((int)tx.PropagationGroup);

                if (!allatia.propBasics.ext.PropModelType_Extension.supportedByAllatiaCsSignal(propGroupObj.propModelType))
                {
                    // let Fortran DEM84 handle the path profile of old propagation models ...
                    InitLinkInfoList(linkInfoList, linkGroups, linkReliabilityInfos, commonBlocksInfo);
                }

                // Both endpoints, their IDs and the transmitter's point spacing drive the profile.
                // The ground cover and street database switches come from the propagation group.
                pathProfile = allatia.pathProfile.LinkStudyTrn.Run(projectDir, tx.Latitude, tx.Longitude, tx.ID, rx.Latitude, rx.Longitude, rx.ID,
                    tx.StudyPointSpacing, true /* always replaceSPlat */, propGroupObj.useGroundCoverDB(), propGroupObj.ky_use_strtDB, false /* not P452 WinTry3 */,
                    gcvrAttnTable, out useStrDB);

                // Written only after the profile run returns, under the same base name with the
                // .annex extension.
                string annexLinkName;
                string annexFilePath = GetTerrainPathFileName(inputLink, ".annex", out annexLinkName);
                CreatePathProfileAnnexFile(annexFilePath, commonBlocksInfo.PropModels[propGroup]);
            }

            catch (Exception e)
            {
                // Exceptions from the annex file write also land here and delete the profile file.
                status_str = "GetLinkTerrainData fails with error " + e.ToString();

                // if the file exists, delete it
                if (File.Exists(trnFilePath))
                {
                    File.Delete(trnFilePath);
                }
            }

            return status_str;
        }

        /// <summary>
        /// Always replaces the file. The format is a version header, lines starting with '#' as
        /// comments, then one key,value pair per line. RxSignalLevel is written as double.MaxValue,
        /// which GetRxSignalLevelFromAnnexFile treats as unset by comparing string forms.
        /// </summary>
        public static void CreatePathProfileAnnexFile(string annexFileName, ALLATIA.Core.PropModel.PropModel propModel)
        {
            if (File.Exists(annexFileName))
            {
                File.Delete(annexFileName);
            }
            using (var sw = new StreamWriter(annexFileName))
            {
                sw.WriteLine("PATH_PROFILE_ANNEX_V100");
                sw.WriteLine("# Generated: " + DateTime.Now);
                sw.WriteLine("#");
                sw.WriteLine("InclClutterHeight," + propModel.InclClutterHeight);
                sw.WriteLine("UseClutterPassThroughLoss," + propModel.UseClutterPassThroughLoss);
                sw.WriteLine("RxSignalLevel," + double.MaxValue); // maxValue means not set
                sw.Close();
            }
        }

        /// <summary>
        /// Returns an empty dictionary when the file is missing or the header does not match. Only
        /// lines that split into exactly two parts are kept. A repeated key makes Dictionary.Add
        /// throw, and an empty file makes header null, so StartsWith throws.
        /// </summary>
        public static void ReadPathProfileAnnexFile(string annexFileName, out Dictionary<string, string> annexParmas)
        {
            annexParmas = new Dictionary<string, string>();
            if (File.Exists(annexFileName))
            {
                using (var sr = new StreamReader(annexFileName))
                {
                    string header = sr.ReadLine();

                    if (header.StartsWith("PATH_PROFILE_ANNEX_V100"))
                    {
                        while (!sr.EndOfStream)
                        {
                            string line = sr.ReadLine();
                            if (!line.StartsWith("#")) // ignore all comments
                            {
                                var keyvalue = line.Split(new Char[] { ',' });
                                // A value containing a comma is dropped; for example, "a,b,c"
                                // splits into three parts.
                                if (keyvalue.Length == 2)
                                {
                                    annexParmas.Add(keyvalue[0], keyvalue[1]);
                                }
                            }
                        }
                    }
                    sr.Close();
                }
            }        
        }

        /// <summary>
        /// Rewrites the file with the same header that ReadPathProfileAnnexFile checks, trimming
        /// keys and values. A key beginning with '#' would be skipped as a comment when read back.
        /// </summary>
        public static void WritePathProfileAnnexFile(string annexFileName, Dictionary<string, string> annexParmas)
        {
            if (File.Exists(annexFileName))
            {
                File.Delete(annexFileName);
            }
            using (var sw = new StreamWriter(annexFileName))
            {
                sw.WriteLine("PATH_PROFILE_ANNEX_V100");
                sw.WriteLine("# Generated: " + DateTime.Now);
                sw.WriteLine("#");

                foreach (var key in annexParmas.Keys)
                {
                    string value = annexParmas[key].Trim();
                    sw.WriteLine(key.Trim() + "," + value);
                }
                sw.Close();
            }
        }

        /// <summary>
        /// Returns double.MaxValue unless a set level is found. Example: "trn\\A-B.link" has a
        /// five-character extension, so "trn\\A-B.annex" is read. Any exception is swallowed. A
        /// value that fails to parse yields 0, because TryParse writes 0 on failure.
        /// </summary>
        public static double GetRxSignalLevelFromAnnexFile(string txRxLinkFileName)
        {
            double rxSignalLevel = double.MaxValue;
            if (Path.GetExtension(txRxLinkFileName).Length == 5) // the focus link file extension
            {
                string annexFileName = txRxLinkFileName.Substring(0, txRxLinkFileName.Length - 5) + ".annex";
                try
                {
                    Dictionary<string, string> annexParmas;
                    ReadPathProfileAnnexFile(annexFileName, out annexParmas);
                    // Comparing with the string form of double.MaxValue matches the unset value
                    // that CreatePathProfileAnnexFile writes.
                    if (annexParmas.Keys.Contains("RxSignalLevel") && annexParmas["RxSignalLevel"] != rxSignalLevel.ToString())
                    {
                        double.TryParse(annexParmas["RxSignalLevel"], out rxSignalLevel);
                    }
                }
                catch (Exception)
                {
                }
            }
            return rxSignalLevel;
        }

        /// return full path to Path Profile FILE
        public static string GetTerrainPathFileName(LinkInfo focusLink, string extensionStr, out string linkName)
        {
            // The IDs follow the focused direction. Example: with First "A" and Second "B",
            // reverse focus gives "B-A" plus the extension.
            var forwardTxId = focusLink.IsForwardFocused() ? focusLink.First.ID : focusLink.Second.ID;
            var forwardRxId = focusLink.IsForwardFocused() ? focusLink.Second.ID : focusLink.First.ID;
            linkName = forwardTxId + "-" + forwardRxId + extensionStr;

            return DataPath.PrependProjectDir("trn\\" + linkName);
        }
    } // end class link

    /// <summary>
    /// Holds the transmitter and receiver antenna angles produced by GetAntAzTiltOrient; with auto
    /// tilt, the tilt values are in degrees.
    /// </summary>
    public class LinkAntennaAzTiltOrient
    {
        public double txAz;
        public double txTilt;
        public double txOrient;
        public double rxAz;
        public double rxTilt;
        public double rxOrient;

        public LinkAntennaAzTiltOrient(double t_az, double t_tilt, double t_orient, double r_az, double r_tilt, double r_orient)
        {
            this.txAz = t_az;
            this.txTilt = t_tilt;
            this.txOrient = t_orient;
            this.rxAz = r_az;
            this.rxTilt = r_tilt;
            this.rxOrient = r_orient;
        }        
    } // end class LinkAntennaAzTiltOrient
}
