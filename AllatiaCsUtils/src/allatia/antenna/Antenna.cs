using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace allatia.antenna
{
    /// <summary>Formats of antenna pattern files (codes passed to the engine).</summary>
    public enum AntennaFileDataType_F
    {
        AFDT_UNKNOWN = 0,
        /// <summary>Planet/MSI text: NAME, FREQUENCY, GAIN (dBi or dBd), HORIZONTAL 360 and VERTICAL 360 tables of loss in dB.</summary>
        AFDT_MSI_PLANET = 1,
    }

    /// <summary>
    /// An antenna pattern: peak gain and horizontal/vertical loss tables (dB below peak, one row
    /// per degree). Vertical angles are depression angles: 0 the horizon, 90 straight down.
    /// </summary>
    public class AntennaPattern
    {
        public readonly string fileName;
        public string name = "";
        public double frequencyMhz;
        /// <summary>Peak gain, dBi.</summary>
        public double antennaGain;
        /// <summary>How the tables are given ("dB": loss below peak).</summary>
        public string patternScaleType = "dB";
        public AntennaFileDataType_F fileDataType = AntennaFileDataType_F.AFDT_MSI_PLANET;
        private readonly double[] horizontal = new double[360];
        private readonly double[] vertical = new double[360];

        public AntennaPattern(string fileName)
        {
            this.fileName = fileName;
            string[] lines = File.ReadAllLines(fileName);
            for (int i = 0; i < lines.Length; i++)
            {
                string[] f = lines[i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0)
                    continue;
                switch (f[0].ToUpperInvariant())
                {
                    case "NAME":
                        name = lines[i].Trim().Substring(4).Trim();
                        break;
                    case "FREQUENCY":
                        frequencyMhz = D(f[1]);
                        break;
                    case "GAIN":
                        antennaGain = D(f[1]) + (f.Length > 2 && f[2].Equals("dBd", StringComparison.OrdinalIgnoreCase) ? 2.15 : 0.0);
                        break;
                    case "HORIZONTAL":
                    case "VERTICAL":
                        double[] table = f[0].ToUpperInvariant() == "HORIZONTAL" ? horizontal : vertical;
                        int n = int.Parse(f[1], CultureInfo.InvariantCulture);
                        for (int j = 0; j < n; j++)
                        {
                            string[] row = lines[++i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            table[((int)Math.Round(D(row[0])) % 360 + 360) % 360] = D(row[1]);
                        }
                        break;
                }
            }
        }

        private static double D(string s)
        {
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>Loss in dB at an angle, linear between the whole degrees.</summary>
        private static double Loss(double[] table, double angleDeg)
        {
            double a = (angleDeg % 360 + 360) % 360;
            int i0 = (int)a;
            double t = a - i0;
            return table[i0 % 360] * (1 - t) + table[(i0 + 1) % 360] * t;
        }

        /// <summary>Relative field (voltage ratio, 1 at peak) of the horizontal pattern toward azimuth, for an antenna pointing at antennaAzimuth.</summary>
        public double getHorizontalPatternValue(float azimuth, float antennaAzimuth)
        {
            return Math.Pow(10.0, -Loss(horizontal, azimuth - antennaAzimuth) / 20.0);
        }

        /// <summary>
        /// Relative fields (voltage ratios) of the horizontal and vertical patterns toward
        /// (azimuth, elevation above the horizon) for an antenna pointing at antennaAzimuth,
        /// mechanically tilted down by beamTilt degrees toward beamTiltAzimuth.
        /// </summary>
        public void getPatternValue(double azimuth, double elevation, double antennaAzimuth, double beamTilt, double beamTiltAzimuth, out double horizontalValue, out double verticalValue)
        {
            double depression = -elevation - beamTilt * Math.Cos((azimuth - beamTiltAzimuth) * Math.PI / 180.0);
            horizontalValue = Math.Pow(10.0, -Loss(horizontal, azimuth - antennaAzimuth) / 20.0);
            verticalValue = Math.Pow(10.0, -Loss(vertical, depression) / 20.0);
        }

        /// <summary>Gain in dBi toward (azimuth, elevation) for the pointing, both patterns combined.</summary>
        public double getGain(double azimuth, double elevation, double antennaAzimuth, double beamTilt, double beamTiltAzimuth)
        {
            double h, v;
            getPatternValue(azimuth, elevation, antennaAzimuth, beamTilt, beamTiltAzimuth, out h, out v);
            return antennaGain + 20.0 * Math.Log10(h * v);
        }
    }

    /// <summary>A pattern mounted at a site: its pointing and tilt.</summary>
    public class AntennaPatternAtSite
    {
        public readonly AntennaPattern pattern;
        public readonly double azimuth, beamTilt, beamTiltAzimuth;
        public readonly int unitNo;

        public AntennaPatternAtSite(AntennaPattern pattern, double azimuth, double beamTilt, double beamTiltAzimuth, int unitNo)
        {
            this.pattern = pattern;
            this.azimuth = azimuth;
            this.beamTilt = beamTilt;
            this.beamTiltAzimuth = beamTiltAzimuth;
            this.unitNo = unitNo;
        }

        public void getPatternValue(double bearing, double elevation, out double horizontalValue, out double verticalValue)
        {
            pattern.getPatternValue(bearing, elevation, azimuth, beamTilt, beamTiltAzimuth, out horizontalValue, out verticalValue);
        }
    }

    /// <summary>The loaded antenna patterns, numbered from 1 in load order (a file loads once).</summary>
    public static class Singleton
    {
        private static readonly List<AntennaPattern> patterns = new List<AntennaPattern>();

        /// <summary>Loads the pattern file (once) and returns its number.</summary>
        public static int LoadAntennaPattern(string fileName)
        {
            string full = Path.GetFullPath(fileName.Trim());
            int i = patterns.FindIndex(p => string.Equals(p.fileName, full, StringComparison.OrdinalIgnoreCase));
            if (i < 0)
            {
                patterns.Add(new AntennaPattern(full));
                i = patterns.Count - 1;
            }
            return i + 1;
        }

        public static void LoadAntennaPattern(string fileName, ref int patternNo, ref AntennaPattern pattern)
        {
            patternNo = LoadAntennaPattern(fileName);
            pattern = patterns[patternNo - 1];
        }

        /// <summary>True when pattern npat is loaded from the file; gives the file's data type.</summary>
        public static bool get_ant_pattern2(int npat, string fileName, ref AntennaFileDataType_F fileDataType)
        {
            if (npat < 1 || npat > patterns.Count)
                return false;
            AntennaPattern p = patterns[npat - 1];
            fileDataType = p.fileDataType;
            return string.Equals(p.fileName, Path.GetFullPath(fileName.Trim()), StringComparison.OrdinalIgnoreCase);
        }

        public static void StatusDisplay()
        {
            var sb = new StringBuilder();
            for (int i = 0; i < patterns.Count; i++)
                sb.AppendLine((i + 1) + ": " + patterns[i].fileName + " (" + patterns[i].name + ", " + patterns[i].antennaGain + " dBi)");
            if (patterns.Count == 0)
                sb.AppendLine("No patterns loaded.");
            projectUtils.StatusWindow.Show("Antenna patterns", sb.ToString());
        }
    }
}
