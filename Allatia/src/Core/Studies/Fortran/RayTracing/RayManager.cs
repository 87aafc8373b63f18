/*
 * Manages the folders, bounds and change-detection files for ray-tracing runs. Bounds for
 * receivers and transmitters are unioned and expanded into RunBounds, which a transverse Mercator
 * projection centred on RefPt turns into metres. Terrain and building heights build up into the
 * elevation range written to the boundary file. Most cached inputs follow one pattern: a Get
 * method computes the current CRC string, a Save method writes it to a fixed file, and a GetSaved
 * or read method returns the stored text or "" when absent. The caller compares the current and
 * stored strings to decide whether to regenerate. RefPt must be set before any projection use, and
 * BaseDirectory before any file access.
 */
using ALLATIA.Core.FileIO.Export.Remcom;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using allatia.geoMap;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    public class RayManager
    {
        public LatLngBounds RunBounds
        {
            get
            {
                return runBounds;
            }

            set
            {
                runBounds = value;
            }
        }

        /// <summary>
        /// Setting RefPt rebuilds theProjection, so the projection always matches the last assigned
        /// reference point.
        /// </summary>
        public LatLongPt RefPt
        {
            get
            {
                return refPt;
            }

            set
            {
                refPt = value; 
                SetupProjection(); 
            }
        }

        public void SetupProjection()
        {
            theProjection = PathsToKML.getTransverseMercatorProjection(refPt.longitude, refPt.latitude);
        }

        /// <summary>
        /// Resets to sentinels so the first AddTerElev sets both ends; if nothing is added
        /// afterwards the range stays at MaxValue/MinValue.
        /// </summary>
        public void InitTerElev()
        {
            minTerrainElev = double.MaxValue;
            maxTerrainElev = double.MinValue;
        }

        public void AddTerElev(double x)
        {
            minTerrainElev = Math.Min(x, minTerrainElev);
            maxTerrainElev = Math.Max(x, maxTerrainElev);
        }

        /// <summary>
        /// Only ever raises the value, and it starts at 5, so reported heights below 5 change
        /// nothing.
        /// </summary>
        public void AddBuildingHeight(double x)
        {
            maxBuilidngHeight = Math.Max(x, maxBuilidngHeight);
        }


        /// <summary>
        /// Receiver and transmitter bounds start empty and are unioned by GetTotalBounds and
        /// GetTotalBoundsExpanded; transmitterBounds is replaced by FindBoundsForTxGroup.
        /// </summary>
        public LatLngBounds receiverBounds = new LatLngBounds();
        public double maxBuilidngHeight = 5;
        public LatLngBounds transmitterBounds = new LatLngBounds();
        public double maxRouteElev;
        public double maxTerrainElev;
        public double minTerrainElev;

        internal Projection theProjection;

        LatLngBounds runBounds = new LatLngBounds();

        LatLongPt refPt = new LatLongPt();

        /// <summary>
        /// Writes a five-line file: the elevation range, then the run-bound corners clockwise from
        /// top-left, all with two decimals. Example: terrain 120 to 340 with a 25 building gives
        /// first line "110.00 375.00".
        /// </summary>
        public void CreateBoundaryFile(string resultDir)
        {
            string outname = resultDir + "\\sampleEDXTXList.txt.boundary";

            double maxElev = maxTerrainElev + maxBuilidngHeight + 10;
            double minElev = minTerrainElev - 10;

            double xmin, ymin, xmax, ymax;
            // Corners come from RunBounds, so SetRunBounds and RefPt must be set first.
            GetBoundsInMeterUnits(out xmin, out ymin, out xmax, out ymax);
            List<string> lines = new List<string>();
            lines.Add(minElev.ToString("f2")+" "+ maxElev.ToString("f2"));
            lines.Add(xmin.ToString("f2")+" "+ymax.ToString("f2"));
            lines.Add(xmax.ToString("f2") + " " + ymax.ToString("f2"));
            lines.Add(xmax.ToString("f2") + " " + ymin.ToString("f2"));
            lines.Add(xmin.ToString("f2") + " " + ymin.ToString("f2"));
            File.WriteAllLines(outname, lines);
        }

        /// <summary>
        /// Stores the union of receiver and transmitter bounds grown by kmEx kilometres and returns
        /// it, replacing any previous RunBounds.
        /// </summary>
        public LatLngBounds SetRunBounds(double kmEx)
        {
            runBounds = GetTotalBoundsExpanded(kmEx);
            return runBounds;
        }

        /// <summary>
        /// Projects the south-west and north-east corners of RunBounds using a fresh projection
        /// built from refPt with the same parameters as theProjection.
        /// </summary>
        public void GetBoundsInMeterUnits(out double minx, out double miny, out double maxx, out double maxy)
        {
            Projection proj = PathsToKML.getTransverseMercatorProjection(refPt.longitude, refPt.latitude);
            proj.latDLngD2xy(runBounds.latMin, runBounds.lngMin, out minx, out miny);
            proj.latDLngD2xy(runBounds.latMax, runBounds.lngMax, out maxx, out maxy);
        }

        private StudyInfo.CalculationMethod _CalcMethod = StudyInfo.CalculationMethod.ROUTE_STUDY;

        /// <summary>
        /// Creates the standard data folders; the other constructor only records a directory and
        /// creates nothing.
        /// </summary>
        public RayManager()
        {
            Init();
        }

        public RayManager(string bDirectory)
        {
            baseDirectory = bDirectory;
        }

        /// <summary>
        /// The folder name is appended straight to the project directory string, then a Data
        /// subfolder is made; both are created only if missing.
        /// </summary>
        public void Init()
        {
            string dirName = ALLATIA.Util.DataPath.GetProjectDir() + "RayTracing";
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }

            BaseDirectory = dirName + "\\Data";
            if (!Directory.Exists(dirName + "\\Data"))
            {
                Directory.CreateDirectory(BaseDirectory);
            }
        }

        private string baseDirectory;
        internal string BaseDirectory
        {
            get
            {
                return baseDirectory;
            }

            set
            {
                baseDirectory = value;
            }
        }

        /// <summary>
        /// Setting the method also creates its subfolder, so later writes into
        /// GetDirectoryForStudyType have a target; the default ROUTE_STUDY folder is not created
        /// until this setter runs.
        /// </summary>
        internal StudyInfo.CalculationMethod CalcMethod
        {
            get
            {
                return _CalcMethod;
            }

            set
            {
                _CalcMethod = value;
                string storing_dirName = GetDirectoryForStudyType();
                if (!Directory.Exists(storing_dirName))
                {
                    Directory.CreateDirectory(storing_dirName);
                }
            }
        }


        /// <summary>
        /// DIRECT_TO_GRID, ROUTE_STUDY and MPT_STUDY get their own folders; any other method falls
        /// to RDL.
        /// </summary>
        internal string GetDirectoryForStudyType()
        {
            if (CalcMethod == StudyInfo.CalculationMethod.DIRECT_TO_GRID)
            {
                return baseDirectory + "\\DTG";
            }
            else if (CalcMethod == StudyInfo.CalculationMethod.ROUTE_STUDY)
            {
                return baseDirectory + "\\ROUTES";
            }
            else if (CalcMethod == StudyInfo.CalculationMethod.MPT_STUDY)
            {
                return baseDirectory + "\\MPT";
            }
            else
            {
                return baseDirectory + "\\RDL";
            }
        }

        /// <summary>
        /// The header CRC files sit directly under BaseDirectory, shared across study types, unlike
        /// the receiver-point files, which use the study-type folder.
        /// </summary>
        private string getCrcHeadNameForMCS()
        {
            return BaseDirectory + "\\mcs.crc";
        }

        private string getCrcHeadNameForTerrain()
        {
            return BaseDirectory + "\\terrain.crc";
        }
        private string getCrcHeadNameForStudyGrid()
        {
            return BaseDirectory + "\\studygrid.crc";
        }
        private string getCrcHeadNameForRMI()
        {
            return BaseDirectory + "\\remcomModelInfo.crc";
        }
        private string getCrcHeadNameForRoute()
        {
            return BaseDirectory + "\\routeInfo.crc";
        }
        private string getCrcHeadNameForMPT()
        {
            return BaseDirectory + "\\MPTList.crc";
        }

        private string getReceiverPtsFile()
        {
            return GetDirectoryForStudyType() + "\\receiverPoints.txt";
        }
        private string getReceiverPtsCRCFile()
        {
            return GetDirectoryForStudyType() + "\\receiverPoints.crc";
        }

        #region CRCfork

        /// <summary>
        /// The UAN CRC file is the given name with ".crc" appended, kept next to it.
        /// </summary>
        internal static string getCrcHeadNameForUAN(string uanName)
        {
            return uanName + ".crc";
        }

        /// <summary>
        /// Stores the CRC of the current receiver-point file; GetCRCStringforLastReceiverPts
        /// recomputes it and GetCRCFromFile reads the saved one, so comparing the two shows whether
        /// the points changed.
        /// </summary>
        internal void SaveCRCFILEForReceiverPts()
        {
            uint crcVal = ALLATIA.Util.CRC_32.getCRCforFile(getReceiverPtsFile());
            File.WriteAllText(getReceiverPtsCRCFile(), crcVal.ToString());
        }

        internal string GetCRCStringforLastReceiverPts()
        {
            uint crcVal = ALLATIA.Util.CRC_32.getCRCforFile(getReceiverPtsFile());
            return crcVal.ToString();
        }

        /// <summary>
        /// Returns "" when nothing was saved, which never equals a computed decimal CRC.
        /// </summary>
        internal string GetCRCFromFile()
        {
            if (File.Exists(getReceiverPtsCRCFile()))
            {
                return File.ReadAllText(getReceiverPtsCRCFile());
            }
            else
            {
                return "";
            }
        }


        public void SaveCRCforMCSDir(string mcsDirName, string matChar, double frequency, bool elevInBuild)
        {

            List<uint> crcList = getCRCListforMCSDir(mcsDirName, matChar, frequency, elevInBuild);
            StringBuilder sb = new StringBuilder();
            foreach (uint crcVal in crcList)
            {
                sb.Append(crcVal.ToString());
            }

            File.WriteAllText(getCrcHeadNameForMCS(), sb.ToString());
        }

        public string GetCRCStringForBuildings()
        {
            if (File.Exists(getCrcHeadNameForMCS()))
            {
                return File.ReadAllText(getCrcHeadNameForMCS());
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// Order is frequency hash, CRC of the file at path matChar, a 9 or 999 marker for
        /// elevInBuild, then one CRC per .mcs file in the order Directory.GetFiles returns them.
        /// </summary>
        public List<uint> getCRCListforMCSDir(
            string mcsDirName,
            string matChar,
            double frequency,
            bool elevInBuild)
        {
            uint bIDinBC = elevInBuild ? 9u : 999u;

            List<uint> crcList = new List<uint>();
            crcList.Add((uint)frequency.GetHashCode());
            crcList.Add(ALLATIA.Util.CRC_32.getCRCforFile(matChar));
            crcList.Add(bIDinBC);
            string[] theMcsFiles = Directory.GetFiles(mcsDirName, "*.mcs");
            foreach (string mcsName in theMcsFiles)
            {
                crcList.Add(ALLATIA.Util.CRC_32.getCRCforFile(mcsName));
            }
            return crcList;
        }
        /// <summary>
        /// Same concatenation as SaveCRCforMCSDir, so its result can be compared directly with
        /// GetCRCStringForBuildings.
        /// </summary>
        public string GetCRCStringforMCSDir(string mcsDirName, string matChar, double frequency, bool elevInbuild)
        {
            List<uint> crcList = getCRCListforMCSDir(mcsDirName, matChar, frequency, elevInbuild);
            StringBuilder sb = new StringBuilder();
            foreach (uint crcVal in crcList)
            {
                sb.Append(crcVal.ToString());
            }
            return sb.ToString();
        }

        public string GetCRCStringForTerrain()
        {
            if (File.Exists(getCrcHeadNameForTerrain()))
            {
                return File.ReadAllText(getCrcHeadNameForTerrain());
            }
            else
            {
                return "";
            }
        }

        public void SaveCRCStringForTerrain(string s)
        {
            File.WriteAllText(getCrcHeadNameForTerrain(), s);
        }

        /// <summary>
        /// Unlike the LinkManager overload, this one covers the projection and run bounds instead
        /// of an ellipse, and adds no boundary margin.
        /// </summary>
        public List<uint> getCRCListforTerrain(Projection theProjection, LatLngBounds runBounds, int maxTriangleNo, double minCellmeter)
        {
            return new List<uint>(){
                (uint)maxTriangleNo.GetHashCode(),
                (uint)minCellmeter.GetHashCode(),
                ALLATIA.Util.CRC_32.getCRCforString(theProjection.Json),
                ALLATIA.Util.CRC_32.getCRCforString(runBounds.ToString())
            };
        }

        public string GetCRCStringForTerrainCreate(Projection theProjection, LatLngBounds runBounds, int maxTriangleNo, double minCellmeter)
        {
            List<uint> crcList = getCRCListforTerrain(theProjection, runBounds, maxTriangleNo, minCellmeter);
            StringBuilder sb = new StringBuilder();
            foreach (uint crcVal in crcList)
            {
                sb.Append(crcVal.ToString());
            }
            return sb.ToString();
        }


        public string GetSavedCRCStringForStudyGrid()
        {
            if (File.Exists(getCrcHeadNameForStudyGrid()))
            {
                return File.ReadAllText(getCrcHeadNameForStudyGrid());
            }
            else
            {
                return "";
            }
        }
        public void SaveCRCStringForStudyGrid(string s)
        {
            File.WriteAllText(getCrcHeadNameForStudyGrid(), s);
        }

        public string GetCRCStringForStudyGrid(StudyGridInfo studyGridInfo)
        {
            return ALLATIA.Util.CRC_32.getCRCforString(studyGridInfo.toCRCString()).ToString();
        }

        /// <summary>
        /// Two CRCs joined as text: the route description first, then the route file's contents, so
        /// changes to either alter the string.
        /// </summary>
        public string GetCRCStringForRoute(ALLATIA.Core.Studies.Route.RouteInfo routeInfo)
        {
            uint routeFileCRC = ALLATIA.Util.CRC_32.getCRCforFile(routeInfo.StudyRouteFilename);
            return ALLATIA.Util.CRC_32.getCRCforString(routeInfo.ToString()).ToString()
                   + routeFileCRC.ToString();
        }

        public string GetSavedCRCStringForRoute()
        {
            if (File.Exists(getCrcHeadNameForRoute()))
            {
                return File.ReadAllText(getCrcHeadNameForRoute());
            }
            else
            {
                return "";
            }
        }
        public void SaveCRCStringForRoute(string s)
        {
            File.WriteAllText(getCrcHeadNameForRoute(), s);
        }

        public void SaveCRCStringForMPT(string s)
        {
            File.WriteAllText(getCrcHeadNameForMPT(), s);
        }

        public string GetSavedCRCStringForMPT()
        {
            if (File.Exists(getCrcHeadNameForMPT()))
            {
                return File.ReadAllText(getCrcHeadNameForMPT());
            }
            else
            {
                return "";
            }
        }

        public string GetCRCStringForRMI(ALLATIA.Core.PropModel.RemcomModelInfo rmi)
        {
            return CRC_32.getCRCforString(rmi.GetPreCRCStringForModel()).ToString();
        }

        public string GetSavedCRCStringForRMI()
        {
            if (File.Exists(getCrcHeadNameForRMI()))
            {
                return File.ReadAllText(getCrcHeadNameForRMI());
            }
            else
            {
                return "";
            }
        }
        public void SaveCRCStringForRMI(string s)
        {
            File.WriteAllText(getCrcHeadNameForRMI(), s);
        }



        #endregion


        /// <summary>
        /// Order-sensitive comparison; lists of different lengths never match.
        /// </summary>
        public static bool CRCListMatch(List<uint> a, List<uint> b)
        {
            if (a.Count != b.Count)
            {
                return false;
            }
            else
            {
                for(int i=0; i<a.Count; i++)
                {
                    if(a[i]!=b[i])
                        return false;
                }
                return true;
            }
       }




        #region SaveTheGRXFiles



        /// <summary>
        /// Builds the per-remote path under the project's grx folder, e.g. sector "A1" and remote 3
        /// give grx\remote3\A1.grx.
        /// </summary>
        private string GetGRXfilenameforTx(string sector, int remoteID)
        {
            return DataPath.GetProjectDir() + "\\grx\\remote" + remoteID.ToString() + "\\" + sector + ".grx";
        }

        /// <summary>
        /// Does nothing when the grx file is absent, so no stale .crc is written for a missing
        /// file.
        /// </summary>
        private void MakeCRCFileForGrxSector(string sector, int remoteID)
        {
            string outName = GetGRXfilenameforTx(sector, remoteID);
            if (!File.Exists(outName))
            {
                return;
            }
            uint crcVal = ALLATIA.Util.CRC_32.getCRCforFile(outName);
            File.WriteAllText(outName + ".crc", crcVal.ToString());
        }

        public static void MakeCRCFileForMPTFilename( string sectorFile )
        {
            if (!File.Exists(sectorFile))
                return;

            uint crcVal = ALLATIA.Util.CRC_32.getCRCforFile(sectorFile);
            File.WriteAllText(sectorFile + ".crc", crcVal.ToString());
        }
        
        public void MakeCRCFileForGrxFilename(string sectorFile)
        {
            if (!File.Exists(sectorFile))
                return;

            uint crcVal = ALLATIA.Util.CRC_32.getCRCforFile(sectorFile);
            File.WriteAllText(sectorFile +".crc", crcVal.ToString());
        }


        /// <summary>
        /// Up to date only when the grx file and its .crc both exist, the stored text parses as a
        /// number, and it equals the file's current CRC.
        /// </summary>
        internal bool IsGRxFileUptoDate(string sector, int remoteID)
        {
            string grxName = GetGRXfilenameforTx(sector, remoteID);
            if (!File.Exists(grxName))
            {
                return false;
            }
            else
            {
                string crcName = grxName + ".crc";
                if (!File.Exists(crcName))
                {
                    return false;
                }
                uint oldCRC;
                uint newCRC = ALLATIA.Util.CRC_32.getCRCforFile(grxName);
                string oldCRCString = File.ReadAllText(crcName);
                return uint.TryParse(oldCRCString, out oldCRC) && newCRC == oldCRC;
            }
        }

        /// <summary>
        /// Same check as IsGRxFileUptoDate, applied to the sector's .rte file in the project's rte
        /// folder.
        /// </summary>
        internal static bool IsMPTFileUptoDate(string sector)
        {
            string mName = DataPath.GetProjectDir() +"rte\\"+ sector + ".rte";
            if (!File.Exists(mName))
            {
                return false;
            }
            else
            {
                string crcName = mName + ".crc";
                if (!File.Exists(crcName))
                {
                    return false;
                }
                uint oldCRC;
                uint newCRC = ALLATIA.Util.CRC_32.getCRCforFile(mName);
                string oldCRCString = File.ReadAllText(crcName);
                return uint.TryParse(oldCRCString, out oldCRC) && newCRC == oldCRC;
            }
        }

        /// <summary>
        /// Same check, but the path comes from RTEFileCreator.getRteName for the given sector and
        /// remote.
        /// </summary>
        internal static bool IsRTEFileUptoDate(string sector, int remo)
        {
            string mName = RTEFileCreator.getRteName(DataPath.GetProjectDir(), sector, remo);

            if (!File.Exists(mName))
            {
                return false;
            }
            else
            {
                string crcName = mName + ".crc";
                if (!File.Exists(crcName))
                {
                    return false;
                }
                uint oldCRC;
                uint newCRC = ALLATIA.Util.CRC_32.getCRCforFile(mName);
                string oldCRCString = File.ReadAllText(crcName);
                return uint.TryParse(oldCRCString, out oldCRC) && newCRC == oldCRC;
            }
        }
        #endregion

        #region HeaderCRCfun

        /// <summary>
        /// Reads tx&lt;name&gt;.crc in the current study-type folder, returning "" when it has
        /// never been written.
        /// </summary>
        public string getHeaderCRCfromFile(ALLATIA.Core.Tx.TxInfo s)
        {
            string hFileName = GetDirectoryForStudyType() + "\\tx" + s.GetOriginalName() + ".crc";
            if (File.Exists(hFileName))
            {
                return File.ReadAllText(hFileName);
            }
            else
            {
                return "";
            }
        }

        public void WriteHeaderCRC(ALLATIA.Core.Tx.TxStudyInfo x, ALLATIA.Core.Tx.TxInfo s)
        {
            string hFileName = GetDirectoryForStudyType() + "\\tx" + s.GetOriginalName() + ".crc";
            string crcString = GetHeaderStringFromTxInfo( x, s);
            File.WriteAllText(hFileName, crcString);
        }

        /// <summary>
        /// Concatenates transmitter fields with no separators, the name padded to eight characters,
        /// and numbers in default formatting; only whole-string equality is meaningful.
        /// </summary>
        public string GetHeaderStringFromTxInfo(ALLATIA.Core.Tx.TxStudyInfo x, ALLATIA.Core.Tx.TxInfo s)
        {
            string headerString = "";
            headerString += s.GetOriginalName().PadRight(8);
            headerString += x.BaseStationInfo.Latitude.ToString();
            headerString += x.BaseStationInfo.Longitude.ToString();
            headerString += x.BaseStationInfo.Elevation.ToString();
            headerString += s.TxAntennaInfo.AzOrient.ToString();
            headerString += s.TxAntennaInfo.BeamTilt.ToString();
            headerString += s.TxAntennaInfo.BeamTiltAz.ToString();
            headerString += s.TxAntennaInfo.GetAntennaPatternFilename();
            headerString += s.TxAntennaInfo.CalcMaxERP().ToString();
            headerString += s.Frequency.ToString();
            headerString += x.BaseStationInfo.Elevation.ToString();
            headerString += s.TxAntennaInfo.AntennaHeight.ToString();
            headerString += s.TxAntennaInfo.GetPolarizationType().ToString();

            return headerString;
        }
        #endregion

        #region REMCOMFILENAME
        /// <summary>
        /// The transmitter number is zero-padded to two digits: n 3, named "abc", vertical gives
        /// "REMCOM.abc.t001_03.r999.p2m".
        /// </summary>
        internal static string getOriginalFilenameForRemcom(int n, string named, bool isVertPol)
        {
            string tgtNum = n.ToString().PadLeft(2, '0');
            string frontname = isVertPol ? ".r999.p2m" : ".r888.p2m";
            return "REMCOM." + named + ".t001_" + tgtNum + frontname;
        }


        internal static string getFirstFilenameForRemcom(int n, string named, bool isVertPol)
        {
            string tgtNum = n.ToString().PadLeft(2, '0');
            string frontname = isVertPol ? ".r1000.p2m" : ".r1001.p2m";
            return "REMCOM." + named + ".t001_" + tgtNum + frontname;
        }

        /// <summary>
        /// Vertical starts at 1000 and horizontal at 1001, plus twice rxid, so for non-negative
        /// rxid vertical numbers stay even and horizontal odd and never clash; rxid 2 vertical
        /// gives r1004. With rxid 0 it matches getFirstFilenameForRemcom.
        /// </summary>
        internal static string getSpecialFilenameForRemcom(int txn, string named, bool isVertPol, int rxid)
        {
            string tgtNum = txn.ToString().PadLeft(2, '0');

            int polnum = isVertPol ? 1000 : 1001;
            polnum += (2 * rxid);
            string frontname = ".r" + polnum.ToString() + ".p2m";
            return "REMCOM." + named + ".t001_" + tgtNum + frontname;
        }

        /// <summary>
        /// Copy names carry sector, point id, name and a .V or .H polarisation suffix, e.g.
        /// "S1.4.abc.V.p2m" in the study-type folder.
        /// </summary>
        internal string getSpecialRemcomCopyName(string sector, string named, bool isVert, int ptid)
        {
            string suffix = isVert ? ".V" : ".H";
            return GetDirectoryForStudyType() + "\\" + sector + "." + ptid + "." + named + suffix + ".p2m";
        }

        internal string getRemcomCopyName(string sector, string named, bool isVert)
        {
            string suffix = isVert ? ".V" : ".H";
            return GetDirectoryForStudyType() + "\\" + sector + "." + named + suffix + ".p2m";
        }

        /// <summary>
        /// Replaces transmitterBounds as a side effect, so later total-bounds calls use this group.
        /// </summary>
        internal LatLngBounds FindBoundsForTxGroup(ALLATIA.Core.Tx.Group.TxGroup txGroup)
        {
            transmitterBounds = BoundaryFileCreator.GetBoundsForTxGroup(txGroup);
            return transmitterBounds;
        }
        #endregion


        /// <summary>
        /// Starts from empty bounds so the result covers just the receiver and transmitter bounds.
        /// </summary>
        internal LatLngBounds GetTotalBounds()
        {
            LatLngBounds tot = new LatLngBounds();
            tot.UnionWith(receiverBounds);
            tot.UnionWith(transmitterBounds);
            return tot;
        }

        internal LatLngBounds GetTotalBoundsExpanded(double kmExpansion)
        {
            LatLngBounds tot = new LatLngBounds();
            tot.UnionWith(receiverBounds);
            tot.UnionWith(transmitterBounds);
            return tot.GetBoundsExpandedByKM(kmExpansion);
        }
    }


}
