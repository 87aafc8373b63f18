/*
 * Lets the user edit the placement-solver settings kept in an RPMAModel, run a placement through
 * the AutoCollectorPlacement passed in, show the ranked site report in a grid and export that
 * report as text. CustomSolver_Load loads the model and pushes every setting into the controls.
 * ControlToInfo copies the controls back into the model and saves it. The calculate button calls
 * ControlToInfo, clears the grid, publishes the model as RPMAModel.theRPMAModel, refreshes the
 * lookup table, runs the solver and turns acp.resultReport into grid rows and a report string. The
 * designer part wires each control event to the handlers here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using ALLATIA.Util;


namespace AutoRouterPlacement
{
    public partial class CustomSolver : Form
    {
        /// <summary>
        /// Supplies CalculateVersionII, resultReport and CalculateOut; the solver's results live
        /// there, not in this form.
        /// </summary>
        AutoCollectorPlacement acp;
        /// <summary>
        /// Null until CustomSolver_Load runs, so ControlToInfo and butCalculate_Click depend on the
        /// form having loaded first.
        /// </summary>
        RPMAModel rpma;
        DataTable dataTable = new DataTable();
        string towerPath;
        /// <summary>
        /// Holds the last successful run's report; until then export writes an empty file.
        /// </summary>
        string theReportString = "";
        Dictionary<string, double> dictTowerCost = new Dictionary<string, double>();

        public CustomSolver(AutoCollectorPlacement _acp, string _towerPath)
        {
            towerPath = _towerPath;
            acp = _acp;
            InitializeComponent();
        }

        /// <summary>
        /// Setting each control fires its own handlers: the power and noise boxes redraw the link
        /// budget, and the radio buttons and costing box enable or disable their inputs.
        /// NumericUpDown throws if a stored value lies outside the control's Minimum to Maximum.
        /// </summary>
        private void CustomSolver_Load(object sender, System.EventArgs e)
        {
            rpma = RPMAModel.LoadModel();
            numMaxRouterCount.Value = rpma.maxRouters;
            numMaxRouterRange.Value = (decimal)rpma.max_range;
            numRouterCost.Value = rpma.maxCost;
            numUplinkPower.Value = (decimal)rpma.max_uplink_power_dbm;
            numDnlinkPower.Value = (decimal)rpma.max_dnlink_power_dbm;
            numUplinkNoiseFloor.Value = (decimal)rpma.uplink_noise_dbm;
            // Stored as a fraction, shown as a percent: 0.97 becomes 97.
            numPercentCoverage.Value = (decimal)(100 * rpma.required_fraction);
            numMarginalImprovement.Value = (decimal)(rpma.maginal_cpe_improvement);
            // stopMethod 1 to 5 selects one radio button; any other value leaves all five
            // unchecked.
            rb_stopOnCount.Checked = (rpma.stopMethod == 1);
            rb_StopOnCost.Checked = (rpma.stopMethod == 2);
            rb_StopOnCoverage.Checked = (rpma.stopMethod == 3);
            rb_stopOnMarginalImprovement.Checked = (rpma.stopMethod == 4);
            rb_ROI.Checked = (rpma.stopMethod == 5);
            // An index of 2 means two antennas; any other value leaves the box clear.
            ch_twoAnt.Checked = (rpma.onebasedIndexintoCDF == 2);
            numDefaultRouterCost.Value = rpma.defaultRouterCost;
            numIncrementalCostperPopSTOP.Value = (decimal)rpma.incrementalCostPerPopStop;
            cx_use_costing.Checked = rpma.useCosts;
            numExtraLoss.Value = (decimal)rpma.additional_loss_db;
            
            // setup the datatable
            ReloadDataTable();

            // display link budget
            displayLinkBudget();
        }


        /// <summary>
        /// Builds a fresh 13-column table and rebinds the grid, which drops any earlier rows. The
        /// column order must match the indexes 0 to 12 used in AddARow.
        /// </summary>
        public void ReloadDataTable()
        {
            dataTable = new DataTable();
            string header = "New vs Installed,Site Count,Label,Percent Covered,Incremental Percent Covered,Total Population Covered,"
                        +"Incremental Population Covered,Percentage Loss for Removal,Stand Alone Percentage,Total Cost,Incremental Cost,Cost per Covered Population ,Cost per Incremental Population Covered";
            string[] headers = header.Split(new char[]{','});
            foreach (string s in headers)
            {
                dataTable.Columns.Add(s, typeof(string));
            }
            dataGridView1.DataSource = dataTable;
        }
        /// <summary>
        /// Two decimals plus a percent sign: 12.345 becomes "12.35%" (separator follows the current
        /// culture).
        /// </summary>
        string PC2S(double d){
            return d.ToString("f2")+"%";
        }

        public void AddARow(ResultReport rr)
        {
            DataRow dataRow = dataTable.NewRow();
            dataRow[0] = rr.isInstalled ? "Installed" : "New"; // bool to string
            dataRow[1] = rr.index.ToString();
            dataRow[2] = rr.label;
            dataRow[3] = PC2S(rr.percent);
            dataRow[4] = PC2S(rr.inc_percent);
            dataRow[5] = rr.weight.ToString("f0");
            dataRow[6] = rr.inc_weight.ToString("f0");
            dataRow[7] = PC2S(rr.removal_percent);
            dataRow[8] = PC2S(rr.stand_alone_percent);
            dataRow[9] = rr.totalcost.ToString("f2");
            dataRow[10] = rr.incrementalcost.ToString("f2");
            // "g2" keeps two significant digits, so 1234.5 shows as "1.2E+03".
            dataRow[11] = rr.costPerPerson.ToString("g2");
            dataRow[12] = rr.incrementalCostPerPop.ToString("g2");
            dataTable.Rows.Add(dataRow);
        }

        /// <summary>
        /// Uses the static budgets on multipointRouterPlacement: the downlink total depends only on
        /// downlink power, and the uplink total depends on noise floor and uplink power. The
        /// designer points numDnlinkPower at numUplinkPower_ValueChanged, so all three boxes
        /// refresh this.
        /// </summary>
        void displayLinkBudget()
        {
            double uplinkpower = (double)numUplinkPower.Value;
            double dnLinkPower = (double)numDnlinkPower.Value;
            double noisefloor = (double)numUplinkNoiseFloor.Value;

            labDnLinkBudget.Text = "Downlink budget : " + multipointRouterPlacement.dnlinkBudget.ToString() +
                "   Total LB:  "+ multipointRouterPlacement.dnlinkBudget.getLB(dnLinkPower).ToString("f2");
            labUplinkBuget.Text = "Uplink budget : "+multipointRouterPlacement.uplinkBudget.ToString()+
                "   Total LB:  "+multipointRouterPlacement.uplinkBudget.getLB(noisefloor, uplinkpower).ToString("f2");
        }

       

        private void butCalculate_Click(object sender, System.EventArgs e)
        {
            // collect all dialog information
            ControlToInfo();

            // reinitialize the datatable
            ReloadDataTable();

            // Must come first, because the next line reads the CDF index back from this static
            // model.
            RPMAModel.theRPMAModel = rpma;


            // The index has to be set before UpdateLookupTable so that the table is built with it.
            AMeshModel.AutoPlacement.probablity.cdfIndex = RPMAModel.theRPMAModel.onebasedIndexintoCDF;
            AMeshModel.AutoPlacement.LookupFileSingleton.Instance.UpdateLookupTable();


            Dictionary<int, List<CpeWeight>> dictSite2CPE;
            Dictionary<int, List<CpeWeight>> dictCPE2Sites;
            List<TowerProxy> poleLocations;
            // On false nothing more happens, leaving the grid empty because it was already reset
            // above.
            bool ok = acp.CalculateVersionII(out dictSite2CPE, out dictCPE2Sites, out poleLocations, CalculateRouterToDevice.SolutionType.RPMA);
            if (ok)
            {
                // write header
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(ResultReport.getHeaderString());
                Dictionary<int, TowerProxy> indexIntoProxy = new Dictionary<int, TowerProxy>();

                // Maps pole index to proxy; a repeated index keeps the last proxy.
                foreach (TowerProxy t in poleLocations)
                {
                    indexIntoProxy[t.Index] = t;
                }


                {

                    int count = 1;
                    TowerProxy o;
                    // write rows
                    foreach (ResultReport rr in acp.resultReport)
                    {
                        // Only rows whose index matches a pole get its label and a new sequential
                        // number. For example, indexes 17, 99 (no pole) and 4 become 1, 99 and 2.
                        if (indexIntoProxy.TryGetValue(rr.index, out o))
                        {
                            rr.label = o.label;
                            rr.index = count++;
                        }
                        // Relabelling above must happen before the report line and grid row are
                        // written so that both show the new label and number.
                        sb.AppendLine(rr.ToStringWithCosting());
                        AddARow(rr);
                    }
                    // save report for download
                    theReportString = sb.ToString();
                    acp.CalculateOut(dictSite2CPE, dictCPE2Sites, poleLocations, true);
                }
            }


        }

        /// <summary>
        /// The button's DialogResult closes the form; this saves the settings first, which Cancel
        /// does not do.
        /// </summary>
        private void butOK_Click(object sender, System.EventArgs e)
        {
            ControlToInfo();
        }
        /// <summary>
        /// Decimal-to-int casts truncate, so a 2.9 router count would store 2. Percent is scaled
        /// back: 97.50 becomes 0.975.
        /// </summary>
        void ControlToInfo()
        {
            rpma.incrementalCostPerPopStop = (double)numIncrementalCostperPopSTOP.Value;
            rpma.useCosts = cx_use_costing.Checked;
            rpma.maxRouters = (int)numMaxRouterCount.Value;
            rpma.max_range = (double)numMaxRouterRange.Value;
            rpma.maxCost = (int)numRouterCost.Value;
            rpma.max_uplink_power_dbm = (double)numUplinkPower.Value;
            rpma.max_dnlink_power_dbm = (double)numDnlinkPower.Value;
            // Adding 30 converts dBW to dBm: -10 dBW becomes 20 dBm.
            rpma.cpe_template_power_dbm = multipointRouterPlacement.cpe_power_dbW+30;
            rpma.uplink_noise_dbm = (double)numUplinkNoiseFloor.Value;

            rpma.required_fraction = (double)numPercentCoverage.Value * 0.01;
            rpma.maginal_cpe_improvement = (double)numMarginalImprovement.Value ;
            rpma.defaultRouterCost = (int)numDefaultRouterCost.Value;
            rpma.onebasedIndexintoCDF = ch_twoAnt.Checked ? 2 : 1;
            rpma.additional_loss_db = (double)numExtraLoss.Value;
            
            // If no radio button is checked, the previous stopMethod is kept.
            if (rb_stopOnCount.Checked)
            {
                rpma.stopMethod = 1;
            }
            else if (rb_StopOnCost.Checked)
            {
                rpma.stopMethod = 2;
            }
            else if (rb_StopOnCoverage.Checked)
            {
                rpma.stopMethod = 3;
            }
            else if (rb_stopOnMarginalImprovement.Checked)
            {
                rpma.stopMethod = 4;
            }
            else if (rb_ROI.Checked)
            {
                rpma.stopMethod = 5;
            }
            rpma.SaveModel(); 
        }

        private void numericUpDown3_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Cost-based stop rules are only offered while cost data is used.
        /// </summary>
        private void cx_use_costing_CheckedChanged(object sender, EventArgs e)
        {
            rb_ROI.Enabled = cx_use_costing.Checked;
            rb_StopOnCost.Enabled = cx_use_costing.Checked;
        }

        /// <summary>
        /// Returns an empty dictionary when the tower file does not exist.
        /// </summary>
        Dictionary<string, double> GetDictTowerCostFromPoles()
        {
            Dictionary<string, double> d = new Dictionary<string, double>();
            dictTowerCost = new Dictionary<string, double>();
            if (File.Exists(towerPath))
            {
                List<TowerProxy> towers = CalculateRouterToDevice.ReadTowersFromDatabaseFile(towerPath);
                d = TowerProxy.GetCostDictionary(towers);
            }

            return d;
        }

        private void butImportCost_Click(object sender, EventArgs e)
        {
        }

        private void tbRouterCostFile_TextChanged(object sender, EventArgs e)
        {

        }

        private void butBrowseRouterCost_Click(object sender, EventArgs e)
        {
           
        }

        private void butSaveText_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FileName = "temp.csv";
            saveFileDialog1.InitialDirectory = DataPath.GetProjectDir();

            saveFileDialog1.Title = "Save the AP report";
            saveFileDialog1.Filter = "AP report/csv file|*.csv|All files (*.*)|*.*";



            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                String filename = saveFileDialog1.FileName;

                // Splitting on spaces and rejoining with nothing removes every space from the
                // report, so "a, b" is written as "a,b". WriteAllText overwrites an existing file.
                string[] lines = theReportString.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                string joined = string.Join("",lines);
                File.WriteAllText(filename, joined);
            }
        }

        private void numUplinkNoiseFloor_ValueChanged(object sender, EventArgs e)
        {
            displayLinkBudget();
        }

        private void numUplinkPower_ValueChanged(object sender, EventArgs e)
        {
            displayLinkBudget();
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void rb_stopOnCount_CheckedChanged(object sender, EventArgs e)
        {
            DisableAllNums();
        }
        /// <summary>
        /// Every stop-rule radio button calls this, so only the number box for the checked rule
        /// stays editable.
        /// </summary>
        void DisableAllNums()
        {
            numMaxRouterCount.Enabled = rb_stopOnCount.Checked;
            numRouterCost.Enabled = rb_StopOnCost.Checked;
            numPercentCoverage.Enabled = rb_StopOnCoverage.Checked;
            numMarginalImprovement.Enabled = rb_stopOnMarginalImprovement.Checked;
            numIncrementalCostperPopSTOP.Enabled = rb_ROI.Checked;
        }
    }
}
