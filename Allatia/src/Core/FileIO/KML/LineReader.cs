/*
 * Loads line and polygon coordinates from a KML file into two lists supplied by the caller.
 * ReadKMLPolygonFile clears the lists, checks that the file exists and calls LoadData. LoadData
 * finds the kml root under one of two namespaces and passes every Placemark to ReadPlacemarks.
 * That method picks each placemark's LineString or Polygon outer ring, collects the coordinates
 * text and turns it into points with SplitCoordinates. Line strings and inner rings go to the line
 * list, and outer rings go to the polygon list. Failures show a message box and return false
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Xml.Linq;
using System.Windows.Forms;
using ALLATIA.Geo.LatLng;

namespace ALLATIA.Core.FileIO.KML
{
    public class LineReader
    {
        string[] SplitOpts = { ",", " ", "\n", "\t", "\r" };
        string[] SplitSpace = { " " };
        string[] FccContourSplit = { ">" };

        /// <summary>
        /// Parses a KML coordinates string into points. Tuples are separated by spaces, and the
        /// values within each tuple by commas or whitespace. Values are read as longitude, latitude
        /// and optional height in the invariant culture. Example: "-97.5,35.2 -97.6,35.3,120" gives
        /// (lon -97.5, lat 35.2, height 0) and (lon -97.6, lat 35.3, height 120). A tuple with
        /// fewer than two values is skipped. A value that fails to parse becomes 0, because
        /// TryParse sets its output to 0 on failure.
        /// </summary>
        List<LatLngHeightLabelPt> SplitCoordinates(String coordLine)
        {
            // Text that mentions "degrees azimuth" yields null rather than an empty list, and the
            // caller then adds nothing for it.
            if (coordLine.Contains("degrees azimuth"))
            {
                return null;
            }

            String[] lines = coordLine.Split(SplitSpace, StringSplitOptions.RemoveEmptyEntries);
            Double dtemp = 0.0;
            List<LatLngHeightLabelPt> coords = new List<LatLngHeightLabelPt>();
            String[] vals;
            int nvals;
            for (int i = 0; i < lines.Count(); i++)
            {
                vals = lines[i].Split(SplitOpts, StringSplitOptions.RemoveEmptyEntries);
                nvals = vals.Count();
                if (nvals >= 2)
                {
                    LatLngHeightLabelPt pt = new LatLngHeightLabelPt();
                    Double.TryParse(vals[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dtemp);
                    pt.longitude = dtemp;
                    Double.TryParse(vals[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dtemp);
                    pt.latitude = dtemp;
                    pt.height = 0.0;
                    if (nvals > 2)
                    {
                        Double.TryParse(vals[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dtemp);
                        pt.height = dtemp;
                    }
                    coords.Add(pt);
                }
            }

            return coords;
        }

        /// <summary>
        /// For each placemark, a LineString is searched for first, inside a MultiGeometry if one
        /// exists, or else directly under the placemark. If there is none, a Polygon is searched
        /// for, and its outerBoundaryIs LinearRing becomes the geometry. bIsLine stays true unless
        /// an outer ring is found. A Polygon without outerBoundaryIs therefore has its coordinates
        /// looked up directly under the Polygon, and they land in the line list.
        /// </summary>
        void ReadPlacemarks(IEnumerable<XElement> placemarkEles
            , XNamespace ns
            , List<List<LatLngHeightLabelPt>> polygons, List<List<LatLngHeightLabelPt>> lines)
        {
            foreach (XElement placemark in placemarkEles)
            {
                Boolean bIsLine = true;

                XElement nameEle = placemark.Element(ns + "name");
                if (nameEle != null) { String name = nameEle.Value; }

                StringBuilder sb = new StringBuilder();
                XElement coordEle = null;
                XElement innerCoordEle = null;
                XElement earthEle = placemark.Element(ns + "MultiGeometry"); // merged earth data comes as a MultiGeometry
                XElement geoEle = earthEle != null
                                    ? earthEle.Element(ns + "LineString")
                                    : placemark.Element(ns + "LineString");

                // Try search for a polygon instead of a line string
                if (geoEle == null)
                {
                    geoEle = earthEle != null
                                    ? earthEle.Element(ns + "Polygon")
                                    : placemark.Element(ns + "Polygon");
                    if (geoEle == null)
                    {
                        // When a MultiGeometry exists but holds no Polygon, this falls back to a
                        // Polygon directly under the placemark.
                        geoEle = placemark.Element(ns + "Polygon");
                    }
                    if (geoEle != null)
                    {
                        XElement pgon = geoEle;
                        XElement outerEle = geoEle.Element(ns + "outerBoundaryIs");
                        if (outerEle != null)
                        {
                            geoEle = outerEle.Element(ns + "LinearRing");
                            bIsLine = false;
                            if (pgon != null)
                            {
                                XElement innerpgon = pgon.Element(ns + "innerBoundaryIs");
                                if (innerpgon != null)
                                {
                                    innerCoordEle = innerpgon.Element(ns + "LinearRing");
                                }
                            }
                        }
                    }
                }

                if (geoEle != null)
                {
                    coordEle = geoEle.Element(ns + "coordinates");
                }

                if (coordEle != null)
                {
                    foreach (var node in coordEle.Nodes())
                    {
                        if (node.NodeType != System.Xml.XmlNodeType.Comment)
                        {
                            // Every non-comment child node is appended in order, so coordinate
                            // text that XML comments split apart is joined back together before
                            // parsing.
                            sb.Append(node.ToString());
                        }
                    }

                    List<LatLngHeightLabelPt> pts = SplitCoordinates(sb.ToString());
                    if (pts != null)
                    {
                        if (bIsLine)
                        {
                            lines.Add(pts);
                        }
                        else
                        {
                            polygons.Add(pts);
                        }
                        // The builder is cleared so the inner ring's text does not repeat the
                        // outer coordinates. The inner ring is read only when the outer ring
                        // produced points.
                        sb.Clear();
                        if (innerCoordEle != null)
                        {
                            coordEle = innerCoordEle.Element(ns + "coordinates");
                            if (coordEle != null)
                            {
                                foreach (var node in coordEle.Nodes())
                                {
                                    if (node.NodeType != System.Xml.XmlNodeType.Comment)
                                    {
                                        sb.Append(node.ToString());
                                    }
                                }
                                List<LatLngHeightLabelPt> innerpts = SplitCoordinates(sb.ToString());
                                if (innerpts != null)
                                {
                                    // An inner ring is added to the line list, so the polygon list
                                    // keeps only outer rings; only the first inner ring is read.
                                    lines.Add(innerpts);
                                }
                            }
                        }
                    }
                }
            }
        }

        void LoadData(String filename
            , List<List<LatLngHeightLabelPt>> polygons, List<List<LatLngHeightLabelPt>> lines)
        {
            var xdoc = XDocument.Load(filename);

            // For an actual google map KML file
            XNamespace ns = XNamespace.Get("http://www.opengis.net/kml/2.2");
            // The namespace that matches is used for every element lookup afterwards. A root in
            // neither namespace throws, and ReadKMLPolygonFile turns that into a false return.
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

            // Placemark children of every element in the document are gathered, so placemarks
            // nested at any depth under Document or Folder elements are found. Each is found once,
            // since an element has a single parent.
            IEnumerable<XElement> docEle = xdoc.Descendants();
            if (docEle != null)
            {
                IEnumerable<XElement> placemarkEles = docEle.Elements(ns + "Placemark");

                ReadPlacemarks(placemarkEles, ns, polygons, lines);
            }
        }

        public bool ReadKMLPolygonFile(String fileName
            , List<List<LatLngHeightLabelPt>> polygons, List<List<LatLngHeightLabelPt>> lines)
        {
            // Both lists are cleared first, so results from an earlier call never mix in. A
            // failure partway through LoadData can still leave the points read before the error.
            polygons.Clear();
            lines.Clear();

            // check for a file with this name.
            if (!System.IO.File.Exists(fileName))
            {
                MessageBox.Show("File does not exist.");
                return false;
            }

            try
            {
                LoadData(fileName, polygons, lines);
            }
            catch (System.Exception)
            {
                MessageBox.Show("File not KML format. Failed to read.");
                return false;
            }
            return true;
        }
    }
}
