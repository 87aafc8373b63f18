/*
 * Handles row edits and list selections in the link details dialog. Each method reads flags or
 * values from fixed rows of the two-column grid `_dgvLinkDetails`: column 0 is the first end of
 * `_CurLinkInfo` and column 1 is the second end. From those it enables or disables dependent rows,
 * fills values from the antenna, transmitter and transmission-line libraries, or computes derived
 * values such as loss, ERP, tilt and threshold. Several methods call LinkGridToData first so that
 * the LinkInfo objects hold the latest grid values before they compute. The OK handler runs the
 * same checks before it commits direction, filter, colours and the edited link back to the
 * caller's objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;

using ALLATIA.Geo.LatLng;
using allatia.geoMap;
using ALLATIA.Core;
using ALLATIA.Core.DataGrid;
using ALLATIA.Core.EquipmentList;
using ALLATIA.Core.GeoMap;
using ALLATIA.Core.Link;
using ALLATIA.Core.Link.Group;
using ALLATIA.Core.Tx;
using BraleVio.RF_Systems.Links;

namespace BraleVio.RF_Systems.Links
{
    public partial class LinkDetailsDlg : Form
    {
        /// <summary>
        /// Switches the grid to the link picked in the list. If the grid's IDs in row 0 fail
        /// validation, the list is put back on `_CurLinkInfo`'s index, so the user cannot leave a
        /// link with bad IDs.
        /// </summary>
        private void _lbLinkNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool bResult = false;

            if (_dgvLinkDetails.Rows.Count > 0)
            {
                bResult = ValidateIDs(_dgvLinkDetails.Rows[0].Cells[0]);
                if (bResult)
                    bResult = ValidateIDs(_dgvLinkDetails.Rows[0].Cells[1]);

                if (!bResult)
                {
                    // The handler is detached while the index is restored; otherwise setting
                    // SelectedIndex would call this method again.
                    for (int i = 0; i < _LinkInfoList.Count; i++)
                    {
                        if (_CurLinkInfo == _LinkInfoList[i])
                        {
                            _lbLinkNames.SelectedIndexChanged -= new EventHandler(_lbLinkNames_SelectedIndexChanged);
                            _lbLinkNames.SelectedIndex = i;
                            _lbLinkNames.SelectedIndexChanged += new EventHandler(_lbLinkNames_SelectedIndexChanged);
                            return;
                        }
                    }
                    return;
                }
            }

            if (_lbLinkNames.SelectedIndex < 0) return;
            if (_lbcxLinkGroups.Items.Count < 1) return;

            // Saves the outgoing link's grid edits into its LinkInfo before the grid is reloaded;
            // if the save fails, nothing below runs.
            bResult = LinkGridToData();
            if (!bResult)
                return;

            String id = _lbLinkNames.Items[_lbLinkNames.SelectedIndex].ToString();
            // This assumes `_LinkGroups` and the checked list box items share the same order. Each
            // group box is ticked exactly when that group holds the selected link ID.
            for (int i = 0; i < _LinkGroups.Count; i++)
            {
                LinkGroup grp = (LinkGroup)_LinkGroups[i];
                _lbcxLinkGroups.SetItemChecked(i, grp.ContainsLinkID(id));
            }

            // The result is null when the list has more entries than `_LinkInfoList`.
            _CurLinkInfo = _LinkInfoList.Count > _lbLinkNames.SelectedIndex ? _LinkInfoList[_lbLinkNames.SelectedIndex] : null;

            DataToLinkGrid();

            // Items.Clear resets SelectedIndex to -1, so the old index is saved and put back after
            // the three entries are rebuilt with the new link's IDs. The handler is detached so
            // this rebuild does not count as a user choice.
            _cmbLinkDirection.SelectedIndexChanged -= new EventHandler(_cmbLinkDirection_SelectedIndexChanged);
            int origIndex = _cmbLinkDirection.SelectedIndex;
            _cmbLinkDirection.Items.Clear();
            _cmbLinkDirection.Items.Add("Both");
            _cmbLinkDirection.Items.Add(_CurLinkInfo.GetFirstID() + " --> " + _CurLinkInfo.GetSecondID());
            _cmbLinkDirection.Items.Add(_CurLinkInfo.GetSecondID() + " --> " + _CurLinkInfo.GetFirstID());
            _cmbLinkDirection.SelectedIndex = origIndex;

            _cmbLinkDirection.SelectedIndexChanged += new EventHandler(_cmbLinkDirection_SelectedIndexChanged);

            UpdateFiltersByTab();
            UpdateLinkDirection();

            UpdateRowColors();
        }

        /// <summary>
        /// Stops the master group from being unchecked by forcing its new state back to Checked.
        /// Other groups change freely.
        /// </summary>
        private void _lbcxLinkGroups_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.Index < 0) return;

            String strName = _lbcxLinkGroups.Items[e.Index].ToString();
            if (strName == RFGroups.GetMasterGroupName())
            {
                if (e.NewValue != CheckState.Checked)
                    e.NewValue = CheckState.Checked;
                return;
            }
        }

        /// <summary>
        /// Validates the grid and, only if everything passes, copies the dialog's choices into
        /// `_LinkDetailsOptions` and `_OriginalLinkInfo`.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            bool bResult = LinkGridToData();

            // The ID, elevation and row-23 checks run only when LinkGridToData succeeded, and any
            // failure keeps the dialog open.
            if (bResult)
                bResult = ValidateIDs(_dgvLinkDetails.Rows[0].Cells[0]);
            if (bResult)
                bResult = ValidateIDs(_dgvLinkDetails.Rows[0].Cells[1]);

            if (bResult)
                bResult = _dgvLinkDetails.ValidateElevations(GetCoordPairs(), _ProjCoordSys);

            if (bResult)
            {
                // Row 23 is checked in column 0 first and then in column 1. The first failing cell
                // gets focus and opens for editing.
                bResult = ValidateNumericCell(_dgvLinkDetails.Rows[23].Cells[0]);
                if (!bResult)
                {
                    _dgvLinkDetails.CurrentCell = _dgvLinkDetails.Rows[23].Cells[0];
                    _dgvLinkDetails.BeginEdit(true);
                }
            }

            if (bResult)
            {
                bResult = ValidateNumericCell(_dgvLinkDetails.Rows[23].Cells[1]);
                if (!bResult)
                {
                    _dgvLinkDetails.CurrentCell = _dgvLinkDetails.Rows[23].Cells[1];
                    _dgvLinkDetails.BeginEdit(true);
                }
            }

            if (!bResult)
            {
                // Setting DialogResult to None stops the OK button from closing the modal form.
                DialogResult = DialogResult.None;
                return;
            }

            DialogResult = DialogResult.OK;

            if (_LinkDetailsOptions != null)
            {
                // Combo index 0 stores "Both", 1 stores "-->" and 2 stores "<--". Any other index,
                // such as -1, leaves "Both".
                _LinkDetailsOptions.Direction = "Both";
                if (_cmbLinkDirection.SelectedIndex == 1)
                    _LinkDetailsOptions.Direction = "-->";
                else if (_cmbLinkDirection.SelectedIndex == 2)
                    _LinkDetailsOptions.Direction = "<--";

                if (_tabFilter.SelectedTab != null)
                    _LinkDetailsOptions.FilterName = _tabFilter.SelectedTab.Text;

                // The list is cleared and refilled in a fixed order of six button colours, so
                // anything reading it by position sees the same order each time.
                List<System.Drawing.Color> colors = _LinkDetailsOptions.Colors;
                colors.Clear();
                colors.Add(_btnSiteDetailsColor.BackColor);
                colors.Add(_btnStudyOptionsColor.BackColor);
                colors.Add(_btnTxAntennaColor.BackColor);
                colors.Add(_btnTxParmsColor.BackColor);
                colors.Add(_btnRxAntennaColor.BackColor);
                colors.Add(_btnRxParms.BackColor);
            }

            // Writes `_LinkInfoList[0]` to XML and reads it back into `_OriginalLinkInfo`. The
            // caller's existing object takes the edited values in place instead of being replaced
            // by a new reference.
            if (_OriginalLinkInfo != null)
            {
                XmlDocument doc = new XmlDocument();
                XmlNode newNode = doc.CreateNode(XmlNodeType.Element, "LinkInfoList", null);

                LinkInfo info = _LinkInfoList[0];
                info.WriteXML(newNode);
                _OriginalLinkInfo.ReadXML(newNode.InnerXml);
            }
        }

        /// <summary>
        /// Toggles row 46 (TX) or 66 (RX), the length row in CalcTransmissionLineLoss, so it is
        /// editable only for library line types. Row 47 or 67, the loss row, is editable only for
        /// the custom type.
        /// </summary>
        private void EnableRowsForTransmissionLineType(bool bTX, int col, bool bIsCustom)
        {
            int customRowIndex = bTX ? 0x2e : 0x42;
            int standardRowIndex = bTX ? 0x2f : 0x43;
            EnableRow(customRowIndex, col, !bIsCustom);
            EnableRow(standardRowIndex, col, bIsCustom);
        }

        /// <summary>
        /// Recomputes line length and loss for both ends of the TX side (rows 45–47) or the RX side
        /// (rows 65–67), then shows them in the grid.
        /// </summary>
        private void CalcTransmissionLineLoss(bool bTX)
        {
            // Loads current grid values, including any typed length and loss, into the LinkInfo
            // objects that are read below.
            LinkGridToData();

			LinkAntennaInfo info1 = bTX ? _CurLinkInfo.First.TXLinkAntennaInfo : _CurLinkInfo.First.RXLinkAntennaInfo;
			LinkAntennaInfo info2 = bTX ? _CurLinkInfo.Second.TXLinkAntennaInfo : _CurLinkInfo.Second.RXLinkAntennaInfo;

            int standardRowIndex = bTX ? 0x2d : 0x41;
            int lengthRowIndex = bTX ? 0x2e : 0x42;
            int lossRowIndex = bTX ? 0x2f : 0x43;
            object oCellValue = _dgvLinkDetails.Rows[standardRowIndex].Cells[0].Value;
            object obj3 = _dgvLinkDetails.Rows[standardRowIndex].Cells[1].Value;
            info1.TransLineType = oCellValue.ToString();
            info2.TransLineType = obj3.ToString();

            bool isCustom = info1.TransLineType == ALLATIA.Core.EquipmentList.TransmissionLineLibrary.CustomName;
            bool bIsCustom2 = info2.TransLineType == ALLATIA.Core.EquipmentList.TransmissionLineLibrary.CustomName;
            try
            {
                // With the custom type, the length is zeroed and the loss read from the grid is
                // kept.
                if (isCustom)
                {
                    info1.TransLineLength = 0.0;
                }
                else
                {
                    TransmissionLineData data = _LineLibrary.GetData(info1.TransLineType);
                    // With a library type, the loss comes from the library at the end's frequency
                    // and length. If the type cannot be used at that frequency, a warning is shown
                    // and the end falls back to custom, both in the data and in the grid's type
                    // cell.
                    if (data.IsValidFrequency(_CurLinkInfo.First.Frequency))
                    {
                        info1.TransLineLoss = data.GetLineLoss(_CurLinkInfo.First.Frequency, info1.TransLineLength);
                    }
                    else
                    {
                        MessageBox.Show("Transmission line \"" + info1.TransLineType + "\" not usable at frequency " + _CurLinkInfo.First.Frequency + " MHz!  Please select another transmission line type or 'custom' type will be used.", "Transmission Line Selection Warning");
                        isCustom = true;
                        info1.TransLineType = ALLATIA.Core.EquipmentList.TransmissionLineLibrary.CustomName;
                        info1.TransLineLength = 0.0;
                        _dgvLinkDetails.Rows[standardRowIndex].Cells[0].Value = ALLATIA.Core.EquipmentList.TransmissionLineLibrary.CustomName;
                    }
                }
                if (bIsCustom2)
                {
                    info2.TransLineLength = 0.0;
                }
                else
                {
                    TransmissionLineData data2 = _LineLibrary.GetData(info2.TransLineType);
                    if (data2.IsValidFrequency(_CurLinkInfo.Second.Frequency))
                    {
                        info2.TransLineLoss = data2.GetLineLoss(_CurLinkInfo.Second.Frequency, info2.TransLineLength);
                    }
                    else
                    {
                        MessageBox.Show("Transmission line \"" + info2.TransLineType + "\" not usable at frequency " + _CurLinkInfo.Second.Frequency + " MHz!  Please select another transmission line type or 'custom' type will be used.", "Transmission Line Selection Warning");
                        bIsCustom2 = true;
                        info2.TransLineType = ALLATIA.Core.EquipmentList.TransmissionLineLibrary.CustomName;
                        info2.TransLineLength = 0.0;
                        _dgvLinkDetails.Rows[standardRowIndex].Cells[1].Value = ALLATIA.Core.EquipmentList.TransmissionLineLibrary.CustomName;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "Error in Transmission Line data");
                info1.TransLineLoss = 0.0;
                info2.TransLineLoss = 0.0;
            }

            EnableRowsForTransmissionLineType(bTX, 0, isCustom);
            EnableRowsForTransmissionLineType(bTX, 1, bIsCustom2);

            // Lengths are shown multiplied by MapPrefInfo.CALC_M_FT. Losses are shown as stored.
            _dgvLinkDetails.Rows[lengthRowIndex].Cells[0].Value = info1.TransLineLength * ALLATIA.Core.MapPrefInfo.CALC_M_FT;
            _dgvLinkDetails.Rows[lengthRowIndex].Cells[1].Value = info2.TransLineLength * ALLATIA.Core.MapPrefInfo.CALC_M_FT;
            _dgvLinkDetails.Rows[lossRowIndex].Cells[0].Value = info1.TransLineLoss;
            _dgvLinkDetails.Rows[lossRowIndex].Cells[1].Value = info2.TransLineLoss;

            // Only the TX side changes the estimated ERP, so the RX side skips it.
            if (bTX)
                CalcEstimatedERP();
        }

        /// <summary>
        /// Writes each end's maximum ERP into row 52. Callers that have just set the info values
        /// directly pass false to skip reloading from the grid.
        /// </summary>
        private void CalcEstimatedERP(bool bResetData = true)
        {
            if (bResetData)
                LinkGridToData();

            double maxTx1ERP = _CurLinkInfo.First.TXLinkAntennaInfo.CalcMaxERP();
            double maxTx2ERP = _CurLinkInfo.Second.TXLinkAntennaInfo.CalcMaxERP();

            // In dBi mode, 2.15 is subtracted before conversion to the display power units. For
            // example, 40.0 becomes 37.85 before conversion.
            if (MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBi)
            {
                maxTx1ERP -= 2.15;
                maxTx2ERP -= 2.15;
            }

            maxTx1ERP = ALLATIA.Core.MapPrefInfo.ConvertToPowerDisplayUnits(ALLATIA.Core.MapPrefInfo.PowerDisplayUnits, maxTx1ERP);
            maxTx2ERP = ALLATIA.Core.MapPrefInfo.ConvertToPowerDisplayUnits(ALLATIA.Core.MapPrefInfo.PowerDisplayUnits, maxTx2ERP);

            _dgvLinkDetails.Rows[0x34].Cells[0].Value = maxTx1ERP;
            _dgvLinkDetails.Rows[0x34].Cells[1].Value = maxTx2ERP;
        }

        /// <summary>
        /// Sets row 75 to row 74 minus row 76 for each column. For example, 10 and -90 give 100. A
        /// cell that fails to parse counts as 0, because TryParse writes 0 on failure.
        /// </summary>
        private void CalcThreshold()
        {
            double fTx = 0;
            double fRx = 0;
            for (int c = 0; c <= 1; c++)
            {
                String strTx = _dgvLinkDetails.Rows[74].Cells[c].Value.ToString();
                double.TryParse(strTx, out fTx);

                String strRx = _dgvLinkDetails.Rows[76].Cells[c].Value.ToString();
                double.TryParse(strRx, out fRx);

                _dgvLinkDetails.Rows[75].Cells[c].Value = fTx - fRx;
            }
        }

        /// <summary>
        /// Row 33 is the TX case; any other row is treated as RX (row 61). Row 34 or 62 becomes
        /// editable only when the row 30/58 flag is false and this row's flag is true.
        /// </summary>
        private void ToggleRotateAntenna(int rowIndex, int colIndex)
        {
            bool bReset = false, bRotate = false;

            bool bIsTx = (rowIndex == 0x21);
            int newRotateRowIndex = bIsTx ? 0x22 : 0x3e;
            int rotateRowIndex = bIsTx ? 30 : 58;

            Object cellVal = _dgvLinkDetails.Rows[rotateRowIndex].Cells[colIndex].Value;

            bool.TryParse(cellVal.ToString(), out bRotate);

            cellVal = _dgvLinkDetails.Rows[rowIndex].Cells[colIndex].Value;

            bool.TryParse(cellVal.ToString(), out bReset);

            EnableRow(newRotateRowIndex, colIndex, !bRotate && bReset);

            // When this row's flag is cleared, row 34/62 is reset to the value in row 31/59.
            if (!bReset)
            {
                double value = 0;
                int index = bIsTx ? 31 : 59;

                cellVal = _dgvLinkDetails.Rows[index].Cells[colIndex].Value;
                double.TryParse(cellVal.ToString(), out value);

                _dgvLinkDetails.Rows[newRotateRowIndex].Cells[colIndex].Value = value;
            }
        }

        /// <summary>
        /// Row 30 means the TX antenna; any other row means RX. The far end's opposite antenna is
        /// used for height, so a TX antenna tilts toward the far RX antenna, and the reverse.
        /// </summary>
        private void CalcAutoTilt(int rowIndex, int colIndex)
        {
            LinkAntennaInfo info = null, linkInfoIn = null;

            if (colIndex == 0)
            {
                info = rowIndex == 30 ? _CurLinkInfo.First.TXLinkAntennaInfo : _CurLinkInfo.First.RXLinkAntennaInfo;
                linkInfoIn = rowIndex == 30 ? _CurLinkInfo.Second.RXLinkAntennaInfo : _CurLinkInfo.Second.TXLinkAntennaInfo;
            }
            else
            {
                info = rowIndex == 30 ? _CurLinkInfo.Second.TXLinkAntennaInfo : _CurLinkInfo.Second.RXLinkAntennaInfo;
                linkInfoIn = rowIndex == 30 ? _CurLinkInfo.First.RXLinkAntennaInfo : _CurLinkInfo.First.TXLinkAntennaInfo;
            }

            bool bIsTx = rowIndex == 30;
            int azimuthIndex = bIsTx ? 0x1f : 0x3b;
            int tiltIndex = bIsTx ? 0x20 : 60;
            int rotateIndex = bIsTx ? 0x21 : 0x3d;
            int newIndex = bIsTx ? 0x22 : 0x3e;

            bool bIsAutoTilt = false;
            bool bIsRotate = false;

            Object cellVal = _dgvLinkDetails.Rows[rowIndex].Cells[colIndex].Value;
            bool.TryParse(cellVal.ToString(), out bIsAutoTilt);

            cellVal = _dgvLinkDetails.Rows[rotateIndex].Cells[colIndex].Value;
            bool.TryParse(cellVal.ToString(), out bIsRotate);

            // While auto tilt is on, the azimuth, tilt and rotate rows are locked. Row 34/62 also
            // needs the rotate flag to be set.
            EnableRow(azimuthIndex, colIndex, !bIsAutoTilt);
            EnableRow(tiltIndex, colIndex, !bIsAutoTilt);
            EnableRow(rotateIndex, colIndex, !bIsAutoTilt);
            EnableRow(newIndex, colIndex, !bIsAutoTilt && bIsRotate);

            info.UseAutoTilt = bIsAutoTilt;
            // When auto tilt is turned off, ToggleRotateAntenna re-applies the rotate row rules,
            // and no angles are computed.
            if (bIsAutoTilt == false)
            {
                 ToggleRotateAntenna(rotateIndex, colIndex);
                return;
            }

            double dLat1 = colIndex == 0 ? _CurLinkInfo.First.Latitude : _CurLinkInfo.Second.Latitude;
            double dLon1 = colIndex == 0 ? _CurLinkInfo.First.Longitude : _CurLinkInfo.Second.Longitude;
            double dElev1 = colIndex == 0 ? _CurLinkInfo.First.Elevation : _CurLinkInfo.Second.Elevation;

            double dLat2 = colIndex == 0 ? _CurLinkInfo.Second.Latitude : _CurLinkInfo.First.Latitude;
            double dLon2 = colIndex == 0 ? _CurLinkInfo.Second.Longitude : _CurLinkInfo.First.Longitude;
            double dElev2 = colIndex == 0 ? _CurLinkInfo.Second.Elevation : _CurLinkInfo.First.Elevation;

            double dAzimuth = 0;
            double dDistance = 0;
            // The bearing and distance are measured from this column's end toward the other end.
            SphereUtils.GetBearingAndDistance_ALLATIA_Radius(dLat1, dLon1, dLat2, dLon2, out dAzimuth, out dDistance);

            double Ant2ElevPlusHt = dElev2 + linkInfoIn.AntennaHeight;
            double Ant1ElevPlusHt = dElev1 + info.AntennaHeight;

            double AntDeltaElev = Ant2ElevPlusHt - Ant1ElevPlusHt;
            // The height difference is scaled by 0.001 against the distance before atan2, then
            // converted to degrees. A correction of distance/40024*180 is then subtracted. For
            // example, a difference of 100 over a distance of 10 gives about 0.573 − 0.045 ≈ 0.528
            // degrees.
            double AntDeltaElevAngle = Math.Atan2(AntDeltaElev * 0.001, dDistance) * (180.0 / Math.PI);

            double dConstant = dDistance / 40024.0 * 180.0;
            AntDeltaElevAngle -=  dConstant; 
            // Results strictly between −0.001 and 0.001 are shown as exactly 0.
            if ((AntDeltaElevAngle > 0 && AntDeltaElevAngle < .001) ||
                (AntDeltaElevAngle < 0 && AntDeltaElevAngle > -.001))
                AntDeltaElevAngle = 0;

            _dgvLinkDetails.Rows[azimuthIndex].Cells[colIndex].Value = dAzimuth;
            _dgvLinkDetails.Rows[tiltIndex].Cells[colIndex].Value = AntDeltaElevAngle;
            // The bearing is written both to the azimuth row and to row 34/62.
            _dgvLinkDetails.Rows[newIndex].Cells[colIndex].Value = dAzimuth;
        }

        /// <summary>
        /// Copies row 29 to row 57 across columns. Column 0's row 29 goes to column 1's row 57 and
        /// column 1's goes to column 0's, so each end's row 57 follows the other end's row 29.
        /// </summary>
        private void TogglePolarization()
        {
            Object o = _dgvLinkDetails.Rows[29].Cells[0].Value;
            _dgvLinkDetails.Rows[57].Cells[1].Value = o.ToString();

            o = _dgvLinkDetails.Rows[29].Cells[1].Value;
            _dgvLinkDetails.Rows[57].Cells[0].Value = o.ToString();
        }

        /// <summary>
        /// A non-blank name in row 21 that matches a site in the study's site list locks that end
        /// to the site. Its coordinates are copied from the site, and its coordinate rows are made
        /// read-only.
        /// </summary>
        private void UpdateLockSite()
        {
            bool cell1SelSite = false;
            bool cell2SelSite = false;

            Object o = _dgvLinkDetails.Rows[21].Cells[0].Value;
            if (o != null && !String.IsNullOrWhiteSpace(o.ToString()) && _LinkStudyData.siteList.ContainsSiteName(o.ToString()))
            {
                cell1SelSite = true;
                TxStudyInfo study = _LinkStudyData.siteList.FindTxStudyInfoNamed(o.ToString());
                _CurLinkInfo.First.Latitude = study.BaseStationInfo.Latitude;
                _CurLinkInfo.First.Longitude = study.BaseStationInfo.Longitude;
            }

            o = _dgvLinkDetails.Rows[21].Cells[1].Value;
            if (o != null && !String.IsNullOrWhiteSpace(o.ToString()) && _LinkStudyData.siteList.ContainsSiteName(o.ToString()))
            {
                cell2SelSite = true;
                TxStudyInfo study = _LinkStudyData.siteList.FindTxStudyInfoNamed(o.ToString());
                _CurLinkInfo.Second.Latitude = study.BaseStationInfo.Latitude;
                _CurLinkInfo.Second.Longitude = study.BaseStationInfo.Longitude;
            }

            if (cell1SelSite || cell2SelSite)
            {
                // Both ends are always converted back to grid coordinates, even if only one end
                // was locked, so the visible coordinate rows match the data.
                List<LatLngHeightPt> ptList = new List<LatLngHeightPt>();
                ptList.Add(new LatLngHeightPt(_CurLinkInfo.First.Latitude, _CurLinkInfo.First.Longitude));
                ptList.Add(new LatLngHeightPt(_CurLinkInfo.Second.Latitude, _CurLinkInfo.Second.Longitude));

                String messageStr = _dgvLinkDetails.LatLngToGridCoords(true, _Datum, _ProjCoordSys, ptList);
                // A non-empty message means the conversion failed: the dialog is cancelled and
                // closed.
                if (messageStr != "")
                {
                    MessageBox.Show(messageStr, "Invalid Coordinate Typed in");
                    DialogResult = DialogResult.Cancel;
                    Close();
                }

                // Path length and elevations are recomputed from the new coordinates.
                SetPathAndLength();
                _dgvLinkDetails.CalcElevation(GetCoordPairs(), _ProjCoordSys);
            }

            // Path length and azimuth are derived when the second end is locked to a site, so
            // their controls are disabled then.
            _nudPathLength.Enabled = !cell2SelSite;
            _nudAzimuth.Enabled = !cell2SelSite;

            // Which coordinate rows are visible depends on the display type, so only those rows
            // and row 6 follow each column's lock state.
            List<int> rowList = _dgvLinkDetails.VisibleRowIDs(_ProjCoordSys.DataEntryDisplayType);
            foreach (var rowIndex in rowList)
            {
                EnableRow(rowIndex, 0, !cell1SelSite);
                EnableRow(rowIndex, 1, !cell2SelSite);
            }

            EnableRow(6, 0, !cell1SelSite);
            EnableRow(6, 1, !cell2SelSite);
        }

        /// <summary>
        /// Rows 82 and 83 are enabled in a column only when row 81 differs from the first diversity
        /// type string.
        /// </summary>
        private void DiversityReceiveAntenna()
        {
            bool cell1Auto = false;
            bool cell2Auto = false;
            String strVal = _dgvLinkDetails.Rows[0x51].Cells[0].Value.ToString();
            if (strVal != ReceiverInfoBase.DiversityTypeStrings[0])
                cell1Auto = true;

            strVal = _dgvLinkDetails.Rows[0x51].Cells[1].Value.ToString();
            if (strVal != ReceiverInfoBase.DiversityTypeStrings[0])
                cell2Auto = true;

            EnableRow(0x52, 0, cell1Auto);
            EnableRow(0x52, 1, cell2Auto);
            EnableRow(0x53, 0, cell1Auto);
            EnableRow(0x53, 1, cell2Auto);
        }

        /// <summary>
        /// The first two loops enable row 28/56 only when row 27/55 equals
        /// AntennaPatternTypeStrings[1]. The last two loops run afterwards, so a true flag in row
        /// 25/53 disables rows 27–28 or 55–56 whatever the earlier loops decided.
        /// </summary>
        private void EnableDisableAntennaPatternControls()
        {
            bool bEnable = false;

            for (int col = 0; col <= 1; col++)
            {
                bEnable = false;
                String strVal = _dgvLinkDetails.Rows[27].Cells[col].Value.ToString();
                if (strVal == AntennaInfo.AntennaPatternTypeStrings[1])
                    bEnable = true;
                EnableRow(28, col, bEnable);
            }

            for (int col = 0; col <= 1; col++)
            {
                bEnable = false;
                String strVal = _dgvLinkDetails.Rows[55].Cells[col].Value.ToString();
                if (strVal  == AntennaInfo.AntennaPatternTypeStrings[1])
                    bEnable = true;
                EnableRow(56, col, bEnable);
            }

            for (int col = 0; col <= 1; col++)
            {
                bEnable = false;
                Object val = _dgvLinkDetails.Rows[25].Cells[col].Value.ToString();
                Boolean.TryParse(val.ToString(), out bEnable);
                if (bEnable == true)
                {
                    EnableRow(28, col, false);
                    EnableRow(27, col, false);
                }
            }

            for (int col = 0; col <= 1; col++)
            {
                bEnable = false;
                Object val = _dgvLinkDetails.Rows[53].Cells[col].Value.ToString();
                Boolean.TryParse(val.ToString(), out bEnable);
                if (bEnable == true)
                {
                    EnableRow(56, col, false);
                    EnableRow(55, col, false);
                }
            }
        }

        /// <summary>
        /// Looks up the antenna named in row 26/54. If it is found, the pattern file, cross-pol and
        /// gain rows are filled. If the lookup returns null, the grid stays unchanged.
        /// </summary>
        private void SelectAntennaType(bool bIsTX, int col)
        {
			int antennaTypeIndex = bIsTX ? 26 : 54;
			int affAntennaIndex = bIsTX ? 28 : 56;
			int crossPolIndex = bIsTX ? 36 : 64;
			int gainIndex = bIsTX ? 50 : 70;

            String strAntennaType = _dgvLinkDetails.Rows[antennaTypeIndex].Cells[col].Value.ToString();
            AntennaData data = _AntennaLibrary.GetData(strAntennaType);

            if (data != null)
            {
                _dgvLinkDetails.Rows[affAntennaIndex].Cells[col].Value = data.AntennaPatternFilename;
                _dgvLinkDetails.Rows[crossPolIndex].Cells[col].Value = data.CrossPolRejectionAttenuation;

				double newAG = data.AntennaGain;
				// In dBi mode, 2.15 is subtracted from the library gain, the same adjustment
				// CalcEstimatedERP makes.
				if(MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBi)
					newAG -= 2.15;

                _dgvLinkDetails.Rows[gainIndex].Cells[col].Value = newAG;
            }
        }

        /// <summary>
        /// When the row 25/53 flag is true, only the antenna list row stays editable. Pattern,
        /// file, cross-pol and gain rows are locked, and row 27/55 is forced to
        /// AntennaPatternTypeStrings[1].
        /// </summary>
        private void EnableDisableAntennaControls(int row, int col)
        {
            bool bVal = false;
            
            Object val = _dgvLinkDetails.Rows[row].Cells[col].Value.ToString();
            Boolean.TryParse(val.ToString(), out bVal);

            bool bIsTX = row == 25;
            int antListIndex = bIsTX ? 26 : 54;
            int afIndex = bIsTX ? 27 : 55;
            int affmaIndex = bIsTX ? 28 : 56;
            int crossPolIndex = bIsTX ? 36 : 64;
            int gainIndex = bIsTX ? 50 : 70;
            EnableRow(antListIndex, col, bVal);
            EnableRow(afIndex, col, !bVal);
            EnableRow(affmaIndex, col, !bVal);
            EnableRow(crossPolIndex, col, !bVal);
            EnableRow(gainIndex, col, !bVal);
            if (bVal == true)
                _dgvLinkDetails.Rows[afIndex].Cells[col].Value = AntennaInfo.AntennaPatternTypeStrings[1];
        }

        /// <summary>
        /// Applies the row enable rules first. When the flag is set, library values are filled in;
        /// when it is cleared, row 27/55 is made editable directly.
        /// </summary>
        private void ToggleUseAntenna(int row, int col)
        {
            bool bVal = false;

            Object val = _dgvLinkDetails.Rows[row].Cells[col].Value.ToString();
            Boolean.TryParse(val.ToString(), out bVal);

            bool bIsTX = row == 25;
            
            EnableDisableAntennaControls(row, col);

            if (bVal)
            {
                SelectAntennaType(bIsTX, col);
            }
            else 
            {
                int affIndex = bIsTX ? 27 : 55;
                _dgvLinkDetails.Rows[affIndex].Cells[col].ReadOnly = false;
            }
        }

        /// <summary>
        /// With row 37 true, only the transmitter type row 38 is editable. Otherwise rows 39–41 and
        /// 52 are editable instead.
        /// </summary>
        private void EnableDisableTxEquipmentListControls(int column)
        {
            bool isUseDb = false;
            String strUse = _dgvLinkDetails.Rows[37].Cells[column].Value.ToString();
            Boolean.TryParse(strUse, out isUseDb);

            EnableRow(38, column, isUseDb);
            EnableRow(39, column, !isUseDb);
            EnableRow(40, column, !isUseDb);
            EnableRow(41, column, !isUseDb);
            EnableRow(52, column, !isUseDb);
        }

        /// <summary>
        /// For a transmitter found in the library, this column's TX info gets the type, the high
        /// and low power and the density code. Rows 39–41 show the same values with power in
        /// display units.
        /// </summary>
        private void SelectTxEquipmentType(int col)
        {
            String strTxType = _dgvLinkDetails.Rows[38].Cells[col].Value.ToString();
            TransmitterData data = _TxLibrary.GetData(strTxType);

            if (data != null)
            {
                LinkAntennaInfo info = _CurLinkInfo.First.TXLinkAntennaInfo;
                if (col == 1)
                    info = _CurLinkInfo.Second.TXLinkAntennaInfo;

                info.TxRxType = strTxType;
                info.MaxTransmitPowerPerChannel = data.HiPower;
                info.MinTransmitPowerPerChannel = data.LoPower;
                info.PowerSpectralDensityFileCode = data.TxPowerSpectralDensityFileCode;

                _dgvLinkDetails.Rows[39].Cells[col].Value = ALLATIA.Core.MapPrefInfo.ConvertToPowerDisplayUnits(ALLATIA.Core.MapPrefInfo.PowerDisplayUnits, data.HiPower);
                _dgvLinkDetails.Rows[40].Cells[col].Value = ALLATIA.Core.MapPrefInfo.ConvertToPowerDisplayUnits(ALLATIA.Core.MapPrefInfo.PowerDisplayUnits, data.LoPower);
                _dgvLinkDetails.Rows[41].Cells[col].Value = data.TxPowerSpectralDensityFileCode;

                // False skips LinkGridToData, so the ERP is computed from the info values just
                // assigned.
                CalcEstimatedERP(false);
            }
        }

        /// <summary>
        /// Stores the row 37 flag in the column's TX info, then fills from the library. Only after
        /// that does it update which rows are editable.
        /// </summary>
        private void UseTxEquipmentListFile(int col)
        {
            bool isUseDb = false;

            String strUse = _dgvLinkDetails.Rows[37].Cells[col].Value.ToString();
            Boolean.TryParse(strUse, out isUseDb);

            if (col == 0)
                _CurLinkInfo.First.TXLinkAntennaInfo.UseTxRxTypeDb = isUseDb;
            else
                _CurLinkInfo.Second.TXLinkAntennaInfo.UseTxRxTypeDb = isUseDb;

            SelectTxEquipmentType(col);

            EnableDisableTxEquipmentListControls(col);
        }

        /// <summary>
        /// For each column, row 72 true makes row 73 editable and rows 74–79 read-only; false makes
        /// the reverse. UseAMODTable then runs for that column.
        /// </summary>
        private void EnableDisableRxEquipmentListControls()
        {
            for (int col = 0; col <= 1; col++)
			{
				bool isUseDb = false;
				String strUse = _dgvLinkDetails.Rows[72].Cells[col].Value.ToString();
                Boolean.TryParse(strUse, out isUseDb);

                EnableRow(73, col, isUseDb);
                EnableRow(74, col, !isUseDb);
                EnableRow(75, col, !isUseDb);
                EnableRow(76, col, !isUseDb);
                EnableRow(77, col, !isUseDb);
                EnableRow(78, col, !isUseDb);
				EnableRow(79, col, !isUseDb);
				UseAMODTable(col);

				// Row 80 is editable only when row 79 parses to 0 and the list is not used. A
				// value that fails to parse also counts as 0. For example, "15" in row 79 locks
				// row 80.
				int iMinC_I = 0;
				String strMinC_I = _dgvLinkDetails.Rows[79].Cells[col].Value.ToString();
                Int32.TryParse(strMinC_I, out iMinC_I);

				bool isFreqCoordMode = iMinC_I == 0 && !isUseDb;
				EnableRow(80, col, isFreqCoordMode);
			}
        }
    }
}
