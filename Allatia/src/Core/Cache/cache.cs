/*
 * Caches radio path-loss results between numbered transmitter and receiver sites and keeps them in
 * binary files. RxLocate and TxLocate are points that read and write themselves as CSV lines or
 * fixed-size binary records. TRCache gives each distinct point an integer index through two
 * lock-guarded dictionaries and holds the results in a concurrent dictionary keyed by tx_rx_index.
 * CacheHolder answers a request by looking up the (tx id, rx id) pair first. Only on a miss does
 * it ask a PropagationTX for the path loss and store the new RFAnswer. initializeCache loads saved
 * results, and SaveCacheFiles writes the results and both point dictionaries back under the same
 * file-name suffix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Runtime;
using System.Threading;
using System.Collections.Concurrent;
using System.CodeDom.Compiler;
#region ALLATIA usings
using ALLATIA;
using allatia.enums;
using ALLATIA.Geo.LatLng;
using Utilities = ALLATIA.Util;
#endregion

namespace ALLATIA.Core.Cache
{
    /// <summary>
    /// A receiver point with an id. Its equality and hash use only latitude, longitude and height,
    /// so points at the same place and height are the same dictionary key whatever their id or
    /// elevation.
    /// </summary>
    public class RxLocate : LatLngHeightElevPt, IBinaryReadWrite, ILocation
    {
        /// <summary>
        /// Size of one record as written by WriteBinary: a 4-byte int id followed by three 8-byte
        /// doubles, 28 bytes in all. ReadFile uses this size to count the records in a file.
        /// </summary>
        public const int BinaryByteCount = 4 + 3 * 8;
        public int id;

        public RxLocate() : base() { }
        public RxLocate(RxLocate r) : base(r) {
            this.id = r.id;
        }
        /// <summary>
        /// Takes longitude before latitude but passes them to the base as (lat, lng), so callers
        /// must follow this order.
        /// </summary>
        public RxLocate(double lng, double lat, double h, double elev, int _id) : base(lat, lng, h, elev) {
            this.id = _id;
        }
        public override string ToString(){
            return getCSVLine() + elev.ToString("f3");
        }
        public LatLongPt Location { get; set; }
        
        public override bool Equals(object other)
        {
            RxLocate ltor = other as RxLocate;
            // Any object that is not an RxLocate, including null, is unequal. A TxLocate passes
            // the cast and is compared on position and height only.
            if ((object)ltor == null)
                return false;
            return this.latitude == ltor.latitude && this.longitude==ltor.longitude && this.height==ltor.height;
        }
        public override int GetHashCode()
        {
            // Height is scaled by 100 and truncated, so 12.345 m contributes 1234. Equal points
            // always hash alike because Equals compares the same three fields exactly.
            int hashCode = (int) (100*this.height);
            hashCode = hashCode * 23 + this.latitude.GetHashCode();
            hashCode = hashCode * 23 + this.longitude.GetHashCode();
            return hashCode;
        }
        public string ToCRCString()
        {
            // Longitude and latitude keep at most seven decimals and height keeps one, with no
            // trailing zeros and no separators. For example -123.5, 44.25 and 10 give
            // "-123.544.2510".
            return String.Format("{0:0.#######}", this.longitude) + String.Format("{0:0.#######}", this.latitude) + String.Format("{0:0.#}", this.height);
        }
        public uint getCRC()
        {
            // The CRC covers only the rounded position and height from ToCRCString, not id or
            // elevation.
            return Utilities.CRC_32.getCRCforString(this.ToCRCString());
        }
        public string getCSVLine()
        {
            // Produces the four fields ReadCSVLine expects, in the same order: id, longitude,
            // latitude, height. Angles get ten decimals and height gets two.
            return id.ToString() + "," + longitude.ToString("f10") + "," + latitude.ToString("f10") + "," + height.ToString("f2");
        }

        /// <summary>
        /// Writes the 28-byte record that ReadBinary reads back in the same order; elevation is not
        /// stored.
        /// </summary>
        public void WriteBinary(ref BinaryWriter bw)
        {
            bw.Write(this.id);
            bw.Write(this.longitude);
            bw.Write(this.latitude);
            bw.Write(this.height);
        }
        public bool ReadCSVLine(string[] a)
        {
            // A line with fewer than four fields is rejected before any field is touched.
            if (a.Length < 4) return false;
            bool ret = Int32.TryParse(a[0], out id);
            // The single & makes every TryParse run, so all fields are assigned, with zero for a
            // failed parse. The result is true only if all four fields parsed.
            ret &= double.TryParse(a[1],out longitude) & double.TryParse(a[2],out latitude) & double.TryParse(a[3], out height);
            return ret;
        }
        public void ReadBinary(ref BinaryReader br)
        {
            this.id = br.ReadInt32();
            this.longitude = br.ReadDouble();
            this.latitude = br.ReadDouble();
            this.height = br.ReadDouble();
        }
        #region CSV Reading Writing
        /// <summary>
        /// Writes one line per item through each item's getCSVLine and replaces any existing file.
        /// </summary>
        static public void WriteRxTofile<T>(String filen, List<T> listT) where T : ICSVReadWrite
        {
            List<String> listStr = new List<String>();
            foreach (T t in listT)
                listStr.Add(t.getCSVLine());
            File.WriteAllLines(filen, listStr);
        }
        public bool ReadIRWFromCSV<T>(String filen, out List<T> output) where T : ICSVReadWrite, new()
        {
            output = new List<T>();
            String []inputLines = File.ReadAllLines(filen);
            foreach (String thisline in inputLines)
            {
                String []splitLine = thisline.Split(',');
                // For a class T, default(T) is null, so a fresh object is built for every line;
                // for a struct T the default value is used directly.
                T p = default(T);
                if (p == null) p = new T();
                if (p.ReadCSVLine(splitLine))
                    output.Add(p);
            }
            // True only when at least one line parsed; lines that fail to parse are skipped.
            return (output.Count > 0);
        }
        #endregion
        #region Binary File Read Write
        static public bool ReadFile<T>(String filename, out List<T> output, int bytesPerEntry)
            where T: IBinaryReadWrite, new()
        {
            output = new List<T>();
            // A missing file gives an empty list and false; this is the only case that returns
            // false.
            if (!File.Exists(filename)) return false;
            using (FileStream datafile = new FileStream(filename, FileMode.Open))
            {
                BinaryReader fs = new BinaryReader(datafile);
                FileInfo fif = new FileInfo(filename);
                long flen = fif.Length;
                // The cast applies to the length before dividing, so only whole records are read
                // and trailing bytes are ignored. For example, a 60-byte file with 28-byte records
                // gives 2 records.
                int fileBlocks = (int)flen / bytesPerEntry;
                int i = 0;
                // An exception stops the loop but keeps the records already added, and the method
                // still returns true.
                try
                {
                    for (i = 0; i < fileBlocks; i++)
                    {
                        T p = default(T);
                        if (p == null)
                            p = new T();
                        p.ReadBinary(ref fs);
                        output.Add(p);
                    }
                }
                catch (EndOfStreamException) { } // end of file, ignore
                catch (Exception) { }
                fs.Close();
            }
            return true;
        }
        internal static void SaveListToFile<T>(String filename, List<T> listOfT)
            where T : IBinaryReadWrite
        {
            try
            {
                // FileMode.Create replaces any existing file. Each item writes its own binary
                // record, so the file layout depends on T.
                FileStream outputFile = new FileStream(filename, FileMode.Create);
                BinaryWriter outBin = new BinaryWriter(outputFile);
                foreach (T t in listOfT)
                {
                    t.WriteBinary(ref outBin);
                }
                outBin.Close();
                outputFile.Close();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Only the keys are written, not their int values. LoadRxTxDictionariesFromFile rebuilds
        /// each value from the key's id field.
        /// </summary>
        internal static void SaveDictToFile<T>(String filename, Dictionary<T,int> dictT)
            where T : IBinaryReadWrite
        {
            try
            {
                FileStream outputFile = new FileStream(filename, FileMode.Create);
                BinaryWriter outBin = new BinaryWriter(outputFile);
                foreach (KeyValuePair<T,int> tpair in dictT)
                {
                    tpair.Key.WriteBinary(ref outBin);
                }
                outBin.Close();
                outputFile.Close();
            }
            catch (Exception) { }
        }
        #endregion
    }
    /// <summary>
    /// A transmitter point that adds a model number, frequency, spacing and polarization to the
    /// receiver fields. Its equality, hash and binary record include all of them.
    /// </summary>
    public class TxLocate : RxLocate, IBinaryReadWrite
    {
        /// <summary>
        /// Matches the record written by WriteBinary: 4 (id) + 3×8 (position) + 4 (uint) + 2×8
        /// (frequency, spacing) + 1 (bool) = 49 bytes.
        /// </summary>
        public const int BinaryByteCount = 49;
        public uint propNoCRC;
        public bool polisV;
        public double frequency, spacing;

        public TxLocate()
            : base()
        {
            // A new transmitter starts with propNoCRC at 1 until ReadBinary or ReadCSVLine
            // overwrites it.
            propNoCRC = 1;
        }
        public TxLocate(uint _propNoCRC, double _frequency, double _spacing,
            double lng, double lat, double h, double elev, int _id, bool _polisV)
            : base(lng, lat, h, elev, _id)
        {
            propNoCRC = _propNoCRC;
            frequency = _frequency;
            spacing = _spacing;
            polisV = _polisV;
        }
        public TxLocate(TxLocate t) : base(t) {
            this.propNoCRC = t.propNoCRC;
            this.frequency = t.frequency;
            this.spacing = t.spacing;
            this.polisV = t.polisV;
        }

        public override string ToString()
        {
            return getCSVLine(); 
        }
        /// <summary>
        /// Returns a copy with the opposite polarization and leaves the argument unchanged.
        /// </summary>
        static public TxLocate FlipPol(TxLocate t) {
            TxLocate tnew = new TxLocate(t);
            tnew.polisV = !t.polisV;
            return tnew;
        }
        public override bool Equals(object other)
        {
            TxLocate ltor = other as TxLocate;
            if ((object)ltor == null)
                return false;
            return this.latitude == ltor.latitude && this.longitude == ltor.longitude && this.height == ltor.height &&
                this.propNoCRC == ltor.propNoCRC && this.frequency == ltor.frequency && this.spacing == ltor.spacing && this.polisV==ltor.polisV;
        }

        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            // Polarization adds one of two fixed constants, so vertical and horizontal
            // transmitters that are otherwise the same usually hash apart.
            hashCode += (int)this.propNoCRC*17 + (this.polisV ? 999 : 1234);
            hashCode = hashCode * 19 + this.frequency.GetHashCode();
            hashCode = hashCode * 19 + this.spacing.GetHashCode();
            return hashCode;
        }
        new public string ToCRCString()
        {
            // Vertical transmitters start with "v" and horizontal ones with "h", followed by the
            // same model, frequency, spacing and position fields.
            if (polisV)
                return "v" + propNoCRC.ToString() + this.frequency.ToString("f6") + this.spacing.ToString("f3") + base.ToCRCString();
            // For example, propNoCRC 3, frequency 915 and spacing 0.01 give "h3915.0000000.010",
            // followed by the base position string.
            return "h" + propNoCRC.ToString() + this.frequency.ToString("f6") + this.spacing.ToString("f3") + base.ToCRCString();
        }
        /// <summary>
        /// Declared with new so that this getCRC uses TxLocate.ToCRCString. Calling getCRC through
        /// an RxLocate reference runs the base version, which covers position and height only.
        /// </summary>
        new public uint getCRC()
        {
            return Utilities.CRC_32.getCRCforString(this.ToCRCString());
        }
        /// <summary>
        /// Appends four fields to the base four, giving eight in all. The polarization is written
        /// quoted, as "V" or "H", and ReadCSVLine reads it back from the character after the quote.
        /// </summary>
        new public string getCSVLine()
        {
            return base.getCSVLine() + "," + propNoCRC.ToString() +
                  "," + frequency.ToString("f6") + "," + spacing.ToString("f4") + "," +
                (polisV ? "\"V\"" : "\"H\"");
        }
        /// <summary>
        /// Because TxLocate lists IBinaryReadWrite again, calls made through that interface reach
        /// this method and ReadBinary below rather than the RxLocate versions. ReadFile and
        /// SaveDictToFile make such calls.
        /// </summary>
        new public void WriteBinary(ref BinaryWriter bw)
        {
            bw.Write(this.id);
            bw.Write(this.longitude);
            bw.Write(this.latitude);
            bw.Write(this.height);
            bw.Write(this.propNoCRC);
            bw.Write(this.frequency);
            bw.Write(this.spacing);
            bw.Write(this.polisV);
        }
        /// <summary>
        /// Reads the fields in exactly the order WriteBinary writes them; changing either side
        /// makes existing cache files unreadable.
        /// </summary>
        new public void ReadBinary(ref BinaryReader br)
        {
            this.id = br.ReadInt32();
            this.longitude = br.ReadDouble();
            this.latitude = br.ReadDouble();
            this.height = br.ReadDouble();
            this.propNoCRC = br.ReadUInt32();
            this.frequency = br.ReadDouble();
            this.spacing = br.ReadDouble();
            this.polisV = br.ReadBoolean();
        }
        new public bool ReadCSVLine(string[]a)
        {
            // At least seven fields are required; the eighth, polarization, is optional.
            if (a.Length < 7) return false;
            bool ret = Int32.TryParse(a[0], out id);
            ret &= double.TryParse(a[1],out longitude) & double.TryParse(a[2],out latitude) & double.TryParse(a[3],out height);
            ret &= uint.TryParse(a[4], out this.propNoCRC) & double.TryParse(a[5], out frequency) & double.TryParse(a[6], out spacing);
            // Index 1 is checked, so the field needs at least two characters. A missing or shorter
            // field means horizontal, so an unquoted V also reads as horizontal.
            if (a.Length > 7 && a[7].Length > 1)
                polisV = (a[7][1] == 'V');
            else
                polisV = false;
            return ret;
        }

    }
    /// <summary>
    /// Holds the path loss and Fresnel zone clearance for one transmitter–receiver pair, both as
    /// floats.
    /// </summary>
    public class RFAnswer
    {
        /// <summary>
        /// One cache-file record: two 4-byte ints for the tx and rx indices plus these two 4-byte
        /// floats, 16 bytes. ReadFromFile and SavetheCacheToFile use this layout.
        /// </summary>
        public const int BinaryByteCount = 16;
        public float pathlossDB, frsenel_zone_clearance;
        public RFAnswer(double pathloss, double fzc)
        {
            this.pathlossDB = (float)pathloss;
            this.frsenel_zone_clearance = (float)fzc;
        }
        public RFAnswer(float pathloss, float fzc)
        {
            this.pathlossDB = pathloss;
            this.frsenel_zone_clearance = fzc;
        }
        public override string ToString()
        {
            return "pathlossDB=" + this.pathlossDB.ToString("f5") +
                " fzc=" + this.frsenel_zone_clearance.ToString("f2");
        }

    }
    //
    // Data structure to hold information about the cache, and the cache directory
    //
    public class CacheHolder
    {

        string filename;
        TRCache aCache; // cache files...
        public TRCache ACache
        {
            get { return aCache; }
            set { aCache = value; } // cache files...
        }
        /// <summary>
        /// When true, the instance getPropagationFromCalc overloads add the building height at the
        /// receiver to rx.height.
        /// </summary>
        public bool useBuildings = true;

        /// <summary>
        /// Builds an empty TRCache for the given directory. Saved data is loaded only by a later
        /// initializeCache call, as InitCache does.
        /// </summary>
        public CacheHolder(string _filename)
        {
            filename = _filename;
            aCache = new TRCache(filename);
        }
        /// <summary>
        /// Returns false when the terrain lookup fails or, if requested, the building lookup fails.
        /// If only the building lookup fails, elevM keeps the terrain value without building
        /// height.
        /// </summary>
        static bool GetTerrainElevation(double latD, double lngD, out double elevM, bool addBuildingHeight)
        {
            allatia.terrain.TerrainDBType terrainTyp = allatia.terrain.TerrainDBType.None;
            elevM = 0;
            bool ret = allatia.terrain.Singleton.GetElevation(latD, lngD, ref elevM, ref terrainTyp);
            if (!ret) return false;
            if (addBuildingHeight)
            {
                double build_height;
                int build_type;
                ret = allatia.features.Singleton.Get_building_height(latD, lngD, out build_height, out build_type);
                if (!ret) return false;
                elevM += build_height;
            }
            return true;
        }
        /// <summary>
        /// Ignores the success flag of the lookup and returns elevM as it was left.
        /// </summary>
        static internal double GetTerrainElevation(double latD, double lngD, bool addBuildingHeight)
        {
            double ret_height;
            GetTerrainElevation(latD, lngD, out ret_height, addBuildingHeight);
            return ret_height;
        }
        /// <summary>
        /// Ignores the lookup's success flag and returns the building height it reported.
        /// </summary>
        static internal double GetBuildingHeight(LatLongPt p)
        {
            int build_type;
            double build_height;
            allatia.features.Singleton.Get_building_height(p.latitude, p.longitude, out build_height, out build_type);
            return build_height;
        }
        /// <summary>
        /// Computes without touching the cache. The loss comes from pt's model; only rx and
        /// useBuildings shape the receiver side.
        /// </summary>
        private RFAnswer getPropagationFromCalc(PropagationTX pt, TxLocate tx, RxLocate rx)
        {
            double f = tx.frequency;
            double d = tx.spacing;
            float h2 = (float)rx.height;
            if (useBuildings)
                h2 += (float)GetBuildingHeight(rx);
            double fzc;
            // The receiver height passed on is h2, rx.height plus any building height.
            double pl = pt.GetPathLoss(rx, h2, out fzc);
            return new RFAnswer((float)pl, (float)fzc);
        }
        /// <summary>
        /// Mesh variant that reads frequency and spacing from pt instead of a TxLocate; otherwise
        /// it works like the overload above.
        /// </summary>
        private RFAnswer getPropagationFromCalc(PropagationTX pt, RxLocate rx)
        {
            double f = pt.Frequency;
            double d = pt.SpaceKM;
            float h2 = (float)rx.height;
            if (useBuildings)
                h2 += (float)GetBuildingHeight(rx);
            double fzc;
            double pl = pt.GetPathLoss(rx, h2, out fzc);
            return new RFAnswer((float)pl, (float)fzc);
        }
        /// <summary>
        /// Static form that takes the building flag as an argument instead of useBuildings, so it
        /// can run without a CacheHolder.
        /// </summary>
        static public RFAnswer getPropagationFromCalc(PropagationTX pt, RxLocate rx, bool addBuildHeightToRx)
        {
            double f = pt.Frequency;
            double d = pt.SpaceKM;
            float h2 = (float)rx.height;
            if (addBuildHeightToRx)
                h2 += (float)GetBuildingHeight(rx);
            double fzc;
            double pl = pt.GetPathLoss(rx, h2, out fzc);
            return new RFAnswer((float)pl, (float)fzc);
        }
        /// <summary>
        /// This routine will first try to read from the cache.
        /// If not there it will go to the propagation calc routine.
        /// In addition it adds the calculated values to the cache.
        /// </summary>
        /// <param name="pt">The propagation model previously initialized</param>
        public RFAnswer getPropagationForMesh(PropagationTX pt, RxLocate loc1, RxLocate loc2)
        {
            RFAnswer RA;
            // The cache key is (loc1.id, loc2.id), but only pt and loc2 feed the calculation, so
            // pt must already be set up for the site loc1 stands for.
            bool existsInCache = GetValFromCache(loc1.id, loc2.id, out RA);
            if (existsInCache)
                return RA;
            RA = getPropagationFromCalc(pt, loc2);
            // Lookup and add are separate steps. If another thread adds the same pair in between,
            // TryAdd keeps that entry and this call still returns its own result.
            AddItem(loc1.id, loc2.id, RA);
            return RA;
        }
        public RFAnswer getPropagation(PropagationTX pt, TxLocate loc1, RxLocate loc2)
        {
            RFAnswer RA;
            // Same lookup-then-calculate path as getPropagationForMesh, but through the overload
            // that takes the TxLocate.
            bool existsInCache = GetValFromCache(loc1.id, loc2.id, out RA);
            if (existsInCache)
                return RA;
            RA = getPropagationFromCalc(pt, loc1, loc2);
            AddItem(loc1.id, loc2.id, RA);
            return RA;
        }
        internal void AddItem(tx_rx_index ij, RFAnswer RA)
        {
            // TryAdd leaves any existing entry for the same pair unchanged.
            aCache.theCache.TryAdd(ij, RA);
        }
        internal void AddItem(int i, int j, RFAnswer RA)
        {
            tx_rx_index ij = new tx_rx_index(i, j);
            aCache.theCache.TryAdd(ij, RA);
        }
        internal bool GetValFromCache(int i, int j, out RFAnswer RA)
        {
            tx_rx_index ij = new tx_rx_index(i, j);
            // A freshly built tx_rx_index finds the stored entry because tx_rx_index compares and
            // hashes by value.
            return aCache.theCache.TryGetValue(ij, out RA);
        }
        internal bool GetValFromCache(tx_rx_index ij, out RFAnswer RA)
        {
            return aCache.theCache.TryGetValue(ij, out RA);
        }
        static public CacheHolder InitCache(string cachedName)
        {
            // Joins the cache directory and name without adding a separator. initializeCache then
            // reads on this thread with no progress window, and its cancel result is not used.
            String ffn = Utilities.DataPath.GetCacheDir() + cachedName;
            CacheHolder ch = new CacheHolder(ffn);
            ch.ACache.initializeCache(cachedName, false);
            return ch;
        }

    }
    /// <summary>
    /// Holds the result cache and the two point-to-index dictionaries for one directory.
    /// readWriteLock guards rxDict and txDict, while theCache is a ConcurrentDictionary.
    /// </summary>
    public class TRCache
    {
        string CacheDirName;
        internal ReaderWriterLockSlim readWriteLock = new ReaderWriterLockSlim(); // lock mechanism for rx & tx dictionaries
        Dictionary<RxLocate, int> rxDict = new Dictionary<RxLocate, int>();
        Dictionary<TxLocate, int> txDict = new Dictionary<TxLocate, int>();
        /// <summary>
        /// Indices start at 1 in a new cache. After the files are loaded they continue from the
        /// highest stored id plus one.
        /// </summary>
        int nextTxIndex = 1;
        int nextRxIndex = 1;
        internal Utilities.TaskOwner waitOwner = new Utilities.TaskOwner(); // because of possible long saves, reads, etc.
        /// <summary>
        /// initializeCache replaces this with the cache type, and SaveCacheFiles then uses it as
        /// the file-name suffix.
        /// </summary>
        internal String theStringAppendedOnFile = "janeDoewashere";
        internal ConcurrentDictionary<tx_rx_index, RFAnswer> theCache = new ConcurrentDictionary<tx_rx_index, RFAnswer>();
        public TRCache(String dirName)
        {
            this.CacheDirName = dirName;
        }
        /// <summary>
        /// Post-increment returns the current value and then advances it. There is no lock here;
        /// getTxLocateIndex and getRxLocateIndex call these under the write lock.
        /// </summary>
        public int getNextTxIndex() { return nextTxIndex++; }
        public int getNextRxIndex() { return nextRxIndex++; }
        public int getTxLocateIndex(TxLocate txl)
        {
            int id;
            // look up in dictionary
            try
            {
                // The read lock is released before the write lock is taken. Under its default
                // policy, ReaderWriterLockSlim does not let a thread holding a read lock enter
                // write mode.
                readWriteLock.EnterReadLock();
                if (txDict.TryGetValue(txl, out id))
                    return id;
            }
            finally
            {
                readWriteLock.ExitReadLock();
            }
            try
            {
                readWriteLock.EnterWriteLock();
                // Reaching here means the point was not found, so it gets the next index. The key
                // is the point as passed in and is matched later by position, height and
                // transmitter fields.
                id = getNextTxIndex();
                txDict[txl] = id;
                return id;
            }
            finally
            {
                readWriteLock.ExitWriteLock();
            }
        }
        /// <summary>
        /// Same two-phase lookup as getTxLocateIndex, applied to receivers.
        /// </summary>
        public int getRxLocateIndex(RxLocate rxl)
        {
            int id;
            // look up in dictionary
            try
            {
                readWriteLock.EnterReadLock();
                if (rxDict.TryGetValue(rxl, out id))
                    return id;
            }
            finally
            {
                readWriteLock.ExitReadLock();
            }
            try
            {
                readWriteLock.EnterWriteLock();
                id = getNextRxIndex();
                rxDict[rxl] = id;
                return id;
            }
            finally
            {
                readWriteLock.ExitWriteLock();
            }
        }

        private String getCacheDirName()
        {
            return CacheDirName;
        }
        /// <summary>
        /// Loads saved files only when all three exist and the in-memory cache is empty, so calling
        /// it on a filled cache reads nothing.
        /// </summary>
        public bool initializeCache(String typeCache, bool useRUNwithWait = true)
        {
            theStringAppendedOnFile = typeCache;
            bool userCancelled = false;
            if (!Directory.Exists(getCacheDirName()))
                Directory.CreateDirectory(getCacheDirName());
            // The three files share the typeCache suffix and are joined to the directory with a
            // backslash, the Windows separator.
            String uroFileName = getCacheDirName() + "\\uroRX" + typeCache;
            String uroTXFile = getCacheDirName() + "\\uroTX" + typeCache;
            String cacheFile = getCacheDirName() + "\\uroCache" + typeCache;
            bool doReadIn = File.Exists(uroFileName) && File.Exists(uroTXFile) && File.Exists(cacheFile);
            doReadIn = doReadIn && theCache.Count == 0;
            // The delegate assigns theCache, so RunWithWait can run the read with a progress
            // window and a cancel button.
            Action myaction = delegate
            {
                theCache = ReadFromFile(cacheFile);
            };
            if (doReadIn)
            {
                // The result of RunWithWait is returned as userCancelled. Without the wait window,
                // the read runs on the calling thread and userCancelled stays false.
                if (useRUNwithWait)
                    userCancelled = waitOwner.RunWithWait("reading cache files", myaction, true, "Cancel", false);
                else
                    theCache = ReadFromFile(cacheFile);

                // ReadFromFile returns null after a cancel or a read error. The point dictionaries
                // are then not loaded, the cache restarts empty, and the user may choose to delete
                // all three files.
                if (theCache != null)
                    LoadRxTxDictionariesFromFile(uroFileName, uroTXFile);
                else
                {
                    theCache = new ConcurrentDictionary<tx_rx_index, RFAnswer>();
                    DialogResult dr = MessageBox.Show("Select \"yes\"to delete  " + typeCache + " cache files.", "Reading of cache was cancelled.", MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        goDeleteAFile(uroFileName);
                        goDeleteAFile(uroTXFile);
                        goDeleteAFile(cacheFile);
                    }
                }
            }
            return userCancelled;
        }
        void goDeleteAFile(String sf)
        {
            if (File.Exists(sf))
                File.Delete(sf);
        }
        public void SaveCacheFiles()
        {
            String typeCache = theStringAppendedOnFile;
            String uroFileName = getCacheDirName() + "\\uroRX" + typeCache;
            String uroTXFile = getCacheDirName() + "\\uroTX" + typeCache;
            String cacheFile = getCacheDirName() + "\\uroCache" + typeCache;
            SavetheCacheToFile(cacheFile);
            RxLocate.SaveDictToFile<RxLocate>(uroFileName, this.rxDict);
            RxLocate.SaveDictToFile<TxLocate>(uroTXFile, this.txDict);
        }
        /// <summary>
        /// Rebuilds each dictionary from the id stored in each record and sets each next index one
        /// past the highest id found.
        /// </summary>
        internal bool LoadRxTxDictionariesFromFile(String uroRXFile, String uroTXFile)
        {
            int idmax = -1;
            List<RxLocate> outputRx;
            RxLocate.ReadFile<RxLocate>(uroRXFile, out outputRx, RxLocate.BinaryByteCount);
            foreach (RxLocate rx in outputRx)
            {
                rxDict[rx] = rx.id;
                idmax = Math.Max(rx.id, idmax);
            }

            {
                int idTxMax = -1;
                List<TxLocate> outputTx;
                RxLocate.ReadFile<TxLocate>(uroTXFile, out outputTx, TxLocate.BinaryByteCount);
                foreach (TxLocate tx in outputTx)
                {
                    txDict[tx] = tx.id;
                    idTxMax = Math.Max(tx.id, idTxMax);
                }
                // For example, receiver ids 1, 2 and 5 give nextRxIndex 6. An empty or missing
                // file leaves the maximum at -1, so the next index becomes 0.
                nextRxIndex = ++idmax;
                nextTxIndex = ++idTxMax;
                // True only if both files gave at least one entry; initializeCache does not use
                // the result.
                return (rxDict.Count > 0 && txDict.Count > 0);
            }
        }
        /// <summary>
        /// Reads 16-byte records up to the whole-record count. If a pair appears twice, the last
        /// record read is kept.
        /// </summary>
        ConcurrentDictionary<tx_rx_index, RFAnswer> ReadFromFile(string filename) // each element can be restored
        {
            ConcurrentDictionary<tx_rx_index, RFAnswer> ret = new ConcurrentDictionary<tx_rx_index, RFAnswer>();
            if (!File.Exists(filename))
                return ret;
            using (FileStream datafile = new FileStream(filename, FileMode.Open))
            {
                using (BinaryReader fs = new BinaryReader(datafile))
                {
                    FileInfo fif = new FileInfo(filename);
                    long flen = fif.Length;
                    int fileBlocks = (int)flen / RFAnswer.BinaryByteCount; // pretty much all we got
                    int i = 0;
                    // Progress is checked every fileBlocks/100 records. With 5000 records that is
                    // every 50, at i = 49, 99 and so on, and the report shows i/50 percent. With
                    // fewer than 100 records there are no updates and no cancel checks.
                    int tenpct = fileBlocks / 100;
                    int tenpctsub1 = tenpct - 1;
                    // Any read exception returns null, so a damaged file is handled like a
                    // cancelled read.
                    try
                    {
                        for (i = 0; i < fileBlocks; i++)
                        {
                            if (tenpct > 0 && i % tenpct == tenpctsub1)
                            {
                                // Returning null tells initializeCache the read was cancelled, and
                                // the partial result is dropped.
                                if (waitOwner.IsCancelled())
                                    return null;
                                int pctdone = i / tenpct;
                                waitOwner.SetProgressAndText(pctdone, "Reading cache files, " + pctdone + "% done.");
                            }
                            int tx = fs.ReadInt32();
                            int rx = fs.ReadInt32();
                            float pl = fs.ReadSingle();
                            float fzc = fs.ReadSingle();
                            tx_rx_index ij = new tx_rx_index(tx, rx);
                            ret[ij] = new RFAnswer(pl, fzc);
                        }
                    }
                    catch (EndOfStreamException) { return null; }
                    catch (Exception) { return null; }
                }
            }

            return ret;
        }
        /// <summary>
        /// Writes each entry in the 16-byte layout ReadFromFile expects: tx index, rx index, path
        /// loss, clearance. Enumerating the ConcurrentDictionary takes no lock, so entries added
        /// during the save may or may not be written.
        /// </summary>
        internal void SavetheCacheToFile(String filename)
        {
            try
            {
                FileStream outputFile = new FileStream(filename, FileMode.Create);
                BinaryWriter outBin = new BinaryWriter(outputFile);
                foreach (KeyValuePair<tx_rx_index, RFAnswer> kvp in this.theCache)
                { // this looks at: key - (ij) : value - RFAnswer
                    outBin.Write(kvp.Key.tx_);
                    outBin.Write(kvp.Key.rx_);
                    outBin.Write(kvp.Value.pathlossDB);
                    outBin.Write(kvp.Value.frsenel_zone_clearance);
                }
                outBin.Close();
                outputFile.Close();
            }
            catch (Exception) { }
        }
    }

    /// <summary>
    /// Value key for the result cache: two instances with equal tx_ and rx_ are equal and hash
    /// alike. The fields are public, and changing them while an instance is a dictionary key would
    /// leave that entry unreachable.
    /// </summary>
    public class tx_rx_index : IComparable<tx_rx_index>
    {
        public int tx_, rx_;
        public tx_rx_index(int tx, int rx)
        {
            tx_ = tx;
            rx_ = rx;
        }
        public override String ToString()
        {
            return tx_.ToString() + " " + rx_.ToString();
        }
        /// <summary>
        /// Orders by tx_ first, then by rx_.
        /// </summary>
        public int CompareTo(tx_rx_index thepair)
        {
            if (tx_ < thepair.tx_) return -1;
            else if (tx_ > thepair.tx_) return 1;
            else if (rx_ < thepair.rx_) return -1;
            else if (rx_ > thepair.rx_) return 1;
            return 0;
        }
        public override bool Equals(Object obj)
        {
            tx_rx_index o = obj as tx_rx_index;
            return o != null && tx_ == o.tx_ && rx_ == o.rx_;
        }
        public override int GetHashCode()
        {
            // Shift binds tighter than xor, so this is (tx_ << 7) ^ rx_. For tx 2 and rx 3 that is
            // 256 ^ 3 = 259.
            return tx_ << 7 ^ rx_;
        }
    }
    public class TxLayer
    {
        public AMeshModel.MeterType theLayerType;
    }
	/// <summary>
	/// Wraps one transmitter's propagation model. The constructor or ResetTx builds a TxSpec from
	/// the site's ground elevation plus a PropModel, and GetPathLoss then asks that model for the
	/// loss to any receiver point.
	/// </summary>
	public class PropagationTX
	{
		LatLongPt p1;
		double height1;
        double freq;
        int propIndex;
		double spaceKM;
		double maxKM;
		allatia.propModel.PropModel propM;
		allatia.propModel.TxSpec txSpec;
        bool use_building_db_for_height_lookup;
        /// <summary>
        /// The mesh layer this transmitter sends on; its meter type gives the layer's tx_power.
        /// </summary>
        public TxLayer layer;
        public LatLongPt theLatLong
        {
            get { return this.p1; }
        }
        public double Height
        {
            get { return this.height1; }
        }
        public double Frequency
        {
            get { return this.freq; }
        }
        public double SpaceKM
        {
            get { return this.spaceKM; }
            set { this.spaceKM = value; }
        }
        public PropagationTX() { }
		public PropagationTX(String s)
		{
		}
        /// <summary>
        /// Returns true when a PropModel can be built for propIndex with fixed sample transmitter
        /// values, and false if construction throws.
        /// </summary>
        static public bool TestThePropIndex(int propIndex)
        {
            try{
                allatia.propModel.TxSpec txSpec = new allatia.propModel.TxSpec(44, -123, 99, 9, 1, 900, PolarizationAxisType.Vertical);
                allatia.propModel.PropModel propM = new allatia.propModel.PropModel(propIndex, txSpec, 0.010, true, false);
            }
            catch(Exception) { return false;}
            return true;
        }
        public PropagationTX(LatLongPt _p1, double _height1, double _freq, int _propIndex, double _spaceKM, double _maxKM, bool AddBuildHeight = false)
		{
			// If building the model throws, a message box is shown and propM keeps its earlier
			// value, which is null for a new object.
			try
			{
                use_building_db_for_height_lookup = AddBuildHeight;
				p1 = _p1;
				height1 = _height1;
                freq = _freq;
				propIndex = _propIndex;
				spaceKM = _spaceKM;
				maxKM = _maxKM;
				
				// The ground elevation, with building height when AddBuildHeight is set, goes into
				// TxSpec separately from the antenna height height1.
				double elevation = CacheHolder.GetTerrainElevation(p1.latitude, p1.longitude, AddBuildHeight);
                PolarizationAxisType polaxistype = PolarizationAxisType.Vertical;
				txSpec = new allatia.propModel.TxSpec(p1.latitude,p1.longitude,elevation,height1, maxKM, freq, polaxistype);
				propM = new allatia.propModel.PropModel(propIndex,txSpec,spaceKM,true,false);
			}
			catch (Exception e)
			{
				MessageBox.Show("Failure to intialize propmodel with index " + propIndex + " \n" + e.Message);
			}
		}
        public void ResetTx(LatLongPt _p1, double _height1, double _freq, int _propIndex, double _spaceKM, double _maxKM, bool useBuildingHeight){
            // Rebuilds only when an argument changes, with two exceptions. p1 is compared by
            // reference, so a new LatLongPt with equal coordinates still forces a rebuild. maxKM
            // counts only when it grows: from 10 km, a call with 5 km and nothing else changed
            // keeps the old model and maxKM 10.
            if (!ReferenceEquals(_p1, p1) || _height1 != height1 || _freq != freq || _propIndex != propIndex || _spaceKM != spaceKM || _maxKM > maxKM || use_building_db_for_height_lookup != useBuildingHeight)
            {
                p1 = _p1;
                height1 = _height1;
                freq = _freq;
                propIndex = _propIndex;
                spaceKM = _spaceKM;
                maxKM = _maxKM;
                use_building_db_for_height_lookup = useBuildingHeight;

                // The elevation uses the building flag just stored from useBuildingHeight.
                double elevation = CacheHolder.GetTerrainElevation(p1.latitude, p1.longitude, use_building_db_for_height_lookup);
                PolarizationAxisType polaxistype = PolarizationAxisType.Vertical;
                txSpec = new allatia.propModel.TxSpec(p1.latitude, p1.longitude, elevation, height1, maxKM, freq, polaxistype);
                propM = new allatia.propModel.PropModel(propIndex, txSpec, spaceKM, true, false);
            }
        }
        public double GetPathLoss(LatLongPt p2, double height2)
        {
            // The receiver height is treated as above ground level (ALLATIA_AGL). The antenna
            // height, distance and clearance outputs of calc_pathloss are discarded.
            allatia.geoDBUtils.RemoteHeight.Type DBType = allatia.geoDBUtils.RemoteHeight.Type.ALLATIA_AGL;
            double xmtrAntennaHeight = 0, raDist = 0, pathloss = 0, FresnelZoneClear = 0;
            propM.calc_pathloss(p2.latitude, p2.longitude, DBType, height2, ref xmtrAntennaHeight, ref raDist, ref pathloss, ref FresnelZoneClear);
            return pathloss;
        }
        public double GetPathLoss(LatLongPt p2, double height2, out double fresnel_zone_clearance)
        {
            // Same call as the overload above, but it also returns the Fresnel zone clearance
            // through the out parameter.
            allatia.geoDBUtils.RemoteHeight.Type DBType = allatia.geoDBUtils.RemoteHeight.Type.ALLATIA_AGL;
            double xmtrAntennaHeight = 0, raDist = 0, pathloss = 0;
            fresnel_zone_clearance = 0;
            propM.calc_pathloss(p2.latitude, p2.longitude, DBType, height2, ref xmtrAntennaHeight, ref raDist, ref pathloss, ref fresnel_zone_clearance);
            return pathloss;
        }
        public double RunPropagation(LatLongPt _p1, double _height1, double _freq, int _propIndex, double _spaceKM, double _maxKM, LatLongPt p2, double height2, bool ubh)
        {
            // Rebuilds the transmitter only when ResetTx finds a change, then computes the path
            // loss to p2 at height2.
            this.ResetTx(_p1, _height1, _freq, _propIndex, _spaceKM, _maxKM, ubh);
            return this.GetPathLoss(p2, height2);
        }
	}
}
