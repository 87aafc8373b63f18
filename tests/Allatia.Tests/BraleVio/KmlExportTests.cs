using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ALLATIA.Core.FileIO.KML;
using ALLATIA.Core.Meters;
using BraleVio;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// Sites and a study exported to KML as the frame sends them, then read back.
    /// </summary>
    [Collection("AreaStudyDefs")]
    public class KmlExportTests
    {
        static readonly XNamespace Kml = "http://www.opengis.net/kml/2.2";

        [Fact]
        public void SitesAndStudyPointsReadBackAsPlacemarks()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bv_kml_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string sites = Path.Combine(dir, "sites.kml");
                Assert.Equal("ok", KmlExport.txSitesMapLayer("<TxSites outputName='" + sites + "' projectName='P'>"
                    + "<Site name='North' latitude='45.52' longitude='-122.68'/><Site name='South' latitude='45.40' longitude='-122.61'/></TxSites>"));
                List<TowerLocation> back = new TowerLocations { Key = "Name" }.GetTowerLocations(sites);
                Assert.Equal(new[] { "North", "South" }, back.Select(t => t.Id));
                Assert.Equal(45.52, back[0].Lat, 6);
                Assert.Equal(-122.61, back[1].Lon, 6);

                string study = Path.Combine(dir, "study.kmz");
                Assert.Equal("ok", KmlExport.multipointStudyMapLayer("<Study outputName='" + study + "'><Pt id='7' lat='45.5' lng='-122.6'/><Pt id='8' lat='45.6' lng='-122.7'/></Study>"));
                using (var zip = System.IO.Compression.ZipFile.OpenRead(study))
                    Assert.Equal(2, XDocument.Load(zip.GetEntry("doc.kml").Open()).Descendants(Kml + "Point").Count());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LinkLayersWriteLinesAndAMissingOutputNameIsAnError()
        {
            string kml = Path.Combine(Path.GetTempPath(), "bv_links_" + Guid.NewGuid().ToString("N") + ".kml");
            try
            {
                Assert.Equal("ok", KmlExport.linksMapLayer("<Links outputName='" + kml + "'><Link name='A-B'><End lat='45.5' lng='-122.6'/><End lat='45.6' lng='-122.7'/></Link></Links>"));
                XElement line = XDocument.Load(kml).Descendants(Kml + "LineString").Single();
                Assert.Equal("-122.6,45.5 -122.7,45.6", line.Element(Kml + "coordinates").Value);
                Assert.Empty(XDocument.Load(kml).Descendants(Kml + "Point"));
            }
            finally
            {
                File.Delete(kml);
            }
            Assert.Equal("error", KmlExport.txSitesMapLayer("<TxSites><Site latitude='1' longitude='2'/></TxSites>"));
        }

        [Fact]
        public void StudyLayerWritesTheGridCellsOfEachLevelInItsColour()
        {
            string dir = Allatia.Tests.Hybrid.MxxFiles.NewDir();
            try
            {
                // 5 x 3 cells of 0.5 km about 40N 75W: -60, -63, ... from the south-west cell, the last without result.
                string mxx = Allatia.Tests.Hybrid.MxxFiles.Write(dir, "s.mxx", "SiteA", c => c == 14 ? (double?)null : -60 - 3 * c);
                string kml = Path.Combine(dir, "s.kml");
                Assert.Equal("ok", KmlExport.mxx("<AreaStudyLayer projectName='P' mxxFileName='" + mxx + "' outputName='" + kml + "'><ColorMap size='2'>"
                    + "<ColorMapEntry val='-70' r='255' g='0' b='0'/><ColorMapEntry val='-80' r='0' g='255' b='0'/></ColorMap></AreaStudyLayer>"));

                List<XElement> bands = XDocument.Load(kml).Descendants(Kml + "Placemark").ToList();
                Assert.Equal(new[] { "-70", "-80" }, bands.Select(b => b.Element(Kml + "name").Value));
                Assert.Equal(new[] { "ff0000ff", "ff00ff00" }, bands.Select(b => b.Descendants(Kml + "color").Single().Value));
                // -60..-69 reach -70, -72..-78 reach -80; the cells below -80 are left out.
                Assert.Equal(new[] { 4, 3 }, bands.Select(b => b.Descendants(Kml + "Polygon").Count()));
                double[][] corners = bands[0].Descendants(Kml + "coordinates").First().Value.Split(' ')
                    .Select(p => p.Split(',').Select(double.Parse).ToArray()).ToArray();
                double dLat = 0.5 / allatia.mxxHeader.MxxHeader.KM_PER_DEGREE, dLng = dLat / Math.Cos((40 - dLat) * Math.PI / 180);
                Assert.Equal(-75 - 2.5 * dLng, corners[0][0], 9);
                Assert.Equal(40 - 1.5 * dLat, corners[0][1], 9);
                Assert.Equal(-75 - 1.5 * dLng, corners[2][0], 9);
                Assert.Equal(40 - 0.5 * dLat, corners[2][1], 9);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
