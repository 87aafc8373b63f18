/*
 * Lets a user pick a comma-delimited file, find from its header which zero-based columns hold
 * latitude, longitude, name and height, and read its rows into a list of labelled points. It also
 * lets the user set a snap distance. Everything runs through button handlers. Fetch reads the
 * file's first line into the header box and parses it, and Parse Header re-parses whatever text is
 * in that box. Read Pole File then uses the column fields those parses left behind, and the header
 * checkbox, to rebuild ListPts. Save copies the spinner into SnapDistance, and both Save and
 * Cancel close the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using ALLATIA.Geo.LatLng;

namespace AMeshModel
{
    // parses  a delimited text file, can include a header 
    // knows how to read pole vault layers
    public class PoleFileParser : Form
    {
        bool hasHeaderLine = false;
        /// <summary>
        /// Column indexes are zero-based, and nameCol -1 means there is no name column.
        /// </summary>
        public int latCol = 0;
        /// <summary>
        /// Both coordinate columns default to 0, so a read made before any header parse takes
        /// latitude and longitude from the same field.
        /// </summary>
        public int lngCol = 0;
        public int heightCol = 0;
        public int nameCol = -1;
  
        private double snapDistance = 10.00;
        /// <summary>
        /// Only the save button sets this from the meters spinner, so the value stays at its
        /// default until then.
        /// </summary>
        public double SnapDistance { get =>snapDistance; set => snapDistance = value; }
        
        private List<LatLngHeightLabelPt> listPts = new List<LatLngHeightLabelPt>();
        /// <summary>
        /// Each read replaces this with a new list, so a reference taken before a read keeps the
        /// earlier points.
        /// </summary>
        public List<LatLngHeightLabelPt> ListPts { get => listPts; set => listPts = value; }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox tbPole;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button butParseHeader;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.TextBox tbHead;
        private System.Windows.Forms.Button butFetch;
        private System.Windows.Forms.CheckBox ch_hasHeader;
        private System.Windows.Forms.Button butReadPoles;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.NumericUpDown numSnapD;
        private System.Windows.Forms.Label label1;

        //________________________________________________________________________________
        public PoleFileParser()
        {
            // This must run before any handler uses a control, and it also hooks up the Load
            // handler.
            InitializeComponent();
        }
        //________________________________________________________________________________
        private void PoleFileParser_Load(object sender, EventArgs e)
        {
            // Load fills in a default path and sets the spinner to 10, which matches the field's
            // default snap distance.
            tbPole.Text = @"C:\allatia\projects\mangle\polevault.csv";
            numSnapD.Value = 10;  
        }
        //________________________________________________________________________________
        private void SaveFD(ref TextBox tb)
        {
            // When the box is empty, the dialog starts in the project directory; otherwise it
            // preselects the typed path.
            if (tb.Text.Trim().Length == 0)
            {
                saveFileDialog1.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();
                saveFileDialog1.FileName = "";
            }
            else
            {
                saveFileDialog1.FileName = tb.Text.Trim();
            }

            // The text box changes only on OK. A save dialog is used for browsing, so the chosen
            // file need not exist, and the read handler then returns without doing anything.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                tb.Text = saveFileDialog1.FileName;
            }
        }
        //________________________________________________________________________________
        private void button1_Click(object sender, EventArgs e)
        {
            // SaveFD only sets Text on the box, never the field reference itself.
            SaveFD(ref tbPole);
 
        }
        //________________________________________________________________________________
        private void butParseHeader_Click(object sender, EventArgs e)
        {
            // get header
            parseForHeader(tbHead.Text);
            // Column numbers are shown one-based.
            butParseHeader.Text = "parseHeader lat is column " + (latCol + 1).ToString() + "long is column " + (lngCol + 1).ToString();
            // nameCol stays -1 until some header field contains "na", and later parses never set
            // it back.
            if (nameCol >= 0)
                butParseHeader.Text += "  named column " + (nameCol + 1).ToString();
            else
                butParseHeader.Text += "  no name column found";
        }
        //________________________________________________________________________________
        private bool parseForHeader(String head)
        {
            String str = head;
            bool result = false;
            // Lowercasing makes the key tests case-insensitive, so "Latitude" matches "lat".
            str = str.ToLower();
            // now, how is it delimited?
            String[] dels = str.Split(',');
            // Fields are not trimmed, but Contains finds a key anywhere in a field, so padding
            // does not stop a match.
            int breaked = dels.Length;
            // A line with fewer than two comma fields returns false and leaves every column
            // unchanged.
            if (breaked >= 2)
            {
                for (int an = 0; an < breaked; an++)
                {
                    // Each field is tested against every key, and a later match overwrites an
                    // earlier one, so the last field containing "lat", "lon", "na" or "he" wins.
                    // For example, "id,lat,lon,name" gives latCol 1, lngCol 2 and nameCol 3.
                    if (dels[an].Contains("lat")) latCol = an;
                    if (dels[an].Contains("lon")) lngCol = an;
                    if (dels[an].Contains("na")) nameCol = an;
                    if (dels[an].Contains("he")) heightCol = an;
                }
                // This counts as a header unless lat and lon both stay at column 0. Column fields
                // are not reset first, so a key missing from this header keeps the index from an
                // earlier parse.
                if (!((latCol == 0) && (lngCol == 0)))
                    result = true;
            }
            return result;
        }

        //________________________________________________________________________________
        private void butFetchHeader_Click(object sender, EventArgs e)
        {
            string strOutFile = tbPole.Text;

            // If the file is missing, whatever text is already in tbHead is parsed instead.
            if (File.Exists(strOutFile))
            {
                using (StreamReader reader = new StreamReader(strOutFile))
                {
                    // On an empty file no first line is read, so the header box has fewer than two
                    // fields and the parse below returns false.
                    tbHead.Text = reader.ReadLine();
                }
            }
            bool parsed = parseForHeader(tbHead.Text);

            // Shows the same one-based column report as the Parse Header handler.
            butParseHeader.Text = "parseHeader lat is column " + (latCol + 1).ToString() + "long is column " + (lngCol + 1).ToString();
            if (nameCol >= 0)
                butParseHeader.Text += "named column " + (nameCol + 1).ToString();
            else
                butParseHeader.Text += "no name column found";
            // The checkbox follows the parse result, but the user can still change it before
            // reading.
            ch_hasHeader.Checked = parsed;
        }
        //________________________________________________________________________________
        private void butReadPoles_Click(object sender, EventArgs e)
        {
            String inFile = tbPole.Text;
            // If the file is missing, ListPts and the button text stay as they were.
            if (!File.Exists(inFile))
                return;
            // Whether names are read depends on nameCol from the last header parse.
            bool hasnames = (nameCol >= 0);
            // The whole file is loaded into memory before any lines are filtered.
            string[] contents = File.ReadAllLines(inFile);
            List<String> lines = new List<String>();
            if (ch_hasHeader.Checked)
            {
                // Starting at index 1 drops the header line, and an empty file simply gives no
                // lines.
                for (int i = 1; i < contents.Length; i++)
                    lines.Add(contents[i]);
            }
            else
            {
                for (int j = 0; j < contents.Length; j++)
                    lines.Add(contents[j]);
            }
                       
            // parse lines
            listPts = new List<LatLngHeightLabelPt>();
            // minSplit is the highest column index a line must reach, and is at least 1. With
            // latCol 2, lngCol 3 and no name column, it is 3, so a line needs at least 4 fields.
            int minSplit = 1;
            minSplit = Math.Max(minSplit, latCol);
            minSplit = Math.Max(minSplit, lngCol);
            // A nameCol of -1 never raises minSplit, so files without names need only the
            // coordinate columns.
            minSplit = Math.Max(minSplit, nameCol);
            foreach (String line in lines)
            {
                String[] spl = line.Split(',');
                // This check keeps every index used below inside the array. Shorter lines, blank
                // ones included, are skipped without notice.
                if (spl.Length > minSplit)
                {
                    LatLngHeightLabelPt thept = new LatLngHeightLabelPt();
                    // When parsing fails, the line is skipped and no point is added.
                    if (Double.TryParse (spl[latCol], out thept.latitude)
                        && Double.TryParse(spl[lngCol], out thept.longitude))
                    {
                        // The label is the raw field text, not trimmed.
                        if (hasnames) thept.label = spl[nameCol];
                        listPts.Add(thept);
                    }
                }
 
                // The count is rewritten after every line, so its final value reflects all lines.
                // If there are no lines, the button text does not change.
                butReadPoles.Text = "Read pole file has found" + listPts.Count.ToString() + " entries";
            }
        }

        //________________________________________________________________________________
        private void butSave_Click_1(object sender, EventArgs e)
        {
            // The snap distance is stored only here, so Cancel keeps the previous value.
            this.snapDistance = (double) numSnapD.Value;
            // button2 has DialogResult OK, so a modal caller's ShowDialog returns OK after this
            // close.
            this.Close();
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            // butCancel has DialogResult Cancel, so a modal caller sees Cancel and the snap
            // distance is left as it was.
            this.Close();
        }

        //________________________________________________________________________________
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when disposing managed resources and when the container
            // was created. The base call then releases the form's own controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //________________________________________________________________________________
        private void InitializeComponent()
        {
            this.tbPole = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.butParseHeader = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.tbHead = new System.Windows.Forms.TextBox();
            this.butFetch = new System.Windows.Forms.Button();
            this.ch_hasHeader = new System.Windows.Forms.CheckBox();
            this.butReadPoles = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.numSnapD = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numSnapD)).BeginInit();
            this.SuspendLayout();
            // 
            // tbPole
            // 
            this.tbPole.Location = new System.Drawing.Point(18, 21);
            this.tbPole.Name = "tbPole";
            this.tbPole.Size = new System.Drawing.Size(630, 20);
            this.tbPole.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 47);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(308, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "BrowseForPoleFile";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // butParseHeader
            // 
            this.butParseHeader.Location = new System.Drawing.Point(12, 142);
            this.butParseHeader.Name = "butParseHeader";
            this.butParseHeader.Size = new System.Drawing.Size(308, 23);
            this.butParseHeader.TabIndex = 2;
            this.butParseHeader.Text = "Parse Header";
            this.butParseHeader.UseVisualStyleBackColor = true;
            this.butParseHeader.Click += new System.EventHandler(this.butParseHeader_Click);
            // 
            // tbHead
            // 
            this.tbHead.Location = new System.Drawing.Point(12, 116);
            this.tbHead.Name = "tbHead";
            this.tbHead.Size = new System.Drawing.Size(308, 20);
            this.tbHead.TabIndex = 3;
            // 
            // butFetch
            // 
            this.butFetch.Location = new System.Drawing.Point(12, 87);
            this.butFetch.Name = "butFetch";
            this.butFetch.Size = new System.Drawing.Size(308, 23);
            this.butFetch.TabIndex = 4;
            this.butFetch.Text = "Read header from first line";
            this.butFetch.UseVisualStyleBackColor = true;
            this.butFetch.Click += new System.EventHandler(this.butFetchHeader_Click);
            // 
            // ch_hasHeader
            // 
            this.ch_hasHeader.AutoSize = true;
            this.ch_hasHeader.Location = new System.Drawing.Point(18, 179);
            this.ch_hasHeader.Name = "ch_hasHeader";
            this.ch_hasHeader.Size = new System.Drawing.Size(107, 17);
            this.ch_hasHeader.TabIndex = 5;
            this.ch_hasHeader.Text = "first line is header";
            this.ch_hasHeader.UseVisualStyleBackColor = true;
            // 
            // butReadPoles
            // 
            this.butReadPoles.Location = new System.Drawing.Point(12, 202);
            this.butReadPoles.Name = "butReadPoles";
            this.butReadPoles.Size = new System.Drawing.Size(308, 23);
            this.butReadPoles.TabIndex = 6;
            this.butReadPoles.Text = "Read Pole File";
            this.butReadPoles.UseVisualStyleBackColor = true;
            this.butReadPoles.Click += new System.EventHandler(this.butReadPoles_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button2.Location = new System.Drawing.Point(709, 346);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(90, 23);
            this.button2.TabIndex = 7;
            this.button2.Text = "butSave";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.butSave_Click_1);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(613, 346);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.TabIndex = 8;
            this.butCancel.Text = "Cancel";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // numSnapD
            // 
            this.numSnapD.DecimalPlaces = 1;
            this.numSnapD.Location = new System.Drawing.Point(740, 87);
            this.numSnapD.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numSnapD.Name = "numSnapD";
            this.numSnapD.Size = new System.Drawing.Size(62, 20);
            this.numSnapD.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(737, 66);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "distance in meters";
            // 
            // PoleFileParser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(864, 389);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numSnapD);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.butReadPoles);
            this.Controls.Add(this.ch_hasHeader);
            this.Controls.Add(this.butFetch);
            this.Controls.Add(this.tbHead);
            this.Controls.Add(this.butParseHeader);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tbPole);
            this.Name = "PoleFileParser";
            this.Text = "PoleFileParser";
            this.Load += new System.EventHandler(this.PoleFileParser_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numSnapD)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
