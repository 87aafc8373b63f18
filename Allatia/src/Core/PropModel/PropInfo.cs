/*
 * Checks whether a frequency lies in the supported band of a given propagation model type, and
 * writes a readable form of those bands into a caller-supplied StringBuilder. The single static
 * method clears the builder, picks a case by model type, appends the band text and returns an
 * inclusive range test. Each case holds its text and its numeric bounds side by side, so changing
 * one means changing the other.
 */
using System.Text;
using System.Drawing.Design;
using System.Windows.Forms.Design;

using ALLATIA.Core;
using ALLATIA.Core.FileIO.XML;
using ALLATIA.Core.Link;
using static ALLATIA.Core.PropModel.PropModel;

namespace ALLATIA.Core.PropModel
{
    public class PropInfo
    {
        /// <summary>
        /// Returns true if the range is valid.
        /// <paramref name="validRanges"/> is set to a string representing the valid ranges.
        /// </summary>
        public static bool FrequencyInValidRange(PropModel.PropModelType propModelType, double frequency,
            StringBuilder validRanges)
        {
            // Clearing first means the builder holds only this call's text. A null builder throws
            // here before any check, so callers must pass an instance.
            validRanges.Clear();
            switch (propModelType)
            {
                // All bounds are inclusive and use the same units as the text, MHz. For these six
                // types both 30 and 60000 pass, while 29.9 fails.
                case PropModelType.PMT_FREE_SPACE_RMD:
                case PropModelType.PMT_TIREM_ALLATIA:
                case PropModelType.PMT_ANDERSON_2D:
                case PropModelType.PMT_ALLATIA_TUNED:
                case PropModelType.PMT_SLOPE_INTERCEPT:
                case PropModelType.PMT_ALLATIA_PATHLOSS_SURFACE_MODEL:
                    validRanges.Append("30-60000 MHz");
                    return (frequency >= 30 && frequency <= 60000);
                case PropModelType.PMT_FCC_RMD:
                case PropModelType.PMT_FCC_ALLATIA:
                case PropModelType.PMT_FCC_PT22:
                    validRanges.Append("35-162 MHz, 174-230 MHz, 450-1000 MHz");
                    // Separate bands are accepted. 174 passes, but 300 falls in the gap between
                    // 230 and 450 and returns false even though it lies inside the outer limits.
                    return ((frequency >= 35 && frequency <= 162)
                        || (frequency >= 174 && frequency <= 230)
                        || (frequency >= 450 && frequency <= 1000));
                case PropModelType.PMT_ITUR_RMD:
                case PropModelType.PMT_ITUR:
                    validRanges.Append("20-250 MHz, 450-1000 MHz");
                    return (frequency >= 20 && frequency <= 250)
                        || (frequency >= 450 && frequency <= 1000);
                case PropModelType.PMT_ITUR_1546:
                case PropModelType.PMT_ITUR_1812:
                    validRanges.Append("30-3000 MHz");
                    return frequency >= 30 && frequency <= 3000;

                case PropModelType.PMT_ITUR_452:
                    validRanges.Append("100-50,000 MHz");
                    return frequency >= 100 && frequency <= 50000;

                case PropModelType.PMT_EMPIRICAL_FIVEG:
                    validRanges.Append("800-100,000 MHz");
                    return frequency >= 800 && frequency <= 100000;

                case PropModel.PropModelType.PMT_MODIFIED_SHORTRANGE_HATA:
                    validRanges.Append("100-10,000 MHz");
                    return frequency >= 100 && frequency <= 10000;

                case PropModelType.PMT_OKUMURA_HATA:
                    validRanges.Append("100-1500 MHz");
                    return frequency >= 100 && frequency <= 1500;

                case PropModelType.PMT_HATA_EXTENDED_EP_DIFFRACTION:
                    validRanges.Append("30-1500 MHz");
                    return frequency >= 30 && frequency <= 1500;

                // These are four bands with gaps between them: 80 passes, while 74 fails because
                // it sits between 72 and 76.
                case PropModelType.PMT_FCC_FCC:
                    validRanges.Append("54-72 MHz, 76-108 MHz, 174-230 MHz, 470-806 MHz");
                    return ((frequency >= 54 && frequency <= 72)
                        || (frequency >= 76 && frequency <= 108)
                        || (frequency >= 174 && frequency <= 230)
                        || (frequency >= 470 && frequency <= 806));

                case PropModelType.PMT_COST_231_HATA:
                    validRanges.Append("1500-2000 MHz");
                    return frequency >= 1500 && frequency <= 2000;
                case PropModelType.PMT_CUSTOM_MODEL:
                    validRanges.Append("100-10000 MHz");
                    return frequency >= 100 && frequency <= 10000;

                case PropModelType.PMT_3D_RAYTRACING:
                case PropModelType.PMT_2D_RAYTRACING:
                case PropModelType.PMT_ANDERSON_HYBRID:
                case PropModelType.PMT_REMCOM_X3D_RAY_TRACING:
                    // The text uses GHz, but the bound of 100000 in MHz is the same 100 GHz limit.
                    validRanges.Append("30 MHz - 100 GHz");
                    return frequency >= 30 && frequency <= 100000;

                case PropModelType.PMT_WALFISCH_IKEGAMI:
                    validRanges.Append("800-2000 MHz");
                    return frequency >= 800 && frequency <= 2000;

                // This case and the next three accept any frequency and append nothing, so the
                // builder is left empty while the method returns true. A NaN frequency also
                // returns true in these four cases. Every ranged case returns false for NaN,
                // because each comparison with NaN is false.
                case PropModel.PropModelType.PMT_SIMPLIFIED_INDOOR:
                    return true;

                case PropModelType.PMT_FCC_MARITIME:
                    return true;

                case PropModelType.PMT_LONGLEY_RICE:
                    return true;

                case PropModelType.PMT_MEASUREMENT_DEFINED:
                    return true;
                // Six SUI types and ten user-defined types share one 30-100000 MHz band.
                case PropModelType.PMT_IEEE802SUI1:
                case PropModelType.PMT_IEEE802SUI2:
                case PropModelType.PMT_IEEE802SUI3:
                case PropModelType.PMT_IEEE802SUI4:
                case PropModelType.PMT_IEEE802SUI5:
                case PropModelType.PMT_IEEE802SUI6:
                case PropModelType.PMT_USER_DEFINED_101:
                case PropModelType.PMT_USER_DEFINED_102:
                case PropModelType.PMT_USER_DEFINED_103:
                case PropModelType.PMT_USER_DEFINED_104:
                case PropModelType.PMT_USER_DEFINED_105:
                case PropModelType.PMT_USER_DEFINED_106:
                case PropModelType.PMT_USER_DEFINED_107:
                case PropModelType.PMT_USER_DEFINED_108:
                case PropModelType.PMT_USER_DEFINED_109:
                case PropModelType.PMT_USER_DEFINED_110:
                    validRanges.Append("30-100000 MHz");
                    return (frequency >= 30 && frequency <= 100000);
                // Any type not listed, including a value outside the enum, leaves the builder
                // without text and returns false. An empty builder alone therefore does not tell a
                // caller whether the frequency passed.
                default:
                    validRanges.Append("");
                    return false;
            }
        }

    }
}
