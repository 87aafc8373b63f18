using System;
using System.IO;
using allatia.areaStudy;
using allatia.areaStudy.codecs;
using Xunit;

namespace Allatia.Tests.Hybrid
{
    [Collection("AreaStudyDefs")]
    public class AreaStudyDefsTests
    {
        static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void LookupFindsStandardAndAnnexDefinitions()
        {
            string asd = Path.Combine(MxxFiles.NewDir(), "my.asd");
            File.WriteAllText(asd, "AREA_STUDY_DEFS_V100\n# comment\n\n7|Own study|Ratio|dB;dB;dB|BER|0.5|0\n");

            Assert.Equal(new[] { "p", "10" }, AreaStudyDefs.initViaCommandLineArgs(new[] { "p", "-a", asd, "10" }));
            AreaStudyDefs defs = AreaStudyDefs.getInstance();
            Assert.Null(defs[1]);
            Assert.Equal("Own study", defs[7].Label);
            Assert.Equal("BER", defs[7].Properties);
            Assert.Equal(1.5, defs[7].CodecDouble.decode(3));
            Assert.Null(defs[10]);
            Assert.False(defs.hasAsdId(10));

            AreaStudyDefs.InitializeHybridASDs(BaseDir);
            Assert.Equal(2, defs[10].NumOfArgs);
            Assert.Equal(3, defs[12].NumOfArgs);
            Assert.True(defs.hasAsdId(10));
            Assert.Null(defs[13]);
        }

        [Fact]
        public void CodecsDecodeValuesAndClasses()
        {
            AreaStudyDefs.initialize(null);
            var shadow = AreaStudyDefs.getInstance()[5];
            Assert.True(shadow.isDiscreteDataType());
            Assert.Equal("Shadow", shadow.CodecString.decode(-1));
            Assert.Equal("7", shadow.CodecString.decode(7));

            CodecBaseDouble dbm = AreaStudyDefs.getInstance()[1].CodecDouble;
            Assert.Equal(-725, dbm.encode(-72.46));
            Assert.Equal(-72.5, dbm.decode(-725), 6);
            Assert.True(double.IsNaN(dbm.decode(dbm.encode(double.NaN))));
        }

        [Fact]
        public void AnnexMustExistAndHoldOnlyHybridIds()
        {
            AreaStudyDefs.initialize(null);
            string dir = MxxFiles.NewDir();
            Assert.False(AreaStudyDefsAnnex.directoryContainsAnnexFile(dir));
            Assert.Throws<FileNotFoundException>(() => AreaStudyDefs.getInstance().requireAsdAnnexInHybridDir(dir));

            File.WriteAllText(Path.Combine(dir, Consts.ASD_ANNEX_FILE_NAME),
                "AREA_STUDY_DEFS_ANNEX_V100\n20|Not hybrid|Ratio|dB;dB;dB||0.1|2\n");
            Assert.Throws<FormatException>(() => AreaStudyDefs.getInstance().requireAsdAnnexInHybridDir(dir));
            Assert.Null(AreaStudyDefs.getInstance()[20]);
        }
    }
}
