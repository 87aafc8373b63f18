/*
 * Keeps the ordered list of meter types and loads it from MeterTypes.csv, writing five default
 * types there when the file is absent. Most getters index the list by position, while the
 * lookup-array builders index by meterTypeID. When file IDs exceed the line count, the loader pads
 * the list so each type sits at the position equal to its ID. getIDValues draws type positions
 * from the creationPercentage shares with a fixed seed, so repeated runs give the same assignment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ALLATIA.Core.SmartGrid;
using System.Windows.Forms;
using ALLATIA.Util;

namespace AMeshModel
{
    public class MeterTypeList
    {

        internal int getCount()
        {
            return Types.Count;
        }

        /// <summary>
        /// Starts from 0, so an empty list or only negative IDs give 0.
        /// </summary>
        internal int getMaxID()
        {
            int mx = 0;
            foreach (MeterType mt  in Types)
            {
                mx = Math.Max(mx, mt.meterTypeID);
            }
            return mx;
        }

        private List<MeterType> types;

        public List<MeterType> Types
        {
            get { return types; }
            // Null is ignored, so Types is never null once a constructor has run.
            set { if (value != null) types = value; }
        }

        public MeterTypeList()
        {
            Types = new List<MeterType>();
        }

        /// <summary>
        /// Adds n default types at antenna heights 0 to n-1 m, with IDs 0 to n-1.
        /// </summary>
        public MeterTypeList(int n, ModelParameters mp)
        {
            Types = new List<MeterType>();
            for (int i = 0; i < n; i++)
                AddSpecial(i, mp);
        }

        /// <summary>
        /// typeID is a list position here and in the getters below; it names the same type as
        /// meterTypeID only when positions equal IDs.
        /// </summary>
        internal double getSensitivity(int typeID)
        {
            MeterType gmt = Types[typeID];
            return gmt.rx_threshold; // rx_threshold is computed on use with all parameters including location loss and antenna gain
        }

        internal double getSensitivityRaw(int typeID)
        {
            MeterType gmt = Types[typeID];
            // Undoes getAdjustment: rx_threshold -100, location loss 5 and gain 2 give -97.
            return gmt.rx_threshold + gmt.antenna_location_loss - gmt.antenna_gain;
        }

        internal double getAdjustment(int typeID)
        {
            MeterType gmt = Types[typeID];
            return gmt.antenna_location_loss -gmt.antenna_gain;
        }

        internal double getThreshold(int typeID)
        {
            MeterType gmt = Types[typeID];
            return gmt.rx_threshold;
        }

        internal double getDefaultAntennaHeight(int typeID)
        {
            MeterType gmt = Types[typeID];
            return gmt.antenna_height;
        }

        /// <summary>
        /// Indexed by meterTypeID and sized one past the largest ID, with 0 for IDs no type uses;
        /// IDs 0 and 3 give length 4 with slots 1 and 2 at 0. When two types share an ID the later
        /// one wins, and a negative ID falls outside the array.
        /// </summary>
        internal double[] getTrafficLookupArray()
        {
            int mxID = 0;
            for (int i = 0; i < Types.Count; i++) if (Types[i].meterTypeID > mxID) mxID = Types[i].meterTypeID;
            double[] tl = new double[mxID + 1];
            for (int i = 0; i < mxID + 1; i++) tl[i] = 0;
            for (int i = 0; i < Types.Count; i++) tl[Types[i].meterTypeID] = Types[i].nominal_data_rate;
            return tl;
        }

        internal double[] getAntenaLossLookupArray()
        {
            int mxID = 0;
            for (int i = 0; i < Types.Count; i++) if (Types[i].meterTypeID > mxID) mxID = Types[i].meterTypeID;
            double[] tl = new double[mxID + 1];
            for (int i = 0; i < mxID + 1; i++) tl[i] = 0;
            // Same layout as the traffic array, holding location loss minus gain for each ID.
            for (int i = 0; i < Types.Count; i++) tl[Types[i].meterTypeID] = Types[i].antenna_location_loss - Types[i].antenna_gain;
            return tl;
        }

        /// <summary>
        /// The new ID is one more than the largest existing ID, or 0 for an empty list, so it never
        /// repeats one; creationPercentage and fan_out keep their defaults of 20 and -1.
        /// </summary>
        internal void AddSpecial(double AntHeight, ModelParameters mp)
        {
            int mx = 0;
            foreach (MeterType mt in Types)
            {
                if (mt.meterTypeID >= mx) mx = mt.meterTypeID + 1;
            }
            MeterType mt1 = new MeterType();
            mt1.description = "defaults at height " + AntHeight.ToString() + " m";
            mt1.antenna_height = AntHeight;
            mt1.meterTypeID = mx;
            mt1.Frequency = mp.frequency;
            mt1.nominal_data_rate = 1.0;
            mt1.maximum_data_rate = 1000.0;
            mt1.tx_power = mp.meter_power; 
            mt1.rx_threshold = mp.pathloss_threshold;
            mt1.antenna_gain = mp.meter_antenna_gain;
            mt1.antenna_location_loss = mp.meter_loss;

            Types.Add(mt1);
        }

        internal void WriteToFile(string s)
        {
            string[] ss = new string[Types.Count]; 
            for (int i = 0; i < Types.Count; i++) ss[i] = Types[i].WriteToCSV(); 
            // Overwrites the file with one CSV line per type in list order.
            System.IO.File.WriteAllLines(s, ss); 
        }

        /// <summary>
        /// Shares 20, 30 and 50 give cumulative thresholds 20, 50 and 100, and a draw of 35 picks
        /// position 1. Seed 11 makes every call return the same sequence. When shares sum below
        /// 100, a draw above the last threshold matches nothing and leaves position 0.
        /// </summary>
        internal int[] getIDValues(int count)
        {
            int[] retval = new int[count];
            Random r = new Random(11);
            double[] ThresholdValue = new double[Types.Count];
            double thr = 0;
            for (int i = 0; i < Types.Count; i++)
            {
                thr += Types[i].creationPercentage;
                ThresholdValue[i] = thr;
            }
            for (int i = 0; i < count; i++)
            {
                double k = 100.0 * r.NextDouble();
                for (int j = 0; j < Types.Count; j++)
                {
                    if (k <= ThresholdValue[j]) { retval[i] = j; break; }
                }
            }
            return retval;
        }

        internal static MeterTypeList GetMeterTypes(ModelParameters mp)
        {
            return GetMeterTypesFromFileInner(MeterType.getMeterTypesFileName(), mp);
        }

        internal static MeterTypeList GetMeterTypesFromFile(ModelParameters mp)
        {
            return GetMeterTypesFromFileInner(MeterType.getMeterTypesFileName(), mp);
        }

        /// <summary>
        /// Without the file, a null mp gives an empty list; otherwise five defaults are built and
        /// written out. Lines that fail to parse are still added with ID 0 and default values. An
        /// empty file gives an empty list.
        /// </summary>
        internal static MeterTypeList GetMeterTypesFromFileInner(String FileN, ModelParameters mp)
        {
            if (!File.Exists(FileN))
            {
                if (mp == null)
                  return new MeterTypeList();
                MeterTypeList mtl = new MeterTypeList(5, mp);
                mtl.WriteToFile(FileN);
                return mtl;
            }
            MeterTypeList mt = new MeterTypeList();
            string[] ss = File.ReadAllLines(FileN);
            int maxval = ss.Length - 1;
            for (int i = 0; i < ss.Length; i++)
            {
                MeterType mt1 = new MeterType();
                mt1.ReadCSVLine(ss[i]);
                maxval = Math.Max(mt1.meterTypeID, maxval);
                mt.Types.Add(mt1);
            }
            // No ID exceeds the line count minus one, so the list is returned in file order as
            // read.
            if (maxval == ss.Length - 1) return mt;

            // Every slot is filled with a copy of the first line, with its ID renumbered, so every
            // missing ID is filled with the first line's profile.
            MeterTypeList mt2 = new MeterTypeList(); // extend list with normal 
            MeterType mtx = new MeterType();
            mtx.ReadCSVLine(ss[0]);
            // Lines with IDs 0, 1 and 5 give maxval 5 and six slots; slots 2, 3 and 4 hold copies
            // of the first line renumbered to 2, 3 and 4.
            for (int i = 0; i < maxval + 1; i++)
            {
                mtx.meterTypeID = i;
                // Cloning on each pass keeps the slots independent while mtx is renumbered.
                mt2.Types.Add(mtx.CloneMeterType());
            }
            for (int i = 0; i < ss.Length; i++)
            {
                MeterType mt1 = new MeterType();
                mt1.ReadCSVLine(ss[i]);
                // Each line replaces the slot at its own ID, so a later line with a duplicate ID
                // wins.
                mt2.Types[mt1.meterTypeID] = mt1; // special index
            }
            return mt2;

        }

        /// <summary>
        /// Returns IDs in file order, one per line; with no existence check, a missing file raises
        /// the exception from File.ReadAllLines.
        /// </summary>
        static internal List<int> GetMeterTypesFromFileAsInts(String FileN, ModelParameters mp)
        {
            List<int> ns = new List<int>();
            string[] ss = File.ReadAllLines(FileN);
            for (int i = 0; i < ss.Length; i++)
            {
                MeterType mt1 = new MeterType();
                mt1.ReadCSVLine(ss[i]);
                ns.Add(mt1.meterTypeID);
            }
            return ns;
        }
    }
}
