/*
 * Stand-in for F_dem84.dll, the native (Fortran) propagation and link engine behind
 * ALLATIA.Core.Studies.Fortran. It keeps no models and computes nothing: every set-up call
 * accepts its data and answers error code 0, the status call reports an idle engine at 100 %,
 * and result calls answer zeros. The licence-key call records no licensed module.
 * Built by stubs/Makefile into stubs/lib/libF_dem84.so (Mono loads it for F_dem84.dll).
 */
#include <stddef.h>

#define OK(e) do { if (e) *(e) = 0; } while (0)

static int abort_flag, warning_flag;
static int licensed_modules; /* c_program_keys: stays 0, no module is licensed */

void c_init_sigpro_project_path(char *path, int *error_code) { OK(error_code); }
void c_init_sigpro_install_path(char *path, int *error_code) { OK(error_code); }

/* The licence check: whatever key and serial number come in, no module is granted. */
void c_program_keys(int key_position, int serial_number, int ray_tracing_module_installed,
                    int cell_cdma_module_installed, int fixed_broadband_module_installed,
                    int umts_3g_module_installed, int mesh_module_installed)
{
    licensed_modules = 0;
}

void c_init_noise_calc(int c_use_standard) {}
void c_init_save1(float grid_spacing, double center_latitude, double center_longitude, float grid_width,
                  float grid_height, int nx2, int ny2, int auto_grid) {}

void c_get_status(float *azimuth, double *latitude, double *longitude, float *percent_complete,
                  char *site_status, char *operation_description1, char *operation_description2,
                  char *operation_description3, int *warning_flag_out, char *warning_message)
{
    *azimuth = 0; *latitude = 0; *longitude = 0; *percent_complete = 100;
    site_status[0] = operation_description1[0] = operation_description2[0] = operation_description3[0] = 0;
    *warning_flag_out = warning_flag;
    warning_message[0] = 0;
    warning_flag = 0;
}

void c_set_abort_flag(void) { abort_flag = 1; }
void c_set_warning_flag(int flag) { warning_flag = flag; }

/* Transmitters.cs */
void c_init_mob_remote_arrays(int num_types, int *error_code) { OK(error_code); }
void c_init_receiver(float receiver_height, int co_pol_antenna_type, float gain, const char *antenna_filename,
                     float remote_cross_pol_reject, float mobile_ERP, float mobile_rx_noise_level,
                     float mobile_rx_cin_ratio, int use_rx_filter, int filter_file_code, float rx_noise_figure,
                     float eff_noise_bandwidth, float capture_ratio, int rx_height_reference_type,
                     float rx_adj_channel_rejection, float min_mobile_ERP, float avg_rake_gain, const char *unit_name,
                     float apc_headroom, int ky_traffic_type, int **ky_service_active, float **ky_pct_deployed,
                     int num_selected_service, float speed, int ky_movement_type, float call_origin_parameter,
                     int mobile_number, float rf_out_max, float rf_out_min, float ant_cable_loss, float ant_obs_loss)
{
    *ky_service_active = NULL;
    *ky_pct_deployed = NULL;
}
void c_get_meas_pathloss(unsigned int meas_type, const char *meas_file_name, int site_num, int *error_code) { OK(error_code); }
void c_init_transmitter_array_sizes(int number_of_trans, int max_number_channels_per_tx, int max_signals, int *error_code) { OK(error_code); }
void c_init_transmitter_groups(int number_of_sector, int number_groups_with_this_sector_active, int *group_ids,
                               int *active_key, int *error_code) { OK(error_code); }

/* c_init_transmitter_sites takes over a hundred arguments ending in the error code; only that pointer is
   written. Its integer/pointer and floating arguments are listed in order so the pointer lands
   where the caller puts it. */
void c_init_transmitter_sites(int n, const char *site_id, int is_active, int is_focus_tx, const char *name,
    double latitude, double longitude, float elev, unsigned int group, float antht, float freq, float pwr,
    float line_len, float line_loss, float misc_loss, float gain, int ant_type, int pol, const char *filename,
    float az_or, float bm_tilt, float bm_tilt_az, float maxerp, float start_az, float stop_az, float az_inc,
    float odd_az, float dist_range, float dist_incr, float approx_sector_distance, float simulcast_delay_offset,
    unsigned int no_of_channels, unsigned int no_of_assignable_dlink_channels, unsigned int no_of_assignable_uplink_channels,
    float sat, float dcc, int do_lock_channels, int *channels, int use_CDMA, int CDMA_traffic_channels_per_carrier,
    int CDMA_PN_offset_index, float tx_pilot_power, float tx_traffic_power, float tx_sync_power, float tx_paging_power,
    float tx_t_add, float tx_t_drop, float tx_traffic_data_rate, float rx_cross_pol_rej, int tx_psd_file_code,
    float rx_mode_noise_figure, float rx_line_length, float rx_line_loss, float rx_misc_losses, float rx_gain,
    int rx_antenna_type, int rx_pol, const char *rx_ant_filename, float rx_az_orient, float rx_beam_tilt,
    float rx_beam_tilt_az, float rx_antenna_height, int use_rx_diversity, float rx_eff_diversity_gain,
    float tx_cross_pol_rej, float rx_eff_noise_bandwith, float rx_site_rqd_C_IN_ratio, float rx_predicted_ul_ix,
    float rx_site_adj_channel_rej, float tx_power_min, int rx_filter_file_code, float tx_circ_loss, float tx_radome_loss,
    float rx_circ_loss, float rx_radome_loss, const char *trans_tx_model_name, const char *trans_rx_model_name,
    int sector_type, int tx_sat1, int tx_sat2, int tx_sat3, float pred_voice_traffic, float meas_voice_traffic,
    float pred_data_traffic, float meas_data_traffic, float pred_data_uplink_traffic, float meas_data_uplink_traffic,
    int gsm_freq_hop_used, float gsm_freq_hop_gain, int gsm_diversity_gain_type, float gsm_fixed_diversity_gain,
    float gsm_db_per_freq_gain, int gsm_fh_sequence_no, int gsm_maio_offset, int gsm_AMR_on, int gsm_dtx_on,
    float gsm_dtx_intrf_gain, const char *dstr_coax_file, float dstr_ant_line_loss, float dstr_coupling_loss_dist,
    float dstr_coupling_loss, int no_tce_enabled_sector, int ata_id, int has_repeater, const char *repeater_owner,
    int rpt_type, float rpt_gain, int rpt_interfere, int backhaul_type, const char *backhaul_id, int mimo_index,
    int wimax_seg, int wimax_cell, int wimax_preamble, int lte_cell_id, int lte_cell_id_group, int c_amod_table_index,
    int *error_code)
{
    OK(error_code);
}

/* Links/Link.cs */
void c_init_link_array_sizes(int num_of_links, int max_num_channels_per_link, int *error_code) { OK(error_code); }
void c_init_link_groups(int number_of_link, int number_groups_with_this_link_active, int *group_ids, int *active_key,
                        int *error_code) { OK(error_code); }
void c_init_link_data(int link_number, const char *tx_id, const char *rx_id, double tx_latitude, double tx_longitude,
    double rx_latitude, double rx_longitude, int link_status, const char *tx_site_name, const char *rx_site_name,
    float tx_site_elevation, float tx_antenna_height, int tx_antenna_type, float point_increment_distance,
    float tx_frequency, int polarization, float tx_line_length, float tx_line_loss, float tx_power,
    float tx_circulator_loss, float tx_misc_system_loss, float tx_radome_loss, float tx_antenna_gain,
    const char *tx_antenna_filename, float rx_site_elevation, float rx_antenna_height, float rx_line_length,
    float rx_line_loss, float rx_threshold, float rx_circulator_loss, float rx_misc_system_loss, float rx_radome_loss,
    float rx_antenna_gain, const char *rx_antenna_filename, int rx_antenna_type, int group_no,
    int total_number_of_links, int link_diversity, float diversity_antenna_spacing, int link_reliablity_method,
    float diversity_antenna_gain, float tx_link_cross_pol_rej, float rx_link_cross_pol_rej, float rx_link_noise_figure,
    float rx_link_eff_noise_bw, float rx_link_rqd_C_IN_ratio, int no_of_link_channels, int *link_channels,
    int tx_link_PSD_file_code, int rx_link_filter_file_code, float tx_power_min, float rx_link_adj_channel_rejection,
    float tx_antenna_az_orient, float tx_antenna_beam_tilt, float tx_antenna_beam_tilt_az, float rx_antenna_az_orient,
    float rx_antenna_beam_tilt, float rx_antenna_beam_tilt_az, const char *link_tx_model_name,
    const char *link_rx_model_name, int c_amod_table_index_tx, int c_link_mimo_index_tx) {}
void c_get_link_terrain_data(int link_number, int status, int *error_code) { OK(error_code); }
void c_make_link_study_report(int link_number, const char *filename, int *error_code) { OK(error_code); }
void c_reliability_calc(int num_focus_link, float c_rx_signal_lvl, float c_required_cin, float *c_flat_fade_margin,
                        float *c_fade_margin, float *c_fade_outage_time, float *c_rain_outage_time,
                        float *c_total_reliability, int *error_code)
{
    *c_flat_fade_margin = *c_fade_margin = *c_fade_outage_time = *c_rain_outage_time = *c_total_reliability = 0;
    OK(error_code);
}
void c_set_link_study_groups(int group) {}
void c_multi_link_interference_study(int c_ky_use_link_apc, int c_ky_link_apc_objective_type,
    float c_apc_link_obj_percentage, float c_apc_link_fade_margin_objective, int c_ky_do_single_link_study,
    int c_ns_link_to_study, int report_type, const char *c_cons_pnt_chan_plan_template_file,
    const char *link_performance_file, int *error_code) { OK(error_code); }

/* Links/Reliability.cs */
void c_init_reliability_arrays(int num_array, int *error_code) { OK(error_code); }
void c_init_rel(int reliability_index, int fade_method_type, int prop_cond, int terrain_type,
    float percent_refract_grad, float other_ext_int, float disper_fade_margin, int rain_outage_analysis_method,
    const char *rain_region, float c_x_itur_specified_rain_rate, float fade_occurance_factor, float x_ITUR_c_0,
    float x_ITUR_r_c, int use_rain_fade_correction, int rain_rate_table, int use_alternate_distr_method,
    int alternate_distr_method, float fade_std_dev, int itur_method, float itur_roughness, int *error_code) { OK(error_code); }
void c_get_terrain_rms(double lat, double lon, float *roughness, int *error_code) { *roughness = 0; OK(error_code); }

/* SystemInfo.cs */
void c_init_cell_pcs(int system_type, float lower_freq, float upper_freq, float carrier_spacing,
    int channels_per_carrier, int handoff, float handoff_level, float handoff_min_threshold, float power_ratio,
    float cdma_chip_rate, int pilot_code_offset, int no_of_channel_codes, float base_erp_max_per_tce,
    float freq_reuse_factor, float percent_pilot_power, float percent_traffic_power, float percent_sync_power,
    float percent_paging_power, float cdma_handoff_add, float cdma_handoff_drop, float orthogonality_factor,
    float imperfect_apc_factor, float traffic_data_rate, float signal_level_minimum,
    const char *cell_service_boundary_file, int n_srch_win_a, float pn_c_over_i_ratio, float cdma_target_eb_over_no,
    int system_number, const char *system_name, const char *cpt_file, float cdma_soft_handoff_gain,
    const char *measured_intrf_filename) {}
void c_init_modem(int mod_type, float data_rate, float roll_off_factor, int *error_code) { OK(error_code); }
void c_init_3g_sys_parameters(int system_number, const char *system_name, int system_type, float carrier_spacing,
    float lower_freq, float upper_freq, const char *cpt_file, const char *cell_service_boundary_file,
    float cdma_chip_rate, float freq_reuse_factor, int no_of_channel_codes, float base_erp_max_per_tce,
    float percent_pilot_power, float percent_traffic_power, float percent_sync_power, float percent_paging_power,
    float cdma_handoff_add, float cdma_handoff_drop, float orthogonality_factor, float imperfect_apc_factor,
    float cdma_soft_handoff_gain, int n_cdma_pilot_inc, int n_srch_win_a, float pn_c_over_i_ratio,
    float traffic_data_rate, int *error_code) { OK(error_code); }
void c_init_mimo_type(int mimo_index, int scatter_index, char *mimo_method, char *mimo_antenna_config,
    float mimo_coverage_gain_dl, float mimo_interf_reduction_dl, float mimo_throughput_mult_dl,
    float mimo_coverage_gain_ul, float mimo_interf_reduction_ul, float mimo_throughput_mult_ul) {}
void c_init_amod_table(int index, int num_of_tables, int *activity, const char *c_table_name, void *mod_types,
    float *coding_rate, float *required_cin, float *user_mbps, int *repeat, float *power_offset,
    int c_64QAM_UL_LTE, int *c_256QAM_DL_LTE) { *c_256QAM_DL_LTE = 0; }

/* Multipoint/PMPFrequencyPlanning.cs */
void c_init_pmp_frequency_planning(float downlink_fade_magin_objective, float uplink_fade_magin_objective,
    int uplink_assignment_code, int use_multiple_access_channels, float percent_booking_on_m_a_channels,
    int random_seed) {}

/* Databases/B_DatabaseMgr.cs */
void c_init_building_database(const char *db_filename, const char *mat_char_filename, const char *attribute_filename,
    int preprocess_buildings, float height_error_margin, int *error_code) { OK(error_code); }
void c_init_groundcover_db(int type, const char *db_path, const char *attenuation_file, int *error_code) { OK(error_code); }

/* PropModel.cs */
void c_init_prop_model(int model_index, int num_models, int model_type, double percentage_of_time,
    double percentage_of_location, const char *gcattn_file, int *error_code) { OK(error_code); }
void c_test_prop_model(const char *meas_file, int unit_index, int model_index, float *slope, float *intercept,
    float *prd2D, int remote_unit_index, int site_model_index, int meas_file_type, int *error_code)
{
    *slope = *intercept = *prd2D = 0;
    OK(error_code);
}
