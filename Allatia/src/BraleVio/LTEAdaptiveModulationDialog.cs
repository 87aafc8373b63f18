/*
 * Shows a modal Windows Forms editor for the minimum C/(I+N) threshold of each LTE CQI, with one
 * grid for downlink and one for uplink, and hands the edited values back as XML. Run parses a
 * SendCommand document, reads the allow_64_qam and use_256_qam flags from OFDMLISTLTE, fills
 * default rows through resetValue, overwrites column 3 with each entry's min_CIN, shows the dialog
 * and returns the serialized document. The OK handler writes the active tables back into that same
 * XmlDocument and sets its command attribute to "ok"; Cancel sets "cancel". The doc field and the
 * two flag properties are shared by Run, the button handlers and getOutputDocument, and the flags
 * must be set before resetValue so that the filled tables are the ones the load and save loops
 * index. Cell validation keeps thresholds non-decreasing from CQI 1 upward.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ALLATIA.WinUtil;
using System.IO;

namespace BraleVio
{
    /// <summary>
    /// Built and shown by Run; a bare instance has four empty tables, with columns but no rows,
    /// until resetValue runs.
    /// </summary>
    public class LTEAdaptiveModulationDialog : Form
    {
        private IContainer components;
        private DataGridView dataGridViewUpLink;
        private TabControl tabControl1;
        private GroupBox groupBox1;
        private Button m_BtnOK;
        private Button m_BtnCancel;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private GroupBox groupBox3;
        private DataGridView dataGridViewDownLink;
        private Button buttonReset;
        /// <summary>
        /// The document passed to Run, edited in place by OK and Cancel and serialized by
        /// getOutputDocument; it stays null when Run gets no argument, and then both buttons only
        /// close the form.
        /// </summary>
        private XmlDocument doc;
        /// <summary>
        /// Display-only columns: the designer makes the CQI, type and rate columns frozen,
        /// read-only and not sortable, so only the threshold column can be edited.
        /// </summary>
        private DataGridViewTextBoxColumn CQI;
        private DataGridViewTextBoxColumn Type;
        private DataGridViewTextBoxColumn Rate;
        /// <summary>
        /// The designer sets this column to -20 to 40 dB, step 5, one decimal place; in the
        /// int-array decimal constructor the last element's sign bit makes the minimum -20.
        /// </summary>
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn minCIN;
        private DataGridViewTextBoxColumn upCQI;
        private DataGridViewTextBoxColumn upType;
        private DataGridViewTextBoxColumn upRate;
        /// <summary>
        /// Same range, step and format as minCIN on the downlink grid.
        /// </summary>
        private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn upMinCIN;
        /// <summary>
        /// Two tables per direction; only the one matching Allow64_QAM or Use256_QAM is filled and
        /// bound.
        /// </summary>
        private DataTable downLink = new DataTable("Downlink");
        private DataTable upLink = new DataTable("Uplink");
        /// <summary>
        /// Used for uplink when Allow64_QAM is false; its rows map to the XML entries at flattened
        /// indexes 32 to 47.
        /// </summary>
        private DataTable _UpLinkNo64QAM = new DataTable("UplinkNo64QAM");
        /// <summary>
        /// Used for downlink when Use256_QAM is true; its rows map to the XML entries at flattened
        /// indexes 48 to 63.
        /// </summary>
        private DataTable _DownLinkUse256QAM = new DataTable("DownlinkUse256QAM");

        /// <summary>
        /// Private, so only Run can hand a document to an instance, and it does so before the
        /// dialog is shown.
        /// </summary>
        private XmlDocument Doc
        {
            set { doc = value; }
            get { return doc; }
        }

        /// <summary>
        /// Chooses the uplink table and its defaults, and is read again by OK to choose which
        /// uplink table to write back.
        /// </summary>
        public bool Allow64_QAM { set; get; }
        public bool Use256_QAM { set; get; }

        public LTEAdaptiveModulationDialog()
        {
            InitializeComponent();
            //Map to DataTable column names
            dataGridViewDownLink.Columns[0].DataPropertyName = "0";
            dataGridViewDownLink.Columns[0].DefaultCellStyle.BackColor = Color.Pink;
            dataGridViewDownLink.Columns[1].DataPropertyName = "1";
            dataGridViewDownLink.Columns[1].DefaultCellStyle.BackColor = Color.Pink;
            dataGridViewDownLink.Columns[2].DataPropertyName = "2";
            dataGridViewDownLink.Columns[2].DefaultCellStyle.BackColor = Color.Pink;
            // The threshold column gets no pink back colour because it is the one editable column.
            dataGridViewDownLink.Columns[3].DataPropertyName = "3";
         
            dataGridViewUpLink.Columns[0].DataPropertyName = "0";
            dataGridViewUpLink.Columns[0].DefaultCellStyle.BackColor = Color.Pink;
            dataGridViewUpLink.Columns[1].DataPropertyName = "1";
            dataGridViewUpLink.Columns[1].DefaultCellStyle.BackColor = Color.Pink;
            dataGridViewUpLink.Columns[2].DataPropertyName = "2";
            dataGridViewUpLink.Columns[2].DefaultCellStyle.BackColor = Color.Pink;
            dataGridViewUpLink.Columns[3].DataPropertyName = "3";

            // Each table gets four columns of the default string type, and resetProcess and the
            // XML loops address them by position 0 to 3.
            downLink.Columns.Add("0");
            downLink.Columns.Add("1");
            downLink.Columns.Add("2");
            downLink.Columns.Add("3");
            upLink.Columns.Add("0");
            upLink.Columns.Add("1");
            upLink.Columns.Add("2");
            upLink.Columns.Add("3");

            _UpLinkNo64QAM.Columns.Add("0");
            _UpLinkNo64QAM.Columns.Add("1");
            _UpLinkNo64QAM.Columns.Add("2");
            _UpLinkNo64QAM.Columns.Add("3");
            _DownLinkUse256QAM.Columns.Add("0");
            _DownLinkUse256QAM.Columns.Add("1");
            _DownLinkUse256QAM.Columns.Add("2");
            _DownLinkUse256QAM.Columns.Add("3");
        }

        private void m_BtnCancel_Click(object sender, System.EventArgs e)
        {
            // Run with a null argument leaves doc null, so there is no command to mark.
            if (doc == null)
            {
                Close();
                return;
            }
            // Only the command is changed; edited values are not written back.
            XmlElement sendCommand = doc["SendCommand"];                
            // Run already read this attribute, so it exists whenever doc was set by Run.
            sendCommand.Attributes["command"].Value = "cancel";
            Close();
        }

        /// <summary>
        /// Returns the whole received document with min_CIN values updated. The command attribute
        /// is "ok" or "cancel", or as received if the window was closed some other way.
        /// </summary>
        public string getOutputDocument()
        {
            // Needs a loaded doc; Run calls this only after LoadXml has succeeded.
            System.IO.StringWriter aWriter = new System.IO.StringWriter();
            XmlTextWriter xw = new XmlTextWriter(aWriter);

            // WriteContentTo writes all child nodes of the document, so the declaration and
            // SendCommand element come out together.
            doc.WriteContentTo(xw);

            xw.Close();
            aWriter.Close();
            // Closing the writers first flushes all output; StringWriter.ToString still returns
            // the collected text after Close.
            return aWriter.ToString();
        }

        /// <summary>
        /// Clears the table and refills rows for CQI 0 to 15 as CQI, modulation, coding rate and
        /// minimum C/(I+N) in dB, all as strings. Row 0 has no rate or threshold.
        /// </summary>
        public void resetProcess(DataTable datatable, bool bAllow64QAM, bool bUse256QAM)
        {
            // Clearing a table that is already bound also empties its grid, which is how Reset
            // drops any edits.
            datatable.Clear();
            // Sixteen rows are added in CQI order, so a row index equals its CQI, which the XML
            // loops in Run and OK rely on.
            for (int i = 0; i < 16; i++)
            {
                DataRow row1 = datatable.NewRow();
                switch (i)
                {
                    case 0:
                        row1[0] = "0"; row1[1] = "NO SERVICE"; row1[2] = ""; row1[3] = "";
                        break;
                    case 1:
                        row1[0] = "1"; row1[1] = "QPSK"; row1[2] = "0.076"; row1[3] = "-6.0";
                        break;
                    case 2:
                        row1[0] = "2"; row1[1] = "QPSK";
                        // With bUse256QAM, CQI 2 takes the rate and threshold that CQI 3 has
                        // without it: 0.188 and -3.0.
                        row1[2] = bUse256QAM ? "0.188" : "0.117";
                        row1[3] = bUse256QAM ? "-3.0" : "-4.5";
                        break;
                    case 3:
                        row1[0] = "3"; row1[1] = "QPSK";
                        row1[2] = bUse256QAM ? "0.438" : "0.188";
                        row1[3] = bUse256QAM ? "1.0" : "-3.0";
                        break;
                    case 4:
                        row1[0] = "4";
                        row1[1] = bUse256QAM ? "16QAM" : "QPSK";
                        row1[2] = bUse256QAM ? "0.369" : "0.301";
                        row1[3] = bUse256QAM ? "5.0" : "-1.0"; 
                        break;
                    case 5:
                        row1[0] = "5";
                        row1[1] = bUse256QAM ? "16QAM" : "QPSK";
                        row1[2] = bUse256QAM ? "0.478" : "0.438";
                        row1[3] = bUse256QAM ? "7.5" : "1.0";
                        break;
                    case 6:
                        row1[0] = "6";
                        row1[1] = bUse256QAM ? "16QAM" : "QPSK";
                        row1[2] = bUse256QAM ? "0.602" : "0.588";
                        row1[3] = bUse256QAM ? "9.0" : "3.0";
                        break;
                    case 7:
                        row1[0] = "7";
                        row1[1] = bUse256QAM ? "64QAM" : "16QAM";
                        row1[2] = bUse256QAM ? "0.455" : "0.369";
                        row1[3] = bUse256QAM ? "10.5" : "5.0";
                        break;
                    case 8:
                        row1[0] = "8";
                        row1[1] = bUse256QAM ? "64QAM" : "16QAM";
                        row1[2] = bUse256QAM ? "0.554" : "0.479";
                        row1[3] = bUse256QAM ? "12.0" : "7.5";
                        break;
                    case 9:
                        row1[0] = "9";
                        row1[1] = bUse256QAM ? "64QAM" : "16QAM";
                        row1[2] = bUse256QAM ? "0.650" : "0.602";
                        row1[3] = bUse256QAM ? "14.0" : "9.0";
                        break;
                    case 10:
                        row1[0] = "10";
                        // 64QAM starts at CQI 10 when either flag is set; 256QAM starts at CQI 12
                        // only with Use256_QAM.
                        row1[1] = ((bAllow64QAM || bUse256QAM) ? "64QAM" : "16QAM");
                        // The rate for CQI 10 depends on both flags. Example: bAllow64QAM true and
                        // bUse256QAM false gives 64QAM, 0.455 and 10.5 dB; both false gives 16QAM,
                        // 0.650 and 10.5 dB.
                        row1[2] = bUse256QAM ? "0.754" : (bAllow64QAM ? "0.455" : "0.650");
                        row1[3] = bUse256QAM ? "16.0" : "10.5";
                        break;
                    case 11:
                        row1[0] = "11";
                        row1[1] = ((bAllow64QAM || bUse256QAM) ? "64QAM" : "16QAM");
                        row1[2] = bUse256QAM ? "0.855" : (bAllow64QAM ? "0.554" : "0.754");
                        row1[3] = bUse256QAM ? "18.0" : "12.0";
                        break;
                    case 12:
                        row1[0] = "12";
                        row1[1] = (bUse256QAM ? "256QAM" :(bAllow64QAM ? "64QAM" : "16QAM"));
                        // With neither flag, CQI 12 stays 16QAM at rate 0.853 and 14.0 dB.
                        row1[2] = bUse256QAM ? "0.694" : (bAllow64QAM ? "0.650" : "0.853");
                        row1[3] = bUse256QAM ? "21.0" : "14.0";
                        break;
                    case 13:
                        row1[0] = "13";
                        row1[1] = (bUse256QAM ? "256QAM" : (bAllow64QAM ? "64QAM" : "16QAM"));
                        row1[2] = bUse256QAM ? "0.778" : (bAllow64QAM ? "0.754" : "0.926");
                        row1[3] = bUse256QAM ? "24.0" : "16.0";
                        break;
                    case 14:
                        row1[0] = "14";
                        row1[1] = (bUse256QAM ? "256QAM" : (bAllow64QAM ? "64QAM" : "16QAM"));
                        row1[2] = bUse256QAM ? "0.864" : (bAllow64QAM ? "0.853" : "0.926");
                        // With neither flag, CQI 13, 14 and 15 all use rate 0.926 and 16.0 dB;
                        // equal neighbours pass ValidateCIN because it rejects only strictly
                        // smaller or larger values.
                        row1[3] = bUse256QAM ? "27.0" : (bAllow64QAM ? "18.0" : "16.0");
                        break;
                    case 15:
                        row1[0] = "15";
                        row1[1] = (bUse256QAM ? "256QAM" : (bAllow64QAM ? "64QAM" : "16QAM"));
                        // Example: CQI 15 needs 30.0 dB with 256QAM, 20.0 with 64QAM and 16.0
                        // otherwise.
                        row1[2] = "0.926"; row1[3] = (bUse256QAM?"30.0":(bAllow64QAM ? "20.0" : "16.0"));
                        break;
                }
                datatable.Rows.Add(row1);
            }
        }

        /// <summary>
        /// Called by Run before the XML values are copied in and by the Reset button; a reset only
        /// changes the tables, and the XML changes only when OK is pressed.
        /// </summary>
        public void resetValue()
        {
            // Downlink is always reset with 64QAM allowed, and uplink never with 256QAM.
            resetProcess(Use256_QAM ? _DownLinkUse256QAM : downLink, true, Use256_QAM);
            resetProcess(Allow64_QAM ? upLink : _UpLinkNo64QAM, Allow64_QAM, false);
            // Rebinding rebuilds the grid rows and loses per-row ReadOnly and styling, so
            // SetFirstRow must run after it.
            dataGridViewDownLink.DataSource = Use256_QAM ? _DownLinkUse256QAM : downLink;
            dataGridViewUpLink.DataSource = Allow64_QAM ? upLink : _UpLinkNo64QAM;
            SetFirstRow();//for CQI index 0, C/(I+N) is left empty
        }

        /// <summary>
        /// Static entry point: takes the command XML and returns it with thresholds updated, or an
        /// empty string when the argument is null.
        /// </summary>
        public static string Run(string xmlArg)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external resources the document refers to.
            doc.XmlResolver = null;

            // With no argument the dialog shows with no document or rows, and the result is always
            // an empty string.
            if (xmlArg == null)
            {
                LTEAdaptiveModulationDialog defaultDlg = new LTEAdaptiveModulationDialog();
                defaultDlg.ShowDialog();
                return "";
            }

            doc.LoadXml(xmlArg);
            // -1 marks no owner window.
            int hWnd = -1;
            //base
            XmlElement sendCommand = doc["SendCommand"];

            // SendCommand must have project, install, handle and command attributes; if any is
            // missing, its .Value throws a NullReferenceException out of Run.
            string project = sendCommand.Attributes["project"].Value.Trim();
            string install = sendCommand.Attributes["install"].Value.Trim();
            string handle = sendCommand.Attributes["handle"].Value.Trim();
            try
            {
                // A handle that does not parse leaves hWnd at -1, and the dialog is shown without
                // an owner.
                hWnd = Int32.Parse(handle);
            }
            catch
            {
            }
            string command = sendCommand.Attributes["command"].Value.Trim();
            XmlAttribute ofdm = sendCommand.Attributes["ofdm"];
            //data
            XmlElement xmlList = sendCommand["OFDMLISTLTE"];
            bool bAllow64QAM = true;
            // TryParse sets false when the text does not parse, replacing the initial value.
            Boolean.TryParse(xmlList.Attributes["allow_64_qam"].Value, out bAllow64QAM);
            bool bUse256QAM = false;
            // A use_256_qam text that does not parse gives false.
            Boolean.TryParse(xmlList.Attributes["use_256_qam"].Value, out bUse256QAM);

            // Both nested list elements must exist, because the count below reads their
            // ChildNodes.
            XmlElement xmlNodeNot64QAMParameters = xmlList["OFDMListLTENo64QAM"];
            XmlElement xmlNodeUse256QAMParameters = xmlList["OFDMListLTEUse256QAM"];
            LTEAdaptiveModulationDialog dlg = new LTEAdaptiveModulationDialog();
            dlg.Doc = doc;
            dlg.Allow64_QAM = bAllow64QAM;
            dlg.Use256_QAM = bUse256QAM;
            
            // Defaults are filled before the XML values are copied, so an index absent from the
            // document keeps its default. The flags must be set before this call.
            dlg.resetValue();

            // xmlList holds the 32 downlink and uplink entries plus the two nested list elements,
            // so subtracting 2 leaves only entries. Example: 34 + 16 + 16 - 2 = 64 indexes, laid
            // out as 0-15 downlink, 16-31 uplink, 32-47 uplink without 64QAM and 48-63 downlink
            // with 256QAM.
            int iCount = (xmlList.ChildNodes.Count + xmlNodeNot64QAMParameters.ChildNodes.Count + xmlNodeUse256QAMParameters.ChildNodes.Count) - 2;
            // i walks one flattened index over three child lists: entries 0 to 31 of xmlList and
            // then 16 entries in each nested list.
            for (int i = 0; i < iCount; i++)
            {
                XmlElement xmlNode = null;
                // The first 32 children of xmlList must be entry elements, with the nested lists
                // after them; the cast fails on a comment or any other non-element node.
                if (i <= 31)
                {
                    xmlNode = (XmlElement)xmlList.ChildNodes[i];
                }
                else if (i >= 32 && i <= 47)
                {
                    xmlNode = (XmlElement)xmlNodeNot64QAMParameters.ChildNodes[i - 32];
                }
                else if (i >= 48 && i <= 63)
                {
                    xmlNode = (XmlElement)xmlNodeUse256QAMParameters.ChildNodes[i - 48];
                }

                // Indexes above 63 leave xmlNode null, so any extra entries are skipped.
                if (xmlNode != null)
                {
                    // The text is copied into column 3 as it is, after trimming; range and order
                    // are checked only when the user edits a cell.
                    string min_cin = xmlNode.Attributes["min_CIN"].Value.Trim();
                    // These flag tests must match the tables resetValue filled; the inactive table
                    // for each direction has no rows, so indexing it would throw.
                    if (bUse256QAM == false && i >= 0 && i <= 15)
                    {
                        DataRow row = dlg.downLink.Rows[i];
                        row[3] = min_cin;//downlink
                    }
                    else if (bAllow64QAM == true && i >= 16 && i <= 31)
                    {
                        DataRow row = dlg.upLink.Rows[i - 16];
                        row[3] = min_cin;//uplink
                    }
                    else if (bAllow64QAM == false && i >= 32 && i <= 47)
                    {
                        DataRow row = dlg._UpLinkNo64QAM.Rows[i - 32];
                        row[3] = min_cin;//uplink without 64QAM
                    }
                    else if (bUse256QAM == true && i >= 48 && i <= 63)
                    {
                        DataRow row = dlg._DownLinkUse256QAM.Rows[i - 48];
                        row[3] = min_cin;//downlink with 256QAM
                    }
                }
            }

            // The host's window handle becomes the owner, so the dialog is modal over it.
            if (hWnd >= 0)
            {
                HWNDWrap wrap = new HWNDWrap(new IntPtr(hWnd));
                dlg.ShowDialog(wrap);
            }
            else
            {
                dlg.ShowDialog();
            }

            // Returned whichever way the dialog closed; closing from the title bar leaves the
            // command attribute as received.
            return dlg.getOutputDocument();
        }

        /// <summary>
        /// Writes back only the active table for each direction; entries for inactive tables stay
        /// as received.
        /// </summary>
        private void m_BtnOK_Click(object sender, System.EventArgs e)
        {
            // With no document loaded, OK has nothing to write back.
            if (doc == null)
            {
                Close();
                return;
            }
            XmlElement sendCommand = doc["SendCommand"];
            
            sendCommand.Attributes["command"].Value = "ok";

            XmlElement xmlNodeList = sendCommand["OFDMLISTLTE"];
            XmlElement xmlNodeNot64QAMParameters = xmlNodeList["OFDMListLTENo64QAM"];
            XmlElement xmlNodeUse256QAMParameters = xmlNodeList["OFDMListLTEUse256QAM"];

            // Same layout and count as in Run.
            int iCount = (xmlNodeList.ChildNodes.Count + xmlNodeNot64QAMParameters.ChildNodes.Count + xmlNodeUse256QAMParameters.ChildNodes.Count) - 2;
            
            // Each index is mapped to an XML entry and a table row in the same way as in Run, so
            // the saved values go back to the entries they came from.
            for (int i = 0; i < iCount; i++)
            {
                XmlElement xmlNode = null;
                if (i < 32)//downlink and uplink
                {
                    xmlNode = (XmlElement)xmlNodeList.ChildNodes[i];
                }
                else if (i >= 32 && i <= 47)//uplink without 64QAM
                {
                    xmlNode = (XmlElement)xmlNodeNot64QAMParameters.ChildNodes[i - 32];
                }
                else if (i >= 48 && i <= 63)//downlink with 256QAM
                {
                    xmlNode = (XmlElement)xmlNodeUse256QAMParameters.ChildNodes[i - 48];
                }

                if (xmlNode != null)
                {
                    // The flags are the same ones resetValue used, so only the populated table for
                    // each direction is read; the empty inactive table is never indexed.
                    if (Use256_QAM == false && i >= 0 && i <= 15)
                    {
                        // Column 3 holds strings, so the text goes into min_CIN unchanged; for CQI
                        // 0, SetFirstRow has made it empty.
                        xmlNode.Attributes["min_CIN"].Value = downLink.Rows[i][3].ToString();
                    }
                    else if (Allow64_QAM == true && i >= 16 && i <= 31)
                    {
                        xmlNode.Attributes["min_CIN"].Value = upLink.Rows[i - 16][3].ToString();
                    }
                    else if (Allow64_QAM == false && i >= 32 && i <= 47)
                    {
                        xmlNode.Attributes["min_CIN"].Value = _UpLinkNo64QAM.Rows[i - 32][3].ToString();
                    }
                    else if (Use256_QAM == true && i >= 48 && i <= 63)
                    {
                        xmlNode.Attributes["min_CIN"].Value = _DownLinkUse256QAM.Rows[i-48][3].ToString();
                    }
                }
            }
            // The button also has DialogResult.OK, so ShowDialog in Run returns once the form
            // closes.
            Close();
        }

        /// <summary>
        /// An empty handler stops the grid from showing its default error dialog for a value it
        /// cannot convert.
        /// </summary>
        private void dataGridViewDownlLink_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Same as the downlink handler: an empty body hides the grid's default error dialog.
        /// </summary>
        private void dataGridViewUpLink_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Restores the defaults for the current flags and rebinds both grids; the loaded XML is
        /// not touched.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            resetValue();
        }

        /// <summary>
        /// CQI 0 has no threshold, so its cell is made read-only and pink, and setting Value to
        /// empty also clears column 3 of the bound row.
        /// </summary>
        private void SetFirstRow()
        {
            // Returns when the grid has no rows, as when Run is given no document.
            if (dataGridViewDownLink.Rows.Count == 0 ||dataGridViewDownLink.Rows.Count == 0)
                return;
            dataGridViewDownLink.Rows[0].Cells[3].ReadOnly = true;
            dataGridViewDownLink.Rows[0].DefaultCellStyle.BackColor = Color.Pink;
            dataGridViewDownLink.Rows[0].Cells[3].Value = "";

            dataGridViewUpLink.Rows[0].Cells[3].ReadOnly = true;
            dataGridViewUpLink.Rows[0].DefaultCellStyle.BackColor = Color.Pink;
            dataGridViewUpLink.Rows[0].Cells[3].Value = "";
        }

        private void LTEAdaptiveModulationDialog_Load(object sender, EventArgs e)
        {
            // Load runs after Run has copied the XML values in, so the value read for CQI 0 is
            // blanked here and OK writes an empty min_CIN back for it.
            SetFirstRow();
        }

        /// <summary>
        /// Applies the CQI 0 settings again whenever the user switches tabs.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetFirstRow();
        }

        private void dataGridViewDownLink_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dataGridViewUpLink_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }



        /// <summary>
        /// Keeps column 3 non-decreasing with CQI; row 0 and the other columns always pass.
        /// Example: with 5.0 above and 9.0 below, only 5.0 to 9.0 is accepted.
        /// </summary>
        private bool ValidateCIN(DataGridView dgv, int row, int column)
        {
            // Column 3 is the only editable column, and row 0 has no threshold to order.
            if (column != 3 || row == 0)
                return true;

            decimal val = 0.0M;
            
            //lookup the current value
            object curVal = dgv.Rows[row].Cells[column].EditedFormattedValue;
            // An entry that does not parse counts as 0, and so do blank neighbours.
            decimal.TryParse(curVal.ToString(), out val);
            
            //Check the previous row if it's not the top one
            if (row >= 2)
            {
                // The previous row is compared by its committed Value.
                object prevVal = dgv.Rows[row - 1].Cells[column].Value;
                decimal prevDecVal = 0.0M;
                decimal.TryParse(prevVal.ToString(), out prevDecVal);

                // Example: with 5.0 committed in the previous row, typing 4.5 fails here and the
                // message is shown.
                if (val < prevDecVal)
                {
                    MessageBox.Show("The C/(I+N) value must be greater than or equal to the value for the previous CQI.", "Input Error", MessageBoxButtons.OK);
                    return false;
                }
            }

            //Check the next row if it's not the bottom one
            if (row < dgv.Rows.Count - 1)
            {
                // For a neighbour that is not being edited, EditedFormattedValue is its formatted
                // display text.
                object nextVal = dgv.Rows[row + 1].Cells[column].EditedFormattedValue;
                decimal nextDecVal = 0.0M;
                decimal.TryParse(nextVal.ToString(), out nextDecVal);

                if (val > nextDecVal)
                {
                    MessageBox.Show("The C/(I+N) value must be less than or equal to the value for the following CQI.","Input Error", MessageBoxButtons.OK);
                    return false;
                }

            }
            return true;
        }

        private void dataGridViewUpLink_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Runs for every cell the user leaves; ValidateCIN passes any column other than 3 at
            // once.
            bool isValueValid = ValidateCIN(dataGridViewUpLink, e.RowIndex, e.ColumnIndex) ;
            // Cancelling keeps focus in the cell until the value passes.
            if (!isValueValid)
                e.Cancel = true;
        }

        /// <summary>
        /// Same rule as the uplink grid, applied to the downlink grid.
        /// </summary>
        private void dataGridViewDownLink_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            bool isValueValid = ValidateCIN(dataGridViewDownLink, e.RowIndex, e.ColumnIndex);
            if (!isValueValid)
                e.Cancel = true;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer container when there is one, then the form and its controls
        /// through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both grids use EditOnEnter, so a cell enters edit mode as soon as it
        /// gets focus, and both disallow adding and deleting rows, so each keeps its 16 bound rows.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.tabPage1 = new TabPage();
            this.groupBox1 = new GroupBox();
            this.dataGridViewDownLink = new DataGridView();
            this.CQI = new DataGridViewTextBoxColumn();
            this.Type = new DataGridViewTextBoxColumn();
            this.Rate = new DataGridViewTextBoxColumn();
            this.minCIN = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.tabPage2 = new TabPage();
            this.groupBox3 = new GroupBox();
            this.upCQI = new DataGridViewTextBoxColumn();
            this.upType = new DataGridViewTextBoxColumn();
            this.upRate = new DataGridViewTextBoxColumn();
            this.upMinCIN = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
            this.m_BtnOK = new Button();
            this.m_BtnCancel = new Button();
            this.buttonReset = new Button();
            this.dataGridViewUpLink = new DataGridView();
            this.tabControl1 = new TabControl();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDownLink)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUpLink)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(398, 435);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Downlink";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataGridViewDownLink);
            this.groupBox1.Location = new Point(3, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(389, 423);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Adaptive Modulation";
            // 
            // dataGridViewDownLink
            // 
            this.dataGridViewDownLink.AllowUserToAddRows = false;
            this.dataGridViewDownLink.AllowUserToDeleteRows = false;
            this.dataGridViewDownLink.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewDownLink.Columns.AddRange(new DataGridViewColumn[] {
            this.CQI,
            this.Type,
            this.Rate,
            this.minCIN});
            this.dataGridViewDownLink.Dock = DockStyle.Fill;
            this.dataGridViewDownLink.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewDownLink.Location = new Point(3, 16);
            this.dataGridViewDownLink.Name = "dataGridViewDownLink";
            this.dataGridViewDownLink.Size = new Size(383, 404);
            this.dataGridViewDownLink.TabIndex = 0;
            this.dataGridViewDownLink.CellLeave += new DataGridViewCellEventHandler(dataGridViewDownLink_CellLeave);
            this.dataGridViewDownLink.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridViewDownLink_CellValidating);
            this.dataGridViewDownLink.DataError += new DataGridViewDataErrorEventHandler(this.dataGridViewDownlLink_DataError);
            // 
            // CQI
            // 
            this.CQI.Frozen = true;
            this.CQI.HeaderText = "CQI";
            this.CQI.Name = "CQI";
            this.CQI.ReadOnly = true;
            this.CQI.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.CQI.Width = 80;
            // 
            // Type
            // 
            this.Type.Frozen = true;
            this.Type.HeaderText = "Modulation Type";
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            this.Type.Resizable = DataGridViewTriState.True;
            this.Type.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Rate
            // 
            this.Rate.Frozen = true;
            this.Rate.HeaderText = "Turbo Coding Rate";
            this.Rate.Name = "Rate";
            this.Rate.ReadOnly = true;
            this.Rate.Resizable = DataGridViewTriState.True;
            this.Rate.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Rate.Width = 80;
            // 
            // minCIN
            // 
            this.minCIN.DecimalPlaces = 1;
            dataGridViewCellStyle1.Format = "N2";
            this.minCIN.DefaultCellStyle = dataGridViewCellStyle1;
            this.minCIN.HeaderText = "Minimum C/(I+N) for 1% BER (dB)";
            this.minCIN.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.minCIN.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.minCIN.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.minCIN.Name = "minCIN";
            this.minCIN.Resizable = DataGridViewTriState.True;
            this.minCIN.Width = 80;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(398, 435);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Uplink";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.dataGridViewUpLink);
            this.groupBox3.Location = new Point(3, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(389, 423);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Adaptive Modulation";
            // 
            // upCQI
            // 
            this.upCQI.Frozen = true;
            this.upCQI.HeaderText = "CQI";
            this.upCQI.Name = "upCQI";
            this.upCQI.ReadOnly = true;
            this.upCQI.Resizable = DataGridViewTriState.True;
            this.upCQI.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.upCQI.Width = 80;
            // 
            // upType
            // 
            this.upType.Frozen = true;
            this.upType.HeaderText = "Modulation Type";
            this.upType.Name = "upType";
            this.upType.ReadOnly = true;
            this.upType.Resizable = DataGridViewTriState.True;
            this.upType.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // upRate
            // 
            this.upRate.Frozen = true;
            this.upRate.HeaderText = "Turbo Coding Rate";
            this.upRate.Name = "upRate";
            this.upRate.ReadOnly = true;
            this.upRate.Resizable = DataGridViewTriState.True;
            this.upRate.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.upRate.Width = 80;
            // 
            // upMinCIN
            // 
            this.upMinCIN.DecimalPlaces = 1;
            dataGridViewCellStyle2.Format = "N2";
            this.upMinCIN.DefaultCellStyle = dataGridViewCellStyle2;
            this.upMinCIN.HeaderText = "Minimum C/(I+N) for 1% BER (dB)";
            this.upMinCIN.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.upMinCIN.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.upMinCIN.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.upMinCIN.Name = "upMinCIN";
            this.upMinCIN.Resizable = DataGridViewTriState.True;
            this.upMinCIN.Width = 80;
            // 
            // m_BtnOK
            // 
            this.m_BtnOK.DialogResult = DialogResult.OK;
            this.m_BtnOK.Location = new Point(57, 468);
            this.m_BtnOK.Name = "m_BtnOK";
            this.m_BtnOK.Size = new Size(75, 23);
            this.m_BtnOK.TabIndex = 5;
            this.m_BtnOK.Text = "OK";
            this.m_BtnOK.UseVisualStyleBackColor = true;
            this.m_BtnOK.Click += new EventHandler(this.m_BtnOK_Click);
            // 
            // m_BtnCancel
            // 
            this.m_BtnCancel.DialogResult = DialogResult.Cancel;
            this.m_BtnCancel.Location = new Point(293, 468);
            this.m_BtnCancel.Name = "m_BtnCancel";
            this.m_BtnCancel.Size = new Size(75, 23);
            this.m_BtnCancel.TabIndex = 6;
            this.m_BtnCancel.Text = "Cancel";
            this.m_BtnCancel.UseVisualStyleBackColor = true;
            this.m_BtnCancel.Click += new EventHandler(this.m_BtnCancel_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new Point(138, 468);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new Size(149, 23);
            this.buttonReset.TabIndex = 8;
            this.buttonReset.Text = "Reset to Default Values";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new EventHandler(this.buttonReset_Click);
            // 
            // dataGridViewUpLink
            // 
            this.dataGridViewUpLink.AllowUserToAddRows = false;
            this.dataGridViewUpLink.AllowUserToDeleteRows = false;
            this.dataGridViewUpLink.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewUpLink.Columns.AddRange(new DataGridViewColumn[] {
            this.upCQI,
            this.upType,
            this.upRate,
            this.upMinCIN});
            this.dataGridViewUpLink.Dock = DockStyle.Fill;
            this.dataGridViewUpLink.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridViewUpLink.Location = new Point(3, 16);
            this.dataGridViewUpLink.Name = "dataGridViewUpLink";
            this.dataGridViewUpLink.Size = new Size(383, 404);
            this.dataGridViewUpLink.TabIndex = 1;
            this.dataGridViewUpLink.CellLeave += new DataGridViewCellEventHandler(this.dataGridViewUpLink_CellLeave);
            this.dataGridViewUpLink.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridViewUpLink_CellValidating);
            this.dataGridViewUpLink.DataError += new DataGridViewDataErrorEventHandler(this.dataGridViewUpLink_DataError);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new Point(10, 1);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(406, 461);
            this.tabControl1.TabIndex = 7;
            this.tabControl1.SelectedIndexChanged += new EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // LTEAdaptiveModulationDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(424, 503);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.m_BtnCancel);
            this.Controls.Add(this.m_BtnOK);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.Name = "LTEAdaptiveModulationDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "LTE CQI Parameters";
            this.Load += new EventHandler(this.LTEAdaptiveModulationDialog_Load);
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDownLink)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewUpLink)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
