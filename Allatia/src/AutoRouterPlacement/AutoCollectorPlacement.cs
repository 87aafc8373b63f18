using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AMeshModel;
using ALLATIA.Util;

namespace AutoRouterPlacement
{
    /// <summary>
    /// Automatic router placement: takes the candidate sites (file, pole database or Tx group),
    /// the device samples and the router template of the AutoPlacement, builds the signal matrix
    /// and runs the chosen solver; the chosen sites can then be created as a new Tx group.
    /// </summary>
    public class AutoCollectorPlacement : Form
    {
        AutoPlacement autoPlacement;
        ModelHolder modelHolder;
        bool usingSignalGrid;
        public string result = "";
        public List<ResultReport> resultReport = new List<ResultReport>();
        ComboBox cbSolver = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(10, 10), Size = new Size(200, 21) };
        TextBox tbResult = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Location = new Point(10, 40), Size = new Size(560, 300) };
        Dictionary<int, List<CpeWeight>> lastChosen;
        List<TowerProxy> lastTowers;

        static readonly CalculateRouterToDevice.SolutionType[] solverChoices =
        {
            CalculateRouterToDevice.SolutionType.CAPACITY, CalculateRouterToDevice.SolutionType.PARTIAL_COVERAGE,
            CalculateRouterToDevice.SolutionType.EXACT_NUMBER, CalculateRouterToDevice.SolutionType.EXACT_NUMBER_RSSI,
            CalculateRouterToDevice.SolutionType.RPMA, CalculateRouterToDevice.SolutionType.CLUSTER
        };

        public AutoCollectorPlacement(AutoPlacement ap, ModelParameters model) : this(ap, new ModelHolder(model), false) { }

        public AutoCollectorPlacement(AutoPlacement ap, ModelHolder mh, bool usingSignalGrid)
        {
            autoPlacement = ap;
            modelHolder = mh;
            this.usingSignalGrid = usingSignalGrid;
            Text = CanRunLPWA(mh.IsMultiPoint()) ? "Access Point Placement" : "Automatic Router Placement";
            ClientSize = new Size(580, 385);
            StartPosition = FormStartPosition.CenterParent;
            foreach (var s in solverChoices) cbSolver.Items.Add(s);
            cbSolver.SelectedIndex = ap.usingPartialCoverage() ? 1 : 0;
            Button run = new Button { Text = "Run", Location = new Point(220, 9) };
            Button create = new Button { Text = "Create Tx group", Location = new Point(300, 9), Size = new Size(110, 23) };
            Button planner = new Button { Text = "Capacity planner...", Location = new Point(10, 350), Size = new Size(120, 25) };
            Button custom = new Button { Text = "Custom solver...", Location = new Point(140, 350), Size = new Size(120, 25) };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(414, 350) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(495, 350) };
            run.Click += delegate
            {
                Dictionary<int, List<CpeWeight>> chosen, installed;
                List<TowerProxy> towers;
                if (CalculateVersionII(out chosen, out installed, out towers, (CalculateRouterToDevice.SolutionType)cbSolver.SelectedItem))
                {
                    lastChosen = chosen;
                    lastTowers = towers;
                }
                tbResult.Text = result.Replace("\r", "").Replace("\n", "\r\n");
            };
            create.Click += delegate
            {
                if (lastChosen == null) { MessageBox.Show(this, "Run a placement first."); return; }
                CalculateOut(lastChosen, new Dictionary<int, List<CpeWeight>>(), lastTowers, true);
                tbResult.Text = result.Replace("\r", "").Replace("\n", "\r\n");
            };
            planner.Click += delegate { new OptimizedCapacityPlanner(this, modelHolder.model).ShowDialog(this); };
            custom.Click += delegate { new CustomSolver(this, modelHolder.towerPath).ShowDialog(this); };
            Controls.AddRange(new Control[] { cbSolver, run, create, tbResult, planner, custom, ok, cancel });
            CancelButton = cancel;
        }

        public AutoPlacement AutoPlacement { get { return autoPlacement; } }

        /// <summary>
        /// Multipoint (LPWA access point) wording is used only from the multipoint set-up.
        /// </summary>
        public static bool CanRunLPWA(bool isMultiPoint)
        {
            return isMultiPoint;
        }

        /// <summary>
        /// A meter file can be created at the path: it is a file path with a name.
        /// </summary>
        public static bool CanCreate(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0) return false;
            return Path.GetFileName(path).Length > 0;
        }

        string getSampleFile()
        {
            return modelHolder.IsMultiPoint() ? multipointRouterPlacement.GetSampleFileName() : autoPlacement.defaultCPE.getRepresentativeMeterPath();
        }

        List<TowerProxy> getCandidates()
        {
            if (autoPlacement.CandidatesFromTxGroup())
            {
                List<TowerProxy> sites = new List<TowerProxy>();
                foreach (string sector in TransmitterLookup.GetActiveSectorListForGroup(autoPlacement.selected_tx_group))
                {
                    TransmitterData td = TransmitterLookup.GetTransmitterDataForSector(sector);
                    if (td != null) sites.Add(new TowerProxy(td.latLong.latitude, td.latLong.longitude, td.height, sector) { Index = sites.Count });

                }
                return sites;
            }
            string path = autoPlacement.CandidatesFromFile() ? DataPath.Detoken(autoPlacement.snap.candidatesFile)
                : (modelHolder.IsMultiPoint() ? modelHolder.towerPath : modelHolder.model.towers_poles_database_path);
            return File.Exists(path) ? CalculateRouterToDevice.ReadTowersFromDatabaseFile(path) : new List<TowerProxy>();
        }

        /// <summary>
        /// Runs the solver of the given type. chosen maps each chosen site (index into towers) to
        /// the devices it serves; installed holds the routers the solver started from.
        /// </summary>
        internal bool CalculateVersionII(out Dictionary<int, List<CpeWeight>> chosen, out Dictionary<int, List<CpeWeight>> installed,
            out List<TowerProxy> towers, CalculateRouterToDevice.SolutionType type)
        {
            chosen = new Dictionary<int, List<CpeWeight>>();
            installed = new Dictionary<int, List<CpeWeight>>();
            towers = getCandidates();
            List<CPEForLeveling> cpes = CPEForLeveling.getCpeList(getSampleFile());
            if (towers.Count == 0 || cpes.Count == 0)
            {
                result = towers.Count == 0 ? "No candidate router locations were found." : "No sample devices were found in " + getSampleFile();
                return false;
            }
            CalculateRouterToDevice crtd = new CalculateRouterToDevice(towers, cpes, CalculateRouterToDevice.GetSectorTemplate(autoPlacement.selected_template),
                modelHolder.model.propagate, autoPlacement.threshold, autoPlacement.max_router_range_km);
            List<CpeWeight> weights = cpes.Select((c, i) => new CpeWeight(i, c.sample_population)).ToList();
            List<int> all = Enumerable.Range(0, towers.Count).ToList();
            TaskOwner taskOwner = new TaskOwner();
            Solver solver;
            switch (type)
            {
                case CalculateRouterToDevice.SolutionType.RPMA:
                    // The solver reads its settings from the RPMA model, which the custom solver dialog sets.
                    if (RPMAModel.theRPMAModel == null) RPMAModel.theRPMAModel = RPMAModel.LoadModel();
                    solver = new AMeshModel.AutoPlacement.CustomCoverageSolver(RPMAModel.theRPMAModel.required_fraction);
                    break;
                case CalculateRouterToDevice.SolutionType.CLUSTER:
                    // The solver reads its settings from the HiCap model, as the capacity planner window saved it.
                    HiCapModel.LoadModel();
                    solver = new HighCapacitySolver(modelHolder.model);
                    break;
                case CalculateRouterToDevice.SolutionType.PARTIAL_COVERAGE:
                    solver = new PartialCoverageSolver(autoPlacement.required_coverage_percent * 0.01);
                    break;
                case CalculateRouterToDevice.SolutionType.EXACT_NUMBER:
                    solver = new ExactNumberSolver(autoPlacement.fixedNumberCalc, crtd, "devices", taskOwner);
                    break;
                case CalculateRouterToDevice.SolutionType.EXACT_NUMBER_RSSI:
                    solver = new ExactNumberRSSISolver(autoPlacement.fixedNumberCalc, crtd, "devices", taskOwner);
                    break;
                default:
                    solver = new CapacitySolver(autoPlacement.max_orphan_size, autoPlacement.max_meters_per_router, "devices", taskOwner);
                    break;
            }
            string message = "";
            bool ok = false;
            Dictionary<int, List<CpeWeight>> newMap = null, oldMap = null;
            taskOwner.RunWithWait("Placing routers", () =>
            {
                if (type == CalculateRouterToDevice.SolutionType.RPMA || type == CalculateRouterToDevice.SolutionType.CLUSTER)
                {
                    ok = solver.SolveAll(crtd, new HashSet<int>(), weights, out oldMap, out newMap, out message, ref taskOwner);
                }
                else if (solver.PrepareToSolve(crtd, all, weights, out message))
                {
                    oldMap = new Dictionary<int, List<CpeWeight>>();
                    ok = solver.Solve(crtd, all, weights, out newMap, out message);
                }
            }, true, "Cancel");
            if (newMap != null) chosen = newMap;
            if (oldMap != null) installed = oldMap;
            resultReport = solver.theResultReport;
            result = "Candidates: " + towers.Count + "  devices: " + cpes.Count + "  routers chosen: " + chosen.Count + "\n" + message + "\n" + solver.result;
            return ok;
        }

        /// <summary>
        /// Creates the chosen sites in the host with the router template, and with createGroup
        /// puts them in the AutoPlacement's new Tx group.
        /// </summary>
        internal void CalculateOut(Dictionary<int, List<CpeWeight>> chosen, Dictionary<int, List<CpeWeight>> installed, List<TowerProxy> towers, bool createGroup)
        {
            List<TowerProxy> sites = chosen.Keys.Where(k => k >= 0 && k < towers.Count).Select(k => towers[k]).ToList();
            List<string> sectorNames;
            if (!TransmitterLookup.CreateSitesForPoles(sites, autoPlacement.selected_template, out sectorNames))
            {
                result += "\nThe routers could not be created.";
                return;
            }
            if (createGroup)
            {
                TransmitterLookup.SetGroupMembership(autoPlacement.newTxGroupName, sectorNames, false, true, true);
            }
            result += "\nCreated " + sites.Count + " routers" + (createGroup ? " in Tx group " + autoPlacement.newTxGroupName : "") + ".";
        }
    }
}
