/*
 * Gives a probability for a dB value between -30 and 30 by linear interpolation in a 601-entry
 * table, one entry per 0.1 dB. The table is static and is filled from a CSV file in the common
 * application data folder, the first time Instance is used. Inputs below the range give 0 and
 * inputs at or above 30 give 1.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace AMeshModel.AutoPlacement
{
    public sealed class LookupFileSingleton
    {
        const double top = 30;
        const double bottom = -30;
        static double[] aray;
        public double getProb(double db)
        {
            // For example, db = 1.25 gives pos 312.5, so ipos is 312 and b is 0.5. The result is
            // the average of entries 312 and 313.
            double pos = (db - bottom) * 10;
            Int32 ipos = (Int32)Math.Floor(pos);
            if (ipos < 0) return 0;
            // Stopping at 600 keeps ipos + 1 within the 601 entries.
            if( ipos>= 600 ) return 1;

            double b = pos - ipos;
            double a = 1 - b;
            return (a * aray[ipos] + b * aray[ipos + 1]);
        }
        private LookupFileSingleton()
        {
            UpdateLookupTable();
        }
        internal void UpdateLookupTable()
        {
            try
            {
                string fn = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData)+ "\\ALLATIA\\marginInfo.csv";
                // The array is rebuilt on each load, so dB steps missing from the file stay 0.
                aray = new double[601];
                if (File.Exists(fn))
                {
                    string[] prob = File.ReadAllLines(fn);
                    foreach (string ln in prob)
                    {
                        string[] words = ln.Split(',')  ;
                        double db,cdf=-99;
                        // Lines whose fields do not parse, such as a header, are skipped.
                        bool ok = double.TryParse(words[0], out db) && double.TryParse(words[probablity.cdfIndex], out cdf);
                        if (ok)
                        {
                            // The dB value is rounded to its nearest 0.1 step. For example, -29.95
                            // gives 0.5, which rounds to index 1.
                            int pos = (int)Math.Round((db - bottom) * 10,MidpointRounding.AwayFromZero);
                            aray[pos] = cdf;
                        }
                    }

                }
                else
                {
                    MessageBox.Show("Failed to find file " + fn);
                }
            }
            catch (Exception x)
            {
                MessageBox.Show("fail to read file " + x.Message);
            }
        }
        private class Nested
        {
            static Nested()
            {
            }
            public Nested() { }
            internal static readonly LookupFileSingleton instance = new LookupFileSingleton();
        }
        public static LookupFileSingleton Instance
        {
            get { return Nested.instance; }
        }
    }
}
