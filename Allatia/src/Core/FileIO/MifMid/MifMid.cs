using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace ALLATIA.Core.FileIO.MifMid
{
    ///  ***************************************************************
    /// 
    ///   ABOUT MID and MIF FILES
    ///   from http://resources.arcgis.com/en/help/main/10.1/index.html#//005z00000023000000
    /// 
    ///   There are two files for every MapInfo interchange file:
    /// 
    ///    * MID, or MapInfo attribute data file, contains attribute data for mapping objects. It is a simple comma-delimited file.
    ///    * MIF, or MapInfo interchange file, contains information about the geographic contents of the data. The information is in the form of MapInfo's MapBasic commands (i.e. drawing ovals and text) condensed to text that other GIS programs can read.
    /// 
    ///  Both of the files share the same name.
    /// 
    ///  ****************************************************************

    /// <summary>
    /// Creates MID and MIF files.  File extensions attached in code.
    /// 
    /// Create a new instance, pass in the file path to the instancmee.
    /// 1) Call AddColumn() one or more times to determine the layout of the .MID file, which will contain attributes of the graphical elements.
    /// 2) Call AddLine(), AddPoint(), etc to add graphical elements.
    /// 3) Then call AddData() for as many lines of attributes as you need.
    /// 4) Finally, call Write() to write the two files, the .MIF and .MID.
    /// 
    /// If you wish to view additional settings/flags use enums (e.g. “GraphicTypes.Line”) and IntelliSense to learn more.
    /// </summary>
    public class MifMid
    {
        /// <summary>
        /// These enums are not used by any code in this class.
        /// </summary>
        public enum GraphicTypes { Point, Line, }
        public enum ColumnTypes { Char, Decimal, Integer, Logical, }

        string _baseFilename;
        Mif _Mif = new Mif();
        Mid _Mid = new Mid();

        /// <param name="filename">Filename with or without extension</param>
        public MifMid(string filename)
        {
            _baseFilename = filename;
            // Only a trailing .mif or .mid is removed, in any case, so the two files always share
            // the same base name.
            if (filename.ToLower().EndsWith(".mif") || filename.ToLower().EndsWith(".mid"))
            {
                _baseFilename = filename.Remove(filename.Length - 4);
            }

            _Mif.Filename = _baseFilename + ".MIF";
            _Mid.Filename = _baseFilename + ".MID";
        }

        /// <summary>
        /// precision is used only for Decimal columns, and length only for Char and Decimal
        /// columns.
        /// </summary>
        public void AddColumn(ColumnTypes columnType, string columnName, int length, int precision)
        {
            switch (columnType)
            {
                case ColumnTypes.Char:
                    _Mif.AddCharColumn(columnName, length);
                    break;

                case ColumnTypes.Decimal:
                    _Mif.AddDecimalColumn(columnName, length, precision);
                    break;

                case ColumnTypes.Integer:
                    _Mif.AddIntegerColumn(columnName);
                    break;

                case ColumnTypes.Logical:
                    _Mif.AddLogicalColumn(columnName);
                    break;

                default:
                    MessageBox.Show("Unknown column type.", "MIF Column type error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    break;
            }
        }

        public void AddPoint(decimal longitude, decimal latitude)
        {
            _Mif.AddPoint(longitude, latitude);
        }

        public void AddSymbol(System.Drawing.Color color, int symbol, int fontSize)
        {
            _Mif.AddSymbol(color, symbol, fontSize);
        }

        public void AddLine(
            decimal longitudeStart, decimal longitudeEnd, /* longitude = horizontal */
            decimal latitudeStart, decimal latitudeEnd,  /*   latitude = vertical  */
            int width, int pattern, System.Drawing.Color color)
        {
            _Mif.AddLine(longitudeStart, longitudeEnd, latitudeStart, latitudeEnd, width, pattern, color);
        }

        public void AddLine(
            decimal longitudeStart, decimal longitudeEnd, /* longitude = vertical */
            decimal latitudeStart, decimal latitudeEnd,   /* latitude  = horizontal */
            int width, int pattern, int color)
        {
            _Mif.AddLine(longitudeStart, longitudeEnd, latitudeStart, latitudeEnd, width, pattern, color);
        }

        public void AddData(string lineOfData)
        {
            _Mid.AddData(lineOfData);
        }

        /// <summary>
        /// converts a width in MM to a MIF pen width
        /// </summary>
        public static int GetMifPenfromMM(double mmWide)
        {
            // Widths below 1.75 mm map to pen widths 1 to 7. For example, 1.0 mm gives (int)4.8 =
            // 4.
            if (mmWide < 1.75)
            {
                return (int)(1.0 + (mmWide * 3.8));
            }
            else
            {
                // Larger widths are offset by 10, so 2.0 mm gives 10 + (int)7.64 = 17.
                return 10 + (int)(0.5 + 3.57 * mmWide);
            }
        }

        public void Write()
        {
            // The MIF file is written first. If that write throws, no MID file is written.
            _Mif.Write();
            _Mid.Write();
        }

        public void Read()
        {
            MessageBox.Show("MifMid.Read is not implemented yet.");
        }
    }
}
