#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Core;
using ALLATIA.Core.Link.Group;
using ALLATIA.Core.Tx;
using ALLATIA.WinUtil;


#endregion

namespace BraleVio.RF_Systems.Links
{
    public partial class LinkDetailsDlg : Form
    {
        /// <summary>
        /// Copies every grid value into both link ends. Column 0 always feeds First and column 1
        /// always feeds Second. Rows are read by fixed index, so reordering, inserting or removing
        /// a grid row shifts every field after it. Apart from the null checks on row 21, each cell
        /// read here is expected to hold a value, because ToString is called on it directly.
        /// </summary>
        private bool LinkGridToData()
        {
            // Nothing is copied while the dialog is starting up or when no link is loaded. The
            // method still reports success.
            if (_bInStartup || _CurLinkInfo == null)
                return true;

            // Capture the ID before the end IDs are overwritten. It is compared with the ID read
            // after the change, so group membership can be renamed rather than lost.
            string CurLinkName = _CurLinkInfo.GetLinkID();

            object str1 = _dgvLinkDetails.Rows[0].Cells[0].Value;
            object str2 = _dgvLinkDetails.Rows[0].Cells[1].Value;
            _CurLinkInfo.First.ID = str1.ToString();
            _CurLinkInfo.Second.ID = str2.ToString();

            // The rename must happen before the group loop below. That loop looks links up by the
            // new ID, and groups still keyed by the old ID would not match.
            if (CurLinkName != _CurLinkInfo.GetLinkID())
                _LinkGroups.ChangeID(CurLinkName, _CurLinkInfo.GetLinkID());

            // The group list is the source of truth for membership. An unchecked group drops this
            // link and a checked group gains it. Items that do not resolve to a LinkGroup are
            // skipped.
            foreach (object item in _lbcxLinkGroups.Items)
            {
                string key = item.ToString();
                if ((_LinkGroups.GetGroup(key) is LinkGroup group))
                {
                    if (!_lbcxLinkGroups.CheckedItems.Contains(item))
                        group.RemoveLinkID(_CurLinkInfo.GetLinkID());
                    else
                    {
                        // The contains check keeps a group from holding this link ID twice when it
                        // was already a member.
                        if (!group.ContainsLinkID(_CurLinkInfo.GetLinkID()))
                            group.AddLinkID(_CurLinkInfo.GetLinkID(), true, true, true);
                    }
                }
            }

            ALLATIA.Geo.MeasurementSystem MeasSys = MapPrefInfo.MeasurementSystem;
            // Lat and Lon are scratch values for the first and second end of every numeric row,
            // not coordinates. Index1/Index2 and Value1/Value2 are reused the same way.
            double Lat = 0.0, Lon = 0.0;
            int Index1 = 0, Index2 = 0;
            bool Value1 = false, Value2 = false;

            str1 = _dgvLinkDetails.Rows[1].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[1].Cells[1].Value;
            _CurLinkInfo.First.Name = str1.ToString();
            _CurLinkInfo.Second.Name = str2.ToString();

            str1 = _dgvLinkDetails.Rows[2].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[2].Cells[1].Value;
            // bool.TryParse yields false when the text does not parse, so an empty or unrecognised
            // cell clears the flag.
            bool.TryParse(str1.ToString(), out Value1);
            bool.TryParse(str2.ToString(), out Value2);
            _CurLinkInfo.First.Focus = Value1;
            _CurLinkInfo.Second.Focus = Value2;

            // Location data is written through each end's base station info, using the dialog's
            // datum and projected coordinate system. The rows between 2 and 21 are not read
            // directly in this method.
            _dgvLinkDetails.SetLocDataFromGrid(
                new List<BaseStationInfo>
                {
                    _CurLinkInfo.First.GetBaseStationInfo(),
                    _CurLinkInfo.Second.GetBaseStationInfo()
                },
                _Datum,
                _ProjCoordSys
            );

            // This row may be empty. A null cell gives an empty locked site instead of an
            // exception.
            str1 = _dgvLinkDetails.Rows[21].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[21].Cells[1].Value;
            _CurLinkInfo.First.LockedSite = (str1 != null) ? str1.ToString() : string.Empty;
            _CurLinkInfo.Second.LockedSite = (str2 != null) ? str2.ToString() : string.Empty;

            str1 = _dgvLinkDetails.Rows[22].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[22].Cells[1].Value;
            // double.TryParse yields 0 when the text does not parse, so a blank frequency is
            // stored as 0. The same holds for every numeric row below.
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.Frequency = Lat;
            _CurLinkInfo.Second.Frequency = Lon;

            str1 = _dgvLinkDetails.Rows[23].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[23].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            // The grid value is multiplied by MI_TO_KM before storing. A grid value of 2 is stored
            // as 2 * MI_TO_KM.
            _CurLinkInfo.First.StudyPointSpacing = Lat * MapPrefInfo.MI_TO_KM;
            _CurLinkInfo.Second.StudyPointSpacing = Lon * MapPrefInfo.MI_TO_KM;

            str1 = _dgvLinkDetails.Rows[24].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[24].Cells[1].Value;
            // Propagation models are stored 1-based by their position in _PropModelNames. With
            // three names where the second matches, the group is 2. If no name matches, the loop
            // ends at Count, so the group becomes Count + 1 (4 for three names).
            for (Index1 = 0; Index1 < _PropModelNames.Count; Index1++)
            {
                if (str1.ToString() == _PropModelNames[Index1])
                    break;
            }
            _CurLinkInfo.First.PropagationGroup = (uint)(Index1 + 1);
            // Index1 is reused for the second end. The first end's group has already been stored,
            // so reusing it is harmless.
            for (Index1 = 0; Index1 < _PropModelNames.Count; Index1++)
            {
                if (str2.ToString() == _PropModelNames[Index1])
                    break;
            }
            _CurLinkInfo.Second.PropagationGroup = (uint)(Index1 + 1);

            str1 = _dgvLinkDetails.Rows[25].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[25].Cells[1].Value;
            bool.TryParse(str1.ToString(), out Value1);
            bool.TryParse(str2.ToString(), out Value2);
            _CurLinkInfo.First.TXLinkAntennaInfo.UseAntennaType = Value1;
            _CurLinkInfo.Second.TXLinkAntennaInfo.UseAntennaType = Value2;

            str1 = _dgvLinkDetails.Rows[26].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[26].Cells[1].Value;
            _CurLinkInfo.First.TXLinkAntennaInfo.AntennaType = str1.ToString();
            _CurLinkInfo.Second.TXLinkAntennaInfo.AntennaType = str2.ToString();

            str1 = _dgvLinkDetails.Rows[27].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[27].Cells[1].Value;
            _CurLinkInfo.First.TXLinkAntennaInfo.AntennaPattern = str1.ToString();
            _CurLinkInfo.Second.TXLinkAntennaInfo.AntennaPattern = str2.ToString();

            str1 = _dgvLinkDetails.Rows[28].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[28].Cells[1].Value;
            _CurLinkInfo.First.TXLinkAntennaInfo.AntennaPatternFilename = str1.ToString();
            _CurLinkInfo.Second.TXLinkAntennaInfo.AntennaPatternFilename = str2.ToString();

            str1 = _dgvLinkDetails.Rows[29].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[29].Cells[1].Value;
            _CurLinkInfo.First.TXLinkAntennaInfo.Polarization = str1.ToString();
            _CurLinkInfo.Second.TXLinkAntennaInfo.Polarization = str2.ToString();

            str1 = _dgvLinkDetails.Rows[30].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[30].Cells[1].Value;
            bool.TryParse(str1.ToString(), out Value1);
            bool.TryParse(str2.ToString(), out Value2);
            _CurLinkInfo.First.TXLinkAntennaInfo.UseAutoTilt = Value1;
            _CurLinkInfo.Second.TXLinkAntennaInfo.UseAutoTilt = Value2;

            str1 = _dgvLinkDetails.Rows[31].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[31].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.TXLinkAntennaInfo.AzOrient = Lat;
            _CurLinkInfo.Second.TXLinkAntennaInfo.AzOrient = Lon;

            str1 = _dgvLinkDetails.Rows[32].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[32].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.TXLinkAntennaInfo.BeamTilt = Lat;
            _CurLinkInfo.Second.TXLinkAntennaInfo.BeamTilt = Lon;

            str1 = _dgvLinkDetails.Rows[33].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[33].Cells[1].Value;
            bool.TryParse(str1.ToString(), out Value1);
            bool.TryParse(str2.ToString(), out Value2);
            _CurLinkInfo.First.TXLinkAntennaInfo.RotateAntenna = Value1;
            _CurLinkInfo.Second.TXLinkAntennaInfo.RotateAntenna = Value2;

            str1 = _dgvLinkDetails.Rows[34].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[34].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.TXLinkAntennaInfo.BeamTiltAz = Lat;
            _CurLinkInfo.Second.TXLinkAntennaInfo.BeamTiltAz = Lon;

            str1 = _dgvLinkDetails.Rows[35].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[35].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            // Height is entered in grid units and multiplied by CALC_FT_M for storage. The same
            // factor applies to transmission line length and diversity spacing.
            _CurLinkInfo.First.TXLinkAntennaInfo.AntennaHeight = Lat * MapPrefInfo.CALC_FT_M;
            _CurLinkInfo.Second.TXLinkAntennaInfo.AntennaHeight = Lon * MapPrefInfo.CALC_FT_M;

            str1 = _dgvLinkDetails.Rows[36].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[36].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.TXLinkAntennaInfo.CrossPolarizationRejection = Lat;
            _CurLinkInfo.Second.TXLinkAntennaInfo.CrossPolarizationRejection = Lon;

            str1 = _dgvLinkDetails.Rows[37].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[37].Cells[1].Value;
            bool.TryParse(str1.ToString(), out Value1);
            bool.TryParse(str2.ToString(), out Value2);
            _CurLinkInfo.First.TXLinkAntennaInfo.UseTxRxTypeDb = Value1;
            _CurLinkInfo.Second.TXLinkAntennaInfo.UseTxRxTypeDb = Value2;

            str1 = _dgvLinkDetails.Rows[38].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[38].Cells[1].Value;
            _CurLinkInfo.First.TXLinkAntennaInfo.TxRxType = str1.ToString();
            _CurLinkInfo.Second.TXLinkAntennaInfo.TxRxType = str2.ToString();

            str1 = _dgvLinkDetails.Rows[39].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[39].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);

            // Power is shown in the user's chosen display units and converted back before storing,
            // so a change of display unit does not change the stored value.
            Lat = MapPrefInfo.ConvertFromPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, Lat);
            Lon = MapPrefInfo.ConvertFromPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, Lon);

            _CurLinkInfo.First.TXLinkAntennaInfo.MaxTransmitPowerPerChannel = Lat;
            _CurLinkInfo.Second.TXLinkAntennaInfo.MaxTransmitPowerPerChannel = Lon;

            str1 = _dgvLinkDetails.Rows[40].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[40].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);

            Lat = MapPrefInfo.ConvertFromPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, Lat);
            Lon = MapPrefInfo.ConvertFromPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, Lon);

            _CurLinkInfo.First.TXLinkAntennaInfo.MinTransmitPowerPerChannel = Lat;
            _CurLinkInfo.Second.TXLinkAntennaInfo.MinTransmitPowerPerChannel = Lon;

            str1 = _dgvLinkDetails.Rows[41].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[41].Cells[1].Value;
            // int.TryParse yields 0 when the text does not parse.
            int.TryParse(str1.ToString(), out Index1);
            int.TryParse(str2.ToString(), out Index2);
            // The cast to uint wraps negative input. For example, -1 is stored as 4294967295.
            _CurLinkInfo.First.TXLinkAntennaInfo.PowerSpectralDensityFileCode = (uint)Index1;
            _CurLinkInfo.Second.TXLinkAntennaInfo.PowerSpectralDensityFileCode = (uint)Index2;

            str1 = _dgvLinkDetails.Rows[42].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[42].Cells[1].Value;
            Value1 = true;
            Value2 = true;
            bool.TryParse(str1.ToString(), out Value1);
            bool.TryParse(str2.ToString(), out Value2);
            _CurLinkInfo.First.UseAmodTable = Value1;
            _CurLinkInfo.Second.UseAmodTable = Value2;

            str1 = _dgvLinkDetails.Rows[43].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[43].Cells[1].Value;
            _CurLinkInfo.First.AmodTableName = str1.ToString();
            _CurLinkInfo.Second.AmodTableName = str2.ToString();

            str1 = _dgvLinkDetails.Rows[44].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[44].Cells[1].Value;
            _CurLinkInfo.First.MimoTypeAndSize = str1.ToString();
            _CurLinkInfo.Second.MimoTypeAndSize = str2.ToString();

            str1 = _dgvLinkDetails.Rows[45].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[45].Cells[1].Value;
            _CurLinkInfo.First.TXLinkAntennaInfo.TransLineType = str1.ToString();
            _CurLinkInfo.Second.TXLinkAntennaInfo.TransLineType = str2.ToString();

            str1 = _dgvLinkDetails.Rows[46].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[46].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.TXLinkAntennaInfo.TransLineLength = Lat * MapPrefInfo.CALC_FT_M;
            _CurLinkInfo.Second.TXLinkAntennaInfo.TransLineLength = Lon * MapPrefInfo.CALC_FT_M;

            str1 = _dgvLinkDetails.Rows[47].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[47].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.TXLinkAntennaInfo.TransLineLoss = Lat;
            _CurLinkInfo.Second.TXLinkAntennaInfo.TransLineLoss = Lon;

            str1 = _dgvLinkDetails.Rows[48].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[48].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.TXLinkAntennaInfo.MultiplexerLoss = Lat;
            _CurLinkInfo.Second.TXLinkAntennaInfo.MultiplexerLoss = Lon;

            str1 = _dgvLinkDetails.Rows[49].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[49].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.TXLinkAntennaInfo.MiscSystemLosses = Lat;
            _CurLinkInfo.Second.TXLinkAntennaInfo.MiscSystemLosses = Lon;

            str1 = _dgvLinkDetails.Rows[50].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[50].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            // Within the inclusive gain limits and with circular gain type selected, 2.15 is added
            // before storing. For example, an entry of 10 is stored as 12.15. Values outside the
            // limits are stored as entered. The limit test uses the entered value, not the
            // adjusted one.
            if (Lat >= ANTENNA_GAIN_LOWER_LIMIT && Lat <= ANTENNA_GAIN_UPPER_LIMIT &&
                MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd)
                Lat += 2.15;
            if (Lon >= ANTENNA_GAIN_LOWER_LIMIT && Lon <= ANTENNA_GAIN_UPPER_LIMIT &&
                MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd)
                Lon += 2.15;
            _CurLinkInfo.First.TXLinkAntennaInfo.AntennaGain = Lat;
            _CurLinkInfo.Second.TXLinkAntennaInfo.AntennaGain = Lon;

            str1 = _dgvLinkDetails.Rows[51].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[51].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.TXLinkAntennaInfo.RadomeLoss = Lat;
            _CurLinkInfo.Second.TXLinkAntennaInfo.RadomeLoss = Lon;

            str1 = _dgvLinkDetails.Rows[52].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[52].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);

            str1 = _dgvLinkDetails.Rows[53].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[53].Cells[1].Value;
            Value1 = true;
            Value2 = true;
            bool.TryParse(str1.ToString(), out Value1);
            bool.TryParse(str2.ToString(), out Value2);
            _CurLinkInfo.First.RXLinkAntennaInfo.UseAntennaType = Value1;
            _CurLinkInfo.Second.RXLinkAntennaInfo.UseAntennaType = Value2;

            str1 = _dgvLinkDetails.Rows[54].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[54].Cells[1].Value;
            _CurLinkInfo.First.RXLinkAntennaInfo.AntennaType = str1.ToString();
            _CurLinkInfo.Second.RXLinkAntennaInfo.AntennaType = str2.ToString();

            str1 = _dgvLinkDetails.Rows[55].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[55].Cells[1].Value;
            _CurLinkInfo.First.RXLinkAntennaInfo.AntennaPattern = str1.ToString();
            _CurLinkInfo.Second.RXLinkAntennaInfo.AntennaPattern = str2.ToString();

            str1 = _dgvLinkDetails.Rows[56].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[56].Cells[1].Value;
            _CurLinkInfo.First.RXLinkAntennaInfo.AntennaPatternFilename = str1.ToString();
            _CurLinkInfo.Second.RXLinkAntennaInfo.AntennaPatternFilename = str2.ToString();

            str1 = _dgvLinkDetails.Rows[57].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[57].Cells[1].Value;
            _CurLinkInfo.First.RXLinkAntennaInfo.Polarization = str1.ToString();
            _CurLinkInfo.Second.RXLinkAntennaInfo.Polarization = str2.ToString();

            str1 = _dgvLinkDetails.Rows[58].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[58].Cells[1].Value;
            bool.TryParse(str1.ToString(), out Value1);
            bool.TryParse(str2.ToString(), out Value2);
            _CurLinkInfo.First.RXLinkAntennaInfo.UseAutoTilt = Value1;
            _CurLinkInfo.Second.RXLinkAntennaInfo.UseAutoTilt = Value2;

            str1 = _dgvLinkDetails.Rows[59].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[59].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.RXLinkAntennaInfo.AzOrient = Lat;
            _CurLinkInfo.Second.RXLinkAntennaInfo.AzOrient = Lon;

            str1 = _dgvLinkDetails.Rows[60].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[60].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.RXLinkAntennaInfo.BeamTilt = Lat;
            _CurLinkInfo.Second.RXLinkAntennaInfo.BeamTilt = Lon;

            str1 = _dgvLinkDetails.Rows[61].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[61].Cells[1].Value;
            bool.TryParse(str1.ToString(), out Value1);
            bool.TryParse(str2.ToString(), out Value2);
            _CurLinkInfo.First.RXLinkAntennaInfo.RotateAntenna = Value1;
            _CurLinkInfo.Second.RXLinkAntennaInfo.RotateAntenna = Value2;

            str1 = _dgvLinkDetails.Rows[62].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[62].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.RXLinkAntennaInfo.BeamTiltAz = Lat;
            _CurLinkInfo.Second.RXLinkAntennaInfo.BeamTiltAz = Lon;

            str1 = _dgvLinkDetails.Rows[63].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[63].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.RXLinkAntennaInfo.AntennaHeight = Lat * MapPrefInfo.CALC_FT_M;
            _CurLinkInfo.Second.RXLinkAntennaInfo.AntennaHeight = Lon * MapPrefInfo.CALC_FT_M;

            str1 = _dgvLinkDetails.Rows[64].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[64].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.RXLinkAntennaInfo.CrossPolarizationRejection = Lat;
            _CurLinkInfo.Second.RXLinkAntennaInfo.CrossPolarizationRejection = Lon;

            str1 = _dgvLinkDetails.Rows[65].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[65].Cells[1].Value;
            _CurLinkInfo.First.RXLinkAntennaInfo.TransLineType = str1.ToString();
            _CurLinkInfo.Second.RXLinkAntennaInfo.TransLineType = str2.ToString();

            str1 = _dgvLinkDetails.Rows[66].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[66].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.RXLinkAntennaInfo.TransLineLength = Lat * MapPrefInfo.CALC_FT_M;
            _CurLinkInfo.Second.RXLinkAntennaInfo.TransLineLength = Lon * MapPrefInfo.CALC_FT_M;

            str1 = _dgvLinkDetails.Rows[67].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[67].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.RXLinkAntennaInfo.TransLineLoss = Lat;
            _CurLinkInfo.Second.RXLinkAntennaInfo.TransLineLoss = Lon;

            str1 = _dgvLinkDetails.Rows[68].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[68].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.RXLinkAntennaInfo.MultiplexerLoss = Lat;
            _CurLinkInfo.Second.RXLinkAntennaInfo.MultiplexerLoss = Lon;

            str1 = _dgvLinkDetails.Rows[69].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[69].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.RXLinkAntennaInfo.MiscSystemLosses = Lat;
            _CurLinkInfo.Second.RXLinkAntennaInfo.MiscSystemLosses = Lon;

            str1 = _dgvLinkDetails.Rows[70].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[70].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            // This receive gain offset must stay in step with the transmit gain rule: the same
            // inclusive limits, the same gain-type test and the same 2.15 offset.
            if (Lat >= ANTENNA_GAIN_LOWER_LIMIT && Lat <= ANTENNA_GAIN_UPPER_LIMIT &&
                MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd)
                Lat += 2.15;
            if (Lon >= ANTENNA_GAIN_LOWER_LIMIT && Lon <= ANTENNA_GAIN_UPPER_LIMIT &&
                MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd)
                Lon += 2.15;
            _CurLinkInfo.First.RXLinkAntennaInfo.AntennaGain = Lat;
            _CurLinkInfo.Second.RXLinkAntennaInfo.AntennaGain = Lon;

            str1 = _dgvLinkDetails.Rows[71].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[71].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.RXLinkAntennaInfo.RadomeLoss = Lat;
            _CurLinkInfo.Second.RXLinkAntennaInfo.RadomeLoss = Lon;

            str1 = _dgvLinkDetails.Rows[72].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[72].Cells[1].Value;
            bool.TryParse(str1.ToString(), out Value1);
            bool.TryParse(str2.ToString(), out Value2);
            _CurLinkInfo.First.RXLinkAntennaInfo.UseTxRxTypeDb = Value1;
            _CurLinkInfo.Second.RXLinkAntennaInfo.UseTxRxTypeDb = Value2;

            str1 = _dgvLinkDetails.Rows[73].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[73].Cells[1].Value;
            _CurLinkInfo.First.RXLinkAntennaInfo.TxRxType = str1.ToString();
            _CurLinkInfo.Second.RXLinkAntennaInfo.TxRxType = str2.ToString();

            str1 = _dgvLinkDetails.Rows[74].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[74].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);

            //Required Serveice C/(N+I) Ratio
            str1 = _dgvLinkDetails.Rows[75].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[75].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.LinkReceiverInfo.RequiredServiceCIN_Ratio = Lat;
            _CurLinkInfo.Second.LinkReceiverInfo.RequiredServiceCIN_Ratio = Lon;

            //Interference Safety Margin
            str1 = _dgvLinkDetails.Rows[76].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[76].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);

            //Sys. NF
            str1 = _dgvLinkDetails.Rows[77].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[77].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.LinkReceiverInfo.SystemNoiseFigure = Lat;
            _CurLinkInfo.Second.LinkReceiverInfo.SystemNoiseFigure = Lon;

            //Effective Noise Bandwidth
            str1 = _dgvLinkDetails.Rows[78].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[78].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.LinkReceiverInfo.EffNoiseBandwidth = Lat;
            _CurLinkInfo.Second.LinkReceiverInfo.EffNoiseBandwidth = Lon;

            //Filter File Code
            str1 = _dgvLinkDetails.Rows[79].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[79].Cells[1].Value;
            int.TryParse(str1.ToString(), out Index1);
            int.TryParse(str2.ToString(), out Index2);
            // Unlike the power spectral density code, the filter code is stored as int, so a
            // negative entry is kept as negative.
            _CurLinkInfo.First.LinkReceiverInfo.FilterFileCode = Index1;
            _CurLinkInfo.Second.LinkReceiverInfo.FilterFileCode = Index2;

            //Rejection Adjacent
            str1 = _dgvLinkDetails.Rows[80].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[80].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.LinkReceiverInfo.AdjacentChannelRejection = Lat;
            _CurLinkInfo.Second.LinkReceiverInfo.AdjacentChannelRejection = Lon;

            //type of diversity weighting
            str1 = _dgvLinkDetails.Rows[81].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[81].Cells[1].Value;
            _CurLinkInfo.First.LinkReceiverInfo.DiversityType = str1.ToString();
            _CurLinkInfo.Second.LinkReceiverInfo.DiversityType = str2.ToString();

            //effective diversity gain add
            str1 = _dgvLinkDetails.Rows[82].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[82].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.LinkReceiverInfo.EffectiveDiversityGain = Lat;
            _CurLinkInfo.Second.LinkReceiverInfo.EffectiveDiversityGain = Lon;

            //spacing
            str1 = _dgvLinkDetails.Rows[83].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[83].Cells[1].Value;
            double.TryParse(str1.ToString(), out Lat);
            double.TryParse(str2.ToString(), out Lon);
            _CurLinkInfo.First.LinkReceiverInfo.DiversitySpacing = Lat * MapPrefInfo.CALC_FT_M;
            _CurLinkInfo.Second.LinkReceiverInfo.DiversitySpacing = Lon * MapPrefInfo.CALC_FT_M;

            //Reliability for path
            str1 = _dgvLinkDetails.Rows[84].Cells[0].Value;
            str2 = _dgvLinkDetails.Rows[84].Cells[1].Value;
            _CurLinkInfo.First.LinkReceiverInfo.LinkReliabilityName = str1.ToString();
            _CurLinkInfo.Second.LinkReceiverInfo.LinkReliabilityName = str2.ToString();

            // Only the entry for this link's ID is refreshed, so a renamed link shows its new ID
            // in the list. This assumes _LinkInfoList and _lbLinkNames hold links in the same
            // order.
            string ToFind = _CurLinkInfo.GetLinkID();
            for (int Index = 0; Index < _LinkInfoList.Count; Index++)
            {
                if (_LinkInfoList[Index].GetLinkID() == ToFind)
                {
                    // An unselected entry is always overwritten. The selected entry is replaced
                    // only when its text differs from the ID.
                    if (_lbLinkNames.SelectedIndex != Index)
                        _lbLinkNames.Items[Index] = ToFind;
                    else if (_lbLinkNames.SelectedIndex == Index &&
                             _lbLinkNames.Items[_lbLinkNames.SelectedIndex].ToString() != ToFind)
                        _lbLinkNames.Items[Index] = ToFind;
                    // Only the first link with this ID is updated. Any later entries with the same
                    // ID keep their old text.
                    break;
                }
            }

            // Every path in this method reports success.
            return true;
        }
    }
}
