/*
 * Converts a KML polygon file into a BNA text file of outer rings, then loads that file back as a
 * ServiceBoundaryFile with its bounds set up.
 */
using ALLATIA.Geo.LatLng;
using System;
using System.Collections.Generic;
using System.Text;

namespace ALLATIA.Core.FileIO.KML
{
    public class FileConv
    {
        public static ServiceBoundaryFile GimmeBNA(string kmlPolygonFile, string bnaOutputFile)
        {
            // The extension test ignores case, so ".KML" passes. Any other file returns null,
            // while a KML file with no polygon throws.
            if (!kmlPolygonFile.ToLower().EndsWith(".kml"))
            {
                return null;
            }
            List<List<LatLngHeightLabelPt>> outerPtsList = new List<List<LatLngHeightLabelPt>>();
            List<List<LatLngHeightLabelPt>> innerPtsList = new List<List<LatLngHeightLabelPt>>();
            LineReader reader = new LineReader();
            reader.ReadKMLPolygonFile(kmlPolygonFile, outerPtsList, innerPtsList);

            if(outerPtsList.Count == 0)
            {
                throw new Exception("Error in file " + kmlPolygonFile + ": Query KML File does not contain a Polygon.");
            }

            StringBuilder sb = new StringBuilder();
            for (int polygonIdx = 0; polygonIdx < outerPtsList.Count; ++polygonIdx)
            {
                int ptsCnt = outerPtsList[polygonIdx].Count;
                // Each polygon starts with a header ending in its point count, e.g. ",5" for five
                // points, followed by one "longitude, latitude" line per point.
                sb.AppendLine("\"*ALLATIA_Polygon*\",\"\"," + ptsCnt);
                for (int i = 0; i < ptsCnt; ++i)
                {
                    // Fifteen fixed decimals in the invariant culture keep '.' as the decimal mark
                    // whatever the user's locale.
                    sb.AppendLine(outerPtsList[polygonIdx][i].longitude.ToString("F15", System.Globalization.CultureInfo.InvariantCulture) + ", " + outerPtsList[polygonIdx][i].latitude.ToString("F15", System.Globalization.CultureInfo.InvariantCulture));
                }
            }

            // Only outer rings are written; the inner ring lists are filled by the reader but not
            // used here. Any existing file at bnaOutputFile is overwritten.
            System.IO.File.WriteAllText(bnaOutputFile, sb.ToString());            

            // Load the bna file
            ServiceBoundaryFile servPolygon = new ServiceBoundaryFile(bnaOutputFile);

            servPolygon.SetupBounds();

            return servPolygon;
        }
    }
}
