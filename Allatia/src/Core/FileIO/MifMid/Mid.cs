using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ALLATIA.Core.FileIO.MifMid
{
    /// <summary>
    /// MID (MapInfo Data Interchange) File - http://resources.esri.com/help/9.3/arcgisdesktop/com/GUID-5E216C29-09F3-4063-B9E3-DB789500DD94.htm
    /// 
    /// These files contain attribute data for mapping objects, in a comma delimitted format.
    /// 
    /// Measurement data is in string format, so we need to pass that in.
    /// </summary>
    sealed class Mid
    {
        /// <summary>
        /// Each entry becomes one line of the file, written in the order it was added. These lines
        /// should line up one-to-one with the graphic objects in the matching MIF file.
        /// </summary>
        List<string> _data = new List<string>();

        public string Filename
        {
            get
            {
                return _filename;
            }
            set
            {
                _filename = value;
                // The extension test ignores case, so "a.mid" stays as it is and "a" becomes
                // "a.MID".
                if (!_filename.ToLower().EndsWith(".mid"))
                    _filename += ".MID";
            }
        }
        string _filename;

        public void AddData(string lineOfData)
        {
            _data.Add(lineOfData);
        }

        public void Write()
        {
            // Code page 0 is the system's default ANSI code page.
            System.IO.File.WriteAllLines(_filename, _data.ToArray(), Encoding.GetEncoding(0));
        }

        public void Read()
        {
            MessageBox.Show("Mid.Read is not implemented yet.");
        }
    }
}
