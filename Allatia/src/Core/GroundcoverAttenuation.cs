/*
 * Loads, saves and queries a text table of groundcover losses, one value per category code at each
 * frequency. ReadGCAttenFile parses the file named at construction into the public lists:
 * codes_and_labels, plus one AttenuationDictionary per frequency in clutter and in
 * pass_thru_clutter, each mapping a code to a loss. SaveGCAttenFile writes those lists back in the
 * same layout, and CRCCheck uses it to compare a fresh save against the original by CRC.
 * GetAttenuationsForFreq reads losses at any frequency by linear interpolation, and
 * InterpolateAttenuationsForFreq pushes edited losses back into the two bracketing tables. A
 * successful read must come first, because the other methods index the lists it builds.
 */
using ALLATIA.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ALLATIA.Core
{
    public class GroundcoverAttenuation
    {
        /// <summary>
        /// Each number is padded to this width when saving. A longer value is not cut and widens
        /// its column.
        /// </summary>
        private const int MAX_COLUMN_SIZE = 6;
        public GroundcoverAttenuation(string fn)
        {
            _Filename = fn;
        }
        /// <summary>
        /// Expects a header made of the 8-character prefix "version ", a two-character number at
        /// positions 8 and 9, and then the fixed text from position 10, all compared without regard
        /// to case. Any mismatch returns 0, and a line shorter than 10 characters makes Substring
        /// throw. For the header that SaveGCAttenFile writes, Substring(8, 2) is "4 ", which parses
        /// to 4 because trailing white space is allowed, and Substring(10) is exactly the fixed
        /// text.
        /// </summary>
        private int GetVersion(string vs)
        {
            if (String.Compare(vs.Substring(0, 8), "version ", true) != 0)
                return 0;
            if (String.Compare(vs.Substring(10), "ALLATIA land use attribute file", true) != 0)
                return 0;

            int value = 0;
            if (int.TryParse(vs.Substring(8, 2), out value))
                return value;

            return 0;
        }

        /// <summary>
        /// Takes the first two space-separated tokens as the category count and the frequency
        /// count. Empty entries are not removed here, so two spaces between the numbers leave an
        /// empty second token and the parse fails.
        /// </summary>
        private bool ReadCatNoAndFreqNo(string s)
        {
            string[] splitvalue = s.Split(new char[] { ' ' });
            if (splitvalue.Length < 2)
                return false;
            return int.TryParse(splitvalue[0], out no_of_categories) 
                && int.TryParse(splitvalue[1], out no_of_frequencies);
        }

        /// <summary>
        /// Returns false for any of these: a missing file, fewer than 23 lines, a version below 4,
        /// an unreadable count line, a bad code/label line, or a frequency line whose token count
        /// differs from no_of_frequencies. After the two header lines come one code/label line per
        /// category, one frequency line, a block of category rows for clutter, and then a block for
        /// pass-through clutter. With 5 categories, the frequency line is index 7 and the blocks
        /// span indices 8-12 and 13-17.
        /// </summary>
        public bool ReadGCAttenFile()
        {
            if (!File.Exists(_Filename))
                return false;

            string[] filelines = File.ReadAllLines(_Filename);
            if (filelines.Length < 23)
                return false;

            if (GetVersion(filelines[0]) < 4)
                return false;

            // 1: Categories and Frequencies
            if (!ReadCatNoAndFreqNo(filelines[1]))
                return false;

            // 2a. Read Codes and labels
            codes_and_labels = new List<GroundcoverCodeAndLabel>();
            for (int indx = 0; indx < no_of_categories; indx++)
            {
                GroundcoverCodeAndLabel gcl = new GroundcoverCodeAndLabel();
                if (!gcl.Read(filelines[indx + 2]))
                {
                    // The number shown is the 1-based category number, not the file line; the file
                    // line is indx + 3.
                    MessageBox.Show("Bad entry read groundcover attenuation file at " + (indx + 1) + " line: " + filelines[indx + 2]);
                    return false;
                }
                codes_and_labels.Add(gcl);
            }

            int line_num = 2 + no_of_categories;                        // Skip Codes and Labels
            clutter = new List<AttenuationDictionary>();
            pass_thru_clutter = new List<AttenuationDictionary>();

            // 2b. Read Frequencies
            char[] char_array = new char[] { ' ' };
            string[] cut_list = filelines[line_num++].Split(char_array, StringSplitOptions.RemoveEmptyEntries);
            if (no_of_frequencies != cut_list.Length)
                return false;

            foreach (var fstring in cut_list)
            {
                double clutter_frequency = 0.0;
                // A token that fails to parse is skipped, so the lists can hold fewer tables than
                // no_of_frequencies even though the token count matched. Both lists receive the
                // same frequencies in the same order.
                if (double.TryParse(fstring, out clutter_frequency))
                {
                    clutter.Add(new AttenuationDictionary(clutter_frequency));
                    pass_thru_clutter.Add(new AttenuationDictionary(clutter_frequency));
                }
            }

            // 3: Clutter Loss for Frequencies
            for (int storage_switch = 0; storage_switch <= 1; storage_switch++)
            {
                // Pass 0 fills clutter and pass 1 fills pass_thru_clutter. line_num carries on
                // from the first block into the second, so the file must list the blocks in that
                // order.
                List<AttenuationDictionary> storage_ptr = (storage_switch == 0) ? clutter : pass_thru_clutter;
                for (int lncnt = 0; lncnt < no_of_categories; lncnt++)
                {
                    cut_list = filelines[line_num++].Split(char_array, StringSplitOptions.RemoveEmptyEntries);
                    // A row with the wrong number of tokens is skipped but still uses up its line.
                    // Its code is then absent from every table in this block.
                    if (cut_list.Length != no_of_frequencies + 1)
                        continue;

                    int code_no = 0;
                    int.TryParse(cut_list[0], out code_no);
                    for (int frqcnt = 0; frqcnt < no_of_frequencies; frqcnt++)
                    {
                        double d = 0.0;
                        // An unparsed code or value falls back to 0. Values are parsed with the
                        // invariant culture, so "12.5" reads the same in any locale.
                        double.TryParse(cut_list[frqcnt + 1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out d);
                        // Dictionary.Add throws if a code repeats within one block, because each
                        // frequency table holds one entry per code.
                        storage_ptr[frqcnt].theDictionary.Add(code_no, d);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Tells whether saving the current data would reproduce the file on disk byte for byte. It
        /// writes a temporary copy in the cache directory, computes the CRC of both files and
        /// deletes the copy. Any exception, including one from the save, is shown in a message box
        /// and yields false. If the temporary file already exists, the save asks before overwriting
        /// it; declining returns from the save without writing, and this method still compares the
        /// old temporary file.
        /// </summary>
        public bool CRCCheck()
        {
            try
            {
                string usernametest = _Filename;
                uint crc_file_value = CRC_32.getCRCforFile(usernametest);
                string savefilename = DataPath.GetCacheDir() + "attenuation.tmp";
                SaveGCAttenFile(savefilename);
                uint crc_savefile_value = CRC_32.getCRCforFile(savefilename);
                File.Delete(savefilename);
                return (crc_file_value == crc_savefile_value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Clutter File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Writes to theFilename, or to the file read from when theFilename is null or empty. If
        /// the target exists, a Yes/No prompt appears first, and any answer but Yes returns false
        /// without writing. All numbers use the invariant culture: frequencies with no decimals and
        /// losses with one, each padded to six characters plus a space.
        /// </summary>
        public bool SaveGCAttenFile(string theFilename)
        {
            string workingFilename = String.IsNullOrEmpty(theFilename) ? _Filename : theFilename;
            if (File.Exists(workingFilename))
            {
                DialogResult result = MessageBox.Show("This will overwrite the current file.  Continue?", "File Save Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result != DialogResult.Yes)
                    return false;
            }

            List<string> txtList = new List<string>();
            txtList.Add("version 4 ALLATIA land use attribute file");
            txtList.Add(no_of_categories.ToString() + " " + no_of_frequencies.ToString());

            for (int i = 0; i < no_of_categories; i++)
            {
                string t;
                t = codes_and_labels[i].ToString();
                txtList.Add(t);
            }

            // The seven leading spaces fill the code column (six wide plus its separator), so the
            // frequencies line up over the loss columns.
            System.Text.StringBuilder sb = new System.Text.StringBuilder("       ");
            foreach (var dic in clutter)
                sb.Append(dic.frequency.ToString("F0", System.Globalization.CultureInfo.InvariantCulture).PadRight(MAX_COLUMN_SIZE) + " ");
            txtList.Add(sb.ToString());

            for (int i = 0; i < no_of_categories; i++)
            {
                int theCode = codes_and_labels[i].code;
                // Rows follow the order of codes_and_labels, and each table is looked up by code.
                // A code missing from any frequency table, such as one from a skipped row, throws
                // KeyNotFoundException here.
                System.Text.StringBuilder sb2 = new StringBuilder(theCode.ToString("F0", System.Globalization.CultureInfo.InvariantCulture).PadRight(MAX_COLUMN_SIZE) + " ");
                foreach (var dic in clutter)
                {
                    double a = dic.theDictionary[theCode];
                    sb2.Append(a.ToString("F1", System.Globalization.CultureInfo.InvariantCulture).PadRight(MAX_COLUMN_SIZE) + " ");
                }
                txtList.Add(sb2.ToString());
            }

            // The second block holds the same rows taken from pass_thru_clutter, in the position
            // ReadGCAttenFile reads them from.
            for (int i = 0; i < no_of_categories; i++)
            {
                int theCode = codes_and_labels[i].code;
                System.Text.StringBuilder sb2 = new System.Text.StringBuilder(theCode.ToString("F0", System.Globalization.CultureInfo.InvariantCulture).PadRight(MAX_COLUMN_SIZE) + " ");
                foreach (var dic in pass_thru_clutter)
                {
                    double a = dic.theDictionary[theCode];
                    sb2.Append(a.ToString("F1", System.Globalization.CultureInfo.InvariantCulture).PadRight(MAX_COLUMN_SIZE) + " ");
                }
                txtList.Add(sb2.ToString());
            }

            File.WriteAllLines(workingFilename, txtList.ToArray());

            return true;
        }

        /// <summary>
        /// Scans adjacent pairs of tables for the pair where fa &lt;= f &lt; fb. If f is within 0.1
        /// of either end, that stored table itself is returned, not a copy, so changes to it alter
        /// the loaded data. Otherwise a new table is built by straight-line interpolation for each
        /// code. For example, with losses of 10 at 900 and 20 at 1800, a request for 1350 gives a
        /// slope of 10/900 and a loss of 10 + 450 × 10/900 = 15.
        /// </summary>
        public AttenuationDictionary GetAttenuationsForFreq(double requestedFrequency, bool bUsePassThrough)
        {
            List<AttenuationDictionary> storage_ptr = bUsePassThrough ? pass_thru_clutter : clutter;
            for (int indx = 0; indx < storage_ptr.Count - 1; indx++)
            {
                AttenuationDictionary fa = storage_ptr[indx];
                AttenuationDictionary fb = storage_ptr[indx + 1];

                if (fa.frequency <= requestedFrequency && fb.frequency > requestedFrequency)
                {
                    double diffA = Math.Abs(fa.frequency - requestedFrequency);
                    double diffB = Math.Abs(fb.frequency - requestedFrequency);
                    if (diffA <= 0.1 || diffB <= 0.1)
                    {
                        // When diffA equals diffB, the else branch returns fb.
                        if (diffA < diffB)
                            return fa;
                        else
                            return fb;
                    }

                    AttenuationDictionary returnDic = new AttenuationDictionary(requestedFrequency);
                    for (int i = 0; i <= codes_and_labels.Count - 1; i++)
                    {
                        int code = codes_and_labels[i].code;
                        double slope = (fb.theDictionary[code] - fa.theDictionary[code]) / (fb.frequency - fa.frequency);
                        double interpol_val = slope * (requestedFrequency - fa.frequency) + fa.theDictionary[code];
                        returnDic.theDictionary.Add(code, interpol_val);
                    }
                    return returnDic;
                }
            }
            // Frequencies below the first entry fall back to the first table, and those at or
            // above the last entry to the last table; an empty list throws here.
            return requestedFrequency < storage_ptr[0].frequency ? storage_ptr[0] : storage_ptr[storage_ptr.Count - 1];
        }

        /// <summary>
        /// Works in the opposite direction to GetAttenuationsForFreq: it takes edited losses at
        /// attenuations.frequency and rewrites the two stored tables that bracket that frequency.
        /// Within 0.1 of a stored frequency, only that table is overwritten. Otherwise each code
        /// keeps the old slope between the pair, shifted so the line passes through the new value
        /// p. For example, with 10 at 900, 20 at 1800 and p = 25 at 1350, the ends become 20 and
        /// 30. Nothing changes when the frequency lies outside the stored range.
        /// </summary>
        public void InterpolateAttenuationsForFreq(bool bUsePassThrough, AttenuationDictionary attenuations)
        {
            List<AttenuationDictionary> storage_ptr = bUsePassThrough ? pass_thru_clutter : clutter;
            AttenuationDictionary fa, fb;
            double a_freq = attenuations.frequency;
            for (int indx = 0; indx < storage_ptr.Count - 1; indx++)
            {
                fa = storage_ptr[indx];
                fb = storage_ptr[indx + 1];

                if (fa.frequency <= a_freq && fb.frequency > a_freq)
                {
                    double diffA = Math.Abs(fa.frequency - a_freq);
                    double diffB = Math.Abs(fb.frequency - a_freq);
                    if (diffA <= 0.1 || diffB <= 0.1)
                    {
                        if (diffA < diffB)
                        {
                            // Positions in codes_and_labels are used up to the entry count of
                            // attenuations, and each code is then looked up in attenuations.
                            for (int i = 0; i < attenuations.theDictionary.Count; i++)
                                fa.theDictionary[codes_and_labels[i].code] = attenuations.theDictionary[codes_and_labels[i].code];
                        }
                        else
                        {
                            for (int i = 0; i < attenuations.theDictionary.Count; i++)
                                fb.theDictionary[codes_and_labels[i].code] = attenuations.theDictionary[codes_and_labels[i].code];
                        }

                        return;
                    }

                    for (int i = 0; i <= codes_and_labels.Count - 1; i++)
                    {
                        int code = codes_and_labels[i].code;
                        double p = attenuations.theDictionary[codes_and_labels[i].code];
                        double slope = (fb.theDictionary[code] - fa.theDictionary[code]) / (fb.frequency - fa.frequency);
                        double interpol_val = p - slope * (a_freq - fa.frequency);
                        // Both new end values are clamped at zero, so a steep slope cannot store a
                        // negative loss.
                        if (interpol_val < 0.0)
                            interpol_val = 0.0;
                        fa.theDictionary[code] = interpol_val;

                        interpol_val = slope * (fb.frequency - a_freq) + p;
                        if (interpol_val < 0.0)
                            interpol_val = 0.0;
                        fb.theDictionary[code] = interpol_val;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// ReadGCAttenFile fills these public fields and the other methods read them. _Filename
        /// comes from the constructor and is also the default save target.
        /// </summary>
        public string _Filename;
        public int no_of_categories;
        public int no_of_frequencies;
        public List<GroundcoverCodeAndLabel> codes_and_labels;
        /// <summary>
        /// The two lists hold one table per frequency in file order. The bracketing search walks
        /// adjacent pairs, so it finds a pair only when the frequencies ascend.
        /// </summary>
        public List<AttenuationDictionary> clutter;
        public List<AttenuationDictionary> pass_thru_clutter;
    }
}
