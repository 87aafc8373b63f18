/*
 * Gives each row of the link details dialog a fixed integer identity through one enum nested in
 * the dialog's partial class.
 */
using System.Security.Permissions;
using System.Windows.Forms;





using SyleRa;


namespace BraleVio.RF_Systems.Links
{
    public partial class LinkDetailsDlg : System.Windows.Forms.Form
    {
        /// <summary>
        /// Every member sets its value explicitly, and the values run from 0 to 84 in declaration
        /// order with no gaps or repeats. That gives 85 distinct members, so any int from 0 to 84
        /// casts to a named row. A new member needs an unused value, because reordering the lines
        /// changes no numbers.
        /// </summary>
        public enum RowType
        {
            /// <summary>
            /// Rows 0 to 21 cover the site and its location, and rows 22 to 24 hold the link-wide
            /// settings.
            /// </summary>
            ROW_SITE_ID = 0,
            ROW_SITE_NAME = 1,
            ROW_FOCUS = 2,
            ROW_ELEVATION_SELECT = 3,
            ROW_ELEVATION = 4,
            ROW_OTHER_INFO = 5,
            ROW_LOCATE_RF = 6,
            ROW_LATITUDE = 7,
            ROW_LONGITUDE = 8,
            /// <summary>
            /// The same position has several row forms: degree, minute and second parts in rows 9
            /// to 16, and zone, east and north rows 17 to 20.
            /// </summary>
            ROW_LATITUDE_DEGREES = 9,
            ROW_LATITUDE_MINUTES = 10,
            ROW_LATITUDE_SECONDS = 11,
            ROW_LATITUDE_MIN_THOUS = 12,
            ROW_LONGITUDE_DEGREES = 13,
            ROW_LONGITUDE_MINUTES = 14,
            ROW_LONGITUDE_SECONDS = 15,
            ROW_LONGITUDE_MIN_THOUS = 16,
            ROW_COORD_ZONE_NUM = 17,
            ROW_COORD_UK_ZONE_LETTERS = 18,
            ROW_COORD_EAST = 19,
            ROW_COORD_NORTH = 20,
            ROW_LOCK_TO_SITE = 21,
            ROW_FREQUENCY = 22,
            ROW_STUDY_POINT_SPACING = 23,
            ROW_PROP_MODEL_NAME = 24,
            /// <summary>
            /// Transmitter rows run from 25 to 52 and end with ROW_TOTAL_ERP.
            /// </summary>
            ROW_USE_ANTENNA_TYPE_TX = 25,
            ROW_ANTENNA_TYPE_TX = 26,
            ROW_ANTENNA_PATTERN_TX = 27,
            ROW_ANTENNA_PATTERN_FILENAME_TX = 28,
            ROW_POLARIZATION_TX = 29,
            ROW_USE_AUTO_TILT_TX = 30,
            ROW_AZ_ORIENT_TX = 31,
            ROW_BEAM_TILT_TX = 32,
            ROW_ROTATE_ANTENNA_TX = 33,
            ROW_BEAM_TILT_AZ_TX = 34,
            ROW_ANTENNA_HEIGHT_TX = 35,
            ROW_XPOL_REJECTION_TX = 36,
            ROW_USE_DB_TX = 37,
            ROW_TYPE_TX = 38,
            ROW_MAX_POWER_TX = 39,
            ROW_MIN_POWER_TX = 40,
            ROW_FILE_CODE_TX = 41,
            ROW_USE_ADAPTIVE_MOD_TX = 42,
            ROW_ADAPTIVE_MOD_TABLE = 43,
            ROW_MIMO_TYPE_TX = 44,
            ROW_TX_TRANSMISSION_LINE_TYPE = 45,
            ROW_TX_TRANSMISSION_LINE_LENGTH = 46,
            ROW_TX_TRANSMISSION_LINE_LOSS = 47,
            ROW_MULTIPLEXER_LOSS_TX = 48,
            ROW_MISC_LOSSES_TX = 49,
            ROW_ANTENNA_GAIN_TX = 50,
            ROW_RADOME_LOSS_TX = 51,
            ROW_TOTAL_ERP = 52,
            /// <summary>
            /// Receiver antenna rows 53 to 64 follow transmitter rows 25 to 36 in the same order,
            /// offset by 28 (ROW_AZ_ORIENT_TX 31 + 28 = 59). The transmission line rows use an
            /// offset of 20 instead (45 to 65), so no single offset maps every transmitter row to
            /// its receiver row.
            /// </summary>
            ROW_USE_ANTENNA_TYPE_RX = 53,
            ROW_ANTENNA_TYPE_RX = 54,
            ROW_ANTENNA_PATTERN_RX = 55,
            ROW_ANTENNA_PATTERN_FILENAME_RX = 56,
            ROW_POLARIZATION_RX = 57,
            ROW_USE_AUTO_TILT_RX = 58,
            ROW_AZ_ORIENT_RX = 59,
            ROW_BEAM_TILT_RX = 60,
            ROW_ROTATE_ANTENNA_RX = 61,
            ROW_BEAM_TILT_AZ_RX = 62,
            ROW_ANTENNA_HEIGHT_RX = 63,
            ROW_XPOL_REJECTION_RX = 64,
            ROW_RX_TRANSMISSION_LINE_TYPE = 65,
            ROW_RX_TRANSMISSION_LINE_LENGTH = 66,
            ROW_RX_TRANSMISSION_LINE_LOSS = 67,
            ROW_MULTIPLEXER_LOSS_RX = 68,
            ROW_MISC_LOSSES_RX = 69,
            ROW_ANTENNA_GAIN_RX = 70,
            ROW_RADOME_LOSS_RX = 71,
            ROW_USE_DB_RX = 72,
            ROW_TYPE_RX = 73,
            ROW_REQUIRED_SERVICE_THRESHOLD = 74,
            ROW_REQUIRED_CIN = 75,
            ROW_NOISE_LEVEL_TBD = 76,
            ROW_SYSTEM_NOISE_FIGURE = 77,
            ROW_EFF_NOISE_BANDWIDTH = 78,
            ROW_FILE_CODE_RX = 79,
            ROW_ADJ_CHAN_REJECTION = 80,
            ROW_DIVERSITY_TYPE = 81,
            ROW_EFF_DIVERSITY_GAIN = 82,
            ROW_DIVERSITY_SPACING = 83,
            ROW_LINK_REL_RX = 84
        }
    }
}
