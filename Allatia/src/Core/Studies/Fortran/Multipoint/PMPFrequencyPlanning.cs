/*
 * Passes a channel plan template's fade margin objectives, assignment mode, overbooking percentage
 * and random seed to the native library to set up point-to-multipoint frequency planning; the
 * public wrapper always returns true.
 */
using System;
using System.Runtime.InteropServices;
using ALLATIA.Core.Channels;

namespace ALLATIA.Core.Studies.Fortran.Multipoint
{
    public class PMPFrequencyPlanning
    {
        [DllImport("F_dem84.dll", EntryPoint = "c_init_pmp_frequency_planning",
                   CallingConvention = CallingConvention.Cdecl)]
        protected static extern void F_InitPMPFrequencyPlanning(
            [In] Single downlink_fade_magin_objective,
            [In] Single uplink_fade_magin_objective,
            [In] Int32 uplink_assignment_code,
            [In] Int32 use_multiple_access_channels,
            [In] Single percent_booking_on_m_a_channels,
            [In] Int32 random_seed);

        public static bool InitPMPFrequencyPlanning(ChannelPlanTemplateInfo channelPlanTemplateInfo)
        {
            F_InitPMPFrequencyPlanning(
                (Single)channelPlanTemplateInfo.DownlinkFadeMarginObjective,
                (Single)channelPlanTemplateInfo.UplinkFadeMarginObjective,
                (int)channelPlanTemplateInfo.ChannelAssignmentMode,
                channelPlanTemplateInfo.AssignMultipleAccessChannels ? 1 : 2,
                (Single)channelPlanTemplateInfo.MaximumChannelOverbookingPc,
                channelPlanTemplateInfo.RandomSeed);

            return true;
        }
    }
}
