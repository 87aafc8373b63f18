using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Allatia.Tests.Grids
{
    using ALLATIA.Core.CPE;
    using ALLATIA.Core.Studies;
    using DravoRo.CPE;

    public class CpeTypeTests
    {
        private static CPETypeDlg Dialog(params CPEType[] types)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement top = doc.CreateElement("CPETypes");
            foreach (CPEType type in types)
            {
                type.WriteXML(top);
            }
            CPETypeDlg dlg = new CPETypeDlg(true, UplinkIX.TemperatureType.STANDARD);
            dlg.CPETypeXML = top.OuterXml;
            dlg.LinkTemplateNames = new List<string> { "Link template" };
            return dlg;
        }

        private static List<string> Names(string cpeTypesXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(cpeTypesXml);
            List<string> names = new List<string>();
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                names.Add(node.Attributes["name"].Value);
            }
            return names;
        }

        [Fact]
        public void OkReturnsTheEditedTypesAsXml()
        {
            CPEType rooftop = new CPEType();
            rooftop.Name = "Rooftop";
            CPEType indoor = new CPEType();
            indoor.Name = "Indoor";
            CPETypeDlg dlg = Dialog(rooftop, indoor);
            DialogResult result = DialogRunner.Run(dlg, () =>
            {
                DialogRunner.Find<TextBox>(dlg, "_txtTypeName").Text = "Rooftop 2m";
                DialogRunner.Find<Button>(dlg, "_btnOK").PerformClick();
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new List<string> { "Rooftop 2m", "Indoor" }, Names(dlg.CPETypeXML));
        }

        [Fact]
        public void AMissingAntennaPatternFileIsReportedAndNothingIsReturned()
        {
            CPEType rooftop = new CPEType();
            rooftop.Name = "Rooftop";
            rooftop.UseAntennaFile = true;
            rooftop.AntennaPatternFilename = Path.Combine(DialogRunner.TempDir(), "missing.pat");
            CPETypeDlg dlg = Dialog(rooftop);
            string given = dlg.CPETypeXML;
            List<string> messages = new List<string>();
            DialogRunner.Run(dlg, () =>
            {
                DialogRunner.Find<Button>(dlg, "_btnOK").PerformClick();
                dlg.Close();
            }, messages);

            Assert.Contains(messages, m => m.Contains("for CPE Type 'Rooftop' does not exist"));
            Assert.Equal(given, dlg.CPETypeXML);
        }
    }
}
