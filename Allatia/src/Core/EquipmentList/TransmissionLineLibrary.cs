/*
 * Reads transmission line types from a block-structured library file and computes line loss by
 * interpolating each type's frequency and attenuation table. Read takes a header line of name and
 * point count, copies that many following lines, and builds a TransmissionLineData, which splits
 * each line into a frequency and an attenuation. Tables keep file order, and both IsValidFrequency
 * and GetLineLoss treat the first and last points as the lowest and highest frequencies, so the
 * file should list points by ascending frequency. Entries go into a dictionary keyed by trimmed
 * name, and GetLineTypeNames adds the fixed custom name after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using ALLATIA.Util;

namespace ALLATIA.Core.EquipmentList
{
    public class TransmissionLineData
    {
        /// <summary>
        /// One table point; the fields are public so double.TryParse can write to them through out.
        /// </summary>
        public class FrequencyAttenuation
        {
            public double Frequency;
            public double Attenuation;

            // Constructor(s):
            public FrequencyAttenuation()
            {
                // do Nothing
            }
            public FrequencyAttenuation(double frequency, double attenuation)
            {
                Frequency = frequency;
                Attenuation = attenuation;
            }
        }

        private const int MIN_NO_OF_ENTRIES = 1;
        private const int MIN_NO_OF_FREQ_ATTEN_POINTS = 1;
        /// <summary>
        /// Start values for the bracketing points in GetLineLoss; with an ascending table and a
        /// frequency inside its range, both are replaced from the table before use.
        /// </summary>
        private static double MIN_FREQUENCY = 0.1; // (MHz)
        private static double MAX_FREQUENCY = 100000; // (MHz)
        private static double MIN_ATTENUATION = 0; // (dB)
        private static double MAX_ATTENUATION = 120; // (dB)
        private List<FrequencyAttenuation> _List = new List<FrequencyAttenuation>();
        private string _Name = "";
        
        // Properties:
        public List<FrequencyAttenuation> List { get { return _List; } }
        public string Name { get { return _Name; } set { _Name = value; } }
        
        // Constructor Methods:
        public TransmissionLineData()
        {
            // do Nothing
        }

        // Constructor called by Read:
        public TransmissionLineData(string name, string[] dataLines)
        {
            // remove starting and end leading ' from the name
            if (name[0] == '\'') { name = name.Remove(0, 1); }
            // Only one quote at each end is removed before Trim, so a name with spaces outside its
            // quotes keeps the quotes.
            if (name[name.Length - 1] == '\'') { name = name.Remove(name.Length - 1); }
            _Name = name.Trim();

            // With no lines the type is kept with an empty table, which IsValidFrequency rejects
            // and GetLineLoss throws on.
            if (dataLines == null || dataLines.Count() < MIN_NO_OF_FREQ_ATTEN_POINTS) return;

            string delims = " ,\t";
            foreach (string strLine in dataLines)
            {
                bool bItem1Read = false;
                string tempStr = strLine.Trim();
                // Splits on space, comma and tab; runs of delimiters yield empty tokens, which the
                // loop skips, so 900,  4.5 gives frequency 900 and attenuation 4.5.
                string[] tokens = tempStr.Split(delims.ToCharArray());

                // The count includes empty tokens, so 900, passes with attenuation 0, while a lone
                // 900 shows a message box whatever bReportError is, and the line is dropped.
                if (tokens.Count() < 2)
                {
                    MessageBox.Show("The Transmission Line data must contain two items for '" + _Name + "': '" + tempStr + "'", "Transmission Line Type File Error", MessageBoxButtons.OK);
                    continue;
                }

                FrequencyAttenuation tmpFreqAtten = new FrequencyAttenuation();
                for (int i = 0; i < tokens.Count(); i++)
                {
                    if (!string.IsNullOrWhiteSpace(tokens[i]))
                    {
                        if(!bItem1Read)
                        {
                            double.TryParse(tokens[i], out tmpFreqAtten.Frequency);
                            bItem1Read = true;
                        }
                        else
                        {
                            // Each later non-empty token overwrites the attenuation, so only the
                            // last one counts.
                            double.TryParse(tokens[i], out tmpFreqAtten.Attenuation);
                        }
                    }
                }

                _List.Add(tmpFreqAtten);
            }
        }

        // Check if frequency is valid for the current tx line type
        public bool IsValidFrequency(double frequency)
        {
            if (_List.Count == 0)
            {
                return false;
            }
            if (frequency < _List[0].Frequency || frequency > _List[_List.Count - 1].Frequency)
            {
                return false;
            }
            return true;
        }


        // Get the line loss for a particular frequency:
        public double GetLineLoss(double frequency, double transmission_line_length)
        {
            if (_List.Count == 0)
            {
                throw new Exception("Error calculating line loss! Empty frequency and attenuations list.");
            }

            if (frequency < _List[0].Frequency || frequency > _List[_List.Count - 1].Frequency)
            {
                throw new Exception("Transmission line \"" + _Name + "\" not usable at frequency "+ frequency +" MHz!\nPlease select another transmission line type.");
            }

            // get lower and upper points for frequency
            FrequencyAttenuation lower = new FrequencyAttenuation(MIN_FREQUENCY, MIN_ATTENUATION);
            FrequencyAttenuation upper = new FrequencyAttenuation(MAX_FREQUENCY, MAX_ATTENUATION);
            // Walks the table: lower ends as the last point below the frequency, upper as the
            // first point above it, and an exact match returns at once.
            foreach(FrequencyAttenuation freAtt in _List)
            {
                if (frequency == freAtt.Frequency)
                {
                    // Attenuation is per 100 length units, so 5 dB at length 50 gives 2.5.
                    return freAtt.Attenuation * transmission_line_length / 100;
                }
                    
                if (frequency > freAtt.Frequency) 
                {
                    lower.Frequency = freAtt.Frequency;
                    lower.Attenuation = freAtt.Attenuation;
                }
                if (frequency < freAtt.Frequency)
                {
                    upper.Frequency = freAtt.Frequency;
                    upper.Attenuation = freAtt.Attenuation;
                    break;
                }
            }

            // Do logarithmic conversion between to dB points:
            double LogSlope = (Math.Log10(frequency) - Math.Log10(lower.Frequency)) /
                (Math.Log10(upper.Frequency) - Math.Log10(lower.Frequency)) *
                (Math.Log10(upper.Attenuation) - Math.Log10(lower.Attenuation)) +
                Math.Log10(lower.Attenuation);

            // LogSlope is log10 of the attenuation, interpolated linearly in log10 of frequency.
            // For lower (100, 2), upper (1000, 8) and frequency 316.2 the frequency fraction is
            // 0.5, log10 of attenuation is 0.301 + 0.5 × 0.602 = 0.602, so attenuation is 4 and
            // length 200 gives 8.
            double LinearLoss = Math.Pow(10, LogSlope);
            return LinearLoss * transmission_line_length / 100;
        }
    }

    public class TransmissionLineLibrary
    {

        // pseudo-constant member variables:
        private const string CUSTOM_NAME = "custom";

        private string _Filename = "";
        private Dictionary<string, TransmissionLineData> _Entries = new Dictionary<string,TransmissionLineData>();

        // Properties:
        public Dictionary<string, TransmissionLineData> List { get { return _Entries; } }

        /// <summary>
        /// GetLineTypeNames always adds this name after the file's names, but it is not put in the
        /// dictionary, so GetData returns null for it unless the file defines a line of that name,
        /// which would then be listed twice.
        /// </summary>
        public static string CustomName { get { return CUSTOM_NAME; } }
        
        // Constructor:
        public TransmissionLineLibrary(string filename, bool bReportError)
        {
            _Filename = filename.Trim();
            _Filename = PathTokenizer.UntokenizePath(_Filename, false);

            Read(bReportError);
        }
        
        public List<string> GetLineTypeNames()
        {
            List<string> results = new List<string>();
            foreach (KeyValuePair<string, TransmissionLineData> Entry in _Entries)
            {
                results.Add(Entry.Key);
            }
            results.Add(CUSTOM_NAME);
            return results;
        }

        // Get Data for a specific Transmission Line type:
        public TransmissionLineData GetData(string lineTypeName)
        {
            // An empty name shows a message box; a missing name returns null without one, and the
            // match is case-sensitive.
            if (string.IsNullOrEmpty(lineTypeName))
            {
                MessageBox.Show("The line type name must not be empty.", "Line Type Data Error", MessageBoxButtons.OK);
                return null;
            }

            // TryGetValue overwrites outValue, setting it to null when the name is absent.
            TransmissionLineData outValue = new TransmissionLineData();
            bool bFound = _Entries.TryGetValue(lineTypeName, out outValue);
            if (!bFound) return null;
            return outValue;
        }

        // This reads in the Transmission Line library file:
        private void Read(bool bReportError)
        {
            if (!File.Exists(_Filename))
            {
                if (bReportError)
                {
                    MessageBox.Show("Transmission Line library file \"" + _Filename + "\" does not exist.", "Transmission Line File Error", MessageBoxButtons.OK);
                }
                return;
            }

            string[] data = File.ReadAllLines(_Filename);
            if (data.Count() == 0)
            {
                if (bReportError)
                {
                    MessageBox.Show("There are no lines in the Transmission Line File.", "Transmission Line File Error", MessageBoxButtons.OK);
                }
                return;
            }

            // Read in the file and parse it
            // Each line has the following format:
            // Transmission Line Name, number of data entries
            // Fequency, Attenuation
            // Fequency, Attenuation
            // Fequency, Attenuation

            try
            {
                char sep = ',';
                // foreach line - find all the data that goes with it
                for (int i = 0; i < data.Count(); i++)
                {
                    string[] tokens = data[i].Split(sep);   
                    // A header is recognised only by having exactly one comma, so if a count is
                    // too small, a following data line with one comma is read as a header; any
                    // other line stops reading here, keeping the types read so far.
                    if (tokens.Count() != 2)
                    {
                        MessageBox.Show("The data line must contain a name and number of data rows.");
                        return;
                    }
                    int tmpI = i;
                    string strNoData = tokens[1];
                    int noData = 0;
                    // A count that does not parse as an integer gives 0 and a type with an empty
                    // table.
                    int.TryParse(strNoData, out noData);
                    // Clamps the count to the lines left: with 10 lines and a header at index 7, a
                    // count of 5 becomes 2.
                    noData = Math.Min(noData, data.Count() - 1 - i);
                    string[] dataComplete = new string[noData];
                    // This reuses the outer counter, so after the copy i points at the last data
                    // line and the outer i++ moves on to the next header. If the count is larger
                    // than the lines left, only the lines left are copied.
                    for(i = tmpI; i < tmpI + noData; i++)
                       dataComplete[i - tmpI] = data[i + 1];
                   
                    TransmissionLineData tld = new TransmissionLineData(tokens[0], dataComplete);
                    // The key is the trimmed name; a repeated name keeps the first block.
                    if (!_Entries.ContainsKey(tld.Name))
                        _Entries.Add(tld.Name, tld);
                }
            }
            catch (EquipmentDataException ex)
            {
                MessageBox.Show(ex.ToString(), "Library File Error", MessageBoxButtons.OK);
            }
        }
    }
}
