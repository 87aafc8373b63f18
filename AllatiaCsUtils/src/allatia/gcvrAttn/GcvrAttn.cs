using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace allatia.gcvrAttn
{
    /// <summary>One ground-cover (clutter) class at one frequency.</summary>
    public class GcvrProperties
    {
        public int clutterId;
        public string name;
        public double height_m;
        public double freqMhz;
        /// <summary>Attenuation of a path ending in this clutter, dB.</summary>
        public double attn_dB;
        /// <summary>Attenuation per km of path through this clutter, dB/km.</summary>
        public double dBkm;
    }

    /// <summary>
    /// The ground-cover attenuation table. Its file holds one row per clutter class and frequency:
    /// code, name, height m, frequency MHz, attenuation dB, dB per km (comma separated, '#'
    /// comments). Loading a frequency interpolates each class linearly between its two nearest
    /// frequencies (the end rows outside the range).
    /// </summary>
    public class GcvrAttnTable
    {
        public readonly string FileName;
        public readonly Dictionary<int, List<GcvrProperties>> Rows = new Dictionary<int, List<GcvrProperties>>();
        public double LoadedFreqMhz = double.NaN;
        public readonly Dictionary<int, GcvrProperties> AtFreq = new Dictionary<int, GcvrProperties>();

        public GcvrAttnTable(string fileName)
        {
            FileName = fileName;
            foreach (string raw in File.ReadAllLines(fileName))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] f = line.Split(',');
                if (f.Length < 6)
                    throw new InvalidDataException(fileName + ": expected code,name,height,freq,attn,dbkm in \"" + line + "\"");
                var p = new GcvrProperties
                {
                    clutterId = int.Parse(f[0].Trim(), CultureInfo.InvariantCulture),
                    name = f[1].Trim(),
                    height_m = double.Parse(f[2], CultureInfo.InvariantCulture),
                    freqMhz = double.Parse(f[3], CultureInfo.InvariantCulture),
                    attn_dB = double.Parse(f[4], CultureInfo.InvariantCulture),
                    dBkm = double.Parse(f[5], CultureInfo.InvariantCulture),
                };
                List<GcvrProperties> list;
                if (!Rows.TryGetValue(p.clutterId, out list))
                    Rows[p.clutterId] = list = new List<GcvrProperties>();
                list.Add(p);
            }
            foreach (List<GcvrProperties> list in Rows.Values)
                list.Sort((a, b) => a.freqMhz.CompareTo(b.freqMhz));
        }

        public void LoadFreq(double freqMhz)
        {
            AtFreq.Clear();
            foreach (KeyValuePair<int, List<GcvrProperties>> kv in Rows)
            {
                List<GcvrProperties> l = kv.Value;
                int hi = l.FindIndex(p => p.freqMhz >= freqMhz);
                GcvrProperties a, b;
                if (hi < 0) a = b = l[l.Count - 1];
                else if (hi == 0) a = b = l[0];
                else { a = l[hi - 1]; b = l[hi]; }
                double t = b.freqMhz > a.freqMhz ? (freqMhz - a.freqMhz) / (b.freqMhz - a.freqMhz) : 0.0;
                AtFreq[kv.Key] = new GcvrProperties
                {
                    clutterId = kv.Key, name = a.name, height_m = a.height_m, freqMhz = freqMhz,
                    attn_dB = a.attn_dB + t * (b.attn_dB - a.attn_dB),
                    dBkm = a.dBkm + t * (b.dBkm - a.dBkm),
                };
            }
            LoadedFreqMhz = freqMhz;
        }
    }

    public static class Singleton
    {
        private static GcvrAttnTable table;

        public static GcvrAttnTable GcvrAttnTable { get { return table; } }

        public static void InitSingleton(string gcAttnFile)
        {
            table = new GcvrAttnTable(gcAttnFile.Trim());
        }

        private static GcvrAttnTable Table
        {
            get
            {
                if (table == null)
                    throw new InvalidOperationException("the ground-cover attenuation table is not loaded");
                return table;
            }
        }

        public static void Load_gc_attn_for_freq(double freqMhz)
        {
            Table.LoadFreq(freqMhz);
        }

        /// <summary>True when the table has the clutter code; code 0 (no data) counts as valid only when zeroIsValid.</summary>
        public static bool ValidGcvrCode(int clutterId, bool zeroIsValid)
        {
            if (clutterId == 0 && zeroIsValid)
                return true;
            return Table.Rows.ContainsKey(clutterId);
        }

        private static GcvrProperties AtLoadedFreq(int clutterId)
        {
            if (double.IsNaN(Table.LoadedFreqMhz))
                throw new InvalidOperationException("no frequency loaded into the ground-cover attenuation table");
            GcvrProperties p;
            if (!table.AtFreq.TryGetValue(clutterId, out p))
                throw new ArgumentException("clutter code " + clutterId + " is not in " + table.FileName);
            return p;
        }

        public static double GetAttnForClutterID(int clutterId)
        {
            return AtLoadedFreq(clutterId).attn_dB;
        }

        public static double GetDbkmForClutterID(int clutterId)
        {
            return AtLoadedFreq(clutterId).dBkm;
        }

        /// <summary>The class' properties (at the loaded frequency if one is loaded), or null for an unknown code.</summary>
        public static GcvrProperties GetGcvrPropertiesByClutterID(int clutterId)
        {
            if (table == null)
                return null;
            GcvrProperties p;
            if (table.AtFreq.TryGetValue(clutterId, out p))
                return p;
            List<GcvrProperties> l;
            return table.Rows.TryGetValue(clutterId, out l) ? l[0] : null;
        }

        public static void StatusDisplay()
        {
            var sb = new StringBuilder();
            if (table == null)
                sb.AppendLine("Not loaded.");
            else
            {
                sb.AppendLine("File: " + table.FileName);
                sb.AppendLine("Loaded frequency (MHz): " + table.LoadedFreqMhz);
                foreach (int code in table.Rows.Keys.OrderBy(k => k))
                {
                    GcvrProperties p = GetGcvrPropertiesByClutterID(code);
                    sb.AppendLine(code + " " + p.name + ": " + p.attn_dB.ToString("F2") + " dB, " + p.dBkm.ToString("F2") + " dB/km, " + p.height_m + " m");
                }
            }
            projectUtils.StatusWindow.Show("Ground-cover attenuation", sb.ToString());
        }
    }
}
