/*
 * Shows a modal dialog for mesh layout settings and turns one XML command string into another. Run
 * parses a SendCommand element, loads its template and CPE type lists and its MeshLayout
 * attributes into the dialog through the public properties, and shows the dialog over the window
 * whose handle the XML carries. The button handlers run validate and record a RETURN_STATE before
 * closing. Run then writes the edited values and the chosen state back into the same XmlDocument
 * and returns it as text. The CheckedChanged handlers keep the snap options consistent: tower/pole
 * snapping excludes street and intersection snapping, and they set which inputs are enabled.
 */
namespace BraleVio
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using ALLATIA.WinUtil;
    using System.Collections.Generic;
    using System.Xml;
    using System.ComponentModel;

    public partial class MeshSystemLayoutDialog : Form
    {
        private string project;
        private string install;
        private string service_area_file;
        private string exclusion_area_file;

        /// <summary>
        /// Set directly by Run, not through a property, and read by the tower/pole checkbox handler
        /// to check that the database file exists.
        /// </summary>
        private string tower_database_path;

        /// <summary>
        /// Each of these fields only caches the last value its property read from or pushed into a
        /// control. The control always holds the live value, so read through the property, not the
        /// field.
        /// </summary>
        private string streets_dir;
        private string mesh_spacing;
        private string rotation;
        private string percentage_excursion;
        private bool snap_to_street;
        private bool snap_to_intersection;
        private bool snap_to_points;
        private bool use_hexagonal_packing;
        private string TxCreationGroup_;
        private string tx_template_index;
        private string CPECreationGroup_;
        private string _CPETypeIndex;
        private string nodes_sharing_backhaul;
        /// <summary>
        /// Starts as ok, the enum's first member. Run sets it to cancel before showing the
        /// dialog, and only the OK and create buttons assign another state.
        /// </summary>
        private RETURN_STATE returnState;

        public RETURN_STATE ReturnState
        {
            get { return returnState; }
            set { this.returnState = value; }
        }

        /// <summary>
        /// Like the accessors below, the getter rereads the control on every call. Setting Checked
        /// raises checkBox_snapToPoints_CheckedChanged, which unchecks the box again if
        /// tower_database_path names no existing file, so that path must be assigned first.
        /// </summary>
        public bool Snap_to_points
        {
            get
            {
                this.snap_to_points = this.checkBox_snapToTowerPoleLocations.Checked;
                return this.snap_to_points;
            }
            set
            {
                this.snap_to_points = value;
                this.checkBox_snapToTowerPoleLocations.Checked = this.snap_to_points;
            }
        }

        public string Project
        {
            get
            {
                return this.project;
            }

            set
            {
                this.project = value;
            }
        }

        public string Install
        {
            get
            {
                return this.install;
            }

            set
            {
                this.install = value;
            }
        }

        /// <summary>
        /// The text getters return trimmed control text, while the setters write the value to the
        /// box unchanged.
        /// </summary>
        public string Service_area_file
        {
            get
            {
                this.service_area_file = this.textBox_serviceAreaPolygon.Text.Trim();
                return this.service_area_file;
            }

            set
            {
                this.service_area_file = value;
                this.textBox_serviceAreaPolygon.Text = this.service_area_file;
            }
        }

        public string Exclusion_area_file
        {
            get
            {
                this.exclusion_area_file = this.textBox_exclusionArea.Text.Trim();
                return this.exclusion_area_file;
            }

            set
            {
                this.exclusion_area_file = value;
                this.textBox_exclusionArea.Text = this.exclusion_area_file;
            }
        }

        public string Streets_dir
        {
            get
            {
                this.streets_dir = this.textBox_snapToStreets.Text.Trim();

                return this.streets_dir;
            }

            set
            {
                this.streets_dir = value;
                this.textBox_snapToStreets.Text = this.streets_dir;
            }
        }

        public string Mesh_spacing
        {
            get
            {
                this.mesh_spacing = this.textBox_nodeSpacing.Text.Trim();
                return this.mesh_spacing;
            }

            set
            {
                this.mesh_spacing = value;
                this.textBox_nodeSpacing.Text = this.mesh_spacing;
            }
        }

        public string Rotation
        {
            get
            {
                this.rotation = this.textBox_orientation.Text.Trim();
                return this.rotation;
            }

            set
            {
                this.rotation = value;
                this.textBox_orientation.Text = this.rotation;
            }
        }

        public string Percentage_excursion
        {
            get
            {
                // Decimal.ToString of the control value, for example "12" when the box shows 12.
                this.percentage_excursion = this.numericUpDown_snapToMaximum.Value.ToString();
                return this.percentage_excursion;
            }

            set
            {
                this.percentage_excursion = value;
                try
                {
                    // "12.7" parses and is truncated to 12. Text that is not a number, or a value
                    // outside the control's range (default 0 to 100 here), throws, and the catch
                    // leaves the previous value.
                    this.numericUpDown_snapToMaximum.Value = (int)float.Parse(this.percentage_excursion.Trim());
                }
                catch { }
            }
        }

        public bool Snap_to_street
        {
            get
            {
                this.snap_to_street = checkBox_snapToStreets.Checked;
                return this.snap_to_street;
            }

            set
            {
                this.snap_to_street = value;
                this.checkBox_snapToStreets.Checked = snap_to_street;
            }
        }

        public bool Snap_to_intersection
        {
            get
            {
                this.snap_to_intersection = checkBox_snapToIntersection.Checked;
                return this.snap_to_intersection;
            }

            set
            {
                this.snap_to_intersection = value;
                this.checkBox_snapToIntersection.Checked = snap_to_intersection;
            }
        }

        /// <summary>
        /// The setter sets both radio buttons explicitly. Each change raises squareChecked or
        /// hexChecked, and these refresh the density label.
        /// </summary>
        public bool Use_Hexagonal_Packing
        {
            get
            {
                this.use_hexagonal_packing = radioButtonHex.Checked;
                return this.use_hexagonal_packing;
            }

            set
            {
                this.use_hexagonal_packing = value;
                this.radioButtonHex.Checked = use_hexagonal_packing;
                this.radioButtonSquare.Checked = !use_hexagonal_packing;
            }
        }

        public string TxCreationGroup
        {
            get
            {
                this.TxCreationGroup_ = this.textBox_txgroup.Text.Trim();
                return this.TxCreationGroup_;
            }

            set
            {
                this.TxCreationGroup_ = value;
                this.textBox_txgroup.Text = this.TxCreationGroup_;
            }
        }

        public string Tx_template_index
        {
            get
            {
                // SelectedIndex is -1 when nothing is selected, so "-1" can be written back to the
                // XML.
                this.tx_template_index = this.comboBox_txTemplate.SelectedIndex.ToString();
                return this.tx_template_index;
            }

            set
            {
                this.tx_template_index = value;
                try
                {
                    // Needs setTemplates to have filled the list first. A non-numeric string or an
                    // index past the last item throws, and the catch leaves the selection
                    // unchanged.
                    int index = int.Parse(this.tx_template_index.Trim());
                    this.comboBox_txTemplate.SelectedIndex = index;
                }
                catch { }
            }
        }

        public string CPECreationGroup
        {
            get
            {
                this.CPECreationGroup_ = this.textBox_cpe_group_backhauls.Text.Trim();
                return this.CPECreationGroup_;
            }

            set
            {
                this.CPECreationGroup_ = value;
                this.textBox_cpe_group_backhauls.Text = this.CPECreationGroup_;
            }
        }

        public string CPETypeIndex
        {
            get
            {
                this._CPETypeIndex = this.comboBox_cpeType.SelectedIndex.ToString();
                return this._CPETypeIndex;
            }

            set
            {
                this._CPETypeIndex = value;
                try
                {
                    int index = 0;
                    // When TryParse fails, index stays 0, which selects the first CPE type. An
                    // empty list makes the assignment throw, and the catch swallows it.
                    int.TryParse(this._CPETypeIndex.Trim(), out index);
                    this.comboBox_cpeType.SelectedIndex = index;
                }
                catch { }
            }
        }

        public string Nodes_sharing_backhaul
        {
            get
            {
                this.nodes_sharing_backhaul = this.textBox_node_per_backhaul.Value.ToString();
                return this.nodes_sharing_backhaul;
            }

            set
            {
                this.nodes_sharing_backhaul = value;
                try
                {
                    // The control's minimum is 1, so "0" throws, and so does "2.5" because
                    // int.Parse rejects it. Either way the box keeps its current value, which
                    // starts at 1.
                    this.textBox_node_per_backhaul.Value = int.Parse(this.nodes_sharing_backhaul);
                }
                catch { }
            }
        }

        public MeshSystemLayoutDialog()
        {
            #region generated_code

            this.InitializeComponent();

            #endregion

            // Validating runs when focus leaves each box. Setting Cancel in these handlers keeps
            // focus in the offending box.
            this.textBox_orientation.Validating += new System.ComponentModel.CancelEventHandler(this.orientationValidatingfunction);
            this.textBox_nodeSpacing.Validating += new CancelEventHandler(this.textBox_nodeSpacing_Validating);
        }

        #region FormEventHandlers

        /// <summary>
        /// Closing only after validate passes means the caller never receives the ok state with
        /// empty required fields.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (!this.validate())
            {
                return;
            }
            this.returnState = RETURN_STATE.ok;
            this.Close();
        }
         
        #region functionForOverride
        /// <summary>
        /// Same flow as OK, but the state written to the XML command is OK_NODE.
        /// </summary>
        private void button_createNodesOnly_Click(object sender, System.EventArgs e)
        {
            if (!this.validate())
            {
                return;
            }
            this.returnState = RETURN_STATE.OK_NODE;
            this.Close();
        }

        /// <summary>
        /// Same flow as OK, but the state written to the XML command is OK_CPE.
        /// </summary>
        private void button_createNodesAndBackhaul_Click(object sender, System.EventArgs e)
        {
            if (!this.validate())
            {
                return;
            }
            this.returnState = RETURN_STATE.OK_CPE;
            this.Close();
        }
        
        #endregion
        /// <summary>
        /// Closing with the window's close box instead leaves the state Run preset, which is also
        /// cancel.
        /// </summary>
        private void button_cancel_Click(object sender, System.EventArgs e)
        {
            this.returnState = RETURN_STATE.cancel;
            this.Close();
        }

        /// <summary>
        /// Adds the items to the end of the list without clearing it first, so a second call would
        /// list each template twice.
        /// </summary>
        public void setTemplates(List<string> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                this.comboBox_txTemplate.Items.Add(list[i]);
            }
        }

        public void SetCPETypes(List<string> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                this.comboBox_cpeType.Items.Add(list[i]);
            }
        }

        /// <summary>
        /// Run writes these member names with ToString into the command attribute, so renaming a
        /// member changes the returned XML.
        /// </summary>
        public enum RETURN_STATE
        {
            ok, OK_NODE, OK_CPE, cancel
        }

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure: it shows a warning,
        /// moves focus to that box, and returns false. The combo boxes and numeric boxes are not
        /// checked here.
        /// </summary>
        private bool validate()
        {
            if (this.textBox_nodeSpacing.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please choose appropriate value for Nominal Node Spacing", "Validation Warning");
                this.textBox_nodeSpacing.Focus();
                return false;
            }

            if (this.textBox_orientation.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please specify value between -360 and 360 degree!", "Validation Warning");
                this.textBox_orientation.Focus();
                return false;
            }

            if (this.textBox_txgroup.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please specify Tx Group to create", "Validation Warning");
                this.textBox_txgroup.Focus();
                return false;
            }

            if (this.textBox_cpe_group_backhauls.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please provide CPE Group for backhauls", "Validation Warning");
                this.textBox_cpe_group_backhauls.Focus();
                return false;
            }

            if (checkBox_snapToStreets.Checked || checkBox_snapToIntersection.Checked)
            {
                try
                {
                    // FileInfo.Directory is the parent folder of the typed path, so
                    // "D:\maps\streets" passes when "D:\maps" exists. Empty text makes the
                    // FileInfo constructor throw, which goes to the catch with the same warning.
                    FileInfo f = new FileInfo(this.textBox_snapToStreets.Text.Trim());
                    if (!f.Directory.Exists || (this.textBox_snapToStreets.Text.Trim().Length == 0))
                    {
                        MessageBox.Show("Please provide appropriate Snap to Streets Dir", "Validation Warning");
                        this.textBox_snapToStreets.Focus();
                        return false;
                    }
                }
                catch
                {
                    MessageBox.Show("Please provide appropriate Snap to Streets Dir", "Validation Warning");
                    this.textBox_snapToStreets.Focus();
                    return false;
                }
            }

            // A service area file is required and must exist. An exclusion file is optional, but
            // if one is named it must exist.
            if (this.textBox_serviceAreaPolygon.Text.Trim().Length != 0)
            {
                FileInfo f = new FileInfo(this.textBox_serviceAreaPolygon.Text.Trim());
                if (!f.Exists)
                {
                    MessageBox.Show("Please provide appropriate Service Area File", "Validation Warning");
                    this.textBox_serviceAreaPolygon.Focus();
                    return false;
                }
            }
            else
            {
                MessageBox.Show("Please provide appropriate Service Area File", "Validation Warning");
                this.textBox_serviceAreaPolygon.Focus();
                return false;
            }

            if (this.textBox_exclusionArea.Text.Trim().Length != 0)
            {
                FileInfo f = new FileInfo(this.textBox_exclusionArea.Text.Trim());
                if (!f.Exists)
                {
                    MessageBox.Show("Please provide appropriate Exclusion Area(s) polygon file", "Validation Warning");
                    this.textBox_exclusionArea.Focus();
                    return false;
                }
            }

            return true;

        }
      

        #endregion

        /// <summary>
        /// Any exception, including a missing element or attribute, which gives a
        /// NullReferenceException, returns the trimmed input joined by ":" with the message, stack
        /// trace and source. A DialogResult of Retry returns "".
        /// </summary>
        public static string Run(string str)
        {
            string txt = str.Trim();
            try
            {
                StringReader sr = new StringReader(txt);
                XmlTextReader reader = new XmlTextReader(sr);
                // With a null resolver, external DTDs and entities are not fetched while the
                // document loads.
                reader.XmlResolver = null;
                XmlDocument doc = new XmlDocument();
                doc.Load(reader);
                reader.Close();
                sr.Close();

                XmlNode root = doc["SendCommand"];
                int handle = int.Parse(root.Attributes["handle"].Value);
                // The command is preset to "cancel", so a cancelled dialog still returns the full
                // document with that command.
                root.Attributes["command"].Value = "cancel";
                string project = root.Attributes["project"].Value;
                string install = root.Attributes["install"].Value;
                XmlNode templateslst = root["Templates"];
                XmlNode cpetypeslist = root["CPETypes"];
                string tower_database_path = root.Attributes["tower_database_path"].Value;
                XmlNode mesh_layout = root["MeshLayout"];
                string service_area_file = mesh_layout.Attributes["service_area_file"].Value;
                
                string exclusion_area_file = mesh_layout.Attributes["exclusion_area_file"].Value;

               
                string streets_dir = mesh_layout.Attributes["streets_dir"].Value;
                string mesh_spacing = mesh_layout.Attributes["mesh_spacing"].Value;
                string rotation = mesh_layout.Attributes["rotation"].Value;
                string percentage_excursion = mesh_layout.Attributes["percentage_excursion"].Value;
                string snap_to_towers_poles = mesh_layout.Attributes["snap_to_towers_poles"].Value;
                string snap_to_street = mesh_layout.Attributes["snap_to_street"].Value;
                string snap_to_intersection = mesh_layout.Attributes["snap_to_intersection"].Value;
                string TxCreationGroup = mesh_layout.Attributes["TxCreationGroup"].Value;
                string tx_template_index = mesh_layout.Attributes["tx_template_index"].Value;
                string CPECreationGroup = mesh_layout.Attributes["CPECreationGroup"].Value;
                string cpe_type_index = mesh_layout.Attributes["cpe_type_index"].Value;
                string nodes_sharing_backhaul= mesh_layout.Attributes["nodes_sharing_backhaul"].Value;
                string use_hexagonal_packing = mesh_layout.Attributes["use_hexagonal_packing"].Value;

                List<string> templates = new List<string>();
                List<string> cpetypes = new List<string>();

                int tCount = templateslst.ChildNodes.Count;
                for (int i = 0; i < tCount; i++)
                {
                    XmlNode t = templateslst.ChildNodes[i];
                    // Each child's first child node supplies the name. A child with no content has
                    // a null FirstChild and sends Run to the error return.
                    templates.Add(t.FirstChild.Value.Trim());
                }

                int ctCount = cpetypeslist.ChildNodes.Count;
                for (int i = 0; i < ctCount; i++)
                {
                    XmlNode ct = cpetypeslist.ChildNodes[i];
                    cpetypes.Add(ct.FirstChild.Value.Trim());
                }

                MeshSystemLayoutDialog d = new MeshSystemLayoutDialog();

                // The lists must be loaded before the index properties below are set, because a
                // SelectedIndex past the end of the list is rejected.
                d.setTemplates(templates);
                d.SetCPETypes(cpetypes);
                d.Install = install;
                d.Project = project;
                d.Service_area_file = service_area_file;
                d.Exclusion_area_file = exclusion_area_file;
                d.Snap_to_intersection = (snap_to_intersection.Trim().ToUpper()=="TRUE");
                d.Use_Hexagonal_Packing = (use_hexagonal_packing.Trim().ToUpper() == "TRUE");
                d.Streets_dir = streets_dir;

                d.Mesh_spacing= mesh_spacing;

                d.Rotation = rotation;
                d.Percentage_excursion = percentage_excursion;
                d.Snap_to_street = (snap_to_street.Trim().ToUpper()=="TRUE");
                d.Snap_to_intersection = (snap_to_intersection.Trim().ToUpper() == "TRUE");

                // Assigned before Snap_to_points because the tower/pole handler reads this path.
                d.tower_database_path = tower_database_path;
                // Set after the street and intersection flags, so the CheckedChanged handler
                // unchecks both when this is true. If the XML has snap_to_street and
                // snap_to_towers_poles both "true" and the file exists, tower snapping wins.
                d.Snap_to_points = ((snap_to_towers_poles.Trim().ToUpper()=="TRUE") && (File.Exists(tower_database_path)));
                d.Use_Hexagonal_Packing = (use_hexagonal_packing.Trim().ToUpper() == "TRUE");
                d.TxCreationGroup = TxCreationGroup;
                d.Tx_template_index = tx_template_index;
                d.CPECreationGroup = CPECreationGroup;
                d.CPETypeIndex = cpe_type_index;
                d.Nodes_sharing_backhaul= nodes_sharing_backhaul;
                // Every exit that does not go through OK or one of the create buttons reports
                // cancel.
                d.ReturnState = RETURN_STATE.cancel;

                // The owner passed to ShowDialog is the caller's window handle wrapped as an
                // IWin32Window. Close on a modal form leaves the DialogResult at Cancel, not
                // Retry, so the XML is returned after every close through the buttons.
                if (d.ShowDialog(new HWNDWrap(new IntPtr(handle))) != DialogResult.Retry)
                {
                    if (d.ReturnState != RETURN_STATE.cancel)
                    {
                        // The XML is rewritten only when the user chose a non-cancel state. Flags
                        // are written as lower-case "true" or "false", while the reads above
                        // accept any case.
                        root.Attributes["command"].Value = d.ReturnState.ToString();
                        mesh_layout.Attributes["service_area_file"].Value = d.Service_area_file;
                        mesh_layout.Attributes["exclusion_area_file"].Value = d.Exclusion_area_file;
                        
                        mesh_layout.Attributes["streets_dir"].Value = d.Streets_dir;
                        mesh_layout.Attributes["mesh_spacing"].Value = d.Mesh_spacing;
                        mesh_layout.Attributes["rotation"].Value = d.Rotation;
                        mesh_layout.Attributes["percentage_excursion"].Value = d.Percentage_excursion;
                        mesh_layout.Attributes["snap_to_towers_poles"].Value = d.Snap_to_points.ToString().ToLower();
                        mesh_layout.Attributes["snap_to_street"].Value = d.Snap_to_street.ToString().ToLower();
                        mesh_layout.Attributes["snap_to_intersection"].Value = d.Snap_to_intersection.ToString().ToLower();
                        mesh_layout.Attributes["use_hexagonal_packing"].Value = d.Use_Hexagonal_Packing.ToString().ToLower();
                        mesh_layout.Attributes["TxCreationGroup"].Value = d.TxCreationGroup;
                        mesh_layout.Attributes["tx_template_index"].Value = d.Tx_template_index;
                        mesh_layout.Attributes["CPECreationGroup"].Value = d.CPECreationGroup;
                        mesh_layout.Attributes["cpe_type_index"].Value = d.CPETypeIndex;
                        mesh_layout.Attributes["nodes_sharing_backhaul"].Value = d.Nodes_sharing_backhaul;
                    }

                    // The document is serialised with its changes, including the command attribute
                    // preset earlier.
                    StringWriter sw = new StringWriter();
                    XmlTextWriter writer = new XmlTextWriter(sw);
                    doc.WriteTo(writer);
                    string rstr = sw.ToString();
                    writer.Close();
                    sw.Close();
                    return rstr;
                }
            }
            catch (Exception ee)
            {
                return txt + ":" + ee.Message + ":" + ee.StackTrace + ":" + ee.Source;
            }

            return "";
        }

        /// <summary>
        /// The tower/pole snap option excludes the street and intersection options. The excursion
        /// box stays enabled while at least one of the three snap options is checked.
        /// </summary>
        private void checkBox_snapToPoints_CheckedChanged(object sender, EventArgs e)
        {
            if (!File.Exists(this.tower_database_path) && ((CheckBox)sender).Checked)
            {
                MessageBox.Show("The tower/poles database path has not been set, or points to a file that no longer exists. To change this, go to Databases -> Towers/Poles.");
                // Unchecking here raises this handler again with Checked false, and that call
                // takes the else branch and updates the excursion box.
                this.checkBox_snapToTowerPoleLocations.Checked = false;
            }
            else
            {
                if (this.checkBox_snapToTowerPoleLocations.Checked)
                {
                    this.numericUpDown_snapToMaximum.Enabled = true;
                    this.checkBox_snapToStreets.Checked = false;
                    this.checkBox_snapToIntersection.Checked = false;
                }
                else
                {
                    if (!this.checkBox_snapToStreets.Checked && !checkBox_snapToIntersection.Checked)
                    {
                        this.numericUpDown_snapToMaximum.Enabled = false;
                    }
                }
            }
                
        }

        /// <summary>
        /// The streets directory box and its Browse button stay enabled while either the street
        /// option or the intersection option is checked, because both use that directory.
        /// </summary>
        private void checkBox_snapToStreets_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox_snapToStreets.Checked)
            {
                this.textBox_snapToStreets.Enabled = true;
                this.button_snapToStreets.Enabled = true;
                this.checkBox_snapToTowerPoleLocations.Checked = false;
                this.numericUpDown_snapToMaximum.Enabled = true;
            }
            else
            {
                if (!this.checkBox_snapToIntersection.Checked)
                {
                    this.textBox_snapToStreets.Enabled = false;
                    this.button_snapToStreets.Enabled = false;
                }

                if (!this.checkBox_snapToTowerPoleLocations.Checked && !checkBox_snapToIntersection.Checked)
                {
                    this.numericUpDown_snapToMaximum.Enabled = false;
                }
                
            }
        }

        /// <summary>
        /// Mirrors the street handler with the two snap options swapped.
        /// </summary>
        private void checkBox_snapToIntersection_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBox_snapToIntersection.Checked)
            {
                this.textBox_snapToStreets.Enabled = true;
                this.button_snapToStreets.Enabled = true;
                this.checkBox_snapToTowerPoleLocations.Checked = false;
                this.numericUpDown_snapToMaximum.Enabled = true;
            }
            else
            {
                if (!this.checkBox_snapToStreets.Checked)
                {
                    this.textBox_snapToStreets.Enabled = false;
                    this.button_snapToStreets.Enabled = false;
                }

                if (!this.checkBox_snapToTowerPoleLocations.Checked && !checkBox_snapToStreets.Checked)
                {
                    this.numericUpDown_snapToMaximum.Enabled = false;
                }

            }
        }

        private void orientationValidatingfunction(object sender, CancelEventArgs ce)
        {
            try
            {
                double orient = 0;
                // Text that does not parse leaves orient at 0, which is in range, so such text
                // passes this check. validate then rejects only empty text.
                double.TryParse(this.textBox_orientation.Text.Trim(), out orient);
                if ((orient <= 360) && (orient >= -360))
                {
                    // Since orient is at least -360, adding 3600 keeps the left operand positive
                    // before the %. For example, -90 becomes 3510 % 360 = 270, and 360 becomes 0.
                    orient = (orient + 3600) % 360;
                }
                else
                {
                    // Out-of-range input such as 400 resets the box to "0.0" and keeps focus
                    // there.
                    ce.Cancel = true;
                    this.textBox_orientation.Text = "0.0";
                }
            }
            catch
            {
                ce.Cancel = true;
                this.textBox_orientation.Text = "0.0";
                MessageBox.Show("Value should be between 360 and -360", "Validation error");
            }
        }

        private void textBox_nodeSpacing_Validating(object sender, CancelEventArgs ce)
        {
            try
            {
                // The parsed value is only a test: empty or non-numeric text throws, and the catch
                // clears the box and keeps focus.
                double spacing = double.Parse(this.textBox_nodeSpacing.Text.Trim());
            }
            catch
            {
                ce.Cancel = true;
                this.textBox_nodeSpacing.Text = "";
                MessageBox.Show("Please type appropriate value", "Validation error");
            }

           
        }

        /// <summary>
        /// Density is 1 / (spacing squared), times sqrt(0.75) for hexagonal packing. For spacing 2:
        /// square gives 1/4 = 0.25, and hex gives 1/(4 × 0.866025) ≈ 0.28868. Text that does not
        /// parse leaves the label unchanged.
        /// </summary>
        private void SetArea()
        {
            try
            {
                double spacing = double.Parse(this.textBox_nodeSpacing.Text.Trim());
                double area = spacing * spacing;
                if (Use_Hexagonal_Packing)
                {
                    
                    area *= 0.866025; // sqrt(0.75)
                }
                double val = 1 / area;
                // "#.0####" drops a zero integer part and keeps one to five decimals, so 0.25
                // shows as ".25".
                label_km_equivalent.Text = val.ToString("#.0####");
            }
            catch { }
        }

        private void square_or_hex_CheckedChanged(object sender, EventArgs e)
        {
            this.SetArea();
        }
        private void textBox_nodeSpacing_TextChanged(object sender, EventArgs e)
        {
            this.SetArea();
        }

        private void textBox_orientation_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The folder browser starts in the project folder, or at the typed directory when its
        /// parent folder exists.
        /// </summary>
        private void button_snapToStreets_Click(object sender, EventArgs e)
        {
            string streets_dir = this.textBox_snapToStreets.Text.Trim();
            folderBrowserDialog1.SelectedPath = this.project;
            if (streets_dir.Length != 0)
            {
                FileInfo f = new FileInfo(streets_dir);
                if (f.Directory.Exists)
                {
                    folderBrowserDialog1.SelectedPath = streets_dir;
                }
            }

            if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
            {
                this.textBox_snapToStreets.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// openFileDialog1 is shared by both Browse buttons, so FileName is reset on every path to
        /// stop a name left by the other box from being suggested. It is prefilled only when the
        /// typed file exists.
        /// </summary>
        private void button_browse_serviceArea_Click(object sender, EventArgs e)
        {
            string area_file = this.textBox_serviceAreaPolygon.Text.Trim();
            this.openFileDialog1.InitialDirectory = this.project;
            if (area_file.Length != 0)
            {
                FileInfo f = new FileInfo(area_file);
                if (f.Directory.Exists)
                {
                    this.openFileDialog1.InitialDirectory = f.Directory.FullName;
                    if (f.Exists)
                    {
                        this.openFileDialog1.FileName = area_file;
                    }
                    else
                    {
                        this.openFileDialog1.FileName = "";
                    }
                }
                else
                {
                    this.openFileDialog1.FileName = "";
                }
            }
            else
            {
                this.openFileDialog1.FileName = "";
            }

            if (this.openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                this.textBox_serviceAreaPolygon.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Same start-folder and file-name rules as the service area browser, but the result goes
        /// into the exclusion box.
        /// </summary>
        private void button_browseExclusionArea_Click(object sender, EventArgs e)
        {
            string area_file = this.textBox_exclusionArea.Text.Trim();
            this.openFileDialog1.InitialDirectory = this.project;
            if (area_file.Length != 0)
            {
                FileInfo f = new FileInfo(area_file);
                if (f.Directory.Exists)
                {
                    this.openFileDialog1.InitialDirectory = f.Directory.FullName;
                    if (f.Exists)
                    {
                        this.openFileDialog1.FileName = area_file;
                    }
                    else
                    {
                        this.openFileDialog1.FileName = "";
                    }
                }
                else
                {
                    this.openFileDialog1.FileName = "";
                }
            }
            else
            {
                this.openFileDialog1.FileName = "";
            }

            if (this.openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                this.textBox_exclusionArea.Text = openFileDialog1.FileName;
            }
        }

        private void squareChecked(object sender, EventArgs e)
        {
            // Setting the other radio button raises its handler, which sets this button to the
            // value it already has. No further change event follows, so the calls stop, though
            // SetArea may run twice.
            this.radioButtonHex.Checked = !this.radioButtonSquare.Checked;
            this.SetArea();
        }

        private void hexChecked(object sender, EventArgs e)
        {
            // Same as squareChecked with the two buttons swapped.
            this.radioButtonSquare.Checked = !this.radioButtonHex.Checked;
            this.SetArea();
        }


    }
}
