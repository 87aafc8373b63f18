/*
 * Writes links as a MIF file, one line per link coloured by its result value through the colour
 * map. BrowseAndSave settles the output name, asking with a save dialog when needed and making
 * sure the name contains .mif, then calls Export. Export defines three attribute columns, adds one
 * data row and one line per ExportData in list order, and writes the file once at the end. Any
 * failure in Export comes back as an ArgumentException carrying the original message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ALLATIA.Core.FileIO.MifMid;
using ALLATIA.Util;
using ALLATIA.Core.ALLATIAColor;

namespace ALLATIA.Core.FileIO.Export
{
    public class CPEHubLinksToMIF
    {
        /// <summary>
        /// One link: serial number, assigned server, two end points and the result that selects its
        /// colour.
        /// </summary>
        public class ExportData
        {
            public readonly double startLatitude;
            public readonly double endLatitude;
            public readonly double startLongitude;
            public readonly double endLongitude;
            public readonly double result;

            public readonly string serialNumber = "";
            public readonly string assignedServer = "";


            public ExportData(string theSerialNumber, string theAssignedServer,
                              double theStartLatitude, double theEndLatitude,
                              double theStartLongitude, double theEndLongitude,
                              double theResult)
            {
                serialNumber = theSerialNumber;
                assignedServer = theAssignedServer;
                startLatitude = theStartLatitude;
                endLatitude = theEndLatitude;
                startLongitude = theStartLongitude;
                endLongitude = theEndLongitude;
                result = theResult;
            }
            public string ToMIF()
            {
                // Fields follow the column order set in Export; the strings are quoted and the
                // result is formatted with the current culture.
                return "\"" + serialNumber + "\",\"" + assignedServer + "\"," + this.result.ToString();
            }
        }

        private List<ExportData> _ExportData;
        private ALLATIA.Core.ALLATIAColor.ALLATIAColorMap _ColorMap;
        private double _PenWidth = 1.0;
        private string _FileExt = ".mif";
        private string _FileExtFilter = "MIF Files (*.mif)|*.mif";

        public CPEHubLinksToMIF(List<ExportData> exportData, ALLATIA.Core.ALLATIAColor.ALLATIAColorMap colorMap, double penWidth)
        {
            _ExportData = exportData;
            _ColorMap = colorMap;
            _PenWidth = penWidth;
        }

        // Present the Browse window and handle exports:
        public string BrowseAndSave(string outputFile, bool bPromptUser)
        {
            // A null or empty name always forces the dialog, so Export is not reached from here
            // with an empty name.
            if (outputFile == null || outputFile.Length <= 0) bPromptUser = true;
            if (bPromptUser)
            {
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.Filter = _FileExtFilter;
                if (outputFile != null && outputFile.Trim().Length != 0)
                {
                    fileDialog.FileName = outputFile.Trim();
                }
                else
                {
                    fileDialog.InitialDirectory = DataPath.GetProjectDir();
                    fileDialog.FileName = "";
                }

                //If prompt the user fails, exit out:
                if (fileDialog.ShowDialog() != DialogResult.OK)
                {
                    // Cancelling returns an empty string and writes nothing.
                    return "";
                }

                outputFile = fileDialog.FileName;
            }
            if (outputFile != null && outputFile.Length > 0)
            {
                // Appends .mif when there is no dot, or when .mif occurs nowhere in the
                // lower-cased name: links becomes links.mif, links.txt becomes links.txt.mif, and
                // Links.MIF or a.mif.bak stay as they are.
                int position = outputFile.ToLower().LastIndexOf(".");
                if (position == -1)
                {
                    outputFile = outputFile + _FileExt;
                }
                else
                {
                    position = outputFile.ToLower().LastIndexOf(_FileExt);
                    if (position == -1)
                    {
                        outputFile = outputFile + _FileExt;
                    }
                }
            }

            this.Export(outputFile);
            return outputFile;
        }

        // Export the Data:
        public void Export(string fileName)
        {
            if (fileName.Length == 0)
            {
                throw (new ArgumentException("MIF output file name: \"" + fileName + "\" not specified"));
            }

            try
            {
                // Converts the pen width once, and every line uses the same pen.
                int Pen = ALLATIA.Core.FileIO.MifMid.MifMid.GetMifPenfromMM(_PenWidth);

                ALLATIA.Core.FileIO.MifMid.MifMid mifw = new ALLATIA.Core.FileIO.MifMid.MifMid(fileName);

                mifw.AddColumn(ALLATIA.Core.FileIO.MifMid.MifMid.ColumnTypes.Char, "SerialNumber", 16, 0);  // Serial number
                mifw.AddColumn(ALLATIA.Core.FileIO.MifMid.MifMid.ColumnTypes.Char, "AssignedServer", 8, 0);        // assigned server
                mifw.AddColumn(ALLATIA.Core.FileIO.MifMid.MifMid.ColumnTypes.Decimal, "Result", 11, 2);  // result value

                foreach (ExportData ad in _ExportData)
                {
                    string dataLine = ad.ToMIF();
                    mifw.AddData(dataLine.Substring(0));
                    // The colour comes from the result value, so links with equal results share a
                    // colour.
                    System.Drawing.Color myColor = _ColorMap.GetMIFColorForValue(ad.result);
                    // Arguments go start and end longitude, then start and end latitude, grouped
                    // by coordinate rather than by point.
                    mifw.AddLine((decimal)ad.startLongitude, (decimal)ad.endLongitude, (decimal)ad.startLatitude, (decimal)ad.endLatitude, Pen, 2, myColor);
                }
                mifw.Write();
            }
            catch (Exception err)
            {
                // Only the original Message is kept; its type and stack are not.
                throw (new ArgumentException("Error writing the MIF file: " + fileName + ", " + err.Message));
            }
        }
    }
}
