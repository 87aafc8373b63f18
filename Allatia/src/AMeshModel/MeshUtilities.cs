/*
 * Gives static helpers around native calls into ALLATIAFrame.dll. They build CRC fingerprints that
 * combine a propagation model's text with the prop group, terrain and clutter CRCs, and they fetch
 * model names and the building database directory. The model name and directory lookups share one
 * protocol: size the buffer, then retry once with a larger one. Instance use caches fingerprints
 * per pair of prop index and spacing in a thread-safe dictionary. The class also has file dialog
 * and XML serialization helpers that report failure as a false return and do not throw.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace AMeshModel
{
    public class MeshUtilities
    {
        /// <summary>
        /// The key is the prop index together with the spacing scaled by 100000 and truncated.
        /// </summary>
        ConcurrentDictionary<Tuple<int, int>, uint> dictOfPropIndexToCRC;
        //*************************************************
        public MeshUtilities()
        {
            this.dictOfPropIndexToCRC = new ConcurrentDictionary<Tuple<int, int>, uint>();

        }//ctor
        //*************************************************
        public uint getCRCforPropIndexDictionary(int pi, double space)
        {
            // Spacing is truncated to an integer key. For example, 0.25 becomes 25000, and
            // spacings that differ by less than 0.00001 can share a cache entry.
            Tuple<int, int> itup = new Tuple<int, int>(pi,(int)(100000.0 * space));
            uint iCRC;
            uint tcCRC = getCRCForPropGroupTerrainAndClutter(pi);
            if (this.dictOfPropIndexToCRC.TryGetValue(itup, out iCRC))
            {
                return iCRC ^ tcCRC;
            }
            iCRC = SetupCRCForPropNo(pi, space);
            this.dictOfPropIndexToCRC.TryAdd(itup, iCRC ^ tcCRC);
            return iCRC;
        }//getCRCforPropIndexDictionary
        //*************************************************
        public static uint getCRCForPropGroupTerrainAndClutter(int propGroupId)
        {
            allatia.propModel.PropGroup pg = allatia.propModel.Singleton_PropGroup.Get(propGroupId);
            uint pgCRC = pg.crc32;
            uint terrainCRC = allatia.terrain.Singleton.CRC32OfTypeAndLocations();
            uint clutterCRC = allatia.groundCover.Singleton.CRC32OfTypeAndLocation();
            // XOR does not depend on the order of its inputs. If any one of the three CRCs changes
            // while the other two stay the same, the combined value changes too.
            uint allCRC = pgCRC ^ terrainCRC ^ clutterCRC;
            return allCRC;
        }//getCRCForPropGroupTerrainAndClutter
        //*************************************************
        public static uint SetupCRCForPropNo(int propIndex, double spacing)
        {
            uint tcCRC = getCRCForPropGroupTerrainAndClutter(propIndex);
            int s = (int)(100000.0 * spacing);

            int bufSize = 19999;
            StringBuilder propCRCStr = new StringBuilder(bufSize);
            int size = 1999;
            // Calls to the native model-text function made through this method are serialized on
            // Locky.
            lock (Locky)
            {
                 size = GetPropModelCRC(propIndex, propCRCStr);
            }
            int min3999 = Math.Min(3999, size);
            // The text that gets hashed is the scaled spacing, then a space, then at most the
            // first 3999 characters returned by the native call. For spacing 0.25 it begins "25000
            // ".
            uint useCRC = tcCRC ^ (uint)ALLATIA.Util.CRC_32.getCRCforString(s + " " + propCRCStr.ToString(0, min3999));
            return useCRC;
        }//SetupCRCForPropNo
        //*****************************************************************
        public static List<string> GetDiffOfPropagationStrings(int p1, int p2)
        {
            int bufSize = 19999;
            StringBuilder propStr1 = new StringBuilder(bufSize);
            GetPropModelCRC(p1, propStr1);
            StringBuilder propStr2 = new StringBuilder(bufSize);
            GetPropModelCRC(p2, propStr2);
            List<string> outList;
            // Each model text is split on single spaces into a set of distinct tokens.
            var piece1 = propStr1.ToString().Split(' ').Distinct();
            var piece2 = propStr2.ToString().Split(' ').Distinct();

            // The result is one-sided. It takes the tokens of the set with more distinct tokens
            // that are missing from the other set. For example, {a,b,c} against {a,d} returns
            // [b,c], and d is not reported. On a tie, p1's extra tokens are returned.
            if (piece2.Count() > piece1.Count())
            {
                outList = piece2.Except(piece1).ToList();
            }
            else
            {
                outList = piece1.Except(piece2).ToList();
            }
            return outList;
        }//GetDiffOfPropagationStrings
        //*****************************************************************
        [DllImport("ALLATIAFrame.dll",
            CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetPropModelCRC(Int32 propIndex, StringBuilder crcString);
 
        //*****************************************************************
        [DllImport("ALLATIAFrame.dll",
            CallingConvention = CallingConvention.Cdecl)]
        public static extern double GetTerrainElevation(double latitude, double longitude, bool includeBuildingLookup);

        //*****************************************************************
        public static double GetTerrainElevationWrapper(double latitude, double longitude, bool includeBuildingLookup)
        {
            // In stand-alone mode a fixed value is returned and the native DLL is never called.
            if (AdvancedMesh.standAlone)
            {
                return 999.9;
            }
            else
            {
                return GetTerrainElevation( latitude,  longitude,  includeBuildingLookup);
            }
        }//GetTerrainElevationWrapper
        //*****************************************************************
        [DllImport("ALLATIAFrame.dll",
            CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetPropModelNames(StringBuilder buf, ref Int32 bufSize);

        //*****************************************************************
        static object Locky = new object();
        //*****************************************************************
        public static List<string> GetPropModelNames()
        {
            int bufSize = 1000;
            StringBuilder buf = new StringBuilder(bufSize);
            // The buffer capacity is passed in by reference. A zero return from the native call is
            // treated as "buffer too small", and the call is retried once with the reported size
            // plus 100.
            int numEltsWritten = buf.Capacity;
            if (GetPropModelNames(buf, ref numEltsWritten) == 0)
            {
                numEltsWritten = numEltsWritten + 100;
                buf = new StringBuilder(numEltsWritten);
                GetPropModelNames(buf, ref numEltsWritten);
            }
            string[] catWithComma = new string[1] { ","};
            // The names come back as one comma-separated string, and empty entries are dropped.
            // For example, "a,,b," gives [a, b].
            string[] res = buf.ToString().Split(catWithComma,StringSplitOptions.RemoveEmptyEntries);
            List<string> listPropModelNames = new List<string>();
            for( int i = 0; i < res.Length; i++){
                listPropModelNames.Add(res[i]);
            }
            return listPropModelNames;
        }//GetPropModelNames
        //*****************************************************************
        [DllImport("ALLATIAFrame.dll",
            CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 GetBuildingDatabaseDirectory(StringBuilder buf, ref Int32 bufSize);

        //*****************************************************************
        public static string GetBuildingDatabaseDirectory()
        {
            int bufSize = 1000;
            StringBuilder buf = new StringBuilder(bufSize);
            int numEltsWritten = buf.Capacity;
            // Uses the same retry-once buffer protocol as GetPropModelNames.
            if (GetBuildingDatabaseDirectory(buf, ref numEltsWritten) == 0)
            {
                numEltsWritten = numEltsWritten + 100;
                buf = new StringBuilder(numEltsWritten);
                GetBuildingDatabaseDirectory(buf, ref numEltsWritten);
            }
            return buf.ToString();
        }//GetBuildingDatabaseDirectory
        //*****************************************************************
        public static List<string> GetAllFilesWithExt(string dirPath, string ext)
        {
            List<string> paths = new List<string>();
            // A missing directory gives an empty list. Only the top-level directory is searched,
            // not subdirectories.
            if (Directory.Exists(dirPath))
            {
                string[] files = Directory.GetFiles(dirPath);
                foreach (string f in files)
                {
                    // This is a plain case-sensitive suffix test with no dot. "mcs" matches
                    // "x.mcs" and also "xmcs", but not "x.MCS".
                    if (f.EndsWith(ext))
                    {
                        paths.Add(f);
                    }
                }
            }
            return paths;
        }//GetAllFilesWithExt
        //*****************************************************************
        public static bool GetBuildings(out List<allatia.mcs.Mcs> buildings, out string message)
        {
            message = "";
            buildings = new List<allatia.mcs.Mcs>();
            string buildingDir = GetBuildingDatabaseDirectory();
            List<string> mcsPaths = GetAllFilesWithExt(buildingDir, "mcs");
            // Loading stops at the first file that fails. buildings keeps the files loaded before
            // it, and message names the file that failed. An empty directory returns true with an
            // empty list.
            foreach (string path in mcsPaths)
            {
                try
                {
                    allatia.mcs.Mcs mcs = new allatia.mcs.Mcs(path);
                    buildings.Add(mcs);
                }
                catch (Exception e)
                {
                    message = "Error loading MCS file: " + path + "\n\nMessage: " + e.Message;
                    return false;
                }
            }
            return true;
        }//GetBuildings

        /// <summary>
        /// Filter pairs use the "description|pattern" format of Windows Forms file dialogs.
        /// </summary>
        public static string CSVTextFilter = "CSV files (*.csv)|*.csv|TXT files (*.txt)|*.txt|All files (*.*)|*.*";

        //*****************************************************************
        public static bool RunSaveFileDialog(string inPath, out string outPath, string filter = null)
        { 
            // Setting outPath to the input first means that a cancelled dialog leaves the caller's
            // path unchanged.
            outPath = inPath;
            string initialFile = "";
            try
            {
                inPath = inPath.Trim();
                // After trimming, a path shorter than three characters is replaced by a sample
                // file in the project directory.
                if (inPath.Length < 3)
                {
                    inPath = ALLATIA.Util.DataPath.GetProjectDir() + "\\samplefile.txt";

                }
                initialFile = System.IO.Path.GetFileName(inPath);
                string initialDir = System.IO.Path.GetDirectoryName(inPath);
                System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();
                if (filter != null)
                {
                    saveDialog.Filter = filter;
                }
                // A path that ends in a separator has no file name, so the dialog starts in the
                // project directory with an empty name.
                if (initialFile.Length == 0)
                {
                    saveDialog.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();
                    saveDialog.FileName = "";
                }
                else
                {
                    saveDialog.FileName = initialFile;
                }
                bool res = false;
                if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    outPath = saveDialog.FileName;
                    res = true;
                }
                return res;
            }
            catch (Exception)
            {

            }
            return false;
        }//RunSaveFileDialog
        //*****************************************************************
        public static bool RunOpenFileDialog(string inPath, out string outPath)
        {
            outPath = inPath;
            string initialFile = "";
            try
            {
                inPath = inPath.Trim();
                if (inPath.Length < 3)
                {
                    inPath = ALLATIA.Util.DataPath.GetProjectDir() + "\\samplefile.txt";

                }
                initialFile = System.IO.Path.GetFileName(inPath);
                string initialDir = System.IO.Path.GetDirectoryName(inPath);
            }
            catch (Exception)
            {

            }
            {
                System.Windows.Forms.OpenFileDialog saveDialog = new System.Windows.Forms.OpenFileDialog();
                if (initialFile.Length == 0)
                {
                    saveDialog.InitialDirectory = ALLATIA.Util.DataPath.GetProjectDir();
                    saveDialog.FileName = "";
                }
                else
                {
                    saveDialog.FileName = initialFile;
                }
                bool res = false;
                if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    outPath = saveDialog.FileName;
                    res = true;
                }
                return res;
            }
        }//RunOpenFileDialog
        //*****************************************************************
        static public bool WriteXML<T>(string path, T t)
        {
            // Any serialization or I/O error gives false instead of throwing.
            bool retVal = true;
            TextWriter w = null;
            try
            {
                System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(T));
                w = new StreamWriter(path);
                s.Serialize(w, t);
            }
            catch (Exception)
            {
                retVal = false;
            }
            finally
            {
                // The writer is closed even when serialization fails part way, so a partly written
                // file can remain at path.
                if (w != null)
                {
                    w.Close();
                }
            }
            return retVal;
        }//WriteXML
        //*****************************************************************
        static public bool ReadXML<T>(string path, out T ap) where T : new()
        {
            bool retVal = true;
            TextReader r = null;
            try
            {
                System.Xml.Serialization.XmlSerializer s = new System.Xml.Serialization.XmlSerializer(typeof(T));
                r = new StreamReader(path);
                ap = (T)s.Deserialize(r);
            }
            catch (Exception)
            {
                // After a failure, value types get their default. Reference types get a new
                // instance and not null, so callers always receive a usable object.
                ap = default(T) != null ? default(T) : new T();
                retVal = false;
            }
            finally
            {
                if (r != null)
                {
                    r.Close();
                }
            }
            return retVal;
        }//ReadXML
    }// class
}// namespace
