using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using AMeshModel;
using ALLATIA.Geo.LatLng;

namespace AutoRouterPlacement
{
    /// <summary>
    /// A sample device (CPE or meter) for router placement: where it is, how many devices it
    /// stands for, its traffic and antenna. Sample files hold one per line, as the sample writers
    /// of ModelParameters write them: longitude, latitude, label, height, gain, loss, population,
    /// traffic (an empty traffic is 0).
    /// </summary>
    public class CPEForLeveling
    {
        public int index;
        public string id = string.Empty;
        public double latitude;
        public double longitude;
        public int sample_population = 1;
        public double traffic;
        public double served;
        public double height;
        public double gain;
        public double loss;
        public double aboveThreshold;

        public CPEForLeveling() { }

        public CPEForLeveling(CPEForLeveling c)
        {
            index = c.index;
            id = c.id;
            latitude = c.latitude;
            longitude = c.longitude;
            sample_population = c.sample_population;
            traffic = c.traffic;
            served = c.served;
            height = c.height;
            gain = c.gain;
            loss = c.loss;
            aboveThreshold = c.aboveThreshold;
        }

        /// <summary>
        /// A copy of the template placed at lat, lng with the given index.
        /// </summary>
        public CPEForLeveling(CPEForLeveling template, int index, double lat, double lng) : this(template)
        {
            this.index = index;
            this.id = index.ToString();
            latitude = lat;
            longitude = lng;
        }

        public CPEForLeveling(MeterType mt)
        {
            height = mt.antenna_height;
            gain = mt.antenna_gain;
            loss = mt.antenna_location_loss;
        }

        public LatLongPt getAsLatLongPt() { return new LatLongPt(latitude, longitude); }

        public void AddToHeightForBuildings(double buildingHeight) { height += buildingHeight; }

        public string ToSampleLine(string label)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            return string.Join(", ", longitude.ToString("0.#######", ci), latitude.ToString("0.#######", ci), label,
                height.ToString(ci), gain.ToString(ci), loss.ToString(ci), sample_population.ToString(ci), traffic.ToString(ci));
        }

        /// <summary>
        /// Reads a sample line. A line of only longitude and latitude takes the rest from
        /// defaultCPE and sets promotedToDefault; a line without two numbers is refused.
        /// </summary>
        public static bool TryParseLineWithDefaultForLatLngConvert(string line, CPEForLeveling defaultCPE, out CPEForLeveling p, out bool promotedToDefault)
        {
            p = null;
            promotedToDefault = false;
            string[] a = line.Split(new char[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            CultureInfo ci = CultureInfo.InvariantCulture;
            double lng, lat;
            if (a.Length < 2 || !double.TryParse(a[0], NumberStyles.Float, ci, out lng) || !double.TryParse(a[1], NumberStyles.Float, ci, out lat))
            {
                return false;
            }
            p = new CPEForLeveling(defaultCPE) { latitude = lat, longitude = lng };
            if (a.Length < 7)
            {
                promotedToDefault = true;
                return true;
            }
            int pop;
            p.traffic = 0;
            if (!double.TryParse(a[3], NumberStyles.Float, ci, out p.height) || !double.TryParse(a[4], NumberStyles.Float, ci, out p.gain)
                || !double.TryParse(a[5], NumberStyles.Float, ci, out p.loss) || !int.TryParse(a[6], NumberStyles.Integer, ci, out pop)
                || (a.Length > 7 && !double.TryParse(a[7], NumberStyles.Float, ci, out p.traffic)))
            {
                p = null;
                return false;
            }
            p.sample_population = pop;
            p.id = a[2];
            return true;
        }

        /// <summary>
        /// Reads a sample file; the index is the position among the lines read.
        /// </summary>
        public static List<CPEForLeveling> getCpeList(string path)
        {
            List<CPEForLeveling> list = new List<CPEForLeveling>();
            if (!File.Exists(path)) { return list; }
            CPEForLeveling blank = new CPEForLeveling();
            foreach (string line in File.ReadAllLines(path))
            {
                CPEForLeveling p;
                bool promoted;
                if (TryParseLineWithDefaultForLatLngConvert(line, blank, out p, out promoted))
                {
                    p.index = list.Count;
                    list.Add(p);
                }
            }
            return list;
        }

        public static bool GetCPEListFromFileForMultiPoint(string path, out List<CPEForLeveling> list)
        {
            list = getCpeList(path);
            return list.Count > 0;
        }

        public static void WriteCpeList(List<CPEForLeveling> list, string path)
        {
            File.WriteAllLines(path, list.Select(c => c.ToSampleLine(c.index.ToString())).ToArray());
        }

        /// <summary>
        /// Writes the points as map symbols: longitude, latitude and the population as the label.
        /// </summary>
        public static void WriteCpeListAsSymbols(List<CPEForLeveling> list, string path)
        {
            CultureInfo ci = CultureInfo.InvariantCulture;
            File.WriteAllLines(path, list.Select(c => c.longitude.ToString(ci) + ", " + c.latitude.ToString(ci) + ", " + c.sample_population.ToString(ci)).ToArray());
        }

        /// <summary>
        /// Keeps, in list order, only points at least minDistM meters from every point kept
        /// before.
        /// </summary>
        public static List<CPEForLeveling> ReduceList(List<CPEForLeveling> list, int minDistM)
        {
            List<CPEForLeveling> kept = new List<CPEForLeveling>();
            double minKM = minDistM / 1000.0;
            foreach (CPEForLeveling c in list)
            {
                if (!kept.Any(k => Bearing.getDistance(c.getAsLatLongPt(), k.getAsLatLongPt()) < minKM))
                {
                    kept.Add(c);
                }
            }
            return kept;
        }

    }
}
