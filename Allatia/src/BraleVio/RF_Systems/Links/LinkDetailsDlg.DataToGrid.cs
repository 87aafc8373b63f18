/*
 * Fills the two-column link details grid from the link selected in the list box, with column 0 for
 * the link's First end and column 1 for its Second end. DataToLinkGrid finds the LinkInfo by ID,
 * then adds one labelled row per setting in a fixed order. Each row comes either from a
 * LinkDataGrid CreateCell helper or from a Rows.Add followed by CreateCellCombo or
 * CreateCellNumeric; those two take no row index and set up the row just added, with its choices
 * or numeric limits. Lengths, gains and powers are converted to the map's unit preferences before
 * display. Once all rows exist, cells are enabled or disabled by hard-coded row index and the
 * dialog's recalculation helpers run, so those indices depend on the exact order of the rows added
 * above.
 */
using ALLATIA.Core;
using ALLATIA.Core.EquipmentList;
using ALLATIA.Core.Link;
using ALLATIA.Core.SystemInfo;
using ALLATIA.Core.Tx;
using ALLATIA.Geo;
using ALLATIA.Geo.LatLng;
using SyleRa.Grid_Stuff;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Core.Studies;

namespace BraleVio.RF_Systems.Links
    {
	public partial class LinkDetailsDlg : Form
		{
		#region Private Member Functions

		/// <summary>
		/// Rebuilds every row from the stored link data on each call. It returns without touching
		/// the grid when nothing is selected in _lbLinkNames.
		/// </summary>
		private void DataToLinkGrid() {
			if (_lbLinkNames.SelectedIndex < 0)
				return;

			// Validation is detached only while the old rows are cleared, so removing rows does
			// not raise CellValidating on the outgoing link's cells. It is attached again before
			// any new row is added.
			_dgvLinkDetails.CellValidating -= _dgvLinkDetails_CellValidating;
			_dgvLinkDetails.Rows.Clear();
			_dgvLinkDetails.CellValidating += _dgvLinkDetails_CellValidating;

			string LinkID;
			LinkID = _lbLinkNames.Items[_lbLinkNames.SelectedIndex].ToString();
			LinkInfo curLinkInfo = null;

			// Linear search by ID. The first LinkInfo whose GetLinkID equals the list box text is
			// used, so with duplicate IDs only the earlier entry is shown.
			foreach (LinkInfo _LinkInfo in _LinkInfoList) {
				if (LinkID == _LinkInfo.GetLinkID()) {
					curLinkInfo = _LinkInfo;
					break;
				}
			}

			// With no match the method stops here, after the rows were already cleared, so the
			// grid is left empty.
			if (curLinkInfo == null)
				return;

			// These locals are declared at method scope because the TX block sets them and the RX
			// block reads them again: the pattern list, the dBd flag and label, and the height
			// limits.
			string[] aPT;
			int i;
			bool bIsDipolesUsed;
			string sAntennaGain;
			double minElevation, maxElevation;
			// isMetric only picks unit labels. ts1 is the length suffix reused in every height,
			// length and spacing header below.
			bool isMetric = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC;
			string ts1 = isMetric ? "m" : "ft";

			{ // site 1
				LinkDataGrid cdgv;
				string sTemp;

				cdgv = _dgvLinkDetails;
				sTemp = "Site ID";
				cdgv.CreateCellText(sTemp, 8, new List<string> { curLinkInfo.First.ID, curLinkInfo.Second.ID });

				cdgv = _dgvLinkDetails;
				sTemp = "Site name";
				cdgv.CreateCellText(sTemp, 64, new List<string> { curLinkInfo.First.Name, curLinkInfo.Second.Name });

				cdgv = _dgvLinkDetails;
				cdgv.CreateCellCheck("Focus", new List<bool> { curLinkInfo.First.Focus, curLinkInfo.Second.Focus });

				// ElevationType is cast to int and lowered by one, so the enum is treated as
				// 1-based: a value of 1 selects the first entry of EnhancedElevationTypeStrings.
				object TS0 = CoordDataGrid.EnhancedElevationTypeStrings[(int)curLinkInfo.First.ElevationType - 1];
				object TS1 = CoordDataGrid.EnhancedElevationTypeStrings[(int)curLinkInfo.Second.ElevationType - 1];
				_dgvLinkDetails.Rows.Add(new[] { TS0, TS1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Site elevation select";
				// Gives the row added just above a combo editor listing the elevation type
				// strings, with TS0 and TS1 as the current choices.
				CreateCellCombo(CoordDataGrid.EnhancedElevationTypeStrings, TS0, TS1);

				// Stored elevations are scaled by CALC_M_FT for display, the same factor used
				// later for antenna heights, line lengths and diversity spacing.
				double elev0 = curLinkInfo.First.Elevation * MapPrefInfo.CALC_M_FT;
				double elev1 = curLinkInfo.Second.Elevation * MapPrefInfo.CALC_M_FT;
				_dgvLinkDetails.Rows.Add(new object[] { elev0, elev1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Site elevation (" + ts1 + ")";
				// The limits are converted separately. They stay as MIN_ELEVATION and
				// MAX_ELEVATION when metric and are multiplied by the metre-to-foot factor
				// 3.280839895013123 otherwise, so a 100 m limit would become about 328.08 ft.
				decimal dMin = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC ? (decimal)MIN_ELEVATION : (decimal)(MIN_ELEVATION * 3.280839895013123);
				decimal dMax = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC ? (decimal)MAX_ELEVATION : (decimal)(MAX_ELEVATION * 3.280839895013123);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)elev0, (decimal)elev1 });

				cdgv = _dgvLinkDetails;
				cdgv.CreateCellButton("Other Information", new List<string>() { "Other Information...", "Other Information..." }, DataGridViewContentAlignment.MiddleLeft);

				cdgv = _dgvLinkDetails;
				cdgv.CreateCellButton("Locate RF Item", new List<string>() { "Locate RF Item...", "Locate RF Item..." }, DataGridViewContentAlignment.MiddleLeft);

				// The coordinates come from the _CurLinkInfo field, not from the local curLinkInfo
				// found above. Both ends are given in First, Second order, matching columns 0 and
				// 1, and are passed with the dialog's datum and projected coordinate system.
				List<LatLngHeightPt> latLngHt = new List<LatLngHeightPt>();
				latLngHt.Add(new LatLngHeightPt(_CurLinkInfo.First.Latitude, _CurLinkInfo.First.Longitude));
				latLngHt.Add(new LatLngHeightPt(_CurLinkInfo.Second.Latitude, _CurLinkInfo.Second.Longitude));

				string sErr = _dgvLinkDetails.LatLngToGridCoords(false, _Datum, _ProjCoordSys, latLngHt);

				// Any non-empty string from LatLngToGridCoords counts as a failure. It is shown to
				// the user, and the dialog result is set to Cancel before Close.
				if (sErr != "") {
					MessageBox.Show(sErr, "Invalid Coordinate Typed in");
					DialogResult = DialogResult.Cancel;
					Close();
				}
			}

			#region Lock to site options
			{
				// The empty first entry gives each end a "no locked site" choice. With no
				// _LinkStudyData that empty entry is the only option; otherwise each study site
				// adds its base station name in siteList order.
				List<string> list = new List<string>();
				list.Add("");
				if (_LinkStudyData != null) {
					foreach (TxStudyInfo TxSI in _LinkStudyData.siteList) {
						list.Add(TxSI.BaseStationInfo.Name);
					}
				}
				string[] stationList = list.ToArray();


				// The LockedSite values are placed in the cells as the combo's current values.
				// They are read from the _CurLinkInfo field like the coordinates.
				object site0 = _CurLinkInfo.First.LockedSite;
				object site1 = _CurLinkInfo.Second.LockedSite;
				_dgvLinkDetails.Rows.Add(new[] { site0, site1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Lock to Site";
				CreateCellCombo(stationList, site0, site1);
			}
			#endregion

			{ // link sites setup
				double freq0 = curLinkInfo.First.Frequency;
				double freq1 = curLinkInfo.Second.Frequency;
				_dgvLinkDetails.Rows.Add(new object[] { freq0, freq1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Frequency (MHz)";
				// Frequency is shown in MHz as stored, limited to 30 through 100000 with five
				// decimal places.
				decimal dMin = (decimal)(30.0);
				decimal dMax = (decimal)100000.0000000;
				CreateCellNumeric(dMin, dMax, 5, new List<decimal> { (decimal)freq0, (decimal)freq1 });
				// Spacing is stored in km and multiplied by KM_TO_MI for display. The 0.0001 to
				// 100 km limits are scaled by the same factor, so values and limits follow the
				// same unit preference as the km/mi header.
				double spacing0 = curLinkInfo.First.StudyPointSpacing * MapPrefInfo.KM_TO_MI;
				double spacing1 = curLinkInfo.Second.StudyPointSpacing * MapPrefInfo.KM_TO_MI;
				_dgvLinkDetails.Rows.Add(new object[] { spacing0, spacing1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Study Point Spacing (" + (isMetric ? "km" : "mi") + ")";
				dMin = (decimal)(0.0001 * MapPrefInfo.KM_TO_MI);
				dMax = (decimal)(100.0 * MapPrefInfo.KM_TO_MI);
				CreateCellNumeric(dMin, dMax, 4, new List<decimal> { (decimal)spacing0, (decimal)spacing1 });
			}

			{ // propagation model options - moved from the towers, etc.
				string s0;
				string s1;

				// PropagationGroup is treated as a 1-based index into _PropModelNames: group 2
				// shows entry 1. A group past the end falls back to the last name, so group 7 with
				// five names shows the fifth.
				if ((int)curLinkInfo.First.PropagationGroup > _PropModelNames.Count)
					s0 = _PropModelNames[_PropModelNames.Count - 1];
				else
					s0 = _PropModelNames[(int)curLinkInfo.First.PropagationGroup - 1];

				if ((int)curLinkInfo.Second.PropagationGroup > _PropModelNames.Count)
					s1 = _PropModelNames[_PropModelNames.Count - 1];
				else
					s1 = _PropModelNames[(int)curLinkInfo.Second.PropagationGroup - 1];

				_dgvLinkDetails.Rows.Add(new[] { s0, s1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Propagation Group";
				// The combo lists every propagation model name, and each end's current group name
				// is preselected.
				CreateCellCombo(_PropModelNames.ToArray(), s0, s1);
			}
			{ // TX Antenna Info

				// TX rows follow, each pairing the two ends' TXLinkAntennaInfo values. Their order
				// fixes the indices used further down: this check row is 25, the antenna type
				// combo 26, and the last TX row, Total ERP, is 52.
				LinkDataGrid cdgv = _dgvLinkDetails;
				cdgv.CreateCellCheck("TX Select Antenna Type From Database", new List<bool> { curLinkInfo.First.TXLinkAntennaInfo.UseAntennaType, curLinkInfo.Second.TXLinkAntennaInfo.UseAntennaType });

				string at0 = curLinkInfo.First.TXLinkAntennaInfo.AntennaType;
				string at1 = curLinkInfo.Second.TXLinkAntennaInfo.AntennaType;

				_dgvLinkDetails.Rows.Add(new[] { at0, at1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Select Antenna Type";
				// _AntennaTypeNames feeds both this combo and the RX one. When it is empty, the
				// checks near the end turn the database option off.
				CreateCellCombo(_AntennaTypeNames.ToArray(), at0, at1);

				string ap0 = curLinkInfo.First.TXLinkAntennaInfo.AntennaPattern;
				string ap1 = curLinkInfo.Second.TXLinkAntennaInfo.AntennaPattern;
				_dgvLinkDetails.Rows.Add(new[] { ap0, ap1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Antenna Pattern Type";
				// Only the first two entries of AntennaPatternTypeStrings are offered. The RX
				// pattern row reuses this same two-item array.
				aPT = new string[2];
				for (i = 0; i < 2; i++)
					aPT[i] = AntennaInfo.AntennaPatternTypeStrings[i];
				CreateCellCombo(aPT, ap0, ap1);


				cdgv = _dgvLinkDetails;
				cdgv.CreateCellButton("TX Pattern file name", new List<string> { curLinkInfo.First.TXLinkAntennaInfo.AntennaPatternFilename, curLinkInfo.Second.TXLinkAntennaInfo.AntennaPatternFilename }, DataGridViewContentAlignment.MiddleRight);

				string p0 = curLinkInfo.First.TXLinkAntennaInfo.Polarization;
				string p1 = curLinkInfo.Second.TXLinkAntennaInfo.Polarization;
				_dgvLinkDetails.Rows.Add(new[] { p0, p1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Polarization";
				CreateCellCombo(AntennaInfo.PolarizationTypeStrings, p0, p1);

				cdgv = _dgvLinkDetails;
				cdgv.CreateCellCheck("Point TX Antenna Toward Other Link End?", new List<bool> { curLinkInfo.First.TXLinkAntennaInfo.UseAutoTilt, curLinkInfo.Second.TXLinkAntennaInfo.UseAutoTilt });

				double d0 = curLinkInfo.First.TXLinkAntennaInfo.AzOrient;
				double d1 = curLinkInfo.Second.TXLinkAntennaInfo.AzOrient;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Antenna Azimuth orientation";
				decimal dMin = (decimal)(0.0);
				decimal dMax = (decimal)(360.0);
				// Azimuth orientation is limited to 0 through 360 with two decimals. The beam tilt
				// azimuth row below uses the same range.
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				d0 = curLinkInfo.First.TXLinkAntennaInfo.BeamTilt;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.BeamTilt;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX beam tilt angle";
				// Beam tilt is limited to -90 through 90, so tilt can point up or down.
				dMin = (decimal)(-90.0);
				dMax = (decimal)(90.0);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				cdgv = _dgvLinkDetails;
				cdgv.CreateCellCheck("TX Beam tilt toward different azimuth?", new List<bool> { curLinkInfo.First.TXLinkAntennaInfo.RotateAntenna, curLinkInfo.Second.TXLinkAntennaInfo.RotateAntenna });

				d0 = curLinkInfo.First.TXLinkAntennaInfo.BeamTiltAz;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.BeamTiltAz;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX beam tilt azimuth";
				dMin = (decimal)(0.0);
				dMax = (decimal)(360.0);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				// Antenna height limits are -1000 to 100000 in metres, multiplied by
				// 3.280839895013123 when the system is ENGLISH. For example, -1000 m becomes about
				// -3280.84 ft. They are set once here and reused for the RX height row.
				minElevation = -1000.0;
				maxElevation = 100000.0;
				if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH) {
					minElevation *= 3.280839895013123;
					maxElevation *= 3.280839895013123;
				}

				d0 = curLinkInfo.First.TXLinkAntennaInfo.AntennaHeight * MapPrefInfo.CALC_M_FT;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.AntennaHeight * MapPrefInfo.CALC_M_FT;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Antenna COR height (AGL " + ts1 + ")";
				dMin = (decimal)minElevation;
				dMax = (decimal)maxElevation;
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				d0 = curLinkInfo.First.TXLinkAntennaInfo.CrossPolarizationRejection;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.CrossPolarizationRejection;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Cross polarization attenuation (dB)";
				// Cross polarization values may be negative, from -20 to 60 dB. The RX rejection
				// row uses the same range.
				dMin = (decimal)(-20.0);
				dMax = (decimal)(60.0);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				cdgv = _dgvLinkDetails;
				cdgv.CreateCellCheck("Use transmitter type database?", new List<bool> { curLinkInfo.First.TXLinkAntennaInfo.UseTxRxTypeDb, curLinkInfo.Second.TXLinkAntennaInfo.UseTxRxTypeDb });
				string sTX0 = curLinkInfo.First.TXLinkAntennaInfo.TxRxType;
				string sTX1 = curLinkInfo.Second.TXLinkAntennaInfo.TxRxType;
				_dgvLinkDetails.Rows.Add(new[] { sTX0, sTX1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Transmitter Type";
				// The transmitter type combo draws from _TransmitTransmitterTypeNames. Whether
				// that list is empty decides the database checks near the end.
				CreateCellCombo(_TransmitTransmitterTypeNames.ToArray(), sTX0, sTX1);

				// ts0 is the label of the chosen power display unit, reused in the min power and
				// Total ERP headers.
				string ts0 = MapPrefInfo.GetDisplayUnits(MapPrefInfo.PowerDisplayUnits);
				d0 = curLinkInfo.First.TXLinkAntennaInfo.MaxTransmitPowerPerChannel;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.MaxTransmitPowerPerChannel;
				// The row is first added holding the stored power values. Only then are d0 and d1
				// converted to the display unit, and those converted numbers go to
				// CreateCellNumeric with the TOTAL_POWER limits. The min power row below follows
				// the same steps.
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				// convert to power in dBNeper || dBmW || Watts || kWatts 	
				d0 = MapPrefInfo.ConvertToPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, d0);
				d1 = MapPrefInfo.ConvertToPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, d1);
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Max. TX power per channel (" + ts0 + ")";
				dMin = (decimal)TOTAL_POWER_LOWER_LIMIT;
				dMax = (decimal)TOTAL_POWER_UPPER_LIMIT;
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				d0 = curLinkInfo.First.TXLinkAntennaInfo.MinTransmitPowerPerChannel;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.MinTransmitPowerPerChannel;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				// convert to power in dBNeper || dBmW || Watts || kWatts 	
				d0 = MapPrefInfo.ConvertToPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, d0);
				d1 = MapPrefInfo.ConvertToPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, d1);
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Min. TX power per channel (" + ts0 + ")";
				dMin = (decimal)TOTAL_POWER_LOWER_LIMIT;
				dMax = (decimal)TOTAL_POWER_UPPER_LIMIT;
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				// The spectral density file code is treated as a whole number: zero decimals and a
				// range of 0 to 999999.
				d0 = curLinkInfo.First.TXLinkAntennaInfo.PowerSpectralDensityFileCode;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.PowerSpectralDensityFileCode;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Power spectral density file code";
				dMin = (decimal)(0.0);
				dMax = (decimal)(999999.0);
				CreateCellNumeric(dMin, dMax, 0, new List<decimal> { (decimal)d0, (decimal)d1 });

				cdgv = _dgvLinkDetails;
				cdgv.CreateCellCheck("Use AMOD Table?", new List<bool> { curLinkInfo.First.UseAmodTable, curLinkInfo.Second.UseAmodTable });

				string ts = curLinkInfo.First.AmodTableName;
				string ts2 = curLinkInfo.Second.AmodTableName;
				_dgvLinkDetails.Rows.Add(new[] { ts, ts2 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Adaptive Modulation Table";
				// A new AdaptiveModulationTables object is built on every call, only to list the
				// table names for this combo.
				AdaptiveModulationTables amodTables = new AdaptiveModulationTables();
				List<string> amodTablesNames = amodTables.TableNames();

				CreateCellCombo(amodTablesNames.ToArray(), ts, ts2);

				string mts = curLinkInfo.First.MimoTypeAndSize;
				string mts2 = curLinkInfo.Second.MimoTypeAndSize;
				_dgvLinkDetails.Rows.Add(new[] { mts, mts2 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "MIMO Table";
				// The MIMO combo offers the fixed TypeAndSizeTypeStrings list, and each end's
				// MimoTypeAndSize is preselected.
				CreateCellCombo(MimoInfo.TypeAndSizeTypeStrings, mts, mts2);

				string tl0 = curLinkInfo.First.TXLinkAntennaInfo.TransLineType;
				string tl1 = curLinkInfo.Second.TXLinkAntennaInfo.TransLineType;
				_dgvLinkDetails.Rows.Add(new[] { tl0, tl1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Transmission Line Type";
				// _TransmitLineTypeNames is shared with the RX transmission line type row.
				CreateCellCombo(_TransmitLineTypeNames.ToArray(), tl0, tl1);

				d0 = curLinkInfo.First.TXLinkAntennaInfo.TransLineLength;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.TransLineLength;
				d0 = curLinkInfo.First.TXLinkAntennaInfo.TransLineLength * MapPrefInfo.CALC_M_FT;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.TransLineLength * MapPrefInfo.CALC_M_FT;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Transmission Line Length (" + ts1 + ")";
				// Line length limits are 0.1 to 999.999 m in metric. Otherwise they are multiplied
				// by 3.280839895013123, giving about 0.33 to 3280.84 ft.
				dMin = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC ? (decimal)(0.1) : (decimal)(0.1 * 3.280839895013123);
				dMax = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC ? (decimal)(999.999) : (decimal)(999.999 * 3.280839895013123);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				d0 = curLinkInfo.First.TXLinkAntennaInfo.TransLineLoss;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.TransLineLoss;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Transmission Line Loss (dB)";
				dMin = (decimal)(0.0);
				dMax = (decimal)(99.99);
				// Line loss may not be negative (0 to 99.99 dB). Multiplexer, misc and radome
				// losses below allow -99.99 to 99.99.
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				d0 = curLinkInfo.First.TXLinkAntennaInfo.MultiplexerLoss;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.MultiplexerLoss;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Multiplexer/Ciculator Loss (dB)";
				dMin = (decimal)(-99.99);
				dMax = (decimal)(99.99);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				d0 = curLinkInfo.First.TXLinkAntennaInfo.MiscSystemLosses;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.MiscSystemLosses;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Misc. System Losses (dB)";
				dMin = (decimal)(-99.99);
				dMax = (decimal)(99.99);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				// With dBd display selected, gains stored in dBi are lowered by 2.15, so 20 dBi
				// shows as 17.85 dBd. sAntennaGain keeps that unit label for the RX gain header as
				// well.
				bIsDipolesUsed = (MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd);
				sAntennaGain = "dBi";
				d0 = curLinkInfo.First.TXLinkAntennaInfo.AntennaGain;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.AntennaGain;
				if (bIsDipolesUsed) {
					d0 -= 2.15;
					d1 -= 2.15;
					sAntennaGain = "dBd";
				}

				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Maximum Antenna Gain (" + sAntennaGain + ")";
				dMin = (decimal)ANTENNA_GAIN_LOWER_LIMIT;
				dMax = (decimal)ANTENNA_GAIN_UPPER_LIMIT;
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				d0 = curLinkInfo.First.TXLinkAntennaInfo.RadomeLoss;
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.RadomeLoss;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "TX Radome Loss (dB)";
				dMin = (decimal)(-99.99);
				dMax = (decimal)(99.99);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				// CalcMaxERP's result gets the same 2.15 shift in dBd mode. The header then reads
				// "Total ERPd" or "Total ERPi" followed by the power unit.
				d0 = curLinkInfo.First.TXLinkAntennaInfo.CalcMaxERP();
				d1 = curLinkInfo.Second.TXLinkAntennaInfo.CalcMaxERP();
				if (MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd) {
					d0 -= 2.15;
					d1 -= 2.15;
				}

				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Total ERP" + (bIsDipolesUsed ? "d" : "i") + " (" + ts0 + ")";
				dMin = (decimal)TOTAL_ERP_LOWER_LIMIT;
				dMax = (decimal)TOTAL_ERP_UPPER_LIMIT;
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });
			} // tx antenna info
			{ // rx antenna info
				// RX rows mirror the TX antenna rows but have no power, spectral density, AMOD,
				// MIMO or ERP rows. That places this check row at index 53 and the antenna type
				// combo at 54.
				LinkDataGrid cdgv = _dgvLinkDetails;
				cdgv.CreateCellCheck("RX Select Antenna Type From Database", new List<bool> { curLinkInfo.First.RXLinkAntennaInfo.UseAntennaType, curLinkInfo.Second.RXLinkAntennaInfo.UseAntennaType });

				string at0 = curLinkInfo.First.RXLinkAntennaInfo.AntennaType;
				string at1 = curLinkInfo.Second.RXLinkAntennaInfo.AntennaType;
				_dgvLinkDetails.Rows.Add(new[] { at0, at1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX Select Antenna Type";
				CreateCellCombo(_AntennaTypeNames.ToArray(), at0, at1);

				string ap0 = curLinkInfo.First.RXLinkAntennaInfo.AntennaPattern;
				string ap1 = curLinkInfo.Second.RXLinkAntennaInfo.AntennaPattern;
				_dgvLinkDetails.Rows.Add(new[] { ap0, ap1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX Antenna Pattern Type";
				// aPT still holds the two pattern type strings filled in the TX block.
				CreateCellCombo(aPT, ap0, ap1);

				cdgv = _dgvLinkDetails;
				cdgv.CreateCellButton("RX Pattern file name", new List<string> { curLinkInfo.First.RXLinkAntennaInfo.AntennaPatternFilename, curLinkInfo.Second.RXLinkAntennaInfo.AntennaPatternFilename }, DataGridViewContentAlignment.MiddleRight);


				string p0 = curLinkInfo.First.RXLinkAntennaInfo.Polarization;
				string p1 = curLinkInfo.Second.RXLinkAntennaInfo.Polarization;
				_dgvLinkDetails.Rows.Add(new[] { p0, p1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX Polarization";
				CreateCellCombo(AntennaInfo.PolarizationTypeStrings, p0, p1);

				cdgv = _dgvLinkDetails;
				cdgv.CreateCellCheck("RX Point Antenna Toward Other Link End?", new List<bool> { curLinkInfo.First.RXLinkAntennaInfo.UseAutoTilt, curLinkInfo.Second.RXLinkAntennaInfo.UseAutoTilt });

				double d0 = curLinkInfo.First.RXLinkAntennaInfo.AzOrient;
				double d1 = curLinkInfo.Second.RXLinkAntennaInfo.AzOrient;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX Antenna Azimuth orientation";
				decimal dMin = (decimal)(0.0);
				decimal dMax = (decimal)(360.0);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				d0 = curLinkInfo.First.RXLinkAntennaInfo.BeamTilt;
				d1 = curLinkInfo.Second.RXLinkAntennaInfo.BeamTilt;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX beam tilt angle";
				dMin = (decimal)(-90.0);
				dMax = (decimal)(90.0);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				cdgv = _dgvLinkDetails;
				cdgv.CreateCellCheck("RX Beam tilt toward different azimuth?", new List<bool> { curLinkInfo.First.RXLinkAntennaInfo.RotateAntenna, curLinkInfo.Second.RXLinkAntennaInfo.RotateAntenna });

				d0 = curLinkInfo.First.RXLinkAntennaInfo.BeamTiltAz;
				d1 = curLinkInfo.Second.RXLinkAntennaInfo.BeamTiltAz;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX beam tilt azimuth";
				dMin = (decimal)(0.0);
				dMax = (decimal)(360.0);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				// Reuses the TX height limits, already converted to feet when the system is
				// ENGLISH.
				d0 = curLinkInfo.First.RXLinkAntennaInfo.AntennaHeight * MapPrefInfo.CALC_M_FT;
				d1 = curLinkInfo.Second.RXLinkAntennaInfo.AntennaHeight * MapPrefInfo.CALC_M_FT;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX Antenna COR height (AGL " + ts1 + ")";
				dMin = (decimal)minElevation;
				dMax = (decimal)maxElevation;
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				d0 = curLinkInfo.First.RXLinkAntennaInfo.CrossPolarizationRejection;
				d1 = curLinkInfo.Second.RXLinkAntennaInfo.CrossPolarizationRejection;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX Cross Polarization Rejection (dB)";
				dMin = (decimal)(-20.0);
				dMax = (decimal)(60.0);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				string tl0 = curLinkInfo.First.RXLinkAntennaInfo.TransLineType;
				string tl1 = curLinkInfo.Second.RXLinkAntennaInfo.TransLineType;
				_dgvLinkDetails.Rows.Add(new[] { tl0, tl1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX Transmission Line Type";
				CreateCellCombo(_TransmitLineTypeNames.ToArray(), tl0, tl1);

				d0 = curLinkInfo.First.RXLinkAntennaInfo.TransLineLength * MapPrefInfo.CALC_M_FT;
				d1 = curLinkInfo.Second.RXLinkAntennaInfo.TransLineLength * MapPrefInfo.CALC_M_FT;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX Transmission Line Length (" + ts1 + ")";
				dMin = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC ? (decimal)(0.1) : (decimal)(0.1 * 3.280839895013123);
				dMax = MapPrefInfo.MeasurementSystem == MeasurementSystem.METRIC ? (decimal)(999.999) : (decimal)(999.999 * 3.280839895013123);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				d0 = curLinkInfo.First.RXLinkAntennaInfo.TransLineLoss;
				d1 = curLinkInfo.Second.RXLinkAntennaInfo.TransLineLoss;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX Transmission Line Loss (dB)";
				dMin = (decimal)(0.0);
				dMax = (decimal)(99.99);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				d0 = curLinkInfo.First.RXLinkAntennaInfo.MultiplexerLoss;
				d1 = curLinkInfo.Second.RXLinkAntennaInfo.MultiplexerLoss;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX Multiplexer/Ciculator Loss (dB)";
				dMin = (decimal)(-99.99);
				dMax = (decimal)(99.99);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				d0 = curLinkInfo.First.RXLinkAntennaInfo.MiscSystemLosses;
				d1 = curLinkInfo.Second.RXLinkAntennaInfo.MiscSystemLosses;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX Misc. System Losses (dB)";
				dMin = (decimal)(-99.99);
				dMax = (decimal)(99.99);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				// bIsDipolesUsed and sAntennaGain carry over from the TX block, so the RX gain
				// uses the same dBi or dBd display.
				d0 = curLinkInfo.First.RXLinkAntennaInfo.AntennaGain;
				d1 = curLinkInfo.Second.RXLinkAntennaInfo.AntennaGain;
				if (bIsDipolesUsed) {
					d0 -= 2.15;
					d1 -= 2.15;
					sAntennaGain = "dBd";
				}
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX Maximum Antenna Gain (" + sAntennaGain + ")";
				dMin = (decimal)ANTENNA_GAIN_LOWER_LIMIT;
				dMax = (decimal)ANTENNA_GAIN_UPPER_LIMIT;
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });

				d0 = curLinkInfo.First.RXLinkAntennaInfo.RadomeLoss;
				d1 = curLinkInfo.Second.RXLinkAntennaInfo.RadomeLoss;
				_dgvLinkDetails.Rows.Add(new object[] { d0, d1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "RX Radome Loss (dB)";
				dMin = (decimal)(-99.99);
				dMax = (decimal)(99.99);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)d0, (decimal)d1 });
			}
			{ // rx options
				LinkDataGrid cdgv;
				string sTX0, sTX1;

				cdgv = _dgvLinkDetails;
				// Receiver rows start at index 72 with this check row. The receiver type combo
				// follows at 73.
				cdgv.CreateCellCheck("Use receiver type database?", new List<bool> { curLinkInfo.First.RXLinkAntennaInfo.UseTxRxTypeDb, curLinkInfo.Second.RXLinkAntennaInfo.UseTxRxTypeDb });

				sTX0 = curLinkInfo.First.RXLinkAntennaInfo.TxRxType;
				sTX1 = curLinkInfo.Second.RXLinkAntennaInfo.TxRxType;
				_dgvLinkDetails.Rows.Add(new[] { sTX0, sTX1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Receiver Type";
				CreateCellCombo(_ReceiveTransmitterTypeNames.ToArray(), sTX0, sTX1);

				// p3 holds the minimum effective noise bandwidth further down.
				double p0, p1, p3, noiseLevel0, noiseLevel1;
				double thresholdMin = -999999.9;
				double thresholdMax = 999999.9;
				double noiseLevelMin = -999999.9;
				double noiseLevelMax = 0.0;

				// The noise level depends on whether the shared UplinkIX temperature setting is
				// STANDARD. The same flag applies to both ends.
				noiseLevel0 = curLinkInfo.First.LinkReceiverInfo.GetNoiseLevel(_CommonBlocksInfo.UplinkIX.Temperature == UplinkIX.TemperatureType.STANDARD);
				noiseLevel1 = curLinkInfo.Second.LinkReceiverInfo.GetNoiseLevel(_CommonBlocksInfo.UplinkIX.Temperature == UplinkIX.TemperatureType.STANDARD);

				// The threshold row is derived, not stored: the C/(I+N) ratio plus the noise
				// level. For example, 20 dB with -100 dBmW gives -80 dBmW.
				p0 = curLinkInfo.First.LinkReceiverInfo.RequiredServiceCIN_Ratio + noiseLevel0;
				p1 = curLinkInfo.Second.LinkReceiverInfo.RequiredServiceCIN_Ratio + noiseLevel1;

				object[] a = { p0, p1 };

				_dgvLinkDetails.Rows.Add(a);
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Required Service Threshold (dBmW)";
				// The limits add the ratio and noise-level limits, giving -1999999.8 up to
				// 999999.9.
				decimal dMin = (decimal)(thresholdMin + noiseLevelMin);
				decimal dMax = (decimal)(thresholdMax + noiseLevelMax);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)p0, (decimal)p1 });

				p0 = curLinkInfo.First.LinkReceiverInfo.RequiredServiceCIN_Ratio;
				p1 = curLinkInfo.Second.LinkReceiverInfo.RequiredServiceCIN_Ratio;
				_dgvLinkDetails.Rows.Add(new object[] { p0, p1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Required C/(I+N) Ratio (dB)";
				dMin = (decimal)(-999999.9);
				dMax = (decimal)(999999.9);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)p0, (decimal)p1 });

				p0 = noiseLevel0;
				p1 = noiseLevel1;
				_dgvLinkDetails.Rows.Add(new object[] { p0, p1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Receiver Noise Level (dBmW)";
				// Noise level limits end at 0, so the row only accepts values of 0 dBmW or below.
				dMin = (decimal)noiseLevelMin;
				dMax = (decimal)noiseLevelMax;
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)p0, (decimal)p1 });

				p0 = curLinkInfo.First.LinkReceiverInfo.SystemNoiseFigure;
				p1 = curLinkInfo.Second.LinkReceiverInfo.SystemNoiseFigure;
				_dgvLinkDetails.Rows.Add(new object[] { p0, p1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Receiver Noise Figure (dB)";
				dMin = (decimal)(0.1);
				dMax = (decimal)(40.0);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)p0, (decimal)p1 });

				// Bandwidths below the minimum are raised in the LinkInfo itself, so filling the
				// grid changes stored data. The same minimum then becomes the row's lower limit,
				// so both shown values fall inside the range.
				p3 = ReceiverInfo.GetMinimumEFFNoiseBandwidth();
				if (curLinkInfo.First.LinkReceiverInfo.EffNoiseBandwidth < p3)
					curLinkInfo.First.LinkReceiverInfo.EffNoiseBandwidth = p3;

				if (curLinkInfo.Second.LinkReceiverInfo.EffNoiseBandwidth < p3)
					curLinkInfo.Second.LinkReceiverInfo.EffNoiseBandwidth = p3;

				p0 = curLinkInfo.First.LinkReceiverInfo.EffNoiseBandwidth;
				p1 = curLinkInfo.Second.LinkReceiverInfo.EffNoiseBandwidth;
				_dgvLinkDetails.Rows.Add(new object[] { p0, p1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Equivalent Receiver Noise Bandwidth (MHz)";
				dMin = (decimal)p3;
				dMax = (decimal)(10000.0);
				CreateCellNumeric(dMin, dMax, 4, new List<decimal> { (decimal)p0, (decimal)p1 });

				// The filter file code is shown with zero decimals, from 0 to 999999.
				p0 = curLinkInfo.First.LinkReceiverInfo.FilterFileCode;
				p1 = curLinkInfo.Second.LinkReceiverInfo.FilterFileCode;
				_dgvLinkDetails.Rows.Add(new object[] { p0, p1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Receiver Filter File Code";
				dMin = (decimal)(0);
				dMax = (decimal)(999999.0);
				CreateCellNumeric(dMin, dMax, 0, new List<decimal> { (decimal)p0, (decimal)p1 });

				p0 = curLinkInfo.First.LinkReceiverInfo.AdjacentChannelRejection;
				p1 = curLinkInfo.Second.LinkReceiverInfo.AdjacentChannelRejection;
				_dgvLinkDetails.Rows.Add(new object[] { p0, p1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Adjacent Channel Rejection (dB)";
				dMin = (decimal)(0.0);
				dMax = (decimal)(60.0);
				// Adjacent channel rejection uses one decimal place, from 0 to 60 dB.
				CreateCellNumeric(dMin, dMax, 1, new List<decimal> { (decimal)p0, (decimal)p1 });

				sTX0 = curLinkInfo.First.LinkReceiverInfo.DiversityType;
				sTX1 = curLinkInfo.Second.LinkReceiverInfo.DiversityType;
				_dgvLinkDetails.Rows.Add(new[] { sTX0, sTX1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Diversity Type";
				CreateCellCombo(ReceiverInfoBase.DiversityTypeStrings, sTX0, sTX1);

				p0 = curLinkInfo.First.LinkReceiverInfo.EffectiveDiversityGain;
				p1 = curLinkInfo.Second.LinkReceiverInfo.EffectiveDiversityGain;
				_dgvLinkDetails.Rows.Add(new object[] { p0, p1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Diversity Antenna Gain (dB)";
				dMin = (decimal)(-1000.0);
				dMax = (decimal)(1000.0);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)p0, (decimal)p1 });

				p0 = curLinkInfo.First.LinkReceiverInfo.DiversitySpacing * MapPrefInfo.CALC_M_FT;
				p1 = curLinkInfo.Second.LinkReceiverInfo.DiversitySpacing * MapPrefInfo.CALC_M_FT;
				_dgvLinkDetails.Rows.Add(new object[] { p0, p1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Diversity Antenna Spacing (" + ts1 + ")";
				// The spacing limits of 0.1 to 1000 are scaled by CALC_M_FT in decimal arithmetic,
				// matching how the spacing values are scaled.
				dMin = ((decimal)(0.1)) * ((decimal)MapPrefInfo.CALC_M_FT);
				dMax = 1000 * ((decimal)MapPrefInfo.CALC_M_FT);
				CreateCellNumeric(dMin, dMax, 2, new List<decimal> { (decimal)p0, (decimal)p1 });

				string rel0 = curLinkInfo.First.LinkReceiverInfo.LinkReliabilityName;
				string rel1 = curLinkInfo.Second.LinkReceiverInfo.LinkReliabilityName;
				_dgvLinkDetails.Rows.Add(new[] { rel0, rel1 });
				_dgvLinkDetails.Rows[_dgvLinkDetails.Rows.Count - 1].HeaderCell.Value = "Reliability Method";
				// The reliability method combo lists _LinkRelNames. This row, the last one added,
				// has index 84.
				CreateCellCombo(_LinkRelNames.ToArray(), rel0, rel1);

				#region Precaution for empty LU_Antenna
				// If either end asks for the antenna database while it is empty, the user is
				// warned. Both ends have the option turned off in the link data and in row 25's
				// check cells, even an end that had it off.
				if (_CurLinkInfo.First.TXLinkAntennaInfo.UseAntennaType ||
					_CurLinkInfo.Second.TXLinkAntennaInfo.UseAntennaType) {
					if (_AntennaTypeNames.Count == 0) {
						MessageBox.Show("The TX Antenna has 'Use Antenna Type' on, but there are no Antennas in the Antenna Database.  Turning off the use antenna option.", "Antenna Database Warning");
						_CurLinkInfo.First.TXLinkAntennaInfo.UseAntennaType = false;
						_CurLinkInfo.Second.TXLinkAntennaInfo.UseAntennaType = false;

						_dgvLinkDetails.Rows[25].Cells[0].Value = false;
						_dgvLinkDetails.Rows[25].Cells[1].Value = false;
						EnableRow(25, 0, false);
						EnableRow(25, 1, false);
					}
				}
				// Row 25 is disabled whenever the antenna database is empty, whether or not any
				// end was using it.
				if (_AntennaTypeNames.Count == 0) {
					EnableRow(25, 0, false);
					EnableRow(25, 1, false);
				}
				#endregion
				// Row 26, the antenna type combo, is editable only while the database option is
				// on. Rows 27, 28, 36 and 50 (pattern type, pattern file, cross polarization and
				// gain) are editable only while it is off. Each column follows its own end.
				bool bVal0 = _CurLinkInfo.First.TXLinkAntennaInfo.UseAntennaType;
				bool bVal1 = _CurLinkInfo.Second.TXLinkAntennaInfo.UseAntennaType;
				EnableRow(26, 0, bVal0);
				EnableRow(26, 1, bVal1);
				EnableRow(27, 0, !bVal0);
				EnableRow(27, 1, !bVal1);
				EnableRow(28, 0, !bVal0);
				EnableRow(28, 1, !bVal1);
				EnableRow(36, 0, !bVal0);
				EnableRow(36, 1, !bVal1);
				EnableRow(50, 0, !bVal0);
				EnableRow(50, 1, !bVal1);

				#region Precaution
				// Same rule for the transmitter type database. Row 37 is the "Use transmitter type
				// database?" check row, and both ends are turned off when the type list is empty.
				if (_CurLinkInfo.First.TXLinkAntennaInfo.UseTxRxTypeDb ||
					_CurLinkInfo.Second.TXLinkAntennaInfo.UseTxRxTypeDb) {
					if (_TransmitTransmitterTypeNames.Count == 0) {
						MessageBox.Show("The TX has 'Use Transmitter Type Database' on, but there are no TX Types in the Database.  Turning off the use Database option.", "TX Type Database Warning");
						_CurLinkInfo.First.TXLinkAntennaInfo.UseTxRxTypeDb = false;
						_CurLinkInfo.Second.TXLinkAntennaInfo.UseTxRxTypeDb = false;
						_dgvLinkDetails.Rows[37].Cells[0].Value = false;
						_dgvLinkDetails.Rows[37].Cells[1].Value = false;
					}
				}
				if (_TransmitTransmitterTypeNames.Count == 0) {
					EnableRow(37, 0, false);
					EnableRow(37, 1, false);
				}
				#endregion
				// Row 38, the transmitter type, is editable with the database on. Rows 39, 40, 41
				// and 52 (max power, min power, spectral density file code and Total ERP) are
				// editable only with it off.
				bVal0 = _CurLinkInfo.First.TXLinkAntennaInfo.UseTxRxTypeDb;
				bVal1 = _CurLinkInfo.Second.TXLinkAntennaInfo.UseTxRxTypeDb;
				EnableRow(38, 0, bVal0);
				EnableRow(38, 1, bVal1);
				EnableRow(39, 0, !bVal0);
				EnableRow(39, 1, !bVal1);
				EnableRow(40, 0, !bVal0);
				EnableRow(40, 1, !bVal1);
				EnableRow(41, 0, !bVal0);
				EnableRow(41, 1, !bVal1);
				EnableRow(52, 0, !bVal0);
				EnableRow(52, 1, !bVal1);
				/*
				Transmission line length can only be edited if we are using our transmission line
				library fields.  The transmission line is assumed to be either cable (coax) or waveguide.
				If the user chooses to make a custom line, then the diameter becomes relevant.
				*/

				bVal0 = _CurLinkInfo.First.TXLinkAntennaInfo.TransLineType == TransmissionLineLibrary.CustomName;
				// bVal0 and bVal1 are true when that end's TX line type equals
				// TransmissionLineLibrary.CustomName.
				bVal1 = _CurLinkInfo.Second.TXLinkAntennaInfo.TransLineType == TransmissionLineLibrary.CustomName;
				EnableRow(46, 0, !bVal0);//block tx line length
				EnableRow(47, 0, bVal0);//make active tx line diameter
				EnableRow(46, 1, !bVal1);
				EnableRow(47, 1, bVal1);

				#region Precaution for empty LU_Antenna in RX
				// Same warning and switch-off for the RX antenna database, using row 53, the RX
				// "Select Antenna Type From Database" check row.
				if (_CurLinkInfo.First.RXLinkAntennaInfo.UseAntennaType ||
					_CurLinkInfo.Second.RXLinkAntennaInfo.UseAntennaType) {
					if (_AntennaTypeNames.Count == 0) {
						MessageBox.Show("The RX Antenna has 'Use Antenna Type' on, but there are no Antennas in the Antenna Database.  Turning off the use antenna option.", "Antenna Database Warning");
						_CurLinkInfo.First.RXLinkAntennaInfo.UseAntennaType = false;
						_CurLinkInfo.Second.RXLinkAntennaInfo.UseAntennaType = false;

						_dgvLinkDetails.Rows[53].Cells[0].Value = false;
						_dgvLinkDetails.Rows[53].Cells[1].Value = false;
					}
				}
				if (_AntennaTypeNames.Count == 0) {
					EnableRow(53, 0, false);
					EnableRow(53, 1, false);
				}
				#endregion
				// Row 54, the RX antenna type, is editable with the database on. Rows 55, 56, 64
				// and 70 (RX pattern type, pattern file, cross polarization rejection and gain)
				// are editable only with it off.
				bVal0 = _CurLinkInfo.First.RXLinkAntennaInfo.UseAntennaType;
				bVal1 = _CurLinkInfo.Second.RXLinkAntennaInfo.UseAntennaType;
				EnableRow(54, 0, bVal0);
				EnableRow(54, 1, bVal1);
				EnableRow(55, 0, !bVal0);
				EnableRow(55, 1, !bVal1);
				EnableRow(56, 0, !bVal0);
				EnableRow(56, 1, !bVal1);
				EnableRow(64, 0, !bVal0);
				EnableRow(64, 1, !bVal1);
				EnableRow(70, 0, !bVal0);
				EnableRow(70, 1, !bVal1);

				#region Precaution
				// Row 72 is the "Use receiver type database?" check row and is cleared for both
				// ends when _ReceiveTransmitterTypeNames is empty.
				if (_CurLinkInfo.First.RXLinkAntennaInfo.UseTxRxTypeDb ||
					_CurLinkInfo.Second.RXLinkAntennaInfo.UseTxRxTypeDb) {
					if (_ReceiveTransmitterTypeNames.Count == 0) {
						MessageBox.Show("The RX has 'Use Receiver Type Database' on, but there are no RX Types in the Database.  Turning off the use Database option.", "RX Type Database Warning");
						_CurLinkInfo.First.RXLinkAntennaInfo.UseTxRxTypeDb = false;
						_CurLinkInfo.Second.RXLinkAntennaInfo.UseTxRxTypeDb = false;
						_dgvLinkDetails.Rows[72].Cells[0].Value = false;
						_dgvLinkDetails.Rows[72].Cells[1].Value = false;
					}
				}
				if (_ReceiveTransmitterTypeNames.Count == 0) {
					EnableRow(72, 0, false);
					EnableRow(72, 1, false);
				}
				#endregion
				// Row 73, the receiver type, is editable with the database on. Rows 74 through 80,
				// from Required Service Threshold to Adjacent Channel Rejection, are editable only
				// with it off.
				bVal0 = _CurLinkInfo.First.RXLinkAntennaInfo.UseTxRxTypeDb;
				bVal1 = _CurLinkInfo.Second.RXLinkAntennaInfo.UseTxRxTypeDb;
				EnableRow(73, 0, bVal0);
				EnableRow(73, 1, bVal1);
				EnableRow(74, 0, !bVal0);
				EnableRow(74, 1, !bVal1);
				EnableRow(75, 0, !bVal0);
				EnableRow(75, 1, !bVal1);
				EnableRow(76, 0, !bVal0);
				EnableRow(76, 1, !bVal1);
				EnableRow(77, 0, !bVal0);
				EnableRow(77, 1, !bVal1);
				EnableRow(78, 0, !bVal0);
				EnableRow(78, 1, !bVal1);
				EnableRow(79, 0, !bVal0);
				EnableRow(79, 1, !bVal1);
				EnableRow(80, 0, !bVal0);
				EnableRow(80, 1, !bVal1);
			} // rx options
			{ // complete the data grid view
				// These helpers run last because they address cells by the fixed row indices,
				// which exist only after every row above is added. Each is called once per column,
				// 0 for First and 1 for Second. Rows 25 and 53 are the TX and RX database check
				// rows.
				EnableDisableAntennaControls(25, 0);
				EnableDisableAntennaControls(25, 1);
				EnableDisableAntennaControls(53, 0);
				EnableDisableAntennaControls(53, 1);

				// Rows 33 and 61 are the TX and RX "Beam tilt toward different azimuth?" rows.
				// Rows 30 and 58 passed to CalcAutoTilt are the "Point ... Toward Other Link End?"
				// rows.
				ToggleRotateAntenna(33, 0);
				ToggleRotateAntenna(33, 1);
				ToggleRotateAntenna(61, 0);
				ToggleRotateAntenna(61, 1);
				CalcAutoTilt(30, 0);
				CalcAutoTilt(30, 1);
				CalcAutoTilt(58, 0);
				CalcAutoTilt(58, 1);
				// CalcTransmissionLineLoss is called twice, once with true and once with false,
				// after the line type, length and loss rows for both TX and RX exist.
				CalcTransmissionLineLoss(true);
				CalcTransmissionLineLoss(false);
				EnableDisableAntennaPatternControls();
				// tx options
				EnableDisableTxEquipmentListControls(0);
				// The TX equipment list helper takes a column index and is called for both ends.
				// The RX helper below takes no column argument.
				EnableDisableTxEquipmentListControls(1);

				// rx options
				EnableDisableRxEquipmentListControls();
				DiversityReceiveAntenna();

				// calc elevation
				_dgvLinkDetails.CalcElevation(GetCoordPairs(), _ProjCoordSys);

				// azimuth based on lat/lon/datum
				UpdateAzimuthAndPath();

				// The AMOD rows are handled per column, 0 then 1, after the AMOD check and table
				// rows were added in the TX block.
				UseAMODTable(0);
				UseAMODTable(1);

				// update lockTo from CurLinkInfo
				UpdateLockSite();

				//Emulation Available
				EnableRow(57, 0, false);
				EnableRow(57, 1, false);
				
				// Runs after every other enable and disable step above, so any state it sets is
				// applied last.
				UpdateControlsForTemplate();
			} // complete the data grid view
		}
		#endregion
		}
	}
