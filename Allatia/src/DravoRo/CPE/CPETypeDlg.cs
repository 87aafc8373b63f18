/*
 * Edits a list of CPE type records supplied as an XML string, and returns the edited list as a new
 * XML string when OK is pressed. Load parses the map preferences and the type list, builds one
 * record, one tab page and one binding-source item per type, adapts control ranges and unit labels
 * to the display preferences, and shows the first type. All tabs share one set of controls.
 * Deselected saves the controls into the record being left, and SelectedIndexChanged loads the
 * next record. Validating and Validated handlers save single edits and recompute the linked noise
 * values as focus moves between fields. The caller sets CPETypeXML, MapPrefXML and
 * LinkTemplateNames before the form loads, and reads CPETypeXML after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using ALLATIA.Core;
using ALLATIA.Core.CPE;
using static ALLATIA.Core.Studies.UplinkIX;
using ALLATIA.Geo;

namespace DravoRo.CPE
{
	/// <summary>
	/// Dialog for editing the CPE types.
	/// </summary>
	public class CPETypeDlg : System.Windows.Forms.Form
	{
        /// <summary>
        /// This is the working copy edited by the dialog, serialized back to CPETypeXML only on OK.
        /// </summary>
        private CPETypes _CPETypes = new CPETypes();
        /// <summary>
        /// Map preference instance that Load fills from MapPrefXML when that string is not empty.
        /// </summary>
        protected MapPrefInfo _MapPrefInfo = MapPrefInfo.GetInstance();
        /// <summary>
        /// Fixed at construction. Every noise, threshold and C(I+N) call passes only whether this
        /// equals LOW_KELVIN.
        /// </summary>
        private TemperatureType _TempType;
        /// <summary>
        /// Noise level for the type on the selected tab, shared by all tabs. It is computed from
        /// the record in Load and on each tab change, overwritten from _nudNoiseLevel by
        /// ControlsToData, and pushed into the record by CalcNoiseFigure.
        /// </summary>
        private double _NoiseLevel;

        /// <summary>
        /// Shows a native pattern dialog owned by the given window. It starts from filename and
        /// fills newFilename with the user's choice. A true return means a new name was written.
        /// </summary>
        [DllImport("ALLATIADialogs.dll", CallingConvention=CallingConvention.Cdecl)]
        public static extern bool DisplayAntennaPatternDlg(int hWnd, System.Text.StringBuilder filename, bool bBrowseOK, System.Text.StringBuilder newFilename);


        #region Properties

        /// <summary>
        /// Input is an element whose children are each read as one CPEType. After OK it is replaced
        /// with a CPETypes element carrying a size attribute and one child per type. It must be set
        /// before the form loads.
        /// </summary>
        public string CPETypeXML { get; set; }

        /// <summary>
        /// Optional. When null or empty, Load leaves the map preferences as they are.
        /// </summary>
        public string MapPrefXML { get; set; }

        /// <summary>
        /// Must be non-null whenever CPETypeXML has content, because Load copies it into the combo.
        /// The position of a name in this list is the value stored as LinkTemplateId.
        /// </summary>
        public List<string> LinkTemplateNames { get; set; }

        #endregion

        /// <summary>
        /// Keeps the add and remove buttons visible, so types can be created and deleted.
        /// </summary>
        public CPETypeDlg(TemperatureType tempType)
		{
            _TempType = tempType;
            InitializeComponent();
		}
        
        /// <summary>
        /// Same as the other constructor. Passing false hides the add and remove buttons.
        /// </summary>
        public CPETypeDlg(bool bAllowAddDelete, TemperatureType tempType)
        {
            _TempType = tempType;
            InitializeComponent();

            // Without add and remove, the set of types is fixed to those in CPETypeXML.
            if (!bAllowAddDelete)
            {
                _btnCPETypeAdd.Visible = false;
                _btnCPETypeRemove.Visible = false;
            }
        }

        /// <summary>
        /// The native dialog starts from the name in the text box, and a confirmed choice replaces
        /// that text. The record is not written here; the text box's Validated handler or the next
        /// tab switch copies the text into it.
        /// </summary>
        private void _btnBrowseAntenna_Click(object sender, System.EventArgs e)
        {
            StringBuilder startFilename = new StringBuilder();
            startFilename.Append(_txtAntennaPatternFilename.Text);
            StringBuilder newFilename = new StringBuilder();
            // Setting Length gives the native call a 500-character buffer to write the chosen
            // filename into. A longer path does not fit.
            newFilename.Length = 500;

            // The form is disabled while the native pattern dialog is open so this dialog cannot
            // be used in the meantime.
            this.Enabled = false;
            // The handle is passed as the owner window so the native dialog appears over this
            // form.
            bool ret = DisplayAntennaPatternDlg(this.Handle.ToInt32(), startFilename, true, newFilename);
            this.Enabled = true;
            // False leaves the filename text unchanged.
            if (!ret)
            {
                return;
            }

            _txtAntennaPatternFilename.Text = newFilename.ToString();
            // Focus goes back to the text box so that, when the user leaves it, Validated fires
            // and stores the new name in the current record. ControlsToData does not copy the
            // filename, so the OK checks depend on this.
            _txtAntennaPatternFilename.Focus();
        }

        /// <summary>
        /// Parses the string with comments and whitespace ignored, and returns its first top-level
        /// node together with its subtree. That node belongs to a new XmlDocument that nothing else
        /// holds.
        /// </summary>
        protected XmlNode PrepareXML(string xmlString)
        {
            // A null or empty string yields null. Load then skips MapPrefXML, or returns before
            // any tab exists for CPETypeXML.
            if (xmlString == null || xmlString == "")
            {
                return null;
            }

            System.IO.StringReader sr = new System.IO.StringReader(xmlString);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;

            // The reader wraps the StringReader. Both are closed below once the node has been
            // copied into the document.
            XmlReader xmlreader = XmlReader.Create(sr, settings);
            // This moves the reader onto the first node so ReadNode returns it with its whole
            // subtree. Comments and whitespace were already skipped by the settings.
            xmlreader.Read();

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode topNode = xmlDoc.ReadNode(xmlreader);
            xmlreader.Close();
            sr.Close();

            return topNode;
        }

        /// <summary>
        /// Runs once when the form is shown. Every step after the type list is read assumes at
        /// least one type exists, because _CPETypes[0] is read directly.
        /// </summary>
        private void CPETypeDlg_Load(object sender, System.EventArgs e)
        {
            // Map preferences are read before the unit labels and ranges below depend on them.
            XmlNode node = PrepareXML(MapPrefXML);
            if (node != null)
            {
                // The node's structure is interpreted entirely by MapPrefInfo.ReadXML.
                _MapPrefInfo.ReadXML(node);
            }

            node = PrepareXML(CPETypeXML);
            if (node == null)
            {
                // Returning here leaves the five designer tabs in place and _CPETypes empty, so no
                // conversions or ranges are applied.
                return;
            }

            // The link template choices go in first: adding the first tab can already select it
            // and set the template index.
            _cbLinkTemplate.Items.AddRange(LinkTemplateNames.ToArray());

            // Add the tabs according to the number of CPE types and make a local copy
            // of the data.
            int tabCnt = 0;
            // The five designer pages are placeholders. After this, tab i, _CPETypes[i] and
            // binding source item i always describe the same type, and every handler relies on
            // that.
            _tbCPETypes.TabPages.Clear();
            // Each child element is one type, in document order. Tab order and list order
            // therefore follow the XML.
            foreach (XmlNode childNode in node.ChildNodes)
            {
                CPEType dataItem = new CPEType();
                // Reading stops at the first child that fails, so later types are dropped rather
                // than skipped.
                bool bOK = dataItem.ReadXML(childNode);
                if (!bOK)
                    break;

                _CPETypes.Add(dataItem);
                // TabPages.Add with a string creates a page whose caption is the type name.
                _tbCPETypes.TabPages.Add(dataItem.Name);
                tabCnt++;
            }

            // Fill the binding tables
            foreach (var item in _CPETypes)
                _CPETypeBindingSource.Add(item);

            // This needs at least one type to have been read, LinkTemplateNames to be set, and
            // LinkTemplateId to be a valid combo index; otherwise the indexer or SelectedIndex
            // throws.
            _cbLinkTemplate.SelectedIndex = _CPETypes[0].LinkTemplateId;

            // Update the conversion units if necessary

            // Antenna height
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                // 3.28083989501312 is feet per metre, so the range of -1000..100000 m becomes
                // about -3280.8..328084 ft. Ranges must be widened before DataToControls sets
                // Value, or the setter throws.
                _nudAntennaHeight.Minimum *= 3.28083989501312m;
                // Both bounds are scaled by the same factor, so zero stays inside the range.
                _nudAntennaHeight.Maximum *= 3.28083989501312m;
                _lblAntennaHeightUnits.Text = "ft";
            }

            // Antenna gain
            if (MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd)
            {
                // Only the label and the range change here. The value shift is applied by
                // DataToControls and ControlsToData through DBI_TO_DBD and DBD_TO_DBI.
                _lblAntGainUnits.Text = "dBd";
                // 2.15 is the dBi to dBd offset, so the -50..60 dBi range becomes -52.15..57.85
                // dBd.
                _nudAntennaGain.Minimum -= 2.15m;
                _nudAntennaGain.Maximum -= 2.15m;
            }

            // Power
            string powerUnits = MapPrefInfo.GetDisplayUnits(MapPrefInfo.PowerDisplayUnits);
            // Maximum and minimum power share one unit, taken from the power display preference.
            _lblMinPower.Text = powerUnits;
            _lblMaxPower.Text = powerUnits;

            // These limits are in internal power units and are converted to display units below.
            // 200 - .01 gives an upper limit of 199.99.
            double minValue = -60;
            double maxValue = 200 - .01;
            // Both limits go through the same conversion used for displayed values, so a stored
            // power inside -60..199.99 in internal units fits the controls.
            minValue = MapPrefInfo.ConvertToPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, minValue);
            maxValue = MapPrefInfo.ConvertToPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, maxValue);
            // Both power controls get identical ranges, so maximum and minimum can each take any
            // value in the range.
            _nudMinPower.Minimum = (decimal)minValue;
            _nudMinPower.Maximum = (decimal)maxValue;
            _nudMaxPower.Minimum = (decimal)minValue;
            _nudMaxPower.Maximum = (decimal)maxValue;

            // Show the first CPE type
            _txtAntennaPatternFilename.Text = _CPETypes[0].GetAntennaFilename();
            // Uses the selected tab index, which is 0 here once the first tab exists, to set the
            // two radio groups from the record.
            UpdateElevationRefTypeSelection();
            UpdatePatternSelection();

            // The noise level belongs to the dialog, not to a record. It is computed for the
            // season chosen by _TempType and recomputed when inputs change.
            _NoiseLevel = _CPETypes[0].NoiseLevel(_TempType == TemperatureType.LOW_KELVIN);

            // Update the GUI with the current tab's CPE Type
            DataToControls();
        }


        // Update the GUI with the data for the selected tab
        private void _tbCPETypes_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 when no tab exists, for example while Load clears the pages.
            if (_tbCPETypes.SelectedIndex < 0)
                return;

            // Moving the binding source keeps the bound name and traffic controls on the selected
            // type.
            _CPETypeBindingSource.Position = _tbCPETypes.SelectedIndex;
            // The combo index is restored from the record on every tab change. It is written back
            // only when the combo raises Validated.
            _cbLinkTemplate.SelectedIndex = _CPETypes[_tbCPETypes.SelectedIndex].LinkTemplateId;

            // The filename text comes from GetAntennaFilename, not from AntennaPatternFilename
            // directly.
            _txtAntennaPatternFilename.Text = _CPETypes[_tbCPETypes.SelectedIndex].GetAntennaFilename();
            // Radio buttons and the filename are set before DataToControls, and the noise level is
            // recomputed for the new record so the threshold shown is based on it.
            UpdateElevationRefTypeSelection();
            UpdatePatternSelection();
            CalcNoiseLevel();
            DataToControls();
        }

        /// <summary>
        /// Checks whichever radio matches the record's string. If the string matches none of the
        /// three entries, all three are left unchecked.
        /// </summary>
        private void UpdateElevationRefTypeSelection()
        {
            CPEType rec = _CPETypes[_tbCPETypes.SelectedIndex];

            // The reverse mapping writes the literal strings "0", "1" and "2", so a round trip
            // needs those to be the strings at indices 0, 1 and 2.
            _rbTrn.Checked = (rec.ElevationReference == CPEType.ElevationReferenceTypeStrings[0]);
            _rbTrnAndBldg.Checked = (rec.ElevationReference == CPEType.ElevationReferenceTypeStrings[1]);
            _rbManualAMSL.Checked = (rec.ElevationReference == CPEType.ElevationReferenceTypeStrings[2]);
        }

        /// <summary>
        /// Exactly one of the two radios ends up checked, following the record's UseAntennaFile
        /// flag.
        /// </summary>
        private void UpdatePatternSelection()
        {
            CPEType rec = _CPETypes[_tbCPETypes.SelectedIndex];
            _rbUseAntennaFile.Checked = rec.UseAntennaFile;
            _rbUseOmniIso.Checked = !rec.UseAntennaFile;
        }

        /// <summary>
        /// Takes an explicit index so Deselected can save into the page being left. Out-of-range
        /// indices are ignored.
        /// </summary>
        private void UpdateElevationRefTypeFromGUI(int index)
        {
            if (index < 0 || index >= _CPETypes.Count)
                return;

            CPEType dataItem = _CPETypes[index];
            // When neither _rbTrn nor _rbManualAMSL is checked, "1" is stored.
            dataItem.ElevationReference = _rbTrn.Checked ? "0" : _rbManualAMSL.Checked ? "2" : "1";
        }

        /// <summary>
        /// Stores only the file option. Omni/Isotropic is the unchecked state of _rbUseAntennaFile.
        /// </summary>
        private void UpdatePatternOptionFromGUI(int index)
        {
            if (index < 0 || index >= _CPETypes.Count)
                return;

            CPEType dataItem = _CPETypes[index];
            dataItem.UseAntennaFile = _rbUseAntennaFile.Checked;
        }

        /// <summary>
        /// Copies the text box as typed. Blank or missing files are only reported by the OK button.
        /// </summary>
        private void UpdateAntennaPatternFromGUI(int index)
        {
            if (index < 0 || index >= _CPETypes.Count)
                return;

            CPEType dataItem = _CPETypes[index];
            dataItem.AntennaPatternFilename = _txtAntennaPatternFilename.Text;
        }

        /// <summary>
        /// Reads the record's own fields, so ControlsToData must have stored the latest control
        /// values first, as ValidatingAntennaControl does.
        /// </summary>
        private void CalcNoiseLevel()
        {
            int index = _tbCPETypes.SelectedIndex;
            if (index < 0 || index >= _CPETypes.Count)
                return;

            CPEType rec = _CPETypes[index];

            // For example, a bandwidth of 0 is computed as 0.0001 and then set back to 0 on the
            // record.
            bool bChangedNoise = false;
            double oldNoise = 0;
            // Any bandwidth whose magnitude is below 0.0001, including zero and tiny negatives, is
            // raised to 0.0001 only for the noise calculation. The entered value is restored
            // afterwards, so the record keeps what the user typed.
            if (Math.Abs(rec.EffNoiseBandwidth) < 0.0001)
            {
                oldNoise = rec.EffNoiseBandwidth;
                rec.EffNoiseBandwidth = 0.0001;
                bChangedNoise = true;
            }

            // The result replaces the shared level. DataToControls then shows it and derives the
            // threshold from it.
            _NoiseLevel = rec.NoiseLevel(_TempType == TemperatureType.LOW_KELVIN);

            if (bChangedNoise)
                rec.EffNoiseBandwidth = oldNoise;
        }

        /// <summary>
        /// The reverse of CalcNoiseLevel. It hands _NoiseLevel to the record through SetNoiseLevel,
        /// and whatever that changes is displayed by the DataToControls call that follows in
        /// ValidatingAntennaControl.
        /// </summary>
        private void CalcNoiseFigure()
        {
            int index = _tbCPETypes.SelectedIndex;
            if (index < 0 || index >= _CPETypes.Count)
                return;

            CPEType rec = _CPETypes[index];
            // Uses the same season flag as CalcNoiseLevel, so switching between the two directions
            // stays consistent.
            rec.SetNoiseLevel(_NoiseLevel, _TempType == TemperatureType.LOW_KELVIN);
        }

        // Transfer the data from the dataItem to the controls.  The only value that
        // can be problematic here is the required service threshold.
        // Returns true if OK; false if the required service threshold is out of range.
        private bool DataToControls()
        {
            // Reads from the selected tab's record. An index out of range is treated as success
            // and changes nothing.
            int index = _tbCPETypes.SelectedIndex;
            if (index < 0 || index >= _CPETypes.Count)
                return true;

            CPEType rec = _CPETypes[index];

            // Conversions for antenna height
            _nudAntennaHeight.Value = (decimal)(rec.AntennaHeight * MapPrefInfo.CALC_M_FT);

            // Antenna Gain conversion
            _nudAntennaGain.Value = (decimal)(rec.AntennaGain - MapPrefInfo.DBI_TO_DBD);

            // No conversion
            _nudCrossPolRejection.Value = (decimal)rec.CrossPolRejection;

            // Power conversions
            _nudMaxPower.Value = (decimal)MapPrefInfo.GetDisplayPower(MapPrefInfo.PowerDisplayUnits, rec.MaxTxPowerOutput);
            // Powers are converted to display units here and back with
            // ConvertFromPowerDisplayUnits in ControlsToData. A value outside the ranges set in
            // Load throws from the Value setter.
            _nudMinPower.Value = (decimal)MapPrefInfo.GetDisplayPower(MapPrefInfo.PowerDisplayUnits, rec.MinTxPowerOutput);
            // Losses are shown as stored, within the designer range of -99.99..99.99.
            _nudSystemLosses.Value = (decimal)rec.TransmissionSystemLosses;

            // The range is tested first because setting NumericUpDown.Value outside
            // Minimum..Maximum throws. On false, this and every control after it keep the values
            // of the previously shown type.
            decimal testVal = (decimal)rec.RequiredServiceThreshold(_TempType == TemperatureType.LOW_KELVIN);
            // The test uses the record's RequiredServiceThreshold, while the value shown below is
            // computed from the ratio and _NoiseLevel.
            if (testVal < _nudReqServThreshold.Minimum || testVal > _nudReqServThreshold.Maximum)
            {
                return false;
            }

            // The threshold shown is the C(I+N) ratio plus the current noise level, so it is not
            // stored on the record; for example a ratio of 10 dB with noise of -100 dBmW shows
            // -90.
            _nudReqServThreshold.Value = (decimal)rec.RequiredServiceCIN_Ratio + (decimal)_NoiseLevel;
            // The ratio control's range, -60..60, is also the bound that OnValidatingThreshold
            // applies to thresholds typed by the user.
            _nudReqCIN.Value = (decimal)rec.RequiredServiceCIN_Ratio;
            _nudNoiseLevel.Value = (decimal)_NoiseLevel;

            // No conversions
            _nudNoiseFigure.Value = (decimal)rec.MakeSafeNoise(rec.ReceiverNoiseFigure);
            // Only the displayed figure goes through MakeSafeNoise. ControlsToData later stores
            // whatever this control shows.
            _nudEquivNoiseBandwidth.Value = (decimal)rec.EffNoiseBandwidth;
            // The code is an unsigned integer shown with no decimals, in the range 0..999999.
            _nudFileCode.Value = (decimal)rec.ReceiveFilterFileCode;
            _nudAdjChannelRej.Value = (decimal)rec.AdjacentChannelRejection;
            _nudCaptureRatioRange.Value = (decimal)rec.SimulcastCaptureRatioRange;

            // True means every control now shows the selected record.
            return true;
        }

        // Transfer data from the controls to the dataItem.
        // The value is converted to internal data representation when done.
        private void ControlsToData(int index)
        {
            // Saves every numeric control into the record at index, converting display units back
            // to internal ones. Name and traffic values are not included because the binding
            // source writes them directly.
            if (index < 0 || index >= _CPETypes.Count)
                return;

            CPEType rec = _CPETypes[index];

            // Conversions for antenna height
            rec.AntennaHeight = (double)_nudAntennaHeight.Value * MapPrefInfo.CALC_FT_M;

            // Antenna Gain conversion
            rec.AntennaGain = (double)_nudAntennaGain.Value + MapPrefInfo.DBD_TO_DBI;

            // No conversion
            rec.CrossPolRejection = (double)_nudCrossPolRejection.Value;

            // Power conversions
            rec.MaxTxPowerOutput = MapPrefInfo.ConvertFromPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, (double)_nudMaxPower.Value);
            // Minimum power uses the same conversion as maximum power.
            rec.MinTxPowerOutput = MapPrefInfo.ConvertFromPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, (double)_nudMinPower.Value);
            rec.TransmissionSystemLosses = (double)_nudSystemLosses.Value;

            // Only the ratio is stored; the threshold is always derived from it and the noise
            // level.
            rec.RequiredServiceCIN_Ratio = (double)_nudReqCIN.Value;

            // No conversions
            rec.ReceiverNoiseFigure = (double)_nudNoiseFigure.Value;
            rec.EffNoiseBandwidth = (double)_nudEquivNoiseBandwidth.Value;
            // The control has no decimal places and a minimum of 0, so the cast to uint keeps the
            // whole value.
            rec.ReceiveFilterFileCode = (uint)_nudFileCode.Value;
            rec.AdjacentChannelRejection = (double)_nudAdjChannelRej.Value;
            // Capture ratio range is stored as shown, with no conversion.
            rec.SimulcastCaptureRatioRange = (double)_nudCaptureRatioRange.Value;
            // The noise level goes only into _NoiseLevel. CalcNoiseFigure is what pushes it into
            // the record.
            _NoiseLevel = (double)_nudNoiseLevel.Value;
        }

        /// <summary>
        /// Commits the visible tab, checks every antenna file setting, serialises all records into
        /// CPETypeXML, and closes with DialogResult.OK. If a check fails, the dialog stays open on
        /// the failing type's tab.
        /// </summary>
        private void _btnOK_Click(object sender, System.EventArgs e)
        {
            // Get data from controls to the backup data for the current
            // selected index.  We need to do this first in case the tab
            // isn't changed and the user just hits the OK button
            int index = _tbCPETypes.SelectedIndex;
            // The visible tab is committed first, because Deselected runs only when the user
            // switches tabs.
            if (index >= 0 && index < _CPETypes.Count)
            {
                // Radio and filename state are not part of ControlsToData. They reach the record
                // through their own Validating and Validated handlers.
                ControlsToData(index);
            }

            // cpeNum tracks the position in _CPETypes so the failing type's tab can be selected.
            int cpeNum = -1;
            // Types are checked in list order, and the first failure stops the save.
            foreach (var dataItem in _CPETypes)
            {
                cpeNum++;

                // Types that use the omni/isotropic option skip both filename checks.
                if (dataItem.UseAntennaFile)
                {
                    // A blank name triggers a Yes/No prompt. A missing file only gets a message.
                    if (dataItem.AntennaPatternFilename == "")
                    {
                        // The antenna file pattern isn't set.  Just CYA.
                        DialogResult ret = System.Windows.Forms.MessageBox.Show("CPE Type '" + dataItem.Name + "' has a blank antenna filename, but the option to use file is selected.  Do you want to leave it blank?", "Blank Antenna File Error", MessageBoxButtons.YesNo);
                        // Answering Yes accepts the blank name and skips the existence check for
                        // this type only.
                        if (ret == DialogResult.Yes)
                            continue;   // keep going through the test

                        // Changing SelectedIndex runs Deselected and SelectedIndexChanged, so the
                        // failing type's values load before focus moves to its filename.
                        _tbCPETypes.SelectedIndex = cpeNum;
                        _txtAntennaPatternFilename.Focus();
                        return;
                    }

                    // File.Exists is checked when OK is pressed. A file that is removed later is
                    // not caught here.
                    if (!File.Exists(dataItem.AntennaPatternFilename))
                    {
                        System.Windows.Forms.MessageBox.Show("The antenna pattern '" + dataItem.AntennaPatternFilename + "' for CPE Type '"
                            + dataItem.Name + "' does not exist.", "Antenna Pattern Name Error");

                        _tbCPETypes.SelectedIndex = cpeNum;
                        _txtAntennaPatternFilename.Focus();
                        return;
                    }
                }
            }

            // The root is created in a new document and each record writes its own element through
            // WriteXML, in list order.
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode topNode = xmlDoc.CreateNode(XmlNodeType.Element, "CPETypes", null);
            // The size attribute always equals the number of types written.
            XmlAttribute xmlAttr = xmlDoc.CreateAttribute("size");
            xmlAttr.Value = _CPETypes.Count.ToString();
            topNode.Attributes.Append(xmlAttr);

            foreach (CPEType rec in _CPETypes)
            {
                rec.WriteXML(topNode);
            }

            // CPETypeXML is replaced only on OK. Cancel has CausesValidation false and leaves the
            // input string untouched, even while a field is failing validation.
            CPETypeXML = topNode.OuterXml;

            // Setting DialogResult on a modal form ends it. The Close call ends a modeless one as
            // well.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The binding updates the record's Name on every keystroke, and this copies the same text
        /// to the tab caption.
        /// </summary>
        private void _txtTypeName_TextChanged(object sender, System.EventArgs e)
        {
            // This keeps the tab caption in step with the name bound through the binding source.
            _tbCPETypes.SelectedTab.Text = _txtTypeName.Text;
        }

        // The purpose of this function is to put the GUI values
        // into the dataItem so the GUI can reset from the dataItem.
        // This function is called when deselecting a tab to go to a new tab.
        private void _tbCPETypes_Deselected(object sender, System.Windows.Forms.TabControlEventArgs e)
        {
            // Deselected fires before SelectedIndexChanged, and e.TabPageIndex is the page being
            // left. This saves its values into its record before the handler loads the new tab's
            // record into the same shared controls.
            UpdateElevationRefTypeFromGUI(e.TabPageIndex);
            // Pattern option and filename are saved alongside the elevation choice, since these
            // are not in ControlsToData.
            UpdatePatternOptionFromGUI(e.TabPageIndex);
            UpdateAntennaPatternFromGUI(e.TabPageIndex);
            // The link template choice is not saved here; only _cbLinkTemplate_Validated writes
            // LinkTemplateId.
            ControlsToData(e.TabPageIndex);
        }

        /// <summary>
        /// Runs when focus leaves the combo. Because the list is a drop-down list, SelectedIndex is
        /// a position in LinkTemplateNames.
        /// </summary>
        private void _cbLinkTemplate_Validated(object sender, System.EventArgs e)
        {
            _CPETypes[_tbCPETypes.SelectedIndex].LinkTemplateId = _cbLinkTemplate.SelectedIndex;
        }

        // This turns out to be an important function.  The C# UI framework
        // does not fire validated events after other validated events.  The
        // only way to recover the values if the user selects a different
        // tab is to store them on the Validating event -- before the Validated
        // event.
        private void ElevationRef_Validating(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Shared by all three elevation radios, so leaving any of them saves the current
            // choice into the selected record.
            int index = _tbCPETypes.SelectedIndex;
            UpdateElevationRefTypeFromGUI(index);
        }

        private void PatternSelectionValidating(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Shared by both pattern radios.
            int index = _tbCPETypes.SelectedIndex;
            UpdatePatternOptionFromGUI(index);
        }

        /// <summary>
        /// Runs for both radios. The filename box and Browse button are enabled only while Use File
        /// is checked.
        /// </summary>
        private void PatternSelection_CheckedChanged(object sender, EventArgs e)
        {
            _txtAntennaPatternFilename.Enabled = _rbUseAntennaFile.Checked;
            _btnBrowseAntenna.Enabled = _rbUseAntennaFile.Checked;
        }

        /// <summary>
        /// Runs after the filename box loses focus, including after Browse has moved focus into it.
        /// </summary>
        private void _txtAntennaPatternFilename_Validated(object sender, EventArgs e)
        {
            int index = _tbCPETypes.SelectedIndex;
            UpdateAntennaPatternFromGUI(index);
        }

        /// <summary>
        /// Appends to all three parallel collections before selecting the new tab, so the
        /// index-aligned handlers find its record.
        /// </summary>
        private void _btnCPETypeAdd_Click(object sender, EventArgs e)
        {
            // Create a new CPE Type and a page on the tab control
            string name = "CPE Type " + (_tbCPETypes.TabPages.Count + 1);

            // Every other field keeps the default set by CPEType's constructor.
            CPEType dataItem = new CPEType() { Name = name };
            _CPETypes.Add(dataItem);
            _CPETypeBindingSource.Add(dataItem);
            _tbCPETypes.TabPages.Add(name);
            // Selecting the new tab saves the previous tab through Deselected and shows the new
            // default type through SelectedIndexChanged.
            _tbCPETypes.SelectedIndex = _tbCPETypes.TabPages.Count - 1;
        }

        /// <summary>
        /// Deletes the selected type from the list, the binding source and the tabs. Other types
        /// keep their order.
        /// </summary>
        private void _btnCPETypeRemove_Click(object sender, EventArgs e)
        {
            // Remove the selected CPE Type and its page
            if (_tbCPETypes.SelectedIndex < 0)
                return;

            // At least one type must remain, since Load and the confirm checks index into the
            // list.
            if (_tbCPETypes.TabPages.Count == 1)
            {
                // The remove button is hidden when the constructor is called with add and delete
                // disabled.
                MessageBox.Show("Unable to remove the last CPE Type.  You must have at least one CPE Type.", "CPE Type Removal");
                return;
            }

            // The three parallel collections are removed at the same index. The tab goes last
            // because SelectedIndex changes only once its page is gone.
            _CPETypes.RemoveAt(_tbCPETypes.SelectedIndex);
            _CPETypeBindingSource.RemoveAt(_tbCPETypes.SelectedIndex);
            _tbCPETypes.TabPages.RemoveAt(_tbCPETypes.SelectedIndex);
        }

        /// <summary>
        /// Opens the help contents at the topic key "cpetypedlg".
        /// </summary>
        private void _btnHelp_Click(object sender, EventArgs e)
        {
            ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents("cpetypedlg");
        }

        /// <summary>
        /// Handles Validating for height, cross-polarisation, ratio, noise level, noise figure,
        /// bandwidth, file code, adjacent channel and capture ratio controls. Gain, the two powers
        /// and losses are not wired to it, so they are saved only by ControlsToData from Deselected
        /// or OK.
        /// </summary>
        private void ValidatingAntennaControl(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int index = _tbCPETypes.SelectedIndex;
            if (index < 0 || index >= _CPETypes.Count)
                return;

            // Every control is saved before any recalculation, so the noise helpers read the
            // values just entered.
            ControlsToData(index);

            // This looks back and recalculates the noise figure
            if (sender == _nudNoiseLevel)
            {
                // Noise level edits flow into the record. For example, typing -100 sets
                // _NoiseLevel to -100 before CalcNoiseFigure hands it to SetNoiseLevel.
                CalcNoiseFigure();
            }

            if (sender == _nudNoiseFigure || sender == _nudEquivNoiseBandwidth)
            {
                // A noise figure or bandwidth edit goes the other way: the level is recomputed
                // from the record.
                CalcNoiseLevel();
            }

            // DataToControls can return false for an out-of-range threshold, or throw for any
            // other value outside its control's range. Only a noise level edit is rejected; for
            // other senders the failure is ignored and focus may leave.
            try
            {
                // Refreshes every control from the record, so derived values such as the threshold
                // reflect the edit.
                bool bOK = DataToControls();
                if (!bOK && sender == _nudNoiseLevel)
                {
                    System.Windows.Forms.MessageBox.Show("The noise value is invalid.", "Noise Validation Error");
                    e.Cancel = true;
                    // Selecting the text lets the user retype the rejected value directly.
                    _nudNoiseLevel.Select(0, 20);
                }
            }
            catch (Exception)
            {
                // The same rejection is given whether DataToControls returned false or threw.
                if (sender == _nudNoiseLevel)
                {
                    System.Windows.Forms.MessageBox.Show("The noise value is invalid.", "Noise Validation Error");
                    e.Cancel = true;
                    _nudNoiseLevel.Select(0, 20);
                }
            }
        }

        /// <summary>
        /// Handles Validating for the threshold control. It converts the typed threshold into a
        /// C(I+N) ratio with the record and current season, and rejects values whose ratio falls
        /// outside the ratio control's range.
        /// </summary>
        private void OnValidatingThreshold(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int index = _tbCPETypes.SelectedIndex;
            if (index < 0 || index >= _CPETypes.Count)
                return;

            CPEType dataItem = _CPETypes[index];

            try
            {
                // Value from GUI is measured as Noise+CIN
                double threshold = Convert.ToDouble(_nudReqServThreshold.Value);
                // The entered threshold is turned back into a C(I+N) ratio. The edit is accepted
                // only if that ratio fits the range of _nudReqCIN, so the two controls can never
                // disagree after validation.
                double cinRatio = dataItem.CIN_FromRequiredServiceThreshold(threshold, _TempType == TemperatureType.LOW_KELVIN);

                // The threshold will be out of parameters if the CIN value calculated from the
                // threshold value and current noise value is outside the bounds of the CIN value.
                if (cinRatio < (double)_nudReqCIN.Minimum || cinRatio > (double)_nudReqCIN.Maximum)
                {
                    // For example, a computed ratio of 75 exceeds the maximum of 60, so the
                    // message reports "above the maximum" with 60, and focus stays on the
                    // threshold.
                    string boundary = (cinRatio < (double)_nudReqCIN.Minimum) ? "below the minimum" : "above the maximum";
                    // The message reports the bound that was crossed, not the computed ratio.
                    double v = (cinRatio < (double)_nudReqCIN.Minimum) ? (double)_nudReqCIN.Minimum : (double)_nudReqCIN.Maximum;
                    MessageBox.Show($"The threshold value is invalid and will result in a C(I+N) {boundary} value: {v}", "Threshold Validation Error");
                    // Selects the text so the user can retype the rejected value directly.
                    _nudReqServThreshold.Select(0, 20);
                    e.Cancel = true;
                    return;
                }
                else
                {
                    // Writing the ratio back is what stores the threshold, because ControlsToData
                    // reads only _nudReqCIN.
                    _nudReqCIN.Value = (decimal)cinRatio;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the conversion or from CIN_FromRequiredServiceThreshold is
                // reported by its message, and focus stays on the threshold.
                MessageBox.Show(ex.Message, "Threshold Validation Error");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Disposes the designer container, which holds the binding source, before the base form
        /// releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Button _btnHelp;
        private System.Windows.Forms.TabControl _tbCPETypes;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown _nudTrafficActivity;
        private System.Windows.Forms.NumericUpDown _nudAvgUplinkDataRate;
        private System.Windows.Forms.NumericUpDown _nudAvgDownlinkDataRate;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        /// <summary>
        /// Created in the components container. It binds the name box and the three traffic
        /// controls to CPEType properties with OnPropertyChanged, so those values reach the records
        /// without ControlsToData.
        /// </summary>
        private System.Windows.Forms.BindingSource _CPETypeBindingSource;
        private System.Windows.Forms.Button _btnCPETypeAdd;
        private System.Windows.Forms.Button _btnCPETypeRemove;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton _rbTrnAndBldg;
        private System.Windows.Forms.RadioButton _rbTrn;
        private System.Windows.Forms.RadioButton _rbManualAMSL;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _txtTypeName;
        private System.Windows.Forms.Label _lblAntennaGain;
        private System.Windows.Forms.NumericUpDown _nudAntennaGain;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox _txtAntennaPatternFilename;
        private System.Windows.Forms.Button _btnBrowseAntenna;
        private System.Windows.Forms.Label lblXPolRejection;
        private System.Windows.Forms.NumericUpDown _nudCrossPolRejection;
        private System.Windows.Forms.Label lblNoiseFigure;
        private System.Windows.Forms.NumericUpDown _nudNoiseFigure;
        private System.Windows.Forms.Label _lblMaxTxPower;
        private System.Windows.Forms.Label _lblMinTxPower;
        private System.Windows.Forms.Label _lblSystemLosses;
        private System.Windows.Forms.NumericUpDown _nudMaxPower;
        private System.Windows.Forms.NumericUpDown _nudMinPower;
        private System.Windows.Forms.NumericUpDown _nudSystemLosses;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown _nudAntennaHeight;
        private System.Windows.Forms.Label _lblAntennaHeightUnits;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// A drop-down-list style allows only entries from LinkTemplateNames, so SelectedIndex is a
        /// list position, or -1 when nothing is chosen.
        /// </summary>
        private System.Windows.Forms.ComboBox _cbLinkTemplate;
        private System.Windows.Forms.RadioButton _rbUseAntennaFile;
        private System.Windows.Forms.RadioButton _rbUseOmniIso;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown _nudReqServThreshold;
        private System.Windows.Forms.NumericUpDown _nudReqCIN;
        private System.Windows.Forms.NumericUpDown _nudNoiseLevel;
        private System.Windows.Forms.NumericUpDown _nudEquivNoiseBandwidth;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown _nudFileCode;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown _nudAdjChannelRej;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown _nudCaptureRatioRange;
        private System.Windows.Forms.Label _lblAntGainUnits;
        private System.Windows.Forms.Label _lblMaxPower;
        private System.Windows.Forms.Label _lblMinPower;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Builds the controls and attaches the handlers. Cancel has CausesValidation false and
        /// DialogResult Cancel. The five tab pages created here are replaced in Load. Use File
        /// starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._btnOK = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._btnHelp = new System.Windows.Forms.Button();
            this._tbCPETypes = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this._CPETypeBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._nudTrafficActivity = new System.Windows.Forms.NumericUpDown();
            this._nudAvgUplinkDataRate = new System.Windows.Forms.NumericUpDown();
            this._nudAvgDownlinkDataRate = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this._btnCPETypeAdd = new System.Windows.Forms.Button();
            this._btnCPETypeRemove = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._rbTrnAndBldg = new System.Windows.Forms.RadioButton();
            this._rbTrn = new System.Windows.Forms.RadioButton();
            this._rbManualAMSL = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this._txtTypeName = new System.Windows.Forms.TextBox();
            this._lblAntennaGain = new System.Windows.Forms.Label();
            this._nudAntennaGain = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this._txtAntennaPatternFilename = new System.Windows.Forms.TextBox();
            this._btnBrowseAntenna = new System.Windows.Forms.Button();
            this.lblXPolRejection = new System.Windows.Forms.Label();
            this._nudCrossPolRejection = new System.Windows.Forms.NumericUpDown();
            this.lblNoiseFigure = new System.Windows.Forms.Label();
            this._nudNoiseFigure = new System.Windows.Forms.NumericUpDown();
            this._lblMaxTxPower = new System.Windows.Forms.Label();
            this._lblMinTxPower = new System.Windows.Forms.Label();
            this._lblSystemLosses = new System.Windows.Forms.Label();
            this._nudMaxPower = new System.Windows.Forms.NumericUpDown();
            this._nudMinPower = new System.Windows.Forms.NumericUpDown();
            this._nudSystemLosses = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this._nudAntennaHeight = new System.Windows.Forms.NumericUpDown();
            this._lblAntennaHeightUnits = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._cbLinkTemplate = new System.Windows.Forms.ComboBox();
            this._rbUseAntennaFile = new System.Windows.Forms.RadioButton();
            this._rbUseOmniIso = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this._nudReqServThreshold = new System.Windows.Forms.NumericUpDown();
            this._nudReqCIN = new System.Windows.Forms.NumericUpDown();
            this._nudNoiseLevel = new System.Windows.Forms.NumericUpDown();
            this._nudEquivNoiseBandwidth = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this._nudFileCode = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this._nudAdjChannelRej = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this._nudCaptureRatioRange = new System.Windows.Forms.NumericUpDown();
            this._lblAntGainUnits = new System.Windows.Forms.Label();
            this._lblMaxPower = new System.Windows.Forms.Label();
            this._lblMinPower = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._tbCPETypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._CPETypeBindingSource)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudTrafficActivity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudAvgUplinkDataRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudAvgDownlinkDataRate)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudAntennaGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudCrossPolRejection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudNoiseFigure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudMaxPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudMinPower)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudSystemLosses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudAntennaHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudReqServThreshold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudReqCIN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudNoiseLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudEquivNoiseBandwidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudFileCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudAdjChannelRej)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudCaptureRatioRange)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _btnOK
            // 
            this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnOK.Location = new System.Drawing.Point(408, 584);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new System.Drawing.Size(75, 23);
            this._btnOK.TabIndex = 5;
            this._btnOK.Text = "&OK";
            this._btnOK.UseVisualStyleBackColor = true;
            this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnCancel.CausesValidation = false;
            this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnCancel.Location = new System.Drawing.Point(489, 584);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(75, 23);
            this._btnCancel.TabIndex = 6;
            this._btnCancel.Text = "C&ancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._btnHelp.Location = new System.Drawing.Point(570, 584);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new System.Drawing.Size(75, 23);
            this._btnHelp.TabIndex = 7;
            this._btnHelp.Text = "Help";
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this._btnHelp_Click);
            // 
            // _tbCPETypes
            // 
            this._tbCPETypes.Controls.Add(this.tabPage1);
            this._tbCPETypes.Controls.Add(this.tabPage2);
            this._tbCPETypes.Controls.Add(this.tabPage3);
            this._tbCPETypes.Controls.Add(this.tabPage4);
            this._tbCPETypes.Controls.Add(this.tabPage5);
            this._tbCPETypes.Location = new System.Drawing.Point(12, 12);
            this._tbCPETypes.Name = "_tbCPETypes";
            this._tbCPETypes.SelectedIndex = 0;
            this._tbCPETypes.Size = new System.Drawing.Size(401, 20);
            this._tbCPETypes.TabIndex = 0;
            this._tbCPETypes.SelectedIndexChanged += new System.EventHandler(this._tbCPETypes_SelectedIndexChanged);
            this._tbCPETypes.Deselected += new System.Windows.Forms.TabControlEventHandler(this._tbCPETypes_Deselected);
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(393, 0);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "CPE Type 1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(393, 0);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "CPE Type 2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(393, 0);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "CPE Type 3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(393, 0);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "CPE Type 4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage5
            // 
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(393, 0);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "CPE Type 5";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // _CPETypeBindingSource
            // 
            this._CPETypeBindingSource.DataSource = typeof(ALLATIA.Core.CPE.CPEType);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox2.Controls.Add(this._nudTrafficActivity);
            this.groupBox2.Controls.Add(this._nudAvgUplinkDataRate);
            this.groupBox2.Controls.Add(this._nudAvgDownlinkDataRate);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Location = new System.Drawing.Point(12, 488);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(363, 85);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Traffic";
            // 
            // _nudTrafficActivity
            // 
            this._nudTrafficActivity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._nudTrafficActivity.DataBindings.Add(new System.Windows.Forms.Binding("Value", this._CPETypeBindingSource, "TrafficActivityPercent", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._nudTrafficActivity.DecimalPlaces = 2;
            this._nudTrafficActivity.Location = new System.Drawing.Point(244, 51);
            this._nudTrafficActivity.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this._nudTrafficActivity.Name = "_nudTrafficActivity";
            this._nudTrafficActivity.Size = new System.Drawing.Size(90, 20);
            this._nudTrafficActivity.TabIndex = 5;
            this._nudTrafficActivity.Value = new decimal(new int[] { 1, 0, 0, 65536 });
            // 
            // _nudAvgUplinkDataRate
            // 
            this._nudAvgUplinkDataRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._nudAvgUplinkDataRate.DataBindings.Add(new System.Windows.Forms.Binding("Value", this._CPETypeBindingSource, "TrafficAvgUplinkRate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._nudAvgUplinkDataRate.DecimalPlaces = 2;
            this._nudAvgUplinkDataRate.Location = new System.Drawing.Point(125, 51);
            this._nudAvgUplinkDataRate.Maximum = new decimal(new int[] { 1550000, 0, 0, 65536 });
            this._nudAvgUplinkDataRate.Minimum = new decimal(new int[] { 10, 0, 0, 65536 });
            this._nudAvgUplinkDataRate.Name = "_nudAvgUplinkDataRate";
            this._nudAvgUplinkDataRate.Size = new System.Drawing.Size(90, 20);
            this._nudAvgUplinkDataRate.TabIndex = 4;
            this._nudAvgUplinkDataRate.Value = new decimal(new int[] { 10, 0, 0, 65536 });
            // 
            // _nudAvgDownlinkDataRate
            // 
            this._nudAvgDownlinkDataRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._nudAvgDownlinkDataRate.DataBindings.Add(new System.Windows.Forms.Binding("Value", this._CPETypeBindingSource, "TrafficAvgDownlinkRate", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._nudAvgDownlinkDataRate.DecimalPlaces = 2;
            this._nudAvgDownlinkDataRate.Location = new System.Drawing.Point(6, 51);
            this._nudAvgDownlinkDataRate.Maximum = new decimal(new int[] { 1550000, 0, 0, 65536 });
            this._nudAvgDownlinkDataRate.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this._nudAvgDownlinkDataRate.Name = "_nudAvgDownlinkDataRate";
            this._nudAvgDownlinkDataRate.Size = new System.Drawing.Size(90, 20);
            this._nudAvgDownlinkDataRate.TabIndex = 3;
            this._nudAvgDownlinkDataRate.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(241, 16);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(58, 13);
            this.label12.TabIndex = 2;
            this.label12.Text = "Activity (%)";
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label11.Location = new System.Drawing.Point(122, 16);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 32);
            this.label11.TabIndex = 1;
            this.label11.Text = "Avg. Uplink Data Rate (kbps)";
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label10.Location = new System.Drawing.Point(6, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 32);
            this.label10.TabIndex = 0;
            this.label10.Text = "Avg. Downlink Data Rate (kbps)";
            // 
            // _btnCPETypeAdd
            // 
            this._btnCPETypeAdd.Location = new System.Drawing.Point(419, 12);
            this._btnCPETypeAdd.Name = "_btnCPETypeAdd";
            this._btnCPETypeAdd.Size = new System.Drawing.Size(17, 20);
            this._btnCPETypeAdd.TabIndex = 1;
            this._btnCPETypeAdd.Text = "+";
            this._btnCPETypeAdd.UseVisualStyleBackColor = true;
            this._btnCPETypeAdd.Click += new System.EventHandler(this._btnCPETypeAdd_Click);
            // 
            // _btnCPETypeRemove
            // 
            this._btnCPETypeRemove.Location = new System.Drawing.Point(442, 12);
            this._btnCPETypeRemove.Name = "_btnCPETypeRemove";
            this._btnCPETypeRemove.Size = new System.Drawing.Size(17, 20);
            this._btnCPETypeRemove.TabIndex = 2;
            this._btnCPETypeRemove.Text = "-";
            this._btnCPETypeRemove.UseVisualStyleBackColor = true;
            this._btnCPETypeRemove.Click += new System.EventHandler(this._btnCPETypeRemove_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this._rbTrnAndBldg);
            this.groupBox3.Controls.Add(this._rbTrn);
            this.groupBox3.Controls.Add(this._rbManualAMSL);
            this.groupBox3.Location = new System.Drawing.Point(6, 85);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(441, 71);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Location Elevation Reference (Initial value for new CPE):";
            // 
            // _rbTrnAndBldg
            // 
            this._rbTrnAndBldg.Location = new System.Drawing.Point(176, 19);
            this._rbTrnAndBldg.Name = "_rbTrnAndBldg";
            this._rbTrnAndBldg.Size = new System.Drawing.Size(155, 46);
            this._rbTrnAndBldg.TabIndex = 1;
            this._rbTrnAndBldg.TabStop = true;
            this._rbTrnAndBldg.Text = "Terrain elevation + building height (if present)";
            this._rbTrnAndBldg.UseVisualStyleBackColor = true;
            this._rbTrnAndBldg.Validating += new System.ComponentModel.CancelEventHandler(this.ElevationRef_Validating);
            // 
            // _rbTrn
            // 
            this._rbTrn.Location = new System.Drawing.Point(6, 20);
            this._rbTrn.Name = "_rbTrn";
            this._rbTrn.Size = new System.Drawing.Size(164, 44);
            this._rbTrn.TabIndex = 0;
            this._rbTrn.Text = "Terrain elevation only (may be inside building if present)";
            this._rbTrn.UseVisualStyleBackColor = true;
            this._rbTrn.Validating += new System.ComponentModel.CancelEventHandler(this.ElevationRef_Validating);
            // 
            // _rbManualAMSL
            // 
            this._rbManualAMSL.AutoSize = true;
            this._rbManualAMSL.Location = new System.Drawing.Point(337, 34);
            this._rbManualAMSL.Name = "_rbManualAMSL";
            this._rbManualAMSL.Size = new System.Drawing.Size(98, 17);
            this._rbManualAMSL.TabIndex = 2;
            this._rbManualAMSL.Text = "Manual (AMSL)";
            this._rbManualAMSL.UseVisualStyleBackColor = true;
            this._rbManualAMSL.Validating += new System.ComponentModel.CancelEventHandler(this.ElevationRef_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "CPE Type Name:";
            // 
            // _txtTypeName
            // 
            this._txtTypeName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this._CPETypeBindingSource, "Name", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this._txtTypeName.Location = new System.Drawing.Point(101, 13);
            this._txtTypeName.Name = "_txtTypeName";
            this._txtTypeName.Size = new System.Drawing.Size(346, 20);
            this._txtTypeName.TabIndex = 1;
            this._txtTypeName.TextChanged += new System.EventHandler(this._txtTypeName_TextChanged);
            // 
            // _lblAntennaGain
            // 
            this._lblAntennaGain.Location = new System.Drawing.Point(6, 232);
            this._lblAntennaGain.Name = "_lblAntennaGain";
            this._lblAntennaGain.Size = new System.Drawing.Size(168, 13);
            this._lblAntennaGain.TabIndex = 11;
            this._lblAntennaGain.Text = "Antenna Gain:";
            this._lblAntennaGain.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _nudAntennaGain
            // 
            this._nudAntennaGain.DecimalPlaces = 2;
            this._nudAntennaGain.Location = new System.Drawing.Point(180, 230);
            this._nudAntennaGain.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this._nudAntennaGain.Minimum = new decimal(new int[] { 50, 0, 0, -2147483648 });
            this._nudAntennaGain.Name = "_nudAntennaGain";
            this._nudAntennaGain.Size = new System.Drawing.Size(67, 20);
            this._nudAntennaGain.TabIndex = 12;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 159);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(132, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Antenna Pattern Filename:";
            // 
            // _txtAntennaPatternFilename
            // 
            this._txtAntennaPatternFilename.Location = new System.Drawing.Point(9, 175);
            this._txtAntennaPatternFilename.Name = "_txtAntennaPatternFilename";
            this._txtAntennaPatternFilename.Size = new System.Drawing.Size(618, 20);
            this._txtAntennaPatternFilename.TabIndex = 7;
            this._txtAntennaPatternFilename.Validated += new System.EventHandler(this._txtAntennaPatternFilename_Validated);
            // 
            // _btnBrowseAntenna
            // 
            this._btnBrowseAntenna.Location = new System.Drawing.Point(9, 201);
            this._btnBrowseAntenna.Name = "_btnBrowseAntenna";
            this._btnBrowseAntenna.Size = new System.Drawing.Size(165, 23);
            this._btnBrowseAntenna.TabIndex = 8;
            this._btnBrowseAntenna.Text = "Browse && Display Pattern...";
            this._btnBrowseAntenna.UseVisualStyleBackColor = true;
            this._btnBrowseAntenna.Click += new System.EventHandler(this._btnBrowseAntenna_Click);
            // 
            // lblXPolRejection
            // 
            this.lblXPolRejection.Location = new System.Drawing.Point(9, 258);
            this.lblXPolRejection.Name = "lblXPolRejection";
            this.lblXPolRejection.Size = new System.Drawing.Size(168, 13);
            this.lblXPolRejection.TabIndex = 14;
            this.lblXPolRejection.Text = "Cross polarization rejection:";
            this.lblXPolRejection.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _nudCrossPolRejection
            // 
            this._nudCrossPolRejection.DecimalPlaces = 2;
            this._nudCrossPolRejection.Location = new System.Drawing.Point(180, 256);
            this._nudCrossPolRejection.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this._nudCrossPolRejection.Minimum = new decimal(new int[] { 500, 0, 0, -2147418112 });
            this._nudCrossPolRejection.Name = "_nudCrossPolRejection";
            this._nudCrossPolRejection.Size = new System.Drawing.Size(67, 20);
            this._nudCrossPolRejection.TabIndex = 15;
            this._nudCrossPolRejection.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingAntennaControl);
            // 
            // lblNoiseFigure
            // 
            this.lblNoiseFigure.Location = new System.Drawing.Point(292, 310);
            this.lblNoiseFigure.Name = "lblNoiseFigure";
            this.lblNoiseFigure.Size = new System.Drawing.Size(217, 13);
            this.lblNoiseFigure.TabIndex = 37;
            this.lblNoiseFigure.Text = "Receiver noise figure:";
            this.lblNoiseFigure.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _nudNoiseFigure
            // 
            this._nudNoiseFigure.DecimalPlaces = 1;
            this._nudNoiseFigure.Location = new System.Drawing.Point(515, 308);
            this._nudNoiseFigure.Maximum = new decimal(new int[] { 40, 0, 0, 0 });
            this._nudNoiseFigure.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this._nudNoiseFigure.Name = "_nudNoiseFigure";
            this._nudNoiseFigure.Size = new System.Drawing.Size(67, 20);
            this._nudNoiseFigure.TabIndex = 38;
            this._nudNoiseFigure.Value = new decimal(new int[] { 1, 0, 0, 65536 });
            this._nudNoiseFigure.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingAntennaControl);
            // 
            // _lblMaxTxPower
            // 
            this._lblMaxTxPower.Location = new System.Drawing.Point(6, 284);
            this._lblMaxTxPower.Name = "_lblMaxTxPower";
            this._lblMaxTxPower.Size = new System.Drawing.Size(168, 13);
            this._lblMaxTxPower.TabIndex = 17;
            this._lblMaxTxPower.Text = "Max transmitter power output:";
            this._lblMaxTxPower.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblMinTxPower
            // 
            this._lblMinTxPower.Location = new System.Drawing.Point(6, 310);
            this._lblMinTxPower.Name = "_lblMinTxPower";
            this._lblMinTxPower.Size = new System.Drawing.Size(168, 13);
            this._lblMinTxPower.TabIndex = 20;
            this._lblMinTxPower.Text = "Min trasmitter power output:";
            this._lblMinTxPower.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblSystemLosses
            // 
            this._lblSystemLosses.Location = new System.Drawing.Point(6, 336);
            this._lblSystemLosses.Name = "_lblSystemLosses";
            this._lblSystemLosses.Size = new System.Drawing.Size(168, 13);
            this._lblSystemLosses.TabIndex = 23;
            this._lblSystemLosses.Text = "Transmission system losses:";
            this._lblSystemLosses.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _nudMaxPower
            // 
            this._nudMaxPower.DecimalPlaces = 4;
            this._nudMaxPower.Location = new System.Drawing.Point(180, 282);
            this._nudMaxPower.Maximum = new decimal(new int[] { 50000, 0, 0, 0 });
            this._nudMaxPower.Minimum = new decimal(new int[] { 50000, 0, 0, -2147483648 });
            this._nudMaxPower.Name = "_nudMaxPower";
            this._nudMaxPower.Size = new System.Drawing.Size(67, 20);
            this._nudMaxPower.TabIndex = 18;
            // 
            // _nudMinPower
            // 
            this._nudMinPower.DecimalPlaces = 4;
            this._nudMinPower.Location = new System.Drawing.Point(180, 308);
            this._nudMinPower.Maximum = new decimal(new int[] { 50000, 0, 0, 0 });
            this._nudMinPower.Minimum = new decimal(new int[] { 50000, 0, 0, -2147483648 });
            this._nudMinPower.Name = "_nudMinPower";
            this._nudMinPower.Size = new System.Drawing.Size(67, 20);
            this._nudMinPower.TabIndex = 21;
            // 
            // _nudSystemLosses
            // 
            this._nudSystemLosses.DecimalPlaces = 2;
            this._nudSystemLosses.Location = new System.Drawing.Point(180, 334);
            this._nudSystemLosses.Maximum = new decimal(new int[] { 9999, 0, 0, 131072 });
            this._nudSystemLosses.Minimum = new decimal(new int[] { 9999, 0, 0, -2147352576 });
            this._nudSystemLosses.Name = "_nudSystemLosses";
            this._nudSystemLosses.Size = new System.Drawing.Size(67, 20);
            this._nudSystemLosses.TabIndex = 24;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(162, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Antenna Height Above Location:";
            // 
            // _nudAntennaHeight
            // 
            this._nudAntennaHeight.DecimalPlaces = 1;
            this._nudAntennaHeight.Location = new System.Drawing.Point(174, 48);
            this._nudAntennaHeight.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this._nudAntennaHeight.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
            this._nudAntennaHeight.Name = "_nudAntennaHeight";
            this._nudAntennaHeight.Size = new System.Drawing.Size(67, 20);
            this._nudAntennaHeight.TabIndex = 3;
            this._nudAntennaHeight.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingAntennaControl);
            // 
            // _lblAntennaHeightUnits
            // 
            this._lblAntennaHeightUnits.AutoSize = true;
            this._lblAntennaHeightUnits.Location = new System.Drawing.Point(247, 50);
            this._lblAntennaHeightUnits.Name = "_lblAntennaHeightUnits";
            this._lblAntennaHeightUnits.Size = new System.Drawing.Size(15, 13);
            this._lblAntennaHeightUnits.TabIndex = 4;
            this._lblAntennaHeightUnits.Text = "m";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 388);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(179, 13);
            this.label5.TabIndex = 26;
            this.label5.Text = "Link Template to use for path profile:";
            // 
            // _cbLinkTemplate
            // 
            this._cbLinkTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbLinkTemplate.FormattingEnabled = true;
            this._cbLinkTemplate.Location = new System.Drawing.Point(6, 404);
            this._cbLinkTemplate.Name = "_cbLinkTemplate";
            this._cbLinkTemplate.Size = new System.Drawing.Size(170, 21);
            this._cbLinkTemplate.TabIndex = 27;
            this._cbLinkTemplate.Validated += new System.EventHandler(this._cbLinkTemplate_Validated);
            // 
            // _rbUseAntennaFile
            // 
            this._rbUseAntennaFile.AutoSize = true;
            this._rbUseAntennaFile.Checked = true;
            this._rbUseAntennaFile.Location = new System.Drawing.Point(202, 204);
            this._rbUseAntennaFile.Name = "_rbUseAntennaFile";
            this._rbUseAntennaFile.Size = new System.Drawing.Size(63, 17);
            this._rbUseAntennaFile.TabIndex = 9;
            this._rbUseAntennaFile.TabStop = true;
            this._rbUseAntennaFile.Text = "Use File";
            this._rbUseAntennaFile.UseVisualStyleBackColor = true;
            this._rbUseAntennaFile.CheckedChanged += new System.EventHandler(this.PatternSelection_CheckedChanged);
            this._rbUseAntennaFile.Validating += new System.ComponentModel.CancelEventHandler(this.PatternSelectionValidating);
            // 
            // _rbUseOmniIso
            // 
            this._rbUseOmniIso.AutoSize = true;
            this._rbUseOmniIso.Location = new System.Drawing.Point(297, 204);
            this._rbUseOmniIso.Name = "_rbUseOmniIso";
            this._rbUseOmniIso.Size = new System.Drawing.Size(94, 17);
            this._rbUseOmniIso.TabIndex = 10;
            this._rbUseOmniIso.Text = "Omni/Isotropic";
            this._rbUseOmniIso.UseVisualStyleBackColor = true;
            this._rbUseOmniIso.CheckedChanged += new System.EventHandler(this.PatternSelection_CheckedChanged);
            this._rbUseOmniIso.Validating += new System.ComponentModel.CancelEventHandler(this.PatternSelectionValidating);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(292, 234);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(217, 13);
            this.label3.TabIndex = 28;
            this.label3.Text = "Reqiured service threshold (no AMOD):";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(292, 258);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(217, 13);
            this.label6.TabIndex = 31;
            this.label6.Text = "Required service C(I+N) ratio (no AMOD):";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(292, 284);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(217, 13);
            this.label7.TabIndex = 34;
            this.label7.Text = "Receiver noise:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(292, 336);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(217, 13);
            this.label9.TabIndex = 40;
            this.label9.Text = "Equivalent receiver noise bandwidth:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _nudReqServThreshold
            // 
            this._nudReqServThreshold.DecimalPlaces = 1;
            this._nudReqServThreshold.Location = new System.Drawing.Point(515, 230);
            this._nudReqServThreshold.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this._nudReqServThreshold.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
            this._nudReqServThreshold.Name = "_nudReqServThreshold";
            this._nudReqServThreshold.Size = new System.Drawing.Size(67, 20);
            this._nudReqServThreshold.TabIndex = 29;
            this._nudReqServThreshold.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidatingThreshold);
            // 
            // _nudReqCIN
            // 
            this._nudReqCIN.DecimalPlaces = 1;
            this._nudReqCIN.Location = new System.Drawing.Point(515, 256);
            this._nudReqCIN.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this._nudReqCIN.Minimum = new decimal(new int[] { 600, 0, 0, -2147418112 });
            this._nudReqCIN.Name = "_nudReqCIN";
            this._nudReqCIN.Size = new System.Drawing.Size(67, 20);
            this._nudReqCIN.TabIndex = 32;
            this._nudReqCIN.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingAntennaControl);
            // 
            // _nudNoiseLevel
            // 
            this._nudNoiseLevel.DecimalPlaces = 1;
            this._nudNoiseLevel.Location = new System.Drawing.Point(515, 282);
            this._nudNoiseLevel.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this._nudNoiseLevel.Minimum = new decimal(new int[] { 10000, 0, 0, -2147483648 });
            this._nudNoiseLevel.Name = "_nudNoiseLevel";
            this._nudNoiseLevel.Size = new System.Drawing.Size(67, 20);
            this._nudNoiseLevel.TabIndex = 35;
            this._nudNoiseLevel.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingAntennaControl);
            // 
            // _nudEquivNoiseBandwidth
            // 
            this._nudEquivNoiseBandwidth.DecimalPlaces = 4;
            this._nudEquivNoiseBandwidth.Location = new System.Drawing.Point(515, 334);
            this._nudEquivNoiseBandwidth.Maximum = new decimal(new int[] { 100000, 0, 0, 65536 });
            this._nudEquivNoiseBandwidth.Minimum = new decimal(new int[] { 1, 0, 0, 262144 });
            this._nudEquivNoiseBandwidth.Name = "_nudEquivNoiseBandwidth";
            this._nudEquivNoiseBandwidth.Size = new System.Drawing.Size(67, 20);
            this._nudEquivNoiseBandwidth.TabIndex = 41;
            this._nudEquivNoiseBandwidth.Value = new decimal(new int[] { 1, 0, 0, 262144 });
            this._nudEquivNoiseBandwidth.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingAntennaControl);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(292, 362);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(217, 13);
            this.label8.TabIndex = 43;
            this.label8.Text = "Receiver filter file code:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _nudFileCode
            // 
            this._nudFileCode.Location = new System.Drawing.Point(515, 360);
            this._nudFileCode.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this._nudFileCode.Name = "_nudFileCode";
            this._nudFileCode.Size = new System.Drawing.Size(67, 20);
            this._nudFileCode.TabIndex = 44;
            this._nudFileCode.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingAntennaControl);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(292, 388);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(217, 13);
            this.label13.TabIndex = 45;
            this.label13.Text = "Adjacent channel rejection:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _nudAdjChannelRej
            // 
            this._nudAdjChannelRej.DecimalPlaces = 1;
            this._nudAdjChannelRej.Location = new System.Drawing.Point(515, 386);
            this._nudAdjChannelRej.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this._nudAdjChannelRej.Name = "_nudAdjChannelRej";
            this._nudAdjChannelRej.Size = new System.Drawing.Size(67, 20);
            this._nudAdjChannelRej.TabIndex = 46;
            this._nudAdjChannelRej.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingAntennaControl);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(292, 414);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(217, 13);
            this.label14.TabIndex = 48;
            this.label14.Text = "Receiver simulcast capture ratio range:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _nudCaptureRatioRange
            // 
            this._nudCaptureRatioRange.DecimalPlaces = 1;
            this._nudCaptureRatioRange.Location = new System.Drawing.Point(515, 412);
            this._nudCaptureRatioRange.Maximum = new decimal(new int[] { 400, 0, 0, 65536 });
            this._nudCaptureRatioRange.Name = "_nudCaptureRatioRange";
            this._nudCaptureRatioRange.Size = new System.Drawing.Size(67, 20);
            this._nudCaptureRatioRange.TabIndex = 49;
            this._nudCaptureRatioRange.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingAntennaControl);
            // 
            // _lblAntGainUnits
            // 
            this._lblAntGainUnits.AutoSize = true;
            this._lblAntGainUnits.Location = new System.Drawing.Point(253, 232);
            this._lblAntGainUnits.Name = "_lblAntGainUnits";
            this._lblAntGainUnits.Size = new System.Drawing.Size(22, 13);
            this._lblAntGainUnits.TabIndex = 13;
            this._lblAntGainUnits.Text = "dBi";
            // 
            // _lblMaxPower
            // 
            this._lblMaxPower.AutoSize = true;
            this._lblMaxPower.Location = new System.Drawing.Point(253, 284);
            this._lblMaxPower.Name = "_lblMaxPower";
            this._lblMaxPower.Size = new System.Drawing.Size(31, 13);
            this._lblMaxPower.TabIndex = 19;
            this._lblMaxPower.Text = "dBW";
            // 
            // _lblMinPower
            // 
            this._lblMinPower.AutoSize = true;
            this._lblMinPower.Location = new System.Drawing.Point(253, 310);
            this._lblMinPower.Name = "_lblMinPower";
            this._lblMinPower.Size = new System.Drawing.Size(31, 13);
            this._lblMinPower.TabIndex = 22;
            this._lblMinPower.Text = "dBW";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(253, 258);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(20, 13);
            this.label15.TabIndex = 16;
            this.label15.Text = "dB";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(253, 336);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(20, 13);
            this.label16.TabIndex = 25;
            this.label16.Text = "dB";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(588, 234);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(39, 13);
            this.label17.TabIndex = 30;
            this.label17.Text = "dBmW";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(588, 258);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(20, 13);
            this.label18.TabIndex = 33;
            this.label18.Text = "dB";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(588, 284);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(39, 13);
            this.label19.TabIndex = 36;
            this.label19.Text = "dBmW";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(588, 310);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(20, 13);
            this.label20.TabIndex = 39;
            this.label20.Text = "dB";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(588, 336);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(29, 13);
            this.label21.TabIndex = 42;
            this.label21.Text = "MHz";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(588, 388);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(20, 13);
            this.label22.TabIndex = 47;
            this.label22.Text = "dB";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(588, 414);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(20, 13);
            this.label23.TabIndex = 50;
            this.label23.Text = "dB";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this._lblMinPower);
            this.groupBox1.Controls.Add(this._lblMaxPower);
            this.groupBox1.Controls.Add(this._lblAntGainUnits);
            this.groupBox1.Controls.Add(this._nudCaptureRatioRange);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this._nudAdjChannelRej);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this._nudFileCode);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this._nudEquivNoiseBandwidth);
            this.groupBox1.Controls.Add(this._nudNoiseLevel);
            this.groupBox1.Controls.Add(this._nudReqCIN);
            this.groupBox1.Controls.Add(this._nudReqServThreshold);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this._rbUseOmniIso);
            this.groupBox1.Controls.Add(this._rbUseAntennaFile);
            this.groupBox1.Controls.Add(this._cbLinkTemplate);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this._lblAntennaHeightUnits);
            this.groupBox1.Controls.Add(this._nudAntennaHeight);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._nudSystemLosses);
            this.groupBox1.Controls.Add(this._nudMinPower);
            this.groupBox1.Controls.Add(this._nudMaxPower);
            this.groupBox1.Controls.Add(this._lblSystemLosses);
            this.groupBox1.Controls.Add(this._lblMinTxPower);
            this.groupBox1.Controls.Add(this._lblMaxTxPower);
            this.groupBox1.Controls.Add(this._nudNoiseFigure);
            this.groupBox1.Controls.Add(this.lblNoiseFigure);
            this.groupBox1.Controls.Add(this._nudCrossPolRejection);
            this.groupBox1.Controls.Add(this.lblXPolRejection);
            this.groupBox1.Controls.Add(this._btnBrowseAntenna);
            this.groupBox1.Controls.Add(this._txtAntennaPatternFilename);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this._nudAntennaGain);
            this.groupBox1.Controls.Add(this._lblAntennaGain);
            this.groupBox1.Controls.Add(this._txtTypeName);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Location = new System.Drawing.Point(12, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(633, 448);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // CPETypeDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(657, 619);
            this.Controls.Add(this._btnCPETypeRemove);
            this.Controls.Add(this._btnCPETypeAdd);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._tbCPETypes);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnOK);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "CPETypeDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CPE Types";
            this.Load += new System.EventHandler(this.CPETypeDlg_Load);
            this._tbCPETypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._CPETypeBindingSource)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudTrafficActivity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudAvgUplinkDataRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudAvgDownlinkDataRate)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._nudAntennaGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudCrossPolRejection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudNoiseFigure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudMaxPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudMinPower)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudSystemLosses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudAntennaHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudReqServThreshold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudReqCIN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudNoiseLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudEquivNoiseBandwidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudFileCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudAdjChannelRej)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nudCaptureRatioRange)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    } // CPETypeDlg
}
