/*
 * Reads the point placemarks of a KML file into a DataTable whose columns come from a map of names
 * to types. LoadKML fills in a default map when none has been set and builds the columns from it.
 * It then finds the kml root under one of two namespaces and lets AddPlacemarks add a row for each
 * point placemark. Column creation and row filling both walk the same map in its enumeration
 * order, which keeps each cell index aligned with its column. Key names the column that receives
 * the placemark name, and it must be set before the defaults are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Globalization;
using System.Xml.Linq;

namespace ALLATIA.Core.FileIO.KML
{
    // Read element point name and create a datarow for each point or TowerLocation.
    // Derived classes can use this to help parse KML data but organize it in their
    // own proprietary format.
    public class PlacemarkReader
    {
        Dictionary<String, Type> _KmzColumnInfo = new Dictionary<string, Type>();

        /// <summary>
        /// Replacing the map changes the table's schema. Coordinates are matched to columns whose
        /// names contain Latitude, Longitude or Elevation, and the placemark name goes to the
        /// column whose name equals Key.
        /// </summary>
        public Dictionary<String, Type> KmzColumnInfo
        {
            set { _KmzColumnInfo = value; }
        }

        public String Key { get; set; }

        /// <summary>
        /// Key becomes a dictionary key here, so a null Key throws ArgumentNullException when the
        /// defaults are built.
        /// </summary>
        void SetColumnDefaults()
        {
            _KmzColumnInfo = new Dictionary<string, Type>
            {
                { Key, System.Type.GetType("System.String") },
                { "Latitude", System.Type.GetType("System.Double") },
                { "Longitude", System.Type.GetType("System.Double") },
                { "ExtraData:Elevation", System.Type.GetType("System.Double") },
            };

        }

        /// <summary>
        /// Only placemarks with a Point element produce rows. The coordinates text is split on
        /// commas into longitude, latitude and altitude. Example: "-97.5,35.2,30" with altitudeMode
        /// relativeToGround gives Longitude -97.5, Latitude 35.2 and Elevation 30. Under the
        /// default clampToGround, the elevation keeps its starting value. An absolute altitude mode
        /// stops the whole load with an exception.
        /// </summary>
        void AddPlacemarks(IEnumerable<XElement> placemarkEles, DataTable dt, XNamespace ns)
        {
            foreach (XElement placemark in placemarkEles)
            {
                XElement nameEle = placemark.Element(ns + "name");
                String name = "";

                if (nameEle != null) { name = nameEle.Value; }

                XElement pointEle = placemark.Element(ns + "Point");
                if (pointEle != null)
                {
                    XElement altmodEle = pointEle.Element(ns + "altitudeMode");
                    String altmod = (altmodEle == null) ? "clampToGround" : altmodEle.Value;

                    if (altmod == "absolute")
                    {
                        throw new Exception("The KML file has altitude data defined as 'absolute'.  This type is not currently allowed when importing from KML.  Please update the KML file and import again.");
                    }

                    XElement coordEle = pointEle.Element(ns + "coordinates");
                    if (coordEle != null)
                    {
                        String s = coordEle.Value;
                        char[] delim = { ',' };

                        String[] tokens = s.Split(delim);

                        DataRow r = dt.NewRow();
                        int i = 0;
                        foreach (KeyValuePair<String, Type> pair in _KmzColumnInfo)
                        {
                            // Starting values
                            r[i] = "0";

                            // Each cell first gets "0", which the DataTable converts to the column
                            // type. Columns that match none of these tests keep that value, and
                            // the name column is matched by exact equality with Key.
                            if (pair.Key == this.Key)
                            {
                                r[i] = name;
                            }
                            if ((tokens.Length >= 1) && (pair.Key.Contains("Latitude")))
                            {
                                // Values are converted in the invariant culture to the column's
                                // stored type, so a token that cannot be converted throws and
                                // aborts the load.
                                r[i] = Convert.ChangeType(tokens[1], pair.Value, CultureInfo.InvariantCulture);
                            }
                            if ((tokens.Length >= 2) && (pair.Key.Contains("Longitude")))
                            {
                                r[i] = Convert.ChangeType(tokens[0], pair.Value, CultureInfo.InvariantCulture);
                            }
                            if ((tokens.Length >= 3) && (pair.Key.Contains("Elevation")) && ((altmod == "relativeToGround")))
                            {
                                r[i] = Convert.ChangeType(tokens[2], pair.Value, CultureInfo.InvariantCulture);
                            }
                            i++;
                        }
                        dt.Rows.Add(r);
                    }
                }
            }
        }

        /// <summary>
        /// kmlColNames returns the map keys in the same order as the table columns. The default map
        /// is installed only when the current map is empty, so a map set through KmzColumnInfo is
        /// used as it is.
        /// </summary>
        public DataTable LoadKML(String filename, out string[] kmlColNames)
        {
            if (_KmzColumnInfo.Count == 0)
            {
                SetColumnDefaults();
            }

            XDocument xdoc = XDocument.Load(filename);

            // For an actual google map KML file
            XNamespace ns = XNamespace.Get("http://www.opengis.net/kml/2.2");
            XElement kmlEle = xdoc.Element(ns + "kml");

            if (kmlEle == null)
            {
                ns = XNamespace.Get("http://earth.google.com/kml/2.0");
                kmlEle = xdoc.Element(ns + "kml");
            }

            if (kmlEle == null)
            {
                throw new Exception("Error reading the KML file.  Contains unknown namespace value: " + ns.NamespaceName);
            }

            DataTable dt = new DataTable();

            foreach (var pair in _KmzColumnInfo)
            {
                dt.Columns.Add(pair.Key, pair.Value);
            }

            IEnumerable<XElement> docEle = xdoc.Descendants();
            if (docEle != null)
            {
                IEnumerable<XElement> placemarkEles = docEle.Elements(ns + "Placemark");
                if (placemarkEles != null)
                {
                    AddPlacemarks(placemarkEles, dt, ns);
                }
            }

            // Copy keys to an array        
            List<String> colNames = new List<string>();
            foreach (var pair in _KmzColumnInfo) { colNames.Add(pair.Key); }
            kmlColNames = colNames.ToArray();

            return dt;
        }
    }
}
