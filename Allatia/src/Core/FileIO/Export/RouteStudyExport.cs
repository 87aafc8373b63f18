/*
 * Exports the point results of an rxx study file to CSV or MIF. BrowseAndSave settles the
 * destination name, optionally through a save dialog, and calls Export. Export validates source
 * and destination, rebuilds collection from the rxx through ReadRxxFile and
 * CreateCollectionPoints, then hands it to the subclass's WriteFile. Each result entry becomes a
 * RouteStudyPoint, or an MptStudyPoint with a serial number and per-server Fresnel and angle
 * values when bForMpt is set, and each point formats its own CSV and MIF rows. Export catches
 * failures and shows them in message boxes.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ALLATIA.Core.FileIO.Export
{
    /// <summary>
    /// Base class for the exporters: subclasses set _fileExt and _fileExtFilter in their
    /// constructors and implement WriteFile over collection.
    /// </summary>
    public abstract class RxxExport
    {
        protected string _sourceFile;
        public string SourceFile { get { return _sourceFile; } set { _sourceFile = value; } }
        protected string _destinationFile;
        protected string _fileExt = "";
        protected string _fileExtFilter = "";

        /// <summary>
        /// Holds lists of points; CreateCollectionPoints clears it and then adds exactly one list.
        /// </summary>
        public List<LinkedList<RouteStudyPoint>> collection = new List<LinkedList<RouteStudyPoint>>();
        /// <summary>
        /// Results at or below this value mean the point has no server.
        /// </summary>
        protected double SCALE_INVALID = -31999.0;

        protected allatia.rxx.Rxx rxx;
        protected allatia.areaStudy.AreaStudyDef areaStudyDef;
        /// <summary>
        /// Set by ReadRxxFile to true when the study definition's Properties is exactly MLS1 or
        /// MLS2.
        /// </summary>
        protected bool bIsMLS;


        public RxxExport(string rxxFile)
        {
            SourceFile = rxxFile;
            _destinationFile = "";
        }

        abstract protected void WriteFile(string fileName);
        /// <summary>
        /// Runs validation, reading and writing in that order, so WriteFile always sees a freshly
        /// rebuilt collection. Exceptions from these steps, including the ArgumentExceptions thrown
        /// by ReadRxxFile and WriteFile, are caught here and shown with the source file name.
        /// bPromptUser only controls the success message.
        /// </summary>
        protected void Export(bool bPromptUser, bool bForMpt)
        {
            try
            {
                if (areSourceAndDestinationOK())
                {
                    collection.Clear();
                    ReadRxxFile(SourceFile, bForMpt);
                    WriteFile(_destinationFile);

                    if (bPromptUser)
                    {
                        System.Windows.Forms.MessageBox.Show(_destinationFile + " was created.");
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Failed to Export: " + SourceFile + ".  With this error message: " + ex.ToString(), "Warning");
            }
        }

        /// <summary>
        /// Returns the destination name used, or an empty string when the dialog is cancelled. The
        /// name is returned even when Export then fails, because Export reports its errors itself.
        /// </summary>
        public string BrowseAndSave(string outputFile, bool bPromptUser, bool bForMpt)
        {
            // A non-empty argument replaces the stored destination. An empty stored destination
            // forces the dialog, and that also turns on the success message.
            if (outputFile.Length != 0) _destinationFile = outputFile;
            if(_destinationFile == null || _destinationFile.Length <= 0) bPromptUser = true;

            if (bPromptUser)
            {
                System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
                sfd.Filter = _fileExtFilter;
                if(_destinationFile.Trim().Length != 0)
                    sfd.FileName = _destinationFile.Trim();
                else
                {
                    sfd.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();
                    sfd.FileName = "";
                }
                if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return "";
                }
                _destinationFile = sfd.FileName;
            }

            if (_destinationFile != null && _destinationFile.Length > 0)
            {
                // Appends the extension when the name has no dot, or when the extension appears
                // nowhere in the lower-cased name. Examples with .csv: "out" becomes "out.csv",
                // "out.txt" becomes "out.txt.csv", and "OUT.CSV" is kept.
                int ix = _destinationFile.ToLower().LastIndexOf(".");
                if (ix == -1)
                    _destinationFile = _destinationFile + _fileExt;
                else
                {
                    ix = _destinationFile.ToLower().LastIndexOf(_fileExt);
                    if (ix == -1)
                        _destinationFile = _destinationFile + _fileExt;
                }
            }
            Export(bPromptUser, bForMpt);
            return _destinationFile;
        }
        
        // helper routines for BrowseAndSave
		private bool areSourceAndDestinationOK()
		{
			//Source
			if (SourceFile == null || SourceFile.Length == 0)
			{	
                System.Windows.Forms.MessageBox.Show("No Rxx Source file entered", "Warning");
				return false;
			}			
			if ( !System.IO.File.Exists(SourceFile) )
			{	
                System.Windows.Forms.MessageBox.Show("Source file does not exist: " + SourceFile, "Warning");
				return false;
			}

			//Destination
            if (_destinationFile == null || _destinationFile.Length == 0)
			{	
                System.Windows.Forms.MessageBox.Show("No " + _fileExt + " Destination file entered", "Warning");
				return false;
			}

			// A name without a directory part yields an empty directory string, which
			// Directory.Exists rejects, so the destination needs a path.
			string pathDest = System.IO.Path.GetDirectoryName(_destinationFile);
            if ( !System.IO.Directory.Exists(pathDest) )
			{
                System.Windows.Forms.MessageBox.Show("No directory exists for Destination file: " + _destinationFile, "Warning");
				return false;
			}

            // Only checks that the extension occurs somewhere in the lower-cased name, not that it
            // ends the name.
            int ix = _destinationFile.ToLower().LastIndexOf(_fileExt);
			if( ix < 0) 
			 {	
                 System.Windows.Forms.MessageBox.Show("Destination file does not have a " + _fileExt + " extension: " + _destinationFile, "Warning");
				 return false;
			}
            return true;
        }


        // Reads a Raster Plot rxx file and parses result table entries into a collection of Route Study Points (all records and fields)
        protected void ReadRxxFile(string rxxFileName, bool bForMpt)
        {
            // A missing file is reported by throwing, which Export turns into a message. Any later
            // failure is rethrown as an ArgumentException carrying only the inner message.
            if (rxxFileName.Length == 0 || !System.IO.File.Exists(rxxFileName))
                throw new ArgumentException("Rxx file name: \"" + rxxFileName + "\" does not exist");

            try
            {
                rxx = new allatia.rxx.Rxx(rxxFileName, true);
                allatia.areaStudy.AreaStudyDefs d = allatia.areaStudy.AreaStudyDefs.getInstance();
                // The study definition is looked up by rxx.kmap.
                areaStudyDef = d[rxx.kmap];
                bIsMLS = areaStudyDef.Properties.Equals("MLS1") || areaStudyDef.Properties.Equals("MLS2");

                CreateCollectionPoints(bForMpt);            // Calculate result points
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error reading & setup from rxx file: " + rxxFileName + ", " + ex.Message);
            }
        }


        // lookup the MLS transmitter ID from the server number.  Take result into account for setting to "No Server"
        string GetMLSIDFromServerNumber(int serverID, double result)
        {
            // Returns the trimmed SiteId of the first transmitter whose txIndex equals serverID.
            // It stays "No server" when the result is at or below SCALE_INVALID or no transmitter
            // matches. The search walks every transmitter entry on each call.
            string id = "No server";

            if (result <= SCALE_INVALID)       // Filter out "No server" points
                return id;

            // Loop thur the transmitters, look for matching transmitter ID
            for (int i = 0; i < rxx.numOfTx; i++)
            {
                allatia.rxx.TxEntry tx = rxx.getTxEntry(i);
                if (tx.txIndex == serverID)
                {
                    id = tx.SiteId.Trim();
                    break;
                }
            }
            return id;
        }



        // Create parseable structure from full rxx
        private void CreateCollectionPoints(bool bForMpt)
        {
            collection.Clear();

            // One point is built per rxx point entry, in entry order, into a single list. Each of
            // the three server numbers becomes a site id judged against its own result.
            LinkedList<RouteStudyPoint> pointCollection = new LinkedList<RouteStudyPoint>();
            for (int i = 0; i < rxx.PointEntryCount; i++)
            {
                allatia.rxx.PointEntry sp = rxx.getPointEntry(i);

                // The MPT variant is created when bForMpt is set so that the extra fields below
                // can be filled.
                RouteStudyPoint p = (bForMpt) ? new MptStudyPoint() : new RouteStudyPoint();

                p.latD = sp.latD;
                p.lngD = sp.lngD;
                p.elevation = sp.elevation;
                p.distance = sp.distance;

                p.serv1 = GetMLSIDFromServerNumber(sp.serv1, sp.res1);      // For MLS, take result into account
                p.serv2 = GetMLSIDFromServerNumber(sp.serv2, sp.res2);
                p.serv3 = GetMLSIDFromServerNumber(sp.serv3, sp.res3);
               
                p.res1 = sp.res1;
                p.res2 = sp.res2;
                p.res3 = sp.res3;

                if (bForMpt)
                {
                    MptStudyPoint mptp = p as MptStudyPoint;
                    if (mptp != null)
                    {
                        mptp.serialNumber = sp.serialNumber;

                        mptp.fresnel1 = sp.fresnel1;
                        mptp.fresnel2 = sp.fresnel2;
                        mptp.fresnel3 = sp.fresnel3;

                        mptp.azAngle1 = sp.azAngle1;
                        mptp.azAngle2 = sp.azAngle2;
                        mptp.azAngle3 = sp.azAngle3;

                        mptp.elAngle1 = sp.elAngle1;
                        mptp.elAngle2 = sp.elAngle2;
                        mptp.elAngle3 = sp.elAngle3;
                    }
                }
                pointCollection.AddLast(p);
            }
            collection.Add(pointCollection);		// For now do just one set of points (old code supported multiple sets-so keep like that in a collection structure)
        }
    }

    // Reprensents one result table line
    public class RouteStudyPoint
    {
        public double latD;
        public double lngD;
        public float elevation;
        public float distance;

        /// <summary>
        /// Site ids from GetMLSIDFromServerNumber, paired by number with res1 to res3.
        /// </summary>
        public string serv1;
        public string serv2;
        public string serv3;

        public double res1;
        public double res2;
        public double res3;
        public RouteStudyPoint()
        {
            latD = 0.0;
            lngD = 0.0;
            elevation = 0;
            distance = 0;

            serv1 = "";
            serv2 = "";
            serv3 = "";

            res1 = 0.0;
            res2 = 0.0;
            res3 = 0.0;
        }

        /// <summary>
        /// Writes longitude before latitude. Numbers use the invariant culture and text fields are
        /// written as they are.
        /// </summary>
        public virtual string ToCSV()
        {
            return lngD.ToString(CultureInfo.InvariantCulture) + ", " + latD.ToString(CultureInfo.InvariantCulture) + ", " + elevation.ToString(CultureInfo.InvariantCulture) + ", " + distance.ToString(CultureInfo.InvariantCulture)
            + ", " + serv1 + ", " + res1.ToString(CultureInfo.InvariantCulture) + ", " + serv2 + ", " + res2.ToString(CultureInfo.InvariantCulture) + ", " + serv3 + ", " + res3.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes an empty quoted serial number and then res1, matching the SerialNumber and Result
        /// columns that RxxToMIF declares.
        /// </summary>
        public virtual string ToMIF()
        {
            return "\"\"," + res1.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A route point that also carries a serial number and Fresnel, azimuth and elevation-angle
    /// values per server. These are filled only when exporting for MPT.
    /// </summary>
    public class MptStudyPoint : RouteStudyPoint
    {
        public string serialNumber;

        public float fresnel1;
        public float fresnel2;
        public float fresnel3;
        
        public float azAngle1;
        public float azAngle2;
        public float azAngle3;

        public float elAngle1;
        public float elAngle2;
        public float elAngle3;

        public MptStudyPoint()
            : base()
        {
            serialNumber = "";

            fresnel1 = 0;
            fresnel2 = 0;
            fresnel3 = 0;

            azAngle1 = 0;
            azAngle2 = 0;
            azAngle3 = 0;
            
            elAngle1 = 0;
            elAngle2 = 0;
            elAngle3 = 0;
        }
        /// <summary>
        /// Uses the base layout with the serial number first and the nine extra values appended in
        /// Fresnel, azimuth, elevation order, so each row has 20 fields.
        /// </summary>
        public override string ToCSV()
        {
            return serialNumber + ", " + lngD.ToString(CultureInfo.InvariantCulture) + ", " + latD.ToString(CultureInfo.InvariantCulture) + ", " + elevation.ToString(CultureInfo.InvariantCulture) + ", " + distance.ToString(CultureInfo.InvariantCulture)
                    + ", " + serv1 + ", " + res1.ToString(CultureInfo.InvariantCulture) + ", " + serv2 + ", " + res2.ToString(CultureInfo.InvariantCulture) + ", " + serv3 + ", " + res3.ToString(CultureInfo.InvariantCulture)
                    + ", " + fresnel1.ToString(CultureInfo.InvariantCulture) + ", " + fresnel2.ToString(CultureInfo.InvariantCulture) + ", " + fresnel3.ToString(CultureInfo.InvariantCulture)
                    + ", " + azAngle1.ToString(CultureInfo.InvariantCulture) + ", " + azAngle2.ToString(CultureInfo.InvariantCulture) + ", " + azAngle3.ToString(CultureInfo.InvariantCulture)
                    + ", " + elAngle1.ToString(CultureInfo.InvariantCulture) + ", " + elAngle2.ToString(CultureInfo.InvariantCulture) + ", " + elAngle3.ToString(CultureInfo.InvariantCulture);
        }
        public override string ToMIF()
        {
            // Quotes the serial number for the character column, then writes res1.
            return "\"" + serialNumber + "\"," + res1.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

    }


    // THIS IS THE RASTER CSV EXPORT SECTION
    public class RxxToCSV : RxxExport
    {
        public RxxToCSV(string rxxFile) : base(rxxFile)
        {
            _fileExt = ".csv";
            _fileExtFilter = "CSV Files (*.csv)|*.csv";
        }

        /// <summary>
        /// Writes one line per point with no header row, replacing any existing file.
        /// Encoding.GetEncoding(0) selects the system's default code page. Errors are rethrown as
        /// ArgumentException for Export to show.
        /// </summary>
        override protected void WriteFile(string csvFileName)
        {
            if (csvFileName.Length == 0)
                throw new ArgumentException("CSV output file name: \"" + csvFileName + "\" not specified");

            try
            {
                System.IO.StreamWriter sw = new StreamWriter(csvFileName, false, Encoding.GetEncoding(0));

                foreach (LinkedList<RouteStudyPoint> pointCollection in collection)
                {
                    foreach (RouteStudyPoint p in pointCollection)
                    {
                        string csvLine = p.ToCSV();
                        sw.WriteLine(csvLine);
                    }
                }
                sw.Close();
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error writing the CSV file: " + csvFileName + ", " + ex.Message);
            }

        }
    }


    // THIS IS THE RASTER MIF EXPORT SECTION
    public class RxxToMIF : RxxExport
    {
        public class MifSymbol
        {
            public bool bUsePoint; 
            /// <summary>
            /// Setting the colour keeps its red, green and blue but forces full opacity; reading
            /// returns the stored ARGB value.
            /// </summary>
            public int Argb
            {
                get { return color.ToArgb(); }
                set
                {
                    System.Drawing.Color c = System.Drawing.Color.FromArgb(value);
                    color = System.Drawing.Color.FromArgb(255, c);
                }
            }
            public System.Drawing.Color color = System.Drawing.Color.Black;
            public int symbol = 20;
            public int fontSize = 22;

            /// <summary>
            /// Packs the colour as R × 65536 + G × 256 + B, ignoring alpha. Example: R 255, G 128,
            /// B 0 gives 256 × (128 + 256 × 255) = 16744448.
            /// </summary>
            public int getMIFColorAsInt()
            {
                return color.B + (256 * (color.G + (256 * color.R)));
            }
        }

        ALLATIA.Core.ALLATIAColor.ALLATIAColorMap _ColorMap;
        /// <summary>
        /// This default instance is replaced by the constructor argument.
        /// </summary>
        private MifSymbol _MifSymbol = new MifSymbol();

        public RxxToMIF(string rxxFile, MifSymbol mifSymbol, ALLATIA.Core.ALLATIAColor.ALLATIAColorMap colorMap):base(rxxFile)
        {
            _MifSymbol = mifSymbol;
            _ColorMap = colorMap;

            _fileExt = ".mif";
            _fileExtFilter = "MIF Files (*.mif)|*.mif";
        }


        /// <summary>
        /// Declares a 16-character SerialNumber column and, when the first list has a first point,
        /// a decimal Result column. For each point it adds the ToMIF row, a point at longitude and
        /// latitude and, unless bUsePoint is set, a symbol coloured from res1 through the colour
        /// map. The final Write call produces the file.
        /// </summary>
        override protected void WriteFile(string fileName)
        {
            if (fileName.Length == 0)
                throw new ArgumentException("MIF output file name: \"" + fileName + "\" not specified");

            try
            {
                ALLATIA.Core.FileIO.MifMid.MifMid mif = new ALLATIA.Core.FileIO.MifMid.MifMid(fileName);

                mif.AddColumn(ALLATIA.Core.FileIO.MifMid.MifMid.ColumnTypes.Char, "SerialNumber", 16, 0);
                if (collection.Count > 0)
                {
                    LinkedList<RouteStudyPoint> pointCollection = collection[0];
                    RouteStudyPoint p = pointCollection.First.Value;
                    if (p != null)
                        mif.AddColumn(ALLATIA.Core.FileIO.MifMid.MifMid.ColumnTypes.Decimal, "Result" , 11, 2);
                }

                foreach (LinkedList<RouteStudyPoint> pointCollection in collection)
                {
                    foreach (RouteStudyPoint p in pointCollection)
                    {
                        string fieldValues = p.ToMIF(); // dependent on field typeinthe present output file
                        mif.AddData(fieldValues.Substring(0));  // DONT WANT LEADING ZERO TO DENOTE NUMERIC
                        // Coordinates are converted to decimal for the MIF writer, and longitude
                        // is passed first.
                        decimal lat = (decimal)p.latD;
                        decimal lng = (decimal)p.lngD;
                        mif.AddPoint(lng, lat);
                        if (!_MifSymbol.bUsePoint)
                        {
                            System.Drawing.Color cl = _ColorMap.GetMIFColorForValue(p.res1);
                            mif.AddSymbol(cl, _MifSymbol.symbol, _MifSymbol.fontSize);
                        }
                    }
                }
                mif.Write();
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error writing the MIF file: " + fileName + ", " + ex.Message);
            }

        }
    }
}
