using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ALLATIA.Core.FileIO.DataFile;

namespace ALLATIA.Core.FileIO.DataFile
{
    /// <summary>
    /// A commented header line to prefix a file.
    /// </summary>
    public class CommentLine : NumericHeaderFile
    {
        private string _Comment = "";
        public string Comment { get { return _Comment; } set { _Comment = value; } }

        /**
         * Constructor with a filename. If a file with this name exists, it will be loaded.
         */
        public CommentLine(string filename) : base(filename)
        {
        }

        /*
         * copy-constructor - initialize the comments as a NumericHeaderFile
         */
        public CommentLine( NumericHeaderFile rhs ) : base( rhs ) { }

        /**
		 * Reads the config file. The first line holds the comment, the second line
		 * the number of data lines. The rest of the lines are passed to readData().
		 * 
		 * @throws Exception
		 */
        protected override void Read()
        {
            // Layout: a quoted comment on line 1, the count on line 2, data from line 3.
            if (string.IsNullOrWhiteSpace(_Filename) || !File.Exists(_Filename))
            {
                return;
            }

            string[] data = File.ReadAllLines(_Filename);

            // At least two lines are needed: comment and count.
            if (data.Count() < 2)
                throw new Exception("No data in the file");

            _Comment = data[0];
            // One quote is stripped from each end if present, which matches the quotes WriteExtra
            // adds.
            if (_Comment.EndsWith("\"")) _Comment = _Comment.Remove(_Comment.Length - 1);
            if (_Comment.StartsWith("\"")) _Comment = _Comment.Remove(0, 1);

            string l = data[1].Trim();   // Second line for header
            if (!ALLATIA.Util.StringUtil.IsNumeric(l))
            {
                throw new Exception("Invalid file format.  The second line must contain the number of data lines in the file.");
            }

            // Skip the comment line and the data-line count line
            List<string> lines = new List<string>();
            for ( int i=2; i<data.Count(); i++ )
            {
                lines.Add(data[i]);
            }
            ReadData(lines);// Read the actual data
        }

        // Override to add the extra lines to the beginning of the file.
        protected override void WriteExtra(StringBuilder sb)
        {
            sb.AppendLine("\"" + _Comment + "\"");
        }
    }
}
