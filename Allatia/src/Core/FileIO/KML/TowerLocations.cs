/*
 * Turns the point placemarks of a KML file into tower locations and writes them as a towers CSV
 * file. GetTowerLocations reads the table built by LoadKML and takes each row's Latitude,
 * Longitude and Key columns. ToCSV writes a fixed first line, then one line per tower with the two
 * supplied default heights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using ALLATIA.Core.Meters;

namespace ALLATIA.Core.FileIO.KML
{
    public class TowerLocations : PlacemarkReader
    {
        /// <summary>
        /// Latitude and Longitude are read by exact column name, so the column map must contain
        /// both. Values go through ToString and Double.TryParse in the current culture, and a
        /// failed parse leaves 0.
        /// </summary>
        public List<TowerLocation> GetTowerLocations(String filename)
        {
            String[] kmlColNames = null;
            List<TowerLocation> towerLocations = new List<TowerLocation>();
            DataTable dt = LoadKML(filename, out kmlColNames);
            foreach (DataRow row in dt.Rows)
            {
                Double lat = 0.0, lon = 0.0;
                String s = row["Latitude"].ToString();
                Double.TryParse(s, out lat);

                s = row["Longitude"].ToString();
                Double.TryParse(s, out lon);

                TowerLocation tl =
                    new TowerLocation
                    {
                        Id = row[this.Key].ToString(),
                        Lat = lat,
                        Lon = lon
                    };
                towerLocations.Add(tl);
            }
            return towerLocations;
        }

        /// <summary>
        /// Returns false only when the user declines to overwrite an existing file; errors from
        /// reading the KML propagate. Example: a tower at longitude -97.5, latitude 35.2 with
        /// heights 30 and 20 gives "-97.5,35.2,30,20, " followed by the id as ToCsvString formats
        /// it.
        /// </summary>
        public Boolean ToCSV(String kmlFilename, String csvFilename
            , Double defaultOverallHeight
            , Double defaultMountingHeight)
        {

            if (File.Exists(csvFilename))
            {
                DialogResult result = MessageBox.Show("The CSV file '" + csvFilename + "' already exists.  Would you like to overwrite it?"
                                                        , "CSV File Warning"
                                                        , MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                {
                    return false;
                }
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder("ALLATIA ASCII towers/utility poles file v1.00");
            List<TowerLocation> tower_locations = GetTowerLocations(kmlFilename);
            foreach (TowerLocation tl in tower_locations)
            {
                // The line break goes before each tower line, so the file ends without a trailing
                // newline.
                sb.AppendLine();
                string sId = ALLATIA.Util.CSV.ToCsvString(tl.Id);
                string sLine = tl.Lon.ToString(CultureInfo.InvariantCulture) + "," + tl.Lat.ToString(CultureInfo.InvariantCulture) + "," + defaultOverallHeight.ToString(CultureInfo.InvariantCulture) + "," + defaultMountingHeight.ToString(CultureInfo.InvariantCulture) + ", " + sId;
                sb.Append(sLine);
            }
            File.WriteAllText(csvFilename, sb.ToString());
            return true;
        }
    }
}
