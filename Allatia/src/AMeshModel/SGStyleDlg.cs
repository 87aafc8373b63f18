/*
 * Edits the meter (node) and link display styles for one mesh configuration directory, kept in
 * that directory's styledlg.xml. The constructor works out the directory and scans the files in
 * its "nodes" subfolder for the highest hop count, the worst-signal range and the router names,
 * which fill the hop and router filter lists. On Load the style pair is read and the active style
 * is copied into the controls. Both tabs share one panel that is moved to whichever page is
 * selected. Each tab switch writes the controls into the outgoing style before loading the
 * incoming one, and Save writes the active style and saves the whole pair.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Core.SmartGrid;
using BraleVio;
using ALLATIA.Core.ALLATIAColor;
using ALLATIA.Util.Help;

namespace AMeshModel
{
    public partial class SGStyleDlg : Form
    {
        /// <summary>
        /// Directory that holds styledlg.xml for both loading and saving; the file name is appended
        /// with a backslash.
        /// </summary>
        public string chosenDir;
        /// <summary>
        /// Highest hop count found in the node files. The hop filter list shows rows 0..maxHop
        /// inclusive, and it is 3 when there is no nodes folder.
        /// </summary>
        private int maxHop;
        /// <summary>
        /// Holds the node style, the link style and the symbol settings. It is replaced by
        /// LoadAction in the Load handler, so this initial instance only serves until then.
        /// </summary>
        private StyleInfoPair theStylePair = new StyleInfoPair();
        /// <summary>
        /// The style whose values the controls currently show. It is reassigned on every tab switch
        /// and in ControlsToStyle.
        /// </summary>
        private StyleInfo theStyle = new StyleInfo();

        // for setting the RSSI value range from actual min and max values in the report
        private double minSig = double.MaxValue;
        /// <summary>
        /// These start as sentinels. If minSig is still double.MaxValue after the scan, no report
        /// line was parsed and the min/max labels are hidden.
        /// </summary>
        private double maxSig = double.MinValue;

        /// <summary>
        /// Router names in the sorted key order of the scan dictionary. This order fixes the router
        /// filter rows and so which router color map entry belongs to which router.
        /// </summary>
        List<string> FromFileAllRouters = new List<string>();
        /// <summary>
        /// True when the dialog should start on the Meters tab; the Load handler reads it to pick
        /// the starting tab.
        /// </summary>
        private bool displayMetersPage = true;

        /// <summary>
        /// selected is a configuration directory path; an empty string falls back to the directory
        /// from the saved configuration.
        /// </summary>
        public SGStyleDlg(string selected, bool displayMetersPage = true)
        {
            this.displayMetersPage = displayMetersPage;
            InitializeComponent();
            ALLATIA.WinUtil.HWNDForCSharpDlg.LocateDlgOverParent(this);

            // StyleToControls assigns the stored RSSI values directly, so they must lie within
            // -200..0 or the NumericUpDown setter throws.
            this.numMaxSignal.DecimalPlaces = 1;
            this.numMinSignal.DecimalPlaces = 1;
            this.numMinSignal.Minimum = -200;
            this.numMinSignal.Maximum = 0;
            this.numMaxSignal.Minimum = -200;
            this.numMaxSignal.Maximum = 0;

            // The line width maximum is 12 with the default minimum of 0, so a stored display_size
            // must fit 0..12. It stays hidden until the Links tab is selected.
            this.numLineWidth.DecimalPlaces = 1;
            this.numLineWidth.Maximum = 12;
            this.numLineWidth.Visible = false;
            this.labLineWidth.Visible = false;
            
            ALLATIA.Util.SmartGridConfiguration config = ALLATIA.Util.SmartGridConfiguration.ReadFromFile();

            if (selected == "")
                selected = config.GetSmartGridConfigurationDirectory();

            string useName = config.ConfigurationName;
            
            // When the path does not contain the configured name, the shown name becomes the text
            // after the last slash or backslash. For example, "C:\cfg\Alpha" gives k=6, m=-1, n=6
            // and the name "Alpha". With no separator, n=-1 and the whole path is used; with a
            // trailing separator the name is empty.
            if (!selected.Contains(useName))
            {
                int k = selected.LastIndexOf('\\');
                int m = selected.LastIndexOf('/');
                int n = Math.Max(k, m);
                if (n < selected.Length)
                {
                    useName = selected.Substring(n+1);
                }
            }

            this.chosenDir = selected;
            labCurrentConfiguration.Text = useName;
            
            // The scan runs here, before Load, so maxHop and FromFileAllRouters are ready when
            // StyleToControls builds the filter lists. Only this call uses the trimmed path.
            GetAllRouterNamesAndHopCount(selected.Trim());
        }

        private void SGStyleDlg_Load(object sender, EventArgs e)
        {
            string sFileName = chosenDir + @"\styledlg.xml";
            StyleInfoPair.LoadAction(sFileName, out theStylePair);

            // we must (over-)ride the value from the config file such as styledlg.xml,
            // so that the node style settings are accessible in the meter page as well.
            theStylePair.use_nodes = this.displayMetersPage;

            // if the current xml setting for nodes and links are different from the default value above
            if (this.displayMetersPage != (this.tabControl.SelectedIndex == 0))
            {
                // if the dialog is opened inside the meter page, 
                // we must change the active tab to the Meter Page,
                // because the dialog is not initiated nor defaulted to the Meter page.
                this.theStyle = (this.tabControl.SelectedIndex == 0) ? theStylePair.nodeStyle : theStylePair.linkStyle;
                // SelectTab raises SelectedIndexChanged, which writes the controls into the
                // outgoing style. The controls must first hold that style's own values, or it
                // would be overwritten with designer defaults.
                StyleToControls();
                // With only two tabs, 1 - index flips between 0 and 1.
                this.tabControl.SelectTab(1 - this.tabControl.SelectedIndex);
            }
          

            // After any switch, the active style is fetched again so the controls show the style
            // of the tab now selected.
            this.theStyle = theStylePair.getActiveStyle();
            
            StyleToControls();

            // The label and exclusion-scale settings live only on the node style, whichever tab is
            // open. The stored exclusion scale must lie within the designer range 1..100000.
            this.cx_show_labels.Checked = this.theStylePair.nodeStyle.show_label;
            this.numExScale.Value = this.theStylePair.nodeStyle.exclusion_scale;

            // Any exception while reading meter types is swallowed, and MeterTypeSymbols keeps the
            // list as loaded.
            try
            {
                SyncTheMeterTypeSymbols(ref this.theStylePair.MeterTypeSymbols);
            }
            catch (Exception)
            { }
        }


        // sync up the meter types list
        // assumed  stylePair.meterYypeSymbols is not null
        private void SyncTheMeterTypeSymbols(ref List<MeterTypeSymbol> theMeterTypeSymbols)
        {
            // Rebuilds the symbol list in the order of the meter type file. A symbol with a
            // matching ID is reused with its settings, a missing one is created, and symbols whose
            // IDs are not in the file are dropped. For example, types {1, 5} with stored symbols
            // {1, 3} give [1 reused, 5 new], and 3 is lost. Labels are rewritten every time.
            MeterTypeList mtList = MeterTypeList.GetMeterTypesFromFile(null);
            
            List<MeterTypeSymbol> mtSymbols = new List<MeterTypeSymbol>();
                       
            foreach (MeterType mt in mtList.Types)
            {
                int mtID = mt.meterTypeID;
                MeterTypeSymbol mtSym = 
                    theMeterTypeSymbols.Find(item=>item.meterTypeID == mtID);
                if (mtSym == null)
                    mtSym = new MeterTypeSymbol(mt.meterTypeID);

                mtSym.Label = "Meter type " + mtID + ": " + mt.description;
                mtSymbols.Add(mtSym);                
            }

            // Through the ref parameter this replaces the caller's list field itself, not just its
            // contents.
            theMeterTypeSymbols = mtSymbols;
        }
        private void rrbNodeRouter_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void ControlsToStyle()
        {
            // The style is fetched from the pair, so values go into whichever style SetStyleNodes
            // or SetStyleLinks last made active, not necessarily the one the controls were filled
            // from.
            this.theStyle = theStylePair.getActiveStyle();

            // Color modes are coded 1 hop, 2 RSSI, 3 router and 4 meter type. If no radio button
            // is checked, the stored mode is left unchanged.
            if (this.rbColorHop.Checked)
                theStyle.colorby_HOP_RSSI_ROUTER = 1;
            else if (this.rbColorRSSI.Checked)
                theStyle.colorby_HOP_RSSI_ROUTER = 2;
            else if (this.rbColorRouter.Checked)
                theStyle.colorby_HOP_RSSI_ROUTER = 3;
            else if (this.rbColorMeterType.Checked)
                theStyle.colorby_HOP_RSSI_ROUTER = 4;

            theStyle.maxRSSI = (double)this.numMaxSignal.Value;
            theStyle.minRSSI = (double)this.numMinSignal.Value;

            theStyle.display_size = (double)this.numLineWidth.Value;

            theStyle.filter_by_hop = cxNodeFilterHop.Checked;
            theStyle.filter_by_router = cxNodeFilterRouter.Checked;
            theStyle.filter_by_rssi = cxNodeFilterByWorstSignal.Checked;
            // The hop and router selections are rebuilt from the checked rows only. Hop rows were
            // added as boxed ints in StyleToControls, which is why the int cast works.
            theStyle.displayedHopStates.Clear();
            for (int i = 0; i < clb_NodeHopFilter.CheckedItems.Count; i++)
            {
                int hop = (int)(clb_NodeHopFilter.CheckedItems[i]);
                theStyle.displayedHopStates.Add(hop);

            }
            theStyle.displayedRouters.Clear();
            for (int i = 0; i < clb_NodeRouterFilter.CheckedItems.Count; i++)
            {
                string rat = (string)(clb_NodeRouterFilter.CheckedItems[i]);
                theStyle.displayedRouters.Add(rat);
            }
          
            // Stores the edited style back into the pair as the active style.
            theStylePair.SetActiveStyle(theStyle);
        }

        /// <summary>
        /// Linear membership test on hop numbers, used to pre-check hop rows.
        /// </summary>
        private bool isInList(int n, List<int> lis)
        {
            foreach (int  x in lis)
            {
                if (n == x)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Linear membership test on router names, used to pre-check router rows.
        /// </summary>
        private bool IsInRouterList(string x, List<string> rats)
        {
            foreach (string n in rats)
            {
                if (x == n)
                    return true;
            }
            return false;
        }

        private void StyleToControls()
        {
            // Setting Checked raises CheckedChanged only when the value changes. The explicit
            // Enabled assignments below keep the group boxes in step even when it does not.
            this.cxNodeFilterHop.Checked = theStyle.filter_by_hop;
            this.cxNodeFilterRouter.Checked = theStyle.filter_by_router;
            this.cxNodeFilterByWorstSignal.Checked = theStyle.filter_by_rssi;

            this.groupBoxHop.Enabled = theStyle.filter_by_hop;
            this.groupBoxRouter.Enabled = theStyle.filter_by_router;
            this.groupBoxRSSI.Enabled = theStyle.filter_by_rssi;

            int i;

            // A stored mode outside 1..4 leaves the radio buttons as they were.
            switch (theStyle.colorby_HOP_RSSI_ROUTER)
            {
                case 1:
                    this.rbColorHop.Checked = true;                    
                    break;
                case 2:
                    this.rbColorRSSI.Checked = true;
                    break;
                case 3:
                    this.rbColorRouter.Checked = true;
                    break;
                case 4:
                    this.rbColorMeterType.Checked = true;
                    break;
            }

            this.numMaxSignal.Value = (decimal)theStyle.maxRSSI;
            this.numMinSignal.Value = (decimal)theStyle.minRSSI;

            this.numLineWidth.Value = (decimal)theStyle.display_size;

            // Hop rows are rebuilt as 0..maxHop, so maxHop 3 gives rows 0, 1, 2 and 3, each
            // checked if stored. Stored hops above maxHop get no row and are dropped by the next
            // ControlsToStyle.
            clb_NodeHopFilter.Items.Clear();
            for (i=0; i<=maxHop; i++)
            {
                clb_NodeHopFilter.Items.Add(i, isInList(i, theStyle.displayedHopStates));
            }

            // Router rows follow the scanned names. A stored router not found in the node files
            // gets no row and is dropped on the next ControlsToStyle.
            clb_NodeRouterFilter.Items.Clear();
            foreach (string r in FromFileAllRouters)
            {
                clb_NodeRouterFilter.Items.Add(r, IsInRouterList(r, theStyle.displayedRouters));
            }
        }

        #region controls actions
        /// <summary>
        /// Keeps max at or above min by pushing max up. For example, min -50 with max -60 sets max
        /// to Math.Min(-49, 0) = -49.
        /// </summary>
        private void numMinSignal_ValueChanged(object sender, EventArgs e)
        {
            if (this.numMinSignal.Value > this.numMaxSignal.Value)
            {
                this.numMaxSignal.Value = Math.Min(this.numMinSignal.Value + (decimal)1.0, this.numMaxSignal.Maximum);
            }
        }

        /// <summary>
        /// Keeps min at or below max by pushing min down. For example, max -80 with min -70 sets
        /// min to Math.Max(-81, -200) = -81.
        /// </summary>
        private void numMaxSignal_ValueChanged(object sender, EventArgs e)
        {
            if (this.numMaxSignal.Value < this.numMinSignal.Value)
            {
                this.numMinSignal.Value = Math.Max(this.numMaxSignal.Value - (decimal)1.0, this.numMinSignal.Minimum);
            }
        }
        #endregion


        #region tab control

        /// <summary>
        /// Index 1 is the Links tab. The order matters: first the outgoing style is made active and
        /// filled from the controls, then the incoming style is made active and copied into the
        /// controls. Reversing it would write one tab's settings into the other's style.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool showLinkProp = (this.tabControl.SelectedIndex == 1);

            this.labLineWidth.Visible = showLinkProp;
            this.numLineWidth.Visible = showLinkProp;

            this.butMeterTypeSymbols.Visible = !showLinkProp;
            this.statusSymbolsButton.Visible = !showLinkProp;
            this.butMIF.Visible = !showLinkProp;
            this.cx_show_labels.Visible = !showLinkProp;
            this.numExScale.Visible = !showLinkProp;
            this.labLabExclude.Visible = !showLinkProp;

            if (showLinkProp)
            {
                this.theStylePair.SetStyleNodes();
                this.ControlsToStyle();

                this.theStylePair.SetStyleLinks();
                this.theStyle = theStylePair.getActiveStyle();
                this.StyleToControls();
                this.rbColorRSSI.Text = "Color by RSSI";
                this.cxNodeFilterByWorstSignal.Text = "Filter by RSSI";
                this._btnSyncColors.Text = "Sync Color Option with Meters";
                this.rbColorMeterType.Visible = false;
                // Adding the shared panel to the selected page moves it away from its previous
                // parent, so one set of controls serves both tabs.
                this.linksTabPage.Controls.Add(this.panel);
            }
            else
            {
                this.theStylePair.SetStyleLinks();
                this.ControlsToStyle();

                this.theStylePair.SetStyleNodes();
                this.theStyle = theStylePair.getActiveStyle();

                this.StyleToControls();
                this.rbColorRSSI.Text = "Color by weakest link";
                this.cxNodeFilterByWorstSignal.Text = "Filter by weakest link";
                this._btnSyncColors.Text = "Sync Color Option with Links";
                this.rbColorMeterType.Visible = true;
                this.metersTabPage.Controls.Add(this.panel);
            }
        }
        #endregion

        #region writing to file
        /// <summary>
        /// Only the active style is taken from the controls here. The other tab's style was already
        /// filled at the last tab switch. The button's DialogResult of OK closes the dialog after
        /// this handler.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            ControlsToStyle();
            this.theStylePair.nodeStyle.show_label = this.cx_show_labels.Checked;
            this.theStylePair.nodeStyle.exclusion_scale = (int)this.numExScale.Value;
            string sFileName = chosenDir + @"\styledlg.xml";
            StyleInfoPair.SaveAction(sFileName, this.theStylePair);
        }
       
        #endregion

        #region finding values from file

        /// <summary>
        /// Adds to the ref values and the router set across calls, so one set of running totals
        /// covers every file. A missing file or a line that ParseDisplayString rejects changes
        /// nothing. For example, worst signals -72 and -55 leave minSig -72 and maxSig -55.
        /// </summary>
        public void GetHopMaxAndRouters(string fileN, ref int maxHop,
            ref double minSig, ref double maxSig,
            SortedDictionary<string, bool> allRouters)
        {
            if (!File.Exists(fileN))
                return;

            string[] lines = File.ReadAllLines(fileN);
            foreach (string l1 in lines)
            {
                ReportPt rpt = new ReportPt();
                if (rpt.ParseDisplayString(l1))
                {
                    if (rpt.worstSignal > maxSig)
                        maxSig = rpt.worstSignal;

                    if (rpt.worstSignal < minSig)
                        minSig = rpt.worstSignal;

                    if (rpt.hops > maxHop)
                        maxHop = rpt.hops;

                    string ratn = rpt.txName;
                    // The dictionary works as a sorted set of names; its bool values are never
                    // read.
                    if (!allRouters.ContainsKey(ratn))
                        allRouters.Add(ratn, true);
                }
            }
        }

        public void GetAllRouterNamesAndHopCount(string theDir)
        {
            // Only the files directly in the "nodes" subfolder are read.
            string theMeterDir = theDir + @"\nodes";
            FromFileAllRouters = new List<string>();
            // With no folder, maxHop becomes 3, the router list stays empty and the signal labels
            // keep their "(min)" and "(max)" text.
            if (!Directory.Exists(theMeterDir))
            {
                this.maxHop = 3;
                return;
            }
             
            // Reset before scanning so each call starts its own totals.
            this.maxHop = 0;
            minSig = Double.MaxValue;
            maxSig = Double.MinValue;

   
            SortedDictionary<string, bool> allRouters = new SortedDictionary<string, bool>();



            string[] theExtractFiles = System.IO.Directory.GetFiles(theMeterDir);

            foreach (var fileN in theExtractFiles)
            {
                GetHopMaxAndRouters(fileN, ref this.maxHop, ref minSig, ref maxSig, allRouters);
            }

            if (minSig != Double.MaxValue)
            {
                // The "#.##" format rounds to at most two decimals, so -72.456 shows as
                // "(-72.46)".
                this.labMinSig.Text = "(" + String.Format("{0:#.##}", minSig) + ")";
                this.labMaxSig.Text = "(" + String.Format("{0:#.##}", maxSig) + ")";
            }
            else
            {
                this.labMinSig.Visible = false;
                this.labMaxSig.Visible = false;
            }

            foreach (KeyValuePair<string, bool> kp in allRouters)
                FromFileAllRouters.Add(kp.Key);
        }
        #endregion

        #region color map editing
        /// <summary>
        /// Tab 0 edits the node style maps and tab 1 the link style maps. When "Color by meter
        /// type" is selected, none of the branches below match and no dialog opens.
        /// </summary>
        private void butNodeColorMapEdit_Click(object sender, EventArgs e)
        {
            if(this.tabControl.SelectedIndex == 0)
                openColorMapDialogForNode();
            else if (this.tabControl.SelectedIndex == 1)
                openColorMapDialogForLink();

        }

        private void openColorMapDialogForNode()
        {

            if (this.rbColorHop.Checked == true)
            {
                openDiscreteColorMap(this.theStylePair.nodeStyle.hop_colormap, 
                    this.clb_NodeHopFilter, true);
            }
            else if (this.rbColorRSSI.Checked == true)
            {
                // The node RSSI map's range comes from the signal values scanned from the report
                // files.
                openRangeColorMap(this.theStylePair.nodeStyle.rssi_colormap, "RSSI", minSig, maxSig);
            }
            else if (this.rbColorRouter.Checked == true)
            {
                openDiscreteColorMap(this.theStylePair.nodeStyle.router_colormap, 
                    this.clb_NodeRouterFilter, false);
            }
        }

        private void openColorMapDialogForLink()
        {
            if (this.rbColorHop.Checked == true)
            {
                openDiscreteColorMap(this.theStylePair.linkStyle.hop_colormap,
                    this.clb_NodeHopFilter, true);
            }
            else if (this.rbColorRSSI.Checked == true)
            {
                // The link RSSI map's range comes from the Min and Max spinners instead.
                openRangeColorMap(this.theStylePair.linkStyle.rssi_colormap, "RSSI",
                    Decimal.ToDouble(this.numMinSignal.Value), Decimal.ToDouble(this.numMaxSignal.Value));
            }
            else if (this.rbColorRouter.Checked == true)
            {
                openDiscreteColorMap(this.theStylePair.linkStyle.router_colormap,
                    this.clb_NodeRouterFilter, false);
            }
        }

        /// <summary>
        /// Entry i of the color map belongs to row i of the given filter list. The map is first
        /// brought to the list's length, the dialog edits it, and on OK each entry's "show" mark
        /// becomes the check state of the row at the same index.
        /// </summary>
        private void openDiscreteColorMap(ALLATIAColorMap colorMap, CheckedListBox listBox, bool IsHOP)
        {
            bool bLoadedDefaults = false;
            // first check if the default color map is empty
            if (colorMap.Count() == 0)
            {
                loadDefaultDiscreteColorMap(colorMap, listBox);
                bLoadedDefaults = true;
            }

            // map color map size to list size
            // 1. new color map has more colors than the filtering items
            int colorMapSize = colorMap.Count();
            int listSize = listBox.Items.Count;
            // Extra trailing entries are removed. For example, 6 colors and 4 rows remove 2
            // entries from the end. An empty list removes nothing.
            if (colorMapSize > listSize)
            {
                int diff = colorMapSize - listSize;
                // while removing the unnecessary first entry for link hop,
                // also used to remove one entry for link router and meter
                if (listSize == 0)
                    diff = 0;
                for (int i = 0; i < diff; i++)
                    colorMap.remove(colorMap.Count() - 1);
                SetColorMapWithFilter(colorMap, listBox, IsHOP);
            }
            // 2. new color map has fewer entries than the filtering items
            // adding new color entries
            else if (colorMapSize < listSize)
            {
                int numBlankEntries = listBox.Items.Count - colorMap.Count();
                for (int i = 0; i < numBlankEntries; i++)
                {
                    ALLATIAColorMapEntry newEntry = new ALLATIAColorMapEntry();
                    colorMap.add(newEntry);
                }
                SetColorMapWithFilter(colorMap, listBox, IsHOP);
                // for the newly added colors, reset the colors given the range
                // 'first' means the new color mapping, 'last' is the color maaping set before color map expansion
                int maxID = colorMap.Count();
                // Example: 3 colours and 5 rows gives maxID 5, first 3 and last 4.
                int first = colorMapSize;
                int last = maxID - 1;
                colorMap.ResetColors(first, last);

            }
            else
            { // no color changes, simply set the name accordingly
                SetColorMapWithFilter(colorMap, listBox, IsHOP);
            }

            // dialog parameters
            ColorDialogSettings dlgSettings = new ColorDialogSettings();
            dlgSettings.units = "";
            dlgSettings.dialogType = ColorDialogTypes.Discrete;
            dlgSettings.caption = "";
            dlgSettings.decimalPrecision = 0;
            dlgSettings.valueLabelVisible = false;
            dlgSettings.levelControlVisible = false;

            ALLATIAColorMapDialog colormapDlg = new
                ALLATIAColorMapDialog(colorMap, dlgSettings);
            if (colormapDlg.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < colorMap.Count(); i++)
                {
                    if (i < listBox.Items.Count)
                    {
                        if (colorMap.getAnnoatedDescription(i) == "show")
                        {
                            listBox.SetItemChecked(i, true);
                        }
                        else
                        {
                            listBox.SetItemChecked(i, false);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            else if (bLoadedDefaults)
            {
                // Defaults that were created only for this dialog are cleared on cancel, so the
                // map stays empty.
                colorMap.ClearColorMap();
            }
        }

        // assign values from the list box to the color map names (not the annotated descriptions)
        // and set only the checked items in the annotated description
        private void SetColorMapWithFilter(ALLATIAColorMap colorMap, CheckedListBox listBox, bool isHOP)
        {
            // Every entry with a row gets a blank annotated label, and checked rows are then
            // marked "show"; this is how the dialog sees the filter state. The map must already
            // have at least as many entries as the list has rows, since entries are indexed by
            // row. An empty list leaves the map unchanged.
            int itemCount = listBox.Items.Count;
            if (itemCount > 0)
            {
                List<string> annotatedLabels = new List<string>();
                List<string> dataLabels = new List<string>();
                for (int i = 0; i < itemCount; i++)
                {
                    annotatedLabels.Add("");
                    dataLabels.Add(listBox.Items[i].ToString());
                    if (isHOP)
                    {
                        double dn;
                        bool parsed = double.TryParse(listBox.Items[i].ToString(), out dn);
                        if (parsed)
                            colorMap.ColorMapEntry[i].Value = dn; // for hop, make sure the value is also sorted numerically
                    }
                }

                colorMap.setAnnoatedDescriptions(annotatedLabels);
                colorMap.setDescriptions(dataLabels);

                foreach (int checkedIndex in listBox.CheckedIndices)
                    colorMap.setAnnoatedDescription(checkedIndex, "show");
            }
        }

        // based on the row size of the filter
        private void loadDefaultDiscreteColorMap(ALLATIAColorMap colorMap, CheckedListBox listBox)
        {
            // One default entry is created per filter row, and their colors are then reset.
            int itemCount = listBox.Items.Count;
            // this is a buggy protection line to prevent crashing when a wrong path is entered into the configuration file
            if (itemCount == 0)
                itemCount = 1;
            for (int i = 0; i < itemCount; i++)
            {
                ALLATIAColorMapEntry entry = new ALLATIAColorMapEntry();
                colorMap.add(entry);
            }
            colorMap.ResetColors();
        }
       
        private void openRangeColorMap(ALLATIAColorMap colorMap, string title, double min, double max)
        {
            // A new map gets two default entries, and SetLevels is called only in that case. A map
            // that was already edited keeps its levels.
            bool bLoadedDefaults = false;

            // first check if the default color map is empty
            if (colorMap.Count() == 0)
            {
                 loadDefaultColorMapForRange(colorMap);
                 bLoadedDefaults = true;
            }

            // dialog parameters
            ColorDialogSettings dlgSettings = new ColorDialogSettings();
            dlgSettings.caption = title;
            dlgSettings.units = "";
            dlgSettings.helpScreen = 0;
            // The dialog allows up to 40 levels with two decimal places, over the min and max
            // passed in.
            dlgSettings.maxNumberLevels = 40;   // high resolution
            dlgSettings.decimalPrecision = 2;
            dlgSettings.scalingFactor = 1.0;
            dlgSettings.min = min;
            dlgSettings.max = max;
            dlgSettings.dialogType = ColorDialogTypes.Range;
            
            ALLATIAColorMapDialog colormapDlg = new 
                ALLATIAColorMapDialog(colorMap, dlgSettings);

            if (bLoadedDefaults)
                colormapDlg.SetLevels();

            if (colormapDlg.ShowDialog() == DialogResult.OK)
            {
                colorMap = colormapDlg.getColorMap();                
            }
            else if (bLoadedDefaults)
            {
                colorMap.ClearColorMap();
            }

        }
        
        // method for loading default color maps.
        // values should not be changed, only colors are assigned
        private void loadDefaultColorMapForRange(ALLATIAColorMap colorMap)
        {
            // Two entries are created, and their colors are reset across indices 0 to 1.
            int numTotalEntries = 2;

            for (int i = 0; i < numTotalEntries; i++)
            {
                ALLATIAColorMapEntry entry = new ALLATIAColorMapEntry();
                colorMap.add(entry);
            }
            colorMap.ResetColors(0, colorMap.Count() - 1);
        }

        #endregion

        #region columns and states selection

        /// <summary>
        /// Only the list rows change here; the style reads them at the next ControlsToStyle.
        /// </summary>
        private void buthopSelAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clb_NodeHopFilter.Items.Count; i++)
            {
                clb_NodeHopFilter.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Each hop row's check state is reversed.
        /// </summary>
        private void buthopInvert_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clb_NodeHopFilter.Items.Count; i++)
            {
                bool bV = !clb_NodeHopFilter.GetItemChecked(i);
                clb_NodeHopFilter.SetItemChecked(i, bV);
            }
        }
        
        private void butRouteAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clb_NodeRouterFilter.Items.Count; i++)
            {
                clb_NodeRouterFilter.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Each router row's check state is reversed.
        /// </summary>
        private void buttRouterInvert_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clb_NodeRouterFilter.Items.Count; i++)
            {
                bool bV = !clb_NodeRouterFilter.GetItemChecked(i);
                clb_NodeRouterFilter.SetItemChecked(i, bV);
            }
        }

        #endregion

        
        private void butProblems_Click(object sender, EventArgs e)
        {
            StatusSymbolDlg statusSymblDlg = new StatusSymbolDlg(this.theStylePair, false);
            statusSymblDlg.ShowDialog();
        }

        private void m_btnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("sgstyledlg");
        }

        private void button2_Click(object sender, EventArgs e)
        {
           // show a table of mif symbol vs. stylepair.mif_symbols
            MifSymbolSelection mifSymolSelectionDlg = new MifSymbolSelection(this.theStylePair.mif_symbols);
            mifSymolSelectionDlg.ShowDialog();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            StatusSymbolDlg ssForMIF = new StatusSymbolDlg(this.theStylePair, true);
           
            ssForMIF.ShowDialog();
        }

        /// <summary>
        /// The symbols are replaced only when the dialog returns OK.
        /// </summary>
        private void butMeterTypeSymbols_Click(object sender, EventArgs e)
        {
            MeterTypeSymbols mtSymDlg = new MeterTypeSymbols(this.theStylePair.MeterTypeSymbols);
            if (mtSymDlg.ShowDialog() == DialogResult.OK)
                this.theStylePair.MeterTypeSymbols = mtSymDlg.mtSymbols;
            
        }

        private void numSize_ValueChanged(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Copies the color and symbol of each entry by index from baseColors into newColors;
        /// values and descriptions are left as they are. Maps of different lengths show a warning
        /// and return false without changing anything.
        /// </summary>
        private bool SyncColors(ALLATIAColorMap baseColors, ALLATIAColorMap newColors)
        {
            if(baseColors.ColorMapEntry.Length != newColors.ColorMapEntry.Length)
            {
                MessageBox.Show("Color Mappings must have the same number of color options.", 
                    "Color Syncing Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            for (int i = 0; i < baseColors.ColorMapEntry.Length; ++i)
            {
                newColors.ColorMapEntry[i].Color = baseColors.ColorMapEntry[i].Color;
                newColors.ColorMapEntry[i].SymbolEntry = baseColors.ColorMapEntry[i].SymbolEntry;
            }
            return true;
        }

        /// <summary>
        /// On the Meters tab, link colors are copied into the node map; on the Links tab, node
        /// colors are copied into the link map. The map chosen follows the selected color-by
        /// option, and "by meter type" syncs nothing.
        /// </summary>
        private void _btnSyncColors_Click(object sender, EventArgs e)
        {
            if(this.tabControl.SelectedIndex == 0) // nodes
            {
                if (this.rbColorHop.Checked == true)
                {
                    bool bSuccess = SyncColors(this.theStylePair.linkStyle.hop_colormap,
                        this.theStylePair.nodeStyle.hop_colormap);
                    if(bSuccess)
                        MessageBox.Show("The hop colors for Meters are matched with the Link hop colors.", "Color Sync");
                }
                else if (this.rbColorRSSI.Checked == true)
                {
                    bool bSuccess = SyncColors(this.theStylePair.linkStyle.rssi_colormap,
                        this.theStylePair.nodeStyle.rssi_colormap);
                    if (bSuccess)
                        MessageBox.Show("The weakest link colors for Meters are matched with the Link RSSI colors.", "Color Sync");
                }
                else if (this.rbColorRouter.Checked == true)
                {
                    bool bSuccess = SyncColors(this.theStylePair.linkStyle.router_colormap,
                        this.theStylePair.nodeStyle.router_colormap);
                    if (bSuccess)
                        MessageBox.Show("The router colors for Meters are matched with the Link router colors.", "Color Sync");
                }
            }
            else if (this.tabControl.SelectedIndex == 1) // links
            {
                if (this.rbColorHop.Checked == true)
                {
                    bool bSuccess = SyncColors(this.theStylePair.nodeStyle.hop_colormap,
                        this.theStylePair.linkStyle.hop_colormap);
                    if (bSuccess)
                        MessageBox.Show("The hop colors for Links are matched with the Meters hop colors.", "Color Sync");
                }
                else if (this.rbColorRSSI.Checked == true)
                {
                    bool bSuccess = SyncColors(this.theStylePair.nodeStyle.rssi_colormap,
                        this.theStylePair.linkStyle.rssi_colormap);
                    if (bSuccess)
                        MessageBox.Show("The RSSI colors for Links are matched with the Meters weakest link colors.", "Color Sync");
                }
                else if (this.rbColorRouter.Checked == true)
                {
                    bool bSuccess = SyncColors(this.theStylePair.nodeStyle.router_colormap,
                        this.theStylePair.linkStyle.router_colormap);
                    if (bSuccess)
                        MessageBox.Show("The router colors for Links are matched with the Meters router colors.", "Color Sync");
                }
            }
        }

        /// <summary>
        /// The dialog works on the shared style pair, and only Save writes the pair to disk.
        /// </summary>
        private void statusSymbolsButton_Click(object sender, EventArgs e)
        {
            StatusSymbolDlg statusSymblDlg = new StatusSymbolDlg(this.theStylePair, false);
            statusSymblDlg.ShowDialog();
        }

        /// <summary>
        /// Also raised when StyleToControls changes the check state.
        /// </summary>
        private void cxNodeFilterHop_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxHop.Enabled = cxNodeFilterHop.Checked;
        }

        private void cxNodeFilterRouter_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxRouter.Enabled = cxNodeFilterRouter.Checked;
        }

        private void cxNodeFilterByWorstSignal_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxRSSI.Enabled =cxNodeFilterByWorstSignal.Checked;
        }
    }
}
