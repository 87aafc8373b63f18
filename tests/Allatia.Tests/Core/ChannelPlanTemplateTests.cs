using System.Collections.Generic;
using System.IO;
using ALLATIA.Core.Channels;
using Xunit;

namespace Allatia.Tests.Core
{
    /// <summary>
    /// Version 3 channel plan templates (.cpt): header, rows, writing and the errors of a broken file.
    /// </summary>
    public class ChannelPlanTemplateTests
    {
        const string Header = "version 3 cpt ALLATIA channel plan template file";

        static string WriteCpt(params string[] lines)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cpt");
            File.WriteAllLines(file, lines);
            return file;
        }

        static List<IChannelPlanTemplateRow> ReadRows(string file)
        {
            IChannelPlanTemplate template = new ChannelPlanTemplateFactory().ChannelMaker(file);
            return template.GetFileRows(file, template.GetFileHeader(file));
        }

        [Fact]
        public void Version3RowsReadAndWriteBack()
        {
            string file = WriteCpt(Header, "total number of channels listed = 2",
                "101, D, 870.5, 0.2, 1, 2, 9.6, 12.0, 201, north sector",
                "201, U, 825.5, 0.2, 3, 4, 9.6, 10.5, -1, ");

            List<IChannelPlanTemplateRow> rows = ReadRows(file);
            Assert.Equal(2, rows.Count);
            ChannelPlanTemplateRowVersion3 first = (ChannelPlanTemplateRowVersion3)rows[0];
            Assert.Equal(101, first.ChannelNumber);
            Assert.Equal(ChannelPlanTemplateRowVersion3.ChannelUseEnum.DOWNLINK, first.ChannelUse);
            Assert.Equal(870.5, first.CenterFrequency);
            Assert.Equal(201, first.PairedUplink);
            Assert.Equal("north sector", first.Notes);
            Assert.Equal(ChannelPlanTemplateRowVersion3.ChannelUseEnum.UPLINK, ((ChannelPlanTemplateRowVersion3)rows[1]).ChannelUse);

            IChannelPlanTemplate template = new ChannelPlanTemplateFactory().ChannelMaker(file);
            string copy = file + ".copy.cpt";
            template.WriteFile(copy, template.GetFileHeader(file), rows);
            List<IChannelPlanTemplateRow> again = ReadRows(copy);
            Assert.Equal(2, again.Count);
            Assert.Equal(10.5, ((ChannelPlanTemplateRowVersion3)again[1]).CINRatio);
            Assert.Equal(-1, ((ChannelPlanTemplateRowVersion3)again[1]).PairedUplink);
        }

        [Fact]
        public void Version3RowsWrittenUnderACommaDecimalCultureReadBack()
        {
            string file = WriteCpt(Header, "total number of channels listed = 1",
                "101, D, 870.5, 0.2, 1, 2, 9.6, 12.0, 201, north sector");
            IChannelPlanTemplate template = new ChannelPlanTemplateFactory().ChannelMaker(file);
            string copy = file + ".copy.cpt";
            System.Globalization.CultureInfo saved = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                template.WriteFile(copy, template.GetFileHeader(file), ReadRows(file));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = saved;
            }

            ChannelPlanTemplateRowVersion3 row = (ChannelPlanTemplateRowVersion3)ReadRows(copy)[0];
            Assert.Equal(870.5, row.CenterFrequency);
            Assert.Equal(12.0, row.CINRatio);
        }

        [Theory]
        [InlineData("total number of channels listed = 2", "101, D, 870.5, 0.2, 1, 2, 9.6, 12.0, 201, a")] // a row missing
        [InlineData("total number of channels listed = 1", "101, X, 870.5, 0.2, 1, 2, 9.6, 12.0, 201, a")] // unknown channel use
        [InlineData("total number of channels listed = 1", "101, D, 870.5, 0.2, 1, 2, 9.6, 12.0")]          // columns missing
        public void BrokenRowsAreReportedAsVerifyErrors(string count, string row)
        {
            CPTException e = Assert.Throws<CPTException>(() => ReadRows(WriteCpt(Header, count, row)));
            Assert.Equal(CPTExceptionEnum.VerifyCPTFileError, e.ExceptionType);
        }

        [Fact]
        public void HeaderWithoutCountIsCorrupt()
        {
            string file = WriteCpt(Header, "total number of channels listed 2", "101, D, 870.5, 0.2, 1, 2, 9.6, 12.0, 201, a");
            IChannelPlanTemplate template = new ChannelPlanTemplateFactory().ChannelMaker(file);
            Assert.Equal(CPTExceptionEnum.VersionLinesCorrupt, Assert.Throws<CPTException>(() => template.GetFileHeader(file)).ExceptionType);
        }
    }
}
