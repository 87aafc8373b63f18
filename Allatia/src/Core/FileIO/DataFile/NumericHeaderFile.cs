using ALLATIA.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ALLATIA.Core.FileIO.DataFile
{
    /// <summary>
    /// A text file whose first line is the number of data rows, followed by one row per line with
    /// comma, space or tab separated values.
    /// </summary>
    public class NumericHeaderFile
    {
        protected string _Filename = "";    // The filename.
        public string Filename { get { return _Filename; } }

        private List<List<string>> _DataRows = new List<List<string>>(); // Data rows
        public List<List<string>> DataRows { get { return _DataRows; } set { _DataRows = value; } }

        /**
         * Constructor with a filename. If a file with this name exists, it will be loaded.
         */
        public NumericHeaderFile(string filename)
        {
            _Filename = filename;
            Read();
        }

        /*
         * copy-constructor - we do not dup at this point
         */
        public NumericHeaderFile( NumericHeaderFile rhs )
        {
            _Filename = rhs._Filename;
            // The row list is shared, not copied, so changes through either object affect both.
            _DataRows = rhs._DataRows;
        }
        /**
		 * Reads the actual data lines. For each line, the values are split into
		 * strings and stored in a new string array. The string arrays are collected
		 * into a list.
		 * 
		 * @param dataLines the lines in the file which contain the actual data
		 */
        protected void ReadData(List<string> dataLines)
        {
            string delim = " ,\t";  // Delimiter chars to use in Split().

            foreach (string line in dataLines)
            {
                string tmp = line.Trim();
                // Runs of delimiters give empty pieces, which are dropped below: "1, 2" becomes
                // ["1","2"].
                string[] tmpArray = tmp.Split(delim.ToCharArray());

                // Cannot reuse the string array, since the size of a Split() result
                // is unknown until we do the split. The new array may contain fewer
                // elements when there were "empty" elements between delimiters in the
                // source string.

                // First, check the length of the data and create a new array, then assign to the datarow.
                List<string> s = new List<string>();
                for (int i=0; i<tmpArray.Count(); i++)
                {
                    if (!string.IsNullOrWhiteSpace(tmpArray[i]))
                    {
                        s.Add(tmpArray[i]);
                    }
                }
                // A blank line still adds an empty row, so it counts toward the row total on the
                // next write.
                _DataRows.Add(s);
            }
        }

        /**
		 * Reads the config file. The first line should have the number of data lines.
		 * The rest of the lines are passed to readData().
		 * 
		 * @throws Exception
		 */
        protected virtual void Read()
        {
            // A missing or blank filename leaves the object empty without an error, so a new file
            // can be built and saved later.
            if (string.IsNullOrWhiteSpace(_Filename) || !File.Exists(_Filename))
            {
                return;
            }

            string[] data = File.ReadAllLines(_Filename);

            // A file with only the count line loads with no rows. The count itself is checked to be
            // numeric but never compared with the real number of lines.
            if (data.Count() < 1)
                throw new Exception("No data in the file");

            string l = data[0].Trim();
            if (!StringUtil.IsNumeric(l))
            {
                throw new Exception("Invalid file format.  The first line must contain the number of data lines in the file.");
            }

            // Skip the data-line count line
            List<string> lines = new List<string>();
            for (int i = 1; i < data.Count(); i++)
            {
                lines.Add(data[i]);
            }
            ReadData(lines);// Read the actual data
        }

        /**
		 * Writes the configuration to a file. The data lines are counted and the number
		 * written first, followed by the contents of _DataRows. If a filename is given,
		 * _Filename is set to it before writing.
		 * 
		 * @throws Exception
		 */
        public virtual void Save(string filename = "")
        {
            if (!string.IsNullOrWhiteSpace(filename))
            {
                _Filename = filename;
            }
            Write();
        }

        // Override in children classes to add extra lines to the beginning of the file.
        protected virtual void WriteExtra(StringBuilder sb)
        {
        }

        protected virtual void Write()
        {
            if (string.IsNullOrWhiteSpace(_Filename))
            {
                return;
            }

            StringBuilder output = new StringBuilder();

            // Subclasses put header lines ahead of the count line, so their Read must skip those
            // lines first.
            WriteExtra(output);

            // The count is taken from the rows actually held: three rows write "3" and then three
            // lines like "a, b".
            output.AppendLine(_DataRows.Count.ToString());  // Write total lines of data
            // Write the actual data
            foreach (var dataline in _DataRows)
            {
                for (int column = 0; column < dataline.Count(); column++)
                {
                    // Add a comma for separation between entries
                    if (column > 0)
                    {
                        output.Append(", ");
                    }
                    output.Append(dataline[column]);
                }
                // New-line
                output.AppendLine("");
            }

            File.WriteAllText(_Filename, output.ToString());
        }
    }
}
