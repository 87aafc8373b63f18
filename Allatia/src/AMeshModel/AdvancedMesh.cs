/*
 * A modal Windows Forms dialog that runs a mesh network design workflow over one shared
 * ModelParameters object. The constructor reads the saved configuration selection, builds the
 * controls, loads the model from that configuration's folder, attaches ground-cover attenuation
 * data, and fills the project combo box. Each button opens a child dialog that edits model_params
 * in place. Study runs wrap their work in SetPropSelectionState and EndPropSelectionState calls.
 * The mesh type chooses which panels stay, which setup and run path is taken, and whether the run
 * button is gated by EnableRunLarge. Save writes the model, a style file and the configuration
 * selection, then closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
namespace AMeshModel
{
   #region Using Directives
   using System;
   using System.Drawing;
   using System.Windows.Forms;
   using AMeshModel;
   using ALLATIA.Util;
   using ALLATIA.Util.Help;
   using ALLATIA.WinUtil;
   using ALLATIA.Core;
   using ALLATIA.Core.SmartGrid;
   using System.Xml.Serialization;

   using AutoRouterPlacement;

   public class AdvancedMesh : System.Windows.Forms.Form
   {

      internal static bool HasInstalledModule = true;
      internal static bool standAlone = false;

      #region Constructors

      /// <summary>
      /// MEGA and MEGA_DEMO take the same branches everywhere below. LARGE_SCALE uses the
      /// link-propagation setup, RunMesh, MAX_METER_METER_DISTANCE for sampling, no repeater panel
      /// and no receiver speed control.
      /// </summary>
      public enum AdvancedMeshType { LARGE_SCALE, MEGA, MEGA_DEMO };
      /// <summary>
      /// Set by the full constructor to the negation of LoadModel's result.
      /// </summary>
      internal static bool xml_not_found_at_startup = false;
      /// <summary>
      /// Public mutable statics seeded from DataPath constants. SmartGridDir is the middle segment
      /// used by makeFileInSmartGridDir.
      /// </summary>
      public static string StandardDir = DataPath.STANDARD_SMARTGRID_DIR;
      public static string SmartGridDir = DataPath.SMARTGRID_DIR;

      internal static bool useProcessorCount = true;
      internal static int numberOfThreads = 1;

      /// <summary>
      /// Name of the configuration subfolder under the smart grid directory. It picks the folder
      /// LoadModel reads and Save writes, and the combo box item to select. A leading
      /// "ScalableMesh" disables the setup button.
      /// </summary>
      private string currentConfigurationName;
      /// <summary>
      /// Static, so it is shared by every instance. It is assigned only when the attenuation file
      /// exists; otherwise it keeps its earlier value, null at first. InitRun passes it to both
      /// attenuation lookups.
      /// </summary>
      public static GC_Attenuation gc_atten = null;
      public string gc_atten_file;

      /// <summary>
      /// Replaced as a whole by each LoadModel call; child dialogs mutate the current object in
      /// place.
      /// </summary>
      private ModelParameters model_params;

      private AdvancedMeshType _AdvancedMeshType = AdvancedMeshType.MEGA;

      /// <summary>
      /// Key codes OR-ed together by KeyDown since the last KeyUp.
      /// </summary>
      private System.Windows.Forms.Keys currentKeysPressed = System.Windows.Forms.Keys.None;

      /// <summary>
      /// Replaced by the full constructor's argument and handed to SpecifyEquipmentDlg.
      /// </summary>
      ALLATIA.Core.StudyGridInfo m_StudyGridInfo = new ALLATIA.Core.StudyGridInfo();

      #region Windows Form Designer generated code
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Button save;
      private System.Windows.Forms.Button Cancel;
      private System.Windows.Forms.Button repo_man;
      private System.Windows.Forms.ComboBox cb_folders;
      private System.Windows.Forms.Button butStyleDlg;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.GroupBox groupBox4;
      private Button m_btnHelp;
      private System.Windows.Forms.Button _btnSpecifyEquipment;
      private System.Windows.Forms.Button _btnSelectCandidateRouterLocs;
      private System.Windows.Forms.Button editMetersButton;
      private System.Windows.Forms.Button _btnSampleNodes;
      private System.Windows.Forms.Button _btnSelectCandidateRepeaterLocs;
      private System.Windows.Forms.Button _btnRouterCoverageAnalysis;
      private System.Windows.Forms.Button _btnRunStudies;
      private System.Windows.Forms.Button _btnSetup;
      private System.Windows.Forms.Button _btnCapLimitedStudy;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.GroupBox groupBox2;
      private System.Windows.Forms.GroupBox groupBox3;
      private System.Windows.Forms.GroupBox gbRepeater;
      private System.Windows.Forms.GroupBox installedNetworkGroupBox;
      private System.Windows.Forms.Button installedNetworkButton;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Panel panel2;
      private System.Windows.Forms.Panel autoRouterPanel;
      private System.Windows.Forms.Panel installedNetworkPanel;
      private System.Windows.Forms.Panel repeaterPanel;
      private System.Windows.Forms.Panel panel6;
      private System.Windows.Forms.Panel panel7;
      private System.Windows.Forms.Panel panel4;
      private System.Windows.Forms.Button butSOLNEVAN;
      #endregion

      /// <summary>
      /// Runs only the field initializers. No controls are created and model_params stays null.
      /// </summary>
      public AdvancedMesh(AdvancedMeshType advancedMeshType)
      {
      }


      public string CurrentConfigurationName
      {
         get { return currentConfigurationName; }
         set { currentConfigurationName = value; }
      }

      /// <summary>
      /// Setting this replaces the model without refreshing the button states.
      /// </summary>
      public ModelParameters Model_params
      {
         get { return model_params; }
         set { model_params = value; }
      }


      /// <summary>
      /// Order matters here. The configuration name must be read before LoadModel, which uses it to
      /// choose the folder. InitializeComponent must run before LoadProjectNames fills cb_folders.
      /// LoadModel must run before LoadProjectNames, whose button refresh reads model_params.
      /// in_template_names and in_db_paths are dereferenced, so neither may be null.
      /// </summary>
      public AdvancedMesh(AdvancedMeshType advancedMeshType, string gcatten, string gc_db_directory, int cluttertype, string[] in_template_names, string[] in_group_names, Dictionary<DatabaseTypes, string> in_db_paths,
          ALLATIA.Core.StudyGridInfo studyGridInfo)
      {
         gc_atten_file = gcatten;
         m_StudyGridInfo = studyGridInfo;

         _AdvancedMeshType = advancedMeshType;

         SmartGridConfiguration c = SmartGridConfiguration.ReadFromFile();
         currentConfigurationName = c.ConfigurationName;

         InitializeComponent();
         HWNDForCSharpDlg.LocateDlgOverParent(this);
         xml_not_found_at_startup = !LoadModel();

         model_params.template_names = ToList(in_template_names);
         // Keeps the propagation frequency in line with the model frequency just loaded from XML.
         model_params.propagate.setFrequency(model_params.frequency);

         if (File.Exists(gc_atten_file))
         {
            gc_atten = new GC_Attenuation(gc_atten_file);
            gc_atten.ReadGCAttenFile();
         }

         LoadProjectNames();

         // When SetGCDB reports failure, SetupPropagationOK is called on the model's propagation
         // object.
         bool clutter_attenuation_successful = Propagation.SetGCDB(gc_db_directory, cluttertype, gc_atten_file);
         if (!clutter_attenuation_successful)
         {
            model_params.propagate.SetupPropagationOK();
         }


         // The loaded tower/pole path is overridden only when the caller supplies one.
         if (in_db_paths.ContainsKey(DatabaseTypes.TowerPolesDB))
         {
            model_params.towers_poles_database_path =
                in_db_paths[DatabaseTypes.TowerPolesDB];
         }
      }

      /// <summary>
      /// Lists every subfolder holding an AdvancedMesh.xml, then every such folder one level inside
      /// the scalable mesh directory. numchars removes the base path plus its separator. For
      /// example, base "D:\SG" gives numchars 6, so "D:\SG\P1" becomes "P1" and "D:\SG\X\P2"
      /// becomes "X\P2" when the scalable mesh folder is D:\SG\X.
      /// </summary>
      private void LoadProjectNames()
      {
         List<string> projects = new List<string>();
         string smartGridDir = DataPath.GetSmartGridDir();
         int numchars = smartGridDir.Length + 1;
         string[] subDirs = Directory.GetDirectories(smartGridDir);

         string scalableMeshDir = ScalableMesh.getScalableMeshDirectory();

         foreach (string s in subDirs)
         {
            // Skips the scalable mesh folder itself so its projects are listed only by the second
            // loop, with their folder prefix.
            if (s == scalableMeshDir) continue;
            string file = s + "\\AdvancedMesh.xml";
            if (File.Exists(file))
            {
               string name = s.Substring(numchars);
               projects.Add(name);
            }
         }

         if (Directory.Exists(scalableMeshDir))
         {
            string[] scalableMeshSubDirs = Directory.GetDirectories(scalableMeshDir);
            foreach (string s in scalableMeshSubDirs)
            {
               string file = s + "\\AdvancedMesh.xml";
               if (File.Exists(file))
               {
                  string name = s.Substring(numchars);
                  projects.Add(name);
               }
            }
         }

         this.cb_folders.Items.Clear();
         this.cb_folders.Items.AddRange(projects.ToArray());
         // FindStringExact returns -1 when the name is absent, which leaves nothing selected. When
         // it is found, the raised SelectedIndexChanged sees text equal to
         // currentConfigurationName and reloads nothing.
         this.cb_folders.SelectedIndex =
             this.cb_folders.FindStringExact(currentConfigurationName);
         UpdateScalableMeshButtons();
      }

      /// <summary>
      /// Only the MEGA types are touched; LARGE_SCALE buttons keep their designer state.
      /// EnableRunLarge may also switch the router to point-to-point as a side effect.
      /// </summary>
      private void UpdateScalableMeshButtons()
      {
         if (_AdvancedMeshType == AdvancedMeshType.MEGA || _AdvancedMeshType == AdvancedMeshType.MEGA_DEMO)
         {
            _btnSetup.Enabled = !currentConfigurationName.StartsWith("ScalableMesh");
            _btnRunStudies.Enabled = EnableRunLarge();
         }
      }

      /// <summary>
      /// Returns the flag from ModelParameters.LoadModel. The building height is pushed into the
      /// propagation settings after every load, so callers need not do it.
      /// </summary>
      internal bool LoadModel()
      {
         string directory = getCurrentConfigurationDirectory();
         bool loaded = ModelParameters.LoadModel(out model_params, directory);
         model_params.PutModelBuildingHeightIntoPropagation();
         return loaded;
      }

      /// <summary>
      /// Creates the folder if it is missing, so every path helper built on it has this side
      /// effect. An empty name yields the base directory followed by a backslash.
      /// </summary>
      private string getCurrentConfigurationDirectory()
      {
         string baseDir = DataPath.GetSmartGridDir();
         string config = currentConfigurationName;
         string directory = baseDir + "\\" + config;
         if (!Directory.Exists(directory))
            Directory.CreateDirectory(directory);
         return directory;
      }

      /// <summary>
      /// Rewrites only the first line of an existing, non-empty selection file and keeps the rest.
      /// It never creates the file, and any I/O exception is swallowed.
      /// </summary>
      private void writeCurrentConfigurationToFile()
      {
         string filePath = DataPath.GetSmartGridConfigurationSelectionPath();
         if (File.Exists(filePath))
         {
            try
            {
               string[] allLines = File.ReadAllLines(filePath);
               if (allLines.Length > 0)
               {
                  allLines[0] = currentConfigurationName;
                  File.WriteAllLines(filePath, allLines);
               }
            }
            catch (Exception) { }
         }
      }

      private List<string> ToList(string[] array)
      {
         List<string> list = new List<string>(array.Length);
         for (int i = 0; i < array.Length; ++i)
         {
            list.Add(array[i]);
         }
         return list;
      }

      /// <summary>
      /// Rebuilds both attenuation lookups from the current frequency on every run, so frequency
      /// edits take effect. A fresh MeterTypeList is made only when none were loaded.
      /// </summary>
      private void InitRun()
      {
         MakeReports.GarbageCollect();
         model_params.propagate.gcPassThruLookup = new gcAttenuationLookup(model_params.frequency);

         model_params.propagate.gcPassThruLookup.SetupFromPassThru(gc_atten);

         model_params.propagate.gcClutterLookup = new gcAttenuationLookup(model_params.frequency);
         model_params.propagate.gcClutterLookup.SetupFromClutter(gc_atten);

         if (model_params.meterTypes.Types.Count == 0)
         {
            model_params.meterTypes = new MeterTypeList(5, model_params);
         }
      }

      /// <summary>
      /// Same sequence as RunMesh: enter MESH state, load raw points, InitRun, show the modal
      /// dialog, then leave MESH state.
      /// </summary>
      private void butCapLimitedStudy_Click(object sender, System.EventArgs e)
      {
         model_params.SetPropSelectionState(MeshParams.propagationChoice.MESH);
         model_params.LoadRawModel();
         InitRun();
         CapacityLimitedRouting calcSites = new CapacityLimitedRouting(model_params);
         calcSites.ShowDialog();
         model_params.EndPropSelectionState(MeshParams.propagationChoice.MESH);
      }

      private void RunMesh()
      {
         model_params.SetPropSelectionState(MeshParams.propagationChoice.MESH);
         model_params.LoadRawModel();
         InitRun();

         MeshStudyForm msf = new MeshStudyForm(model_params);
         msf.ShowDialog();

         model_params.EndPropSelectionState(MeshParams.propagationChoice.MESH);
      }


      /// <summary>
      /// Also re-run by the router coverage handler to reapply the type-specific setup. The
      /// installed-network panel is always removed and preexisting points are turned off. Removing
      /// an already removed control has no effect.
      /// </summary>
      private void AdvancedMesh_Load(object sender, System.EventArgs e)
      {
         this.butSOLNEVAN.Visible = false;

         Controls.Remove(installedNetworkPanel);
         model_params.installedNetworkParameters.UsingPreexistingPts = false;
         if (_AdvancedMeshType == AdvancedMeshType.LARGE_SCALE)
         {
            Text = "Large Scale Network Design Process";
            Controls.Remove(repeaterPanel);

            _btnSetup.Text = "Setup Link Propagation";
            model_params.SetPropSelectionState(MeshParams.propagationChoice.MESH);
         }
         else
         {
            Text = "MegaMesh® Network Design Process";
            _btnSetup.Text = "Setup Mesh Studies";
            _btnRunStudies.Size = new System.Drawing.Size(_btnSetup.Size.Width, _btnSetup.Size.Height);
            _btnCapLimitedStudy.Visible = false; // Hiding this until Cap limited algorithm is fixed...
            // MEGA types start in SETUP state; LARGE_SCALE starts in MESH.
            model_params.SetPropSelectionState(MeshParams.propagationChoice.SETUP);
         }

         // Meter types read from their own file replace those deserialized with the model.
         model_params.meterTypes = MeterTypeList.GetMeterTypesFromFile(model_params);
         if (model_params.propagate.prop_model == Propagation.propModel.FromExternal)
         {
            PropagationForm.InitializeFortranforSimplePropCalculationsWrapper();
         }

         string points_file = model_params.getRawPointsFilePath();
         if (ModelParameters.NeedToBumpPtResultsFile(points_file))
         {
            // Maps meterTypeID to antenna height. For a repeated ID, the last meter type wins
            // through the indexer.
            Dictionary<int, float> height_list = new Dictionary<int, float>();
            foreach (AMeshModel.MeterType meter_type in model_params.meterTypes.Types)
               height_list[meter_type.meterTypeID] = (float)(meter_type.antenna_height);
            ModelParameters.BumpResultsFile(points_file, height_list);
            SetupScalableMesh.BumpAllSmartgridFiles(model_params, height_list);
         }

         // Mono sizes an auto-sized form without its top-docked panels' width or its minimum
         // size, so it opens 0 wide: size it as .NET does, to that width and to its panels.
         if (Type.GetType("Mono.Runtime") != null)
         {
            AutoSize = false;
            Size = new Size(MinimumSize.Width, Height - ClientSize.Height + panel4.Bottom);
         }
      }




      #endregion

      #region "Set model global params"

      /// <summary>
      /// Plain concatenation with no separator, so the project directory is expected to end with
      /// one. An empty project directory falls back to the user directory.
      /// </summary>
      internal static string makeFileInProjectDir(string name)
      {
         string projectDir = DataPath.GetProjectDir();
         if (projectDir == "")
         {
            projectDir = DataPath.UserDir;
         }
         return projectDir + name;
      }

      internal static string getProjectDirectory()
      {
         string projectDir = DataPath.GetProjectDir();
         if (projectDir == "")
         {
            projectDir = DataPath.UserDir;
         }
         return projectDir;
      }
      /// <summary>
      /// Result is projectDir + SmartGridDir + "\" + name. For example, projectDir "P\" and
      /// SmartGridDir "S" give "P\S\name".
      /// </summary>
      internal static string makeFileInSmartGridDir(string name)
      {
         string projectDir = DataPath.GetProjectDir();
         if (projectDir == "")
         {
            projectDir = DataPath.UserDir;
         }
         return projectDir + SmartGridDir + "\\" + name;
      }


      #endregion

      #region Event Handlers

      private string getCurrentProjectPath()
      {
         return getCurrentConfigurationDirectory() + "\\AdvancedMesh.xml";
      }
      private string getCurrentProjectStylePath()
      {
         return getCurrentConfigurationDirectory() + "\\styledlg.xml";
      }

      /// <summary>
      /// If model_params.Save fails, the dialog stays open and nothing else is written. A style
      /// file is created only when missing, by loading defaults into obj and saving them. Setting
      /// DialogResult closes the modal form.
      /// </summary>
      private void save_Click(object sender, System.EventArgs e)
      {
         if (!model_params.Save())
         {
            return;
         }
         string style_path = getCurrentProjectStylePath();
         StyleInfoPair obj;
         if (!File.Exists(style_path))
         {
            StyleInfoPair.LoadAction(style_path, out obj);
            StyleInfoPair.SaveAction(style_path, obj);
         }
         SmartGridConfiguration c = new SmartGridConfiguration(currentConfigurationName, model_params.getRawPointsFilePath());
         c.WriteToFile();
         DialogResult = DialogResult.OK;
      }

      /// <summary>
      /// The dialog receives the model's own AutoPlacement object, so its edits land even when it
      /// is cancelled; the assignment stores the same reference back. EnableRunLarge is called only
      /// for its side effect.
      /// </summary>
      private void repo_man_Click(object sender, System.EventArgs e)
      {
         AutoRouterPlacement.AutoPlacement autoPlacement = model_params.auto_placement;

         AutoCollectorPlacement dac = new AutoCollectorPlacement(autoPlacement, model_params);
         if (dac.ShowDialog() == DialogResult.OK)
         {
            // only assignment here...
            model_params.auto_placement = autoPlacement;
         }

         EnableRunLarge();
      }

      /// <summary>
      /// Rejects an empty name, or a name whose folder cannot be created, with the same message.
      /// CreateDirectory succeeds on an existing folder, so duplicates are caught by the XML check.
      /// The current model is serialized into the new project, which becomes current and is written
      /// as the selection.
      /// </summary>
      private bool CreateNewConfiguration(string newConfigName)
      {
         if (newConfigName.Length == 0)
         {
            MessageBox.Show("Please enter a new project name.", "Invalid project name.");
            return false;
         }
         string directory = DataPath.GetSmartGridDir() + "\\" + newConfigName;
         try
         {
            Directory.CreateDirectory(directory);
         }
         catch (Exception)
         {
            MessageBox.Show("Please enter a new project name.", "Invalid project name.");
            return false;
         }

         string path = directory + "\\" + "AdvancedMesh.xml";
         if (File.Exists(path))
         {
            MessageBox.Show("Project already exists.", "Invalid project name.");
            return false;
         }

         // Serialize
         TextWriter writer = new StreamWriter(path);
         XmlSerializer serializer = new XmlSerializer(typeof(ModelParameters));
         serializer.Serialize(writer, model_params);
         writer.Close();

         currentConfigurationName = newConfigName;
         SmartGridConfiguration c = new SmartGridConfiguration(currentConfigurationName, model_params.getRawPointsFilePath());
         c.WriteToFile();
         LoadProjectNames();
         return true;
      }

      /// <summary>
      /// "AllTransmitters", in any case, opens without a prompt. Declining the prompt leaves the
      /// combo box showing the new name while currentConfigurationName and the model stay
      /// unchanged. Buttons are refreshed in both cases.
      /// </summary>
      private void cb_folders_SelectedIndexChanged(object sender, EventArgs e)
      {
         string location = this.cb_folders.Text.Trim();
         //If they change the folder then deal with it
         if (location != currentConfigurationName)
         {
            if (location.ToLower() == "AllTransmitters".ToLower())
            {
               currentConfigurationName = location;
               LoadModel();
            }
            else if (DialogResult.Yes == MessageBox.Show("Do you want to discard the current settings and open the project: " + location + "?",
                                                     "Open old project",
                                                     MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
               currentConfigurationName = location;
               LoadModel();
            }
            this.UpdateScalableMeshButtons();
         }
      }

      /// <summary>
      /// Edits styles in the model's active directory and redraws the map only on OK.
      /// </summary>
      private void butStyleDlg_Click(object sender, EventArgs e)
      {
         string directory = model_params.get_active_directory();
         SGStyleDlg dlg = new SGStyleDlg(directory, true);
         if (dlg.ShowDialog() == DialogResult.OK)
         {
            ModelParameters.RedrawMapWindow();
         }
      }

      private void m_btnHelp_Click(object sender, EventArgs e)
      {
         CSharpHelpEngine.openHelpContents("advancedmesh");
      }


      #endregion

      /// <summary>
      /// Clears UsingMxxFiles when the initial mxx file is absent but never sets it. Without a raw
      /// points file it returns before loading anything. Buttons are refreshed only after OK.
      /// </summary>
      private void SetupMegaMesh()
      {
         string setupBuild_path = model_params.getInitialMxxfile();
         if (!File.Exists(setupBuild_path))
         {
            model_params.UsingMxxFiles = false;
         }

         if (!File.Exists(model_params.getRawPointsFilePath()))
         {
            MessageBox.Show("Please setup a meter points file.");
            return;
         }

         model_params.LoadRawModel();

         DoMeshStudiesDlg smd = new DoMeshStudiesDlg(model_params);
         if (smd.ShowDialog() != DialogResult.OK)
         {
            return;
         }

         UpdateScalableMeshButtons();
      }

      /// <summary>
      /// Checks in order: the sort file exists; mxx files can be initialized or are not in use;
      /// there are at least two transmitters; and each transmitter after index 0 has a scalable
      /// mesh subfolder named by its sectorName. For transmitters [T0, A, B], folders {A, B, C}
      /// pass and {A} fails. Matching is case-sensitive. The point-to-point router switch is set
      /// even when a later check fails.
      /// </summary>
      private bool EnableRunLarge()
      {
         if (!File.Exists(ScalableMesh.getSortFilePath())) return false;

         if (!model_params.CanInitMxx()) // we have no mxx files
         {
            if (model_params.UsingMxxFiles) return false;
            model_params.scaleableMeshControl.UsePointToPointForRouter = true;
         }

         IReadOnlyList<TransmitterData> transmitters = model_params.GetTransmitters();
         if (transmitters.Count <= 1)
            return false;

         List<string> transmitterHubPids = new List<string>(transmitters.Count - 1);
         for (int i = 1; i < transmitters.Count; ++i)
         {
            transmitterHubPids.Add(transmitters[i].sectorName);
         }

         string scalableMeshDir = SetupScalableMesh.GetScalableMeshDirectory();
         if (!Directory.Exists(scalableMeshDir)) return false;

         List<string> meterDirs = new List<string>(Directory.GetDirectories(scalableMeshDir));
         List<string> meterPids = new List<string>();
         foreach (string meterDir in meterDirs)
         {
            meterPids.Add(Path.GetFileName(meterDir));
         }

         bool missing = false;
         foreach (string pid in transmitterHubPids)
         {
            if (!meterPids.Contains(pid))
            {
               missing = true; break;
            }
         }

         if (missing)
         {
            return false;
         }

         return true;
      }

      private void RunLarge()
      {
         RunViewer(model_params);
      }

      /// <summary>
      /// The RUN state is entered before the mxx check. The early return skips
      /// EndPropSelectionState, which runs only after the viewer closes. Returns true only for an
      /// OK result.
      /// </summary>
      private static bool RunViewer(ModelParameters model_params)
      {
         model_params.SetPropSelectionState(MeshParams.propagationChoice.RUN);

         if (!model_params.CanInitMxx() && model_params.UsingMxxFiles)
         {
            MessageBox.Show("Can not initialize mxx file, please setup properly");
            return false;
         }


         bool has_mxx_file = model_params.LoadRawModel();

         Viewer view = new Viewer(model_params);
         DialogResult d = view.ShowDialog();

         bool result = (d == DialogResult.OK);

         model_params.EndPropSelectionState(MeshParams.propagationChoice.RUN);

         return result;
      }


      /// <summary>
      /// On any result other than OK, edits made in the spreadsheet mark the model as altered and
      /// the buttons are not refreshed.
      /// </summary>
      private void _btnSpecifyEquipment_Click(object sender, System.EventArgs e)
      {
         bool bShowReceiverSpeedControl = true;
         if ((_AdvancedMeshType == AdvancedMeshType.LARGE_SCALE))
         {
            bShowReceiverSpeedControl = false;
         }

         SpecifyEquipmentDlg sed = new SpecifyEquipmentDlg(model_params, m_StudyGridInfo, bShowReceiverSpeedControl);
         DialogResult d = sed.ShowDialog();
         if (d != DialogResult.OK)
         {
            if (sed.wasFiddled)
               model_params.ModelWasAlteredInSpreadsheet = true;
            return;
         }
         UpdateScalableMeshButtons();
      }

      /// <summary>
      /// Edits a copy of auto_placement and commits it only on OK, so Cancel discards the changes.
      /// </summary>
      private void _btnSelectCandidateRouterLocs_Click(object sender, System.EventArgs e)
      {

         string towers_poles_db_path = model_params.towers_poles_database_path;

         AutoSelectionSetup autosetup =
             new AutoSelectionSetup(
                 false,
                 model_params.getRawPointsFilePath(),
                 model_params.template_names,
                 towers_poles_db_path);

         AutoRouterPlacement.AutoPlacement autoPlacement = new AutoRouterPlacement.AutoPlacement(model_params.auto_placement);
         SelectCandidateLocationsDlg cand_sites = new SelectCandidateLocationsDlg(autosetup, autoPlacement);
         if (DialogResult.OK == cand_sites.ShowDialog())
         {
            model_params.auto_placement = autoPlacement;
         }
      }

      /// <summary>
      /// The distance handed to updatePriorCalcExternal depends on the mesh type. The CPE copy is
      /// committed only on OK.
      /// </summary>
      private void _btnSampleNodes_Click(object sender, System.EventArgs e)
      {
         if (_AdvancedMeshType == AdvancedMeshType.LARGE_SCALE)
         {
            model_params.updatePriorCalcExternal(model_params.MAX_METER_METER_DISTANCE);
         }
         else
         {
            model_params.updatePriorCalcExternal(model_params.scalableMeshData.hopDistanceKM_1);
         }

         DefaultCPE cpe = new DefaultCPE(model_params.auto_placement.defaultCPE);
         SelectSampleNodesDlg sampleDlg = new SelectSampleNodesDlg(cpe, model_params);
         if (DialogResult.OK == sampleDlg.ShowDialog())
         {
            model_params.auto_placement.defaultCPE = cpe;
         }
      }

      private void _btnRunStudies_Click(object sender, System.EventArgs e)
      {
         if (_AdvancedMeshType == AdvancedMeshType.MEGA || _AdvancedMeshType == AdvancedMeshType.MEGA_DEMO)
         {
            RunLarge();
         }
         else
         {
            RunMesh();
         }
      }

      /// <summary>
      /// Null-safe; true only when a path manager exists and its cache has at least one element.
      /// </summary>
      private static bool isCacheInUse(ModelParameters model)
      {
         if (model.pathManager == null)
            return false;
         if (model.pathManager.theCache == null)
            return false;
         return model.pathManager.theCache.Length > 0;
      }

      private void editMetersButton_Click(object sender, EventArgs e)
      {
         model_params.RunNewMetersSpreadsheet();
         UpdateScalableMeshButtons();
      }

      /// <summary>
      /// Blocks the UI thread in the native call while the form is disabled. Afterwards the model
      /// is reset and the Load handler is re-run to reapply the type-specific setup and meter
      /// types. The transmitter list is then rebuilt, with mxx verification and a cache reset when
      /// a path manager exists.
      /// </summary>
      private void _btnRouterCoverageAnalysis_Click(object sender, EventArgs e)
      {
         this.Enabled = false;

         AdvancedMesh.RunAllAreaStudies();

         this.Enabled = true;

         model_params.Reset();

         string directory = model_params.getInitialMxxfile();

         this.AdvancedMesh_Load(sender, e);
         if (model_params.pathManager != null)
         {

            if (model_params.NeedToVerifyMxx())
            {
               model_params.pathManager.VerifyTxGroupAndMxx(false, true);
            }
            model_params.InitTxDataList(true);
            model_params.pathManager.TheCacheNeedsToBeResetDueToMxxFileChanges();
         }
         else
         {
            model_params.InitTxDataList(true);
         }

         UpdateScalableMeshButtons();
      }

      /// <summary>
      /// The dialog edits a clone, so declining leaves model.propagate unchanged. Raw points are
      /// loaded into the original before the dialog opens. On OK or Yes, the clone's propagation
      /// and the dialog's choices are copied back and MESH state is ended; _btnSetup_Click ends it
      /// again afterwards.
      /// </summary>
      private void RunThePropModelDialog(ModelParameters model)
      {
         ManagedPropagation mp = new ManagedPropagation(model);

         model.SetPropSelectionState(MeshParams.propagationChoice.MESH);
         ModelParameters temp = model.CloneModelParameters();
         List<PtResult> r;
         model.getRawPtsFromFileAsPtResults(out r);
         model.SetRawPoints(r);
         PreparePropagation p = new PreparePropagation(mp, temp, false, true, true);
         //use smart prop button was hit.
         DialogResult d = p.ShowDialog();
         if ((d == DialogResult.Yes) || (d == DialogResult.OK))
         {
            model.propagate = temp.propagate;
            model.propagate.getTMDirect = p.GetTMDirect();
            model.propagate.selected_tx_group = p.GetSelectedTXGroup();
            model.propagate.initial_sector_range = p.GetSectorRange();
            model.selectedTxGroup = p.GetSelectedTXGroup();
            model.EndPropSelectionState(MeshParams.propagationChoice.MESH);
         }
      }

      private void _btnSetup_Click(object sender, EventArgs e)
      {
         if (_AdvancedMeshType == AdvancedMeshType.MEGA || _AdvancedMeshType == AdvancedMeshType.MEGA_DEMO)
         {
            SetupMegaMesh();
         }
         else
         {
            // Mxx use is decided afresh from whether the files can be initialized.
            model_params.UsingMxxFiles = model_params.CanInitMxx();
            model_params.SetPropSelectionState(MeshParams.propagationChoice.MESH);

            model_params.propagate.setFrequency(model_params.frequency);

            RunThePropModelDialog(model_params);

            // Set again because the dialog may have replaced propagate with the clone's object.
            model_params.propagate.setFrequency(model_params.frequency);

            model_params.EndPropSelectionState(MeshParams.propagationChoice.MESH);
         }
      }

      /// <summary>
      /// Acts only for MEGA types. The dialog gets the current controls object and its result is
      /// ignored.
      /// </summary>
      private void _btnSelectCandidateRepeaterLocs_Click(object sender, EventArgs e)
      {
         if (_AdvancedMeshType == AdvancedMeshType.MEGA || _AdvancedMeshType == AdvancedMeshType.MEGA_DEMO)
         {
            LargeScaleMeshControls oldLargeScaleMeshControls = model_params.scaleableMeshControl;

            RepeaterFileSetup rfs = new RepeaterFileSetup(model_params, oldLargeScaleMeshControls);

            rfs.ShowDialog();
         }
      }

      /// <summary>
      /// The installed network is saved only on OK; EnableRunLarge is then re-run for its side
      /// effect.
      /// </summary>
      private void installedNetworkButton_Click(object sender, EventArgs e)
      {
         InstalledNetwork installedNetwork = new InstalledNetwork(model_params);

         InstalledNetworkDlg dlg = new InstalledNetworkDlg(installedNetwork);
         if (dlg.ShowDialog() == DialogResult.OK)
         {
            installedNetwork.Save();
         }
         EnableRunLarge();
      }

      private void label1_Click(object sender, EventArgs e)
      {
      }

      /// <summary>
      /// KeyPreview makes the form see keys before its controls. The tools dialog opens only when
      /// Apps is the only key pressed since the last KeyUp.
      /// </summary>
      private void AdvancedMesh_KeyDown(object sender, KeyEventArgs e)
      {
         currentKeysPressed |= e.KeyCode;
         if (currentKeysPressed == (Keys.Apps))
         {
            AMeshModel.Tools.MeshTools mt = new AMeshModel.Tools.MeshTools(model_params);
            mt.ShowDialog();
            currentKeysPressed = Keys.None;
         }
      }

      /// <summary>
      /// Releasing any key clears the whole accumulated set.
      /// </summary>
      private void AdvancedMesh_KeyUp(object sender, KeyEventArgs e)
      {
         currentKeysPressed = Keys.None;
      }

      /// <summary>
      /// Load hides this button, but the handler stays wired.
      /// </summary>
      private void butTMHRP_Click(object sender, EventArgs e)
      {
         AMeshModel.SOLNEVAN.SOLNEVANForm solnevan = new AMeshModel.SOLNEVAN.SOLNEVANForm(model_params);
         solnevan.ShowDialog();
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.save = new System.Windows.Forms.Button();
         this.Cancel = new System.Windows.Forms.Button();
         this.repo_man = new System.Windows.Forms.Button();
         this.cb_folders = new System.Windows.Forms.ComboBox();
         this.butStyleDlg = new System.Windows.Forms.Button();
         this.label1 = new System.Windows.Forms.Label();
         this._btnSampleNodes = new System.Windows.Forms.Button();
         this._btnSelectCandidateRouterLocs = new System.Windows.Forms.Button();
         this.groupBox4 = new System.Windows.Forms.GroupBox();
         this.m_btnHelp = new System.Windows.Forms.Button();
         this._btnSpecifyEquipment = new System.Windows.Forms.Button();
         this._btnSelectCandidateRepeaterLocs = new System.Windows.Forms.Button();
         this.editMetersButton = new System.Windows.Forms.Button();
         this._btnRouterCoverageAnalysis = new System.Windows.Forms.Button();
         this._btnRunStudies = new System.Windows.Forms.Button();
         this._btnSetup = new System.Windows.Forms.Button();
         this._btnCapLimitedStudy = new System.Windows.Forms.Button();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.groupBox2 = new System.Windows.Forms.GroupBox();
         this.groupBox3 = new System.Windows.Forms.GroupBox();
         this.gbRepeater = new System.Windows.Forms.GroupBox();
         this.installedNetworkGroupBox = new System.Windows.Forms.GroupBox();
         this.installedNetworkButton = new System.Windows.Forms.Button();
         this.panel1 = new System.Windows.Forms.Panel();
         this.panel2 = new System.Windows.Forms.Panel();
         this.autoRouterPanel = new System.Windows.Forms.Panel();
         this.installedNetworkPanel = new System.Windows.Forms.Panel();
         this.repeaterPanel = new System.Windows.Forms.Panel();
         this.panel6 = new System.Windows.Forms.Panel();
         this.panel7 = new System.Windows.Forms.Panel();
         this.panel4 = new System.Windows.Forms.Panel();
         this.butSOLNEVAN = new System.Windows.Forms.Button();
         this.groupBox4.SuspendLayout();
         this.groupBox1.SuspendLayout();
         this.groupBox2.SuspendLayout();
         this.groupBox3.SuspendLayout();
         this.gbRepeater.SuspendLayout();
         this.installedNetworkGroupBox.SuspendLayout();
         this.panel1.SuspendLayout();
         this.panel2.SuspendLayout();
         this.autoRouterPanel.SuspendLayout();
         this.installedNetworkPanel.SuspendLayout();
         this.repeaterPanel.SuspendLayout();
         this.panel6.SuspendLayout();
         this.panel7.SuspendLayout();
         this.panel4.SuspendLayout();
         this.SuspendLayout();
         // 
         // save
         // 
         this.save.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.save.Location = new System.Drawing.Point(136, 8);
         this.save.Name = "save";
         this.save.Size = new System.Drawing.Size(71, 23);
         this.save.TabIndex = 26;
         this.save.Text = "Save";
         this.save.UseVisualStyleBackColor = true;
         this.save.Click += new System.EventHandler(this.save_Click);
         // 
         // Cancel
         // 
         this.Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.Cancel.CausesValidation = false;
         this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.Cancel.Location = new System.Drawing.Point(213, 8);
         this.Cancel.Name = "Cancel";
         this.Cancel.Size = new System.Drawing.Size(71, 23);
         this.Cancel.TabIndex = 27;
         this.Cancel.Text = "Cancel";
         this.Cancel.UseVisualStyleBackColor = true;
         // 
         // repo_man
         // 
         this.repo_man.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this.repo_man.Location = new System.Drawing.Point(22, 77);
         this.repo_man.Name = "repo_man";
         this.repo_man.Size = new System.Drawing.Size(312, 23);
         this.repo_man.TabIndex = 25;
         this.repo_man.Text = "Automatically Calculate Router Locations";
         this.repo_man.UseVisualStyleBackColor = true;
         this.repo_man.Click += new System.EventHandler(this.repo_man_Click);
         // 
         // cb_folders
         // 
         this.cb_folders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.cb_folders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.cb_folders.FormattingEnabled = true;
         this.cb_folders.Location = new System.Drawing.Point(125, 12);
         this.cb_folders.Name = "cb_folders";
         this.cb_folders.Size = new System.Drawing.Size(240, 21);
         this.cb_folders.TabIndex = 1;
         this.cb_folders.SelectedIndexChanged += new System.EventHandler(this.cb_folders_SelectedIndexChanged);
         // 
         // butStyleDlg
         // 
         this.butStyleDlg.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this.butStyleDlg.Location = new System.Drawing.Point(22, 19);
         this.butStyleDlg.Name = "butStyleDlg";
         this.butStyleDlg.Size = new System.Drawing.Size(312, 23);
         this.butStyleDlg.TabIndex = 23;
         this.butStyleDlg.Text = "Display Options";
         this.butStyleDlg.UseVisualStyleBackColor = true;
         this.butStyleDlg.Click += new System.EventHandler(this.butStyleDlg_Click);
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.Location = new System.Drawing.Point(14, 15);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(101, 13);
         this.label1.TabIndex = 0;
         this.label1.Text = "Mesh Configuration:";
         this.label1.Click += new System.EventHandler(this.label1_Click);
         // 
         // _btnSampleNodes
         // 
         this._btnSampleNodes.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this._btnSampleNodes.Location = new System.Drawing.Point(22, 48);
         this._btnSampleNodes.Name = "_btnSampleNodes";
         this._btnSampleNodes.Size = new System.Drawing.Size(312, 23);
         this._btnSampleNodes.TabIndex = 27;
         this._btnSampleNodes.Text = "Select Small Cell/Meter Cluster Sample Nodes";
         this._btnSampleNodes.UseVisualStyleBackColor = true;
         this._btnSampleNodes.Click += new System.EventHandler(this._btnSampleNodes_Click);
         // 
         // _btnSelectCandidateRouterLocs
         // 
         this._btnSelectCandidateRouterLocs.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
         this._btnSelectCandidateRouterLocs.Location = new System.Drawing.Point(22, 19);
         this._btnSelectCandidateRouterLocs.Name = "_btnSelectCandidateRouterLocs";
         this._btnSelectCandidateRouterLocs.Size = new System.Drawing.Size(312, 23);
         this._btnSelectCandidateRouterLocs.TabIndex = 26;
         this._btnSelectCandidateRouterLocs.Text = "Select Candidate Router Locations";
         this._btnSelectCandidateRouterLocs.UseVisualStyleBackColor = true;
         this._btnSelectCandidateRouterLocs.Click += new System.EventHandler(this._btnSelectCandidateRouterLocs_Click);
         // 
         // groupBox4
         // 
         this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
         this.groupBox4.Controls.Add(this.butStyleDlg);
         this.groupBox4.Location = new System.Drawing.Point(12, 6);
         this.groupBox4.Name = "groupBox4";
         this.groupBox4.Size = new System.Drawing.Size(353, 50);
         this.groupBox4.TabIndex = 30;
         this.groupBox4.TabStop = false;
         this.groupBox4.Text = "Appearance";
         // 
         // m_btnHelp
         // 
         this.m_btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.m_btnHelp.Location = new System.Drawing.Point(290, 8);
         this.m_btnHelp.Name = "m_btnHelp";
         this.m_btnHelp.Size = new System.Drawing.Size(75, 23);
         this.m_btnHelp.TabIndex = 31;
         this.m_btnHelp.Text = "Help";
         this.m_btnHelp.UseVisualStyleBackColor = true;
         this.m_btnHelp.Click += new System.EventHandler(this.m_btnHelp_Click);
         // 
         // _btnSpecifyEquipment
         // 
         this._btnSpecifyEquipment.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._btnSpecifyEquipment.Location = new System.Drawing.Point(22, 19);
         this._btnSpecifyEquipment.Name = "_btnSpecifyEquipment";
         this._btnSpecifyEquipment.Size = new System.Drawing.Size(312, 23);
         this._btnSpecifyEquipment.TabIndex = 4;
         this._btnSpecifyEquipment.Text = "Specify Small Cell/Meter Equipment";
         this._btnSpecifyEquipment.UseVisualStyleBackColor = true;
         this._btnSpecifyEquipment.Click += new System.EventHandler(this._btnSpecifyEquipment_Click);
         // 
         // _btnSelectCandidateRepeaterLocs
         // 
         this._btnSelectCandidateRepeaterLocs.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._btnSelectCandidateRepeaterLocs.Location = new System.Drawing.Point(22, 19);
         this._btnSelectCandidateRepeaterLocs.Name = "_btnSelectCandidateRepeaterLocs";
         this._btnSelectCandidateRepeaterLocs.Size = new System.Drawing.Size(312, 23);
         this._btnSelectCandidateRepeaterLocs.TabIndex = 34;
         this._btnSelectCandidateRepeaterLocs.Text = "Repeater Options";
         this._btnSelectCandidateRepeaterLocs.UseVisualStyleBackColor = true;
         this._btnSelectCandidateRepeaterLocs.Click += new System.EventHandler(this._btnSelectCandidateRepeaterLocs_Click);
         // 
         // editMetersButton
         // 
         this.editMetersButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this.editMetersButton.Location = new System.Drawing.Point(22, 48);
         this.editMetersButton.Name = "editMetersButton";
         this.editMetersButton.Size = new System.Drawing.Size(312, 23);
         this.editMetersButton.TabIndex = 34;
         this.editMetersButton.Text = "Edit Meters";
         this.editMetersButton.UseVisualStyleBackColor = true;
         this.editMetersButton.Click += new System.EventHandler(this.editMetersButton_Click);
         // 
         // _btnRouterCoverageAnalysis
         // 
         this._btnRouterCoverageAnalysis.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._btnRouterCoverageAnalysis.Location = new System.Drawing.Point(22, 19);
         this._btnRouterCoverageAnalysis.Name = "_btnRouterCoverageAnalysis";
         this._btnRouterCoverageAnalysis.Size = new System.Drawing.Size(312, 23);
         this._btnRouterCoverageAnalysis.TabIndex = 35;
         this._btnRouterCoverageAnalysis.Text = "Router Coverage Analysis";
         this._btnRouterCoverageAnalysis.UseVisualStyleBackColor = true;
         this._btnRouterCoverageAnalysis.Click += new System.EventHandler(this._btnRouterCoverageAnalysis_Click);
         // 
         // _btnRunStudies
         // 
         this._btnRunStudies.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._btnRunStudies.Location = new System.Drawing.Point(22, 77);
         this._btnRunStudies.Name = "_btnRunStudies";
         this._btnRunStudies.Size = new System.Drawing.Size(154, 23);
         this._btnRunStudies.TabIndex = 36;
         this._btnRunStudies.Text = "Run Mesh Studies";
         this._btnRunStudies.UseVisualStyleBackColor = true;
         this._btnRunStudies.Click += new System.EventHandler(this._btnRunStudies_Click);
         // 
         // _btnSetup
         // 
         this._btnSetup.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._btnSetup.Location = new System.Drawing.Point(22, 48);
         this._btnSetup.Name = "_btnSetup";
         this._btnSetup.Size = new System.Drawing.Size(312, 23);
         this._btnSetup.TabIndex = 38;
         this._btnSetup.Text = "Setup";
         this._btnSetup.UseVisualStyleBackColor = true;
         this._btnSetup.Click += new System.EventHandler(this._btnSetup_Click);
         // 
         // _btnCapLimitedStudy
         // 
         this._btnCapLimitedStudy.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this._btnCapLimitedStudy.Location = new System.Drawing.Point(182, 77);
         this._btnCapLimitedStudy.Name = "_btnCapLimitedStudy";
         this._btnCapLimitedStudy.Size = new System.Drawing.Size(152, 23);
         this._btnCapLimitedStudy.TabIndex = 39;
         this._btnCapLimitedStudy.Text = "Run Capacity Limited Study";
         this._btnCapLimitedStudy.UseVisualStyleBackColor = true;
         this._btnCapLimitedStudy.Click += new System.EventHandler(this.butCapLimitedStudy_Click);
         // 
         // groupBox1
         // 
         this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.groupBox1.Controls.Add(this._btnSpecifyEquipment);
         this.groupBox1.Controls.Add(this.editMetersButton);
         this.groupBox1.Location = new System.Drawing.Point(12, 6);
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size(353, 79);
         this.groupBox1.TabIndex = 40;
         this.groupBox1.TabStop = false;
         this.groupBox1.Text = "Set Up Meters and Meter Types";
         // 
         // groupBox2
         // 
         this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.groupBox2.Controls.Add(this._btnSelectCandidateRouterLocs);
         this.groupBox2.Controls.Add(this._btnSampleNodes);
         this.groupBox2.Controls.Add(this.repo_man);
         this.groupBox2.Location = new System.Drawing.Point(12, 6);
         this.groupBox2.Name = "groupBox2";
         this.groupBox2.Size = new System.Drawing.Size(353, 110);
         this.groupBox2.TabIndex = 41;
         this.groupBox2.TabStop = false;
         this.groupBox2.Text = "Automated Router Planning";
         // 
         // groupBox3
         // 
         this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.groupBox3.Controls.Add(this._btnRouterCoverageAnalysis);
         this.groupBox3.Controls.Add(this._btnSetup);
         this.groupBox3.Controls.Add(this._btnCapLimitedStudy);
         this.groupBox3.Controls.Add(this._btnRunStudies);
         this.groupBox3.Location = new System.Drawing.Point(12, 6);
         this.groupBox3.Name = "groupBox3";
         this.groupBox3.Size = new System.Drawing.Size(353, 109);
         this.groupBox3.TabIndex = 42;
         this.groupBox3.TabStop = false;
         this.groupBox3.Text = "Run Studies";
         // 
         // gbRepeater
         // 
         this.gbRepeater.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.gbRepeater.Controls.Add(this._btnSelectCandidateRepeaterLocs);
         this.gbRepeater.Location = new System.Drawing.Point(12, 6);
         this.gbRepeater.Name = "gbRepeater";
         this.gbRepeater.Size = new System.Drawing.Size(353, 50);
         this.gbRepeater.TabIndex = 43;
         this.gbRepeater.TabStop = false;
         this.gbRepeater.Text = "Set Up Repeaters";
         // 
         // installedNetworkGroupBox
         // 
         this.installedNetworkGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.installedNetworkGroupBox.Controls.Add(this.installedNetworkButton);
         this.installedNetworkGroupBox.Location = new System.Drawing.Point(12, 6);
         this.installedNetworkGroupBox.Name = "installedNetworkGroupBox";
         this.installedNetworkGroupBox.Size = new System.Drawing.Size(353, 50);
         this.installedNetworkGroupBox.TabIndex = 44;
         this.installedNetworkGroupBox.TabStop = false;
         this.installedNetworkGroupBox.Text = "Set Up Installed Network";
         // 
         // installedNetworkButton
         // 
         this.installedNetworkButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
         this.installedNetworkButton.Location = new System.Drawing.Point(22, 19);
         this.installedNetworkButton.Name = "installedNetworkButton";
         this.installedNetworkButton.Size = new System.Drawing.Size(312, 23);
         this.installedNetworkButton.TabIndex = 4;
         this.installedNetworkButton.Text = "Specify Installed Routers and Small Cell/Meters";
         this.installedNetworkButton.UseVisualStyleBackColor = true;
         this.installedNetworkButton.Click += new System.EventHandler(this.installedNetworkButton_Click);
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.label1);
         this.panel1.Controls.Add(this.cb_folders);
         this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
         this.panel1.Location = new System.Drawing.Point(0, 0);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(377, 42);
         this.panel1.TabIndex = 45;
         // 
         // panel2
         // 
         this.panel2.Controls.Add(this.groupBox1);
         this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
         this.panel2.Location = new System.Drawing.Point(0, 42);
         this.panel2.Name = "panel2";
         this.panel2.Size = new System.Drawing.Size(377, 88);
         this.panel2.TabIndex = 46;
         // 
         // autoRouterPanel
         // 
         this.autoRouterPanel.Controls.Add(this.groupBox2);
         this.autoRouterPanel.Dock = System.Windows.Forms.DockStyle.Top;
         this.autoRouterPanel.Location = new System.Drawing.Point(0, 130);
         this.autoRouterPanel.Name = "autoRouterPanel";
         this.autoRouterPanel.Size = new System.Drawing.Size(377, 119);
         this.autoRouterPanel.TabIndex = 47;
         // 
         // installedNetworkPanel
         // 
         this.installedNetworkPanel.Controls.Add(this.installedNetworkGroupBox);
         this.installedNetworkPanel.Dock = System.Windows.Forms.DockStyle.Top;
         this.installedNetworkPanel.Location = new System.Drawing.Point(0, 249);
         this.installedNetworkPanel.Name = "installedNetworkPanel";
         this.installedNetworkPanel.Size = new System.Drawing.Size(377, 59);
         this.installedNetworkPanel.TabIndex = 48;
         // 
         // repeaterPanel
         // 
         this.repeaterPanel.Controls.Add(this.gbRepeater);
         this.repeaterPanel.Dock = System.Windows.Forms.DockStyle.Top;
         this.repeaterPanel.Location = new System.Drawing.Point(0, 308);
         this.repeaterPanel.Name = "repeaterPanel";
         this.repeaterPanel.Size = new System.Drawing.Size(377, 59);
         this.repeaterPanel.TabIndex = 49;
         // 
         // panel6
         // 
         this.panel6.Controls.Add(this.groupBox3);
         this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
         this.panel6.Location = new System.Drawing.Point(0, 367);
         this.panel6.Name = "panel6";
         this.panel6.Size = new System.Drawing.Size(377, 119);
         this.panel6.TabIndex = 50;
         // 
         // panel7
         // 
         this.panel7.Controls.Add(this.groupBox4);
         this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
         this.panel7.Location = new System.Drawing.Point(0, 486);
         this.panel7.Name = "panel7";
         this.panel7.Size = new System.Drawing.Size(377, 59);
         this.panel7.TabIndex = 51;
         // 
         // panel4
         // 
         this.panel4.Controls.Add(this.butSOLNEVAN);
         this.panel4.Controls.Add(this.save);
         this.panel4.Controls.Add(this.Cancel);
         this.panel4.Controls.Add(this.m_btnHelp);
         this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
         this.panel4.Location = new System.Drawing.Point(0, 545);
         this.panel4.Name = "panel4";
         this.panel4.Size = new System.Drawing.Size(377, 42);
         this.panel4.TabIndex = 52;
         // 
         // butSOLNEVAN
         // 
         this.butSOLNEVAN.Location = new System.Drawing.Point(12, 8);
         this.butSOLNEVAN.Name = "butSOLNEVAN";
         this.butSOLNEVAN.Size = new System.Drawing.Size(75, 23);
         this.butSOLNEVAN.TabIndex = 32;
         this.butSOLNEVAN.Text = "SOLNEVAN";
         this.butSOLNEVAN.UseVisualStyleBackColor = true;
         this.butSOLNEVAN.Click += new System.EventHandler(this.butTMHRP_Click);
         // 
         // AdvancedMesh
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.AutoSize = true;
         this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
         this.ClientSize = new System.Drawing.Size(377, 586);
         this.Controls.Add(this.panel4);
         this.Controls.Add(this.panel7);
         this.Controls.Add(this.panel6);
         this.Controls.Add(this.repeaterPanel);
         this.Controls.Add(this.installedNetworkPanel);
         this.Controls.Add(this.autoRouterPanel);
         this.Controls.Add(this.panel2);
         this.Controls.Add(this.panel1);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.KeyPreview = true;
         this.MaximumSize = new System.Drawing.Size(383, 1000);
         this.MinimumSize = new System.Drawing.Size(383, 100);
         this.Name = "AdvancedMesh";
         this.Text = "Advanced Mesh";
         this.Load += new System.EventHandler(this.AdvancedMesh_Load);
         this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AdvancedMesh_KeyDown);
         this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AdvancedMesh_KeyUp);
         this.groupBox4.ResumeLayout(false);
         this.groupBox1.ResumeLayout(false);
         this.groupBox2.ResumeLayout(false);
         this.groupBox3.ResumeLayout(false);
         this.gbRepeater.ResumeLayout(false);
         this.installedNetworkGroupBox.ResumeLayout(false);
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.panel2.ResumeLayout(false);
         this.autoRouterPanel.ResumeLayout(false);
         this.installedNetworkPanel.ResumeLayout(false);
         this.repeaterPanel.ResumeLayout(false);
         this.panel6.ResumeLayout(false);
         this.panel7.ResumeLayout(false);
         this.panel4.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #region DLLImports

      /// <summary>
      /// Native export called with the Cdecl convention; its bool is marshalled as one byte. It
      /// runs synchronously on the calling thread.
      /// </summary>
      [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
      [return: MarshalAsAttribute(UnmanagedType.U1)]
      public static extern bool RunAllAreaStudies();

      #endregion
      #endregion

      /// <summary>
      /// Keys for the constructor's database path map; only TowerPolesDB is read there.
      /// </summary>
      public enum DatabaseTypes { TowerPolesDB };
   }
   #endregion
}
