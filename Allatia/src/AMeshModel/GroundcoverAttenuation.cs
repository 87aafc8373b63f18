/*
 * Reads a groundcover attenuation text file into per-category settings and per-frequency loss
 * tables, then builds a 100-slot table of loss per category code at one chosen frequency.
 * ReadGCAttenFile must run before gcAttenuationLookup.Setup, because Setup reads the clutter or
 * pass_thru_clutter lists and no_of_frequencies that the reader fills. The file holds a version
 * header, a counts line, one settings line per category, a frequencies line, and then two blocks
 * of one loss row per category: clutter first, then pass-through. Setup places the two frequency
 * rows around its target frequency and blends them linearly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace AMeshModel
{
    public class gcAttenuationLookup
    {
        /// <summary>
        /// Frequency in MHz at which Setup evaluates the tables; the parameterless constructor
        /// keeps this default.
        /// </summary>
        public double frequency = 987;
        /// <summary>
        /// Indexed directly by category code, so every code in the file must lie in 0..99 or Setup
        /// and Lookup throw IndexOutOfRangeException.
        /// </summary>
        double[] values = new double[100];

        /// <summary>
        /// init all to 0
        /// </summary>
        public gcAttenuationLookup()
        {
            for (int i = 0; i < 100; ++i)
            {
                values[i] = 0;
            }
        }

        public gcAttenuationLookup(double f)
        {
            frequency = f;
            for (int i = 0; i < 100; ++i)
            {
                values[i] = 0;
            }
        }

        /// <summary>
        /// Returns the loss that the last Setup stored for code j, or 0 if no Setup has written
        /// that slot.
        /// </summary>
        internal double Lookup(int j)
        {
            return values[j];
        }

        internal void SetupFromPassThru(GC_Attenuation gc)
        {
            Setup(gc, true);
        }

        internal void SetupFromClutter(GC_Attenuation gc)
        {
            Setup(gc, false);
        }

        /// <summary>
        /// Example with frequencies 450, 900 and 1800 and a target of 987: the loop stops at i = 1,
        /// and x = (987 - 900) / (1800 - 900) ≈ 0.0967, so each slot becomes 0.9033·loss900 +
        /// 0.0967·loss1800.
        /// </summary>
        internal void Setup(GC_Attenuation gc, bool use_passthru)
        {
            if (gc == null)
                return;

            List<AttenDictionary> clutter = new List<AttenDictionary>();
            clutter = use_passthru ? gc.pass_thru_clutter : gc.clutter;

            // Returns with values unchanged when the list is empty; a null list (file not yet
            // read) throws instead.
            if (clutter.Count == 0)
                return;

            // This default stands when the target exceeds every table frequency; x then stays 0
            // and the highest row is copied unchanged.
            int nearest_frequency_index = gc.no_of_frequencies - 1;
            double x = 0.0;

            //see if the attenuation is for a known frequency
            if (frequency <= clutter[0].frequency)
                nearest_frequency_index = 0;
            else
            {
                //find frequencies that the frequency sits between
                for (int i = 0; i < gc.no_of_frequencies - 1; ++i)
                {
                    // Takes the first i whose next frequency reaches the target, which assumes the
                    // frequencies line is in ascending order.
                    if (frequency <= clutter[i + 1].frequency)
                    {
                        nearest_frequency_index = i;
                        break;
                    }
                }

                //interpolate between loss[nearest_frequency_index] and
                //loss[nearest_frequency_index+1]
                if (nearest_frequency_index < gc.no_of_frequencies - 1)
                    x = (frequency - clutter[nearest_frequency_index].frequency) / (clutter[nearest_frequency_index + 1].frequency - clutter[nearest_frequency_index].frequency);
            }

            //set values to lowest frequency
            foreach (KeyValuePair<int, double> kvp in clutter[nearest_frequency_index].theDictionary)
            {
                // Only codes present in the row are written, so slots from an earlier Setup or the
                // constructor keep their old values.
                values[kvp.Key] = kvp.Value;
            }

            //interpolate
            if (x > 0 && nearest_frequency_index < gc.no_of_frequencies - 1)
            {
                foreach (KeyValuePair<int, double> kvp in clutter[nearest_frequency_index + 1].theDictionary)
                {
                    // Iterates the upper row's keys, so a code found only in that row blends with
                    // whatever its slot already held.
                    values[kvp.Key] = values[kvp.Key] * (1 - x) + x * kvp.Value;
                }
            }
        }
    }

    /// <summary>
    /// Settings for one category, parsed from a line such as 12, 'Forest', 20, 0, 6, 3 (code,
    /// quoted label, height, traffic density, fade standard deviation, optional multipath lambda).
    /// </summary>
    public class GroundcoverEssentials
    {
        public string label = "";
        public int code = 0;
        public double height = 0;
        public double traffic_density = 0;
        public double fade_std_dev = 1;
        public int multipath_lambda = 1;  //  decorrelation length = wavelength / 2*pi

        public GroundcoverEssentials()
        {
        }

        internal bool Read(string s)
        {
            // Splitting on the quote gives the code part, the label and the numeric tail; a quote
            // inside the label would shift these pieces.
            string[] numbers = s.Split('\'');
            if (numbers.Length < 3)
                return false;

            string code_string = numbers[0].Trim(new char[] { ' ', ',' });
            bool success = int.TryParse(code_string, out code);

            label = numbers[1].Trim(new char[] { ' ', '\'' });

            // Only the leading comma is removed; the spaces left around each field are accepted by
            // the parse styles used below.
            string ground_features_string = numbers[2].Trim(new char[] { ',' });
            string[] ground_values = ground_features_string.Split(',');
            if (ground_values.Length < 3)
                return false;

            // Each failed parse clears success but still overwrites its field with 0, so the
            // object is partly filled when Read returns false.
            success &= double.TryParse(ground_values[0], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out height);
            success &= double.TryParse(ground_values[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out traffic_density);
            success &= double.TryParse(ground_values[2], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out fade_std_dev);

            if (ground_values.Length > 3)
                success &= int.TryParse(ground_values[3], out multipath_lambda);

            return success;
        }

    }

    /// <summary>
    /// Losses for one frequency, keyed by category code.
    /// </summary>
    public class AttenDictionary
    {
            public double frequency;
            public Dictionary<int, double> theDictionary;

        public AttenDictionary(double f)
        {
            frequency = f;
            theDictionary = new Dictionary<int, double>();
        }

    }

    public class GC_Attenuation
    {
        public string filename;
        public int no_of_categories = 0;
        public int no_of_frequencies = 0;
        public Dictionary<int, GroundcoverEssentials> codeToInfo = new Dictionary<int,GroundcoverEssentials>();

        /// <summary>
        /// One entry per frequency, in the order of the frequencies line; both lists stay null
        /// until ReadGCAttenFile runs.
        /// </summary>
        public List<AttenDictionary> clutter;
        public List<AttenDictionary> pass_thru_clutter;

        public GC_Attenuation(string fn)
        {
            filename = fn;
        }

        /// <summary>
        /// Accepts a header such as "version 4 ALLATIA land use attribute file": characters 8–9
        /// hold the number ("4 " parses as 4, since trailing spaces are allowed) and the title must
        /// begin at index 10, compared without case; any mismatch returns 0.
        /// </summary>
        private int getVersion(string vs)
        {
            if (vs.Length < 10)
                return 0;

            if (string.Compare(vs.Substring(0, 8), "version ", true) != 0)
                return 0;

            if (string.Compare(vs.Substring(10), "ALLATIA land use attribute file", true) != 0)
                return 0;


            int v = 0;
            if (int.TryParse(vs.Substring(8, 2), out v))
                return v;
            return 0;
        }

        private bool ReadCatNoAndFreqNo(string s)
        {
            // Splits on single spaces without removing empty entries, so a double space between
            // the counts makes the parse fail.
            string[] numbers = s.Split(' ');
            if (numbers.Length < 2)
                return false;

            return int.TryParse(numbers[0], out no_of_categories) &&
                int.TryParse(numbers[1], out no_of_frequencies);
        }

        internal bool TryGetInfo(int code, out GroundcoverEssentials info)
        {
            return codeToInfo.TryGetValue(code, out info);
        }

        /// <summary>
        /// Line layout: 0 is the version, 1 the counts, 2..C+1 the C category lines, C+2 the
        /// frequencies, then C clutter rows and C pass-through rows; reading assumes at least 3 +
        /// 3·C lines exist.
        /// </summary>
        internal bool ReadGCAttenFile()
        {
            if (!File.Exists(filename))
                return false;

            string[] lines = File.ReadAllLines(filename);
            if (lines.Length < 23)
                return false;

            // Headers that fail to match return 0 from getVersion, so they are rejected here
            // together with versions below 4.
            if (getVersion(lines[0]) < 4)
                return false;

            if (!ReadCatNoAndFreqNo(lines[1]))
                return false;

            for (int i = 0; i < no_of_categories; ++i)
            {
                GroundcoverEssentials ge = new GroundcoverEssentials();
                // A bad category line shows a message box and stops the whole read.
                if (!ge.Read(lines[i + 2]))
                {
                    MessageBox.Show("Bad entry read groundcover attenuation file at " + (i + 1) + "th line: " + lines[i + 2]);
                    return false;
                }
                // A repeated code replaces the earlier entry.
                codeToInfo[ge.code] = ge;
            }

            int pos = 2 + no_of_categories;


            //Ok, now read in the frequencies.  These are in Mhz so floats.
            clutter = new List<AttenDictionary>();
            pass_thru_clutter = new List<AttenDictionary>();
            char[] delimiters = new char[] { ' ' };

            string[] numbers = lines[pos++].Split(delimiters,
                           StringSplitOptions.RemoveEmptyEntries);
            if (no_of_frequencies != numbers.Length)
                return false;

            foreach (string n in numbers)
            {
                double f;
                // A token that fails to parse is skipped without adding a list, so later rows
                // index fewer lists than no_of_frequencies.
                if (double.TryParse(n, out f))
                {
                    AttenDictionary al = new AttenDictionary(f);
                    AttenDictionary allow = new AttenDictionary(f);

                    clutter.Add(al);
                    pass_thru_clutter.Add(allow);
                }
            }

            for (int c = 0; c < no_of_categories; c++)
            {
                string[] nums = lines[pos++].Split(delimiters,
                               StringSplitOptions.RemoveEmptyEntries);
                // A row with the wrong number of tokens is skipped but still consumes its line,
                // keeping pos aligned with the layout.
                if (nums.Length == no_of_frequencies + 1)//first is the code.
                {
                    int j;
                    // A code that fails to parse becomes 0.
                    int.TryParse(nums[0], out j); //j is the built-in land use code.
                    for (int k = 0; k < no_of_frequencies; ++k)
                    {
                        double q; //q is the loss at frequency k
                        // A loss that fails to parse is stored as 0.
                        double.TryParse(nums[k + 1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out q);
                        // Add throws ArgumentException if the same code appears twice within this
                        // block.
                        clutter[k].theDictionary.Add(j, q);
                    }
                }
            }

            // Same row format as the clutter block, filling the pass-through tables in the
            // following C lines.
            for (int c = 0; c < no_of_categories; c++)
            {
                string[] nums = lines[pos++].Split(delimiters,
                               StringSplitOptions.RemoveEmptyEntries);
                if (nums.Length == no_of_frequencies + 1)//first is the code.
                {
                    int j;
                    int.TryParse(nums[0], out j); //j is the built-in land use code.
                    for (int k = 0; k < no_of_frequencies; ++k)
                    {
                        double q; //q is the loss at frequency k
                        double.TryParse(nums[k + 1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out q);
                        pass_thru_clutter[k].theDictionary.Add(j, q);
                    }
                }
            }
            return true;
        }


    }
}
