using System;
using System.IO;
using ALLATIA.Util;
using allatia.antenna;
namespace ALLATIA.Core.FileIO.Export.Remcom
{
    /// <summary>
    /// class that holds the antenna pattern file,
    /// and given an azimuth and a tilt, 
    /// will return the gain in dB. 
    /// </summary>
    public class AntennaHolder
    {
        internal AntennaPattern AntPat;
        internal string antennaPatternFilename = "";
        internal AntennaHolder()
        {
        }
        

        internal AntennaHolder(string filen)
        {
            antennaPatternFilename = PathTokenizer.UntokenizePath(filen, false);
            if (File.Exists(antennaPatternFilename))
            {
                int junk = 0;
                Singleton.LoadAntennaPattern(antennaPatternFilename, ref junk, ref AntPat);
            }
        }

        /// <summary>
        /// Returns 0 dB when no pattern was loaded, so a missing file means no correction.
        /// </summary>
        internal double GetGainCorrectionDB(double azD, double bmTiltD)
        {
            if (AntPat == null) return 0.0;
            double vMag = 0.0, vDir = 0.0;
            AntPat.getPatternValue(azD, bmTiltD, 0.0, 0.0, 0.0, out vMag, out vDir);
            // Same 20·log10 product as Antenna.Convert; a zero value gives negative infinity.
            return 20.0 * Math.Log10(vMag*vDir);
        }

    }
}
