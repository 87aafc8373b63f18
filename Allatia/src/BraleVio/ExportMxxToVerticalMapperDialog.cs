/*
 * Exports a gridded area study read from an .mxx file to a .grc file through the native VMCalls
 * library. The constructor checks that the native library is present and parses an XML string that
 * names the project, the source file, the destination file and a color map of thresholds and RGB
 * colors. When Export is clicked, the paths are checked and the mxx header is read. Each cell's
 * primary value then becomes a 1-based color class index, and the index grid, legend, colors and
 * encoded thresholds go to the native writer in one call. The color arrays filled by the XML parse
 * are shared state that the export step reads and, for range data, rewrites before it classifies
 * cells.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml;
using System.IO;


using ALLATIA.Util;
using ALLATIA.Util.Help;
using allatia.areaStudy;
using allatia.areaStudy.codecs;
using allatia.mxx;
using allatia.mxxData;
using allatia.mxxHeader;


namespace BraleVio
{
    /**
     * This dialog exports an existing .mxx AreaStudy to a file format that the
     * Vertical Mapper can read via VMTab2 call.
     */
    public class ExportMxxToVerticalMapperDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set to true only when the native library check in the constructor reports error number
        /// 0.
        /// </summary>
        private bool vmDllsExist = false;
        private String projectPath;
        private String sourceFile;
        private String destinationFile;
        private String projectName;
        /// <summary>
        /// One packed color per ColorMapEntry, with red in the low byte, green in the middle byte
        /// and blue in the high byte.
        /// </summary>
        private Int32[] colorArray;
        /// <summary>
        /// Threshold value of each ColorMapEntry, in map order, used both for legend text and for
        /// classifying range data cells.
        /// </summary>
        private Double[] colorValArrayDbl;
        /// <summary>
        /// Thresholds converted to 16-bit values during export, either by the study's codec or by
        /// rounding, and passed to the native writer next to the colors.
        /// </summary>
        private Int16[] colorValArrayShrt;
        /// <summary>
        /// One legend line per color entry, filled by CreateLegendValues and joined with "/" before
        /// the native call.
        /// </summary>
        private String[] legendStrArray;

        /// <summary>
        /// Header of the source file, set by ReadMxxFile and read by the export handler for the
        /// grid size, georeference and area study definition id.
        /// </summary>
        private MxxHeader mxxHeader;
        #region Form Items
        private IContainer components;
        private GroupBox groupBox1;
        private TextBox textBoxDestinationFile;
        private Button buttonDestinationBrowse;
        private Button buttonExport;
        private Button buttonClose;
        private Button buttonHelp;
        private SaveFileDialog saveFileDialog1;
        #endregion

        #region Properties
        public bool VMDllsExist
        {
            get
            {
                return this.vmDllsExist;
            }
        }
        public String ProjectPath
        {
            get
            {
                return this.projectPath;
            }
            set
            {
                this.projectPath = value;
            }
        }
        public String SourceFile
        {
            get
            {
                return this.sourceFile;
            }
            set
            {
                this.sourceFile = value;
            }
        }
        public String DestinationFile
        {
            get
            {
                // The getter rereads and trims the text box each time, so any edit the user makes
                // in the dialog wins over the value parsed from XML.
                this.destinationFile = textBoxDestinationFile.Text.Trim();
                return this.destinationFile;
            }
            set
            {
                this.destinationFile = value;
                // Setting a null value throws here on Trim, which is how a missing outputFileName
                // attribute surfaces during the XML parse.
                textBoxDestinationFile.Text = this.destinationFile.Trim();
            }
        }
        public String ProjectName
        {
            get
            {
                return this.projectName;
            }
            set
            {
                this.projectName = value;
            }
        }
        #endregion

        #region LIFECYCLE
        public ExportMxxToVerticalMapperDialog( String xmlStr)
        {
            InitializeComponent();
            // The native check returns a pointer to a VMErr structure that is copied into managed
            // memory, and a nonzero errNumber_ means the export library is unavailable.
            IntPtr err = VMCalls.VerifyVMDLLs();
            VMCalls.VMErr vmErr = (VMCalls.VMErr)Marshal.PtrToStructure(err, typeof(VMCalls.VMErr));
            if (vmErr.errNumber_ != 0)
            {
                MessageBox.Show("Optional support for Vertical Mapper Export does not exist." +
                    "\nTo use this option you must purchase it from ALLATIA.");
                Close();
            }
            else
            {
                vmDllsExist = true;
            }
            // The project path and the XML parse run whether or not the native check passed.
            this.ProjectPath = DataPath.GetProjectDir();
            ReadXMLString(xmlStr);
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Parses the layer description and fills the project, source and destination names and the
        /// four color arrays. The expected shape is an AreaStudyLayer element with projectName,
        /// mxxFileName and outputFileName attributes, then a ColorMap descendant with a size
        /// attribute and ColorMapEntry children carrying val, r, g and b. Any exception is rethrown
        /// as an ArgumentException whose message names the attribute last being read, because
        /// attrName is updated before each read.
        /// </summary>
        private void ReadXMLString(String xmlStr)
        {
            StringReader stringReader = new StringReader(xmlStr);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;
            String attrName = null;
            String attrStr = null;

            try
            {
                using (XmlReader xr = XmlReader.Create(stringReader, settings))
                {
                    // ReadToFollowing moves to the first AreaStudyLayer anywhere in the string, so
                    // attributes are read from that element.
                    if (!xr.ReadToFollowing("AreaStudyLayer"))
                    {
                        throw new ApplicationException(this.GetType().FullName
                                + ": Missing AreaStudyLayer element");
                    }
                    ProjectName = xr["projectName"];
                    if (ProjectName == null || ProjectName.Length == 0)
                    {
                        throw new ArgumentException("Missing/empty attribute: projectName");
                    }
                    attrName = "mxxFileName";
                    SourceFile = xr[attrName];
                    attrName = "outputFileName";
                    DestinationFile = xr[attrName];
                    if (!xr.ReadToDescendant("ColorMap"))
                    {
                        throw new ApplicationException("Missing ColorMap element");
                    }
                    using (XmlReader subXr = xr.ReadSubtree())
                    {
                        attrName = "size";
                        attrStr = xr.GetAttribute(attrName);
                        attrStr = attrStr.Trim();
                        // The declared size fixes the length of all four arrays. If fewer entries
                        // follow, the remaining slots keep their default values of zero or null.
                        uint size = UInt32.Parse(attrStr);

                        if (xr.ReadToDescendant("ColorMapEntry"))
                        {
                            this.colorArray = new int[size];
                            this.colorValArrayDbl = new Double[size];
                            this.colorValArrayShrt = new Int16[size];
                            this.legendStrArray = new String[size];
                            int n = 0;
                            do
                            {
                                attrName = "val";
                                attrStr = xr.GetAttribute(attrName);
                                attrStr = attrStr.Trim();
                                // Double.Parse uses the current culture, so the decimal separator
                                // expected in val depends on the machine's settings.
                                this.colorValArrayDbl[n] = Double.Parse(attrStr);

                                attrName = "r";
                                attrStr = xr.GetAttribute(attrName);
                                attrStr = attrStr.Trim();
                                Byte r = Byte.Parse(attrStr);

                                attrName = "g";
                                attrStr = xr.GetAttribute(attrName);
                                attrStr = attrStr.Trim();
                                Byte g = Byte.Parse(attrStr);

                                attrName = "b";
                                attrStr = xr.GetAttribute(attrName);
                                attrStr = attrStr.Trim();
                                Byte b = Byte.Parse(attrStr);
                                // Example: r=255, g=128, b=0 gives (0<<16)|(128<<8)|255 = 0x0080FF
                                // = 33023.
                                int rgb = (b << 16) | (g << 8) | r;
                                this.colorArray[n] = rgb;
                                n++;
                            } while (xr.ReadToNextSibling("ColorMapEntry"));
                        }
                    }// end of using subXr
                    attrName = "OtherValues";

                    xr.ReadToFollowing(attrName);
                } // end of using xr
            } // end of try
            catch (Exception e)
            {
                throw new ArgumentException("Missing/bad attribute: " + attrName + ", " + e.Message);
            }
        }
        #endregion

        #region CONTROL HANDLERS
        #region Buttons
        /// <summary>
        /// Lets the user pick the destination and then makes sure the name ends in .grc. The
        /// extension check runs even if the dialog is cancelled, using whatever text is in the box.
        /// Examples: "report" becomes "report.grc", "report.txt" becomes "report.txt.grc", and
        /// "report.GRC" is kept because the comparison is lower-cased.
        /// </summary>
        private void buttonDestinationBrowse_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = "GRC Files (*.grc)|*.grc";

            if (this.textBoxDestinationFile.Text.Trim().Length != 0)
            {
                this.saveFileDialog1.FileName = this.textBoxDestinationFile.Text.Trim();
            }
            else
            {
                // With an empty box the dialog opens in the project directory; otherwise it starts
                // from the typed name.
                this.saveFileDialog1.InitialDirectory = this.projectPath;
                this.saveFileDialog1.FileName = "";
            }
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.textBoxDestinationFile.Text = saveFileDialog1.FileName;
            }
            if (this.DestinationFile != null && this.DestinationFile.Length > 0)
            {
                int idx = this.DestinationFile.ToLower().LastIndexOf(".");
                if (idx == -1)
                {
                    this.DestinationFile += ".grc";
                }
                else
                {
                    idx = this.DestinationFile.ToLower().LastIndexOf(".grc");
                    if (idx == -1)
                    {
                        this.DestinationFile += ".grc";
                    }
                }
            } 
        }// end of buttonDestinationBrowse_Click        
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }// end of buttonClose_Click
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("exportmxxtoverticalmapperdlg");
        }// end of buttonHelp_Click
        /// <summary>
        /// Runs the whole export under a wait cursor. Any exception, including the
        /// ArgumentException rethrown from the inner block, ends up in the outer catch and is shown
        /// as a warning. Nothing is shown when the row count of the data does not match the header,
        /// because that branch has no else.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                if (areSourceAndDestinationOK())
                {
                    // mxxHeader must be set before the definition lookup below, which takes its id
                    // from the header.
                    ReadMxxFile();
                    AreaStudyDefs asds = AreaStudyDefs.getInstance();
                    AreaStudyDef asd = asds[mxxHeader.AreaStudyDefId];

                    // The flags choose how each cell is classified below: MLS, plain range,
                    // two-level or discrete, tested in that order.
                    bool isMLS = (asd.Properties.Equals("MLS1") || asd.Properties.Equals("MLS2"));
                    bool isDiscreteDataType = asd.isDiscreteDataType();
                    bool isRangeDataType = asd.isRangeDataType();
                    bool isTwoLevel = asd.Properties.Contains("TWOLEVEL");

                    bool isFS = asd.Properties.Equals("FIELDSTRENGTH");
                    bool isBER = asd.Properties.Equals("BER");
                    // For field strength and BER studies, the legend for the last class quotes the
                    // next-to-last threshold instead of the last one.
                    bool useNxtToLstValForNeg = (isFS || isBER);

                    CodecBaseDouble dblCodec = asd.CodecDouble;
                    //encode colorType values
                    for (int vIdx = 0; vIdx < this.colorValArrayShrt.Length; vIdx++)
                    {
                        if (isRangeDataType)
                        {
                            // Range thresholds are stored in the codec's encoded 16-bit form,
                            // while other types are just rounded, so 2.6 becomes 3.
                            this.colorValArrayShrt[vIdx] = dblCodec.encode(this.colorValArrayDbl[vIdx]);
                        }
                        else
                        {
                            this.colorValArrayShrt[vIdx] = (Int16)Math.Round(this.colorValArrayDbl[vIdx]);
                        }
                    }

                    // This must run before the cell loop, because for range data it may replace
                    // the last threshold with Double.MinValue, which the loop then uses.
                    CreateLegendValues(isDiscreteDataType, isRangeDataType, isTwoLevel, useNxtToLstValForNeg);
                    MxxDataRowFetcher dataRows = this.mxxHeader.getMxxDataRowFetcher();
                    if (dataRows.Count == this.mxxHeader.NumOfRows)
                    {
                        try
                        {
                            // Read the columns data into the buffers.
                            dataRows.OpenRead();

                            // The grid is row-major with NumInRow cells per row: with 200 columns,
                            // row 3 column 5 is index 3*200+5 = 605. Cells that get no class keep
                            // the default value 0.
                            Int32[] vmDataArray = new Int32[this.mxxHeader.NumInRow
                                * this.mxxHeader.NumOfRows];

                            for (int r = 0; r < dataRows.Count; r++)
                            {
                                MxxValueDecoded[] row = dataRows[r];

                                for (int c = 0; c < this.mxxHeader.NumInRow; c++)
                                {
                                    // macro only uses primary data.
                                    if (row[c].t1 > 0)
                                    {
                                        if (isMLS)
                                        {
                                            // MLS cells cycle through classes 1 to 11: t1=13 gives
                                            // 13%11+1 = 3.
                                            vmDataArray[((r * this.mxxHeader.NumInRow) + c)]
                                                    = ((int)row[c].t1 % 11) + 1;
                                        }
                                        else if (isRangeDataType && !isTwoLevel)
                                        {
                                            double val = row[c].v1;
                                            // The cell takes the first threshold it meets or
                                            // exceeds. With thresholds [-60, -80, -100] and value
                                            // -85, it fails -60 and -80 and meets -100, so it gets
                                            // class 3. If the last threshold was set to
                                            // Double.MinValue, every value meets it, so no cell
                                            // reaching this loop stays 0.
                                            for (int rngIdx = 0; rngIdx < this.colorValArrayDbl.Length; rngIdx++)
                                            {
                                                if (val >= colorValArrayDbl[rngIdx])
                                                {
                                                    vmDataArray[((r * this.mxxHeader.NumInRow) + c)]
                                                           = rngIdx + 1;
                                                    break;
                                                }
                                            }
                                        }
                                        else if (isTwoLevel)
                                        {
                                            // Two-level cells become class 1 for negative values
                                            // and class 2 otherwise, matching the "Shadow" and
                                            // "Not Shadow" legend order.
                                            if (row[c].v1 < 0.0)
                                            {
                                                vmDataArray[((r * this.mxxHeader.NumInRow) + c)]
                                                        = 1;
                                            }
                                            else
                                            {
                                                vmDataArray[((r * this.mxxHeader.NumInRow) + c)]
                                                        = 2;
                                            }
                                        }
                                        else // Discrete Data Type.
                                        {
                                            // Discrete cells shift the t1 code up by one, so code
                                            // 0 would become class 1.
                                            vmDataArray[((r * this.mxxHeader.NumInRow) + c)]
                                                = row[c].t1 + 1;
                                        }
                                    }
                                }// end of c loop.
                            } // end of r loop

                            int numOfRows = this.mxxHeader.NumOfRows;
                            int numOfColumns = this.mxxHeader.NumInRow;
                            Double centerLng = this.mxxHeader.CenterLng;
                            Double centerLat = this.mxxHeader.CenterLat;
                            int nx = this.mxxHeader.Nx;
                            int ny = this.mxxHeader.Ny;
                            Double gridSpacing = this.mxxHeader.GridSpacing;
                            String csvStr = "";
                            for (int lIdx = 0; lIdx < this.legendStrArray.Length; lIdx++)
                            {
                                // Each legend is followed by "/", so three legends A, B and C give
                                // "A/B/C/". A null legend slot adds only the separator.
                                csvStr += this.legendStrArray[lIdx] + "/";
                            }
                            // The color count, color array and encoded thresholds are passed
                            // together, so the three arrays must have the same length, which the
                            // XML parse ensures.
                            IntPtr err = VMCalls.WriteVMTabGRCFromList(this.DestinationFile, vmDataArray,
                                numOfColumns, numOfRows, centerLng, centerLat, 
                                nx, ny, gridSpacing, csvStr,
                                this.colorArray.Length, this.colorArray, this.colorValArrayShrt);
                            VMCalls.VMErr vmErr = (VMCalls.VMErr)Marshal.PtrToStructure(err, typeof(VMCalls.VMErr));
                            if (vmErr.errNumber_ != 0)
                            {
                                MessageBox.Show("Write VM error: " + vmErr.errMsg_);
                            }
                        } // end of try
                        catch(Exception ee)
                        {
                            throw new ArgumentException(ee.Message);
                        } // end of catch
                        finally
                        {
                            // The row fetcher is closed whether or not the write threw.
                            dataRows.Close();
                        } // end of finally
                        // This message is shown even when the native writer reported an error
                        // above, because that error is shown only as a message box and not thrown.
                        MessageBox.Show(this.DestinationFile + " was created.");
                     }// end of if numRows == this.mxxHeader.NumOfRows
                }// end of if areSourceAndDestinationsOK
            } // end of try
            catch(Exception ex)
            {
                MessageBox.Show("Failed to Export: " + this.SourceFile + ".  " +
                    "With this error message: " + ex.ToString(), "Warning");
            } // end of catch.
            Cursor = Cursors.Default;
        }// end of buttonExport_Click
        #endregion
        #endregion

        #region Private Functions
        /// <summary>
        /// Checks the source and destination in order and stops at the first failure with a
        /// warning: a source name is given, the source exists, a destination is given, its
        /// directory exists, and it contains ".grc". A bare file name such as "out.grc" has an
        /// empty directory part, which Directory.Exists rejects.
        /// </summary>
        private Boolean areSourceAndDestinationOK()
        {
            if (this.SourceFile == null || this.SourceFile.Length == 0)
            {
                MessageBox.Show("No Mxx Source file entered", "Warning");
                return false;
            }
            if (!File.Exists(this.SourceFile))
            {
                MessageBox.Show("Source file does not exist: " + this.SourceFile, "Warning");
                return false;
            }
            if (this.DestinationFile == null || this.DestinationFile.Length == 0)
            {
                MessageBox.Show("No .grc Destination file entered", "Warning");
                return false;
            }
            String dirStr = Path.GetDirectoryName(this.DestinationFile);
            if (!Directory.Exists(dirStr))
            {
                MessageBox.Show("No directory exists for Destination file: " + this.DestinationFile, "Warning");
                return false;
            }
            int idx = this.DestinationFile.ToLower().LastIndexOf(".grc");
            if (idx < 0)
            {
                MessageBox.Show("Destination file does not have a .grc extension: " + this.DestinationFile, "Warning");
                return false;
            }
            return true;
        } // end of areSourceANdDestinationOK
        /// <summary>Reads the header of a mx or mxz file and sets member data.
        /// </summary>
        private void ReadMxxFile()
        {
            // The null check runs outside the try, so this exception reaches the caller instead of
            // the error report below.
            if(this.SourceFile == null)
            {
                throw new ArgumentNullException();
            }
            MxxHeader mxxHdr;
            try
            {            
                // The area study definitions singleton is created if needed before the header is
                // built, and the export handler then indexes the same singleton.
                if(!AreaStudyDefs.HaveInstance)
                {
                    AreaStudyDefs.initialize(null);
                }
                mxxHdr = new MxxHeader(this.SourceFile);
                if (!mxxHdr.HasValidAsd)
                {
                    throw new MxxException("MxxHeader has invalid ASD: "
                            + mxxHdr.AsdErrMsg);
                }
            }
            catch (Exception e)
            {
                allatia.errorManagement.Message.Error("Fail reading MxxFile " 
                    + this.SourceFile,
                                "Problem Loading MxxFile:\n" + e.Message);
                // On failure the error is reported and the method returns without changing
                // mxxHeader.
                return;
            }
            this.mxxHeader = mxxHdr;
        } // end of ReadMxxFile()
        /// <summary>
        /// Fills legendStrArray for the data type, and for range data may also change the last
        /// threshold. Two-level maps get classes numbered 1, 2 and so on, with "Shadow" for the
        /// first and "Not Shadow" for the rest, and these replace the encoded thresholds. Discrete
        /// maps label each entry with its rounded value.
        /// </summary>
        private void CreateLegendValues(Boolean isDiscreteDataType,
            Boolean isRangeDataType, Boolean isTwoLevel, 
            Boolean useNxtToLstValForNeg)
        {
            if (isTwoLevel)
            {
                for (int i = 0; i < this.colorValArrayShrt.Length; i++)
                {
                    colorValArrayShrt[i] = (Int16)(i + 1);
                    if (i==0)
                    {
                        this.legendStrArray[i] = "Shadow";
                    }
                    else 
                    {
                        this.legendStrArray[i] = "Not Shadow";
                    }
                }

            }
            else if(isRangeDataType)
            {
                for (int i = 0; i < this.colorValArrayDbl.Length; i++)
                {
                    this.legendStrArray[i] = "Greater or equal to " + this.colorValArrayDbl[i];
                }
                // Example with useNxtToLstValForNeg and thresholds [-60, -80, -100]: the legends
                // become "Greater or equal to -60", "Greater or equal to -80" and "Less than -80",
                // and -100 is replaced by Double.MinValue. Without that flag, the replacement
                // happens only when the last two thresholds are equal, and the last legend then
                // quotes that shared value.
                if (this.colorValArrayDbl.Length > 1
                    && (useNxtToLstValForNeg
                            || (this.colorValArrayDbl[this.colorValArrayDbl.Length - 1]
                    == this.colorValArrayDbl[this.colorValArrayDbl.Length - 2])))
                {
                    //In a Vertical Mapper bar chart are "Less than last value" doesn't work,
                    //So use the last value, and set the empty color.
                    if(useNxtToLstValForNeg)
                    {
                        this.legendStrArray[this.legendStrArray.Length - 1] = 
                            "Less than " + this.colorValArrayDbl[
                            this.colorValArrayDbl.Length - 2];
                    }
                    else
                    {
                        this.legendStrArray[this.legendStrArray.Length - 1] = 
                            "Less than " + this.colorValArrayDbl[
                            this.colorValArrayDbl.Length - 1];
                    }                
                    this.colorValArrayDbl[this.colorValArrayDbl.Length - 1] = 
                        Double.MinValue;
                }
            }
            else
            {
                for (int i = 0; i < this.colorValArrayShrt.Length; i++)
                {
                    this.legendStrArray[i] = "Greater or equal to " + this.colorValArrayShrt[i];
                }
            }
        } // end of CreateLegendValues
        #endregion
        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer's component container, and only on an explicit dispose,
            // before the base form disposes itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Code generated by the Windows Form Designer
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonDestinationBrowse = new System.Windows.Forms.Button();
            this.textBoxDestinationFile = new System.Windows.Forms.TextBox();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonDestinationBrowse);
            this.groupBox1.Controls.Add(this.textBoxDestinationFile);
            this.groupBox1.Location = new System.Drawing.Point(13, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(568, 54);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Destination";
            // 
            // buttonDestinationBrowse
            // 
            this.buttonDestinationBrowse.Location = new System.Drawing.Point(487, 19);
            this.buttonDestinationBrowse.Name = "buttonDestinationBrowse";
            this.buttonDestinationBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonDestinationBrowse.TabIndex = 1;
            this.buttonDestinationBrowse.Text = "Browse";
            this.buttonDestinationBrowse.UseVisualStyleBackColor = true;
            this.buttonDestinationBrowse.Click += new System.EventHandler(this.buttonDestinationBrowse_Click);
            // 
            // textBoxDestinationFile
            // 
            this.textBoxDestinationFile.Location = new System.Drawing.Point(7, 20);
            this.textBoxDestinationFile.Name = "textBoxDestinationFile";
            this.textBoxDestinationFile.Size = new System.Drawing.Size(474, 20);
            this.textBoxDestinationFile.TabIndex = 0;
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(13, 90);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(75, 23);
            this.buttonExport.TabIndex = 1;
            this.buttonExport.Text = "Export";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(208, 138);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(310, 138);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 3;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // ExportMxxToVerticalMapperDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(593, 173);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.groupBox1);
            this.Name = "ExportMxxToVerticalMapperDialog";
            this.Text = "Export ALLATIA  Mxx To Vertical Mapper Dialog";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
