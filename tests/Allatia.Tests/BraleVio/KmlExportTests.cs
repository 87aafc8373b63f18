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
    /// Sites and a study exported to KML as the frame sends them, then read back (job B4).
    /// </summary>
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
    }
}
