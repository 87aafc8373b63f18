using System.IO;
using ALLATIA.Util;
using Xunit;

namespace Allatia.Tests.Core
{
    // Inside the namespace, so NetWrappers' global OFDMInfo placeholder does not hide it.
    using ALLATIA.Core.SystemInfo;

    /// <summary>
    /// The .amod tables behind link studies and the engine: file round trip, row order and the
    /// choice of a modulation for a C/(I+N).
    /// </summary>
    public class AdaptiveModulationTablesTests
    {
        static OFDMInfo Row(bool active, bool uplink, OFDMInfo.ModType modulation, OFDMInfo.CodingRateType rate, double cin, double mbps)
        {
            return new OFDMInfo() { Active = active, IsUplink = uplink, ModulationType = modulation, CodingRate = rate, RequiredCIN = cin, NetUserMbps = mbps };
        }

        static OFDMInfoVector SampleTable(string configDir)
        {
            OFDMInfoVector table = new OFDMInfoVector(Path.Combine(configDir, "Library Data", "Equipment", "Adaptive Modulation Tables", "Sample.amod"), "Sample");
            table.Add(Row(true, false, OFDMInfo.ModType.QAM64, OFDMInfo.CodingRateType.RATE_3_4, 24, 6));
            table.Add(Row(true, true, OFDMInfo.ModType.QPSK, OFDMInfo.CodingRateType.RATE_1_2, 8, 2));
            table.Add(Row(false, false, OFDMInfo.ModType.QAM256, OFDMInfo.CodingRateType.RATE_5_6, 30, 12));
            table.Add(Row(true, false, OFDMInfo.ModType.BPSK, OFDMInfo.CodingRateType.RATE_1_2, 5, 1));
            table.Add(Row(true, false, OFDMInfo.ModType.QAM16, OFDMInfo.CodingRateType.RATE_2_3, 12, 4));
            return table;
        }

        [Fact]
        public void SavedTableReadsBackWithDownlinkRowsFirst()
        {
            DataPath.CommonDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            SampleTable(DataPath.GetALLATIAConfigDir()).SaveTable();

            Assert.True(AdaptiveModulationTables.DoesTableExist("Sample"));
            OFDMInfoVector read = AdaptiveModulationTables.GetInfoVectorFromTableName("Sample");
            Assert.Equal("Sample", read.Tablename);
            Assert.Equal(5, read.Count);
            Assert.Equal(OFDMInfo.ModType.QAM64, read[0].ModulationType);
            Assert.Equal(OFDMInfo.CodingRateType.RATE_3_4, read[0].CodingRate);
            Assert.False(read[1].Active);
            Assert.Equal(OFDMInfo.ModType.QAM256, read[1].ModulationType);
            Assert.Equal(OFDMInfo.CodingRateType.RATE_5_6, read[1].CodingRate);
            Assert.True(read[4].IsUplink);
            Assert.Equal(8, read[4].RequiredCIN);
            Assert.Null(AdaptiveModulationTables.GetInfoVectorFromTableName("Missing"));
        }

        [Fact]
        public void OtherFilesInTheTablesFolderAreNotReadAsTables()
        {
            DataPath.CommonDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            SampleTable(DataPath.GetALLATIAConfigDir()).SaveTable();
            File.WriteAllText(Path.Combine(DataPath.GetALLATIAConfigDir(), "Library Data", "Equipment", "Adaptive Modulation Tables", "Sample.amod.bak"), "");

            Assert.Equal(new[] { "Sample" }, new AdaptiveModulationTables().TableNames());
            Assert.Equal(0, AmodTableMapper.AmodTableIndex("Sample"));
        }

        [Fact]
        public void SortingPutsDownlinkFirstByRequiredCin()
        {
            OFDMInfoVector sorted = SampleTable("").GetDataSorted();
            Assert.Equal(new double[] { 5, 12, 24, 30, 8 }, sorted.ConvertAll(r => r.RequiredCIN).ToArray());
            Assert.Equal("Sample", sorted.Tablename);
        }

        [Theory]
        [InlineData(13.0, false, 4)]   // 16QAM 2/3 needs 12
        [InlineData(40.0, false, 0)]   // best active downlink: 64QAM (the 256QAM row is off)
        [InlineData(4.0, false, 0)]    // nothing reachable: position 0
        [InlineData(9.0, true, 1)]     // uplink rows only
        public void ChoosesTheMostDemandingActiveModeTheCinReaches(double cin, bool uplink, int expected)
        {
            Assert.Equal(expected, SampleTable("").GetBestAMODPositionUsingCIN(cin, uplink));
        }
    }
}
