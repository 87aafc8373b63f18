/*
 * Counts distances passed to AddItem into sz+1 bins of width dmax/sz, keeps a running distance
 * total, and times everything with a stopwatch started when the instance is built. The shared
 * instance exists only after a StartStat call, and until then AddItem ignores input while getOut
 * and getOutTime return an empty list or "bad". Both report methods stop the stopwatch, so later
 * reports show the same elapsed time.
 */
using System;
using System.Collections.Generic;

namespace AMeshModel
{
    public class profilePropagation
    {
        /// <summary>
        /// Each StartStat call replaces this instance, dropping all earlier counts and restarting
        /// the timing.
        /// </summary>
        static public profilePropagation theProfile=null;

        System.Diagnostics.Stopwatch sw;
        const int sz = 20;
        double dmax=2.0;
        double space;

        /// <summary>
        /// The extra bin at index sz collects every distance at or above dmax.
        /// </summary>
        int[] binstat = new int[sz+1];
        double totalDistance;

        static internal void StartStat()
        {
            theProfile = new profilePropagation();
        }
        static internal void StartStat(double maxD)
        {
            theProfile = new profilePropagation(maxD);
        }
        static internal void AddItem(double d)
        {
            if (theProfile == null)
                return;
            theProfile.addPathByDistance(d);
        }
        static internal List<string> getOut()
        {
            if (theProfile != null)
            {
                return theProfile.EndDisplay2();
            }
            return new List<string>();
        }
        static internal string getOutTime()
        {
            if (theProfile != null)
            {
                return theProfile.EndDisplayTime();
            }
            return "bad";
        }

        /// <summary>
        /// The number is 0 to 9998 and is added to a path built from the project directory and
        /// SmartGridDir.
        /// </summary>
        static internal string getARandomFileName()
        {
            Random r = new Random();
            int n = r.Next(9999);
            return AdvancedMesh.makeFileInProjectDir(AdvancedMesh.SmartGridDir) +
                "\\po" + n + "profilestats.txt";
        }

        private profilePropagation()
        {
            sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            totalDistance = 0;

            // With the default dmax of 2.0 and sz of 20, each bin is 0.1 wide.
            space = dmax / sz;
            binstat = new int[sz + 1];

        }
        private profilePropagation(double maxD)
        {
            dmax = maxD;
            sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            totalDistance = 0;

            space = dmax / sz;
            binstat = new int[sz + 1];
            totalDistance = 0;

        }

        /// <summary>
        /// For example, with a bin width of 0.1, d = 0.35 gives 3.5, which truncates to bin 3,
        /// while d = 5 gives 50, which is capped at bin 20.
        /// </summary>
        private void addPathByDistance(double d)
        {
            // d beyond the last bin is counted in bin sz, and a negative d in bin 0.
            int idx=(int)Math.Max(0.0, Math.Min((double)sz, d/space));
            binstat[idx]+=1;

            totalDistance += d;
        }

        string EndDisplayTime()
        {
            
            sw.Stop();
            Int64 timei = sw.ElapsedMilliseconds;
            return "elapsed milleseonds= " + timei;

        }
        /// <summary>
        /// Builds one string that lists all sz+1 bins, including the bin at index sz.
        /// </summary>
        string EndDisplay()
        {
            sw.Stop();
            Int64 x = sw.ElapsedMilliseconds;
            
            int tot = 0;
            string summary="\n stats";
            for (int i=0 ; i<= sz ; i++)
            {
                tot += binstat[i];
                summary= summary+"bin"+i+"["+binstat[i]+"]";

            }
            string output = "elapsed milleseonds= " + x;
            output += "total count" + tot;
            double milli = ((double)x ) / tot;
            double ave = totalDistance / tot;
            output += " ave distance="+ave.ToString("######.0#####");
            output = output+ " ave milleseond="+milli.ToString("######.0#####");
            output += summary;

            return output;
        }

        List<string> EndDisplay2()
        {
            List<string> lines = new List<string>();
            sw.Stop();
            Int64 x = sw.ElapsedMilliseconds;

            int tot = 0;
            // Only bins 0 through sz-1 are summed here and listed below, so distances counted in
            // bin sz are missing from the total, although totalDistance still includes them.
            for (int i = 0; i < sz; i++)
            {
                tot += binstat[i];
            }
            lines.Add("total calculations = " + tot);
            lines.Add("max bin distance= " + dmax.ToString("###.0###"));
            lines.Add("elapsed milleseonds= " + x);

            double milli = ((double)x) / tot;
            double ave = totalDistance / tot;
            lines.Add(" ave distance = " + ave.ToString("######.0#####"));
            lines.Add(" ave milleseond per calc =" + milli.ToString("######.0#####"));
            for (int i = 0; i < sz; i++)
            {
                lines.Add("bin" + i + " [" + binstat[i] + "]");
            }
            return lines;
        }
    }
}
