/*
 * Presents a settings dialog for a link-chain redundancy report and edits one LinkRedundancyData
 * object in place. On Load, the object's values fill the numeric boxes and checkboxes, grouped
 * into general options, chain statistics (showchainResults) and per-link properties
 * (showLinkData). Only the OK click copies the controls back into the object. Cancel closes
 * without writing, so the caller's settings stay as they were.
 */
using System;
using System.Windows.Forms;

namespace AMeshModel
{
    public partial class LinkRedundancyStyleReport : Form
    {
        /// <summary>
        /// Settings object shared with the caller; it is read at Load and changed only in
        /// butOK_Click.
        /// </summary>
        private LinkRedundancyData l; 

        public LinkRedundancyStyleReport(ref LinkRedundancyData _lard)
        {
            // Kept before InitializeComponent, so it is already set when Load fires later, once
            // the form is shown.
            this.l = _lard; 
            InitializeComponent();
        }

        private void LinkChainRedundancyReport_Load(object sender, EventArgs e)
        {
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum to Maximum.
            // So HopDepth must be 0 to 100 (default range), and MaxRoutersToDisplay must be 1 to
            // 100, since the designer set Minimum to 1.
            this.numHopDepth.Value = (decimal)l.HopDepth; 
            this.numMaxRouters.Value = (decimal)l.MaxRoutersToDisplay;
            this.cx_runEntire.Checked = l.useInterRouterEdges;
            this.cx_useCSV.Checked = l.PrintAsCSV;
            this.cx_useMeterI.Checked = l.useIndexForMeters;
            this.cx_uTXi.Checked = l.useIndexForTx;
            this.cx_makeHeader.Checked = l.MakeHeader; 

            this.cx_show_meter_label.Checked = l.showchainResults.showMeterLabel;
            this.cx_show_min_parent_num.Checked = l.showchainResults.showParentCount;
            this.cx_show_worst.Checked = l.showchainResults.showWorst;
            this.cx_show_num_cuts.Checked = l.showchainResults.showCUTcount;
            this.cx_uncon_report.Checked = l.showchainResults.showUnconnected;
            this.cx_show_hop_count.Checked = l.showchainResults.showHop;

            this.cx_show_meter_type_link.Checked = l.showLinkData.showMeterType;
            this.cx_show_parent_count_link.Checked = l.showLinkData.showParentCount;
            this.cx_show_last_signal_link.Checked = l.showLinkData.showLastLink;
            this.cx_show_cut_point_link.Checked = l.showLinkData.showCUT;
            this.cx_show_hop_per_link.Checked = l.showLinkData.showHopping;
            this.cx_report_in_increasing_hop.Checked = l.showLinkData.report_in_increasing_hop_order;
        }

        /// <summary>
        /// Runs before the dialog closes with DialogResult.OK, which butOK carries. The caller
        /// should read l only after an OK result.
        /// </summary>
        private void butOK_Click(object sender, EventArgs e)
        {
            // The boxes show no decimal places, so the value is whole and the int cast drops
            // nothing.
            l.HopDepth = (int)this.numHopDepth.Value; 
            l.MaxRoutersToDisplay = (int) this.numMaxRouters.Value;
            l.useInterRouterEdges = this.cx_runEntire.Checked;
            l.PrintAsCSV = this.cx_useCSV.Checked;
            l.useIndexForMeters = this.cx_useMeterI.Checked;
            l.useIndexForTx = this.cx_uTXi.Checked;

            l.showchainResults.showMeterLabel   = this.cx_show_meter_label.Checked  ;
            l.showchainResults.showParentCount =  this.cx_show_min_parent_num.Checked;
            l.showchainResults.showWorst =  this.cx_show_worst.Checked  ;
            l.showchainResults.showUnconnected =  this.cx_uncon_report.Checked ;
            l.showchainResults.showCUTcount =    this.cx_show_num_cuts.Checked  ;
            l.showchainResults.showHop  =  this.cx_show_hop_count.Checked;
            l.MakeHeader = this.cx_makeHeader.Checked; 

            l.showLinkData.showMeterType = this.cx_show_meter_type_link.Checked;
            l.showLinkData.showParentCount = this.cx_show_parent_count_link.Checked;
            l.showLinkData.showHopping = this.cx_show_hop_per_link.Checked;
            l.showLinkData.showLastLink = this.cx_show_last_signal_link.Checked;
            l.showLinkData.showCUT = this.cx_show_cut_point_link.Checked;
            l.showLinkData.report_in_increasing_hop_order = this.cx_report_in_increasing_hop.Checked;
        }



    }
}
