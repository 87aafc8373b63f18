using System;
using System.IO;
using BraleVio;
using Xunit;

namespace Allatia.Tests.BraleVio
{
    /// <summary>
    /// CSV export of the frame's cache XML and import back, through ImportExporter.Run as the
    /// frame sends it.
    /// </summary>
    public class ImportExporterTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "bv_csv_" + Guid.NewGuid().ToString("N"));

        public ImportExporterTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "cache"));
            File.WriteAllText(Path.Combine(_dir, "template.xml"),
                "<ReportColumnModels>" +
                "<Column ColumnID=\"/Site/@name\" ColumnName=\"name\" OutputColumnName=\"Site Name\" rootID=\"Site\" xpath=\"/Site/@name\"/>" +
                "<Column ColumnID=\"/Site/@lat\" ColumnName=\"lat\" OutputColumnName=\"Latitude\" rootID=\"Site\" xpath=\"/Site/@lat\"/>" +
                "</ReportColumnModels>");
            File.WriteAllText(Path.Combine(_dir, "cache", "a.xml"),
                "<Sites><Site name=\"North, Hill\" lat=\"45.51\"/><Site name=\"Say &quot;hi&quot;\" lat=\"45.49\"/></Sites>");
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private string Command(string element, string file, string cache, string template = "template.xml")
        {
            return "<SendCommand handle=\"0\" command=\"csv\"><" + element + " csv-template=\"" + Path.Combine(_dir, template)
                + "\" filename=\"" + file + "\" cache-file=\"" + cache + "\"/></SendCommand>";
        }

        [Fact]
        public void ExportsCacheToCsvAndImportsItBack()
        {
            string csv = Path.Combine(_dir, "sites.csv");
            string reply = ImportExporter.Run(Command("CsvExport", csv, Path.Combine(_dir, "cache")));
            Assert.Contains("command=\"ok\"", reply);
            Assert.Equal(new[] { "Site Name,Latitude", "\"North, Hill\",45.51", "\"Say \"\"hi\"\"\",45.49" },
                File.ReadAllLines(csv));

            string imported = Path.Combine(_dir, "imported.xml");
            Assert.Contains("command=\"ok\"", ImportExporter.Run(Command("CsvImport", csv, imported)));
            Assert.Equal("<data>\n<Site name=\"North, Hill\" lat=\"45.51\" /><Site name=\"Say &quot;hi&quot;\" lat=\"45.49\" /></data>",
                File.ReadAllText(imported).Replace("\r\n", "\n").TrimEnd());
        }

        [Fact]
        public void ImportOfMoreThanAHundredRowsKeepsEveryRow()
        {
            // The import reads the file in chunks of 100 lines; only the first has the header.
            string csv = Path.Combine(_dir, "many.csv");
            var lines = new System.Collections.Generic.List<string> { "Site Name,Latitude" };
            for (int i = 0; i < 250; i++)
            {
                lines.Add("S" + i + ",45." + i);
            }
            File.WriteAllLines(csv, lines);

            string imported = Path.Combine(_dir, "many.xml");
            Assert.Contains("command=\"ok\"", ImportExporter.Run(Command("CsvImport", csv, imported)));
            var doc = new System.Xml.XmlDocument();
            doc.Load(imported);
            System.Xml.XmlNodeList sites = doc.SelectNodes("/data/Site");
            Assert.Equal(250, sites.Count);
            Assert.Equal("S100", ((System.Xml.XmlElement)sites[100]).GetAttribute("name"));
            Assert.Equal("S249", ((System.Xml.XmlElement)sites[249]).GetAttribute("name"));
        }

        [Fact]
        public void ImportFillsAnElementColumn()
        {
            File.WriteAllText(Path.Combine(_dir, "element.xml"),
                "<ReportColumnModels>" +
                "<Column ColumnID=\"/Site/@name\" ColumnName=\"name\" OutputColumnName=\"Site Name\" rootID=\"Site\" xpath=\"/Site/@name\"/>" +
                "<Column ColumnID=\"/Site/Owner\" ColumnName=\"owner\" OutputColumnName=\"Owner\" rootID=\"Site\" xpath=\"/Site/Owner\"/>" +
                "</ReportColumnModels>");
            string csv = Path.Combine(_dir, "owners.csv");
            File.WriteAllLines(csv, new[] { "Site Name,Owner", "North,City" });

            string imported = Path.Combine(_dir, "owners.xml");
            Assert.Contains("command=\"ok\"", ImportExporter.Run(Command("CsvImport", csv, imported, "element.xml")));
            Assert.Equal("<data>\n<Site name=\"North\"><Owner>City</Owner></Site></data>",
                File.ReadAllText(imported).Replace("\r\n", "\n").TrimEnd());
        }

        [Fact]
        public void MissingTemplateAnswersEmpty()
        {
            Assert.Equal("", ImportExporter.Run(Command("CsvExport", Path.Combine(_dir, "x.csv"), Path.Combine(_dir, "cache"), "missing.xml")));
            Assert.False(File.Exists(Path.Combine(_dir, "x.csv")));
        }
    }
}
