/*
 * A dialog that exports two CSV files and edits mesh threading settings kept in static fields. The
 * cache export writes the text from model.pathManager to a chosen file, but not when the
 * propagation model is free space. The meter export reads the raw points file and looks up each
 * meter's ground cover code and label. It then writes a header and one row for each meter it could
 * resolve. On load, InfoToControls copies the AdvancedMesh and TaskOwner settings into the
 * controls, and after that each change handler writes control values straight back through
 * ControlsToInfo or TaskOwner.RunDirect.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace AMeshModel.Tools
{
    /// <summary>
    /// Dialog whose settings take effect as soon as a control changes; Done only closes the form,
    /// and there is no way to revert a change.
    /// </summary>
    public class MeshTools : Form
    {
        /// <summary>
        /// Wrapper class for a meter and its land use database code.
        /// Created to aid in exporting to csv.
        /// </summary>
        private class MeterToClutter
        {
            private int meterIndex;
            private string meterID;
            private int clutterCode;
            private string clutterDescription;

            /// <summary>
            /// Takes the index and ID from the meter and the code and label from the ground-cover
            /// entry, so a row needs nothing else once it is built.
            /// </summary>
            public MeterToClutter(ALLATIA.Core.SmartGrid.MeterPt meter, GroundcoverEssentials gce)
            {
                meterIndex = meter.meterIndex;
                meterID = meter.meterID;
                clutterCode = gce.code;
                clutterDescription = gce.label;
            }
        
            /// <summary>
            /// Example: index 5, ID M1, code 42, label Forest gives 5,"M1",42,"Forest". Only the
            /// two text fields are quoted.
            /// </summary>
            public string ToCSV()
            {
                string row = meterIndex.ToString() + ",\"" + meterID + "\"," + clutterCode + ",\"" + clutterDescription + "\"";
                return row;
            }

            /// <summary>
            /// Header fields are unquoted and have a space after each comma; the mouse-over hint
            /// shows this same text.
            /// </summary>
            public static string CSVHeader()
            {
                string header = "Meter index, Meter ID, Clutter code, Clutter description";
                return header;
            }
        }

        /// <summary>
        /// Supplies the propagation model, path manager and raw points file path that the two
        /// export handlers read.
        /// </summary>
        private ModelParameters model;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button cacheToCSVButton;
        private System.Windows.Forms.Button doneButton;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Button meterToClutter;
        private System.Windows.Forms.NumericUpDown num_Threads;
        private System.Windows.Forms.CheckBox cb_Processor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cb_TaskOwnerRunDirect;
        
        public MeshTools(ModelParameters model)
        {
            this.model = model;

            InitializeComponent();
        }

        private void cacheToCSVButton_Click(object sender, EventArgs e)
        {

            ManagedPropagation manProp = new ManagedPropagation(this.model);
         
            // Free space uses no cache, so there is nothing to export.
            if (model.propagate.prop_model == Propagation.propModel.FreeSpace)
            {
                MessageBox.Show("The propagation model is Free Space. No cache is being used.");
                return;
            }

            
            // Saved so the cursor can be put back after the dialog closes, whether the user saves
            // or cancels.
            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            // The CSV is built before the save dialog opens, so the work is thrown away if the
            // user cancels. The wait cursor stays on while the dialog is open.
            string csv = this.model.pathManager.ToCSV();

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string filepath = saveFileDialog.FileName;
                File.WriteAllText(filepath, csv);
            }
            this.Cursor = oldCursor;
        }

        private void meterToClutter_Click(object sender, EventArgs e)
        {

            List<ALLATIA.Core.SmartGrid.MeterPt> meters;

            // The reader reports failure through its return value; on false the handler stops
            // before any lookup or dialog opens.
            if (!model.getRawPtsFromFile(out meters))
            {
                MessageBox.Show("Error reading raw points from file: " + model.getRawPointsFilePath());
                return;
            }

            // success turns false on any failed lookup for any meter; anyClutterSuccess turns true
            // once a single ground-cover read succeeds.
            bool success = true;
            bool anyClutterSuccess = false;
            // Each failure overwrites this text rather than adding to it, so the message box shows
            // only the last error found.
            string errorMsgs = "";

            // Sized for the case where every meter resolves; rows are added in the same order as
            // the raw points file.
            List<MeterToClutter> meterToClutters = new List<MeterToClutter>(meters.Count);

            foreach (ALLATIA.Core.SmartGrid.MeterPt meter in meters)
            {
                double lat = meter.latitude;
                double lon = meter.longitude;
                int clutterCode, info;
                // The lookup below runs even when this call fails, using whatever it returned in
                // info.
                bool groundcoverSuccess = allatia.groundCover.Singleton.GetGroundcover(lat, lon, out info, out clutterCode);
                GroundcoverEssentials gce;

                // A meter whose info lookup fails is left out of the file, so the CSV can have
                // fewer rows than there are meters.
                if (AdvancedMesh.gc_atten.TryGetInfo(info, out gce))
                {
                    MeterToClutter meterToClutter = new MeterToClutter(meter, gce);
                    meterToClutters.Add(meterToClutter);
                }
                else
                {
                    errorMsgs = "Error getting clutter info for code: " + info + " meterID: " + meter.meterID;
                    success = false;
                }

                // Checked after the info lookup, so when both steps fail for one meter the
                // ground-cover message is the one kept.
                if (groundcoverSuccess)
                {
                    anyClutterSuccess = true;
                }
                else
                {
                    errorMsgs = "Error accessing clutter for meterID: " + meter.meterID;
                    success = false;
                }
            }


            // Errors are reported, but the export still goes ahead with the meters that did
            // resolve.
            if (!success)
            {
                // If every ground-cover read failed, a single message pointing at the land use
                // database replaces the per-meter errors.
                if (!anyClutterSuccess)
                {
                    errorMsgs = "No clutter values were successfully read. Check land use database.";
                }

                MessageBox.Show("One or more errors encountered:\n\n" + errorMsgs);
            }

            {
                // The file is written only when this returns true. The dialog starts in the
                // project directory with the CSV filter, and a cancel writes nothing even though
                // the lookups have already run.
                string writePath;
                if (MeshUtilities.RunSaveFileDialog(ALLATIA.Util.DataPath.GetProjectDir(), out writePath, MeshUtilities.CSVTextFilter))
                {
                    var csvLines = new List<string>(meterToClutters.Count);

                    // The header goes first, followed by rows in meter order; with no resolved
                    // meters the file holds only the header.
                    csvLines.Add(MeterToClutter.CSVHeader());

                    foreach (MeterToClutter meterToClutter in meterToClutters)
                    {
                        string csvLine = meterToClutter.ToCSV();
                        csvLines.Add(csvLine);
                    }

                    File.WriteAllLines(writePath, csvLines);
                }
            }
        }

        private void cacheToCSVButton_MouseEnter(object sender, EventArgs e)
        {
            // Describes the transmitter, meter and value layout of each cache line shown while the
            // pointer is over the button.
            infoLabel.Text = "Example line: t4,m23456,-67.00 \nWhere \"t\" and \"m\" are for transmitter and meter.";
        }

        private void meterToClutter_MouseEnter(object sender, EventArgs e)
        {
            infoLabel.Text = "Uses current raw points file. Output format: \"" + MeterToClutter.CSVHeader() + "\"";
        }

        /// <summary>
        /// True only while InfoToControls is running, so that method cannot start again from inside
        /// a handler it triggers.
        /// </summary>
        bool isLoading;

        private void cb_Processor_CheckedChanged(object sender, EventArgs e)
        {
            // Settings are written before the spinner is enabled or disabled. When the box is
            // checked, the thread count follows ProcessorCount and the spinner is greyed out.
            ControlsToInfo();
            if (cb_Processor.Checked)
            {
                num_Threads.Enabled = false;
            }
            else
            {
                num_Threads.Enabled = true;
            }
        }

        private void num_Threads_ValueChanged(object sender, EventArgs e)
        {
            ControlsToInfo();
        }

        private void InfoToControls()
        {
            // Setting Checked and Value below fires the change handlers, which write back to
            // AdvancedMesh. The flag stops this method from being entered again, but it does not
            // stop those handlers.
            if (!isLoading)
            {
                isLoading = true;

                // Setting Checked fires cb_TaskOwnerRunDirect_CheckedChanged when the value
                // changes, which writes the same value back to TaskOwner.RunDirect.
                cb_TaskOwnerRunDirect.Checked = ALLATIA.Util.TaskOwner.RunDirect;

                // Example: with useProcessorCount true on an 8-core machine, the box is checked,
                // its handler sets numberOfThreads to 8, and the spinner then shows 8.
                if (AdvancedMesh.useProcessorCount)
                {
                    cb_Processor.Checked = true;
                    // Shows the processor count so the spinner matches the value ControlsToInfo
                    // stores.
                    num_Threads.Value = System.Environment.ProcessorCount;
                }
                else
                {
                    // The box is cleared before the spinner is set, so the ValueChanged handler
                    // stores the spinner value and not the processor count.
                    cb_Processor.Checked = false;
                    num_Threads.Value = AdvancedMesh.numberOfThreads;
                }

                isLoading = false;
            }
        }

        private void ControlsToInfo()
        {
            // With the box checked, the spinner value is ignored and numberOfThreads tracks the
            // processor count.
            AdvancedMesh.useProcessorCount = cb_Processor.Checked;

            if (AdvancedMesh.useProcessorCount)
            {
                AdvancedMesh.numberOfThreads = System.Environment.ProcessorCount;
            }
            else
            {
                // The spinner holds a decimal, which is cast to int here; the value is stored only
                // while the processor-count box is clear.
                AdvancedMesh.numberOfThreads = ((int)num_Threads.Value);
            }
        }

        /// <summary>
        /// Load runs before the form first appears, so the controls show the current static
        /// settings instead of the designer defaults.
        /// </summary>
        private void MeshTools_Load(object sender, EventArgs e)
        {
            InfoToControls();
        }

        /// <summary>
        /// The checkbox is the only source for this value, so loading it in InfoToControls and
        /// handling its change keep the two in step.
        /// </summary>
        private void cb_TaskOwnerRunDirect_CheckedChanged(object sender, EventArgs e)
        {
            // Applied at once for every later TaskOwner task, not only the ones this dialog
            // starts.
            ALLATIA.Util.TaskOwner.RunDirect = cb_TaskOwnerRunDirect.Checked;
        }

        /// <summary>
        /// Releases the components container, if there is one, before the base form disposes its
        /// controls.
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
        /// Creates the controls, places them and connects every handler. The spinner keeps its
        /// default range, and Done closes the dialog with DialogResult.OK without writing anything.
        /// </summary>
        private void InitializeComponent()
        {
            this.cacheToCSVButton = new System.Windows.Forms.Button();
            this.doneButton = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.infoLabel = new System.Windows.Forms.Label();
            this.meterToClutter = new System.Windows.Forms.Button();
            this.num_Threads = new System.Windows.Forms.NumericUpDown();
            this.cb_Processor = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_TaskOwnerRunDirect = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.num_Threads)).BeginInit();
            this.SuspendLayout();
            // 
            // cacheToCSVButton
            // 
            this.cacheToCSVButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.cacheToCSVButton.Location = new System.Drawing.Point(13, 13);
            this.cacheToCSVButton.Name = "cacheToCSVButton";
            this.cacheToCSVButton.Size = new System.Drawing.Size(490, 23);
            this.cacheToCSVButton.TabIndex = 0;
            this.cacheToCSVButton.Text = "Write cache to CSV";
            this.cacheToCSVButton.UseVisualStyleBackColor = true;
            this.cacheToCSVButton.Click += new System.EventHandler(this.cacheToCSVButton_Click);
            this.cacheToCSVButton.MouseEnter += new System.EventHandler(this.cacheToCSVButton_MouseEnter);
            // 
            // doneButton
            // 
            this.doneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.doneButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.doneButton.Location = new System.Drawing.Point(428, 117);
            this.doneButton.Name = "doneButton";
            this.doneButton.Size = new System.Drawing.Size(75, 23);
            this.doneButton.TabIndex = 1;
            this.doneButton.Text = "Done";
            this.doneButton.UseVisualStyleBackColor = true;
            // 
            // infoLabel
            // 
            this.infoLabel.AutoSize = true;
            this.infoLabel.Location = new System.Drawing.Point(18, 79);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(0, 13);
            this.infoLabel.TabIndex = 2;
            // 
            // meterToClutter
            // 
            this.meterToClutter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.meterToClutter.Location = new System.Drawing.Point(13, 42);
            this.meterToClutter.Name = "meterToClutter";
            this.meterToClutter.Size = new System.Drawing.Size(490, 23);
            this.meterToClutter.TabIndex = 3;
            this.meterToClutter.Text = "Write meter to clutter CSV";
            this.meterToClutter.UseVisualStyleBackColor = true;
            this.meterToClutter.Click += new System.EventHandler(this.meterToClutter_Click);
            this.meterToClutter.MouseEnter += new System.EventHandler(this.meterToClutter_MouseEnter);
            // 
            // num_Threads
            // 
            this.num_Threads.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.num_Threads.Location = new System.Drawing.Point(115, 120);
            this.num_Threads.Name = "num_Threads";
            this.num_Threads.Size = new System.Drawing.Size(47, 20);
            this.num_Threads.TabIndex = 4;
            this.num_Threads.ValueChanged += new System.EventHandler(this.num_Threads_ValueChanged);
            // 
            // cb_Processor
            // 
            this.cb_Processor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cb_Processor.AutoSize = true;
            this.cb_Processor.Location = new System.Drawing.Point(168, 121);
            this.cb_Processor.Name = "cb_Processor";
            this.cb_Processor.Size = new System.Drawing.Size(124, 17);
            this.cb_Processor.TabIndex = 5;
            this.cb_Processor.Text = "Use processor count";
            this.cb_Processor.UseVisualStyleBackColor = true;
            this.cb_Processor.CheckedChanged += new System.EventHandler(this.cb_Processor_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 122);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Number of threads:";
            // 
            // cb_TaskOwnerRunDirect
            // 
            this.cb_TaskOwnerRunDirect.AutoSize = true;
            this.cb_TaskOwnerRunDirect.Location = new System.Drawing.Point(12, 98);
            this.cb_TaskOwnerRunDirect.Name = "cb_TaskOwnerRunDirect";
            this.cb_TaskOwnerRunDirect.Size = new System.Drawing.Size(168, 17);
            this.cb_TaskOwnerRunDirect.TabIndex = 7;
            this.cb_TaskOwnerRunDirect.Text = "Run TaskOwner tasks directly";
            this.cb_TaskOwnerRunDirect.UseVisualStyleBackColor = true;
            this.cb_TaskOwnerRunDirect.CheckedChanged += new System.EventHandler(this.cb_TaskOwnerRunDirect_CheckedChanged);
            // 
            // MeshTools
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(515, 152);
            this.Controls.Add(this.cb_TaskOwnerRunDirect);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cb_Processor);
            this.Controls.Add(this.num_Threads);
            this.Controls.Add(this.meterToClutter);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.doneButton);
            this.Controls.Add(this.cacheToCSVButton);
            this.Name = "MeshTools";
            this.ShowIcon = false;
            this.Text = "Mesh Tools";
            this.Load += new System.EventHandler(this.MeshTools_Load);
            ((System.ComponentModel.ISupportInitialize)(this.num_Threads)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
