/*
 * Bindings to the native F_dem84.dll engine, plus wrappers that turn transmitter, group and
 * receive-unit objects into the flat argument lists the engine expects. For a transmitter,
 * F_PreInitSingleBaseTxInfo first sizes the engine's arrays and groups for a single transmitter.
 * InitTxSiteInfo or InitTxStudyInfoAllFreq then checks the frequency and calls F_InitTxSiteInfo,
 * which sends every site, antenna, channel, CDMA, GSM, traffic and repeater field in one native
 * call. Receive units follow a similar pattern: InitReceiveUnits sizes the mobile arrays once and
 * then sends each unit with a 1-based index. Wrappers that return bool pass a nonzero engine error
 * code to Error.ReportFtnError and return false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ALLATIA.Core.Tx;
using ALLATIA.Core.Tx.Group;
using ALLATIA.Core.MobileRemoteUnit;
using System.Text;
using ALLATIA.Util;
using ALLATIA.Core.SystemInfo;


namespace ALLATIA.Core.Studies.Fortran
{
    /// <summary>
    /// Holds no fields and every member is static.
    /// </summary>
    public class Transmitters
    {
        /// <summary>
        /// Sizes the engine's mobile/remote arrays for num_types units; InitReceiveUnits calls it
        /// before any F_InitReceiver call.
        /// </summary>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_mob_remote_arrays", CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_InitMobRemoteArrays(int num_types, out int error_code);

        /// <summary>
        /// Sends one receive unit, identified by mobile_number, and unlike the other imports
        /// returns no error code. No CharSet is given, so the string arguments are marshaled with
        /// the default ANSI setting.
        /// </summary>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_receiver", CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_InitReceiver(
            float receiver_height,
            int co_pol_antenna_type,  //didn't know this one, but it is ONMIDIRECTIONAL, or GAIN calc from the rx gain below
            float gain,
            string antenna_filename,
            float remote_cross_pol_reject,
            float mobile_ERP,
            float mobile_rx_noise_level,
            float mobile_rx_cin_ratio,

            //New parameters added to Receiver
            int use_rx_filter,
            int filter_file_code,
            float rx_noise_figure,
            float eff_noise_bandwidth,
            float capture_ratio,
            int rx_height_reference_type,
            float rx_adj_channel_rejection,
            float min_mobile_ERP,
            float avg_rake_gain,
            string unit_name,
            float apc_headroom,
            int ky_traffic_type,
            out int[] ky_service_active,
            out float[] ky_pct_deployed,
            int num_selected_service,
            float speed,
            int ky_movement_type,
            float call_origin_parameter,
            int mobile_number,

            float rf_out_max,
            float rf_out_min,

            float ant_cable_loss,
            float ant_obs_loss
            );

        /// <summary>
        /// Reached through GetMeasPathloss, which rewrites file type 8 to 1 before this call.
        /// </summary>
        [DllImport("F_dem84.dll", EntryPoint = "c_get_meas_pathloss", CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_GetMeasPathloss(uint measType, string measFileName, int siteNum, out int errorCode);

        /// <summary>
        /// Sets the engine's transmitter count, per-transmitter channel capacity and signal limit;
        /// F_PreInitSingleBaseTxInfo calls it with a count of one.
        /// </summary>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_transmitter_array_sizes", CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_InitTransmitterArraySizes(int number_of_trans, int max_number_channels_per_tx, int max_signals, out int errorCode);

        /// <summary>
        /// Initialize transmitter groups in fortran engine.
        /// </summary>
        /// <param name="number_of_sector">Total number of sectors (Master & CPE).</param>
        /// <param name="number_groups_with_this_sector_active">Number of CPE groups</param>
        /// <param name="group_ids">Unique id for all CPE groups</param>
        /// <param name="active_key">If CPE group is active or not</param>
        /// <param name="errorCode"></param>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_transmitter_groups", CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_InitTransmitterGroups(
                int number_of_sector,
                int number_groups_with_this_sector_active,
                 int[] group_ids,
                 int[] active_key,
                out int errorCode);

        /// <summary>
        /// Arguments bind to the cdecl native export strictly by position. Adding, removing or
        /// reordering a parameter here needs the same change in the native export and in the
        /// argument list built in F_InitTxSiteInfo, or every later value shifts into the wrong
        /// slot.
        /// </summary>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_transmitter_sites", CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_InitTransmitterSites(
                int n,  //index
                 string site_id,//new
                int is_active,//new
                int is_focus_tx,  // to support distributed CPE sites #/0-1
                 string name,
                double latitude,
                double longitude,
                float elev,
                uint group,
                float antht,
                float freq,
                float pwr,
                float line_len,
                float line_loss,
                float misc_loss,
                float gain,
                int ant_type,
                int pol,
                 string filename,
                float az_or,
                float bm_tilt,
                float bm_tilt_az,
                float maxerp,
                float start_az,
                float stop_az,
                float az_inc, 
                float odd_az, 
                float dist_range,
                float dist_incr,
                float approx_sector_distance,
                float simulcast_delay_offset,

                uint no_of_channels,
                uint no_of_assignable_dlink_channels,
                uint no_of_assignable_uplink_channels,
                float sat,
                float dcc,
                int do_lock_channels,
                int [] channels,

                int use_CDMA,
                int CDMA_traffic_channels_per_carrier,
                int CDMA_PN_offset_index,
                float tx_pilot_power,
                float tx_traffic_power,
                float tx_sync_power,
                float tx_paging_power,
                float tx_t_add,
                float tx_t_drop,
                float tx_traffic_data_rate,

                float rx_cross_pol_rej,
                int tx_psd_file_code,
                float rx_mode_noise_figure,
                float rx_line_length,
                float rx_line_loss,
                float rx_misc_losses,
                float rx_gain,
                int rx_antenna_type,
                int rx_pol,
                string rx_ant_filename,
                float rx_az_orient,
                float rx_beam_tilt,
                float rx_beam_tilt_az,

                float rx_antenna_height,

                int use_rx_diversity,
                float rx_eff_diversity_gain,
                float tx_cross_pol_rej,
                float rx_eff_noise_bandwith,
                float rx_site_rqd_C_IN_ratio,
                float rx_predicted_ul_ix,
                float rx_site_adj_channel_rej,
                float tx_power_min,
                int rx_filter_file_code,
                float tx_circ_loss,
                float tx_radome_loss,
                float rx_circ_loss,
                float rx_radome_loss,
                string trans_tx_model_name,
                string trans_rx_model_name,
                int sector_type,
                int tx_sat1,
                int tx_sat2,
                int tx_sat3,

                float pred_voice_traffic,
                float meas_voice_traffic,
                float pred_data_traffic,
                float meas_data_traffic,
                float pred_data_uplink_traffic,   //v7.5.25
                float meas_data_uplink_traffic,   //v7.5.25

                int gsm_freq_hop_used,
                float gsm_freq_hop_gain,

                int gsm_diversity_gain_type,
                float gsm_fixed_diversity_gain,
                float gsm_db_per_freq_gain,

                int gsm_fh_sequence_no,  // will range as (0 -> 279) 0 = Baseband Hopping, 1-64 Reserved for future, 128-255 Reserved for future, 256-279 GSM Compliant Sequences
                int gsm_maio_offset,
                int gsm_AMR_on,
                int gsm_dtx_on,
                float gsm_dtx_intrf_gain,
                 string dstr_coax_file,
                float dstr_ant_line_loss,
                float dstr_coupling_loss_dist,
                float dstr_coupling_loss,

                int no_tce_enabled_sector,
                int ata_id,
                int has_repeater,
                 string repeater_owner,
                int rpt_type,
                float rpt_gain,
                int rpt_interfere,

                int backhaul_type,
                string backhaul_id,

                int mimo_index,

                int wimax_seg,
                int wimax_cell,
                int wimax_preamble,

                int lte_cell_id, // v7.9.2
                int lte_cell_id_group, // v7.9.2

                int c_amod_table_index, // v7.10.2
                out int error_code
        );

        /// <summary>
        /// Prepares the engine for a single transmitter in two steps: it sizes the arrays, then
        /// loads the groups for that transmitter. It stops at the first nonzero error code and
        /// returns false.
        /// </summary>
        public static bool F_PreInitSingleBaseTxInfo(BaseTxInfo base_tx_info, TxGroups txGroups, StudyPrefs studyPrefs)
        {
            // Throws InvalidCastException if the caller passes a BaseTxInfo that is not a TxInfo.
            TxInfo txInfo = (TxInfo)base_tx_info;
            int error = 9895;

            // The channel capacity equals this transmitter's channel set size, which is the length
            // of the channel array that F_InitTxSiteInfo later sends.
            int channel_size = txInfo.ChannelInfo.ChannelSet.Count;

            // One transmitter; the signal limit comes from StudyPrefs.MaxSignals, which defaults
            // to 6.
            F_InitTransmitterArraySizes(1, channel_size, studyPrefs.MaxSignals, out error);
            if (error != 0)
            {
                Error.ReportFtnError("Error occurred in init of trasmitter array sizes:\n", error, true, true);
                return false;
            }

            error = 9837;
            List<int> groups_id = new List<int>();
            List<int> groups_active = new List<int>();
            // GetGroupsAndActivityForATx fills the two lists in parallel (a group id and its
            // active flag at the same position) and returns the count that the engine receives
            // next to them.
            int num_groups = txGroups.GetGroupsAndActivityForATx(base_tx_info.TxId, groups_id, groups_active);

            // The sector count is 1 because only this one transmitter is being loaded.
            F_InitTransmitterGroups(1, num_groups, groups_id.ToArray(), groups_active.ToArray(), out error);
            if (error != 0)
            {
                Error.ReportFtnError("Error occurred in init of trasmitter groups:\n", error, true, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Obtain system number array index number
        /// </summary>
        /// <param name="system"></param>
        /// <returns></returns>
        protected static uint GetSystemKey(uint system)
        {
            // Maps an operating-system type to the engine's array index. Values up to UMTS are
            // unchanged, values above UMTS and below TETRA add 5, values from TETRA up to but not
            // including WR138 add 13, and WR138, TICO, TICO_HDR and LTE map to 30, 40, 41 and 42.
            // The branches are tested in this order, so a type whose value falls in an earlier
            // range takes that range's offset.
            if (system <= (uint)SystemTypes.OpType.UMTS)
            {
                return system;
            }
            else if (system > (uint)SystemTypes.OpType.UMTS && system < (uint)SystemTypes.OpType.TETRA)
            {
                // For example, a type two above UMTS and still below TETRA becomes that value plus
                // 5.
                return system + 5;
            }
            else if (system >= (uint)SystemTypes.OpType.TETRA && system < (uint)SystemTypes.OpType.WR138)
            {
                return system + 13;
            }
            else if (system == (uint)SystemTypes.OpType.WR138)
            {
                return (uint)30;
            }
            else if (system == (uint)SystemTypes.OpType.TICO)
            {
                return (uint)40;
            }
            else if (system == (uint)SystemTypes.OpType.TICO_HDR)
            {
                return (uint)41;
            }
            else if (system == (uint)SystemTypes.OpType.LTE)
            {
                return (uint)42;
            }
            else
            {
                // An unknown type shows a dialog and returns the input unchanged, so the caller
                // goes on with the unmapped value.
                MessageBox.Show("Bad system type: " + system, "Error");
                return system;
            }
        }

        /// <summary>
        /// Skips the propagation-model frequency check. It only warns on frequencies outside 30 to
        /// 40000 and still initializes the site with MIMO on and uplink-independent height off.
        /// </summary>
        public static bool InitTxStudyInfoAllFreq(TxStudyInfo tx_study_info, TxInfo txInfo, int index, bool isLocked)
        {
            // Both bounds are allowed: exactly 30 or 40000 passes without a warning, while 29.9
            // triggers it.
            if ((txInfo.Frequency < 30) || (txInfo.Frequency > 40000))
            {
                MessageBox.Show("Initializing model with frequency of " + txInfo.Frequency, "Warning");
            }

            return F_InitTxSiteInfo(tx_study_info, txInfo, index, isLocked);
        }

        /// <summary>
        /// Unless SkipFreqCheck is set, rejects a frequency the chosen propagation model does not
        /// accept. On a mismatch it returns false without calling the engine.
        /// </summary>
        public static bool InitTxSiteInfo(TxStudyInfo tx_site_info, TxInfo tx_info, ALLATIA.Core.PropModel.PropModel prop_model_info, int index,
                                          bool isLocked, bool SkipFreqCheck = false, bool bUseMIMO = true, bool bUseUplinkIndependentCalc = false)
        {
            StringBuilder tmp = new StringBuilder();
            if (!SkipFreqCheck)
            {
                // FrequencyInValidRange writes into tmp the text that the message then lists as
                // the valid frequencies.
                if (!ALLATIA.Core.PropModel.PropInfo.FrequencyInValidRange(prop_model_info.ModelType, tx_info.Frequency, tmp))
                {
                    MessageBox.Show("Invalid frequency " + tx_info.Frequency + " MHz for chosen prop. model type!\n" +
                        "Valid frequencies are: " + tmp.ToString() + "\n" +
                        "Transmitter '" + tx_info.TxId + "!", "Frequency Mismatch");
                    return false;
                }
            }

            return F_InitTxSiteInfo(tx_site_info, tx_info, index, isLocked, SkipFreqCheck, bUseMIMO, bUseUplinkIndependentCalc);
        }

        /// <summary>
        /// Builds and sends the full argument list for one transmitter at engine position index.
        /// isLocked picks which antenna record supplies the receive-side values.
        /// </summary>
        private static bool F_InitTxSiteInfo(TxStudyInfo tx_site_info, TxInfo tx_info, int index,
                                             bool isLocked,           // if true then use the Lock Mode antenna pattern & gain
                                             bool SkipFreqCheck = false, bool bUseMIMO = true, bool bUseUplinkIndependentCalc = false)
        {
            // if studying lock mode then use configuration antenna pattern & gain
            TxAntennaInfo use_antenna = isLocked ? tx_info.TxAntennaInfo : tx_info.RxAntennaInfo;
            // tx_antenna always supplies the transmit-side fields; use_antenna supplies the
            // receive-side ones (losses, pattern, gain, tilt, polarization).
            TxAntennaInfo tx_antenna = tx_info.TxAntennaInfo;
            StudySectorInfo sector_info = tx_info.StudySectorInfo;
            ReceiverInfo rx_info = tx_info.ReceiverInfo;
            ChannelInfo channel_info = tx_info.ChannelInfo;
            AmplifierData amp_data = rx_info.AmplifierData;

            // v7.10.2
            int mapped_amod_table_index = AmodTableMapper.AmodTableIndex(tx_info.AmodTableName);
            // Later rules override earlier ones: a TICO_HDR system gets -1, but if UseAmodTable is
            // false the index becomes -99 whatever the system type.
            if (tx_info.System == (uint)SystemTypes.OpType.TICO_HDR)
            {
                mapped_amod_table_index = -1;
            }
            if (!tx_info.UseAmodTable)
            {
                mapped_amod_table_index = -99;
            }

            // Receive gain is the chosen antenna's gain, plus the TTA and multicoupler gains only
            // when UseTTA_Multi and the matching flag are set. For example, 15 + 3 (TTA) + 2
            // (multicoupler) sends 20; with UseTTA_Multi off it sends 15.
            double IRT_Mimo_Gain = use_antenna.AntennaGain;
            if (rx_info.UseTTA_Multi)
            {
                if (amp_data.UseTTA)
                {
                    IRT_Mimo_Gain += amp_data.TTA_Gain;
                }
                if (amp_data.UseMulticoupler)
                {
                    IRT_Mimo_Gain += amp_data.MC_Gain;
                }
            }

            // The channel set holds shorts, but the native signature takes int[], so each channel
            // is widened into an int list sized to the set.
            List<int> channels = new List<int>();
            channels.Capacity = tx_info.ChannelInfo.ChannelSet.Count;

            foreach (short Ch in tx_info.ChannelInfo.ChannelSet)
            {
                int chNum = Ch;
                channels.Add(chNum);
            }

            int error = 0;

            // Sat and the DCC type are converted to their integer values and passed as floats
            // because the native signature declares those two slots as float.
            float sat = (int)tx_info.ChannelInfo.Sat;

            float dcc = (int)tx_info.ChannelInfo.GetDCCType();

            // The CDMA settings are cast to float to match the native signature; the
            // system-defaults flag is sent as 1 or 0.
            bool use_system_defaults = tx_info.CdmaChannelsInfo.UseSystemTypeDefaults;
            float pilot_power = (float)tx_info.CdmaChannelsInfo.PercentPowerForPilotChannel;
            float traffic_power = (float)tx_info.CdmaChannelsInfo.PercentPowerForTrafficChannel;
            float sync_power = (float)tx_info.CdmaChannelsInfo.PercentPowerForSyncChannel;
            float paging_power = (float)tx_info.CdmaChannelsInfo.PercentPowerForPagingChannel;
            float t_add = (float)tx_info.CdmaChannelsInfo.HandoffInitiateThreshold;
            float t_drop = (float)tx_info.CdmaChannelsInfo.HandoffDropThreshold;
            float traffic_data_rate = (float)tx_info.CdmaChannelsInfo.TrafficDataRate;

            //New since 8.3
            TrafficStatSet ts;
            // Repeater traffic stats from the channel info feed the predicted and measured voice,
            // data and uplink-data traffic arguments.
            ts = tx_info.ChannelInfo.RepeaterTrafficStats;

            // For LOCKED_AND_UNSPECIFIED the engine is told only the number of assigned channels,
            // while the channel array still carries the whole set. For example, 3 assigned out of
            // an 8-channel set sends a count of 3 and 8 channels.
            int number_of_channels_to_init = tx_info.ChannelInfo.GetLockType() == ChannelInfo.Lock_Type.LOCKED_AND_UNSPECIFIED ? 
                (int)tx_info.ChannelInfo.GetNumberOfAssignedChannels() : tx_info.ChannelInfo.ChannelSet.Count;

            // The three satellite slots are always sent as zero.
            int tx_sat1 = 0, tx_sat2 = 0, tx_sat3 = 0;

            // The site is always sent as active (1). A non-rotating antenna sends its azimuth
            // orientation in place of the beam-tilt azimuth. The receive antenna height comes from
            // use_antenna only when bUseUplinkIndependentCalc is set, and from the transmit
            // antenna otherwise. The measured uplink interference replaces the predicted one when
            // OverrideUlIx is set. The system key from GetSystemKey fills the slot after the two
            // model names. With bUseMIMO off the MIMO index is sent as 1.
            F_InitTransmitterSites(index, 
                tx_info.TxId, 
                1,
                tx_info.Focus ? 1 : 0,  // modified 02/12/2014
                tx_site_info.BaseStationInfo.Name,
                tx_site_info.BaseStationInfo.Latitude,
                tx_site_info.BaseStationInfo.Longitude,
                (float)tx_site_info.BaseStationInfo.Elevation,
                tx_info.PropagationGroup,
                (float)tx_antenna.AntennaHeight,
                (float)tx_info.Frequency,
                (float)tx_antenna.MaxTransmitPowerPerChannel,
                (float)tx_antenna.TransLineLength,
                (float)tx_antenna.TransLineLoss,
                (float)tx_antenna.MiscSystemLosses,

                (float)tx_antenna.AntennaGain,
                (int)tx_antenna.GetAntennaType(),
                (int)tx_antenna.GetPolarizationType(),
                PathTokenizer.UntokenizePath(tx_antenna.AntennaPatternFilename, false),
                (float)tx_antenna.AzOrient,
                (float)tx_antenna.BeamTilt,
                tx_antenna.RotateAntenna ? (float)tx_antenna.BeamTiltAz : (float)tx_antenna.AzOrient, //if NOT rotating, then send in the Az_Orient
                (float)tx_antenna.CalcMaxERP(),

                (float)sector_info.StartAzimuth,
                (float)sector_info.StopAzimuth,
                (float)sector_info.AzimuthIncrement,
                (float)sector_info.OddAzimuth,
                (float)sector_info.StudyRadius, 
                (float)sector_info.StudyPointSpacing, 
                (float)sector_info.ApproximateRange,
                (float)tx_info.SimulcastDelayOffset,

                (uint)number_of_channels_to_init,
                tx_info.ChannelInfo.NumberOfAssignableDownlinkChannels,  //added 5.0.1.0
                tx_info.ChannelInfo.NumberOfAssignableUplinkChannels,   //added 5.0.1.0
                sat,  //added 5.0.1.0
                dcc,  //added 5.0.1.0
                (int)tx_info.ChannelInfo.GetLockType(),
                channels.ToArray(),

                // CDMA Parameters
                use_system_defaults ? 1 : 0,
                (int)tx_info.CdmaChannelsInfo.TrafficChannelsPerCarrier,
                (int)tx_info.CdmaChannelsInfo.CDMA_PN_OffsetIndex,
                pilot_power,
                traffic_power,
                sync_power,
                paging_power,
                t_add,
                t_drop,
                traffic_data_rate,

                (float)use_antenna.CrossPolarizationRejection,
                (int)tx_antenna.PowerSpectralDensityFileCode,
                (float)rx_info.SystemNoiseFigure,
                (float)use_antenna.TransLineLength,
                (float)use_antenna.TransLineLoss,
                (float)use_antenna.MiscSystemLosses,
                (float)IRT_Mimo_Gain,
                (int)use_antenna.GetAntennaType(),
                (int)use_antenna.GetPolarizationType(),
                PathTokenizer.UntokenizePath(use_antenna.AntennaPatternFilename, false),
                (float)use_antenna.AzOrient,
                (float)use_antenna.BeamTilt,
                use_antenna.RotateAntenna ? (float)use_antenna.BeamTiltAz : (float)use_antenna.AzOrient, //if NOT rotating, then send in the Az_Orient
                bUseUplinkIndependentCalc ? (float)use_antenna.AntennaHeight : (float)tx_antenna.AntennaHeight, //if NOT Uplink independent, then send in the TX antenna height

                rx_info.UseDiversityReceiveAntenna ? 1 : 0,
                (float)rx_info.EffectiveDiversityGain,
                (float)tx_antenna.CrossPolarizationRejection, //v7.4x
                (float)rx_info.EffNoiseBandwidth,
                (float)rx_info.RequiredServiceCIN_Ratio,
                rx_info.OverrideUlIx ? (float)rx_info.MeasuredUlIx : (float)rx_info.PredictedUlIx,  
                (float)rx_info.AdjacentChannelRejection,  
                (float)tx_antenna.MinTransmitPowerPerChannel,
                rx_info.FilterFileCode,
                (float)tx_antenna.MultiplexerLoss,
                (float)tx_antenna.RadomeLoss,
                (float)use_antenna.MultiplexerLoss,
                (float)use_antenna.RadomeLoss,
                tx_antenna.TxRxType,  // this is the model type
                use_antenna.TxRxType,  // this is the model type
                (int)GetSystemKey(tx_info.System),

                tx_sat1,
                tx_sat2,
                tx_sat3,

                //Traffic params
                (float)ts.Predicted.AverageVoice,
                (float)ts.Measured.AverageVoice,
                (float)ts.Predicted.AverageData,
                (float)ts.Measured.AverageData,
                (float)ts.Predicted.AverageUplinkData,  //v7.5.25
                (float)ts.Measured.AverageUplinkData,   //v7.5.25
				
                //GSM parameters
                channel_info.UseFreqHop ? 1 : 0,
                (float)channel_info.FreqHopGain,

                (int)channel_info.GsmDiversityGainType,
                (float)channel_info.GsmFixedDiversityGain,
                (float)channel_info.GsmDbPerFreqGain,

                (int)channel_info.GsmFhSequenceNo,
                (int)channel_info.GsmMaioOffset,
                (int)channel_info.GsmAMR_On,
                (int)channel_info.GsmDTX_On,
                (float)channel_info.GsmDtxIntrfGain,

                //DSTR  Parameters
                tx_antenna.CoaxRoutingName,
                (float)tx_antenna.CoaxCableLoss,
                (float)tx_antenna.CouplingLossSpecDistance,
                (float)tx_antenna.CouplingLoss,
                (int)(tx_info.CdmaChannelsInfo.NumTcesEnabled),
                tx_info.AdaptiveAntenna, 
                tx_info.HasRepeater ? 1 : 0,
                tx_info.RepeaterOwner, 
                (int)(tx_info.RptType), 
                (float)tx_info.RptGain, 
                (int)(tx_info.RptInterfere),
                (int)(tx_site_info.BaseStationInfo.BackhaulInfo.GetBackhaulInfoType()),
                tx_site_info.BaseStationInfo.BackhaulInfo.ID,
                bUseMIMO ? (int)tx_info.GetMimoTypeAndSize() : 1,  //v8.4.1

                (int)tx_info.WiMAX_ChannelsInfo.Segment, //v8.4.1
                (int)tx_info.WiMAX_ChannelsInfo.IdCell,  //v8.4.1
                (int)tx_info.WiMAX_ChannelsInfo.PreamblePn,  //v8.4.1

                (int)tx_info.LTE_ChannelsInfo.CellId, // v7.9.2
                (int)tx_info.LTE_ChannelsInfo.CellIdGroup, // v7.9.2

                mapped_amod_table_index, // v7.10.2

                out error);

            // A nonzero code is reported with the transmitter id so the failing site can be
            // identified.
            if (error != 0)
            {
                Error.ReportFtnError("Error occurred while trying to initialize the site data for site '" + tx_info.TxId + "'\n", error, true, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passes the engine's error code straight back instead of reporting it.
        /// </summary>
        public static void GetMeasPathloss(uint measFileType, string measFileName, int siteNum, out int errorCode)
        {
            errorCode = 0;
            // Measurement file type 8 is handed to the engine as type 1; every other type passes
            // through unchanged.
            if (measFileType == 8)
                measFileType = 1;
            F_GetMeasPathloss(measFileType, measFileName, siteNum, out errorCode);
        }

        /// <summary>
        /// Collects the traffic stats of every transmitter, across all sites, that has a repeater
        /// owned by sectorID, and sets count to how many were found. An empty site list gives an
        /// empty set and a count of 0.
        /// </summary>
        public static TrafficStatSet GetTrafficStatSetOfRepeaters(string sectorID, List<TxStudyInfo> siteList, out int count)
        {
            TrafficStatSet newTSS = new TrafficStatSet();
            count = 0;
            foreach (var site in siteList)
            {
                foreach (TxInfo tx in site.TxInfoList)
                {
                    // Null entries are skipped; the owner match uses exact, case-sensitive string
                    // equality.
                    if(tx != null && tx.HasRepeater && tx.RepeaterOwner == sectorID)
                    {
                        newTSS.AddRepeaterTraffic(tx.ChannelInfo.GetTrafficStats());
                        count++;
                    }
                }
            }
            return newTSS;
        }

        //8.1
        public static bool InitReceiveUnits(ReceiveUnitInfos ruis, bool bUseStandardTempForNoiseCalc, double dasFloorBaseElevation)
        {
            int error = 0;

            // The mobile arrays must be sized for all units before any single unit is sent.
            F_InitMobRemoteArrays(ruis.Count, out error);

            if (error != 0)
            {
                Error.ReportFtnError("Error occurred while trying to initialize the Mobile/Remote Units\n", error, true, true);
                return false;
            }

            // Engine positions are 1-based: the first unit goes to position 1 and the last to
            // ruis.Count. InitReceiveUnit reports no status, so success here reflects only the
            // array sizing.
            for (int i = 0; i < ruis.Count; i++)
            {
                InitReceiveUnit(ruis[i], i + 1, bUseStandardTempForNoiseCalc, dasFloorBaseElevation);
            }

            return true;
        }

        /// <summary>
        /// Sends one receive unit to the engine at f_index. A DAS unit is sent converted to AMSL;
        /// rui itself is not changed.
        /// </summary>
        private static void InitReceiveUnit(ReceiveUnitInfo rui, int f_index, bool bUseStandardTempForNoiseCalc, double dasFloorBaseElevation)
        {
            int[] ky_service_active = { 0, 0, 0, 0, 0 };
            float[] ky_pct_deployed = { 0.0f, 0.0f, 0.0f, 0.0f, 0.0f };
            for (int i = 0; i < 5; i++)
            {
                ky_service_active[i] = 0;
                ky_pct_deployed[i] = 0;
            }

            // Height and reference type are copied to locals so the DAS conversion below never
            // alters rui.
            double hRx = rui.AntennaHeight;
            var heightRefType = rui.HeightReferenceType;


            // For example, a DAS unit with antenna height 2 on a floor base elevation of 150 is
            // sent as 152 with reference type AMSL.
            if (rui.HeightReferenceType == ReceiveUnitInfo.HeightReferenceTypes.DAS)
            {
                //v7.8.3
                //One of the cheaters in this code is to delay this conversion until the fortran engine calls v_elev
                //v_elev will know if the site is a DAS site and can add the DAS to the ant height then.  But this 
                //is a derivative of Site::Init not Site::AGLAntennaHeight, so it is not reflected anywhere here before
                //being set to the fortran engine.  This is the only place the fortran engine uses it;  the fortran engine
                //assumes that if the type is DAS then the site must be the transmitter.
                hRx += dasFloorBaseElevation;
                // The reference type is switched on a local copy only, so the shared unit keeps
                // its DAS setting for later calls.
                heightRefType = ReceiveUnitInfo.HeightReferenceTypes.AMSL;
            }

            // The traffic type, the selected service count, the speed, the movement type and the
            // call-origin parameter are fixed constants here, not values read from the unit; the
            // noise figure passes through MakeSafeNoise first.
            F_InitReceiver((float)hRx,
                (int)rui.CoPolarizedAntennaType,
                (float)rui.CoPolarizedGain,
                rui.CoPolarizedAntennaPatternFile,
                (float)rui.CrossPolarizedRejection,
                (float)rui.MaxRemoteTxERP,
                (float)rui.NoiseLevel(bUseStandardTempForNoiseCalc),
                (float)rui.MobileRxCIN_Ratio,

                rui.UseReceiveFilter ? 1 : 0,
                (int)rui.ReceiveFilterFileCode,
                (float)rui.MakeSafeNoise(rui.SystemNoiseFigure),
                (float)rui.EffNoiseBandwidth,
                (float)rui.SimulcastCaptureRatioRange,
                (int)heightRefType,
                (float)rui.AdjacentChannelRejection,
                (float)rui.MinRemoteTxERP,
                (float)rui.RakeRxGain,
                rui.Name,
                (float)rui.TxApcHeadroom,
                1,
                out ky_service_active, 
                out ky_pct_deployed, 
                1,
                0,
                1,
                100,
                f_index,
                (float)rui.RfMax,
                (float)rui.RfMin,
                (float)rui.AntennaCableLosses,
                (float)rui.AntennaObstacleLosses
                );
        }
   }
}
