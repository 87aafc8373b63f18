/*
 * Holds one candidate link: pID and parentIndex for the parent, the link signal, and worst, which
 * is the lower of that signal and the parent's worst.
 */
using System;
using System.Linq;

namespace AMeshModel
{
    public class parentAndSignal
    {
        public int pID;
        public int parentIndex;
        public double signal;
        public double worst;
        public parentAndSignal(int i, double s, double w, int pi)
        {
            pID = i;
            signal = s;
            worst = Math.Min(s, w);
            parentIndex = pi;
        }
    }
}
