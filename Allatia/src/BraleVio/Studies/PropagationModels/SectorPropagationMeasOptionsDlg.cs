/*
 * Lets the user pick a measurement file and its type, a sector and a mobile/remote unit, set point
 * filters, and test one propagation model against the measurements. The shared state is
 * _PropModels.MeasAnalysisInfo. The Load handler fills the combos, binds the check boxes and
 * sector combo to it, and converts its km values into display units. UnboundControlsToData copies
 * those values back, and both VerifyLimits and _btnRun_Click call it before they read the limits.
 * Run resolves the sector's transmitter, then initialises model, reliability, transmitter, system
 * and receive-unit data in a fixed order. It then writes the measurement file to a per-type cache
 * file, calls F_TestPropModel and shows or reloads the shared results window. SetPropModelData
 * switches the dialog to another model set while it is open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using ALLATIA.Util;
using ALLATIA.Geo;
using ALLATIA.WinUtil;
using ALLATIA.Core;
using ALLATIA.Core.PropModel;
using ALLATIA.Core.Tx;
using ALLATIA.Core.Tx.Group;
using ALLATIA.Core.Link;
using ALLATIA.Core.SystemInfo._1G2G3G;
using ALLATIA.Core.Studies.Fortran;
using ALLATIA.Core.Studies;
using ALLATIA.Core.MobileRemoteUnit;
using ALLATIA.Core.DatabaseInfo;

namespace BraleVio.Studies.PropagationModels
{
    /// <summary>
    /// Options dialog for testing one sector's propagation model against a measurement file.
    /// Distances are kept in km in MeasAnalysisInfo and shown in display units in the controls. The
    /// check boxes and the sector combo are data-bound. The numeric and text fields are copied by
    /// hand.
    /// </summary>
    public class SectorPropagationMeasOptionsDlg : Form
    {
        /// <summary>
        /// Zero-based position of the tested model in _PropModels. Run passes it plus one both as
        /// the model index and as the sector's PropagationGroup.
        /// </summary>
        private int _PropModelIndex;
        /// <summary>
        /// Model set whose MeasAnalysisInfo holds every limit, file name, file type and sector that
        /// the dialog edits. The constructor and SetPropModelData replace it.
        /// </summary>
        private PropModels _PropModels = new PropModels();
        /// <summary>
        /// Receive units shown in the remote unit combo. OK and Run write its Index, and Run checks
        /// Current for the DAS elevation reference.
        /// </summary>
        private ReceiveUnitInfos _RcvUnitInfos;

        /// <summary>
        /// Sites whose transmitters fill the sector combo. Both TxId lookups search them.
        /// </summary>
        protected List<TxStudyInfo> _SiteList = new List<TxStudyInfo>();
        protected TxGroups _TxGroups = new TxGroups();
        protected StudyPrefs _StudyPrefs = new StudyPrefs();

        /// <summary>
        /// These study objects are not shown in any control. Run passes them to the Fortran
        /// initialisation calls, and _UplinkIX's temperature type sets the InitReceiveUnits flag.
        /// </summary>
        private SystemTypeInfos _1G2GSystemTypeInfos = new SystemTypeInfos(false);
        private SystemTypeInfos _3GSystemTypeInfos = new SystemTypeInfos(true);
        private LinkReliabilityInfos _LinkReliabilityInfos = new LinkReliabilityInfos();
        private UplinkIX _UplinkIX;
        private BuildingDatabaseInfo _BuildingDbInfo = new BuildingDatabaseInfo();
        private GroundCoverDatabaseInfo _GcvDbInfo = new GroundCoverDatabaseInfo();

        /// <summary>
        /// The arguments replace the instances the field initializers created, so the dialog edits
        /// the caller's objects directly.
        /// </summary>
        public SectorPropagationMeasOptionsDlg(int propModelIndex, PropModels propModels,
            ReceiveUnitInfos rcvUnitInfos,
            List<TxStudyInfo> siteList, TxGroups txGroups, StudyPrefs studyPrefs,
            SystemTypeInfos system1G2G, SystemTypeInfos system3G,
            LinkReliabilityInfos linkReliabilityInfos, UplinkIX uplinkIX,
            BuildingDatabaseInfo buildingDbInfo, GroundCoverDatabaseInfo gcvDbInfo)
        {
            _PropModelIndex = propModelIndex;
            _PropModels = propModels;
            _RcvUnitInfos = rcvUnitInfos;

            _SiteList = siteList;
            _TxGroups = txGroups;
            _StudyPrefs = studyPrefs;
            _1G2GSystemTypeInfos = system1G2G;
            _3GSystemTypeInfos = system3G;
            _LinkReliabilityInfos = linkReliabilityInfos;
            _UplinkIX = uplinkIX;
            _BuildingDbInfo = buildingDbInfo;
            _GcvDbInfo = gcvDbInfo;

            // Controls exist only after this call. They are filled from the fields in the Load
            // handler, not in the constructor.
            InitializeComponent();
        }

        private void SectorPropagationMeasOptionsDlg_Load(object sender, EventArgs e)
        {
            // Units are added in list order, so a combo index equals the unit index used by
            // _RcvUnitInfos.Index. With three units and a saved index of 5, the test below sees 2
            // >= 5 and selects 0.
            foreach (ReceiveUnitInfo rcvUnitInfo in _RcvUnitInfos)
            {
                _cbRemoteUnit.Items.Add(rcvUnitInfo.Name);
            }

            // Falls back to the first unit when the saved index lies past the end of the list.
            _cbRemoteUnit.SelectedIndex = _cbRemoteUnit.Items.Count - 1 >= _RcvUnitInfos.Index ?
                _RcvUnitInfos.Index : 0;

            // Each transmitter of each site adds its TxId in site order. A TxId repeated across
            // sites appears twice, and both lookup helpers return the first match.
            foreach (TxStudyInfo site in _SiteList)
            {
                foreach (BaseTxInfo tx in site.TxInfoList)
                {
                    _cbSectorSelect.Items.Add(tx.TxId);
                }
            }

            // Setting SelectedIndex raises _cbMeasFileType_SelectedIndexChanged, which writes the
            // same type back through SetDataFileType.
            _cbMeasFileType.SelectedIndex = _PropModels.MeasAnalysisInfo.GetMeasDataFileTypeIndex();
            // Binding comes after the sector combo is filled. The DropDownList combo can only
            // select a bound SelectedSector text that already exists among its items.
            measAnalysisInfoBindingSource.Add(_PropModels.MeasAnalysisInfo);

            // Enable/disable controls
            UpdateControlsForChecks();

            // Set up for English/Metric
            if (ALLATIA.Core.MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                // The designer sets these two labels to "km". Only the English system changes
                // them. The degree and dBm labels have no unit choice.
                _lblLimitDistUnits.Text = "miles";
                _lblAvgDataUnits.Text = "miles";
            }

            // Design ranges are in km (0.001 to 1000). Scaling by KM_TO_MI moves them to display
            // units. The minimum is never allowed below 0.001. With a factor of 0.5, the maximum
            // becomes 500 and the minimum stays 0.001.
            decimal oldMin = _nudLimitDistanceMin.Minimum;
            _nudLimitDistanceMin.Minimum = _nudLimitDistanceMin.Minimum * (decimal)MapPrefInfo.KM_TO_MI;
            if (_nudLimitDistanceMin.Minimum < oldMin)
                _nudLimitDistanceMin.Minimum = oldMin;
            _nudLimitDistanceMin.Maximum = _nudLimitDistanceMin.Maximum * (decimal)MapPrefInfo.KM_TO_MI;

            // The maximum distance control gets the same scaling and floor, so both distance
            // controls share one display range.
            oldMin = _nudLimitDistanceMax.Minimum;
            _nudLimitDistanceMax.Minimum = _nudLimitDistanceMax.Minimum * (decimal)MapPrefInfo.KM_TO_MI;
            if (_nudLimitDistanceMax.Minimum < oldMin)
                _nudLimitDistanceMax.Minimum = oldMin;
            _nudLimitDistanceMax.Maximum = _nudLimitDistanceMax.Maximum * (decimal)MapPrefInfo.KM_TO_MI;

            // Ranges must be set before these values. NumericUpDown throws
            // ArgumentOutOfRangeException for a Value outside Minimum..Maximum. Arcs allow
            // -360..360, measurement values -250..0 dBm, and averaging starts at 0.001.
            _nudLimitDistanceMin.Value = (decimal)(_PropModels.MeasAnalysisInfo.DistanceMin * MapPrefInfo.KM_TO_MI);
            _nudLimitDistanceMax.Value = (decimal)(_PropModels.MeasAnalysisInfo.DistanceMax * MapPrefInfo.KM_TO_MI);
            _nudLimitArcStart.Value = (decimal)_PropModels.MeasAnalysisInfo.AzimuthStart;
            _nudLimitArcEnd.Value = (decimal)_PropModels.MeasAnalysisInfo.AzimuthEnd;
            _nudLimitValMin.Value = (decimal)_PropModels.MeasAnalysisInfo.MeasurementMin;
            _nudLimitValMax.Value = (decimal)_PropModels.MeasAnalysisInfo.MeasurementMax;
            // The averaging distance is converted to display units like the distance limits.
            _nudAvgData.Value = (decimal)(_PropModels.MeasAnalysisInfo.AverageData * MapPrefInfo.KM_TO_MI);
            _tbBoundaryFile.Text = _PropModels.MeasAnalysisInfo.BoundaryFile;
            _tbMeasurementDataFile.Text = _PropModels.MeasAnalysisInfo.DataFileName;

            // The options group is hidden and the form shrinks to 420x257. The bottom-anchored
            // buttons, combos and file box move up with the bottom edge.
            if (!ProgTypeAndOptions.IsSignalPro())
            {
                _gbOptions.Visible = false;
                Size = new Size(420, 257);
            }
        }

        /// <summary>
        /// Copies the hand-copied controls back, converting display units to km with MI_TO_KM.
        /// Bound check boxes and the sector are not touched here.
        /// </summary>
        private void UnboundControlsToData()
        {
            // MI_TO_KM reverses the KM_TO_MI scaling applied on load, so the stored values stay in
            // km.
            _PropModels.MeasAnalysisInfo.DistanceMin = (double)_nudLimitDistanceMin.Value * ALLATIA.Core.MapPrefInfo.MI_TO_KM;
            _PropModels.MeasAnalysisInfo.DistanceMax = (double)_nudLimitDistanceMax.Value * ALLATIA.Core.MapPrefInfo.MI_TO_KM;
            // Arc and measurement limits are stored exactly as shown, in degrees and dBm, with no
            // unit conversion.
            _PropModels.MeasAnalysisInfo.AzimuthStart = (double)_nudLimitArcStart.Value;
            _PropModels.MeasAnalysisInfo.AzimuthEnd = (double)_nudLimitArcEnd.Value;
            _PropModels.MeasAnalysisInfo.MeasurementMin = (double)_nudLimitValMin.Value;
            _PropModels.MeasAnalysisInfo.MeasurementMax = (double)_nudLimitValMax.Value;
            _PropModels.MeasAnalysisInfo.AverageData = (double)_nudAvgData.Value * ALLATIA.Core.MapPrefInfo.MI_TO_KM;
            _PropModels.MeasAnalysisInfo.BoundaryFile = _tbBoundaryFile.Text;
            _PropModels.MeasAnalysisInfo.DataFileName = _tbMeasurementDataFile.Text;
        }

        /// <summary>
        /// A failed check returns before the remote unit index is stored or the form closes.
        /// </summary>
        private void _btnOK_Click(object sender, EventArgs e)
        {
            // VerifyLimits copies the controls into MeasAnalysisInfo before it checks them. The
            // edited values are stored there even when this returns early.
            if (!VerifyLimits()) return;

            // The remote unit choice is stored only here and in Run. Cancel leaves Index as it
            // was.
            _RcvUnitInfos.Index = _cbRemoteUnit.SelectedIndex;

            Close();
        }

        private void _btnCancel_Click(object sender, EventArgs e)
        {
            // Values that an earlier Run or OK attempt already copied into MeasAnalysisInfo stay
            // there after this close.
            Close();
        }

        /// <summary>
        /// Changing SelectedIndex writes the current file type into the new model set's
        /// MeasAnalysisInfo through the change handler.
        /// </summary>
        public void SetPropModelData(PropModels propModels, int propModelIndex)
        {
            _PropModels = propModels;
            _PropModelIndex = propModelIndex;

            // If the new set's type index equals the current selection, the change handler does
            // not fire. The new set keeps its own type.
            _cbMeasFileType.SelectedIndex = _PropModels.MeasAnalysisInfo.GetMeasDataFileTypeIndex();

            // Rebind the check boxes and sector, and reload the hand-copied controls from the new set.
            measAnalysisInfoBindingSource.Clear();
            measAnalysisInfoBindingSource.Add(_PropModels.MeasAnalysisInfo);
            // Control ranges were scaled once in the Load handler and are reused here without
            // scaling again.
            _nudLimitDistanceMin.Value = (decimal)(_PropModels.MeasAnalysisInfo.DistanceMin * MapPrefInfo.KM_TO_MI);
            _nudLimitDistanceMax.Value = (decimal)(_PropModels.MeasAnalysisInfo.DistanceMax * MapPrefInfo.KM_TO_MI);
            _nudLimitArcStart.Value = (decimal)_PropModels.MeasAnalysisInfo.AzimuthStart;
            _nudLimitArcEnd.Value = (decimal)_PropModels.MeasAnalysisInfo.AzimuthEnd;
            _nudLimitValMin.Value = (decimal)_PropModels.MeasAnalysisInfo.MeasurementMin;
            _nudLimitValMax.Value = (decimal)_PropModels.MeasAnalysisInfo.MeasurementMax;
            _nudAvgData.Value = (decimal)(_PropModels.MeasAnalysisInfo.AverageData * MapPrefInfo.KM_TO_MI);
            _tbBoundaryFile.Text = _PropModels.MeasAnalysisInfo.BoundaryFile;
            _tbMeasurementDataFile.Text = _PropModels.MeasAnalysisInfo.DataFileName;
            // Enabled states are refreshed to match the check boxes bound to the new set.
            UpdateControlsForChecks();
        }

        /// <summary>
        /// Linear search by TxId. The first site holding a match wins. A null or empty name, or no
        /// match, gives null.
        /// </summary>
        private TxStudyInfo GetSiteFromTxName(string txName)
        {
            if (string.IsNullOrEmpty(txName))
                return null;

            foreach (TxStudyInfo site in _SiteList)
            {
                // foreach casts each entry to TxInfo, so each item in TxInfoList must be a TxInfo
                // for this search to run.
                foreach (TxInfo tx in site.TxInfoList)
                {
                    // The string == test is ordinal and case-sensitive, so "S1" and "s1" do not
                    // match.
                    if (txName == tx.TxId)
                    {
                        return site;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same search as GetSiteFromTxName, but returns the transmitter itself.
        /// </summary>
        private TxInfo GetTxFromName(string txName)
        {
            if (string.IsNullOrEmpty(txName))
                return null;

            foreach (TxStudyInfo site in _SiteList)
            {
                foreach (TxInfo tx in site.TxInfoList)
                {
                    if (txName == tx.TxId)
                    {
                        return tx;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Each early return leaves the results window untouched. Checks and initialisation run in
        /// order, and a failing step stops the run.
        /// </summary>
        private void _btnRun_Click(object sender, EventArgs e)
        {
            if (_PropModels == null)
            {
                return;
            }

            // _PropModelIndex must be a valid index into _PropModels before it is used below.
            if (_PropModels.Count <= _PropModelIndex)
            {
                // With three models, index 3 stops here and index 2 continues.
                return;
            }

            // The controls are copied into MeasAnalysisInfo first, because the test below reads
            // the limits from it.
            UnboundControlsToData();
            // The model is read after the copy. InitTxSiteInfo uses it, and the results window
            // reads its clutter settings.
            ALLATIA.Core.PropModel.PropModel propModel = _PropModels[_PropModelIndex];

            if (_cbSectorSelect.SelectedItem == null)
            {
                MessageBox.Show("Please select a Sector before running the study.", "Sector Selection Required");
                return;
            }

            // A combo TxId that is not found in _SiteList ends the run without a message.
            TxInfo selectedTx = GetTxFromName(_cbSectorSelect.SelectedItem.ToString());

            if (selectedTx == null)
                return;

            // Propagation groups are 1-based, so model index 0 becomes group 1.
            selectedTx.PropagationGroup = (uint)_PropModelIndex + 1;

            // The unit is stored here as well as on OK, so a Run followed by Cancel keeps the
            // chosen unit.
            _RcvUnitInfos.Index = _cbRemoteUnit.SelectedIndex;

            // Model, reliability and system type data are initialised on every run, so edits made
            // since the last run are used.
            ALLATIA.Core.Studies.Fortran.PropModel.F_InitPropModels(_PropModels, _BuildingDbInfo, _GcvDbInfo);
            ALLATIA.Core.Studies.Fortran.Links.Reliability.InitLinkReliabilites(_LinkReliabilityInfos);

            // A false result from this step or from InitTxSiteInfo below ends the run, and this
            // method shows no message for it.
            if (!Transmitters.F_PreInitSingleBaseTxInfo(selectedTx, _TxGroups, _StudyPrefs))
                return;

            ALLATIA.Core.Studies.Fortran.SystemInfo.InitAllSystemTypeInfos(_1G2GSystemTypeInfos, _3GSystemTypeInfos);

            int numRepeaters;
            TrafficStatSet stats = Transmitters.GetTrafficStatSetOfRepeaters(selectedTx.TxId, _SiteList, out numRepeaters);

            // Starts from the sector's own traffic and then adds the traffic of the repeaters
            // found for this TxId.
            selectedTx.ChannelInfo.RepeaterTrafficStats = selectedTx.ChannelInfo.GetTrafficStats();
            selectedTx.ChannelInfo.RepeaterTrafficStats.AddRepeaterTraffic(stats);

            // Both searches walk _SiteList in the same order and stop at the first match, so
            // origSite is the site that holds selectedTx.
            bool bTxIdLocked = _TxGroups.IsTxIDLocked(_cbSectorSelect.SelectedItem.ToString());
            TxStudyInfo origSite = GetSiteFromTxName(_cbSectorSelect.SelectedItem.ToString());
            if (!Transmitters.InitTxSiteInfo(origSite, selectedTx, propModel, 1, bTxIdLocked, false, true, false))
                return;

            // This check comes after the transmitter setup. A unit using the DAS elevation
            // reference stops the run with a warning.
            if (_RcvUnitInfos.Current.HeightReferenceType == ReceiveUnitInfo.HeightReferenceTypes.DAS)
            {
                MessageBox.Show(
                    "The test Measurement study can not be performed within a building.  The Mobile/Remote Unit '"
                    + _RcvUnitInfos.Current.Name + "' is currently defined to use the DAS elevation reference.",
                    "Test Measurement Warning");
                return;
            }

            // The flag is true only when the uplink temperature type is standard.
            Transmitters.InitReceiveUnits(_RcvUnitInfos, _UplinkIX.Temperature == UplinkIX.TemperatureType.STANDARD, 0);

            // Defaults are data column 0 and type "(all)". File types other than STI, ZK and
            // Anritsu KML use them unchanged.
            int selectedDataColumn = 0;
            string selectedDataType = "(all)";

            if (_PropModels.MeasAnalysisInfo.MeasDataFileType == MeasAnalysisInfo.DataFileType.STI)
            {
                int numOfDataFields;
                // Any exception while counting STI fields or picking the column shows one message
                // and ends the run.
                try
                {
                    numOfDataFields = MeasurementData.GetNumOfDataFieldsForSTI(_PropModels.MeasAnalysisInfo.DataFileName);
                    selectedDataColumn = UserListSelection.GetSelectedDataColumn(1, numOfDataFields);
                }
                catch (Exception)
                {
                    MessageBox.Show("Error reading the STI measurement file.  Be sure the file is in STI format.", "STI File Error");
                    return;
                }
            }
            else if (_PropModels.MeasAnalysisInfo.MeasDataFileType == MeasAnalysisInfo.DataFileType.ZK_CELLTEST)
            {
                // The current type, "(all)" at this point, is passed in and replaced by the filter
                // text that comes back.
                selectedDataType = BuildSlopeInterceptDataDlg.SelectFilterForZKFile(_PropModels.MeasAnalysisInfo.DataFileName, selectedDataType);
            }
            else if (_PropModels.MeasAnalysisInfo.MeasDataFileType == MeasAnalysisInfo.DataFileType.ANRITSU)
            {
                // Stays RSSI when the chooser is cancelled or index 0 is kept. Only index 1
                // switches to BER.
                selectedDataType = "RSSI"; // default
                UserListSelection dashedPointsOption = new UserListSelection(new List<string> { "RSSI", "BER" },
                        "Choose RSSI or BER data to use", 0);
                dashedPointsOption.Text = "Choose type of data to use for Anritsu Measurment file (KML)";
                if (dashedPointsOption.ShowDialog() == DialogResult.OK)
                {
                    int selectedIndex = dashedPointsOption.GetSelectedIndex();
                    if (selectedIndex == 1)
                    {
                        selectedDataType = "BER";
                    }
                }
            }

            // One cache file per file type, named by its numeric enum value. A value of 4 gives
            // cache\meas_4temp.txt in the project dir.
            string tempMeasDataPath = DataPath.PrependProjectDir(@"cache\meas_") + (uint)_PropModels.MeasAnalysisInfo.MeasDataFileType + "temp.txt";
            // Fills the cache path that F_TestPropModel reads next, so this call must come first.
            MeasurementData.BumpMeasurementFile(
                _PropModels.MeasAnalysisInfo.MeasDataFileType,
                _PropModels.MeasAnalysisInfo.DataFileName,
                tempMeasDataPath,
                selectedDataColumn,
                selectedDataType);

            float measSlope = 0, measIntercept = 0, prd2D = 0;
            int errNum = 9812;
            // The unit and model indexes are passed 1-based, matching PropagationGroup above.
            ALLATIA.Core.Studies.Fortran.PropModel.F_TestPropModel(tempMeasDataPath, 1, 1, out measSlope, out measIntercept, out prd2D,
                _cbRemoteUnit.SelectedIndex + 1, // mobile/remote unit index
                _PropModelIndex + 1, // site propagation model index
                _PropModels.MeasAnalysisInfo,
                out errNum);

            // Any nonzero error code is reported and the results window is not shown or reloaded.
            if (errNum != 0)
            {
                Error.ReportFtnError("Error occurred while trying to run the test measurement:\n", errNum, true, true);
                return;
            }

            // The results window is shown on first use and reloaded when it is already visible, so
            // repeated runs reuse one window.
            TestMeasurementsDlg testMeasDlg = TestMeasurementsDlg.GetTestMeasurementsDlg();

            // The sector's frequency goes to the results window along with the model's clutter
            // settings below.
            testMeasDlg.TxFrequency = selectedTx.Frequency;

            // Set the landuse clutter values
            testMeasDlg.GroundcoverAttenuationFilename = propModel.GcattnFile;
            testMeasDlg.UseClutterCodeData = propModel.UseLandUseClutterData;

            // Auto tune is blocked while either clutter option is on. The empty string clears a
            // block left by an earlier run.
            if (propModel.UseClutterPassThroughLoss || propModel.InclClutterHeight)
            {
                testMeasDlg.SetAutoTuneErrorString("Unable to use auto tune function when the option 'Add clutter pass-through loss' or "
                    + "'Add clutter height to terrain height' is set.");
            }
            else
            {
                testMeasDlg.SetAutoTuneErrorString("");
            }

            if (!testMeasDlg.Visible)
            {
                testMeasDlg.Show(this);
            }
            else
            {
                testMeasDlg.Reload(false);
            }
        }

        /// <summary>
        /// Each check box enables its own labels and inputs. It is called on load and on every
        /// check change.
        /// </summary>
        private void UpdateControlsForChecks()
        {
            // Only Enabled changes here. Disabled values are still copied and checked by
            // UnboundControlsToData and VerifyLimits.
            _lblLimitDistMin.Enabled = _cxLimitDistance.Checked;
            _lblLimitDistMax.Enabled = _cxLimitDistance.Checked;
            _lblLimitDistUnits.Enabled = _cxLimitDistance.Checked;
            _nudLimitDistanceMin.Enabled = _cxLimitDistance.Checked;
            _nudLimitDistanceMax.Enabled = _cxLimitDistance.Checked;

            _lblLimitArcStart.Enabled = _cxLimitByArc.Checked;
            _lblLimitArcEnd.Enabled = _cxLimitByArc.Checked;
            _lblLimitArcDegrees.Enabled = _cxLimitByArc.Checked;
            _nudLimitArcStart.Enabled = _cxLimitByArc.Checked;
            _nudLimitArcEnd.Enabled = _cxLimitByArc.Checked;

            // The boundary path and its Browse button follow one check box. The path text is kept
            // while they are disabled.
            _tbBoundaryFile.Enabled = _cxUseBoundaryFile.Checked;
            _btnBrowseBoundaryFile.Enabled = _cxUseBoundaryFile.Checked;

            _lblLimitValMin.Enabled = _cxLimitByValues.Checked;
            _lblLimitValMax.Enabled = _cxLimitByValues.Checked;
            _lblLimitValUnits.Enabled = _cxLimitByValues.Checked;
            _nudLimitValMin.Enabled = _cxLimitByValues.Checked;
            _nudLimitValMax.Enabled = _cxLimitByValues.Checked;

            // Averaging has one value and a unit label, not a minimum and maximum pair.
            _nudAvgData.Enabled = _cxAverageData.Checked;
            _lblAvgDataUnits.Enabled = _cxAverageData.Checked;
        }

        private void _cxOptions_CheckedChanged(object sender, EventArgs e)
        {
            // This handler only refreshes enabled states. The binding writes the check state into
            // MeasAnalysisInfo.
            UpdateControlsForChecks();
        }

        private void _cbMeasFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo's item order must match DataFileTypeStrings, since the index is used
            // directly.
            string selectedDataType = MeasAnalysisInfo.DataFileTypeStrings[_cbMeasFileType.SelectedIndex];
            _PropModels.MeasAnalysisInfo.SetDataFileType(selectedDataType);
        }

        // Returns false when called from _btnOK_Click to prevent the form from closing when error exists
        private bool VerifyLimits()
        {
            // The comparisons run in km after conversion and run even when a limit's check box is
            // off. Equal minimum and maximum pass.
            UnboundControlsToData();

            if (_PropModels.MeasAnalysisInfo.DistanceMin > _PropModels.MeasAnalysisInfo.DistanceMax)
            {
                MessageBox.Show("The minimum distance value must be less than the maximum.", "Distance input error.",
                    MessageBoxButtons.OK);
                _nudLimitDistanceMin.Focus();
                // Selecting the whole value lets the user type over the rejected number.
                _nudLimitDistanceMin.Select(0, _nudLimitDistanceMin.Value.ToString().Length);
                return false;
            }

            // An arc entered as start 300 and end 30 is rejected here, because start must not
            // exceed end.
            if (_PropModels.MeasAnalysisInfo.AzimuthStart > _PropModels.MeasAnalysisInfo.AzimuthEnd)
            {
                MessageBox.Show("The Azimuth start value must be less than the end.", "Azimuth input error.",
                    MessageBoxButtons.OK);
                _nudLimitArcStart.Focus();
                _nudLimitArcStart.Select(0, _nudLimitArcStart.Value.ToString().Length);
                return false;
            }

            // A minimum of -50 with a maximum of -90 is rejected. The pair -90 and -50 passes.
            if (_PropModels.MeasAnalysisInfo.MeasurementMin > _PropModels.MeasAnalysisInfo.MeasurementMax)
            {
                MessageBox.Show("The Measurement minimum value must be less than the maximum.", "Measurement input error.",
                    MessageBoxButtons.OK);
                _nudLimitValMin.Focus();
                _nudLimitValMin.Select(0, _nudLimitValMin.Value.ToString().Length);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The start folder comes from the FolderPaths section of the ini file, with tokens
        /// expanded. Cancelling leaves the text box unchanged.
        /// </summary>
        private void BrowseForFile(string iniName, TextBox tbFilename, bool bForGEO)
        {
            // The ini file is read again on every browse, so edits to it take effect without
            // restarting.
            IniParser ini = new IniParser(Path.Combine(DataPath.CommonDir, @"config\allatia.ini"));
            string path = ini.GetSetting("FolderPaths", iniName);
            path = PathTokenizer.UntokenizePath(path, false);

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = path;
            // Only the file name of the current text is preselected. Its folder is dropped, so the
            // dialog opens in the ini folder.
            ofd.FileName = Path.GetFileName(tbFilename.Text);
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            // Boundary files get the BNA and MIF filters first. Measurement files get only the
            // all-files filter.
            ofd.Filter = bForGEO ? "Atlas boundary files (*.bna)|*.bna|MapInfo files (*.mif)|*.mif|All files (*.*)|*.*"
                    : "All files (*.*)|*.*";

            if (ofd.ShowDialog(this) != DialogResult.OK)
                return;

            tbFilename.Text = ofd.FileName;
            tbFilename.Focus();
        }

        private void _btnBrowseBoundaryFile_Click(object sender, EventArgs e)
        {
            // The ini key picks the start folder, and the third argument picks the geographic
            // filter.
            BrowseForFile("GEOGRAPHICFOLDER", _tbBoundaryFile, true);
        }

        private void _btnBrowseMeasFile_Click(object sender, EventArgs e)
        {
            BrowseForFile("MEASUREMENTFOLDER", _tbMeasurementDataFile, false);
        }

        private void _btnHelp_Click(object sender, EventArgs e)
        {
            // Opens the help contents at this dialog's topic key.
            ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("testmeadlg");
        }

        /// <summary>
        /// Container that owns the binding source created in InitializeComponent. Dispose releases
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the binding source. base.Dispose handles the
            // form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Decimal arrays here are {low, mid, high, flags}. Flags 196608 sets scale 3, so
        /// {1,0,0,196608} is 0.001. Flags 65536 gives 0.1, and -2147483648 marks a negative value.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnHelp = new System.Windows.Forms.Button();
            this._gbOptions = new System.Windows.Forms.GroupBox();
            this._btnBrowseBoundaryFile = new System.Windows.Forms.Button();
            this._nudAvgData = new System.Windows.Forms.NumericUpDown();
            this._nudLimitValMax = new System.Windows.Forms.NumericUpDown();
            this._nudLimitValMin = new System.Windows.Forms.NumericUpDown();
            this._nudLimitArcEnd = new System.Windows.Forms.NumericUpDown();
            this._nudLimitArcStart = new System.Windows.Forms.NumericUpDown();
            this._nudLimitDistanceMax = new System.Windows.Forms.NumericUpDown();
            this._nudLimitDistanceMin = new System.Windows.Forms.NumericUpDown();
            this._tbBoundaryFile = new System.Windows.Forms.TextBox();
            this.measAnalysisInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._cxAverageData = new System.Windows.Forms.CheckBox();
            this._cxLimitByValues = new System.Windows.Forms.CheckBox();
            this._cxUseBoundaryFile = new System.Windows.Forms.CheckBox();
            this._cxLimitByArc = new System.Windows.Forms.CheckBox();
            this._lblAvgDataUnits = new System.Windows.Forms.Label();
            this._lblLimitValUnits = new System.Windows.Forms.Label();
            this._lblLimitValMax = new System.Windows.Forms.Label();
            this._lblLimitValMin = new System.Windows.Forms.Label();
            this._lblLimitDistUnits = new System.Windows.Forms.Label();
            this._lblLimitArcDegrees = new System.Windows.Forms.Label();
            this._lblLimitArcEnd = new System.Windows.Forms.Label();
            this._lblLimitArcStart = new System.Windows.Forms.Label();
            this._lblLimitDistMax = new System.Windows.Forms.Label();
            this._lblLimitDistMin = new System.Windows.Forms.Label();
            this._cxLimitDistance = new System.Windows.Forms.CheckBox();
            this._btnRun = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._tbMeasurementDataFile = new System.Windows.Forms.TextBox();
            this._btnBrowseMeasFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._cbMeasFileType = new System.Windows.Forms.ComboBox();
            this._cbSectorSelect = new System.Windows.Forms.ComboBox();
            this._cbRemoteUnit = new System.Windows.Forms.ComboBox();
            this._gbOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudAvgData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLimitValMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLimitValMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLimitArcEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLimitArcStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLimitDistanceMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLimitDistanceMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.measAnalysisInfoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnOK.Location = new System.Drawing.Point(246, 481);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 0;
            this._btnOK.Text = "&OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(327, 481);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 1;
            this._btnCancel.Text = "Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnHelp.Location = new System.Drawing.Point(165, 481);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(75, 23);
            this._btnHelp.TabIndex = 2;
            this._btnHelp.Text = "Help";
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // _gbOptions
            // 
            this._gbOptions.Controls.Add(this._btnBrowseBoundaryFile);
            this._gbOptions.Controls.Add(this._nudAvgData);
            this._gbOptions.Controls.Add(this._nudLimitValMax);
            this._gbOptions.Controls.Add(this._nudLimitValMin);
            this._gbOptions.Controls.Add(this._nudLimitArcEnd);
            this._gbOptions.Controls.Add(this._nudLimitArcStart);
            this._gbOptions.Controls.Add(this._nudLimitDistanceMax);
            this._gbOptions.Controls.Add(this._nudLimitDistanceMin);
            this._gbOptions.Controls.Add(this._tbBoundaryFile);
            this._gbOptions.Controls.Add(this._cxAverageData);
            this._gbOptions.Controls.Add(this._cxLimitByValues);
            this._gbOptions.Controls.Add(this._cxUseBoundaryFile);
            this._gbOptions.Controls.Add(this._cxLimitByArc);
            this._gbOptions.Controls.Add(this._lblAvgDataUnits);
            this._gbOptions.Controls.Add(this._lblLimitValUnits);
            this._gbOptions.Controls.Add(this._lblLimitValMax);
            this._gbOptions.Controls.Add(this._lblLimitValMin);
            this._gbOptions.Controls.Add(this._lblLimitDistUnits);
            this._gbOptions.Controls.Add(this._lblLimitArcDegrees);
            this._gbOptions.Controls.Add(this._lblLimitArcEnd);
            this._gbOptions.Controls.Add(this._lblLimitArcStart);
            this._gbOptions.Controls.Add(this._lblLimitDistMax);
            this._gbOptions.Controls.Add(this._lblLimitDistMin);
            this._gbOptions.Controls.Add(this._cxLimitDistance);
            this._gbOptions.Location = new System.Drawing.Point(12, 12);
            this._gbOptions.Name = "_gbOptions";
            this._gbOptions.Size = new System.Drawing.Size(390, 269);
            this._gbOptions.TabIndex = 3;
            this._gbOptions.TabStop = false;
            this._gbOptions.Text = "Measurement Parameters";
            // 
            // _btnBrowseBoundaryFile
            // 
            this._btnBrowseBoundaryFile.Location = new System.Drawing.Point(309, 114);
            this._btnBrowseBoundaryFile.Name = "_btnBrowseBoundaryFile";
            this._btnBrowseBoundaryFile.Size = new System.Drawing.Size(75, 19);
            this._btnBrowseBoundaryFile.TabIndex = 23;
            this._btnBrowseBoundaryFile.Text = "Browse...";
            this._btnBrowseBoundaryFile.UseVisualStyleBackColor = true;
            this._btnBrowseBoundaryFile.Click += new System.EventHandler(this._btnBrowseBoundaryFile_Click);
            // 
            // _nudAvgData
            // 
            this._nudAvgData.DecimalPlaces = 3;
            this._nudAvgData.Location = new System.Drawing.Point(215, 238);
            this._nudAvgData.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this._nudAvgData.Name = "_nudAvgData";
            this._nudAvgData.Size = new System.Drawing.Size(78, 20);
            this._nudAvgData.TabIndex = 22;
            this._nudAvgData.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _nudLimitValMax
            // 
            this._nudLimitValMax.DecimalPlaces = 2;
            this._nudLimitValMax.Location = new System.Drawing.Point(215, 203);
            this._nudLimitValMax.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._nudLimitValMax.Minimum = new decimal(new int[] {
            250,
            0,
            0,
            -2147483648});
            this._nudLimitValMax.Name = "_nudLimitValMax";
            this._nudLimitValMax.Size = new System.Drawing.Size(78, 20);
            this._nudLimitValMax.TabIndex = 21;
            // 
            // _nudLimitValMin
            // 
            this._nudLimitValMin.DecimalPlaces = 2;
            this._nudLimitValMin.Location = new System.Drawing.Point(63, 203);
            this._nudLimitValMin.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this._nudLimitValMin.Minimum = new decimal(new int[] {
            250,
            0,
            0,
            -2147483648});
            this._nudLimitValMin.Name = "_nudLimitValMin";
            this._nudLimitValMin.Size = new System.Drawing.Size(78, 20);
            this._nudLimitValMin.TabIndex = 20;
            // 
            // _nudLimitArcEnd
            // 
            this._nudLimitArcEnd.DecimalPlaces = 2;
            this._nudLimitArcEnd.Location = new System.Drawing.Point(215, 83);
            this._nudLimitArcEnd.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this._nudLimitArcEnd.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this._nudLimitArcEnd.Name = "_nudLimitArcEnd";
            this._nudLimitArcEnd.Size = new System.Drawing.Size(78, 20);
            this._nudLimitArcEnd.TabIndex = 19;
            // 
            // _nudLimitArcStart
            // 
            this._nudLimitArcStart.DecimalPlaces = 2;
            this._nudLimitArcStart.Location = new System.Drawing.Point(63, 83);
            this._nudLimitArcStart.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this._nudLimitArcStart.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this._nudLimitArcStart.Name = "_nudLimitArcStart";
            this._nudLimitArcStart.Size = new System.Drawing.Size(78, 20);
            this._nudLimitArcStart.TabIndex = 18;
            // 
            // _nudLimitDistanceMax
            // 
            this._nudLimitDistanceMax.DecimalPlaces = 3;
            this._nudLimitDistanceMax.Location = new System.Drawing.Point(215, 37);
            this._nudLimitDistanceMax.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._nudLimitDistanceMax.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this._nudLimitDistanceMax.Name = "_nudLimitDistanceMax";
            this._nudLimitDistanceMax.Size = new System.Drawing.Size(78, 20);
            this._nudLimitDistanceMax.TabIndex = 17;
            this._nudLimitDistanceMax.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // _nudLimitDistanceMin
            // 
            this._nudLimitDistanceMin.DecimalPlaces = 3;
            this._nudLimitDistanceMin.Location = new System.Drawing.Point(63, 37);
            this._nudLimitDistanceMin.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._nudLimitDistanceMin.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this._nudLimitDistanceMin.Name = "_nudLimitDistanceMin";
            this._nudLimitDistanceMin.Size = new System.Drawing.Size(78, 20);
            this._nudLimitDistanceMin.TabIndex = 16;
            this._nudLimitDistanceMin.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            // 
            // _tbBoundaryFile
            // 
            this._tbBoundaryFile.Location = new System.Drawing.Point(6, 137);
            this._tbBoundaryFile.Name = "_tbBoundaryFile";
            this._tbBoundaryFile.Size = new System.Drawing.Size(378, 20);
            this._tbBoundaryFile.TabIndex = 15;
            // 
            // measAnalysisInfoBindingSource
            // 
            this.measAnalysisInfoBindingSource.DataSource = typeof(ALLATIA.Core.Tx.MeasAnalysisInfo);
            // 
            // _cxAverageData
            // 
            this._cxAverageData.AutoSize = true;
            this._cxAverageData.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.measAnalysisInfoBindingSource, "LimitByAvgData", true));
            this._cxAverageData.Location = new System.Drawing.Point(6, 239);
            this._cxAverageData.Name = "_cxAverageData";
            this._cxAverageData.Size = new System.Drawing.Size(167, 17);
            this._cxAverageData.TabIndex = 14;
            this._cxAverageData.Text = "Average data to one point per";
            this._cxAverageData.UseVisualStyleBackColor = true;
            this._cxAverageData.CheckedChanged += new System.EventHandler(this._cxOptions_CheckedChanged);
            // 
            // _cxLimitByValues
            // 
            this._cxLimitByValues.AutoSize = true;
            this._cxLimitByValues.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.measAnalysisInfoBindingSource, "LimitByMeasurement", true));
            this._cxLimitByValues.Location = new System.Drawing.Point(6, 185);
            this._cxLimitByValues.Name = "_cxLimitByValues";
            this._cxLimitByValues.Size = new System.Drawing.Size(161, 17);
            this._cxLimitByValues.TabIndex = 13;
            this._cxLimitByValues.Text = "Limit by measurement values";
            this._cxLimitByValues.UseVisualStyleBackColor = true;
            this._cxLimitByValues.CheckedChanged += new System.EventHandler(this._cxOptions_CheckedChanged);
            // 
            // _cxUseBoundaryFile
            // 
            this._cxUseBoundaryFile.AutoSize = true;
            this._cxUseBoundaryFile.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.measAnalysisInfoBindingSource, "LimitByBoundaryFile", true));
            this._cxUseBoundaryFile.Location = new System.Drawing.Point(6, 114);
            this._cxUseBoundaryFile.Name = "_cxUseBoundaryFile";
            this._cxUseBoundaryFile.Size = new System.Drawing.Size(108, 17);
            this._cxUseBoundaryFile.TabIndex = 12;
            this._cxUseBoundaryFile.Text = "Use boundary file";
            this._cxUseBoundaryFile.UseVisualStyleBackColor = true;
            this._cxUseBoundaryFile.CheckedChanged += new System.EventHandler(this._cxOptions_CheckedChanged);
            // 
            // _cxLimitByArc
            // 
            this._cxLimitByArc.AutoSize = true;
            this._cxLimitByArc.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.measAnalysisInfoBindingSource, "LimitByAzimuth", true));
            this._cxLimitByArc.Location = new System.Drawing.Point(6, 65);
            this._cxLimitByArc.Name = "_cxLimitByArc";
            this._cxLimitByArc.Size = new System.Drawing.Size(149, 17);
            this._cxLimitByArc.TabIndex = 11;
            this._cxLimitByArc.Text = "Limit points by azimuth arc";
            this._cxLimitByArc.UseVisualStyleBackColor = true;
            this._cxLimitByArc.CheckedChanged += new System.EventHandler(this._cxOptions_CheckedChanged);
            // 
            // _lblAvgDataUnits
            // 
            this._lblAvgDataUnits.AutoSize = true;
            this._lblAvgDataUnits.Location = new System.Drawing.Point(299, 240);
            this._lblAvgDataUnits.Name = "_lblAvgDataUnits";
            this._lblAvgDataUnits.Size = new System.Drawing.Size(21, 13);
            this._lblAvgDataUnits.TabIndex = 10;
            this._lblAvgDataUnits.Text = "km";
            // 
            // _lblLimitValUnits
            // 
            this._lblLimitValUnits.AutoSize = true;
            this._lblLimitValUnits.Location = new System.Drawing.Point(299, 205);
            this._lblLimitValUnits.Name = "_lblLimitValUnits";
            this._lblLimitValUnits.Size = new System.Drawing.Size(28, 13);
            this._lblLimitValUnits.TabIndex = 9;
            this._lblLimitValUnits.Text = "dBm";
            // 
            // _lblLimitValMax
            // 
            this._lblLimitValMax.AutoSize = true;
            this._lblLimitValMax.Location = new System.Drawing.Point(155, 205);
            this._lblLimitValMax.Name = "_lblLimitValMax";
            this._lblLimitValMax.Size = new System.Drawing.Size(54, 13);
            this._lblLimitValMax.TabIndex = 8;
            this._lblLimitValMax.Text = "Maximum:";
            // 
            // _lblLimitValMin
            // 
            this._lblLimitValMin.AutoSize = true;
            this._lblLimitValMin.Location = new System.Drawing.Point(6, 205);
            this._lblLimitValMin.Name = "_lblLimitValMin";
            this._lblLimitValMin.Size = new System.Drawing.Size(51, 13);
            this._lblLimitValMin.TabIndex = 7;
            this._lblLimitValMin.Text = "Minimum:";
            // 
            // _lblLimitDistUnits
            // 
            this._lblLimitDistUnits.AutoSize = true;
            this._lblLimitDistUnits.Location = new System.Drawing.Point(299, 39);
            this._lblLimitDistUnits.Name = "_lblLimitDistUnits";
            this._lblLimitDistUnits.Size = new System.Drawing.Size(21, 13);
            this._lblLimitDistUnits.TabIndex = 6;
            this._lblLimitDistUnits.Text = "km";
            // 
            // _lblLimitArcDegrees
            // 
            this._lblLimitArcDegrees.AutoSize = true;
            this._lblLimitArcDegrees.Location = new System.Drawing.Point(299, 85);
            this._lblLimitArcDegrees.Name = "_lblLimitArcDegrees";
            this._lblLimitArcDegrees.Size = new System.Drawing.Size(47, 13);
            this._lblLimitArcDegrees.TabIndex = 5;
            this._lblLimitArcDegrees.Text = "Degrees";
            // 
            // _lblLimitArcEnd
            // 
            this._lblLimitArcEnd.AutoSize = true;
            this._lblLimitArcEnd.Location = new System.Drawing.Point(155, 85);
            this._lblLimitArcEnd.Name = "_lblLimitArcEnd";
            this._lblLimitArcEnd.Size = new System.Drawing.Size(29, 13);
            this._lblLimitArcEnd.TabIndex = 4;
            this._lblLimitArcEnd.Text = "End:";
            // 
            // _lblLimitArcStart
            // 
            this._lblLimitArcStart.AutoSize = true;
            this._lblLimitArcStart.Location = new System.Drawing.Point(6, 85);
            this._lblLimitArcStart.Name = "_lblLimitArcStart";
            this._lblLimitArcStart.Size = new System.Drawing.Size(32, 13);
            this._lblLimitArcStart.TabIndex = 3;
            this._lblLimitArcStart.Text = "Start:";
            // 
            // _lblLimitDistMax
            // 
            this._lblLimitDistMax.AutoSize = true;
            this._lblLimitDistMax.Location = new System.Drawing.Point(155, 39);
            this._lblLimitDistMax.Name = "_lblLimitDistMax";
            this._lblLimitDistMax.Size = new System.Drawing.Size(54, 13);
            this._lblLimitDistMax.TabIndex = 2;
            this._lblLimitDistMax.Text = "Maximum:";
            // 
            // _lblLimitDistMin
            // 
            this._lblLimitDistMin.AutoSize = true;
            this._lblLimitDistMin.Location = new System.Drawing.Point(6, 39);
            this._lblLimitDistMin.Name = "_lblLimitDistMin";
            this._lblLimitDistMin.Size = new System.Drawing.Size(51, 13);
            this._lblLimitDistMin.TabIndex = 1;
            this._lblLimitDistMin.Text = "Minimum:";
            // 
            // _cxLimitDistance
            // 
            this._cxLimitDistance.AutoSize = true;
            this._cxLimitDistance.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.measAnalysisInfoBindingSource, "LimitByDistance", true));
            this._cxLimitDistance.Location = new System.Drawing.Point(6, 19);
            this._cxLimitDistance.Name = "_cxLimitDistance";
            this._cxLimitDistance.Size = new System.Drawing.Size(135, 17);
            this._cxLimitDistance.TabIndex = 0;
            this._cxLimitDistance.Text = "Limit points by distance";
            this._cxLimitDistance.UseVisualStyleBackColor = true;
            this._cxLimitDistance.CheckedChanged += new System.EventHandler(this._cxOptions_CheckedChanged);
            // 
            // _btnRun
            // 
            this._btnRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnRun.Location = new System.Drawing.Point(111, 431);
            this._btnRun.Name = "_btnRun";
            this._btnRun.Size = new System.Drawing.Size(192, 23);
            this._btnRun.TabIndex = 4;
            this._btnRun.Text = "Run Analysis";
            this._btnRun.UseVisualStyleBackColor = true;
            this._btnRun.Click += new System.EventHandler(this._btnRun_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 299);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Measurement data file:";
            // 
            // _tbMeasurementDataFile
            // 
            this._tbMeasurementDataFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._tbMeasurementDataFile.Location = new System.Drawing.Point(12, 321);
            this._tbMeasurementDataFile.Name = "_tbMeasurementDataFile";
            this._tbMeasurementDataFile.Size = new System.Drawing.Size(390, 20);
            this._tbMeasurementDataFile.TabIndex = 6;
            // 
            // _btnBrowseMeasFile
            // 
            this._btnBrowseMeasFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnBrowseMeasFile.Location = new System.Drawing.Point(327, 295);
            this._btnBrowseMeasFile.Name = "_btnBrowseMeasFile";
            this._btnBrowseMeasFile.Size = new System.Drawing.Size(75, 20);
            this._btnBrowseMeasFile.TabIndex = 7;
            this._btnBrowseMeasFile.Text = "Browse...";
            this._btnBrowseMeasFile.UseVisualStyleBackColor = true;
            this._btnBrowseMeasFile.Click += new System.EventHandler(this._btnBrowseMeasFile_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(40, 353);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(113, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Measurement file type:";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(40, 380);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Sector Selection:";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(40, 407);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(105, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Mobile/Remote Unit:";
            // 
            // _cbMeasFileType
            // 
            this._cbMeasFileType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cbMeasFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbMeasFileType.FormattingEnabled = true;
            this._cbMeasFileType.Items.AddRange(new object[] {
            "ALLATIA",
            "Accuver",
            "BVS",
            "AirMagnet",
            "STI",
            "Grayson",
            "ZK Celltest",
            "Anritsu LMR Master"});
            this._cbMeasFileType.Location = new System.Drawing.Point(159, 350);
            this._cbMeasFileType.Name = "_cbMeasFileType";
            this._cbMeasFileType.Size = new System.Drawing.Size(199, 21);
            this._cbMeasFileType.TabIndex = 11;
            this._cbMeasFileType.SelectedIndexChanged += new System.EventHandler(this._cbMeasFileType_SelectedIndexChanged);
            // 
            // _cbSectorSelect
            // 
            this._cbSectorSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cbSectorSelect.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.measAnalysisInfoBindingSource, "SelectedSector", true));
            this._cbSectorSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbSectorSelect.FormattingEnabled = true;
            this._cbSectorSelect.Location = new System.Drawing.Point(159, 377);
            this._cbSectorSelect.Name = "_cbSectorSelect";
            this._cbSectorSelect.Size = new System.Drawing.Size(199, 21);
            this._cbSectorSelect.TabIndex = 12;
            // 
            // _cbRemoteUnit
            // 
            this._cbRemoteUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cbRemoteUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbRemoteUnit.FormattingEnabled = true;
            this._cbRemoteUnit.Location = new System.Drawing.Point(159, 404);
            this._cbRemoteUnit.Name = "_cbRemoteUnit";
            this._cbRemoteUnit.Size = new System.Drawing.Size(199, 21);
            this._cbRemoteUnit.TabIndex = 13;
            // 
            // SectorPropagationMeasOptionsDlg
            // 
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new System.Drawing.Size(414, 516);
            this.Controls.Add(this._cbRemoteUnit);
            this.Controls.Add(this._cbSectorSelect);
            this.Controls.Add(this._cbMeasFileType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._btnBrowseMeasFile);
            this.Controls.Add(this._tbMeasurementDataFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._btnRun);
            this.Controls.Add(this._gbOptions);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SectorPropagationMeasOptionsDlg";
            this.Text = "Test Against Measurements";
            this.Load += new System.EventHandler(this.SectorPropagationMeasOptionsDlg_Load);
            this._gbOptions.ResumeLayout(false);
            this._gbOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudAvgData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLimitValMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLimitValMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLimitArcEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLimitArcStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLimitDistanceMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudLimitDistanceMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.measAnalysisInfoBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// OK and Cancel also carry DialogResult values and are the form's Accept and Cancel
        /// buttons.
        /// </summary>
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnHelp;
        /// <summary>
        /// Hidden, with the form shrunk, when IsSignalPro returns false.
        /// </summary>
        private System.Windows.Forms.GroupBox _gbOptions;
        private System.Windows.Forms.CheckBox _cxLimitDistance;
        /// <summary>
        /// Runs the test without closing the dialog, so several runs can be made with different
        /// settings.
        /// </summary>
        private System.Windows.Forms.Button _btnRun;
        private System.Windows.Forms.NumericUpDown _nudAvgData;
        private System.Windows.Forms.NumericUpDown _nudLimitValMax;
        private System.Windows.Forms.NumericUpDown _nudLimitValMin;
        private System.Windows.Forms.NumericUpDown _nudLimitArcEnd;
        private System.Windows.Forms.NumericUpDown _nudLimitArcStart;
        private System.Windows.Forms.NumericUpDown _nudLimitDistanceMax;
        private System.Windows.Forms.NumericUpDown _nudLimitDistanceMin;
        private System.Windows.Forms.TextBox _tbBoundaryFile;
        private System.Windows.Forms.CheckBox _cxAverageData;
        private System.Windows.Forms.CheckBox _cxLimitByValues;
        private System.Windows.Forms.CheckBox _cxUseBoundaryFile;
        private System.Windows.Forms.CheckBox _cxLimitByArc;
        private System.Windows.Forms.Label _lblAvgDataUnits;
        private System.Windows.Forms.Label _lblLimitValUnits;
        private System.Windows.Forms.Label _lblLimitValMax;
        private System.Windows.Forms.Label _lblLimitValMin;
        private System.Windows.Forms.Label _lblLimitDistUnits;
        private System.Windows.Forms.Label _lblLimitArcDegrees;
        private System.Windows.Forms.Label _lblLimitArcEnd;
        private System.Windows.Forms.Label _lblLimitArcStart;
        private System.Windows.Forms.Label _lblLimitDistMax;
        private System.Windows.Forms.Label _lblLimitDistMin;
        private System.Windows.Forms.Button _btnBrowseBoundaryFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _tbMeasurementDataFile;
        private System.Windows.Forms.Button _btnBrowseMeasFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Holds eight fixed items from InitializeComponent. The selected index maps straight into
        /// DataFileTypeStrings.
        /// </summary>
        private System.Windows.Forms.ComboBox _cbMeasFileType;
        /// <summary>
        /// Items are TxIds filled on load. Its Text is bound to SelectedSector.
        /// </summary>
        private System.Windows.Forms.ComboBox _cbSectorSelect;
        /// <summary>
        /// Item i is unit i of _RcvUnitInfos, and its index is stored back into
        /// _RcvUnitInfos.Index.
        /// </summary>
        private System.Windows.Forms.ComboBox _cbRemoteUnit;
        /// <summary>
        /// Holds the single MeasAnalysisInfo that the check boxes and sector combo bind to. Load
        /// fills it, and SetPropModelData refills it.
        /// </summary>
        private System.Windows.Forms.BindingSource measAnalysisInfoBindingSource;
    }
}
