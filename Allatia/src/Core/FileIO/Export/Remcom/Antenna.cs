/*
 * Samples a loaded antenna pattern over a 1-degree theta and phi grid and writes the gains in dB
 * as a text pattern file named after the source, ending in .v.uan or .h.uan. Convert builds the
 * data rows after the header from getAntennaHead and hands them to Save. Save rewrites the file
 * only when a companion file holding the pattern file's CRC-32 no longer matches its current CRC.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ALLATIA.Util;
using allatia.antenna;
using ALLATIA.Core.Studies.Fortran.RayTracing;

namespace ALLATIA.Core.FileIO.Export.Remcom
{
    public class Antenna
    {
        double GetGainFromV(double volt)
        {
            return 20.0 * Math.Log10(volt);
        }
        /// <summary>
        /// The product is clamped to double.Epsilon so that a zero or negative product yields a
        /// large finite negative dB value instead of -Infinity or NaN. For example, 0.5 and 0.5
        /// give 20*log10(0.25), about -12.04 dB.
        /// </summary>
        double GetGainFromV(double volt1, double volt2)
        {
            return 20.0 * Math.Log10(Math.Max(volt1 * volt2, double.Epsilon));
        }
        internal void Convert(string targetDir, AntennaPatAndPol app)
        {
            if (!File.Exists(app.filename)) return;
            bool vertical = app.isVertical;
            int junk = 0;
            AntennaPattern antPat = null;
            Singleton.LoadAntennaPattern(app.filename, ref junk, ref antPat);
            
            double gain = antPat.antennaGain;

            string pattern_type = antPat.patternScaleType;

            List<string> patternData = getAntennaHead(gain, vertical);
            // These 1-degree steps must match the phi_inc and theta_inc values in the header. Both
            // loops include their end points, so 361 by 181 rows are written.
            int bigDelta = 1;
            string format = "###0.000";
            for (int iphi = 0; iphi <= 360; iphi += bigDelta)
            {
                // Maps the file's phi onto the pattern's azimuth, shifted by 90 degrees: iphi 0
                // reads azimuth 270 and iphi 90 reads azimuth 0.
                double phi = (iphi - 90 + 360) % 360;
                for (int itheta = 0; itheta <= 180; itheta += 1)
                {
                    // Maps the file's theta onto the pattern's angle: itheta 0 reads 90, itheta 90
                    // reads 0 and itheta 180 wraps to 270.
                    double theta = (90 - itheta + 360) % 360;
                    double vMag = 0.0, vDir = 0.0;
                    antPat.getPatternValue(phi, theta, 0.0, 0.0, 0.0, out vMag, out vDir);
                    string values = "  " + GetGainFromV(vDir, vMag).ToString(format, System.Globalization.CultureInfo.InvariantCulture); 
                    patternData.Add(itheta.ToString(format, System.Globalization.CultureInfo.InvariantCulture) + 
                        "  " + iphi.ToString(format, System.Globalization.CultureInfo.InvariantCulture) + 
                        "  " + values); 
                }
            }

            Save(targetDir, app, patternData);
        }
        /// <summary>
        /// Returns true only when both the pattern file and its CRC companion exist, the saved text
        /// parses as an unsigned integer, and it equals the current CRC-32 of the pattern file.
        /// </summary>
        bool isUanFileUpToDateForPat(string uanName, string patName)
        {
            string crcName = RayManager.getCrcHeadNameForUAN(uanName);
            
            if (!File.Exists(uanName)) return false;
            if (!File.Exists(crcName)) return false;

            string crcStr = File.ReadAllText(crcName);
            uint savedHash;


            if (uint.TryParse(crcStr, out savedHash))
            {
                uint patHash = CRC_32.getCRCforFile(patName);
                return patHash == savedHash;
            }
            return false;
        }

        void Save(string targetDir, AntennaPatAndPol app, List<string> patternData)
        {
            // Data with fewer than 10 lines is not written.
            if (patternData.Count < 10) return;
            string altFilename = Path.GetFileNameWithoutExtension(app.filename);
            string LH = app.isVertical ? ".v.uan" : ".h.uan";
            string fullG_V = targetDir + @"\" + altFilename + LH;
            if (!isUanFileUpToDateForPat(fullG_V, app.filename))
            {
                // The pattern is written before its CRC. If the CRC write never happens, the next
                // call finds no matching CRC and regenerates the file.
                File.WriteAllLines(fullG_V, patternData.ToArray());
                string crcName = RayManager.getCrcHeadNameForUAN(fullG_V);
                uint 

                patHash = CRC_32.getCRCforFile(app.filename);
                File.WriteAllText(crcName, patHash.ToString());
            }
        }

        /// <summary>
        /// The header for the array-based antenna
        /// </summary>
        /// <param name="max_gain">The maximum gain of the antenna.</param>
        /// <returns>The array-based antenna header.</returns>
        public static List<string> getAntennaHead(double max_gain,bool isVertical)
        {
            // Polarization is theta for a vertical pattern and phi otherwise. The trailing empty
            // string puts a blank line between the header and the data rows.
            List<string> head = new List<string>();
            head.Add("begin_<parameters>");
            head.Add("format free");
            head.Add("phi_min 0");
            head.Add("phi_max 360");
            head.Add("phi_inc 1");
            head.Add("theta_min 0");
            head.Add("theta_max 180");
            head.Add("theta_inc 1");
            head.Add("real");
			head.Add("pattern gain");
            head.Add("magnitude dB");
            head.Add("phase degrees");
            head.Add("direction degrees");
            if (isVertical) head.Add("polarization theta");
            else head.Add("polarization phi");
            head.Add("end_<parameters>");
            head.Add("");
            return head;
        }
        public static List<string> getAntennaHeader(double freq,double gain, bool isPower)
        {
            return new List<string>() {"begin_<parameters>",
				"format free",
				"phi_min 0",
				"phi_max 360",
				"phi_inc 1",
				"theta_min 0",
				"theta_max 180",
				"theta_inc 1",
				"real",
				"magnitude dB",
                "pattern gain",
				"direction degrees",
				"phase degrees",
				"polarization theta_phi",
				"end_<parameters>",
				""};
        }
    }
}
