using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;
using allatia.mxxData;
using allatia.mxxHeader;

namespace allatia.kml
{
    public enum MapLayerType
    {
        LAYER_MXX,
        LAYER_CT,
        LAYER_LINKS,
        LAYER_FRESNEL,
        LAYER_TXSITES,
        LAYER_MESH_LINK,
        LAYER_MESH_ROUTE,
        LAYER_ROUTE_STUDY,
        LAYER_MULTIPOINT_STUDY,
        LAYER_GEOGRAPHIC_CONTOUR,
        LAYER_ADVANCED_MESH_METER,
        LAYER_ADVANCED_MESH_LINK,
        LAYER_CT_HUB_LINK,
        LAYER_TOWER,
    }

    /// <summary>
    /// Writes a map layer, sent as XML, to KML (or KMZ when the output name ends in .kmz). The
    /// root element names the file in its outputName attribute. Every element carrying
    /// latitude/longitude (or lat/lng) attributes becomes a point placemark; in the layers of
    /// links, routes and contours an element whose children are two or more such points becomes
    /// one line instead. A point's pathY is its altitude (metres above sea level), and an element's
    /// colour attribute (AABBGGRR: defaultColorAsArgbHex, linkColor, PathColor, FresnelColor)
    /// colours it and what it holds. The mxx layer, &lt;AreaStudyLayer mxxFileName="..."&gt; with a
    /// &lt;ColorMap&gt; of &lt;ColorMapEntry val r g b/&gt; levels, writes the study grid. With
    /// promptUser="true" the user picks the file, outputName proposed.
    /// </summary>
    public static class ExportMapLayer
    {
        public static string Export(MapLayerType layer, string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlElement root = doc.DocumentElement;
            string output = root.GetAttribute("outputName");
            if (root.GetAttribute("promptUser") == "true")
            {
                using (var dlg = new System.Windows.Forms.SaveFileDialog { Filter = "KMZ (*.kmz)|*.kmz|KML (*.kml)|*.kml", FileName = output })
                {
                    if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return "cancel";
                    output = dlg.FileName;
                }
            }
            if (output.Length == 0)
                throw new ArgumentException("the layer message names no outputName");
            var sb = new StringBuilder();
            sb.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            sb.AppendLine("<kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document>");
            sb.AppendLine("<name>" + Escape(root.GetAttribute("projectName").Length > 0 ? root.GetAttribute("projectName") + " " + layer : layer.ToString()) + "</name>");
            Write(root, sb, IsLineLayer(layer), null);
            if (layer == MapLayerType.LAYER_MXX)
                WriteMxx(root, sb);
            sb.AppendLine("</Document></kml>");
            if (output.EndsWith(".kmz", StringComparison.OrdinalIgnoreCase))
            {
                using (var zip = new ZipArchive(File.Create(output), ZipArchiveMode.Create))
                using (var w = new StreamWriter(zip.CreateEntry("doc.kml").Open(), new UTF8Encoding(false)))
                    w.Write(sb.ToString());
            }
            else
                File.WriteAllText(output, sb.ToString(), new UTF8Encoding(false));
            return "ok";
        }

        private static bool TryPoint(XmlElement e, out string coords)
        {
            string lat = e.GetAttribute("latitude"), lng = e.GetAttribute("longitude");
            if (lat.Length == 0) { lat = e.GetAttribute("lat"); lng = e.GetAttribute("lng"); }
            coords = null;
            double la, ln;
            if (!double.TryParse(lat, NumberStyles.Float, CultureInfo.InvariantCulture, out la) || !double.TryParse(lng, NumberStyles.Float, CultureInfo.InvariantCulture, out ln))
                return false;
            coords = Coords(ln, la);
            double y;
            if (double.TryParse(e.GetAttribute("pathY"), NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                coords += "," + y.ToString("R", CultureInfo.InvariantCulture);
            return true;
        }

        private static string NameOf(XmlElement e)
        {
            foreach (string a in new[] { "name", "PathTitle", "FresnelTitle", "title", "id" })
                if (e.GetAttribute(a).Length > 0)
                    return e.GetAttribute(a);
            return e.Name;
        }

        /// <summary>Sites, terminals, towers, meters and study points are points; the other layers are lines.</summary>
        private static bool IsLineLayer(MapLayerType layer)
        {
            return layer != MapLayerType.LAYER_MXX && layer != MapLayerType.LAYER_CT && layer != MapLayerType.LAYER_TXSITES
                && layer != MapLayerType.LAYER_MULTIPOINT_STUDY && layer != MapLayerType.LAYER_ADVANCED_MESH_METER && layer != MapLayerType.LAYER_TOWER;
        }

        private static void Write(XmlElement e, StringBuilder sb, bool lines, string color)
        {
            string coords;
            color = e.Attributes.OfType<XmlAttribute>().Where(a => a.Name.Contains("Color")).Select(a => a.Value).FirstOrDefault() ?? color;
            var pts = e.ChildNodes.OfType<XmlElement>().Select(c => TryPoint(c, out coords) ? coords : null).Where(c => c != null).ToList();
            if (lines && pts.Count >= 2 && pts.Count == e.ChildNodes.OfType<XmlElement>().Count())
            {
                sb.AppendLine("<Placemark><name>" + Escape(NameOf(e)) + "</name>" + Style("LineStyle", color) + "<LineString>" + (pts[0].Count(ch => ch == ',') == 2 ? "<altitudeMode>absolute</altitudeMode>" : "<tessellate>1</tessellate>")
                    + "<coordinates>" + string.Join(" ", pts) + "</coordinates></LineString></Placemark>");
                return;
            }
            if (TryPoint(e, out coords))
                sb.AppendLine("<Placemark><name>" + Escape(NameOf(e)) + "</name>" + Style("IconStyle", color) + "<Point><coordinates>" + coords + "</coordinates></Point></Placemark>");
            foreach (XmlElement c in e.ChildNodes.OfType<XmlElement>())
                Write(c, sb, lines, color);
        }

        private static string Coords(double lng, double lat)
        {
            return lng.ToString("R", CultureInfo.InvariantCulture) + "," + lat.ToString("R", CultureInfo.InvariantCulture);
        }

        private static string Style(string kind, string color)
        {
            return color == null ? "" : "<Style><" + kind + "><color>" + Escape(color) + "</color></" + kind + "></Style>";
        }

        /// <summary>
        /// The grid of the layer's mxx file, one placemark a ColorMapEntry: the cells whose first value
        /// reaches its val and no earlier entry's (the frame sends the levels from the highest), as squares
        /// filled in its r, g, b. Cells without a result or below every level are left out.
        /// </summary>
        private static void WriteMxx(XmlElement root, StringBuilder sb)
        {
            var header = new MxxHeader(root.GetAttribute("mxxFileName"));
            MxxValueDecodedOut[] cells = header.getMxxValueDecodedOutGrid();
            var levels = root.GetElementsByTagName("ColorMapEntry").OfType<XmlElement>().ToList();
            var bands = levels.Select(l => new StringBuilder()).ToList();
            double dLat = header.GridSpacing / MxxHeader.KM_PER_DEGREE;
            for (int c = 0; c < cells.Length; c++)
            {
                int band = cells[c] == null ? -1 : levels.FindIndex(l => cells[c].v1 >= double.Parse(l.GetAttribute("val"), CultureInfo.InvariantCulture));
                if (band < 0)
                    continue;
                double lat = header.CenterLat + (c / header.NumInRow - header.Ny) * dLat;
                double dLng = dLat / Math.Cos(lat * Math.PI / 180);
                double lng = header.CenterLng + (c % header.NumInRow - header.Nx) * dLng;
                string sw = Coords(lng - dLng / 2, lat - dLat / 2), se = Coords(lng + dLng / 2, lat - dLat / 2), ne = Coords(lng + dLng / 2, lat + dLat / 2), nw = Coords(lng - dLng / 2, lat + dLat / 2);
                bands[band].Append("<Polygon><outerBoundaryIs><LinearRing><coordinates>" + string.Join(" ", sw, se, ne, nw, sw) + "</coordinates></LinearRing></outerBoundaryIs></Polygon>");
            }
            for (int i = 0; i < levels.Count; i++)
                if (bands[i].Length > 0)
                    sb.AppendLine("<Placemark><name>" + Escape(levels[i].GetAttribute("val")) + "</name>" + Style("PolyStyle", "ff" + string.Concat(new[] { "b", "g", "r" }.Select(k => byte.Parse(levels[i].GetAttribute(k)).ToString("x2"))))
                        + "<MultiGeometry>" + bands[i] + "</MultiGeometry></Placemark>");
        }

        private static string Escape(string s)
        {
            return System.Security.SecurityElement.Escape(s);
        }
    }
}
