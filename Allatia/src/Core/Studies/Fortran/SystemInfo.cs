using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ALLATIA.Core.SystemInfo;
using ALLATIA.Core.SystemInfo._1G2G3G;
using ALLATIA.Util;
using ALLATIA.Core.Tx;

namespace ALLATIA.Core.Studies.Fortran
{
    /// <summary>
    /// Passes system settings to the native engine. Each extern signature must match the native
    /// routine's argument order and types exactly, because the Cdecl calls are not checked at run
    /// time.
    /// </summary>
    public class SystemInfo
    {
        #region Fortran calls

        /// <summary>
        /// Calls the Fortran subroutine to init cells (1G, 2G) 
        /// </summary>
        /// <param name="system_type">System class<see cref="SystemCellClasses"/> </param>
        /// <param name="lower_freq">Lower Freq.</param>
        /// <param name="upper_freq">Upper Freq.</param>
        /// <param name="carrier_spacing">Carrier Spacing</param>
        /// <param name="channels_per_carrier">Channels Per Carrier</param>
        /// <param name="handoff">Handoff Type <see cref="HandoffTypes"/> </param>
        /// <param name="handoff_level">Handoff level</param>
        /// <param name="handoff_min_threshold">Handoff Min Threshold</param>
        /// <param name="power_ratio">Power Ratio</param>
        /// <param name="cdma_chip_rate">Cdma Chip Rate</param>
        /// <param name="pilot_code_offset">Total Pilot Code Offsets</param>
        /// <param name="no_of_channel_codes">Total Channel Codes</param>
        /// <param name="base_erp_max_per_tce">Maximum Base Station Tce ERP Power</param>
        /// <param name="freq_reuse_factor">Frequency Reuse Factor</param>
        /// <param name="percent_pilot_power">Percent Power For Pilot Channel</param>
        /// <param name="percent_traffic_power">Percent Power For Traffic Channel</param>
        /// <param name="percent_sync_power">Percent Power For SyncChannel</param>
        /// <param name="percent_paging_power">Percent Power For Paging Channel</param>
        /// <param name="cdma_handoff_add">Handoff Initiate Threshold</param>
        /// <param name="cdma_handoff_drop">Handoff Drop Threshold</param>
        /// <param name="orthogonality_factor">Orthogonality Factor</param>
        /// <param name="imperfect_apc_factor">Imperfect APC Factor</param>
        /// <param name="traffic_data_rate">Traffic Data Rate</param>
        /// <param name="signal_level_minimum">Signal Level Minimum</param>
        /// <param name="cell_service_boundary_file">Service Area Boundary Filename</param>
        /// <param name="n_srch_win_a">N_SRCH_WIN_A</param>
        /// <param name="pn_c_over_i_ratio">PN C Over I Ratio</param>
        /// <param name="cdma_target_eb_over_no">Cdma Target Eb Over No</param>
        /// <param name="system_number">1G index</param>
        /// <param name="system_name">System Name</param>
        /// <param name="cpt_file">Channel Plan Template Filename</param>
        /// <param name="cdma_soft_handoff_gain">CDMA Soft Handoff Gain</param>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_cell_pcs", CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_InitCellPCS(
            int system_type,
            float lower_freq, float upper_freq,
            float carrier_spacing,
            int channels_per_carrier,
            int handoff, float handoff_level, float handoff_min_threshold,
            float power_ratio,
            float cdma_chip_rate,
            int pilot_code_offset,
            int no_of_channel_codes,
            float base_erp_max_per_tce,
            float freq_reuse_factor,
            float percent_pilot_power,
            float percent_traffic_power,
            float percent_sync_power,
            float percent_paging_power,
            float cdma_handoff_add,
            float cdma_handoff_drop,
            float orthogonality_factor,
            float imperfect_apc_factor,
            float traffic_data_rate,
            float signal_level_minimum,
            string cell_service_boundary_file,
            int n_srch_win_a,
            float pn_c_over_i_ratio,
            float cdma_target_eb_over_no,
            int system_number,
            string system_name,
            string cpt_file,
            float cdma_soft_handoff_gain,
            string measured_intrf_filename);

        /// <summary>
        /// Calls the Fortran subroutine to init digital cells
        /// </summary>
        /// <param name="mod_type"></param>
        /// <param name="data_rate"></param>
        /// <param name="roll_off_factor"></param>
        /// <param name="error_code"></param>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_modem", CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_InitModem(int mod_type, float data_rate, float roll_off_factor, out int error_code);

        /// <summary>
        /// Calls the Fortran subroutine to init cells (3G) 
        /// </summary>
        /// <param name="system_number">System number</param>
        /// <param name="system_name">System Name</param>
        /// <param name="system_type">System type <see cref="SystemCellClasses"/></param>
        /// <param name="carrier_spacing">Carrier Spacing</param>
        /// <param name="lower_freq">Lower Freq.</param>
        /// <param name="upper_freq">Upper Freq.</param>
        /// <param name="cpt_file">Channel Plan Template Filename</param>
        /// <param name="cell_service_boundary_file">Service Area Boundary Filename</param>
        /// <param name="cdma_chip_rate">Cdma Chip Rate</param>
        /// <param name="freq_reuse_factor">Frequency Reuse Factor</param>
        /// <param name="no_of_channel_codes">Total Channel Codes</param>
        /// <param name="base_erp_max_per_tce">Maximum Base Station Tce ERP Power</param>
        /// <param name="percent_pilot_power">Percent Power For Pilot Channel</param>
        /// <param name="percent_traffic_power">Percent Power For Traffic Channel</param>
        /// <param name="percent_sync_power">Percent Power For SyncChannel</param>
        /// <param name="percent_paging_power">Percent Power For Paging Channel</param>
        /// <param name="cdma_handoff_add">Handoff Initiate Threshold</param>
        /// <param name="cdma_handoff_drop">Handoff Drop Threshold</param>
        /// <param name="orthogonality_factor">Orthogonality Factor</param>
        /// <param name="imperfect_apc_factor">Imperfect APC Factor</param>
        /// <param name="cdma_soft_handoff_gain">CDMA Soft Handoff Gain</param>
        /// <param name="n_cdma_pilot_inc">Total Pilot Code Offsets</param>
        /// <param name="n_srch_win_a">N_SRCH_WIN_A</param>
        /// <param name="pn_c_over_i_ratio">PN C Over I Ratio</param>
        /// <param name="traffic_data_rate">Traffic Data Rate</param>
        /// <param name="error_code">Error code.</param>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_3g_sys_parameters", CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_Init3GSysParameters(int system_number,
            string system_name,
            int system_type,
            float carrier_spacing,
            float lower_freq,
            float upper_freq,
            string cpt_file,
            string cell_service_boundary_file,
            float cdma_chip_rate,
            float freq_reuse_factor,
            int no_of_channel_codes,

            float base_erp_max_per_tce,
            float percent_pilot_power,

            float percent_traffic_power,
            float percent_sync_power,
            float percent_paging_power,
            float cdma_handoff_add,
            float cdma_handoff_drop,
            float orthogonality_factor,
            float imperfect_apc_factor,
            float cdma_soft_handoff_gain,
            int n_cdma_pilot_inc,

            int n_srch_win_a,
            float pn_c_over_i_ratio,
            float traffic_data_rate,
            out int error_code);

        /// <summary>
        /// The StringBuilder arguments are passed as character buffers. InitMimoList creates them
        /// with fixed capacities of 65 and 33.
        /// </summary>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_mimo_type", CallingConvention = CallingConvention.Cdecl)]
        private static extern void F_InitMIMOType(int mimo_index, int scatter_index,
            System.Text.StringBuilder mimo_method,
            System.Text.StringBuilder mimo_antenna_config,
            float mimo_coverage_gain_dl,
            float mimo_interf_reduction_dl,
            float mimo_throughput_mult_dl,
            float mimo_coverage_gain_ul,
            float mimo_interf_reduction_ul,
            float mimo_throughput_mult_ul);

        /// <summary>
        /// Each array must hold as many entries as the native table expects. InitOFDM always passes
        /// 32-entry arrays and leaves unused slots at zero.
        /// </summary>
        [DllImport("F_dem84.dll", EntryPoint = "c_init_amod_table", CallingConvention = CallingConvention.Cdecl)]
        public static extern void F_InitAmodTable(
            int index, int numOfTables,
            int[] activity,
            string c_table_name,
            StringData[] mod_types,
            float[] coding_rate,
            float[] required_cin,
            float[] user_mbps,
            int[] repeat,
            float[] power_offset,
            int c_64QAM_UL_LTE, out int c_256QAM_DL_LTE);

        /// <summary>
        /// ByValTStr with SizeConst 8 gives each name a fixed 8-character slot, laid out inline in
        /// the array passed to the native side.
        /// </summary>
        public struct StringData
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string name;
        }

        #endregion

        #region These Methods Call Fortran Methods

        /// <summary>
        /// Sends one adaptive modulation table to the engine. Returns false, with a message to the
        /// user, if the table data cannot be sorted. In that case nothing is sent.
        /// </summary>
        public static bool InitOFDM(int tableID, int numOfTables, OFDMInfoVector infoVector)
        {
            string[] types = OFDMInfo.ModTypeStrings;

            // Fixed size of 32. The loop below writes index i up to tableData.Count - 1.
            int[] activity = new int[32];
            StringData[] mod_types = new StringData[32];
            float[] coding_rate = new float[32];
            float[] required_cin = new float[32];
            float[] user_mbps = new float[32];
            int[] repeat = new int[32];
            float[] power_offset = new float[32];


            bool c_64QAM_UL_LTE = false;
            int c_256QAM_DL_LTE = 0;
            // Only LTE tables carry the QAM flags. Other tables send 0 for both.
            OFDMInfoVectorLTE lte = infoVector as OFDMInfoVectorLTE;
            if (lte != null)
            {
                c_64QAM_UL_LTE = lte.Allow64_QAM;
                c_256QAM_DL_LTE = lte.Use256_QAM ? 1 : 0;

            }

            OFDMInfoVector tableData = null;
            try
            {
                tableData = infoVector.GetDataSorted();

            }
            catch (Exception)
            {

                MessageBox.Show("Failed to initialize the Adaptive Modulation Table: "
                    + infoVector.Tablename + "\n"
                    + "Table data will not be used.  Please fix the table data in its associated file.", "Error");
                return false;
            }


            for (int i = 0; i < tableData.Count; i++) //what if there is more?
            {
                OFDMInfo modInfo = tableData[i];
                activity[i] = modInfo.Active ? 1 : 0;

                // Maps the enum to a position in ModTypeStrings. A value past the end falls back
                // to entry 0, so the call still gets a valid name.
                int typeIndex = (int)modInfo.ModulationType;

                if (typeIndex >= types.Length)
                {
                    typeIndex = 0;
                }

                // Padded with nulls to fill the 8-character slot.
                mod_types[i].name = types[typeIndex].PadRight(8, '\0');

                int rate;
                rate = (int)modInfo.CodingRate;
                // The stored value n means code rate n/(n+1). Example: 3 gives 3/4 = 0.75, and 1
                // gives 0.5.
                coding_rate[i] = rate / (rate + 1f);

                required_cin[i] = (float)modInfo.RequiredCIN;

                user_mbps[i] = (float)modInfo.NetUserMbps;
                repeat[i] = modInfo.WimaxRepeatRate;

                power_offset[i] = (float)modInfo.PowerOffset;
            }

            // The last argument is passed by out, so c_256QAM_DL_LTE holds whatever the engine
            // returns after the call, not the value set above.
            F_InitAmodTable(tableID, numOfTables, activity, tableData.Tablename, mod_types, coding_rate, required_cin, user_mbps, repeat, power_offset, c_64QAM_UL_LTE ? 1 : 0, out c_256QAM_DL_LTE);
            return true;
        }

        /// <summary>
        /// Initializes the cells (1G, 2G, 3G...etc)
        /// </summary>
        /// <param name="sti">A TxSystemCellInfo that defines the system to be initialized</param>
        /// <param name="serviceAreaBoundaryFilename">The service boundary file for all cells in the array</param>
        /// <param name="bIs3G">Allows for separate Init structures.  If true, we are Initing a 3G type system, otherwise we are Initing some other system</param>
        private static void InitFortranSystemInfos(SystemTypeInfo sti, string serviceAreaBoundaryFilename, bool bIs3G)
        {
            if (!ProgTypeAndOptions.HasMobileCellularModule())
                return;

            if (bIs3G == false)
            {
                // The order of arguments follows F_InitCellPCS, not the 3G call. Key and index
                // come at opposite ends in the two calls.
                F_InitCellPCS(sti.GetFortranKey(),
                                (float)sti.ForwardLinkLowerBandEdge,
                                (float)sti.ForwardLinkUpperBandEdge,
                                (float)sti.SystemCarrierSpacing,
                                sti.VoiceChannelsPerRF_Channel,

                                (int)sti.OtherSystemParametersInfo.HandoffType,
                                (float)(sti.OtherSystemParametersInfo.HandoffThreshold),
                                (float)sti.OtherSystemParametersInfo.MinimumUseableLevel,
                                (float)(sti.OtherSystemParametersInfo.PowerRatio),

                                (float)sti.CdmaSystemParametersInfo.CdmaChipRate,

                                sti.CdmaSystemParametersInfo.TotalPilotCodeOffsets,
                                sti.CdmaSystemParametersInfo.TotalChannelCodes,

                                (float)(sti.CdmaSystemParametersInfo.MaxBaseStationTceErp),
                                (float)(sti.CdmaSystemParametersInfo.FrequencyReuseFactor),

                                (float)(sti.CdmaSystemParametersInfo.PercentPowerForPilotChannel),
                                (float)(sti.CdmaSystemParametersInfo.PercentPowerForTrafficChannel),
                                (float)(sti.CdmaSystemParametersInfo.PercentPowerForSyncChannel),
                                (float)(sti.CdmaSystemParametersInfo.PercentPowerForPagingChannel),

                                (float)(sti.CdmaSystemParametersInfo.HandoffInitiateThreshold),
                                (float)(sti.CdmaSystemParametersInfo.HandoffDropThreshold),
                                (float)(sti.CdmaSystemParametersInfo.OrthogonalityFactor),
                                (float)(sti.CdmaSystemParametersInfo.ImperfectApcFactor),
                                (float)(sti.CdmaSystemParametersInfo.TrafficDataRate),

                                (float)sti.SignalLevelMinimum,
                                serviceAreaBoundaryFilename,

                                sti.CdmaSystemParametersInfo.NSrchWinA,
                                (float)(sti.CdmaSystemParametersInfo.PnCOverIRatio),
                                (float)(sti.CdmaSystemParametersInfo.CdmaTargetEbOverNo),

                                sti.GetFortranIndex(),
                                sti.SystemName,
                                sti.ChannelPlanTemplate.ChannelPlanTemplateFilename,
                                (float)sti.CdmaSystemParametersInfo.SoftHandoffGain,
                                sti.OtherSystemParametersInfo.MeasuredIntrfFilename);
                return;

            }

            // This starting value is overwritten through the out parameter. The result is not
            // passed back to the caller.
            int iError = 9850;
            F_Init3GSysParameters(//size up to here is 4 bytes * 18 = 72
                                sti.GetFortranIndex(),
                                sti.SystemName,
                                sti.GetFortranKey(),
                                 (float)sti.SystemCarrierSpacing,
                                 (float)sti.ForwardLinkLowerBandEdge,
                                 (float)sti.ForwardLinkUpperBandEdge,
                                 sti.ChannelPlanTemplate.ChannelPlanTemplateFilename,
                                 serviceAreaBoundaryFilename,
                                //size up to here is (4*18) + (4*10) = 112

                            (float)sti.CdmaSystemParametersInfo3G.CdmaChipRate,
                            (float)sti.CdmaSystemParametersInfo3G.FrequencyReuseFactor,

                            sti.CdmaSystemParametersInfo3G.TotalChannelCodes,
                            (float)sti.CdmaSystemParametersInfo3G.MaxBaseStationTceErp,

                            (float)sti.CdmaSystemParametersInfo3G.PercentPowerForPilotChannel,
                            (float)sti.CdmaSystemParametersInfo3G.PercentPowerForTrafficChannel,
                            (float)sti.CdmaSystemParametersInfo3G.PercentPowerForSyncChannel,
                            (float)sti.CdmaSystemParametersInfo3G.PercentPowerForPagingChannel,

                            (float)(sti.CdmaSystemParametersInfo3G.HandoffInitiateThreshold),
                            (float)(sti.CdmaSystemParametersInfo3G.HandoffDropThreshold),
                            (float)(sti.CdmaSystemParametersInfo3G.OrthogonalityFactor),
                            (float)(sti.CdmaSystemParametersInfo3G.ImperfectApcFactor),

                            (float)(sti.CdmaSystemParametersInfo3G.SoftHandoffGain),
                            sti.CdmaSystemParametersInfo3G.TotalPilotCodeOffsets,

                            sti.CdmaSystemParametersInfo3G.NSrchWinA,
                            (float)(sti.CdmaSystemParametersInfo3G.PnCOverIRatio),
                            (float)sti.CdmaSystemParametersInfo3G.TrafficDataRate,
                            out iError);

        }

        /// <summary>
        /// 1G/2G systems are set up before 3G systems. Each list shares one service-area boundary
        /// file.
        /// </summary>
        public static void InitAllSystemTypeInfos(SystemTypeInfos system1G2G, SystemTypeInfos system3G)
        {
            //Setup system of Cells First
            foreach (SystemTypeInfo sti in system1G2G.List)
            {
                SystemInfo.InitFortranSystemInfos(sti, system1G2G.ServiceAreaBoundaryFilename, false);
            }

            foreach (SystemTypeInfo sti in system3G.List)
            {
                SystemInfo.InitFortranSystemInfos(sti, system3G.ServiceAreaBoundaryFilename, true);
            }
        }


        /// <summary>
        /// Registers every MIMO entry with the engine. Always returns 0.
        /// </summary>
        public static int InitMimoList(MimoInfoList mimoList)
        {
            foreach (MimoInfo mimoInfo in mimoList.GetInfoList())
            {
                // Capacity and maximum are both 65. If the appended text does not fit,
                // StringBuilder throws ArgumentOutOfRangeException before the native call.
                System.Text.StringBuilder mimo_method = new System.Text.StringBuilder(65, 65);
                mimo_method.Append(mimoInfo.GetMimoType());

                // The maximum is 33, so the same length limit applies to the antenna configuration
                // text.
                System.Text.StringBuilder mimo_antenna_config = new System.Text.StringBuilder(33, 33);
                mimo_antenna_config.Append(mimoInfo.GetMimoSize());


                // The second argument is always 1.
                F_InitMIMOType((int)mimoInfo.TypeAndSize, 1,
                    mimo_method,
                    mimo_antenna_config,
                    (float)(mimoInfo.DownlinkStcCoverageGain),
                    (float)(mimoInfo.DownlinkSdmaInterferenceCorrection),
                    (float)(mimoInfo.DownlinkSmDataThroughputMultiplier),
                    (float)(mimoInfo.UplinkStcCoverageGain),
                    (float)(mimoInfo.UplinkSdmaInterferenceCorrection),
                    (float)(mimoInfo.UplinkSmDataThroughputMultiplier));
            }

            return 0;
        }

        /// <summary>
        /// Initializes the Fortran side of the system for the Digital traffic type
        /// Needed to perform link budgets and studies
        /// </summary>
        /// <param name="dspi">The DigitalSystemParametersInfo all the needed parameters </param>
        /// <returns></returns>
        public static int InitDigitalSystemParameters(DigitalSystemParametersInfo dspi)
        {
            if (dspi == null)
            {
                return -1;
            }

            List<string> digSysNames = DigitalSystemDataTable.GetInstance().GetDigSysNames();
            // The engine expects a 1-based position in the table, with 0 meaning an empty table.
            // Example: names [A, B, C] with "B" gives 2.
            int typeIndex = 0; //start at 0 for not found, 1-based index so add '1'
            //find modulation type as its placed in the array
            if (digSysNames.Count == 0)
            {
                typeIndex = 0;
            }
            else
            {
                typeIndex = 1;
                foreach (string name in digSysNames)
                {
                    if (name == dspi.ModulationType)
                    {
                        break;
                    }
                    // After the loop, a missing name leaves typeIndex at Count + 1. Example: 4 for
                    // a 3-entry table, which the check below catches.
                    ++typeIndex;
                }
                if (typeIndex > digSysNames.Count)
                {
                    // The comparison is exact and case-sensitive, so names that differ only in
                    // case or spacing are not found.
                    throw new Exception("Could not find modulation type \"" + dspi.ModulationType + "\" in digital system data table \"" + DigitalSystemDataTable.GetFilename()
                        + " \"!");
                }
            }

            // This starting value is overwritten through the out parameter.
            int error_code = 9848;
            F_InitModem(typeIndex, (float)dspi.DataRate, (float)dspi.RollOffFactor, out error_code);

            return error_code;
        }

        #endregion
    }

}
