/*
 * Holds real and imaginary field values and turns 11-column complex-field lines into them.
 * cefResult only stores four components for each polarization. cefLine parses one line's tokens
 * and reduces its E-phi and E-theta phasors to a real and an imaginary magnitude. The reduction is
 * done either line by line or coherently over a list of lines.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using static ALLATIA.Core.FileIO.Export.Remcom.PathsToKML;

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    public class cefResult
    {
        internal double VRvpm;
        internal double VIvpm;
        internal double HRvpm;
        internal double HIvpm;
        internal cefResult(){}
        public override string ToString()
        {
            return "vr: " + VRvpm.ToString("f4") + " vi: " + VIvpm.ToString("f4")
            + " hr: " + HRvpm.ToString("f4") + " vi: " + HIvpm.ToString("f4");
        }
    }
    /// <summary>
    /// One 11-column complex-field line: magnitudes and phases in degrees for E-phi and E-theta,
    /// then x, y and z.
    /// </summary>
    class cefLine
    {
        /// <summary>
        /// Equals pi/180. Phases are read in degrees and must be converted before Math.Cos and
        /// Math.Sin.
        /// </summary>
        const double DEG_TO_RADIAN = 0.017453292519943295;
        /// <summary>
        /// rec is taken from the line's first token. GetCEFfromFile keys its output by rec, so a
        /// repeated rec keeps only the last line. ParseCEFFile keys by its own point and path
        /// counters instead.
        /// </summary>
        internal int rec; //1
        int count;
        double ephim;//[2],
        double ephip; //[3]
        double ethetam; //[4]
        double ethetap; //[5]
        internal double exm; //[6]
        double exp; //[7]
        internal double eym;//[8]
        double eyp;//[9]
        internal double ezm;//[10]
        double ezp;//[11]
        internal cefLine(string[] s)
        {
            // A token that fails to parse leaves its field at 0, which reads as zero magnitude or
            // zero phase. Fewer than 11 tokens makes the indexing throw.
            int.TryParse(s[0], out rec);
            double.TryParse(s[1], out ephim);
            double.TryParse(s[2], out ephip);
            double.TryParse(s[3], out ethetam);
            double.TryParse(s[4], out ethetap);
            double.TryParse(s[5], out exm);
            double.TryParse(s[6], out exp);
            double.TryParse(s[7], out eym);
            double.TryParse(s[8], out eyp);
            double.TryParse(s[9], out ezm);
            double.TryParse(s[10], out ezp);
        }
        /// <summary>
        /// Gives the combined magnitude of the real parts and of the imaginary parts of E-phi and
        /// E-theta. The phases are not combined into one complex value.
        /// </summary>
        internal void GetValuesFromCEFLine(out double voltpmR, out double voltpmI)
        {
            double cosEphip = Math.Cos(ephip * DEG_TO_RADIAN);
            double sinEphip = Math.Sin(ephip * DEG_TO_RADIAN);
            double sinthetap = Math.Sin(ethetap * DEG_TO_RADIAN);
            double costhetaap = Math.Cos(ethetap * DEG_TO_RADIAN);

            // Example: ephim 3 at phase 0 and ethetam 4 at phase 90 give cosines 1 and about 0, so
            // voltpmR = sqrt(9 + 0) = 3 and voltpmI = sqrt(0 + 16) = 4.
            voltpmR = Math.Sqrt(ephim * cosEphip * (ephim * cosEphip) + ethetam * costhetaap * (ethetam * costhetaap)); 
            voltpmI = Math.Sqrt(ephim * sinEphip * (ephim * sinEphip) + ethetam * sinthetap * (ethetam * sinthetap)); 

        }
        Complex GetEPhi()
        {
            double cosEphip = Math.Cos(ephip * DEG_TO_RADIAN);
            double sinEphip = Math.Sin(ephip * DEG_TO_RADIAN);
            return new Complex(ephim*cosEphip,ephim*sinEphip);
        }
        Complex GetEtheta()
        {
            double sinthetap = Math.Sin(ethetap * DEG_TO_RADIAN);
            double costhetaap = Math.Cos(ethetap * DEG_TO_RADIAN);
            return new Complex(ethetam*costhetaap,ethetam*sinthetap);
        }

        /// <summary>
        /// Sums the complex fields of all lines coherently before taking the magnitudes, so paths
        /// with opposite phase cancel.
        /// </summary>
        internal static void GetValuesFromListCEFLine(List<cefLine> cl,out double voltpmR, out double voltpmI)
        {
            // Example: two lines with ephim 1 at phases 0 and 180 sum to a real E-phi of 0, giving
            // voltpmR 0. GetValuesFromCEFLine would give 1 for each line.
            double sumERealTheta = 0.0;
            double sumEImagTheta = 0.0;
            double sumERealPhi = 0.0;
            double sumEImagPhi = 0.0;
            foreach (cefLine c in cl)
            {
                Complex cTheta = c.GetEtheta();
                Complex cPhi = c.GetEPhi();
                sumERealTheta += cTheta.Real;
                sumEImagTheta += cTheta.Imaginary;
                sumERealPhi += cPhi.Real;
                sumEImagPhi += cPhi.Imaginary;
            }
            // As in the per-line form, the real parts of E-theta and E-phi form voltpmR and the
            // imaginary parts form voltpmI.
            voltpmR = Math.Sqrt(sumERealTheta * sumERealTheta + sumERealPhi * sumERealPhi);
            voltpmI = Math.Sqrt(sumEImagTheta * sumEImagTheta + sumEImagPhi * sumEImagPhi);
        }
    }
}
