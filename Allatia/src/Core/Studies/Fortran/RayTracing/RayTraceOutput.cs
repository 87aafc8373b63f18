using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core;
using ALLATIA.Core.Tx;
using ALLATIA.Core.FileIO;
using ALLATIA.Core.SystemInfo._1G2G3G;
using ALLATIA.Core.FileIO.Export.Remcom;
using ALLATIA.Core.Studies.Fortran.RayTracing;
using allatia.geoMap;

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    /// <summary>
    /// A box containing everything you need to be able to write one of these 
    /// windows based RTO (what's that really mean?) files.
    /// 
    /// CREATION ORDER:  This is NOT part of the command, reserve for possible future version of Remcom.  Always use 0
    /// PTS LENGTH:   Actual length of pts LIST!!.  I dont even know why we need this.
    /// pts:  This contains routes followed by what we think is peak and mean delays.  Though, i'm not sure which is which
    /// TxHeader:  This is just the header piece of the window packet.
    /// </summary>
    public class RTEFileCreator
    {
        /// <summary>
        /// Base name only. WriteBinary appends ".rte", and WriteOutRTEfiles uses the same base name
        /// to build the CRC path, so the two names always match.
        /// </summary>
        public string filename; // filename with no extension

        // transmitter pertinant information
        public RTE_Header txHead;
        /// <summary>
        /// One entry per receive point, in the same order as recPositions. SetPointAtPosition only
        /// copies positions when the two counts are equal.
        /// </summary>
        public List<IndividualPoint> pts;

        // ancillary information
        public int CREATION_ORDER;
        bool usingMultipleAntenna;
        public AntennaHolder theAntenna = new AntennaHolder();

        /// <summary>
        /// Cut-off in the range units returned by SphereUtils. SetupRTEPointsFromFiles leaves
        /// points beyond it at the default -300 values.
        /// </summary>
        public double studyRange = 3.141;
        /// <summary>
        /// Stays at 1 until SetFrequencyAndEirp is called. Until then the field-strength term of
        /// every point is short by 20*log10(freq).
        /// </summary>
        double twentylogtenfreq = 1;
        double fieldPowerCorrection = 1;

        /// <summary>
        /// Receive points in route order. The index + 1 is the receiver ID used to look up rays in
        /// the paths files.
        /// </summary>
        public List<routePos> recPositions = new List<routePos>();

        public int GetReceivePointCount() { return recPositions.Count; }

        /// <summary>
        /// The sector name is used both as the file base name and as the header site ID. The site
        /// ID is written as exactly 8 ASCII bytes, so longer names are cut in the file.
        /// </summary>
        public RTEFileCreator(int creating, string sectorname, bool isMultipleAntenna)
        {
            filename = sectorname;
            txHead = new RTE_Header();
            txHead.siteid = sectorname;
            pts = new List<IndividualPoint>();
            CREATION_ORDER = creating;
            usingMultipleAntenna = isMultipleAntenna;
        }

        /// <summary>
        /// Example: freq 900 gives 20*log10(900) ≈ 59.08. The eirp argument is not used, and the
        /// correction is reset to 1.
        /// </summary>
        public void SetFrequencyAndEirp(double freq, double eirp)
        {
            twentylogtenfreq = 20.0 * Math.Log10(freq);

            fieldPowerCorrection = 1;
        }

        /// <summary>
        /// loads in all the calculated points from remcom and computs the relative distance
        /// from reciever to transmittter
        /// </summary>
        /// <returns>True if sucessful, false otherwise.</returns>
        public bool SetPointAtPosition()
        {
            if (pts == null) return (false);

            if (pts.Count == recPositions.Count)
            {
                for (int i = 0; i < recPositions.Count; i++)
                {
                    pts[i].xln_route = recPositions[i].longitude;
                    pts[i].xlt_route = recPositions[i].latitude;
                    pts[i].ptn_elev = (float)recPositions[i].elevation;
                    // This value is overwritten by the summed distance below. It only survives if
                    // the loop below is removed.
                    pts[i].dxx_route = (float)recPositions[i].dxx_route;
                }

                // Now Compute distance from Tx, using Haversine
                pts[0].dxx_route = 0;
                for( int i=1; i<recPositions.Count; i++ )
                {
                    double range = 0;
                    double bearing = 0;
                    SphereUtils.GetBearingAndDistance_ALLATIA_Radius(recPositions[i].latitude, recPositions[i].longitude,
                        recPositions[i - 1].latitude, recPositions[i - 1].longitude,
                        out bearing, out range);
                    // Running total. Example: steps of 0.5 and 0.7 give 0, 0.5, 1.2.
                    pts[i].dxx_route = pts[i - 1].dxx_route + (float)range;

                }

                return (true);
            }
            return (false);
        }


        /// <summary>
        /// Writes num zero bytes. WriteBinary uses it for whole 606-byte filler records.
        /// </summary>
        public static void AddDummyRecord( ref BinaryWriter bw, int num )
        {
            byte d = 0;
            for (int z = 0; z < num; z++)
            {
                bw.Write(d);
            }
        }

        /// <summary>
        /// Here is where we could possibly have to change things based on file format
        /// If we find that the values change in the rte files, we sould do this in here
        /// 
        /// For MPT Files going into Remcom, the files are be written out to the rte directory
        /// and this is OK.
        /// </summary>
        /// <param name="theDir"></param>
        /// <returns></returns>
        public string WriteBinary(string theDir)
        {
            // The empty string is the only "not written" signal. When an exception is caught, the
            // empty string is returned as well.
            if (!Directory.Exists(theDir)) return (""); // can't write out to non-existent directory;

            string fname;

            // theDir must not end in a backslash, or the path gets a double separator.
            // WriteOutRTEfiles passes "...rte" or "...rte\\remoteN" with no trailing slash.
            fname = theDir + "\\" + filename + ".rte";

            try
            {
                // FileMode.Create truncates an existing file of the same name.
                FileStream fs = new FileStream(fname, System.IO.FileMode.Create);
                BinaryWriter bw = new BinaryWriter(fs);

                // The header is exactly 606 bytes: 20 (version) + 4 (nbytes) + 8 (site ID) + 16
                // (lat/lon doubles) + 16 (four floats) + 2 (polarisation) + 4 (kyant) + 16 (four
                // floats) + 512 (two 256-byte names) + 8 (rxantht, l_use_l) = 606. This matches
                // RTE_Header.nbytes.
                this.txHead.WriteHeader(ref bw);

                // Three all-zero records of header size come between the header and the first
                // point. Readers expect points to start at byte 4*606 = 2424.
                for (int i=1; i<=3; i++)
                {
                    AddDummyRecord(ref bw, (606)); 
                }
                // Each point is also 606 bytes, so point k starts at 2424 + k*606.
                foreach (IndividualPoint p in pts)
                {
                    p.WritePoint(ref bw);
                }

                bw.Close();

            }
            catch (Exception ee)
            {
                // Errors are shown to the user rather than thrown, and the empty string is
                // returned so callers can tell a failed write from a good one.
                MessageBox.Show(ee.ToString());
                return "";
            }
            return fname;
        }

        /// <summary>
        /// This method takes the filename, like "MyProject" and the remoteid, then 
        /// returns the full path to the file
        /// 
        /// projDir = "c:\tpm\MyProject\"
        /// filename = "MyProject"
        /// remoteid = 1
        /// return "c:\tpm\MyProject\rte\remote1\MyProject.rte"
        /// </summary>
        /// <param name="projDir"></param>
        /// <param name="filename"></param>
        /// <param name="remoteid"></param>
        /// <returns></returns>
        public static string getRteName(string projDir, string filename, int remoteid)
        {
            // projDir must end with a backslash. Example: "c:\\tpm\\P\\", "P", 1 gives
            // "c:\\tpm\\P\\rte\\remote1\\P.rte".
            return projDir + "rte\\remote" + remoteid.ToString() + "\\" + filename + ".rte";
        }


        /// <summary>
        /// This takes the rteFilePile given in and writes it to the directory specified.
        /// It also takes the remoteid and adds "\\remote"+remoteid.ToS() to the dir.
        /// 
        /// So." c:\\TPM\\" becomes "c:\\TPM\\remote1\\"
        /// </summary>
        /// <param name="projDir"></param>
        /// <param name="rteFilePile"></param>
        /// <param name="remoteid"></param>
        /// <param name="useRemote"></param>
        /// <returns></returns>
        public static List<string> WriteOutRTEfiles(string projDir, List<RTEFileCreator> rteFilePile, int remoteid, bool useRemote)
        {
            // One returned path per input file, in the same order. An entry is "" when its
            // directory did not exist or the write failed.
            List<string> possFilenames = new List<string>();
            string rtedir;
            if (useRemote)
            {
                // Must give the same directory that getRteName builds, so the CRC file names the
                // .rte file that was just written.
                rtedir = "rte\\remote" + remoteid.ToString();
            }
            else
            {
                rtedir = "rte";
            }

            // Every .rte file is written before its CRC file. The order matters because the CRC is
            // made from the finished file.
            for (int i = 0; i < rteFilePile.Count; i++)
            {
                possFilenames.Add(rteFilePile[i].WriteBinary(projDir + rtedir));
                if (possFilenames[i] == "") continue;

                if (useRemote)
                {
                    // Send to Remote Rendering Machine, by CRC File copied into
                    // Remote Dir.  Associated Files will be pulled from homedir by Remcom.
                    string crcFilename = getRteName(projDir, rteFilePile[i].filename, remoteid);
                    RayManager.MakeCRCFileForMPTFilename(crcFilename);
                }
                else
                {
                    // NotUsing Remote: Local Drive: Just make CRC file in local rte Directory
                    string crcFilename = projDir + "rte\\"+rteFilePile[i].filename + ".rte";
                    RayManager.MakeCRCFileForMPTFilename(crcFilename);
                }
            }

            return possFilenames;
        }

        /// <summary>
        /// This method takes in the give Raymanager, then it locates all the remcom regular 
        /// files and gets the paths from the rays that are there and inputs them into the 
        /// rte files.
        /// </summary>
        /// <param name="theRayManager"></param>
        /// <param name="rayDataDir"></param>
        /// <param name="files"></param>
        public static void CollectGridPtDataFromFile(RayManager theRayManager,
            string rayDataDir, List<RTEFileCreator> files)
        {
            for (int x = 0; x < files.Count; x++)
            {
                RTEFileCreator theFile = files[x];
                string vPathFilename = theRayManager.getRemcomCopyName(theFile.filename, "paths", true);
                string hPathFilename = theRayManager.getRemcomCopyName(theFile.filename, "paths", false);
                PathsToKML p = new PathsToKML();
                // Start empty, so a missing paths file leaves TryGetValue failing and every point
                // gets an empty ray path.
                Dictionary<int, PathsToKML.RcvrRayPath> ptNumToVRayPath =
                    new Dictionary<int, PathsToKML.RcvrRayPath>();
                Dictionary<int, PathsToKML.RcvrRayPath> ptNumToHRayPath =
                    new Dictionary<int, PathsToKML.RcvrRayPath>();

                if (File.Exists(vPathFilename))
                {
                    List<PathsToKML.RcvrRayPath> vRays = p.GetRaysFromRemcomFile(vPathFilename);
                    ptNumToVRayPath =
                        GRXFileCreation.getDictFromPtNumToRayPath(vRays);
                }
                if (File.Exists(hPathFilename))
                {
                    List<PathsToKML.RcvrRayPath> hRays = p.GetRaysFromRemcomFile(hPathFilename);
                    ptNumToHRayPath =
                        GRXFileCreation.getDictFromPtNumToRayPath(hRays);
                }

                // Replaces any earlier points. pts then has exactly recPositions.Count entries in
                // route order.
                theFile.pts = new List<IndividualPoint>();

                // we need to parse out the h and the v of all the rays
                // in the pathsToKML, the outputpaths returns a dictionary
                // which contains all rcv point ids with the rays that 
                // are associated with it.

                for (int recvPt = 0; recvPt < theFile.recPositions.Count; recvPt++)
                {
                    // Receiver IDs in the paths files start at 1, while recPositions starts at 0.
                    int recevePointID = recvPt + 1;
                    routePos recPos = theFile.recPositions[recvPt];

                    PathsToKML.RcvrRayPath thePathVert;
                    PathsToKML.RcvrRayPath thePathHor;

                    if (!ptNumToVRayPath.TryGetValue(recevePointID, out thePathVert))
                    {
                        // An empty path has no rays. SetupRTEPointsFromFiles then leaves range at
                        // MaxValue and returns a default point.
                        thePathVert = new PathsToKML.RcvrRayPath(recevePointID);
                    }
                    if (!ptNumToHRayPath.TryGetValue(recevePointID, out thePathHor))
                    {
                        thePathHor = new PathsToKML.RcvrRayPath(recevePointID);
                    }

                    IndividualPoint pt = theFile.SetupRTEPointsFromFiles(recPos, thePathVert, thePathHor);
                    theFile.pts.Add(pt);
                }
            }
        }


        /// <summary>
        /// Same result as CollectGridPtDataFromFile, but each receiver has its own
        /// "&lt;id&gt;.paths" file. Only the first ray path in each file is used.
        /// </summary>
        public static void CollectGridPtDataForMPTFiles(RayManager theRayManager,
            string rayDataDir, List<RTEFileCreator> files)
        {
            for (int x = 0; x < files.Count; x++)
            {
                RTEFileCreator theFile = files[x];
                theFile.pts = new List<IndividualPoint>();

                for (int recvPt = 0; recvPt < theFile.recPositions.Count; recvPt++)
                {
                    int recevePointID = recvPt + 1;
                    routePos recPos = theFile.recPositions[recvPt];

                    PathsToKML.RcvrRayPath thePathVert = new PathsToKML.RcvrRayPath(recevePointID);
                    PathsToKML.RcvrRayPath thePathHor = new PathsToKML.RcvrRayPath(recevePointID);

                    // Example: receiver 3 reads "3.paths" for each polarisation.
                    string theExtention = recevePointID.ToString() + ".paths";
                    string vPathFilename = theRayManager.getRemcomCopyName(theFile.filename, theExtention, true);
                    string hPathFilename = theRayManager.getRemcomCopyName(theFile.filename, theExtention, false);
                    PathsToKML p = new PathsToKML();

                    if (File.Exists(vPathFilename))
                    {
                        List<PathsToKML.RcvrRayPath> vRays = p.GetRaysFromRemcomFile(vPathFilename);
                        if (vRays.Count > 0)
                        {
                            thePathVert = vRays[0];
                            // The file's own receiver number is replaced with the route ID,
                            // because each file holds a single receiver.
                            thePathVert.rxPtNum = recevePointID;
                        }
                    }
                    if (File.Exists(hPathFilename))
                    {
                        List<PathsToKML.RcvrRayPath> hRays = p.GetRaysFromRemcomFile(hPathFilename);
                        if (hRays.Count > 0)
                        {
                            thePathHor = hRays[0];
                            thePathHor.rxPtNum = recevePointID;
                        }
                    }

                    IndividualPoint pt = theFile.SetupRTEPointsFromFiles(recPos, thePathVert, thePathHor);
                    theFile.pts.Add(pt);
                }
            }
        }


        /// <summary>
        /// For Remcom RTE studies, this method sets different parts of the 
        /// IND point.  Take the recPos, receive the Vertical Ray and the 
        /// Horizontal Ray.
        /// </summary>
        /// <param name="recPos"></param>
        /// <param name="vp"></param>
        /// <param name="hp"></param>
        /// <returns></returns>
        public IndividualPoint SetupRTEPointsFromFiles(routePos recPos,
            PathsToKML.RcvrRayPath vp, PathsToKML.RcvrRayPath hp)
        {
            IndividualPoint pt = new IndividualPoint();

            // MaxValue is kept when both ray lists are empty. The range test below then returns a
            // default point, so the rest of the method only runs for points that have rays.
            double range = double.MaxValue;
            double bearing = 0;

            double angle;
            double numerator;

            if (vp.rayPathList.Count + hp.rayPathList.Count > 0)
            {
                SphereUtils.GetBearingAndDistance_ALLATIA_Radius(txHead.tx_lat, txHead.tx_lon, recPos.latitude, recPos.longitude,
                    out bearing, out range);
            }

            // This point's values stay at -300 (power and field), with zero loss and zero delay
            // spread. Its position is not set, unlike points that get past this test.
            if (range > studyRange )
            {
                pt.vert = new rtePol();
                pt.horz = new rtePol();

                return pt;
            }

            // compute the pathloss cause and angle
            // for pathloss, only consider the non raytraced part.
            // angle is the angle of incidence between height of transmitter
            // and height of receiver.
            double txHt_Amsl = (txHead.txel + txHead.txantht);
            double rxHt_Amsl = recPos.elevation;
            // Transmitter height above ground level plus ground elevation, minus receiver ground
            // elevation. This is negative when the receiver sits higher than the antenna.
            double rayTracedPartHeight = txHt_Amsl - rxHt_Amsl;     // used to recompute pathloss. 
            
            // if the tx antenna is on a mountain then recPos.Elevation will be small
            // lower than the antenna height
            double zHeight = rayTracedPartHeight * 0.001;
            // Slant distance squared. 10*log10 of it equals 20*log10 of the slant distance.
            numerator = zHeight * zHeight + range * range;

            // Free-space loss, 32.45 + 20*log10(f) + 20*log10(d), with the constant for d in km
            // and f in MHz. Example: 1 km at 900 MHz gives 32.45 + 59.08 + 0 = 91.53 dB.
            double otherTerms = 10 * Math.Log10(numerator) +  20 * Math.Log10(txHead.freq) + 32.45;


            // Elevation angle in degrees, which GetGainCorrectionDB expects alongside the bearing.
            angle = Math.Atan2(zHeight, range) * (180 / Math.PI);

            double gainCorrection =  theAntenna.GetGainCorrectionDB(bearing, angle);

            // = Watts to dbM  + 30dbM to dBw + correction factor based on az,el, less the path loss;
            double erp = (double)txHead.erpmax + 30 + gainCorrection - otherTerms;

            // Converts received power to field strength: E = P + 77.22 + 20*log10(f). Example: -80
            // at 900 MHz gives -80 + 77.22 + 59.08 = 56.30.
            double hFlt =  (vp.rcvPwr) + 77.22 + twentylogtenfreq;
            double vFlt =  (hp.rcvPwr) + 77.22 + twentylogtenfreq;

            pt.vert.r_fld = (float)(hFlt * fieldPowerCorrection);
            pt.horz.r_fld = (float)(vFlt * fieldPowerCorrection);
            // Loss on top of the expected free-space power. A positive value means more power was
            // received than the free-space estimate.
            pt.horz.r_xpl = (float)(hp.rcvPwr - erp);
            pt.vert.r_xpl = (float)(vp.rcvPwr - erp);
            pt.vert.r_delay_spread_nanosec = (float)((vp.delaySpread) * 1e-9);
            pt.horz.r_delay_spread_nanosec = (float)((hp.delaySpread) * 1e-9);

            // Subtracting 30 turns dBm into dBW.
            pt.vert.r_power = (float)(vp.rcvPwr) - 30;
            pt.horz.r_power = (float)(hp.rcvPwr) - 30;

            pt.xlt_route = recPos.latitude;
            pt.xln_route = recPos.longitude;


            return pt;
        }
    }

    // RTE file header
    public class RTE_Header
    {
        /// <summary>
        /// Exactly 20 ASCII bytes, written without a length prefix or padding. Changing its length
        /// shifts every field after it.
        /// </summary>
        public readonly string Version = "route study file 34 ";  // always this version no matter what version of remcom

        /// <summary>
        /// Record size used for the header, the three filler records and every point. It must stay
        /// equal to the bytes WriteHeader and WritePoint emit.
        /// </summary>
        public int nbytes = 606;

        /// <summary>
        /// Written as a fixed 8 bytes: cut if longer, space-padded if shorter.
        /// </summary>
        public string siteid = "nonenone";

        public double tx_lat;

        public double tx_lon;

        public float txel;

        public float freq = 1.0f;

        public float txantht;
        public float rxht_org;

        /// <summary>
        /// Written as a fixed 2 bytes.
        /// </summary>
        public string apol = "VV";

        public int kyant = 1;

        public float erpmax;

        // electrical properties for one transmitter data
        public float azor;

        public float bmtilt;

        public float bmtilt_az;

        public string antfln = "";

        public string antfln_rx = "";
        public float rxantht;




        public int l_use_l;

        /// <summary>
        /// Fills the transmitter fields from the study and sector data. rxht_org, rxantht,
        /// antfln_rx, kyant, apol and l_use_l keep their current values.
        /// </summary>
        public void SetHeaderFromTxInfo(TxStudyInfo x, TxInfo s)
        {
            this.tx_lat = x.BaseStationInfo.Latitude;
            this.tx_lon = x.BaseStationInfo.Longitude;

            this.txel = (float)x.BaseStationInfo.Elevation;
            this.azor = (float)s.TxAntennaInfo.AzOrient;
            this.bmtilt = (float)s.TxAntennaInfo.BeamTilt;
            this.bmtilt_az = (float)s.TxAntennaInfo.BeamTiltAz;

            this.antfln = s.TxAntennaInfo.GetAntennaPatternFilename();
            // erpmax is used later both in the header and as the power base in
            // SetupRTEPointsFromFiles.
            this.erpmax = (float)s.TxAntennaInfo.CalcMaxERP();
            this.freq = (float)s.Frequency;
            this.txantht = (float)s.TxAntennaInfo.AntennaHeight;

            return;
        }


        /// <summary>
        /// Writes the raw ASCII bytes with no length prefix. The caller must know the length in
        /// advance.
        /// </summary>
        public static void WriteStringAsAscii(ref BinaryWriter bw, string s)
        {

            Byte[] bytearray;
            // Characters outside ASCII become '?', so byte count always equals character count.
            bytearray = Encoding.ASCII.GetBytes(s);
            for (int i = 0; i < bytearray.Length; i++)
            {
                bw.Write(bytearray[i]);
            }
        }

        /// <summary>
        /// Always writes exactly "sized" bytes. Longer text is cut, shorter text is padded with
        /// spaces (32). Example: "AB" with size 8 gives "AB" plus 6 spaces.
        /// </summary>
        public static void WriteStringAsAsciiAndSpacePad(ref BinaryWriter bw, string s, int sized)
        {
            Byte[] bytearray;
            bytearray = Encoding.ASCII.GetBytes(s);
            int num = Math.Min(bytearray.Length, sized);
            for (int i = 0; i < num; i++)
            {
                bw.Write(bytearray[i]);
            }
            // Uses the full length, so it is negative after truncation and no padding is added.
            int addME = sized - bytearray.Length;
            if (addME > 0)
            {
                byte space = (byte)32;
                for (int i = 0; i < addME; i++)
                {
                    bw.Write(space);
                }
            }

        }

        /// <summary>
        /// The field order and widths below are the file layout. BinaryWriter writes little-endian,
        /// with ints and floats at 4 bytes and doubles at 8. The total must stay 606 (see nbytes).
        /// </summary>
        public void WriteHeader(ref BinaryWriter bw)
        {
            WriteStringAsAscii(ref bw, Version);  // "route study file 34 ");
            bw.Write(nbytes);
            WriteStringAsAsciiAndSpacePad(ref bw, siteid, 8);  // 8)
            // writing out as route study, so doubles are required
            bw.Write(tx_lat);
            bw.Write(tx_lon);
            bw.Write(txel);
            bw.Write(txantht);

            bw.Write(freq);
            bw.Write(rxht_org);
            
            WriteStringAsAsciiAndSpacePad(ref bw, apol, 2); // "vv");
            bw.Write(kyant);

            bw.Write(erpmax);
            bw.Write(azor);

            bw.Write(bmtilt);
            bw.Write(bmtilt_az);

            WriteStringAsAsciiAndSpacePad(ref bw, antfln, 256);
            WriteStringAsAsciiAndSpacePad(ref bw, antfln_rx, 256);

            bw.Write(rxantht);
            bw.Write(l_use_l);
        }
    }

    // actual meat of the files, point data
    public class rtePol
    {
        public float r_xpl;
        public float r_delay_spread_nanosec;
        public float r_power = -300;
        public float r_fld = -300;

        public rtePol() { }
        /// <summary>
        /// Copies each field, so later changes to either object do not affect the other.
        /// </summary>
        public rtePol(rtePol p)
        {
            this.r_power = p.r_power;
            this.r_fld = p.r_fld;
            this.r_xpl = p.r_xpl;
            this.r_delay_spread_nanosec = p.r_delay_spread_nanosec;
        }

        public override string ToString()
        {
            return "pow=" + r_power.ToString("f3") + " Fld=" + r_fld.ToString("f5") + " xpl=" + r_xpl.ToString("f3") + " delaysp=" + r_delay_spread_nanosec.ToString("f9");
        }
    }


    /// <summary>
    /// Individual point used for the RTE files.
    /// </summary>
    public class IndividualPoint
    {
        internal int REMCOMID;  // used internally as a way to associate the remcom data for a particular point with the remcom run
        public float dxx_route;
        public double xln_route;
        public double xlt_route;

        public float ptn_elev;

        public rtePol vert;
        public rtePol horz;

        public int i_shd;
        public float r_xpl_ul = -300;
        public int i_shd_ul;
        public float r_fresnel_clear;

        public IndividualPoint()
        {
            vert = new rtePol();
            horz = new rtePol();
        }
        public IndividualPoint(IndividualPoint i)
        {
            this.REMCOMID = i.REMCOMID;
            this.dxx_route = i.dxx_route;
            this.xln_route = i.xln_route;
            this.xlt_route = i.xlt_route;
            this.ptn_elev = i.ptn_elev;
            this.i_shd = i.i_shd;
            this.r_xpl_ul = i.r_xpl_ul;
            this.i_shd_ul = i.i_shd_ul;
            this.r_fresnel_clear = i.r_fresnel_clear;

            // These vert and horz objects are shared with the source, not copied. Changing a field
            // on one point's vert or horz changes it on the other point too.
            this.vert = i.vert;
            this.horz = i.horz;
        }

        public string VertToString() { return ("id = " + REMCOMID.ToString() + "vert=" + vert.ToString()); }

        public override string ToString()
        {
            return ("id= " + REMCOMID.ToString()+ "vert" + vert.ToString() + "horz " + horz.ToString());
        }

        // as seen in the specification page.
        public void WritePoint(ref BinaryWriter bw)
        {
            // here we assume a multiple pol data set so we write out 
            // horz first.
            bw.Write(this.dxx_route);
            bw.Write(this.xln_route);
            bw.Write(this.xlt_route);
            bw.Write(this.ptn_elev);
            bw.Write(this.horz.r_power);
            bw.Write(this.horz.r_fld);
            bw.Write(this.horz.r_xpl);
            bw.Write(this.i_shd);
            bw.Write(this.r_xpl_ul);
            bw.Write(this.i_shd_ul);
            bw.Write(this.horz.r_delay_spread_nanosec);
            bw.Write(this.r_fresnel_clear);
            
            // now write vertical after horizontal already done
            bw.Write(this.vert.r_power);
            bw.Write(this.vert.r_fld);
            bw.Write(this.vert.r_xpl);
            bw.Write(this.vert.r_delay_spread_nanosec);

            // The pad size depends on the field sizes above. Adding or removing a field means
            // changing 534 to keep the record at 606.
            PadPoint(ref bw, 534);
        }

        public static void PadPoint(ref BinaryWriter bw, int num)
        {
            byte d = 0;
            for(int z=0; z<num; z++)
            {
                bw.Write(d);
            }
        }
    }

    /// <summary>
    /// this class is coped from NonGridRouteDialogCl, for this purpose to 
    /// simulate the routePosition output of the GenerateRouteThread
    /// </summary>
    public class routePos
    {
        public double dxx_route;
        public double latitude;
        public double longitude;
        public double elevation;
        /// <summary>
        /// The argument order is distance, latitude, longitude, elevation. Two doubles next to each
        /// other are easy to swap without any compiler warning.
        /// </summary>
        public routePos(double d, double lata, double longa, double elev)
        {
            this.longitude = longa;
            this.latitude = lata;
            this.dxx_route = d;
            this.elevation = elev;

        }

        public LatLongPt getAsLatLongPt()
        {
            return new LatLongPt(this.latitude, this.longitude);
        }
        public override string ToString()
        {
            return "d=" + dxx_route.ToString("f3") + " lat=" + latitude.ToString("f3") + " lng=" + longitude.ToString("f3");
        }
    }
}
