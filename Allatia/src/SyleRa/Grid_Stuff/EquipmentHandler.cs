/*
 * Keeps a vertical link-details grid consistent with the equipment libraries, where each grid
 * column i pairs txAntennaInfos[i] with rxAntennaInfos[i]. The constructor stores the equipment
 * list, loads the antenna, transmitter, receiver and transmission-line libraries from its file
 * paths, and records the row index of every setting the grid shows. UpdateData then walks the
 * columns. Where a "use database" option is on but the matching library has no names, it warns
 * once per kind per call, clears the option in both the info object and the grid cell, and
 * disables that row. It then switches between the database-driven rows and the manual-entry rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Core.Tx;
using ALLATIA.Core.EquipmentList;

using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ALLATIA.Core;

namespace SyleRa.Grid_Stuff
{
    /// <summary>
    /// Holds no grid rows of its own; it only reads and writes cells of the grid passed to the
    /// constructor, by the row indices given there.
    /// </summary>
    internal class EquipmentHandler
    {
        // data
        protected RFEquipmentListInfo _EquipmentList = new RFEquipmentListInfo();
        /// <summary>
        /// Library objects are rebuilt by UpdateLibraryData; only their name lists are consulted by
        /// UpdateData.
        /// </summary>
        private AntennaLibrary _AntennaLibrary;
        private TxLibrary _TxLibrary;
        private RxLibrary _RxLibrary;
        private TransmissionLineLibrary _LineLibrary;
        /// <summary>
        /// Start empty and are replaced by the libraries' lists; an empty list is what UpdateData
        /// treats as "no entries in the database".
        /// </summary>
        private List<string> _AntennaTypeNames = new List<string>();
        private List<string> _TransmitTransmitterTypeNames = new List<string>();
        private List<string> _ReceiveTransmitterTypeNames = new List<string>();
        private List<string> _TransmitLineTypeNames = new List<string>();

        // original windows controls
        private VerticalDataGrid _dgvLinkDetails;

        // rows in table
        private int ROW_USE_ANTENNA_TYPE_TX;
        /// <summary>
        /// Each ROW_ field is a row index into _dgvLinkDetails supplied by the caller; UpdateData
        /// addresses cells as Rows[row].Cells[i], so the same rows are reused for every column.
        /// </summary>
        private int ROW_ANTENNA_TYPE_TX;
        private int ROW_ANTENNA_PATTERN_TX;
        private int ROW_ANTENNA_PATTERN_FILENAME_TX;
        private int ROW_USE_AUTO_TILT_TX;
        private int ROW_XPOL_REJECTION_TX;
        private int ROW_ANTENNA_GAIN_TX;
        private int ROW_USE_DB_TX;
        private int ROW_TYPE_TX;
        private int ROW_MAX_POWER_TX;
        private int ROW_MIN_POWER_TX;
        private int ROW_FILE_CODE_TX;
        private int ROW_TOTAL_ERP;
        private int ROW_TX_TRANSMISSION_LINE_LENGTH;
        private int ROW_TX_TRANSMISSION_LINE_LOSS;

        /// <summary>
        /// Receive-side row indices, used the same way as the transmit ones above.
        /// </summary>
        private int ROW_USE_ANTENNA_TYPE_RX;
        private int ROW_ANTENNA_TYPE_RX;
        private int ROW_ANTENNA_PATTERN_RX;
        private int ROW_ANTENNA_PATTERN_FILENAME_RX;
        private int ROW_XPOL_REJECTION_RX;
        private int ROW_ANTENNA_GAIN_RX;
        private int ROW_USE_DB_RX;
        private int ROW_TYPE_RX;
        private int ROW_REQUIRED_SERVICE_THRESHOLD;
        private int ROW_REQUIRED_CIN;
        private int ROW_NOISE_LEVEL_TBD;
        private int ROW_SYSTEM_NOISE_FIGURE;
        private int ROW_EFF_NOISE_BANDWIDTH;
        private int ROW_FILE_CODE_RX;
        private int ROW_ADJ_CHAN_REJECTION;
        private int ROW_ROTATE_ANTENNA_TX;
        private int ROW_ROTATE_ANTENNA_RX;
        private int ROW_USE_AUTO_TILT_RX;

        // methods
        public EquipmentHandler(RFEquipmentListInfo equipmentList,
                                 VerticalDataGrid dgvLinkDetails,
                                 int USE_ANTENNA_TYPE_TX,
                                 int ANTENNA_TYPE_TX,
                                 int ANTENNA_PATTERN_TX,
                                 int ANTENNA_PATTERN_FILENAME_TX,
                                 int ROTATE_ANTENNA_TX,
                                 int XPOL_REJECTION_TX,
                                 int ANTENNA_GAIN_TX,
                                 int USE_DB_TX,
                                 int TYPE_TX,
                                 int MAX_POWER_TX,
                                 int MIN_POWER_TX,
                                 int FILE_CODE_TX,
                                 int TOTAL_ERP,
                                 int TX_TRANSMISSION_LINE_LENGTH,
                                 int TX_TRANSMISSION_LINE_LOSS,

                                 int USE_ANTENNA_TYPE_RX,
                                 int ANTENNA_TYPE_RX,
                                 int ANTENNA_PATTERN_RX,
                                 int ANTENNA_PATTERN_FILENAME_RX,
                                 int XPOL_REJECTION_RX,
                                 int ANTENNA_GAIN_RX,
                                 int USE_DB_RX,
                                 int TYPE_RX,
                                 int REQUIRED_SERVICE_THRESHOLD,
                                 int REQUIRED_CIN,
                                 int NOISE_LEVEL_TBD,
                                 int SYSTEM_NOISE_FIGURE,
                                 int EFF_NOISE_BANDWIDTH,
                                 int FILE_CODE_RX,
                                 int ADJ_CHAN_REJECTION,
                                 int ROTATE_ANTENNA_RX,

                                 int USE_AUTO_TILT_TX,
                                 int USE_AUTO_TILT_RX
)
        {
            // update the controls used
            _EquipmentList = equipmentList;
            // Must follow the assignment above, because UpdateLibraryData reads its file paths
            // from _EquipmentList; the default instance from the field initializer is discarded.
            UpdateLibraryData();
            _dgvLinkDetails = dgvLinkDetails;

            // remember rows
            ROW_USE_ANTENNA_TYPE_TX = USE_ANTENNA_TYPE_TX;
            // Arguments are positional ints, so callers must pass them in the parameter order,
            // which differs from this assignment order (rotate and auto-tilt come in other
            // places); a swapped pair compiles but toggles the wrong rows.
            ROW_ANTENNA_TYPE_TX = ANTENNA_TYPE_TX;
            ROW_ANTENNA_PATTERN_TX = ANTENNA_PATTERN_TX;
            ROW_ANTENNA_PATTERN_FILENAME_TX = ANTENNA_PATTERN_FILENAME_TX;
            ROW_ROTATE_ANTENNA_TX = ROTATE_ANTENNA_TX;
            ROW_USE_AUTO_TILT_TX = USE_AUTO_TILT_TX;
            ROW_XPOL_REJECTION_TX = XPOL_REJECTION_TX;
            ROW_ANTENNA_GAIN_TX = ANTENNA_GAIN_TX;
            ROW_USE_DB_TX = USE_DB_TX;
            ROW_TYPE_TX = TYPE_TX;
            ROW_MAX_POWER_TX = MAX_POWER_TX;
            ROW_MIN_POWER_TX = MIN_POWER_TX;
            ROW_FILE_CODE_TX = FILE_CODE_TX;
            ROW_TOTAL_ERP = TOTAL_ERP;
            ROW_TX_TRANSMISSION_LINE_LENGTH = TX_TRANSMISSION_LINE_LENGTH;
            ROW_TX_TRANSMISSION_LINE_LOSS = TX_TRANSMISSION_LINE_LOSS;

            ROW_USE_ANTENNA_TYPE_RX = USE_ANTENNA_TYPE_RX;
            ROW_ANTENNA_TYPE_RX = ANTENNA_TYPE_RX;
            ROW_ANTENNA_PATTERN_RX = ANTENNA_PATTERN_RX;
            ROW_ANTENNA_PATTERN_FILENAME_RX = ANTENNA_PATTERN_FILENAME_RX;
            ROW_XPOL_REJECTION_RX = XPOL_REJECTION_RX;
            ROW_ANTENNA_GAIN_RX = ANTENNA_GAIN_RX;
            ROW_USE_DB_RX = USE_DB_RX;
            ROW_TYPE_RX = TYPE_RX;
            ROW_REQUIRED_SERVICE_THRESHOLD = REQUIRED_SERVICE_THRESHOLD;
            ROW_REQUIRED_CIN = REQUIRED_CIN;
            ROW_NOISE_LEVEL_TBD = NOISE_LEVEL_TBD;
            ROW_SYSTEM_NOISE_FIGURE = SYSTEM_NOISE_FIGURE;
            ROW_EFF_NOISE_BANDWIDTH = EFF_NOISE_BANDWIDTH;
            ROW_FILE_CODE_RX = FILE_CODE_RX;
            ROW_ADJ_CHAN_REJECTION = ADJ_CHAN_REJECTION;
            ROW_ROTATE_ANTENNA_RX = ROTATE_ANTENNA_RX;
            ROW_USE_AUTO_TILT_RX = USE_AUTO_TILT_RX;
        }
        /// <summary>
        /// Reopens all four libraries from the paths in _EquipmentList and caches their name lists.
        /// A library file with no entries yields an empty list, which later disables the matching
        /// "use" option in the grid.
        /// </summary>
        private void UpdateLibraryData()
        {
            // open the antenna list library
            _AntennaLibrary = new AntennaLibrary(_EquipmentList.AntennaPatternLibraryFile, false);
            // Antenna names serve both the transmit and receive antenna checks.
            _AntennaTypeNames = _AntennaLibrary.Names;

            // open the TRANSMIT librarys
            _TxLibrary = new TxLibrary(_EquipmentList.BaseHubLinkTxEquipmentListFile, false);
            // Transmit types come from the base/hub link transmit list file.
            _TransmitTransmitterTypeNames = _TxLibrary.Names;

            // open the RECEIVE librarys
            _RxLibrary = new RxLibrary(_EquipmentList.BaseHubLinkRxEquipmentListFile, false);
            // Receive types come from the matching receive list file.
            _ReceiveTransmitterTypeNames = _RxLibrary.Names;

            // open Transmit Transmission Line library
            _LineLibrary = new TransmissionLineLibrary(_EquipmentList.TxLineWaveguideListFile, false);
            // Unlike the other libraries, line names come from a method call rather than a Names
            // property.
            _TransmitLineTypeNames = _LineLibrary.GetLineTypeNames();
        }

        /// <summary>
        /// Note that the existing txAntennaInfos settings get changed here...
        /// </summary>
        /// <param name="txAntennaInfos"></param>
        /// <param name="rxAntennaInfos"></param>
        public void UpdateData(List<TxAntennaInfo> txAntennaInfos, List<TxAntennaInfo> rxAntennaInfos)
        {
            // Each flag makes its warning box appear at most once per UpdateData call, however
            // many columns hit that case. Example: with three columns, an empty antenna library,
            // and columns 0 and 2 set to use an antenna type, one box is shown at column 0, both
            // columns are cleared, and the use-antenna row is disabled in all three columns.
            bool TX_ANTENNA_COMPLAINT = false;
            bool RX_ANTENNA_COMPLAINT = false;
            bool TX_TYPE_COMPLAINT = false;
            bool RX_TYPE_COMPLAINT = false;

            // update the display
            for (int i = 0; i < txAntennaInfos.Count(); i++)
            {
                // Both lists are indexed by the transmit count, so rxAntennaInfos must have at
                // least txAntennaInfos.Count entries or the List indexer throws.
                TxAntennaInfo thisTxAntennaInfo = txAntennaInfos[i];
                TxAntennaInfo thisRxAntennaInfo = rxAntennaInfos[i];

                // check database warnings for Tx antenna
                if (thisTxAntennaInfo.UseAntennaType && _AntennaTypeNames.Count == 0)
                {
                    // The option is still cleared below for every offending column even after the
                    // warning has been shown.
                    if (!TX_ANTENNA_COMPLAINT)
                    {
                        TX_ANTENNA_COMPLAINT = true;
                        MessageBox.Show("The TX Antenna has 'Use Antenna Type' on, but there are no Antennas in the Antenna Database.  Turning off the use antenna option.", "Antenna Database Warning");
                    }
                    // Clearing the flag before asAntennaType_TX is read below makes the rest of
                    // this column fall back to the manual antenna rows.
                    thisTxAntennaInfo.UseAntennaType = false;
                    // Writing the cell keeps the displayed checkbox matching the cleared flag.
                    _dgvLinkDetails.Rows[ROW_USE_ANTENNA_TYPE_TX].Cells[i].Value = false;
                    _dgvLinkDetails.EnableRow(ROW_USE_ANTENNA_TYPE_TX, i, false);
                }
                // Runs whether or not the option was on, so the user cannot switch it on when no
                // antenna types exist.
                if (_AntennaTypeNames.Count == 0)
                {
                    _dgvLinkDetails.EnableRow(ROW_USE_ANTENNA_TYPE_TX, i, false);
                }

                // check tx antenna options
                bool asAntennaType_TX = thisTxAntennaInfo.UseAntennaType;
                // The antenna-type row and the manual pattern, filename, cross-polarisation and
                // gain rows are mutually exclusive: exactly one side is enabled.
                _dgvLinkDetails.EnableRow(ROW_ANTENNA_TYPE_TX, i, asAntennaType_TX);
                _dgvLinkDetails.EnableRow(ROW_ANTENNA_PATTERN_TX, i, !asAntennaType_TX);
                _dgvLinkDetails.EnableRow(ROW_ANTENNA_PATTERN_FILENAME_TX, i, !asAntennaType_TX);
                _dgvLinkDetails.EnableRow(ROW_XPOL_REJECTION_TX, i, !asAntennaType_TX);
                _dgvLinkDetails.EnableRow(ROW_ANTENNA_GAIN_TX, i, !asAntennaType_TX);

                // check TRANSMIT TYPE warnings for TYPE_TX
                if (thisTxAntennaInfo.UseTxRxTypeDb && _TransmitTransmitterTypeNames.Count == 0)
                {
                    // Same one-warning rule as the antenna check, for transmitter types.
                    if (!TX_TYPE_COMPLAINT)
                    {
                        TX_TYPE_COMPLAINT = true;
                        MessageBox.Show("The TX has 'Use Transmitter Type Database' on, but there are no TX Types in the Database.  Turning off the use Database option.", "TX Type Database Warning");
                    }
                    // Only the cell value is reset here; the row itself is disabled by the check
                    // that follows.
                    thisTxAntennaInfo.UseTxRxTypeDb = false;
                    _dgvLinkDetails.Rows[ROW_USE_DB_TX].Cells[i].Value = false;
                }
                // An empty transmitter list locks the "use database" row for this column.
                if (_TransmitTransmitterTypeNames.Count == 0)
                {
                    _dgvLinkDetails.EnableRow(ROW_USE_DB_TX, i, false);
                }

                // check HUB transmitter options
                bool asTypeDb_TX = thisTxAntennaInfo.UseTxRxTypeDb;
                // Type selection from the database excludes the manual max/min power, file code
                // and total ERP rows.
                _dgvLinkDetails.EnableRow(ROW_TYPE_TX, i, asTypeDb_TX);
                _dgvLinkDetails.EnableRow(ROW_MAX_POWER_TX, i, !asTypeDb_TX);
                _dgvLinkDetails.EnableRow(ROW_MIN_POWER_TX, i, !asTypeDb_TX);
                _dgvLinkDetails.EnableRow(ROW_FILE_CODE_TX, i, !asTypeDb_TX);
                _dgvLinkDetails.EnableRow(ROW_TOTAL_ERP, i, !asTypeDb_TX);

                // check TRANSMIT LINE options
                bool asCustom_LineType_TX = (thisTxAntennaInfo.TransLineType == TransmissionLineLibrary.CustomName);
                // Line length is editable only for library line types, and loss only for the
                // custom type. Example: a column whose TransLineType equals
                // TransmissionLineLibrary.CustomName gets loss enabled and length disabled.
                _dgvLinkDetails.EnableRow(ROW_TX_TRANSMISSION_LINE_LENGTH, i, !asCustom_LineType_TX);
                _dgvLinkDetails.EnableRow(ROW_TX_TRANSMISSION_LINE_LOSS, i, asCustom_LineType_TX);

                // check database warnings for Rx antenna
                if (thisRxAntennaInfo.UseAntennaType && _AntennaTypeNames.Count == 0)
                {
                    // Receive-antenna warning, tracked separately from the transmit one, so both
                    // boxes can appear in one call.
                    if (!RX_ANTENNA_COMPLAINT)
                    {
                        RX_ANTENNA_COMPLAINT = true;
                        MessageBox.Show("The RX Antenna has 'Use Antenna Type' on, but there are no Antennas in the Antenna Database.  Turning off the use antenna option.", "Antenna Database Warning");
                    }
                    // Cleared before asAntennaType_RX is read, so the manual receive antenna rows
                    // become active.
                    thisRxAntennaInfo.UseAntennaType = false;
                    _dgvLinkDetails.Rows[ROW_USE_ANTENNA_TYPE_RX].Cells[i].Value = false;
                }
                // Disables the receive "use antenna type" row in every column while the antenna
                // library is empty.
                if (_AntennaTypeNames.Count == 0)
                {
                    _dgvLinkDetails.EnableRow(ROW_USE_ANTENNA_TYPE_RX, i, false);
                }

                // check Rx antenna options
                bool asAntennaType_RX = thisRxAntennaInfo.UseAntennaType;
                // Mirrors the transmit antenna switch for the receive rows.
                _dgvLinkDetails.EnableRow(ROW_ANTENNA_TYPE_RX, i, asAntennaType_RX);
                _dgvLinkDetails.EnableRow(ROW_ANTENNA_PATTERN_RX, i, !asAntennaType_RX);
                _dgvLinkDetails.EnableRow(ROW_ANTENNA_PATTERN_FILENAME_RX, i, !asAntennaType_RX);
                _dgvLinkDetails.EnableRow(ROW_XPOL_REJECTION_RX, i, !asAntennaType_RX);
                _dgvLinkDetails.EnableRow(ROW_ANTENNA_GAIN_RX, i, !asAntennaType_RX);

                // check RECEIVER TYPE warnings for TYPE_RX
                if (thisRxAntennaInfo.UseTxRxTypeDb && _ReceiveTransmitterTypeNames.Count == 0)
                {
                    // Receiver-type warning, shown at most once per call.
                    if (!RX_TYPE_COMPLAINT)
                    {
                        RX_TYPE_COMPLAINT = true;
                        MessageBox.Show("The RX has 'Use Receiver Type Database' on, but there are no RX Types in the Database.  Turning off the use Database option.", "RX Type Database Warning");
                    }
                    // The grid cell is reset along with the flag so the display matches.
                    thisRxAntennaInfo.UseTxRxTypeDb = false;
                    _dgvLinkDetails.Rows[ROW_USE_DB_RX].Cells[i].Value = false;
                }
                // An empty receiver list locks the receive "use database" row for this column.
                if (_ReceiveTransmitterTypeNames.Count == 0)
                {
                    _dgvLinkDetails.EnableRow(ROW_USE_DB_RX, i, false);
                }

                // check RECEIVER options
                bool asTypeDb_RX = thisRxAntennaInfo.UseTxRxTypeDb;
                // A database receiver type replaces seven manual rows: threshold, C/I, noise
                // level, noise figure, noise bandwidth, file code and adjacent-channel rejection.
                _dgvLinkDetails.EnableRow(ROW_TYPE_RX, i, asTypeDb_RX);
                _dgvLinkDetails.EnableRow(ROW_REQUIRED_SERVICE_THRESHOLD, i, !asTypeDb_RX);
                _dgvLinkDetails.EnableRow(ROW_REQUIRED_CIN, i, !asTypeDb_RX);
                _dgvLinkDetails.EnableRow(ROW_NOISE_LEVEL_TBD, i, !asTypeDb_RX);
                _dgvLinkDetails.EnableRow(ROW_SYSTEM_NOISE_FIGURE, i, !asTypeDb_RX);
                _dgvLinkDetails.EnableRow(ROW_EFF_NOISE_BANDWIDTH, i, !asTypeDb_RX);
                _dgvLinkDetails.EnableRow(ROW_FILE_CODE_RX, i, !asTypeDb_RX);
                _dgvLinkDetails.EnableRow(ROW_ADJ_CHAN_REJECTION, i, !asTypeDb_RX);
            }
        }
    }
}
