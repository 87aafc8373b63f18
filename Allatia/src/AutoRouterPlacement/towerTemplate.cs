/*
 * Models utility poles or towers as candidate sites, with grouped sector radio settings and
 * run-wide placement options. TowerProxy adds an index, a code and a cost to a labelled
 * lat/lng/height point, and parses it from CSV rows in several column layouts. Its static readers
 * load whole pole files and then keep only the first entry for each label; GetCostDictionary turns
 * parsed costs into a lookup keyed by code. TowerTemplate reads its per-sector values from its
 * sectorTemplate list and builds antenna pattern lists from it. TowerSetup carries shared settings
 * and a concurrent map of labelFi asset records.
 */
using AMeshModel;
using ALLATIA.Geo.LatLng;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AutoRouterPlacement
{
    /// <summary>
    /// A candidate site point that can be read from CSV; equality here depends only on its
    /// position.
    /// </summary>
    public class TowerProxy : LatLngHeightLabelPt, IEquatable<TowerProxy>, ALLATIA.Util.ICSVReadable, ALLATIA.Util.ICSVKnownRecordSize
    {
        public double elevation;
        public double cost;
        /// <summary>
        /// Fixed field count for one CSV record, matching the six columns that ReadCSVLine reads
        /// (indices 0 to 5).
        /// </summary>
        public int getRecordSize()
        {
            return 6;
        }
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
        /// <summary>
        /// Stays -1 until Index is set; the constructors never assign it.
        /// </summary>
        int index = -1;
        /// <summary>
        /// Only ParseCSVLineCosting sets this, and GetCostDictionary uses it as the key.
        /// </summary>
        public string code = ""; 
        public TowerProxy() { }
        /// <summary>
        /// Columns are index, label, longitude, latitude, height; for example index 3, label P7
        /// gives "3, P7, 151.209300, -33.868800, 12.50".
        /// </summary>
        public string getLogString()
        {
            return index.ToString() + ", " +
                label + ", " +
                longitude.ToString("f6") + ", " +
                latitude.ToString("f6") + ", " +
                height.ToString("f2");
        }
        public TowerProxy(LatLngHeightLabelPt p) : base(p) { }
        public TowerProxy(double lat, double lng, double h, string s) : base(lat, lng, h, s) { }
        public TowerProxy(double lat, double lng, double h, string s, double c) : base(lat, lng, h, s) { cost = c; }
        /// <summary>
        /// Copies position, height, label and cost only, so the copy's index is -1 and its code is
        /// empty.
        /// </summary>
        public TowerProxy(TowerProxy t) : base(t.latitude, t.longitude, t.height, t.label) { cost = t.cost; }

        /// <summary>
        /// Compares longitude and latitude with exact ==, so height, label and cost are ignored,
        /// and coordinates that differ only by rounding count as different points.
        /// </summary>
        public bool Equals(TowerProxy x)
        {
            return longitude == x.longitude && latitude == x.latitude;
        }
        /// <summary>
        /// Expects longitude first, then latitude, then height. Each value is assigned even when
        /// its parse fails, because TryParse writes 0, and the return value is the AND of those
        /// three parses.
        /// </summary>
        public bool ReadCSVLine(string[] line)
        {
            if (line.Length < 3) { return false; }
            double lat, lng, h, def;
            var worked = double.TryParse(line[0], out lng);
            longitude = lng;
            worked &= double.TryParse(line[1], out lat);
            latitude = lat;
            worked &= double.TryParse(line[2], out h);
            height = h;
            def = h;
            // A non-numeric fourth column is taken as the label and the rest of the row is
            // skipped; for example "10.5,20.1,30,Pole7" gives label Pole7 and leaves cost
            // unchanged.
            if (line.Length > 3 && !double.TryParse(line[3], out def))
            {
                label = line[3];  return worked;
            }
            // When the fourth column is numeric, the label comes from the fifth column with spaces
            // and quotes trimmed, so ` "P1" ` becomes P1. A row with no fifth column gets an empty
            // label.
            if (line.Length > 4) { label = line[4].Trim(' ').Trim('"').Trim(' '); } else { label = ""; }
            if (line.Length > 5)
            {
                // An unparsable sixth column sets cost to 0, because TryParse writes 0 on failure.
                double.TryParse(line[5], out cost);
            }
            return worked;
        }
        /// <summary>
        /// Reads a raw line with the columns longitude, latitude, height, type, code and cost.
        /// Height keeps defaultHeight unless the third column parses.
        /// </summary>
        public bool ParseCSVLineCosting(string line, double defaultHeight)
        {
            height = defaultHeight;
            double Atype = 0;
            string[] parts = line.Split(',');
            if (parts.Length > 1)
            {
                // The && stops early, so latitude is not parsed when longitude fails, and the
                // whole row is rejected.
                bool worked = double.TryParse(parts[0], out longitude) && double.TryParse(parts[1], out latitude);

                if (worked && parts.Length > 2)
                { double h3; if (double.TryParse(parts[2], out h3)) { height = h3; } }
                if (worked && parts.Length > 3) { double.TryParse(parts[3], out Atype); }
                // The fifth column is stored untrimmed as both code and label, so any spaces
                // around it become part of the cost key.
                if (worked && parts.Length > 4) { code = label = parts[4]; }
                if (worked && parts.Length > 5) { double.TryParse(parts[5], out cost); }
                return worked;
            }
            return false;
        }
        /// <summary>
        /// Same leading columns as ParseCSVLineCosting, but it does not set code or cost.
        /// </summary>
        public bool ParseCSVLine(string line, double defaultHeight)
        {
            height = defaultHeight;
            string[] parts = line.Split(',');
            if (parts.Length > 1)
            {
                bool worked = double.TryParse(parts[0], out longitude) && double.TryParse(parts[1], out latitude);
                if (worked && parts.Length > 2)
                { double.TryParse(parts[2], out height); }
                if (worked && parts.Length > 3) { double.TryParse(parts[2], out height); }
                if (worked && parts.Length > 4) { label = parts[4]; }
                return worked;
            }
            return false;
        }

        /// <summary>
        /// Towers whose cost is 0 are skipped. Each other tower adds two keys with the same cost,
        /// code and code+"1"; for example code AB with cost 500 gives AB→500 and AB1→500. A later
        /// tower with the same code overwrites the earlier value.
        /// </summary>
        public static Dictionary<string, double> GetCostDictionary(List<TowerProxy> towers)
        {
            Dictionary<string, double> _costDictionary = new Dictionary<string, double>();
            foreach (var _tower in towers)
            {
                if (_tower.cost != 0)
                {
                    string code1 = _tower.code, code2 = _tower.code + "1";
                    _costDictionary[code1] = _tower.cost;
                    _costDictionary[code2] = _tower.cost;
                }
            }
            return _costDictionary;
        }

        /// <summary>
        /// Treats the first line as a header and parses the rest. It returns false when the file is
        /// missing, unreadable or has fewer than two lines, and also at the first row that fails;
        /// txList then holds the rows parsed before that point.
        /// </summary>
        internal static bool ReadTowerProxyFileAssumingAHeader(string filename, double defHeight, out List<TowerProxy> txList)
        {
            txList = new List<TowerProxy>();
            if (!System.IO.File.Exists(filename)) { return false; }
            string[] fl = null;
            try { fl = System.IO.File.ReadAllLines(filename); }
            catch (Exception) { return false; }
            if (fl == null || fl.Length < 2) { return false; }
            for(int ln =1;ln<fl.Length;ln++)
            {
                var tp = new TowerProxy();
                if (tp.ParseCSVLine(fl[ln], defHeight))
                {
                    txList.Add(tp);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The version check decides whether the CSV reader skips the first row. The message from
        /// that check is replaced by the reader's message, or by an error text if an exception is
        /// thrown.
        /// </summary>
        public static bool ReadPoleFile(string path, out List<TowerProxy> towers, out string message)
        {
            towers = new List<TowerProxy>();
            bool isVersionLine = ALLATIA.Core.Meters.TowerLocation.FileContainsVersionInfo(path, out message);

            try
            {
                var startRow = isVersionLine ? 1 : 0;
           bool fileReadingRet=      ALLATIA.Util.CSV.ReadPOLEFileDirect(path, out towers, out message, startRow);
                // Duplicate removal runs before the reader's result is returned, whether that
                // result is true or false.
                RemoveDuplicated(ref towers);
                return fileReadingRet;
            }
            catch (Exception exc)
            {
                message = "Alt error reading the tower/utility poles file: " + path + "\n\n" + "Message: " + exc.Message;
            }
            return false;
        }
        /// <summary>
        /// Keeps the first tower of each label group, in the order the groups first appear, and
        /// returns true only when something was removed.
        /// </summary>
        public static bool RemoveDuplicatedLINQFAILED(ref List<TowerProxy> towers)
        {
            var newtowers= towers.GroupBy(x => x.label).Select(y => y.First()).ToList();
            if (newtowers.Count != towers.Count)
            { towers = new List<TowerProxy>(newtowers); return true; }
            return false;
        }
        /// <summary>
        /// Returns false and leaves the list untouched when all labels are distinct. Otherwise it
        /// replaces the caller's list with a new one that holds the first tower for each label.
        /// </summary>
        public static bool RemoveDuplicated(ref List<TowerProxy> towers)
        {
            HashSet<string> hashAll = new HashSet<string>();
            HashSet<string> hashKeppers = new HashSet<string>();
            List<TowerProxy> keptTp = new List<TowerProxy>();
            // Stops at the first repeated label, so hashAll.Count matches the list size only when
            // there are no repeats; labels A,B,A,C stop at the third item with a count of 2
            // against 4.
            foreach (var t in towers)
            {
                if (!hashAll.Add(t.label))
                { break; }
            }
            if (hashAll.Count == towers.Count) { return false; }
            // Second pass keeps first occurrences in their original order: A,B,A,C becomes A,B,C.
            foreach (var t in towers)
            {
                if (hashKeppers.Add(t.label))
                { keptTp.Add(t); }
            }
            towers = new List<TowerProxy>(keptTp);
            return true;
        }
        /// <summary>
        /// Parses every line with ReadCSVLine, including a possible version line, and silently
        /// drops any line that fails to parse. For each label, the first tower is kept and the
        /// later labels are collected for a report.
        /// </summary>
        public static bool ReadPoleFileoldeFilta(string path, out List<TowerProxy> towers, out string message)
        {
            towers = new List<TowerProxy>();
            HashSet<string> hashset = new HashSet<string>();
            HashSet<string> duplicatedHash = new HashSet<string>();
            bool isVersionLine = ALLATIA.Core.Meters.TowerLocation.FileContainsVersionInfo(path, out message);

            try
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    var lineparts = line.Split(',');
                    var tower = new TowerProxy();
                    if (tower.ReadCSVLine(lineparts))
                    {
                        if (hashset.Add(tower.label))
                        { towers.Add(tower); }
                        else { duplicatedHash.Add(tower.label); }
                    }
                }
                if (duplicatedHash.Count > 0)
                {
                    string resultant = "Enties with Duplicated labels in pole db are ignored:  unique count=" + duplicatedHash.Count;
                    foreach (var str in duplicatedHash)
                    { resultant += " " + str; }
                    // The report is cut to 1024 characters before it is shown in a modal message
                    // box, so a long list of labels is truncated.
                    var callstringLength = Math.Min(resultant.Length, 1024);
                    var callstringSub = resultant.Substring(0, callstringLength);
                    MessageBox.Show(callstringSub);
                }
                // Succeeds only if at least one tower was kept.
                return towers.Count > 0;
            }
            catch (Exception exc)
            {
                message = "Alt error reading the tower/utility poles file: " + path + "\n\n" + "Message: " + exc.Message;
            }
            return false;
        }
    }
    /// <summary>
    /// Holds the radio, propagation and cost settings for one sector; TowerTemplate reads it
    /// through inner_.
    /// </summary>
    class sectorTemplate
    {
        internal string antPat = "";
        internal double frequency, height, power_dbm, rx_max_noise_dbm, rec_gain, azimuth,
            beam_tilt, beam_tilt_az;
        internal bool addBuildingHeight;
        internal int propModel;
        internal double spacing, xtraLoss, requiredCIN, cost, rangeKM;
        public sectorTemplate() { }
    }
    class TowerTemplate
    {
        /// <summary>
        /// Index into inner_ used by every per-sector property below. Those properties throw when
        /// inner_ is empty.
        /// </summary>
        int selected_ = 0; //which sector is the best in this tower?
        AntennaPatternList theAntennaPatterList;
        double frequency, height, power_dbm, azimuth, beam_tilt, 
            beam_tilt_az;
        public AntennaPatternList TheAntennaPatterList { get { return theAntennaPatterList; } set { theAntennaPatterList = value; }}
        /// <summary>
        /// Rebuilds the pattern list with one antenna for each sector, in list order, whatever each
        /// sector's frequency.
        /// </summary>
        public void SetupAPLBlind()
        {
            theAntennaPatterList = new AntennaPatternList();
            foreach (var sec1 in inner_)
            {
                theAntennaPatterList.addAnAntenna(
                    sec1.antPat,
                    sec1.azimuth,
                    sec1.beam_tilt,
                    sec1.beam_tilt_az,
                    sec1.power_dbm
                );
            }


        }
        /// <summary>
        /// The first sector's flag decides for the whole tower; an empty list gives false.
        /// </summary>
        public bool UseBuildingHeight(){
            if (inner_.Count == 0) { return false; }
            return inner_[0].addBuildingHeight;
        }
        /// <summary>
        /// Relative difference below 1%: 2400 and 2420 give 20/4820 ≈ 0.004, so they are close,
        /// while 2400 and 5800 give about 0.41, so they are not. A zero sum returns false instead
        /// of dividing by zero.
        /// </summary>
        private bool FreqIsCloseEnough(double a, double b) { 
            if ((a + b) == 0.0) { return false; }
            return Math.Abs(a - b) / (a + b) < 0.01; }
        /// <summary>
        /// The "top" frequency is simply the first sector's frequency. Only sectors within 1% of it
        /// are added, and the first sector itself passes unless its frequency is 0. An empty list
        /// leaves an empty pattern list.
        /// </summary>
        public void SetupAntennaPatternListforTopFrequency()
        {
            theAntennaPatterList = new AntennaPatternList();
            double topFreq = -99;
            if (inner_.Count > 0) { topFreq = inner_[0].frequency; }
            foreach (var sec1 in inner_)
            {
                if (!FreqIsCloseEnough(topFreq, sec1.frequency)) { continue; }
                theAntennaPatterList.addAnAntenna(
                    sec1.antPat,
                    sec1.azimuth,
                    sec1.beam_tilt,
                    sec1.beam_tilt_az,
                    sec1.power_dbm
                );
            }
            
           
        }
        /// <summary>
        /// Returns the text of the tower-level builder, not the antPat of any sector.
        /// </summary>
        internal string AntPat { get { return antPat.ToString(); } }
        internal double Frequency { get { return inner_[selected_].frequency;} }
        internal double Height { get { return inner_[selected_].height;} }
        internal double Power_dbm { get { return inner_[selected_].power_dbm;} }
        internal double Azimuth { get { return inner_[selected_].azimuth;} }
        internal double Beam_tilt { get { return inner_[selected_].beam_tilt;} }
        internal double Beam_tilt_az { get { return inner_[selected_].beam_tilt_az; } }
        internal double RecNoise { get { return inner_[selected_].rx_max_noise_dbm; } }
        internal double RecGain { get { return inner_[selected_].rec_gain; } }
        internal int PropModel { get { return inner_[selected_].propModel; } }
        internal double Spacing { get { return inner_[selected_].spacing; } }
        internal double RangeKM { get { return inner_[selected_].rangeKM; } }
        internal double ExtraLoss { get { return inner_[selected_].xtraLoss; } }
        internal double RequiredCIN { get { return inner_[selected_].requiredCIN; } }
        internal double cost { get { return inner_[selected_].cost; } }
       /// <summary>
       /// The order of this list matters, because the first sector drives UseBuildingHeight and the
       /// top frequency.
       /// </summary>
       public List<sectorTemplate> inner_= new List<sectorTemplate>();
        StringBuilder antPat = new StringBuilder(512);

    }
    
    /// <summary>
    /// Run-wide settings that are passed through placement; the constructor stores every argument
    /// as given.
    /// </summary>
    public class TowerSetup
    {
        public string outputdir, labelfile;
        public double fresnel_clearance, noiseDBM, requiredCIN, recGain;
        public double rainLossDBKM;
        public bool useSignalForSelection = false;
        /// <summary>
        /// The constructor stores the caller's dictionary reference, so the caller and this object
        /// share the same entries.
        /// </summary>
        internal System.Collections.Concurrent.ConcurrentDictionary<string, labelFi> dictAssetLabels;
        public TowerSetup(
            string labfile, 
            string outp, 
            double fc, 
            double noise, 
            double reqCin, 
            double rGain, 
            double _rainLossDBKM,
            bool useRSignal,
            System.Collections.Concurrent.ConcurrentDictionary<string, labelFi> _dictAssetLabels)
        {
            labelfile = labfile;
            outputdir = outp;           
            fresnel_clearance = fc;
            noiseDBM = noise;
            requiredCIN = reqCin;
            recGain = rGain;
            useSignalForSelection = useRSignal;
            rainLossDBKM = _rainLossDBKM;
            dictAssetLabels = _dictAssetLabels;
        }
        public TowerSetup() { }
        /// <summary>
        /// Numeric settings are shown with three decimals and rain loss with five.
        /// </summary>
        public override string ToString()
        {
            return "fresnel cleareance = " + fresnel_clearance.ToString("f3")
                + "\nnoiseDBM = " + noiseDBM.ToString("f3")
                + "\nrequired CIN = " + requiredCIN.ToString("f3")
                + "\nrecevier gain = " + recGain.ToString("f3")
                + "\n useSignal" + useSignalForSelection.ToString()
                + "rain atten="+ rainLossDBKM.ToString("f5");              
        }
    }
    /// <summary>
    /// This way we can scale to other markets
    /// </summary>
    public class labelFi
    {
        public string ID = "";
        public string MarketID = "";
        public string FDHID = "";
        public string AssetClass = "";
        public string AssetID = "";
        public labelFi() { }
        /// <summary>
        /// Needs at least five elements, or indexing throws. Elements beyond the fifth are ignored,
        /// and every double quote is removed from the five values kept, so "\"12\"" becomes 12.
        /// </summary>
        public labelFi(string[] parts)
        {
            ID = parts[0].Replace("\"","");
            MarketID = parts[1].Replace("\"", "");
            FDHID = parts[2].Replace("\"", "");
            AssetClass = parts[3].Replace("\"", "");
            AssetID = parts[4].Replace("\"", "");
        }
    }
}
