using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Allatia.Tests.Grids
{
    using ALLATIA.Core.CPE;
    using ALLATIA.Core.CPE.Group;
    using ALLATIA.Core.Flattened;
    using DravoRo;
    using SyleRa.Grid_Stuff;

    public class DetailsGridTests
    {
        [Fact]
        public void AnEditedCpeIsWrittenBackToTheCpeFile()
        {
            string file = Path.Combine(DialogRunner.TempDir(), "cpes.xml");
            XmlDocument doc = new XmlDocument();
            XmlElement cpes = doc.CreateElement("CPEs");
            doc.AppendChild(doc.CreateElement("Talvania")).AppendChild(cpes);
            for (int i = 1; i <= 2; i++)
            {
                CustomerTerminalData cpe = new CustomerTerminalData();
                cpe.TerminalSerialNo_ = "CPE" + i;
                cpe.CustomerTerminalText_ = "customer " + i;
                cpe.MakeUnique();
                cpe.WriteXML(cpes);
            }
            doc.Save(file);
            if (!CPEInfoFlattened.CPETypeNames.Contains("Rooftop"))
            {
                CPEInfoFlattened.CPETypeNames.Add("Rooftop");
            }
            XmlElement groups = new XmlDocument().CreateElement("Groups");
            new CPEGroups().WriteXML(groups);

            ALLATIADetailsGridDlg dlg = new CPEDetailsGridDlg(file, new[] { "" }, new string[0], -1);
            dlg.GroupsXML = groups.InnerXml;
            DialogRunner.Run(dlg, () =>
            {
                ALLATIA_Grid grid = DialogRunner.Find<ALLATIA_Grid>(dlg, "m_DetailsGrid");
                grid.Rows[1].Cells["Text"].Value = "edited";
                DialogRunner.Find<Button>(dlg, "m_BtnOK").PerformClick();
            });

            Assert.Equal(file, dlg.UpdatedXML());
            XmlDocument written = new XmlDocument();
            written.Load(file);
            XmlNodeList rows = written.SelectNodes("/Talvania/CPEs/CPEData");
            Assert.Equal(2, rows.Count);
            Assert.Equal("customer 1", rows[0].Attributes["customerterminaltext_"].Value);
            Assert.Equal("edited", rows[1].Attributes["customerterminaltext_"].Value);
        }
    }
}
