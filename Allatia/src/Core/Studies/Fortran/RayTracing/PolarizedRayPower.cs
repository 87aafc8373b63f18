/*
 * Keeps per-ray vertical and horizontal powers and times of arrival for one receiver, and computes
 * a power-weighted RMS delay spread from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    public class PolarizedRayPower
    {
        internal int rec;
        internal List<double> powerV = new List<double>();
        internal List<double> powerH = new List<double>();
        internal List<double> toa = new List<double>();
        internal PolarizedRayPower(int recc)
        {
            rec = recc;
        }
        public override string ToString()
        {
            string output = "rec=" + rec.ToString() + "  powers=" + powerV.Count.ToString();
            for (int i = 0; i < Math.Min(4, powerV.Count); i++)
                output += " " + powerV[i].ToString("G5");
            return output;
        }
        /// <summary>
        /// Powers are treated as linear weights and indexed in step with toa. Example: powers 1 and
        /// 1 at times 0 and 10 give mean 5 and spread sqrt(0.5*25 + 0.5*25) = 5. A power total of
        /// zero returns 0.
        /// </summary>
        internal double getDelaySpread(bool isV)
        {
            List<double> sp = isV ? powerV : powerH;
            double sum = 0;
            foreach (double d in sp)
            {
                double tst = (double)d;
                sum += tst;
            }
            if (sum == 0)
                return 0.0;
            List<double> percents = new List<double>();
            foreach (double d in sp)
            {
                double dd = (double)d;
                percents.Add(dd / sum);
            }
            double meanTime = 0;
            for (int i = 0; i < toa.Count; i++)
                meanTime += percents[i] * toa[i];
            double delaySpread = 0;
            for (int i = 0; i < toa.Count; i++)
            {
                double dt = toa[i] - meanTime;
                delaySpread += dt * dt * percents[i];
            }
            return Math.Sqrt(delaySpread);
        }
    }
}
