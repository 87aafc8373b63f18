using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Allatia.Tests.Grids
{
    using ALLATIA.Core.CPE;
    using ALLATIA.Core.CPE.Group;
    using ALLATIA.Core.Flattened;
    using ALLATIA.Core.SystemInfo._1G2G3G;
    using ALLATIA.Core.Tx;
    using ALLATIA.Core.Tx.Group;
    using DravoRo;
    using SyleRa.Grid_Stuff;

    public unsafe class DetailsGridTests
    {
        [Fact]
        public void TheFramesGroupedTxGridSavesAChannelOfASector()
        {
            // The sample project's two sites, as the frame hands them to the grid, on system 1,
            // whose channel plan offers 101 and 102; both include 101.
            string dir = Core.ProjectFilesTests.UseSampleProject();
            string txFile = Path.Combine(dir, "project.tx.xml");
            File.WriteAllText(txFile, File.ReadAllText(txFile).Replace("TransmitterList", "Talvania").Replace("system=\"0\"", "system=\"1\"")
                .Replace("<ChannelSet assigned_channels=\"0\" />", "<ChannelSet assigned_channels=\"1\"><chan num=\"101\" /></ChannelSet>"));
            File.WriteAllLines(Path.Combine(dir, "plan.cpt"), new[] { "version 3 cpt ALLATIA channel plan template file", "total number of channels listed = 2",
                "101, D, 870.5, 0.2, 1, 2, 9.6, 12.0, -1, a", "102, D, 870.7, 0.2, 1, 2, 9.6, 12.0, -1, b" });
            XmlDocument std = new XmlDocument();
            XmlNode stdRoot = std.AppendChild(std.CreateElement("StandardData"));
            SystemTypeInfos systems = new SystemTypeInfos(false);
            systems.List[0].ChannelPlanTemplate.ChannelPlanTemplateFilename = Path.Combine(dir, "plan.cpt");
            systems.WriteXML(stdRoot.AppendChild(std.CreateElement("FirstGenSystem")));
            TxGroups groups = new TxGroups();
            groups.Add(new TxGroup("North", ""));
            groups.WriteXML(stdRoot);
            std.Save(Path.Combine(dir, "project.std.xml"));

            string[] shown = null;
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += (s, e) =>
            {
                SectorChannelDetailsGridDlg dlg = Application.OpenForms.OfType<SectorChannelDetailsGridDlg>().FirstOrDefault();
                if (dlg == null)
                {
                    return;
                }
                timer.Stop();
                ALLATIA_Grid grid = DialogRunner.Find<ALLATIA_Grid>(dlg, "m_DetailsGrid");
                shown = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["SiteID"].Value + " " + r.Cells["IncludeChannel1"].Value).ToArray();
                grid.Rows[1].Cells["IncludeChannel1"].Value = "102";
                DialogRunner.Find<Button>(dlg, "m_BtnOK").PerformClick();
            };
            timer.Start();
            Assert.Equal(DialogResult.OK, (DialogResult)Module1.ShowTxDetailsGridWithGroups(null, null, null, null, null, -1, null, null));

            Assert.Equal(new[] { "North Hill 101", "River Bend 101" }, shown);
            SiteInfoList saved = new SiteInfoList();
            Assert.True(saved.ReadXML());
            Assert.Equal(new short[] { 101 }, ((TxInfo)saved[0].TxInfoList[0]).ChannelInfo.ChannelSet);
            Assert.Equal(new short[] { 102 }, ((TxInfo)saved[1].TxInfoList[0]).ChannelInfo.ChannelSet);
        }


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
