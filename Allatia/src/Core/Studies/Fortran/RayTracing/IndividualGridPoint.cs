/*
 * Holds one grid cell as six shorts written as a 12-byte record, horizontal then vertical, each as
 * field, rms delay and xpl, plus internal path-loss values used to recompute xpl. EFieldVM is a
 * three-component field vector that splits power or field strength into a vertical (z) part and a
 * horizontal (x, y) part.
 */
using System;
 using System.IO;
 using static ALLATIA.Core.FileIO.Export.Remcom.PathsToKML;
namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    public class IndividualGridPoint
    {
        public short fld_h = 0;
        public short rms_h = 0;
        public short xpl_h = -334;  // this just defines no data but is also cutoff.
        public short fld_v = 0;
        public short rms_v = 0;
        public short xpl_v = -334;
        public EFieldVM ef;
        internal int REMCOMID;
        internal double pathloss_dbm_v = -250; 
        internal double pathloss_dbm_h = -250;
        public void WritePoint(ref BinaryWriter bw)
        {
            bw.Write(fld_h);
            bw.Write(rms_h);
            bw.Write(xpl_h);
            bw.Write(fld_v);
            bw.Write(rms_v);
            bw.Write(xpl_v);
        }
        public override string ToString()
        {
            return "rem" + this.REMCOMID.ToString()+"pathlos_v= " + pathloss_dbm_v.ToString("F3")+"pathloss_h=" + pathloss_dbm_h.ToString("F3")
           +" xpl_v=" + xpl_v.ToString("F3") 
           + " xpl_h=" + xpl_h.ToString("F3");
        }
    }
    public class EFieldVM
    {
        private double vmx;
        private double vmy;
        private double vmz;
        public override string ToString()
        {
            return " Ex= " + vmx.ToString("F5") + " Ey= " + vmy.ToString("F5") + " Ez= " + vmz.ToString("F5");
        }
        public EFieldVM(double x, double y, double z)
        {
            this.vmx = x;
            this.vmy = y;
            this.vmz = z;
        }
        /// <summary>
        /// The vertical share is z squared over the squared magnitude; for (1,0,1) each share is
        /// 0.5, so 10 dBm splits into about 6.99 dBm each.
        /// </summary>
        public void GetRelativePower(double dbmIn,out double dbmVert, out double dbmHorz)
        {
            double powW = Math.Pow(10,dbmIn/10);
            double verticalFraction = vmz*vmz/(vmx*vmx + vmy*vmy + vmz*vmz);
            double horzFraction = 1 - verticalFraction;
            dbmVert = 10 * Math.Log10(verticalFraction * powW);
            dbmHorz = 10 * Math.Log10(horzFraction * powW);
        }
        /// <summary>
        /// Converts amplitudes to dBµV/m by adding 120 to 20*log10, so a z of 0.001 gives 60. The
        /// returned value uses 10*log10 of the squared magnitude on the same scale for the whole
        /// vector.
        /// </summary>
        public double GetFieldStrengthdbuvm(out double dbuvmVert, out double dbuvmHorz)
        {
            double ez = Math.Abs(vmz);
            double ey = Math.Sqrt(vmx * vmx + vmy * vmy);
            dbuvmVert = 20*Math.Log10(ez)+120;
            dbuvmHorz = 20*Math.Log10(ey)+120;
            double Efieldmag = (vmx*vmx +vmy*vmy +vmz*vmz);
            return 10*Math.Log10(Efieldmag)+120;
        }
    }
}
