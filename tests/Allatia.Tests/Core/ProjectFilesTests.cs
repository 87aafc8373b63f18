using System.IO;
using System.Runtime.CompilerServices;
using ALLATIA.Core;
using ALLATIA.Core.FileIO.XML;
using ALLATIA.Core.Tx;
using ALLATIA.Util;
using Tx = ALLATIA.Core.Tx;
using Xunit;

namespace Allatia.Tests.Core
{
    /// <summary>
    /// A project's XML files and Project.json read, one Tx site changed, saved and read back.
    /// </summary>
    public class ProjectFilesTests
    {
        /// <summary>A fresh copy of the sample project of Data/Core/Project, set as the project folder.</summary>
        internal static string UseSampleProject([CallerFilePath] string source = "")
        {
            string sample = Path.Combine(Path.GetDirectoryName(source), "..", "Data", "Core", "Project");
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(sample))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            DataPath.SetProjectDir(dir);
            return dir;
        }

        [Fact]
        public void ReadsProjectChangesOneSiteSavesAndReadsItBack()
        {
            string dir = UseSampleProject();

            Assert.True(Project.Load());
            Assert.Equal(8, Project.Instance.version.Major);
            Assert.NotNull(Project.Instance.autoPlacementForMultipoint);

            Common common = new Common();
            Assert.True(common.ReadXML());
            Assert.Equal(15, common.TerrainDatabase.TerrainHeightErrorMargin);
            Assert.Equal(@"terrain\srtm", common.TerrainDatabase.Sources[0].Path);
            Assert.False(common.TerrainDatabase.Sources[1].Active);

            Standard standard = new Standard();
            Assert.True(standard.ReadXML());
            Assert.Equal("QPSK", standard.DigSysInfo.ModulationType);
            Assert.True(standard.LteAMODList.Use256_QAM);
            Assert.Equal(3, standard.LteAMODList.Count);
            Assert.Equal(60, standard.MonteCarloLTE.UE_Categories.GetPercentageForUECategory(1));

            SiteInfoList sites = new SiteInfoList();
            Assert.True(sites.ReadXML());
            Assert.Equal(2, sites.Count);
            sites[1].BaseStationInfo.Name = "River Bend East";
            sites[1].BaseStationInfo.Latitude = 44.625;
            sites.WriteXML(true);

            SiteInfoList saved = new SiteInfoList();
            Assert.True(saved.ReadXML(XMLHelper.PrepareXMLFromFile(Path.Combine(dir, "project.txcsharp.xml"), "Transmitters").OuterXml));
            Assert.Equal(2, saved.Count);
            Assert.Equal("North Hill", saved[0].BaseStationInfo.Name);
            Assert.Equal("River Bend East", saved[1].BaseStationInfo.Name);
            Assert.Equal(44.625, saved[1].BaseStationInfo.Latitude);
            Assert.Equal("RBND001", saved[1].TxInfoList[0].TxId);
            Assert.Equal(sites[1].BaseStationInfo.GetGUID(), saved[1].BaseStationInfo.GetGUID());

            Project.Instance.version = new Version(8, 3, 0, 0);
            Assert.True(Project.Instance.Save());
            Assert.True(Project.Load());
            Assert.Equal(3, Project.Instance.version.Minor);
        }
        [Fact]
        public void NextSectorIdsInABatchSkipPrefixesOtherSitesUse()
        {
            SiteInfoList sites = new SiteInfoList();
            sites.Add(new Tx.TxStudyInfo(new Tx.BaseStationInfo(), new Tx.TxInfo { TxId = "ABAB0001" }));
            sites.Add(new Tx.TxStudyInfo(new Tx.BaseStationInfo(), new Tx.TxInfo { TxId = "ZZZZ0001" }));
            string lastPrefix = "";
            foreach (string expected in new[] { "ABAA0001", "ABAC0001" })
            {
                Tx.TxStudyInfo site = new Tx.TxStudyInfo(new Tx.BaseStationInfo(), new Tx.TxInfo());
                sites.Add(site);
                site.TxInfoList[0].TxId = sites.GetNextSectorID(site, ref lastPrefix);
                Assert.Equal(expected, site.TxInfoList[0].TxId);
            }
        }

        [Fact]
        public void ProjectWithoutFilesReadsNothingAndKeepsDefaults()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            DataPath.SetProjectDir(dir);

            Assert.False(Project.Load());
            Common common = new Common();
            Assert.False(common.ReadXML());
            Assert.Equal(5, common.TerrainDatabase.Sources.Count);
            Assert.False(new Standard().ReadXML());
            SiteInfoList sites = new SiteInfoList();
            Assert.False(sites.ReadXML());
            Assert.Empty(sites);
        }

        [Fact]
        public void BrokenStandardSectionFailsTheReadButKeepsEarlierSections()
        {
            string dir = UseSampleProject();
            string std = Path.Combine(dir, "project.std.xml");
            File.WriteAllText(std, File.ReadAllText(std).Replace("use256_qam=\"True\"", "use256_qam=\"yes\""));

            Standard standard = new Standard();
            Assert.False(standard.ReadXML());
            Assert.Equal("QPSK", standard.DigSysInfo.ModulationType);
            Assert.False(ALLATIABaseObject.ReadingXML);
        }
    }
}
