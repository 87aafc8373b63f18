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
    /// The ground-cover attenuation table, read from the project's land use attribute file
    /// ("version 4 ALLATIA land use attribute file"): a counts line (classes, frequencies), one
    /// code, 'label', height, ... line per class, a frequency header (MHz), then a block of class
    /// rows of clutter attenuation (dB) and one of pass-through attenuation (dB/km), each row a code
    /// and one value per frequency. Loading a frequency interpolates each class linearly between
    /// its two nearest frequencies (the end rows outside the range).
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
            string[] lines = File.ReadAllLines(fileName);
            int version;
            if (lines.Length < 2 || lines[0].Length < 10 || string.Compare(lines[0].Substring(0, 8), "version ", true) != 0
                || string.Compare(lines[0].Substring(10), "ALLATIA land use attribute file", true) != 0
                || !int.TryParse(lines[0].Substring(8, 2), out version) || version < 4)
                throw new InvalidDataException(fileName + ": not a version 4 ALLATIA land use attribute file");
            string[] counts = lines[1].Split(' ');
            int nClasses = int.Parse(counts[0], CultureInfo.InvariantCulture), nFreqs = int.Parse(counts[1], CultureInfo.InvariantCulture);
            var classes = new Dictionary<int, GcvrProperties>();
            for (int i = 0; i < nClasses; i++)
            {
                string[] parts = lines[2 + i].Split('\'');
                if (parts.Length < 3)
                    throw new InvalidDataException(fileName + ": expected code, 'label', height, ... in \"" + lines[2 + i] + "\"");
                var p = new GcvrProperties
                {
                    clutterId = int.Parse(parts[0].Trim(new char[] { ' ', ',' }), CultureInfo.InvariantCulture),
                    name = parts[1].Trim(),
                    height_m = double.Parse(parts[2].Trim(new char[] { ',' }).Split(',')[0], CultureInfo.InvariantCulture),
                };
                classes[p.clutterId] = p;
            }
            int line = 2 + nClasses;
            char[] space = new char[] { ' ' };
            string[] header = lines[line++].Split(space, StringSplitOptions.RemoveEmptyEntries);
            if (header.Length != nFreqs)
                throw new InvalidDataException(fileName + ": the frequency line does not hold " + nFreqs + " frequencies");
            double[] freqs = header.Select(f => double.Parse(f, CultureInfo.InvariantCulture)).ToArray();
            // The clutter block (dB) then the pass-through block (dB/km); a row of another width, or
            // of a code the class lines don't name, is skipped.
            for (int block = 0; block <= 1; block++)
                for (int i = 0; i < nClasses; i++)
                {
                    string[] f = lines[line++].Split(space, StringSplitOptions.RemoveEmptyEntries);
                    GcvrProperties c;
                    List<GcvrProperties> list;
                    if (f.Length != nFreqs + 1 || !classes.TryGetValue(int.Parse(f[0], CultureInfo.InvariantCulture), out c))
                        continue;
                    if (block == 0)
                        Rows[c.clutterId] = freqs.Select((freq, k) => new GcvrProperties { clutterId = c.clutterId, name = c.name, height_m = c.height_m,
                            freqMhz = freq, attn_dB = double.Parse(f[k + 1], CultureInfo.InvariantCulture) }).ToList();
                    else if (Rows.TryGetValue(c.clutterId, out list))
                        for (int k = 0; k < nFreqs; k++)
                            list[k].dBkm = double.Parse(f[k + 1], CultureInfo.InvariantCulture);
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
