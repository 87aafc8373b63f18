/*
 * Turns traced ray paths into a KML document for map viewers. Convert loads the ray cache and
 * takes the first site's paths. It builds a transverse Mercator projection centred on that site
 * and packs each ray's power and points into RayPath objects under a single RcvrRayPath.
 * SaveToKMLFile then writes one Placemark line per ray, turning each point back into longitude and
 * latitude through the same projection. Line colours come from colorMap: CreateKMLStyleSection
 * writes a Style per entry and WriteKMLStyleBasedOnPwr picks one by power, so both read the same
 * map, and Convert must set theProjection and rcvrRayPathList before SaveToKMLFile runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using ALLATIA.Util;
using allatia.geoMap.projections;
using ALLATIA.Core.FileIO.Rays;
using static ALLATIA.Core.FileIO.Export.Remcom.PathsToKML;
using allatia.geoMap;
using ALLATIA.Core.ALLATIAColor;
using System.Drawing;

namespace ALLATIA.Core.FileIO.Export
{
    public class RaysToKML
    {
        /// <summary>
        /// Set by Convert and reused by SaveToKMLFile to turn projected points back into latitude
        /// and longitude, so both calls must use this same instance.
        /// </summary>
        allatia.geoMap.Projection theProjection;
        /// <summary>
        /// Filled by Convert with a single receiver group, numbered 1, and then written out by
        /// SaveToKMLFile as one KML Folder per group.
        /// </summary>
        List<RcvrRayPath> rcvrRayPathList;
        ALLATIAColorMap colorMap;

        public RaysToKML()
        {
            // A fresh instance starts with the six-entry default map, so style ids exist even if
            // SetColorMap or CreateColorMap is never called.
            colorMap = DefaultColorMap();
        }

        /// <summary>
        /// Both names must be non-empty, or a message box is shown and nothing is written. The data
        /// is loaded from the project's cache rays.dat, and pathsSourceFile appears only in the
        /// checks and in the message text. An exception thrown while loading or writing ends the
        /// call without a message.
        /// </summary>
        public void Convert(string pathsSourceFile, string kmlOutputFile, bool clampToGround)
        {
            if (pathsSourceFile == null || pathsSourceFile.Length == 0)
            {
                MessageBox.Show("Source file name is blank!", "Error: Filename");
                return;
            }
            if (kmlOutputFile == null || kmlOutputFile.Length == 0)
            {
                MessageBox.Show("Output KML file name is blank!", "Error: Filename");
                return;
            }

            try
            {
                RayPoints rayPathsFile = new RayPoints(DataPath.GetProjectDir() + @"cache\rays.dat");

                rayPathsFile.Load();
                if (rayPathsFile.SitePaths.Count == 0)
                { MessageBox.Show("File \"" + pathsSourceFile + "\" no ray paths found!"); return; }
                else
                {
                    // Only the first site is read. Its reference point becomes the projection
                    // origin, so ray points are interpreted relative to that site.
                    double siteLat = rayPathsFile.SitePaths[0].ReferenceCoordinates.Latitude;
                    double siteLong = rayPathsFile.SitePaths[0].ReferenceCoordinates.Longitude;
                    theProjection = getTransverseMercatorProjection(siteLong, siteLat);
                    double siteX, siteY;
                    theProjection.latDLngD2xy(siteLat, siteLong, out siteX, out siteY);
                    // Decides which polarization's power density each ray carries: horizontal when
                    // the flag is set, vertical otherwise.
                    bool useHPower = rayPathsFile.SitePaths[0].SiteInfo.UseHorzPower;
                    rcvrRayPathList = new List<RcvrRayPath>();
                    List<RayPath> rayPathList = new List<RayPath>();
                    double recPwrdBW = 0;
                    int rcvPtNum = 1;

                    foreach (ALLATIA.Core.FileIO.Rays.RayPath rp in rayPathsFile.SitePaths[0].RayPathList)
                    {
                        double pwrdBmWm2 = rp.ImpulsePoint.HorizontalDBmW_m2;
                        if (!useHPower) { pwrdBmWm2 = rp.ImpulsePoint.VerticalDBmW_m2; }

                        // Despite the name, this list holds each ray point's x and y offsets from
                        // the site in projection units plus its z. These are converted to latitude
                        // and longitude only when written.
                        List<XYZDbl> latLngZList = new List<XYZDbl>();
                        for (int i = 0; i < rp.RayList.Count; i++)
                        {
                            XYZDbl xyzDbl = new XYZDbl(rp.RayList[i].X, rp.RayList[i].Y, rp.RayList[i].Z);
                            latLngZList.Add(xyzDbl);
                        }
                        RayPath allatiaRayPath = new RayPath(pwrdBmWm2, latLngZList);
                        rayPathList.Add(allatiaRayPath);
                    }
                    // The group's own power stays 0 and only the per-ray powers are written, so
                    // the receiver number 1 appears in every Folder and Placemark name.
                    RcvrRayPath rcvrRayPath = new RcvrRayPath(recPwrdBW, rcvPtNum, rayPathList);
                    rcvrRayPathList.Add(rcvrRayPath);
                    SaveToKMLFile(kmlOutputFile, siteX, siteY, clampToGround);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// xOrigin and yOrigin are the site's projected coordinates. Adding them to each stored
        /// offset gives absolute projected points, which theProjection inverts.
        /// </summary>
        void SaveToKMLFile(string kmlFileName, double xOrigin, double yOrigin, bool clampToGround)
        {
            StreamWriter outfile = new StreamWriter(kmlFileName);
            outfile.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            outfile.WriteLine("<kml xmlns=\"http://www.opengis.net/kml/2.2\">");
            outfile.WriteLine("<Document>");
            outfile.WriteLine("<name>Rays.tmp file</name>");
            outfile.WriteLine("<description>Read from file: " + kmlFileName + "</description>");
            outfile.WriteLine("<Style id=\"defaultStyle\">");
            outfile.WriteLine("<LineStyle>");
            // KML colours are aabbggrr hex, so 7f gives half-transparent lines and polygons in
            // this unused-by-default style.
            outfile.WriteLine("<color>7f00ffff</color>");
            outfile.WriteLine("<width>2</width>");
            outfile.WriteLine("</LineStyle>");
            outfile.WriteLine("<PolyStyle>");
            outfile.WriteLine("<color>7f00ff00</color>");
            outfile.WriteLine("</PolyStyle>");
            outfile.WriteLine("</Style>");
            // Colour-map styles must be declared before any Placemark refers to them through
            // styleUrl.
            CreateKMLStyleSection(outfile);
            foreach (RcvrRayPath rayPath in rcvrRayPathList)
            {
                outfile.WriteLine("<Folder>");
                outfile.WriteLine("<name>Site#" + rayPath.rxPtNum + "</name>");
                outfile.WriteLine("<description></description>");

                int rayCount = 0; double lat = 0, lon = 0, r, z;
                foreach (RayPath rp in rayPath.rayPathList)
                {
                    outfile.WriteLine("<Placemark>");
                    outfile.WriteLine("<name>RcvrPtNumAndRayNum" + rayPath.rxPtNum + "_" + rayCount++ + "</name>");
                    outfile.WriteLine("<description>Power Density: " + rp.rcvPwr + " dBmW/m2</description>");
                    WriteKMLStyleBasedOnPwr(outfile, rp.rcvPwr);
                    outfile.WriteLine("<LineString>");
                    outfile.WriteLine("<extrude>0</extrude>");
                    outfile.WriteLine("<tessellate>0</tessellate>");

                    // absolute places points at the stored z as altitude, while clampToGround
                    // drapes the line on the terrain and ignores z.
                    if (!clampToGround) { outfile.WriteLine("<altitudeMode>absolute</altitudeMode>"); }
                    else { outfile.WriteLine("<altitudeMode>clampToGround</altitudeMode>"); }

                    outfile.Write("<coordinates> ");
                    foreach (XYZDbl xyzDbl in rp.latLngZList)
                    {
                        r = xyzDbl.x + xOrigin;
                        z = xyzDbl.y + yOrigin;
                        theProjection.xy2LatDLngD(r, z, ref lat, ref lon);
                        // KML wants longitude before latitude. The invariant culture keeps the
                        // decimal point a dot on any system locale.
                        outfile.WriteLine(lon.ToString("F8", System.Globalization.CultureInfo.InvariantCulture) + "," + lat.ToString("F8", System.Globalization.CultureInfo.InvariantCulture) + "," + xyzDbl.z.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                    }
                    outfile.WriteLine("</coordinates>");
                    outfile.WriteLine("</LineString>");
                    outfile.WriteLine("</Placemark>");
                }
                outfile.WriteLine("</Folder>");
            }
            outfile.WriteLine("</Document>");
            outfile.WriteLine("</kml>");
            outfile.Close();
        }

        /// <summary>
        /// Writes one Style per colour-map entry, with the entry's Value as its id, for example
        /// "-65". In maps of three or more entries, the last entry is named LastColorMapStyle so it
        /// can serve as the fallback in WriteKMLStyleBasedOnPwr.
        /// </summary>
        void CreateKMLStyleSection(StreamWriter sw)
        {
            int colorCount = colorMap.Count() - 1;
            for (int i = 0; i < colorMap.Count(); i++)
            {
                ALLATIAColorMapEntry colorEntry = colorMap.get(i);
                if (i > 1 && i == colorCount)
                { sw.WriteLine("<Style id=\"" + "LastColorMapStyle" + "\">"); }
                else
                { sw.WriteLine("<Style id=\"" + colorEntry.Value + "\">"); }
                sw.WriteLine("<LineStyle>");
                // KML colour strings run alpha, blue, green, red, so the bytes are written in
                // reverse RGB order with FF for full opacity.
                string colorInHexStr = "FF" + colorEntry.Color.B.ToString("X2") + colorEntry.Color.G.ToString("X2") + colorEntry.Color.R.ToString("X2");
                sw.WriteLine("<color>" + colorInHexStr + "</color>");
                sw.WriteLine("<width>2</width>");
                sw.WriteLine("</LineStyle>");
                sw.WriteLine("<PolyStyle>");
                sw.WriteLine("<color>" + colorInHexStr + "</color>");
                sw.WriteLine("</PolyStyle>");
                sw.WriteLine("</Style>");
            }
        }

        /// <summary>
        /// Entries are scanned in order, excluding the last, and the first whose Value is below
        /// rcvPwr wins. With the default map (-65, -75, ..., -115), a power of -80 fails against
        /// -65 and -75 and then matches -85, giving #-85. A power of -110 matches none of the first
        /// five and falls back to LastColorMapStyle.
        /// </summary>
        void WriteKMLStyleBasedOnPwr(StreamWriter sw, double rcvPwr)
        {
            string styleStr = "LastColorMapStyle";
            int colorCount = colorMap.Count() - 1;
            for (int i = 0; i < colorCount; i++)
            {
                ALLATIAColorMapEntry colorEntry = colorMap.get(i);
                if (rcvPwr > colorEntry.Value)
                { styleStr = colorEntry.Value.ToString(); break; }
            }
            sw.WriteLine("<styleUrl>#" + styleStr + "</styleUrl>");
        }

        /// <summary>
        /// Returns null unless all of the first three strings parse as doubles with the current
        /// culture. The array must hold at least three elements.
        /// </summary>
        XYZDbl GetXYZFromString(string[] cartesianPts)
        {
            XYZDbl xyzDbl = null;
            double x = (double)-1;
            if (Double.TryParse(cartesianPts[0], out x))
            {
                double y = (double)-1;
                if (Double.TryParse(cartesianPts[1], out y))
                {
                    double z = (double)-1;
                    if (Double.TryParse(cartesianPts[2], out z))
                    { xyzDbl = new XYZDbl(x, y, z); }
                }
            }
            return xyzDbl;
        }


        /// <summary>
        /// Builds six opaque entries, from red through orange, yellow, lime and cyan to blue. Entry
        /// n gets value -65 - 10n, giving -65, -75, -85, -95, -105 and -115. The result also
        /// replaces the colorMap field.
        /// </summary>
        public ALLATIAColorMap DefaultColorMap()
        {
            int defColorCount = 6;
            int defColValInc = 10;
            double startVal = -65;
            // ORing this mask into each ARGB value forces full opacity whatever alpha the source
            // colour had.
            int alpha = unchecked((int)0xff000000);
            colorMap = new ALLATIAColorMap();
            while (colorMap.Count() < defColorCount)
            {
                ALLATIAColorMapEntry newCMEntry = new ALLATIAColorMapEntry();
                if (colorMap.Count() == 0)
                { newCMEntry.Color = System.Drawing.Color.FromArgb(System.Drawing.Color.Red.ToArgb() | alpha); }
                if (colorMap.Count() == 1)
                { newCMEntry.Color = System.Drawing.Color.FromArgb(System.Drawing.Color.FromArgb(255, 128, 0).ToArgb() | alpha); }//Orange
                if (colorMap.Count() == 2)
                { newCMEntry.Color = System.Drawing.Color.FromArgb(System.Drawing.Color.Yellow.ToArgb() | alpha); }
                if (colorMap.Count() == 3)
                { newCMEntry.Color = System.Drawing.Color.FromArgb(System.Drawing.Color.Lime.ToArgb() | alpha); }
                if (colorMap.Count() == 4)
                { newCMEntry.Color = System.Drawing.Color.FromArgb(System.Drawing.Color.Cyan.ToArgb() | alpha); }
                if (colorMap.Count() == 5)
                { newCMEntry.Color = System.Drawing.Color.FromArgb(System.Drawing.Color.Blue.ToArgb() | alpha); }

                // Count is read before the add, so the first entry gets startVal and each later
                // one is 10 lower.
                newCMEntry.Value = startVal - colorMap.Count() * defColValInc;
                colorMap.add(newCMEntry);
            }
            return colorMap;
        }

        /// <summary>
        /// Builds colorCount opaque entries with values max, max - incValue, and so on, fading from
        /// pure red towards grey-cyan. For colorCount 4 the step is 63, giving (255,0,0),
        /// (192,63,63), (129,126,126) and (66,189,189). A colorCount of 0 throws
        /// DivideByZeroException. The result also replaces colorMap.
        /// </summary>
        public ALLATIAColorMap CreateColorMap(int colorCount, int incValue, double min, double max)
        {
            int alpha = unchecked((int)0xff000000);
            colorMap = new ALLATIAColorMap();
            int g = 0;
            int r = 255;
            int colIncForGreenAndRed = 255 / colorCount; ;
            while (colorMap.Count() < colorCount)
            {
                ALLATIAColorMapEntry newCMEntry = new ALLATIAColorMapEntry();
                newCMEntry.Color = System.Drawing.Color.FromArgb(System.Drawing.Color.FromArgb(r, g, g).ToArgb() | alpha);
                newCMEntry.Value = max - colorMap.Count() * incValue;
                colorMap.add(newCMEntry);
                g = g + colIncForGreenAndRed;
                r = r - colIncForGreenAndRed;
                // Wraps the channels back into the 0 to 255 range if repeated steps overshoot.
                if (g > 255) { g = 1 + colIncForGreenAndRed; }
                if (r < 0) { r = 254 - colIncForGreenAndRed; }
            }
            return colorMap;
        }

        public void SetColorMap(ALLATIAColorMap aColorMap)
        {
            colorMap = aColorMap;
        }

        #region projections

        /// <summary>
        /// Centres a transverse Mercator projection on the given point, using WGS84 radii, degree
        /// units and the 0.9996 central scale factor familiar from UTM.
        /// </summary>
        public static allatia.geoMap.Projection getTransverseMercatorProjection(double originLngAng, double originLatAng)
        {
            double riso = allatia.geoMap.Spheroid.WGS84_MajorRadius_m;
            double rpol = allatia.geoMap.Spheroid.WGS84_MinorRadius_m;
            double latAng = 0.0;
            double poleRotationAngle = 0.0;
            double kfac = 0.9996;
            return new TransverseMercator(riso, rpol, kfac,
                allatia.math.AngleUnitType.angleInDegrees, originLngAng, originLatAng,
                latAng, poleRotationAngle);
        }

        public static allatia.geoMap.Projection getSinusoidalProjection(double originLngAng, double originLatAng)
        {
            double r = 6377830.272;
            double lat0 = 0.0;
            double swingRotAngle = 0.0;
            return new Sinusoidal(r, allatia.math.AngleUnitType.angleInDegrees,
                originLngAng, lat0, swingRotAngle);
        }

        #endregion
    }



    /// <summary>
    /// Groups the ray paths that arrive at one receiver point. rxPtNum is written into the KML
    /// Folder and Placemark names.
    /// </summary>
    public class RcvrRayPath
    {
        public List<RayPath> rayPathList;
        public double rcvPwr = double.MinValue;
        public int rxPtNum = -1;
        public RcvrRayPath(double rcvPwr, int rxPtNum, List<RayPath> rayPathList)
        {
            this.rcvPwr = rcvPwr;
            this.rxPtNum = rxPtNum;
            this.rayPathList = rayPathList;
        }
    }

    /// <summary>
    /// One ray: its power density in dBmW/m2, which chooses the line style, and its points as
    /// projected offsets with altitude.
    /// </summary>
    public class RayPath
    {
        public List<XYZDbl> latLngZList;
        public double rcvPwr = double.MinValue;

        public RayPath(double rcvPwr, List<XYZDbl> latLngZList)
        {
            this.rcvPwr = rcvPwr;
            this.latLngZList = latLngZList;
        }

        public RayPath()
        {
            rcvPwr = 0;
            latLngZList = new List<XYZDbl>();
        }
    }
}
