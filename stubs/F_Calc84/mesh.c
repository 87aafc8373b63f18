/* Stands in for the Fortran propagation engine F_Calc84.dll as the mesh planner (AMeshModel)
 * calls it: path loss is free space over the great-circle distance, and reliability is a
 * lognormal margin with 8 dB deviation; no terrain or rain is modelled. */
#include <math.h>

#define DEG2RAD (3.14159265358979323846 / 180.0)

void c_calculate_pathloss(double lat1, double lng1, float h1, double lat2, double lng2, float h2,
    float freq_mhz, int pol_vert_is_one, int prop_model_index, float point_spacing, int one_if_do_wall_crossing,
    float *path_distance, float *pt1_to_pt2_azimuth, float *pathloss, float *fresnel_zone_clearance,
    int *error_code)
{
    double p1 = lat1 * DEG2RAD, p2 = lat2 * DEG2RAD, dl = (lng2 - lng1) * DEG2RAD;
    double a = sin((p2 - p1) / 2) * sin((p2 - p1) / 2) + cos(p1) * cos(p2) * sin(dl / 2) * sin(dl / 2);
    double d = 2 * 6371.0 * atan2(sqrt(a), sqrt(1 - a));
    (void)h1; (void)h2; (void)pol_vert_is_one; (void)prop_model_index; (void)point_spacing; (void)one_if_do_wall_crossing;
    if (d < 0.001) d = 0.001;
    *path_distance = (float)d;
    *pt1_to_pt2_azimuth = (float)(atan2(sin(dl) * cos(p2), cos(p1) * sin(p2) - sin(p1) * cos(p2) * cos(dl)) / DEG2RAD);
    *pathloss = (float)(20 * log10(d) + 20 * log10(freq_mhz) + 32.45);
    *fresnel_zone_clearance = 1.0f;
    *error_code = 0;
}

void c_calculate_reliability(int method, float freq, float pathLength, float azDeg, float midLat, float midLong,
    float txElev, float rxElev, int pol, float earthRad, int clut_rx, int ky_div, float rxAntGain, float divAntGain,
    float divSpace, float signal_dbm, float noise_dbm, float inteference_dbm, float required_cin_db,
    float *flat_fade_margin, float *fade_margin_net, float *fade_outage_time, float *rain_outage_time,
    float *total_rel, float *lognorm_rel, int *error_code)
{
    double noise = 10 * log10(pow(10, noise_dbm / 10.0) + pow(10, inteference_dbm / 10.0));
    double margin = signal_dbm - noise - required_cin_db;
    double rel = 0.5 * erfc(-margin / (8.0 * sqrt(2.0)));
    (void)method; (void)freq; (void)pathLength; (void)azDeg; (void)midLat; (void)midLong; (void)txElev; (void)rxElev;
    (void)pol; (void)earthRad; (void)clut_rx; (void)ky_div; (void)rxAntGain; (void)divAntGain; (void)divSpace;
    *flat_fade_margin = (float)margin;
    *fade_margin_net = (float)margin;
    *fade_outage_time = (float)((1 - rel) * 31536000.0);
    *rain_outage_time = 0;
    *total_rel = (float)rel;
    *lognorm_rel = (float)rel;
    *error_code = 0;
}
