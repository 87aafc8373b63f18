/*
 * Reads latitude/longitude/height points from a file, finds every pair closer than a maximum
 * range, and writes those pairs to prop_geometry.txt in the project's cache folder.
 * CreateWorkingFile drives the path: ReadFile loads and sorts the points, then CreatePairsFile
 * pairs them by approximate squared distance and returns the pair count. Traffix and EdgeStat are
 * small holder records not used by that path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using System.Windows.Forms;

namespace AMeshModel
{
    class Traffix
    {
        public int theIndex;  // index in pairs list
        public int parID;
        public double traffic;
        public int hop;
        public Traffix(int i, int h, double tr)
        {
            parID = i;
            hop = h;
            traffic = tr;
            theIndex = 0;
        }
        public override string ToString()
        {
            // Traffic is shown to one decimal, so 12.345 prints as "Traffic 12.3".
            return  String.Format("Traffic {0:0.0}", traffic) + "  Hop = " + hop.ToString() + " ID = " + theIndex.ToString();
        }
    }

    public class EdgeStat
    {
        public int id;
        public int stat;
        public EdgeStat(int i, int s)
        {
            id = i;
            stat = s;
        }
    }

    public class MeshPropFile
    {
        private string thePtsFile;

        public MeshPropFile(string ptsFile)
        {
            thePtsFile = ptsFile;
            // An empty path falls back to a fixed default file, and a message box names it.
            if( ptsFile == "")
            {
                ptsFile = "C:\\allatia\\projects\\Ad_MeshDem\\candidateRepeaterLngLat.csv";
                thePtsFile = ptsFile;
                MessageBox.Show("using default file" + ptsFile);
            }
        }

        public int CreateWorkingFile(double maxRange, double defaultH)
        {
            List<LatLngHeightPt> ptList = new List<LatLngHeightPt>();
            // A missing file makes ReadFile return an empty list, so an empty output file is
            // written and 0 is returned.
            MeshPropFile.ReadFile(thePtsFile, out ptList, defaultH);
            return CreatePairsFile(ptList, maxRange);
        }

        internal int CreatePairsFile(List<LatLngHeightPt> ptList, double maxRangeKm)
        {
            // The range is converted to degrees of latitude; with 100 km per degree, 50 km gives
            // 0.5.
            double oneDeg = maxRangeKm / BnaLength.KM_PER_DEGREE;
            List<PairInt> pList = new List<PairInt>();

            // sort for latitude

            ptList.Sort();

            // Comparing squared distances avoids a square root for each pair.
            double prop_range_squared = maxRangeKm * maxRangeKm;
            for (int i = 0; i < ptList.Count; i++)
            {
                for (int j = i + 1; j < ptList.Count; j++)
                {
                    double dsq = LatLngUtil.GetDistanceKmSquaredApprox(ptList[i], ptList[j]);
                    if (dsq < prop_range_squared)
                    {
                        // Pairs hold indexes into the sorted list, with head always lower than
                        // tail.
                        pList.Add(new PairInt(i, j));
                    }
                    else
                    {
                        // The inner loop stops at the first out-of-range point whose latitude is
                        // lower than point i's by more than oneDeg; this early exit depends on the
                        // order ptList.Sort produces.
                        double dlat = ptList[i].latitude - ptList[j].latitude;
                        if (dlat > oneDeg)
                            break;
                    }
                }
            }

            string outn = DataPath.GetProjectDir() + "\\cache\\prop_geometry.txt";
            string[] heads = new string[pList.Count];

            for (int i = 0; i < pList.Count; i++)
            {
                LatLngHeightPt h = ptList[pList[i].head];
                LatLngHeightPt t = ptList[pList[i].tail];
                // Each line holds the head index, the head point's CSV, the tail index, then the
                // tail point's CSV.
                heads[i] = pList[i].head + "," + h.GetCSV() + ", " + pList[i].tail + "," + t.GetCSV();
            }

            File.WriteAllLines(outn, heads);
            return pList.Count;

        }

        internal static int ReadFile(string filen, out List<LatLngHeightPt> llpairs, double defaultH)
        {
            llpairs = new List<LatLngHeightPt>();

            if (!File.Exists(filen))
                return 0;

            string[] lines = File.ReadAllLines(filen);
            foreach (string line in lines)
            {
                LatLngHeightPt aitem = new LatLngHeightPt();
                // Every line yields one point, parsed by ReadItem with defaultH passed in; no line
                // is skipped here.
                aitem.ReadItem(line, defaultH,false);
                llpairs.Add(aitem);
            }
            llpairs.Sort();
            return llpairs.Count;
        }
    }
}
