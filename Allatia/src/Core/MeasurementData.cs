/*
 * Loads a measurement file in one of several vendor formats into an area study type and three
 * arrays of latitude, longitude and value, and can rewrite such a file in one fixed-width text
 * layout. The constructor picks a format-specific reader from the file type. The loader for that
 * type calls the reader's Load and then copies the reader's point count, coordinate arrays, values
 * and area study type into the public fields. BumpMeasurementFile builds an instance this way and
 * writes it out. The static helpers read a file directly: one lists a ZK file's server codes,
 * starting with the same "(all)" entry the constructor uses as its default filter, and the other
 * counts an STI file's numeric data fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

using ALLATIA.Core.Tx;
using ALLATIA.Core.FileIO.Measurement;

namespace ALLATIA.Core
{
    public class MeasurementData
    {
        public MeasAnalysisInfo.DataFileType _DataFileType;
        /// <summary>
        /// Starts at 5, and stays 5 when the file type is unknown; otherwise the chosen loader
        /// replaces it with its reader's value.
        /// </summary>
        public int _AreaStudyType = 5;
        /// <summary>
        /// The number of entries the loops here read from each of the three arrays; it stays 0 when
        /// no loader runs, and the arrays then stay null.
        /// </summary>
        public int _NumOfPoints;
        /// <summary>
        /// Latitudes, Longitudes and Values are read in parallel: index i of each is taken as the
        /// same point.
        /// </summary>
        public double[] _Latitudes;
        public double[] _Longitudes;
        public double[] _Values;		// the measurement values (ex.. RSSI,AvgThroughput, PilotEc/Io, RS_EPRE, etc.)

        /// <summary>
        /// data_column reaches only the STI reader, and serverFilter reaches the ZK cell test
        /// reader and, as its signal option, the Anritsu reader; the other formats ignore both.
        /// </summary>
        public MeasurementData(string filename, MeasAnalysisInfo.DataFileType TheMeasDataFileType, int data_column = 0, string serverFilter = "(all)")
        {
            _DataFileType = TheMeasDataFileType;

            switch (_DataFileType)
            {
                case MeasAnalysisInfo.DataFileType.GRAYSON:
                    LoadGraysonMeasurementFile(filename);
                    break;
                case MeasAnalysisInfo.DataFileType.ALLATIA:
                // BVS files share the ALLATIA reader, and the first line is read for both.
                case MeasAnalysisInfo.DataFileType.BVS:
                    LoadALLATIA_MeasurementFile(filename, true);
                    break;
                case MeasAnalysisInfo.DataFileType.STI:
                    LoadSTI_MeasurementFile(filename, data_column);
                    break;
                case MeasAnalysisInfo.DataFileType.ZK_CELLTEST:
                    LoadZK_CellTestMeasurementFile(filename, serverFilter);
                    break;
                case MeasAnalysisInfo.DataFileType.AIRMAGNET:
                    LoadAIRMAGNET_MeasurementFile(filename);
                    break;
                case MeasAnalysisInfo.DataFileType.ACCUVER:
                    LoadWirelessLogix_MeasurementFile(filename);
                    break;
                case MeasAnalysisInfo.DataFileType.ANRITSU:
                    LoadAnritsuMeasurementFile(filename, serverFilter);
                    break;
                default:
                    // An unknown type only shows this message and leaves every field at its
                    // initial value, so the object reports zero points.
                    MessageBox.Show("Unknown measurement data file type!", "Error");
                    break;
            }
        }

        /// <summary>
        /// Scans the first _NumOfPoints values for the smallest and largest. With zero points the
        /// loop never runs, so the results stay Double.MaxValue and Double.MinValue and min is
        /// greater than max.
        /// </summary>
        private void GetMinAndMaxValues(out double minValue, out double maxValue)
        {
            minValue = Double.MaxValue;
            maxValue = Double.MinValue;

            for (uint i = 0; i < _NumOfPoints; i++)
            {
                if (_Values[i] < minValue)
                {
                    minValue = _Values[i];
                }
                if (_Values[i] > maxValue)
                {
                    maxValue = _Values[i];
                }
            }
        }

        private void LoadGraysonMeasurementFile(string filename)
        {
            // Every loader follows the same steps: build the reader, call Load, then take its area
            // study type, point count and the three arrays in this order.
            Grayson GRAYSON_MeasurementFiles = new Grayson(filename);

            GRAYSON_MeasurementFiles.Load();
            _AreaStudyType = GRAYSON_MeasurementFiles.AreaStudyType;
            _NumOfPoints = GRAYSON_MeasurementFiles.NumOfPoints;
            _Latitudes = GRAYSON_MeasurementFiles.Latitudes;
            _Longitudes = GRAYSON_MeasurementFiles.Longitudes;
            _Values = GRAYSON_MeasurementFiles.Values;
        }

        private void LoadALLATIA_MeasurementFile(string filename, bool bReadFirstLine)
        {
            FileIO.Measurement.ALLATIA ALLATIA_MeasurementFiles = new FileIO.Measurement.ALLATIA(filename);

            ALLATIA_MeasurementFiles.Load(bReadFirstLine);
            _AreaStudyType = ALLATIA_MeasurementFiles.AreaStudyType;
            _NumOfPoints = ALLATIA_MeasurementFiles.NumOfPoints;
            _Latitudes = ALLATIA_MeasurementFiles.Latitudes;
            _Longitudes = ALLATIA_MeasurementFiles.Longitudes;
            _Values = ALLATIA_MeasurementFiles.Values;
        }

        private void LoadSTI_MeasurementFile(string filename, int data_column)
        {
            STI STI_MeasurementFiles = new STI(filename, data_column);

            STI_MeasurementFiles.Load();
            _AreaStudyType = STI_MeasurementFiles.AreaStudyType;
            _NumOfPoints = STI_MeasurementFiles.NumOfPoints;
            _Latitudes = STI_MeasurementFiles.Latitudes;
            _Longitudes = STI_MeasurementFiles.Longitudes;
            _Values = STI_MeasurementFiles.Values;
        }

        private void LoadAIRMAGNET_MeasurementFile(string filename)
        {
            AirMagnet AIRMAGNET_MeasurementFiles = new AirMagnet(filename);

            AIRMAGNET_MeasurementFiles.Load();
            _AreaStudyType = AIRMAGNET_MeasurementFiles.AreaStudyType;
            _NumOfPoints = AIRMAGNET_MeasurementFiles.NumOfPoints;
            _Latitudes = AIRMAGNET_MeasurementFiles.Latitudes;
            _Longitudes = AIRMAGNET_MeasurementFiles.Longitudes;
            _Values = AIRMAGNET_MeasurementFiles.Values;
        }

        /// <summary>
        /// Reuses the ALLATIA reader without reading the first line, then forces the area study
        /// type to 5 in place of any value that reader gave.
        /// </summary>
        private void LoadWirelessLogix_MeasurementFile(string filename)
        {
            LoadALLATIA_MeasurementFile(filename, false);
            _AreaStudyType = 5;
        }

        private void LoadZK_CellTestMeasurementFile(string filename, string server_filter)
        {
            // server_filter goes to the reader unchanged; the constructor's default value "(all)"
            // is also the first entry that GetServersForZKFile returns.
            ZKCellTest ZKCELLTEST_MeasurementFiles = new ZKCellTest(filename, server_filter);

            ZKCELLTEST_MeasurementFiles.Load();
            _AreaStudyType = ZKCELLTEST_MeasurementFiles.AreaStudyType;
            _NumOfPoints = ZKCELLTEST_MeasurementFiles.NumOfPoints;
            _Latitudes = ZKCELLTEST_MeasurementFiles.Latitudes;
            _Longitudes = ZKCELLTEST_MeasurementFiles.Longitudes;
            _Values = ZKCELLTEST_MeasurementFiles.Values;
        }

        private void LoadAnritsuMeasurementFile(string filename, string signalOption)
        {
            Anritsu ANRITSU_MeasurementFiles = new Anritsu(filename, signalOption);

            ANRITSU_MeasurementFiles.Load();
            _AreaStudyType = ANRITSU_MeasurementFiles.AreaStudyType;
            _NumOfPoints = ANRITSU_MeasurementFiles.NumOfPoints;
            _Latitudes = ANRITSU_MeasurementFiles.Latitudes;
            _Longitudes = ANRITSU_MeasurementFiles.Longitudes;
            _Values = ANRITSU_MeasurementFiles.Values;
        }

        /// <summary>
        /// Collects the distinct server codes named in a ZK cell test file. A missing file gives an
        /// empty list with no "(all)" entry and no message. An existing but empty file shows a
        /// message and also gives an empty list.
        /// </summary>
        public static List<string> GetServersForZKFile(string filename)
        {
            List<string> list = new List<string>();

            // The two arrays pair up by index: a line whose first field equals headerTerms[i]
            // carries its server code in the 1-based field intervalItems[i], so a line starting
            // with "RX" takes its server from field 30, which is index 29.
            string[] headerTerms = { "PU", "RX", "PC", "PG", "PE", "HC", "NG", "PN", "HG", "HE", "PH" };
            int[] intervalItems = { 38, 30, 23, 24, 38, 30, 21, 29, 24, 38, 29 };

            if (!System.IO.File.Exists(filename))
            {
                return list;
            }

            string[] outlines = System.IO.File.ReadAllLines(filename);

            if (outlines == null || outlines.Count() <= 0)
            {
                MessageBox.Show("Can't open '" + filename + "' for reading!");
                return list;
            }

            // Find all servers used in this measurement file
            SortedSet<string> servers = new SortedSet<string>();

            char delimiter = ',';
            foreach (string line in outlines)
            {
                string[] tokens = line.Split(delimiter);
                // Lines with 12 or fewer fields are skipped, whatever their first field is.
                if (tokens.Count() > 12)
                {
                    for (int i = 0; i < 11; i++)
                    {
                        if (headerTerms[i] == tokens[0])
                        {
                            int index = intervalItems[i] - 1;
                            // A line too short to reach the field its type needs adds no server;
                            // for a "PU" line, that means fewer than 38 fields.
                            if (tokens.Count() > index && !servers.Contains(tokens[index]))
                            {
                                servers.Add(tokens[index]);
                            }
                        }
                    }
                }
            }

            // First fill in the '(all)' option
            list.Add("(all)");

            // Now, add the individual servers (in ascending order of the Server ID code)
            foreach (string svr in servers)
            {
                list.Add(svr);
            }

            return list;
        }

        /// <summary>
        /// Counts the numeric fields that follow the first nine words of the file's first line,
        /// stopping at the first word that does not parse as a double. A missing file returns 0. So
        /// does a file with no lines, because Replace on the null line throws and the catch block
        /// keeps the count at 0.
        /// </summary>
        public static int GetNumOfDataFieldsForSTI(string filename)
        {
            int data_fields = 0;

            if (!System.IO.File.Exists(filename))
            {
                return 0;
            }

            try
            {
                System.IO.StreamReader sr = new System.IO.StreamReader(filename);
                string line = sr.ReadLine();			// Read the 1st line to determine total number of fields

                // Commas become spaces and each run of whitespace becomes one space, so "a, b\tc"
                // splits into the three words a, b and c.
                line = line.Replace(',', ' ');
                line = System.Text.RegularExpressions.Regex.Replace(line, @"\s+", " ");

                line = line.Trim();
                // A line that is a single word after trimming has no data fields.
                if (!line.Contains(' '))
                {
                    return 0;
                }

                string[] words = line.Split(' ');
                if (words == null || words.Count() <= 0)
                {
                    return 0;
                }

                double tval = 0.0;
                // Words 0 to 8 are never parsed, so a line of nine or fewer words never enters the
                // loop and gives 0.
                for (int i = 9; i < words.Length; i++)
                {
                    bool ok = double.TryParse(words[i], out tval);

                    if (ok == false)
                    {
                        // The count is the run of numeric words starting at index 9: if words 9
                        // and 10 parse but word 11 does not, i is 11 and the result is 2.
                        data_fields = i - 9;
                        break;
                    }

                    // When every word from index 9 onward is numeric, all of them are counted,
                    // i - 8 in total. So a 12-word line gives 3.
                    if (i + 1 == words.Length)
                    {
                        data_fields = i - 8;
                        break;
                    }
                }
            }

            catch (Exception)
            {
            }

            return data_fields;
        }

        /// <summary>
        /// Rewrites a measurement file of any supported type as text, with one header line and then
        /// one fixed-width row per point. Returns true when the output file exists afterwards. Any
        /// exception, from the reader or from the write, shows its message and returns false.
        /// </summary>
        public static bool BumpMeasurementFile(MeasAnalysisInfo.DataFileType dft, string in_filename, string out_filename, int data_column = 0, string zkFilter = "")
        {
            try
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                // An unknown dft still produces an object here, after the constructor's own
                // message, so the output holds only the header line "    5".
                MeasurementData md = new MeasurementData(in_filename, dft, data_column, zkFilter);

                int AreaStudyType = md._AreaStudyType;
                sb.AppendLine("    " + AreaStudyType);

                for (int i = 0; i < md._NumOfPoints; ++i)
                {
                    // Each row is longitude, then latitude, then value, each formatted with six
                    // decimals in the invariant culture and padded to 12 characters, so -122.5
                    // becomes "-122.500000" plus one space. PadRight never truncates, so a field
                    // of 12 or more characters runs straight into the next one.
                    sb.AppendLine(md._Longitudes[i].ToString("F6", CultureInfo.InvariantCulture).PadRight(12) + md._Latitudes[i].ToString("F6", CultureInfo.InvariantCulture).PadRight(12) + md._Values[i].ToString("F6", CultureInfo.InvariantCulture).PadRight(12));
                }

                System.IO.File.WriteAllText(out_filename, sb.ToString());

                if (!System.IO.File.Exists(out_filename))
                {
                    MessageBox.Show("Unable to write measurement file \"" + in_filename + "\"!");
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error converting the Measurement File.");
                return false;
            }
        }
    }
}
