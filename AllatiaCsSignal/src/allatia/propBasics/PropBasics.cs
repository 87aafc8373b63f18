using System;

namespace allatia.propBasics
{
    /// <summary>Propagation model codes, as the project's propagation models store them.</summary>
    public enum PropModelType
    {
        PMT_FREE_SPACE_RMD = 1,
        PMT_FCC_RMD = 2,
        PMT_ITUR_RMD = 3,
        PMT_OKUMURA_HATA = 4,
        PMT_HATA_EXTENDED_EP_DIFFRACTION = 5,
        PMT_TIREM_ALLATIA = 6,
        PMT_FCC_ALLATIA = 7,
        PMT_FCC_FCC = 8,
        PMT_ITUR = 9,
        PMT_FCC_PT22 = 10,
        PMT_COST_231_HATA = 11,
        PMT_CUSTOM_MODEL = 12,
        PMT_FCC_MARITIME = 13,
        PMT_LONGLEY_RICE = 14,
        PMT_ANDERSON_2D = 15,
        PMT_ITUR_1546 = 16,
        PMT_ITUR_1812 = 17,
        PMT_MODIFIED_SHORTRANGE_HATA = 18,
        PMT_ITUR_452 = 19,
        PMT_EMPIRICAL_FIVEG = 20,
        PMT_MEASUREMENT_DEFINED = 21,
        PMT_2D_RAYTRACING = 40,
        PMT_3D_RAYTRACING = 41,
        PMT_WALFISCH_IKEGAMI = 42,
        PMT_SIMPLIFIED_INDOOR = 43,
        PMT_ANDERSON_HYBRID = 45,
        PMT_REMCOM_X3D_RAY_TRACING = 50,
        PMT_IEEE802SUI1 = 60,
        PMT_IEEE802SUI2 = 61,
        PMT_IEEE802SUI3 = 62,
        PMT_IEEE802SUI4 = 63,
        PMT_IEEE802SUI5 = 64,
        PMT_IEEE802SUI6 = 65,
        PMT_ALLATIA_TUNED = 80,
        PMT_SLOPE_INTERCEPT = 81,
        PMT_ALLATIA_PATHLOSS_SURFACE_MODEL = 82,
    }

    /// <summary>Radio climates (ITU-R P.617 / Longley-Rice).</summary>
    public enum ClimateType
    {
        EQUATORIAL = 1,
        CONT_SUBTROPICAL = 2,
        MARI_SUBTROPICAL = 3,
        DESERT = 4,
        CONT_TEMPERATE = 5,
        MARI_TEMPERATE_LAND = 6,
        MARI_TEMPERATE_SEA = 7,
    }

    public static class Utils
    {
        /// <summary>Free-space basic transmission loss, dB.</summary>
        public static double FreeSpacePathloss_Mhz_Km(double freqMhz, double dist_Km)
        {
            return 32.45 + 20.0 * Math.Log10(freqMhz) + 20.0 * Math.Log10(dist_Km);
        }

        /// <summary>
        /// Fresnel zone number of a point of the path (flat earth): 2 x (path difference via the
        /// point) / wavelength; positive when the point lies below the Tx-Rx ray, negative when it
        /// reaches it or above, saturated at -99.9.
        /// </summary>
        public static double FresnelZone_FlatEarth(double txElev_m, double dstTx2Pt_Km, double ptElev_m, double dstTx2Rx_Km, double rxElev_m, double freqMhz)
        {
            double dPt = 1000.0 * dstTx2Pt_Km, dRx = 1000.0 * dstTx2Rx_Km;
            double direct = Math.Sqrt(dRx * dRx + (rxElev_m - txElev_m) * (rxElev_m - txElev_m));
            double viaPt = Math.Sqrt(dPt * dPt + (ptElev_m - txElev_m) * (ptElev_m - txElev_m))
                + Math.Sqrt((dRx - dPt) * (dRx - dPt) + (rxElev_m - ptElev_m) * (rxElev_m - ptElev_m));
            double n = 2.0 * (viaPt - direct) / (300.0 / freqMhz);
            double rayElev = txElev_m + (rxElev_m - txElev_m) * (dRx > 0 ? dPt / dRx : 0);
            if (ptElev_m >= rayElev)
                n = -n;
            return Math.Max(-99.9, n);
        }

        /// <summary>
        /// Elevation angle (radians) from a station at h1 to one at h2 (metres, same datum) dist_km
        /// away, the earth's bulge taken off through the effective-earth diameter 2kR (km).
        /// </summary>
        public static double GetAngleOfElevationInRads(double h1_m, double h2_m, double dist_km, double effectiveEarthDiameter_km)
        {
            return Math.Atan((h2_m - h1_m) / (dist_km * 1000.0)) - dist_km / effectiveEarthDiameter_km;
        }
    }
}

namespace allatia.propBasics.ext
{
    public static class PropModelType_Extension
    {
        /// <summary>True for the models this library computes itself (free space, the Hata family, Walfisch-Ikegami).</summary>
        public static bool supportedByAllatiaCsSignal(this PropModelType type)
        {
            switch (type)
            {
                case PropModelType.PMT_FREE_SPACE_RMD:
                case PropModelType.PMT_OKUMURA_HATA:
                case PropModelType.PMT_COST_231_HATA:
                case PropModelType.PMT_WALFISCH_IKEGAMI:
                    return true;
                default:
                    return false;
            }
        }
    }
}
