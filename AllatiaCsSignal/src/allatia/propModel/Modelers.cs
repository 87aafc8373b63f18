using System;
using allatia.propBasics;

namespace allatia.propModel
{
    /// <summary>Which of ERP, field strength and distance dstc works out from the other two.</summary>
    public enum DstcType
    {
        DISTANCE_FROM_ERP_AND_FS = 1,
        FS_FROM_ERP_AND_DISTANCE = 2,
        ERP_FROM_FS_AND_DISTANCE = 3,
    }

    /// <summary>Hata environment (codes as the project's Okumura-Hata environments).</summary>
    public enum HataEnvironmentType
    {
        OPEN = 1,
        SUBURBAN = 2,
        URBAN = 3,
    }
}

namespace allatia.propModel.modelers
{
    /// <summary>COST 231 Walfisch-Ikegami model (non line of sight).</summary>
    public static class Walfisch_Ikegami
    {
        public enum EnvironType
        {
            MEDIUM_CITY_SUBURBAN = 1,
            METROPOLITAN_CENTRE = 2,
        }

        /// <summary>Path loss, dB. Heights m, distance km, road width and building separation m, road orientation degrees.</summary>
        public static double Loss(double freqMhz, double dist_Km, double txHt_m, double rxHt_m, double roofHt_m, double roadWidth_m,
            double buildingSeparation_m, double roadOrientationDeg, EnvironType environ)
        {
            double l0 = Utils.FreeSpacePathloss_Mhz_Km(freqMhz, dist_Km);
            double phi = Math.Abs(roadOrientationDeg) % 180;
            if (phi > 90) phi = 180 - phi;
            double lori = phi < 35 ? -10 + 0.354 * phi : phi < 55 ? 2.5 + 0.075 * (phi - 35) : 4.0 - 0.114 * (phi - 55);
            double dhm = Math.Max(roofHt_m - rxHt_m, 0.01);
            double lrts = -16.9 - 10 * Math.Log10(roadWidth_m) + 10 * Math.Log10(freqMhz) + 20 * Math.Log10(dhm) + lori;
            double dhb = txHt_m - roofHt_m;
            double lbsh = dhb > 0 ? -18 * Math.Log10(1 + dhb) : 0;
            double ka = dhb > 0 ? 54 : dist_Km >= 0.5 ? 54 - 0.8 * dhb : 54 - 0.8 * dhb * dist_Km / 0.5;
            double kd = dhb > 0 ? 18 : 18 - 15 * dhb / roofHt_m;
            double kf = -4 + (environ == EnvironType.METROPOLITAN_CENTRE ? 1.5 : 0.7) * (freqMhz / 925 - 1);
            double lmsd = lbsh + ka + kd * Math.Log10(dist_Km) + kf * Math.Log10(freqMhz) - 9 * Math.Log10(buildingSeparation_m);
            return lrts + lmsd > 0 ? l0 + lrts + lmsd : l0;
        }
    }

    /// <summary>The Hata family: Okumura-Hata (150-1500 MHz) and COST 231-Hata (1500-2000 MHz).</summary>
    public static class Hata
    {
        /// <summary>Loss = a + b log10(d km); returns a and b.</summary>
        public static void Coefficients(PropModelType model, double freqMhz, double txHt_m, double rxHt_m, HataEnvironmentType env, out double a, out double b)
        {
            double lf = Math.Log10(freqMhz), lhb = Math.Log10(txHt_m);
            double ahm = env == HataEnvironmentType.URBAN && freqMhz >= 300 && model != PropModelType.PMT_COST_231_HATA
                ? 3.2 * Math.Pow(Math.Log10(11.75 * rxHt_m), 2) - 4.97
                : (1.1 * lf - 0.7) * rxHt_m - (1.56 * lf - 0.8);
            b = 44.9 - 6.55 * lhb;
            if (model == PropModelType.PMT_COST_231_HATA)
            {
                a = 46.3 + 33.9 * lf - 13.82 * lhb - ahm + (env == HataEnvironmentType.URBAN ? 3 : 0);
                return;
            }
            a = 69.55 + 26.16 * lf - 13.82 * lhb - ahm;
            if (env == HataEnvironmentType.SUBURBAN)
                a -= 2 * Math.Pow(Math.Log10(freqMhz / 28), 2) + 5.4;
            else if (env == HataEnvironmentType.OPEN)
                a -= 4.78 * lf * lf - 18.33 * lf + 40.94;
        }

        public static double Loss(PropModelType model, double freqMhz, double dist_Km, double txHt_m, double rxHt_m, HataEnvironmentType env)
        {
            double a, b;
            Coefficients(model, freqMhz, txHt_m, rxHt_m, env, out a, out b);
            return a + b * Math.Log10(dist_Km);
        }
    }

    public static class Utils_Fcc_Ccir_Hata
    {
        /// <summary>Field strength (dBuV/m) of a half-wave-dipole ERP (dBk) over a path of basic transmission loss lossDb at freqMhz.</summary>
        private const double ErpToFs = 139.37;

        /// <summary>
        /// Works out one of ERP (dBk), field strength (dBuV/m) and distance (km) from the other two
        /// by the model's distance law: free space, Okumura-Hata or COST 231-Hata (haatTx as the
        /// base height, rxHt as the mobile height). The FCC R6602 and CCIR/ITU-R curve models need
        /// their curve tables, which this library does not hold: they throw NotSupportedException.
        /// </summary>
        public static void dstc(PropModelType propModelType, DstcType dstcType, double freqMhz, int icrv, double haatTx, int ky_r6602_table,
            double rcvr_height_db, ref double erp, ref double fs, ref double dst_Km, int icrv2, double delta_h,
            HataEnvironmentType hataEnvironmentType, double rxHt, int ky_itur_curve, double sdc)
        {
            double a, b;
            switch (propModelType)
            {
                case PropModelType.PMT_FREE_SPACE_RMD:
                    a = 32.45 + 20 * Math.Log10(freqMhz);
                    b = 20;
                    break;
                case PropModelType.PMT_OKUMURA_HATA:
                case PropModelType.PMT_COST_231_HATA:
                    Hata.Coefficients(propModelType, freqMhz, haatTx, rxHt, hataEnvironmentType, out a, out b);
                    break;
                default:
                    throw new NotSupportedException("dstc: no distance law for " + propModelType + " in this library (curve tables not present)");
            }
            double offset = ErpToFs + 20 * Math.Log10(freqMhz);
            switch (dstcType)
            {
                case DstcType.DISTANCE_FROM_ERP_AND_FS:
                    dst_Km = Math.Pow(10, (erp + offset - fs - a) / b);
                    break;
                case DstcType.FS_FROM_ERP_AND_DISTANCE:
                    fs = erp + offset - (a + b * Math.Log10(dst_Km));
                    break;
                case DstcType.ERP_FROM_FS_AND_DISTANCE:
                    erp = fs - offset + a + b * Math.Log10(dst_Km);
                    break;
                default:
                    throw new ArgumentException("dstc: unknown DstcType " + (int)dstcType);
            }
        }
    }
}
