/*
 * Reacts to edits in the link details grid, where each row is one field and column 0 or 1 is the
 * first or second link end. Grid event handlers validate input, and the Update* dispatchers route
 * each changed check box, combo box, numeric or button cell by its row index to a handler for that
 * end. Most handlers first call LinkGridToData so the link data matches the grid, then write
 * results back into other rows of the same column. Receiver rows are tied together: noise level
 * follows noise figure and bandwidth, and threshold is the required C/(I+N) ratio plus the noise
 * level. The file also maps propagation model names to per-link indices, derives the second end's
 * position from path azimuth and length, and opens the link study dialog for the current link.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DataGridViewNumericUpDownElements;

using ALLATIA.Core;
using ALLATIA.Core.Link;
using ALLATIA.Core.Studies;
using ALLATIA.Core.PropModel;
using ALLATIA.Core.Tx;

using ALLATIA.Geo;

using ALLATIA.Util;
using ALLATIA.Util.Help;

using SyleRa;
using SyleRa.Grid_Stuff;

using BraleVio;
using BraleVio.RF_Systems;
using BraleVio.Studies;
using BraleVio.Studies.PropagationModels;
using BraleVio.Studies.Link;

namespace BraleVio.RF_Systems.Links
{
    public partial class LinkDetailsDlg : Form
    {

        /// <summary>
        /// Applies the receiver type chosen in row 73 to one end (column 0 is First, column 1 is
        /// Second), copying its library values into both the receiver data and grid rows 75 and
        /// 77–80. If the library has no entry for the name, nothing is changed, including TxRxType.
        /// </summary>
        private void SelectRxEquipmentType(int col)
        {
            string rxTypeSelection = _dgvLinkDetails.Rows[73].Cells[col].Value.ToString();
            ALLATIA.Core.EquipmentList.ReceiverData rxData = _RxLibrary.GetData(rxTypeSelection);
            if (rxData != null)
            {
                ALLATIA.Core.Link.LinkAntennaInfo receiveAntenna = _CurLinkInfo.First.RXLinkAntennaInfo;
                ALLATIA.Core.Link.LinkReceiverInfo receiverInfo = _CurLinkInfo.First.LinkReceiverInfo;
                // Starts from the first end and switches only for column 1, so any other column
                // value is treated as the first end.
                if (col == 1)
                {
                    receiveAntenna = _CurLinkInfo.Second.RXLinkAntennaInfo;
                    receiverInfo = _CurLinkInfo.Second.LinkReceiverInfo;
                }

                receiveAntenna.TxRxType = rxTypeSelection;

                // Fill out Receiver Info
                receiverInfo.RequiredServiceCIN_Ratio = rxData.Required_CIN_Ratio;
                receiverInfo.SystemNoiseFigure = rxData.NoiseFigure;
                receiverInfo.EffNoiseBandwidth = rxData.EquivalentBandwidth;
                receiverInfo.FilterFileCode = (int)rxData.RxFilterFileCode;
                receiverInfo.AdjacentChannelRejection = rxData.AdjacentChannelRejection;

                // Fill the Grid
                _dgvLinkDetails.Rows[75].Cells[col].Value = rxData.Required_CIN_Ratio;
                _dgvLinkDetails.Rows[77].Cells[col].Value = rxData.NoiseFigure;
                _dgvLinkDetails.Rows[78].Cells[col].Value = rxData.EquivalentBandwidth;
                _dgvLinkDetails.Rows[79].Cells[col].Value = rxData.RxFilterFileCode;
                _dgvLinkDetails.Rows[80].Cells[col].Value = rxData.AdjacentChannelRejection;

                // Runs last because CalcNoiseLevel reloads the grid into the data and needs the
                // noise figure and bandwidth written just above. It also refreshes the threshold
                // and ratio rows.
                double noiseLevel = CalcNoiseLevel(col);
                _dgvLinkDetails.Rows[76].Cells[col].Value = noiseLevel;                
            }

            return;
        }

        /// <summary>
        /// Stores the row 72 check box state on the matching end's receive antenna. It then
        /// reapplies the selected receiver type and refreshes which receiver controls are enabled.
        /// </summary>
        private void UseRxEquipmentListFile(int col)
        {
            bool bUseRxEquipmentListInfo = false;
            string strUseRxEquipmentListInfo = _dgvLinkDetails.Rows[72].Cells[col].Value.ToString();
            // A cell text that is not "True" or "False" parses as false, so the equipment list is
            // then treated as unused.
            Boolean.TryParse(strUseRxEquipmentListInfo, out bUseRxEquipmentListInfo);

            if (col == 0)
            {
                _CurLinkInfo.First.RXLinkAntennaInfo.UseTxRxTypeDb = bUseRxEquipmentListInfo;
            }
            else
            {
                _CurLinkInfo.Second.RXLinkAntennaInfo.UseTxRxTypeDb = bUseRxEquipmentListInfo;
            }

            SelectRxEquipmentType(col);

            EnableDisableRxEquipmentListControls();
        }

        /// <summary>
        /// Take checkbox and enable or disable the AMOD controls
        /// </summary>
        private void UseAMODTable(int col)
        {
            bool bUseAmodTable = true;
            string strUseAmodTable = _dgvLinkDetails.Rows[42].Cells[col].Value.ToString();
            Boolean.TryParse(strUseAmodTable, out bUseAmodTable);

            if (col == 0)
            {
                _CurLinkInfo.First.UseAmodTable = bUseAmodTable;
            }
            else
            {
                _CurLinkInfo.Second.UseAmodTable = bUseAmodTable;
            }

            bool bUseRx = true;
            string strUseRx = _dgvLinkDetails.Rows[72].Cells[col].Value.ToString();
            Boolean.TryParse(strUseRx, out bUseRx);

            // Rows 74 and 75 stay editable only when neither AMOD nor the receiver list is in use.
            // For example, AMOD off and list off gives enabled; if either is on, they are
            // disabled.
            bool bEnable = !bUseAmodTable;
            if (bUseRx)
            {
                bEnable = false;
            }

            // Row 43 follows the AMOD flag directly: it is enabled only while the AMOD table is
            // used.
            EnableRow(43, col, bUseAmodTable);
            EnableRow(75, col, bEnable);
            EnableRow(74, col, bEnable);
        }

        /// <summary>
        /// Computes and returns the noise level for one end. It also writes threshold (row 74),
        /// required ratio (row 75) and noise level (row 76) into the grid, so these three rows
        /// always agree after a call.
        /// </summary>
        private double CalcNoiseLevel(int col)
        {
            // Syncs the grid into _CurLinkInfo first, so the noise figure or bandwidth the user
            // just edited is used.
            LinkGridToData();

            bool zeroEFFFound = false;
            double origEFFBW = 0.0;

            ALLATIA.Core.Link.LinkReceiverInfo linkReceiverInfo = col == 0 ? _CurLinkInfo.First.LinkReceiverInfo : _CurLinkInfo.Second.LinkReceiverInfo;

            // The noise level calculation needs to use the minimum value rather than
            // 0.0 for the effective noise bandwidth:
            if (Math.Abs(linkReceiverInfo.EffNoiseBandwidth) < ALLATIA.Core.Tx.ReceiverInfo.GetMinimumEFFNoiseBandwidth())
            {
                origEFFBW = linkReceiverInfo.EffNoiseBandwidth;
                linkReceiverInfo.EffNoiseBandwidth = ALLATIA.Core.Tx.ReceiverInfo.GetMinimumEFFNoiseBandwidth();
                zeroEFFFound = true;
            }

            // The flag passed in is true only when the common blocks temperature setting is
            // STANDARD.
            double noiseLevel = linkReceiverInfo.GetNoiseLevel(_CommonBlocksInfo.UplinkIX.Temperature == UplinkIX.TemperatureType.STANDARD);

            if (zeroEFFFound)
            {
                linkReceiverInfo.EffNoiseBandwidth = origEFFBW;  // Restore original value
            }

            // Threshold is the sum of two dB quantities. For example, a ratio of 20 and a noise
            // level of -110 gives a threshold of -90.
            double thresholdValue = linkReceiverInfo.RequiredServiceCIN_Ratio + noiseLevel;
            _dgvLinkDetails.Rows[74].Cells[col].Value = thresholdValue;
            _dgvLinkDetails.Rows[75].Cells[col].Value = linkReceiverInfo.RequiredServiceCIN_Ratio;
            _dgvLinkDetails.Rows[76].Cells[col].Value = noiseLevel;
            return noiseLevel;
        }

        /// <summary>
        /// Calculate noise figure based upon the noise level
        /// </summary>
        private void CalcNoiseFigure(int rowIndex)
        {
            double noiseValue = 0.0;

            LinkGridToData();

            // First and Second End
            for (int i = 0; i <= 1; i++)
            {
                ALLATIA.Core.Link.LinkReceiverInfo linkReceiverInfo = i == 0 ? _CurLinkInfo.First.LinkReceiverInfo : _CurLinkInfo.Second.LinkReceiverInfo;

                string strNoiseValue = _dgvLinkDetails.Rows[76].Cells[i].Value.ToString();
                // An empty or unparsable noise cell yields 0.0, which is then passed to
                // SetNoiseLevel.
                Double.TryParse(strNoiseValue, out noiseValue);

                linkReceiverInfo.SetNoiseLevel(noiseValue, _CommonBlocksInfo.UplinkIX.Temperature == UplinkIX.TemperatureType.STANDARD);

                // Threshold is refreshed for both an edited ratio (row 75) and an edited noise
                // level (row 76).
                _dgvLinkDetails.Rows[74].Cells[i].Value = linkReceiverInfo.RequiredServiceCIN_Ratio + noiseValue;

                // Only a noise level edit changes the noise figure, so row 77 is rewritten only
                // for row 76. A ratio edit leaves it alone.
                if (rowIndex == 76)
                {
                     _dgvLinkDetails.Rows[77].Cells[i].Value = linkReceiverInfo.SystemNoiseFigure;
                }
            }

            return;
        }

        /// <summary>
        /// The cell passed may or may not be a CheckBox,
        /// so check first
        /// </summary>
        private void UpdateForCheckBox(DataGridViewCell theCell)
        {
            if (theCell == null)
            {
                return;
            }

            DataGridViewCheckBoxCell checkBoxCell = theCell as DataGridViewCheckBoxCell;
            if (checkBoxCell == null)
            {
                return;
            }

            if (checkBoxCell.RowIndex == 25 ||
                checkBoxCell.RowIndex == 53)
            {
                ToggleUseAntenna(checkBoxCell.RowIndex, checkBoxCell.ColumnIndex);
                return;
            }

            if (checkBoxCell.RowIndex == 37)
            {
                UseTxEquipmentListFile(checkBoxCell.ColumnIndex);
                return;
            }

            if (checkBoxCell.RowIndex == 30 ||
                checkBoxCell.RowIndex == 58)
            {
                CalcAutoTilt(checkBoxCell.RowIndex, checkBoxCell.ColumnIndex);
                return;
            }

            if (checkBoxCell.RowIndex == 33 ||
                checkBoxCell.RowIndex == 61)
            {
                ToggleRotateAntenna(checkBoxCell.RowIndex, checkBoxCell.ColumnIndex);
                return;
            }

            if (checkBoxCell.RowIndex == 72)
            {
                UseRxEquipmentListFile(checkBoxCell.ColumnIndex);
                return;
            }

            if (checkBoxCell.RowIndex == 42)
            {
                UseAMODTable(checkBoxCell.ColumnIndex);
                return;
            }

            // Forward Focused, Check Reverse Focused
            if (checkBoxCell.RowIndex == 2)
            {
                bool isFocused = false;
                // EditingCellFormattedValue reflects the check state still being edited, which
                // Value may not yet hold. Unchecking returns without touching the other end.
                bool.TryParse(checkBoxCell.EditingCellFormattedValue.ToString(), out isFocused);
                if (isFocused == false)
                {
                    return;
                }

                // Forward (column 0) and reverse (column 1) focus are mutually exclusive. Checking
                // one clears the other cell and sets the matching focus across the link list.
                if (checkBoxCell.ColumnIndex == 0)
                {
                    _dgvLinkDetails.Rows[2].Cells[1].Value = false;
                    _LinkInfoList.SetListFocusForward(_CurLinkInfo);
                }
                else
                {
                    _dgvLinkDetails.Rows[2].Cells[0].Value = false;
                    _LinkInfoList.SetListFocusReverse(_CurLinkInfo);
                }
            }
        }

        /// <summary>
        /// The cell passed may or may not be a ComboBox,
        /// so check first
        /// </summary>
        private void UpdateForComboBox(DataGridViewCell theCell)
        {
            if (theCell == null)
            {
                return;
            }

            DataGridViewComboBoxCell comboBoxCell = theCell as DataGridViewComboBoxCell;
            if (comboBoxCell == null)
            {
                return;
            }

            if (comboBoxCell.RowIndex == 26 || comboBoxCell.RowIndex == 54)
            {
                bool bTransmit = (comboBoxCell.RowIndex == 26);
                SelectAntennaType(bTransmit, comboBoxCell.ColumnIndex);
                return;
            }

            if (comboBoxCell.RowIndex == 27 || comboBoxCell.RowIndex == 55)
            {
                EnableDisableAntennaPatternControls();
                return;
            }

            if (comboBoxCell.RowIndex == 38)
            {
                SelectTxEquipmentType(comboBoxCell.ColumnIndex);
                return;
            }

            if (comboBoxCell.RowIndex == 73)
            {
                SelectRxEquipmentType(comboBoxCell.ColumnIndex);
                return;
            }

            if (comboBoxCell.RowIndex == 45 || comboBoxCell.RowIndex == 65)
            {
                // Row 45 selects the true (first) variant of the line loss calculation and row 65
                // the false one. The grid and form are then redrawn at once so the new values show
                // while the combo is still active.
                CalcTransmissionLineLoss((comboBoxCell.RowIndex == 45) ? true : false);

                _dgvLinkDetails.UpdateCellValue(comboBoxCell.ColumnIndex, comboBoxCell.RowIndex);
                _dgvLinkDetails.Update();
                this.Update();
                return;
            }

            if (comboBoxCell.RowIndex == 81)
            {
                DiversityReceiveAntenna();
                return;
            }

            if (comboBoxCell.RowIndex == 3)
            {
                // The coordinate pairs are rebuilt from the current state before elevations are
                // recalculated.
                _dgvLinkDetails.CalcElevation(GetCoordPairs(), _ProjCoordSys);
                return;
            }

            if (comboBoxCell.RowIndex == 24)
            {
                PropModelComboSelection(theCell);
                return;
            }

            if (comboBoxCell.RowIndex == 29)
            {
                TogglePolarization();
                return;
            }

            if (comboBoxCell.RowIndex == 21)
            {
                UpdateLockSite();
                return;
            }
        }

        /// <summary>
        /// The cell passed may or may not be a NumericUpDown Cell
        /// so check first
        /// </summary>
        private void UpdateForNumericCell(DataGridViewCell theCell)
        {
            if (theCell == null)
            {
                return;
            }

            DataGridViewNumericUpDownCell numericCell = theCell as DataGridViewNumericUpDownCell;
            if (numericCell == null)
            {
                return;
            }

            string rowName = numericCell.OwningRow.HeaderCell.Value.ToString();

            // Update Max Transmit Power
            if (numericCell.RowIndex == 52)
            {
                // Row 52 is read in the user's power display units. Only values within the ERP
                // limits are converted; out-of-range values are passed on as typed.
                string erp = _dgvLinkDetails.Rows[52].Cells[numericCell.ColumnIndex].Value.ToString();

                double erpvalue = 0.0;
                double.TryParse(erp, out erpvalue);

                if (erpvalue >= TOTAL_ERP_LOWER_LIMIT && erpvalue <= TOTAL_ERP_UPPER_LIMIT)
                {
                    erpvalue = MapPrefInfo.ConvertFromPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, erpvalue);

                    if (MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd)
                    {
                        // Adds the 2.15 dB difference between dBd and dBi references when gains
                        // are shown in dBd.
                        erpvalue += 2.15;
                    }
                }

                // If using stored power indicator is checked, return and don't update power field
                object objUsePowerInFile = _dgvLinkDetails.Rows[37].Cells[numericCell.ColumnIndex].Value;
                bool bUsePowerInFile = false;
                Boolean.TryParse(objUsePowerInFile.ToString(), out bUsePowerInFile);
                if (bUsePowerInFile)
                {
                    return;
                }

                // Update the max transmit power
                double maxTransmitPower = 0.0;
                if (numericCell.ColumnIndex == 0)
                {
                    maxTransmitPower = _CurLinkInfo.First.TXLinkAntennaInfo.UpdateMaxTransmitPower(erpvalue);
                }
                else
                {
                    maxTransmitPower = _CurLinkInfo.Second.TXLinkAntennaInfo.UpdateMaxTransmitPower(erpvalue);
                }

                // The returned maximum transmit power is converted back to display units before it
                // is written into row 39 of the same column.
                maxTransmitPower = MapPrefInfo.ConvertToPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, maxTransmitPower);
                _dgvLinkDetails.Rows[39].Cells[numericCell.ColumnIndex].Value = maxTransmitPower;

                return;
            }

            // Transmit Power
            if (numericCell.RowIndex == 39 ||
                numericCell.RowIndex == 40 ||
                numericCell.RowIndex == 47 ||
                numericCell.RowIndex == 48 ||
                numericCell.RowIndex == 49 ||
                numericCell.RowIndex == 50 ||
                numericCell.RowIndex == 51)
            {
                CalcEstimatedERP(true);
                return;
            }

            // Location tab
            if (numericCell.RowIndex == 7 ||
                numericCell.RowIndex == 8 ||
                numericCell.RowIndex == 9 ||
                numericCell.RowIndex == 10 ||
                numericCell.RowIndex == 11 ||
                numericCell.RowIndex == 12 ||
                numericCell.RowIndex == 13 ||
                numericCell.RowIndex == 14 ||
                numericCell.RowIndex == 15 ||
                numericCell.RowIndex == 16 ||
                numericCell.RowIndex == 17 ||
                numericCell.RowIndex == 18 ||
                numericCell.RowIndex == 19 ||
                numericCell.RowIndex == 20)
            {
                SetPathAndLength();

                _dgvLinkDetails.CalcElevation(GetCoordPairs(), _ProjCoordSys);
                return;
            }

            if (numericCell.RowIndex == 46)
            {
                CalcTransmissionLineLoss(true);
                return;
            }

            if (numericCell.RowIndex == 66)
            {
                CalcTransmissionLineLoss(false);
                return;
            }

            if (numericCell.RowIndex == 74)
            {
                CalcThreshold();
                return;
            }

            if (numericCell.RowIndex == 75 || numericCell.RowIndex == 76)
            {
                CalcNoiseFigure(numericCell.RowIndex);
                return;
            }

            if (numericCell.RowIndex == 77 || numericCell.RowIndex == 78)
            {
                CalcNoiseLevel(numericCell.ColumnIndex);
                return;
            }

            // Rows 31 and 59 feed the rotation on rows 33 and 61, and both ends are refreshed
            // because the rotation depends on both positions.
            if (numericCell.RowIndex == 31)
            {
                ToggleRotateAntenna(33, 0);
                ToggleRotateAntenna(33, 1);
                return;
            }

            if (numericCell.RowIndex == 59)
            {
                ToggleRotateAntenna(61, 0);
                ToggleRotateAntenna(61, 1);
                return;
            }

            return;
        }

        /// <summary>
        /// Validate Name, Transmitter Id, and Receiver Id 
        /// </summary>
        private bool ValidateIDs(DataGridViewCell theCell)
        {
            return _dgvLinkDetails.ValidateIDs(theCell, _CurLinkInfo, _LinkInfoList);
        }

        /// <summary>
        /// Validate Path Length and Point Spacing fields
        /// </summary>
        private bool ValidateNumericCell(DataGridViewCell theCell)
        {
            if (theCell == null)
            {
                return true;
            }

            DataGridViewNumericUpDownCell numericCell = theCell as DataGridViewNumericUpDownCell;
            if (numericCell == null)
            {
                return true;
            }

            // Study Point Distance
            if (numericCell.RowIndex == 23)
            {
                double sPD = 0.0;
                double pLength = (double)_nudPathLength.Value;

                // EditedFormattedValue gives the text still being typed, so the check sees the
                // pending value before it is committed.
                object valueSpdAsObject = _dgvLinkDetails.Rows[23].Cells[theCell.ColumnIndex].EditedFormattedValue;
                Double.TryParse(valueSpdAsObject.ToString(), out sPD);

                // A spacing that parses as 0 gives an infinite ratio when the path length is
                // positive, so it is rejected like any too-small spacing.
                if (pLength / sPD > 10000.0)
                {
                    // A read-only spacing cannot be fixed by the user, so it is reset and
                    // accepted. For example, a path length of 50 gives 50/10000 = 0.005, plus
                    // 0.001 is 0.006, which allows about 8,333 points.
                    if (theCell.ReadOnly)
                    {
                        string unitsDesc = (MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC) ? " km" : " mi";
                        double newSPD = (pLength / 10000.0);
                        theCell.Value = newSPD + 0.001;
                        MessageBox.Show("There can be no more than 10,000 terrain points along the transmitter/receiver path.  " +
                                        "The point spacing for Link End " + (theCell.ColumnIndex + 1) + " is too small.  " +
                                        "Automatically resetting value to " + theCell.EditedFormattedValue + unitsDesc,
                                        "Point Spacing Error");
                        return true;
                    }
                    else
                    {
                        MessageBox.Show("There can be no more than 10,000 terrain points along the transmitter/receiver path.  Please increase the study point spacing for Link End " + (theCell.ColumnIndex + 1) + ".", "Point Spacing Error");
                        return false;
                    }
                }
            }

            return true;
        }

        #region Antenna Pattern File and Folder
        /// <summary>
        /// Antenna Pattern File(s): ... button
        /// </summary>
        private void DisplayAntennaPattern(DataGridViewButtonCell btnCell)
        {
            StringBuilder strSection = new StringBuilder();
            StringBuilder strKey = new StringBuilder();
            StringBuilder strDefault = new StringBuilder();
            StringBuilder strValue = new StringBuilder();
            StringBuilder strName = new StringBuilder();

            strSection.Append("FolderPaths");
            strKey.Append("ANTENNAEPATTERNFOLDER");

            // Default directory
            strDefault.Append("*INVALID DIRECTORY NAME*");

            // Sizes the buffer to match the 255-character limit passed to the INI lookup below. If
            // the key is missing, the default marker text is used as the folder.
            strValue.Length = 255;

            strName.Append(DataPath.GetALLATIAConfigDir() + "ALLATIA.INI");

            GetPrivateProfileString(strSection, strKey, strDefault, strValue, 255, strName);
            PathTokenizer.AntennaPatternDir = PathTokenizer.UntokenizePath(strValue.ToString(),false);

            object objCurrValue = ((DataGridView)_dgvLinkDetails).CurrentCell.Value;
            string aryFName = objCurrValue == null ? "" : ((DataGridView)_dgvLinkDetails).CurrentCell.Value.ToString();

            // The stored file name may be tokenized, so it is expanded to a real path before being
            // handed to the dialog.
            string tokenizedAryFName = PathTokenizer.UntokenizePath(aryFName, false);
            StringBuilder aryName = new StringBuilder(tokenizedAryFName);
            // Presets a 500-character buffer to receive the result from the pattern dialog.
            StringBuilder mesg = new StringBuilder() { Length = 500 };

            // The form is disabled while the external dialog runs, since that dialog gets only the
            // grid's window handle. It is re-enabled and repainted afterwards.
            this.Enabled = false;

            bool CanEdit = !((DataGridView)_dgvLinkDetails).Rows[btnCell.RowIndex].Cells[btnCell.ColumnIndex].ReadOnly;
            bool status = DisplayAntennaPatternDlg((int)_dgvLinkDetails.Handle, aryName, /*canEdit*/ CanEdit, mesg);

            this.Enabled = true;
            this.Refresh();

            String strName_Installed = "";

            if (status == true)
            {
                if (CanEdit == true)
                {
                    // The returned path is tokenized again so the cell stores the same form it was
                    // read in.
                    strName_Installed = PathTokenizer.TokenizedPathInstall(mesg.ToString());

                    ((DataGridView)_dgvLinkDetails).CurrentCell.Value = strName_Installed;
                }
            }

            return;
        }
        #endregion

        /// <summary>
        /// Updated for button press
        /// </summary>
        private void UpdateForButtonCell(DataGridViewButtonCell btnCell)
        {
            if (btnCell == null)
            {
                return;
            }
            if (btnCell.ReadOnly == true)
            {
                return;
            }

            // Antenna Pattern File(s)
            if (btnCell.RowIndex == 28 || btnCell.RowIndex == 56)
            {
                DisplayAntennaPattern(btnCell);
                return;
            }

            if (btnCell.RowIndex == 5)
            {
                // Column 0 edits the first end's OtherInfo and any other column edits the
                // second's. The dialog changes that object directly.
                ALLATIA.Core.Tx.OtherInfo txOtherInfo = (btnCell.ColumnIndex == 0) ? _CurLinkInfo.First.OtherInfo : _CurLinkInfo.Second.OtherInfo;

                OtherInfoDlg otherInfoDlg = new OtherInfoDlg(txOtherInfo);
                otherInfoDlg.ShowDialog(this);
                return;
            }

            if (btnCell.RowIndex == 6)
            {
                bool bSuccess = _dgvLinkDetails.LocateItem(btnCell.ColumnIndex, GetBaseStationInfos(), _Datum, _ProjCoordSys);
                // A failed locate cancels and closes the whole details dialog.
                if (bSuccess == false)
                {
                    DialogResult = DialogResult.Cancel;
                    this.Close();
                }
                return;
            }

            return;
        }      

        /// <summary>
        /// shortcut to Enable a row based on the row index
        /// </summary>
        private void EnableRow(int row, int col, bool bEnable)
        {
            _dgvLinkDetails.EnableRow(row, col, bEnable);
        }

        /// <summary>
        /// Runs the ID check for row 0 text cells and the spacing check for numeric cells.
        /// Value-changed handling is suppressed while they run, so resets made during validation do
        /// not start recalculations.
        /// </summary>
        private void _dgvLinkDetails_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Cancel already set by an earlier step means the entry failed, so these checks are
            // skipped.
            if (e.Cancel == true)
            {
                // The cell value was entered incorrectly.
                // No reason to validate further.
                return;
            }

            DataGridView theGrid = sender as DataGridView;
            if (theGrid == null)
            {
                return;
            }

            // Name, Transmitter Site, Receiver Site (TextBox)
            _dgvLinkDetails.SuppressCellValueChanged(true);
            DataGridViewTextBoxCell textCell = theGrid.CurrentCell as DataGridViewTextBoxCell;
            if (textCell != null && textCell.RowIndex == 0)
            {
                bool bValidate = ValidateIDs(textCell);
                e.Cancel = !bValidate;
            }

            // Point Spacing (Numeric)
            DataGridViewNumericUpDownCell numericCell = theGrid.CurrentCell as DataGridViewNumericUpDownCell;
            if (numericCell != null)
            {
                bool bValidateNumericCell = ValidateNumericCell(numericCell);
                e.Cancel = !bValidateNumericCell;
            }
            _dgvLinkDetails.SuppressCellValueChanged(false);
        }

        /// <summary>
        /// A new path length changes the points-per-spacing ratio at both ends, so row 23 is
        /// rechecked for column 0 and then column 1. The first failing cell is made current and
        /// opened for editing.
        /// </summary>
        private void _nudPathLength_Validating(object sender, CancelEventArgs e)
        {
            bool bValidateNumericCell = ValidateNumericCell(_dgvLinkDetails.Rows[23].Cells[0]);
            if (bValidateNumericCell == false)
            {
                _dgvLinkDetails.CurrentCell = _dgvLinkDetails.Rows[23].Cells[0];
            }
            if (bValidateNumericCell == true)
            {
                bValidateNumericCell = ValidateNumericCell(_dgvLinkDetails.Rows[23].Cells[1]);
                if (bValidateNumericCell == false)
                {
                    _dgvLinkDetails.CurrentCell = _dgvLinkDetails.Rows[23].Cells[1];
                }
            }
            if (bValidateNumericCell == false)
            {
                _dgvLinkDetails.BeginEdit(true);
            }            
        }

        /// <summary>
        /// Checks run in order: first name/ID, second name/ID, then both point spacings. Each runs
        /// only while the previous ones passed. e.Cancel stops the form from validating if any
        /// fails.
        /// </summary>
        private void LinkDetailsDlg_Validating(object sender, CancelEventArgs e)
        {
            bool bValidate = ValidateIDs(_dgvLinkDetails.Rows[0].Cells[0]);
            if (bValidate == true)
            {
                bValidate = ValidateIDs(_dgvLinkDetails.Rows[0].Cells[1]);
            }

            if (bValidate == true)
            {
                bValidate = ValidateNumericCell(_dgvLinkDetails.Rows[23].Cells[0]);
                _dgvLinkDetails.Rows[23].Cells[0].Selected = true;
            }
            if (bValidate == true)
            {
                bValidate = ValidateNumericCell(_dgvLinkDetails.Rows[23].Cells[1]);
                _dgvLinkDetails.Rows[23].Cells[1].Selected = true;
            }
            e.Cancel = !bValidate;
        }

        /// <summary>
        /// Places the second end from the first end's position, the azimuth and the path length. It
        /// then updates the grid coordinates and recalculates elevations.
        /// </summary>
        private void OnPathAzimuth_Leave(object sender, EventArgs e)
        {
            LinkGridToData();

            double latitude = _CurLinkInfo.First.Latitude;
            double longitude = _CurLinkInfo.First.Longitude;
            double pathLength = (double)_nudPathLength.Value;
            double pathAzimuth = (double)_nudAzimuth.Value;

            // Convert to Kilometers (kernal uses Kilometers
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                pathLength = pathLength * MapPrefInfo.MI_TO_KM;
            }

            double hisLatitude = 0.0;
            double hisLongitude = 0.0;
            double hisAltitude = 0.0;
            double secondlongitude = 0.0;
            double secondlatitude = 0.0;

            // Without a datum the outputs stay 0.0, and those zeros are written to the second end.
            if (_Datum != null)
            {
                _Datum.getEndPointLatLng(latitude, longitude, pathAzimuth, pathLength, out hisLatitude, out hisLongitude);
                _Datum.convertToWGS84(hisLatitude, hisLongitude, 0.0, out secondlongitude, out secondlatitude, out hisAltitude);
            }

            _CurLinkInfo.Second.Latitude = secondlongitude;
            _CurLinkInfo.Second.Longitude = secondlatitude;

            // This is a WGS read only fields.
            _dgvLinkDetails.Rows[7].Cells[1].Value = secondlongitude;
            _dgvLinkDetails.Rows[8].Cells[1].Value = secondlatitude;

            // Convert from Lat/Long to grid 
            string szInvalidCoord = _dgvLinkDetails.LatLngToGridCoords(true, _Datum, _ProjCoordSys, GetCoordPairs());
            // An empty string means every coordinate converted. Any message is shown, and the
            // dialog is then cancelled and closed.
            if (szInvalidCoord != "")
            {
                MessageBox.Show(szInvalidCoord, "Invalid Coordinate Typed in");
                DialogResult = DialogResult.Cancel;
                this.Close();
            }

            _dgvLinkDetails.CalcElevation(GetCoordPairs(), _ProjCoordSys);
        }

        /// <summary>
        /// Put the Path Length and the Path Azimuth
        /// into the grid
        /// </summary>
        private void SetPathAndLength()
        {
            UpdateAzimuthAndPath();
        }

        /// <summary>
        /// Records which propagation model the row 24 combo selects for the link chosen in
        /// _lbLinkNames. The model's index in _PropModelNames is stored at the cell's column.
        /// </summary>
        protected void PropModelComboSelection(DataGridViewCell theCell)
        {
            if (_LinkStudyData == null) return;
            if (_LinkStudyData.propModelIndexList == null) return;
            Dictionary<int, List<int>> propIndices = _LinkStudyData.propModelIndexList[PropagationModelsDlg.ClassType.LINK];
            // The selected list index is used as the dictionary key, and the Count check is its
            // only bound.
            if (_lbLinkNames.SelectedIndex != -1 && _lbLinkNames.SelectedIndex < propIndices.Count)
            {
                List<int> tmpIndex;                
                tmpIndex = propIndices[_lbLinkNames.SelectedIndex];
                object selectedModel = _dgvLinkDetails.Rows[24].Cells[theCell.ColumnIndex].Value;
                int modelIndex;
                // If the selected name is not found, the loop ends with modelIndex equal to
                // _PropModelNames.Count, and that value is stored.
                for (modelIndex = 0; modelIndex < _PropModelNames.Count; modelIndex++)
                {
                    if (selectedModel.ToString() == _PropModelNames[modelIndex])
                        break;
                }
                tmpIndex[theCell.ColumnIndex] = modelIndex;

            }
        }

        /// <summary>
        /// Called by the link study dialog through a delegate. It copies the stored model indices
        /// into every link's First and Second PropagationGroup, rebuilds the model name list and
        /// refreshes the row 24 combos.
        /// </summary>
        protected void PropModelsUpdate()
        {
            Dictionary<int, List<int>> propIndices = _LinkStudyData.propModelIndexList[PropagationModelsDlg.ClassType.LINK];
            int siteIndex = 0;
            List<int> tmpModels;
            foreach (LinkInfo site in _LinkInfoList)
            {
                tmpModels = propIndices[siteIndex];
                // Indices are zero-based and groups one-based, so index 0 becomes group 1. The
                // dictionary key is the link's position in _LinkInfoList.
                site.First.PropagationGroup = (uint)tmpModels[0] + 1;
                site.Second.PropagationGroup = (uint)tmpModels[1] + 1;
                siteIndex++;
            }

            _PropModelNames.Clear();
            foreach (PropModel tmpModel in _CommonBlocksInfo.PropModels)
            {
                _PropModelNames.Add(tmpModel.MethodName);
            }
            {
                object firstModel = null;
                object secondModel = null;

                // A group beyond the name count falls back to the last model. For example, with 3
                // names a group of 5 shows the name at index 2.
                if (_CurLinkInfo.First.PropagationGroup > _PropModelNames.Count)
                    firstModel = _PropModelNames[_PropModelNames.Count - 1];
                else
                    firstModel = _PropModelNames[(int)_CurLinkInfo.First.PropagationGroup - 1];
                if (_CurLinkInfo.Second.PropagationGroup > _PropModelNames.Count)
                    secondModel = _PropModelNames[_PropModelNames.Count - 1];
                else
                    secondModel = _PropModelNames[(int)_CurLinkInfo.Second.PropagationGroup - 1];
                _dgvLinkDetails.UpdateCellCombo(24, _PropModelNames.ToArray(), new List<object> { firstModel, secondModel });
                _bPropModelsUpdated = true;
            }
         }



        /// <summary>
        /// Runs a link study for the current link only. It names the terrain file from the two end
        /// IDs in the focused direction and opens the shared study dialog with its extra controls
        /// hidden.
        /// </summary>
        private void _btnRunLinkStudy_Click(object sender, EventArgs e)
        {
            LinkGridToData();

            string trnPath = DataPath.GetProjectDir() + @"trn\";
            string trnFilename = trnPath + _CurLinkInfo.GetFirstID() + "-" + _CurLinkInfo.GetSecondID() + ".trn";

            // With neither direction focused, forward focus is set on the grid, the link and the
            // list before the file name is chosen.
            if (_CurLinkInfo.IsForwardFocused() == false && _CurLinkInfo.IsReverseFocused() == false)
            {
                _dgvLinkDetails.Rows[2].Cells[0].Value = true;
                _CurLinkInfo.SetForwardFocused(true);
                _LinkInfoList.SetListFocusForward(_CurLinkInfo);
            }
            
            // Reverse focus swaps the ID order, so IDs A and B give "B-A.trn" instead of
            // "A-B.trn".
            if (_CurLinkInfo.IsReverseFocused() == true)
            {
                trnFilename = trnPath + _CurLinkInfo.GetSecondID() + "-" + _CurLinkInfo.GetFirstID() + ".trn";
            }

            _LinkStudyData.objectDictionary["trnFileName"] = trnFilename;
            LinkInfoList linkInfoList = new LinkInfoList();
            linkInfoList.Add(_CurLinkInfo);

            _LinkStudyDialog = LinkStudyDialog.GetDlg();
            _LinkStudyDialog.ShowGEButton(false);
            _LinkStudyDialog.ShowLinkList(false);
            _LinkStudyDialog.ShowLinkDetailsButton(false);
            _LinkStudyDialog.ShowMoveTxRx(false);
             // Lets the study dialog call back into PropModelsUpdate when models change, so this
             // dialog's combos stay in step.
             _LinkStudyDialog.PropagationModelsUpdateDelegate = new LinkStudyDialog.PropModelsUpdateDelegate(PropModelsUpdate);

            // The dialog is shown only when setup returns true.
            if (_LinkStudyDialog.DialogSetupData(_LinkStudyData.objectDictionary, linkInfoList, _LinkStudyData.siteList,
                                            _LinkStudyData.linkStudyPrefs, _LinkStudyData.linkLabels, _LinkStudyData.xmlGroundCoverColorXML,
                                            _RFGroups, true, _LinkStudyData.studyPrefs, _EquipmentList,
                                            _ProjCoordSys, _LinkStudyData.g12SystemTypeInfos, _LinkStudyData.g3SystemTypeInfos, _CommonBlocksInfo
                                            , _LinkDetailsOptions, _LteAMODList, _DbClutterAttenuationFile, _LinkStudyData.propModelIndexList, null))
            { 
                try
                {
                    _LinkStudyDialog.Show();
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Closes any study dialog opened by the run button together with this form. Clearing the
        /// field prevents a second close on a disposed dialog.
        /// </summary>
        private void LinkDetailsDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_LinkStudyDialog != null)
            {
                _LinkStudyDialog.Close();
                _LinkStudyDialog = null;
            }
            
        }

        private void _btnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("LinkDetailsDlg");
        }

        /// <summary>
        /// Filters the grid rows using the selected tab's caption text as the filter key. With no
        /// tab selected, nothing changes.
        /// </summary>
        private void UpdateFiltersByTab() 
        {
            if (_tabFilter.SelectedTab == null){
                return;
            }
            _RowFilter.FilterRows(_tabFilter.SelectedTab.Text, _dgvLinkDetails);
        }
    }

}
