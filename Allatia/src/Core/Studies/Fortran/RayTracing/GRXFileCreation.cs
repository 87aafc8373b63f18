/*
 * Builds one binary grid file per GRXFileCreation instance from ray-tracing outputs.
 * CollectGridPtDataFromFile reads each instance's vertical and horizontal ray files and matches
 * rays to receiver positions by 1-based index. SetupGridPoint turns each pair into a grid point
 * holding field strength, the difference from a free-space prediction, and delay spread.
 * WriteOutGRXfiles then calls WriteBinary, which writes a header record, three zero records, the
 * grid record and the point rows, each padded to one common record length. GetGridData and
 * AddFieldsFromCEFFile separately serve a single receiver, pairing its vertical and horizontal
 * rays and attaching normalized complex fields from cef files.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Windows.Forms;
using ALLATIA.Core.Link;
using ALLATIA.Core.Tx;
using ALLATIA.Core.FileIO.Export.Remcom;
using static ALLATIA.Core.FileIO.Export.Remcom.PathsToKML;
using PairInt = AMeshModel.PairInt;
namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    /// <summary>
    /// Each instance holds the state for one output file: header, grid record, receiver positions
    /// in grid order, and the points built from them.
    /// </summary>
    public class GRXFileCreation
    {
        #region fields and properites

        public string filename;
        public GRX_Header grxHead;
        public Record5 record5 = new Record5();
        /// <summary>
        /// has length = cheight*cWidth
        /// </summary>


        public List<IndividualGridPoint> pts;
        public int CREATION_ORDER;
        /// <summary>
        /// Receiver positions in the order the ray files number them: entry i is receiver i+1, and
        /// pts is built in the same order.
        /// </summary>
        public List<routePos> recPositions = new List<routePos>();
        /// <summary>
        /// Supplies the gain correction in dB, by bearing and elevation angle, used in the
        /// free-space prediction.
        /// </summary>
        public AntennaHolder theAntenna = new AntennaHolder();
        /// <summary>
        /// Minimum record length in bytes; no record is shorter, even for small grids.
        /// </summary>
        public readonly int a342 = 342;//#define A342 342 
        /// <summary>
        /// Points whose distance from the transmitter exceeds this, in the unit
        /// GetBearingAndDistance_ALLATIA_Radius returns, are written as cutoff with zero field.
        /// </summary>
        public double studyRange = 3.1415;
        /// <summary>
        /// Stays 1.0 until SetFrequencyAndEirp runs, so SetupGridPoint must come after that call
        /// for field values to carry the frequency term.
        /// </summary>
        private double twentylogtenfreq = 1.0;
        private double fieldPowerCorrectionInverse = 1.0; // power calculated by the rays
        /// <summary>
        /// Each grid point takes 12 bytes (six shorts), so a row of 2*nx+1 points takes 12*(2*nx+1)
        /// bytes; the default nx of 32 gives 65 points and 780 bytes, while nx of 10 gives 252
        /// bytes, which is raised to 342.
        /// </summary>
        internal int getRecordSize()
        {
            int recSize = getRowSize() * 12;
            return Math.Max(recSize, a342);
        }

        /// <summary>
        /// Callers treat this header value as dBW and add 30 to reach dBm.
        /// </summary>
        public double getTX_ERP_DBW(){
            return this.grxHead.erp_max;}
        #endregion
        #region constructors
        /// <summary>
        /// The sector name becomes both the output file name and the key used to find the sector's
        /// ray files.
        /// </summary>
        public GRXFileCreation(int createID,string sectorname)
        {
            filename = sectorname;
            grxHead = new GRX_Header();
            grxHead.site_id = sectorname;
            pts = new List<IndividualGridPoint>();
            CREATION_ORDER = createID;
            recPositions = new List<routePos>();
        }


        #endregion
        /// <summary>
        /// Stores 20*log10(freq), the frequency term of SetupGridPoint's field formula; for freq
        /// 900 it is about 59.08.
        /// </summary>
        public void SetFrequencyAndEirp(double freq, double eirp)
        {
            twentylogtenfreq = 20 * Math.Log10(freq);
            fieldPowerCorrectionInverse = 1.0;
        }

        /// <summary>
        /// Writes zero bytes from numBytesSoFar up to the record length; when numBytesSoFar is
        /// already at or past it, nothing is written. Passing 0 writes a whole empty record.
        /// </summary>
        public void PadToRecordLength(ref BinaryWriter bw, int numBytesSoFar)
        {
            int neededbytes = getRecordSize() - numBytesSoFar;
            byte bb = 0;
            for(int i = 0; i <neededbytes; i++)
                bw.Write(bb);
        }

        /// <summary>
        /// Returns the path written, and an empty string when the directory does not exist or
        /// writing failed.
        /// </summary>
        public String WriteBinary(string theDir)
        {
            if (!Directory.Exists(theDir))
                return "";
            // The path is joined with a backslash, and FileMode.Create replaces any existing file
            // of that name.
            string fname = theDir + "\\" + filename + ".grx";
            try
            {
                System.IO.FileStream theFS = new System.IO.FileStream(fname, System.IO.FileMode.Create);
                BinaryWriter bw = new BinaryWriter(theFS);
                // Record order is fixed: header, three zero-filled records 2 to 4, record 5 with
                // the grid description, then the point rows.
                this.grxHead.WriteHeader(this, ref bw);
                for(int i = 2; i <=4;i++)
                    PadToRecordLength(ref bw,0);
                record5.WriteRecord(this, ref bw);
                int rowsize = getRowSize();
                // When a row is shorter than 342 bytes, each row is zero-padded to the record
                // length; otherwise the points are written back to back.
                // A point missing from pts is written as a default point, which marks no data.
                int thepad = a342 - 12 * rowsize;
                // With nx of 10 a row is 21 points or 252 bytes, so thepad is 90; from 29 points
                // (348 bytes) upward thepad is not positive. In that branch exactly pts.Count
                // points are written with no padding and no fill to the grid size.
                if (thepad <= 0)
                {
                    foreach(IndividualGridPoint p in pts)
                        p.WritePoint(ref bw);
                }
                else
                {
                    int count = 0;
                    // The padded branch always writes getRowCount() rows of rowsize points,
                    // consuming pts in row-major order.
                    for (int row = 0; row < getRowCount(); row++)
                    {
                        for (int col = 0; col < rowsize; col++, count++)
                        {
                            if (count < pts.Count)
                                pts[count].WritePoint(ref bw);
                            else
                                new IndividualGridPoint().WritePoint(ref bw);
                        }
                        PadRecord(ref bw, thepad);
                    }
                }
                // Closing the writer also closes the file stream.
                bw.Close();
            }
            catch (Exception ee)
            {
                // Any I/O failure is shown to the user and reported to the caller as an empty
                // string, the same result as a missing directory.
                MessageBox.Show(ee.ToString());
                return "";
            }
            return fname;
        }
        public void PadRecord(ref BinaryWriter bw, int num)
        {
            byte cc = 0;
            for (int i=0;i<num;i++)
                bw.Write(cc);
        }
        /// <summary>
        /// With nx of 32 a row holds 65 points; getRowCount applies the same rule to ny.
        /// </summary>
        private int getRowSize() { return 2*record5.nx+1;}
        private int getRowCount() { return 2 * record5.ny + 1; }

        /// <summary>
        /// Linear search that returns the first ray whose receiver number matches, or null when the
        /// list is null or nothing matches.
        /// </summary>
        public static RcvrRayPath getRayForRecord(List<RcvrRayPath> rays, int recNO)
        {
            if (rays == null)
                return null;
            foreach (RcvrRayPath r in rays)
            {
                if (r.rxPtNum == recNO)
                    return r;
            }
            return null;
        }

        internal static void GetGridDataFromMPT(LinkInfo theLI, int receiverNum, ref raysDatHead raysHeader, out List<RayPathPair> listRPP, out SignalAndDelay SD)
        {
            listRPP = null;
            SD = null;
        }

        /// <summary>
        /// Fills raysHeader and SD for one receiver and returns its vertical/horizontal ray pairs,
        /// sorted by power, with complex fields attached. Files named with the true flag feed the
        /// vertical side and those named with false feed the horizontal side.
        /// </summary>
        internal static void GetGridData(StudyInfo.CalculationMethod CalcMeth, LinkInfo theLI, int receiverNum, ref raysDatHead raysHeader, out List<RayPathPair> listRPP, out SignalAndDelay SD)
        {
            SD = new SignalAndDelay();

            RayManager theRM = new RayManager();
            theRM.CalcMethod = CalcMeth;
            string txid = theLI.First.ID;
            string f = theRM.getRemcomCopyName(txid, "paths", true);
            string fh = theRM.getRemcomCopyName(txid, "paths", false);
            string cef = theRM.getRemcomCopyName(txid, "cef", true);
            string cefh = theRM.getRemcomCopyName(txid, "cef", false);
            int RecPtNum = receiverNum;
            // For MPT studies each receiver has its own paths and cef files, named by passing the
            // receiver number with .paths or .cef as the file kind, and the ray lookup inside them
            // uses receiver 1.
            if (CalcMeth == StudyInfo.CalculationMethod.MPT_STUDY)
            {
                string pathstr = receiverNum.ToString() + ".paths";
                f = theRM.getRemcomCopyName(txid, pathstr, true);
                fh = theRM.getRemcomCopyName(txid, pathstr, false);
                string cefstr = receiverNum.ToString() + ".cef";
                cef = theRM.getRemcomCopyName(txid, cefstr, true);
                cefh = theRM.getRemcomCopyName(txid, cefstr, false);
                RecPtNum = 1;
            }
            PathsToKML kmlForPaths = new PathsToKML();
            //ALWAYS READ THE FORM THE FILE

            List<RcvrRayPath> vvert = new List<RcvrRayPath>();
            List<RcvrRayPath> vhorz = new List<RcvrRayPath>();

            RcvrRayPath urpVert = null;
            RcvrRayPath urpHorz = null;
            if (File.Exists(f))
            {
                vvert = kmlForPaths.GetRaysFromRemcomFile(f);
                urpVert = getRayForRecord(vvert, RecPtNum);
                // If the vertical file exists but lacks this receiver, numImpulse becomes 0; if
                // the file is absent, the value passed in through raysHeader stays.
                if (urpVert != null)
                {
                    raysHeader.v_angular_delayspread = 0;
                    raysHeader.v_rms_delayspread_ns = Remcom.ConvertToNanoSeconds(urpVert.delaySpread);
                    SD.signalV = urpVert.rcvPwr;
                    SD.delayV = raysHeader.v_rms_delayspread_ns;
                    raysHeader.numImpulse = urpVert.rayPathList.Count;
                }
                else
                    raysHeader.numImpulse = 0;
            }
            if (File.Exists(fh))
            {
                vhorz = kmlForPaths.GetRaysFromRemcomFile(fh);
                urpHorz = getRayForRecord(vhorz, RecPtNum);
                if (urpHorz != null)
                {
                    raysHeader.h_angular_delayspread = 0;
                    raysHeader.h_rms_delayspread_ns = Remcom.ConvertToNanoSeconds(urpHorz.delaySpread);
                    // numImpulse ends up as the larger ray count of the two polarizations.
                    raysHeader.numImpulse = Math.Max(raysHeader.numImpulse, urpHorz.rayPathList.Count);
                    SD.delayH = raysHeader.h_rms_delayspread_ns;
                    SD.signalH = urpHorz.rcvPwr;
                }
            }

            // Either ray may still be null here when its file or receiver is missing.
            listRPP = Remcom.CreateRayPairList(urpVert, urpHorz);
            // Sorts by descending maximum power; the difference is scaled by 100 and truncated to
            // int, so pairs within 0.01 of each other compare equal: -80.004 against -80.0 gives
            // (int)0.4 = 0.
            listRPP.Sort(
                delegate(RayPathPair a, RayPathPair b) { return (int)(100 * (b.getMaxPower() - a.getMaxPower())); }
                );
            // The normalization divisor for this transmitter is read from TXID_DBMW.txt in the
            // study-type directory and then applied by AddFieldsFromCEFFile.
            string pathForFile = theRM.GetDirectoryForStudyType() + "\\" + "TXID_DBMW.txt";
            double efieldnormalizationfactor = Remcom.getEfieldNormilization(pathForFile, txid);
            //now get the efields
            AddFieldsFromCEFFile(listRPP, cef, cefh, efieldnormalizationfactor,RecPtNum);
        }
        /// <summary>
        /// Rebuilds pts for every file in the pile from that sector's ray files. pts is reset to
        /// empty first and stays empty when neither polarization yields any ray; otherwise it gets
        /// one point per receiver position, in recPositions order, which SetGridPointAtPosition
        /// relies on.
        /// </summary>
        public static void CollectGridPtDataFromFile(RayManager theRayManager, string rayDataDir, List<GRXFileCreation> grxFilePile)
        {
            for (int i = 0; i < grxFilePile.Count; i++)
            {
                GRXFileCreation currgrx = grxFilePile[i];
                string f = theRayManager.getRemcomCopyName(currgrx.filename, "paths", true);
                string fh = theRayManager.getRemcomCopyName(currgrx.filename, "paths", false);
                PathsToKML kmlForPaths = new PathsToKML();
                Dictionary<int, RcvrRayPath> verticalraydict = new Dictionary<int, RcvrRayPath>();
                Dictionary<int, RcvrRayPath> horizontalraydict = new Dictionary<int, RcvrRayPath>();
                if (File.Exists(f))
                {
                    List<RcvrRayPath> vvert = kmlForPaths.GetRaysFromRemcomFile(f);
                    verticalraydict = getDictFromPtNumToRayPath(vvert);
                }
                if (File.Exists(fh))
                {
                    List<RcvrRayPath> vv = kmlForPaths.GetRaysFromRemcomFile(fh);
                    horizontalraydict = getDictFromPtNumToRayPath(vv);
                }
                currgrx.pts =  new List<IndividualGridPoint>();
                if (horizontalraydict.Count == 0 && verticalraydict.Count == 0)
                    continue;
                for (int rcvPNum = 0; rcvPNum < currgrx.recPositions.Count; rcvPNum++)
                {
                    // Ray files number receivers from 1, so index 0 in recPositions is receiver 1.
                    int receiverNum = rcvPNum + 1;
                    routePos recpoint = currgrx.recPositions[rcvPNum];

                    RcvrRayPath urpVert;
                    // A receiver with no ray in one polarization gets a fresh RcvrRayPath that
                    // carries only its number, so a point is still produced for every position.
                    if (!verticalraydict.TryGetValue(receiverNum, out urpVert))
                        urpVert = new RcvrRayPath(receiverNum);
                    RcvrRayPath urpHorz;
                    if (!horizontalraydict.TryGetValue(receiverNum, out urpHorz))
                        urpHorz = new RcvrRayPath(receiverNum);

                    IndividualGridPoint gp = currgrx.SetupGridPoint(recpoint, urpVert, urpHorz);
                    currgrx.pts.Add(gp);
                }
            }
        }
        /// <summary>
        /// Keys by rxPtNum, and when two rays share a number the later one wins. A null list gives
        /// an empty dictionary.
        /// </summary>
        public static Dictionary<int, RcvrRayPath> getDictFromPtNumToRayPath(List<RcvrRayPath> rays)
        {
            Dictionary<int, RcvrRayPath> rpDict = new Dictionary<int, RcvrRayPath>();
            if (rays != null)
            {
                foreach (RcvrRayPath r in rays)
                    rpDict[r.rxPtNum] = r;
            }
            return rpDict;
        }
        /// <summary>
        /// Reads a whitespace-separated cef text file and skips lines that start with '#'. Only
        /// lines of exactly 11 fields become entries; they are keyed by the cefLine's own rec
        /// value, and a later line replaces an earlier one with the same key.
        /// </summary>
        static Dictionary<int, cefLine> GetCEFfromFile(string filen)
        {
            Dictionary<int, cefLine> output = new Dictionary<int, cefLine>();
            char[] whitespace = new char[] { ' ' };
            string[] readInfo = System.IO.File.ReadAllLines(filen);
            int receiverPt = 0;
            int test_index = 0;


            for (int i = 0; i < readInfo.Length; i++)
            {
                string item = readInfo[i];
                if (item[0] == '#')
                    continue;

                string[] gx = readInfo[i].Split(whitespace, System.StringSplitOptions.RemoveEmptyEntries);

                if (gx.Length == 1)
                {
                    int.TryParse(gx[0], out receiverPt);
                }
                else if (gx.Length == 2)
                    int.TryParse(gx[0], out test_index);
                else if (gx.Length == 11)
                {
                    cefLine cl = new cefLine(gx);
                    output[cl.rec] = cl;
                }
            }
            return output;
        }
        /// <summary>
        /// Looks up each pair's vertical and horizontal cef lines by (ReceiverPtID, path number)
        /// and stores their two values, scaled, as real and imaginary field parts. A pair with a
        /// negative path number in one polarization is skipped for that file.
        /// </summary>
        internal static void AddFieldsFromCEFFile(List<RayPathPair> theRayPathPairs, string vcefFile, string hcefFile, double EfieldNormalDivisor,int receiverNum)
        {

            Dictionary<PairInt, cefLine> theListOfFilecefLines = new Dictionary<PairInt, cefLine>();
            Dictionary<PairInt, cefLine> theListOfFilecefLinesHorz = new Dictionary<PairInt, cefLine>();
            if (File.Exists(vcefFile))
                theListOfFilecefLines = ParseCEFFile(vcefFile);
            if (File.Exists(hcefFile))
                theListOfFilecefLinesHorz = ParseCEFFile(hcefFile);

            // A divisor of 0 is treated as 1. The factor also carries sqrt(0.5): a divisor of 2
            // gives 0.5*0.7071 = 0.3536, and a divisor of 0 gives 0.7071.
            double normalizationFactor = EfieldNormalDivisor == 0 ? 1.0 : 1.0 / EfieldNormalDivisor;
            normalizationFactor *= Math.Sqrt(0.5);
            Dictionary<int, cefResult> results = new Dictionary<int, cefResult>();
            
            if (theListOfFilecefLines.Count > 0)
            {
                foreach (RayPathPair theRay in theRayPathPairs)
                {
                    int rayPointNum = theRay.theRay.rayPtNum;
                    if (theRay.VPathNo < 0)
                        continue;
                    PairInt pp = new PairInt(theRay.ReceiverPtID, theRay.VPathNo);
                    cefLine currLine;
                    if (theListOfFilecefLines.TryGetValue(pp, out currLine))
                        {
                            currLine.GetValuesFromCEFLine(out theRay.Efields.VRvpm, out theRay.Efields.VIvpm);
                            theRay.Efields.VRvpm *= normalizationFactor;
                            theRay.Efields.VIvpm *= normalizationFactor;
                        }
                }
            }
            if (theListOfFilecefLinesHorz.Count > 0)
            {
                foreach (RayPathPair theRay in theRayPathPairs)
                {
                    if (theRay.HPathNo < 0)
                        continue;
                    PairInt pp = new PairInt(theRay.ReceiverPtID, theRay.HPathNo);
                    cefLine currLine;
                    if (theListOfFilecefLinesHorz.TryGetValue(pp, out currLine))
                    {
                        currLine.GetValuesFromCEFLine(out theRay.Efields.HRvpm, out theRay.Efields.HIvpm);
                        theRay.Efields.HRvpm *= normalizationFactor;
                        theRay.Efields.HIvpm *= normalizationFactor;
                    }
                }
            }
            {

                // Runs even when neither cef file exists. A pair missing one polarization (path
                // number -1) gets it from the other at 30 dB down: power minus 30, and field
                // amplitudes times 0.0316227766, whose square is 0.001, the same 30 dB.
                for (int j = 0; j < theRayPathPairs.Count; j++)
                {
                    RayPathPair currRPP = theRayPathPairs[j];
                    if (currRPP.VPathNo == -1)
                    {
                        currRPP.vpower = currRPP.hpower- 30;
                        currRPP.Efields.VIvpm = currRPP.Efields.HIvpm * .0316227766;
                        currRPP.Efields.VRvpm = currRPP.Efields.HRvpm * .0316227766;
                    }
                    else if (currRPP.HPathNo == -1)
                    {
                        currRPP.hpower = currRPP.vpower - 30;
                        currRPP.Efields.HIvpm = currRPP.Efields.VIvpm * .0316227766;
                        currRPP.Efields.HRvpm = currRPP.Efields.VRvpm * .0316227766;
                    }
                }
            }
        }
        /// <summary>
        /// Parses a cef file in blocks. The fourth line holds the receiver count; each block then
        /// starts with a 'receiver pathCount' line followed by pathCount path lines. Entries are
        /// keyed by (receiver, 0-based path index), which matches the VPathNo/HPathNo lookup.
        /// </summary>
        internal static Dictionary<PairInt, cefLine> ParseCEFFile(string filen)
        {
            Dictionary<PairInt, cefLine> output = new Dictionary<PairInt, cefLine>();
            if (!File.Exists(filen))
                return output;
            const int HEADERLINES = 4;
            string[] readInfo = System.IO.File.ReadAllLines(filen);
            int numPts;
            int.TryParse(readInfo[3].Trim(), out numPts);
            int currLine = HEADERLINES;
            int rec = 1;
            while (rec <= numPts)
            {
                // Lines with at most one space-separated part are skipped without advancing rec.
                // Splitting on a single space keeps empty parts, so repeated spaces change the
                // field count.
                string[] parts = readInfo[currLine++].Split(' ');
                if (parts.Length <= 1)
                    continue;
                int testpointnb;
                int pathsForThisReceiverPoint;
                bool aa = int.TryParse(parts[0].Trim(), out testpointnb);
                aa &= int.TryParse(parts[1].Trim(), out pathsForThisReceiverPoint);
                // A block whose receiver number is not the expected next one stops parsing and
                // returns what was read so far.
                if (rec != testpointnb)
                    return output;
                List<cefLine> validCEFLines = new List<cefLine>();
                // A path line without exactly 11 parts is consumed but skipped, and j still
                // advances, so later indexes keep their position. With count 2 and blocks '1 3'
                // (three lines) and '2 1' (one line), the keys are (1,0), (1,1), (1,2) and (2,0).
                for (int j = 0; j < pathsForThisReceiverPoint; j++)
                {
                    string[] recordInfo = readInfo[currLine++].Split(' ');
                    if (recordInfo.Length != 11)
                        continue;
                    cefLine line = new cefLine(recordInfo);
                    PairInt pp = new PairInt(rec, j);
                    output[pp] =line;
                }
                rec++;
            }
            return output;

        }

        /// <summary>
        /// Collects, in file order, the seventh field of every 8-field line, skipping '#' lines; a
        /// missing file gives an empty list.
        /// </summary>
        private static List<double > GetFieldsFromFile(string fileE)
        {
            List<double> theResponse = new List<double>();
            if (!File.Exists(fileE))
                return theResponse;
            char[] whitespace = new char[] { ' ' };
            string[] readInfo = System.IO.File.ReadAllLines(fileE);
            int receiverPt = 0;


            for (int i = 0; i < readInfo.Length; i++)
            {
                string item = readInfo[i];
                if (item[0] == '#')
                    continue;

                string[] gx = readInfo[i].Split(whitespace, System.StringSplitOptions.RemoveEmptyEntries);

                if (gx.Length == 1)
                {
                    int.TryParse(gx[0], out receiverPt);
                }
                else if (gx.Length == 8)
                {
                    int val;
                    int.TryParse(gx[0], out val);
                    double dd;
                    if (double.TryParse(gx[6], out dd))   // relative fields
                        theResponse.Add(dd);
                }

            }
            return theResponse;
        }
        /// <summary>
        /// Recomputes xpl for points that already exist, using each point's stored pathloss_dbm_v
        /// and pathloss_dbm_h against the free-space prediction. It needs pts and recPositions to
        /// match one to one, and returns false without changing anything when pts is null or the
        /// counts differ.
        /// </summary>
        public bool SetGridPointAtPosition()
        {
            double erpndir = getTX_ERP_DBW();

            if (pts == null)
                return false;
            if (pts.Count == recPositions.Count) 
            {

                for (int i = 0; i < recPositions.Count; i++)
                {
                    double bearing = 0;
                    double distance = 0;
                    allatia.geoMap.SphereUtils.GetBearingAndDistance_ALLATIA_Radius(grxHead.tx_lat, grxHead.tx_lon, recPositions[i].latitude, recPositions[i].longitude, out bearing, out distance);
                    // Out-of-range points get -3300 for xpl and 0 for field, a value below the
                    // -334 default.
                    if (distance > studyRange)
                    {
                        pts[i].xpl_h = -3300;
                        pts[i].xpl_v = -3300;
                        pts[i].fld_h = 0;
                        pts[i].fld_v = 0;
                        continue;
                    }
                    double tra = grxHead.site_elevation+grxHead.antenna_height;
                    double rra = recPositions[i].elevation;
                    double mRisew = tra-rra;
                    // The height difference is scaled by 0.001 before it is combined with
                    // distance, so distance is taken as kilometres when elevations are in metres.
                    double kmRiseKm = mRisew*.001;
                    double distKm = distance;
                    double D2 = distKm *distKm + kmRiseKm* kmRiseKm;
                    double fr = (double)grxHead.frequency;
                    // Worked example: distance 10, rise 0 and frequency 1000 give 10*log10(100) =
                    // 20 and 20*log10(1000) = 60, so L = 112.45.
                    double L = 10*Math.Log10(D2)+20*Math.Log10(fr)+32.45;
                    // Elevation angle in degrees, positive when the transmitting antenna is above
                    // the receiver.
                    double theta = Math.Atan2(kmRiseKm, distKm) *180.0/Math.PI;
                    double gaindBmRelative = theAntenna.GetGainCorrectionDB(bearing, theta);
                    // erp_max in dBW, plus the antenna correction, plus 30 to convert to dBm,
                    // minus path loss; erp 30, gain -3 and L 112.45 give -55.45 dBm.
                    double ray_power_dbm = erpndir + gaindBmRelative + 30.0 - L;

                    double vdBM = pts[i].pathloss_dbm_v - ray_power_dbm;
                    double hdBM = pts[i].pathloss_dbm_h - ray_power_dbm;
                    // Stored in tenths of dB, and the cast truncates toward zero, so -4.55 dB
                    // becomes -45.
                    pts[i].xpl_h = (short)(10 * hdBM);

                    pts[i].xpl_v = (short)(10 * vdBM);

                }

                return true;
            }
            else
             return false;


        }
        /// <summary>
        /// Writes every file into projDir\grx\remote&lt;remoteid&gt;, which must already exist. The
        /// returned list has one entry per file in pile order, with an empty string for each file
        /// that was not written.
        /// </summary>
        public static List<String> WriteOutGRXfiles(string projDir, List<GRXFileCreation> grxFilePile,int remoteid)
        {
            List<string> fileNames = new List<string>();
            string grxDir = "\\grx\\remote" + remoteid.ToString();
            for (int i = 0; i < grxFilePile.Count; i++)
            {
                fileNames.Add(grxFilePile[i].WriteBinary(projDir + grxDir));
            }
            return fileNames;
        }

        /// <summary>
        /// Builds one grid point from a receiver's vertical and horizontal ray summaries: field
        /// strengths and the difference from the free-space prediction, both in tenths of dB, plus
        /// delay spreads. The header (position, heights, frequency, erp) and SetFrequencyAndEirp
        /// must be set beforehand.
        /// </summary>
        public IndividualGridPoint SetupGridPoint(routePos recPos, RcvrRayPath vp,RcvrRayPath hp)
        {
            IndividualGridPoint currGridPOint = new IndividualGridPoint();

            double erpndir = getTX_ERP_DBW();


            double bearing = 0;
            double distance = 0;
            allatia.geoMap.SphereUtils.GetBearingAndDistance_ALLATIA_Radius(grxHead.tx_lat, grxHead.tx_lon, recPos.latitude, recPos.longitude, out bearing, out distance);
            // Same cutoff as SetGridPointAtPosition; the rms values stay at 0.
            if (distance > studyRange)
            {
                currGridPOint.xpl_h = -3300;
                currGridPOint.xpl_v = -3300;
                currGridPOint.fld_h = 0;
                currGridPOint.fld_v = 0;
                return currGridPOint;
            }
            double tra = grxHead.site_elevation + grxHead.antenna_height;
            double rra = recPos.elevation;
            double mRisew = tra - rra;
            double kmRiseKm = mRisew * .001;
            double distKm = distance;
            double D2 = distKm * distKm + kmRiseKm * kmRiseKm;
            double fr = (double)grxHead.frequency;
            double L = 10 * Math.Log10(D2) + 20 * Math.Log10(fr) + 32.45;
            double theta = Math.Atan2(kmRiseKm, distKm) * 180.0 / Math.PI;
            double gaindBmRelative = theAntenna.GetGainCorrectionDB(bearing, theta);
            double ray_power_dbm = erpndir + gaindBmRelative + 30.0 - L;

            const double datapowerConst = 77.22;

            // Example: rcvPwr -70 at frequency 900 gives -70 + 77.22 + 59.08 = 66.30, stored as
            // 663.
            double dbuvmVert = vp.rcvPwr + datapowerConst + twentylogtenfreq;
            double dbuvmHorz = hp.rcvPwr + datapowerConst + twentylogtenfreq;
            //FIELD = 10*VPOW + 77.22 + 20LOG10(FREQ)

            currGridPOint.fld_v = (short)(10.0*dbuvmVert*fieldPowerCorrectionInverse);
            currGridPOint.fld_h = (short)(10.0 * dbuvmHorz*fieldPowerCorrectionInverse);
            // Ray power minus predicted power; a ray 5 dB above the prediction stores 50.
            double dvpower = vp.rcvPwr - ray_power_dbm;
            double dhpower = hp.rcvPwr - ray_power_dbm;
            currGridPOint.xpl_h = (short)(10.0 * dhpower);
            currGridPOint.xpl_v = (short)(10.0 * dvpower);
            // Delay spread is converted to nanoseconds and truncated into a short.
            currGridPOint.rms_h = (short)Remcom.ConvertToNanoSeconds(hp.delaySpread);
            currGridPOint.rms_v = (short)Remcom.ConvertToNanoSeconds(vp.delaySpread);
            return currGridPOint;
        }
    }
}
