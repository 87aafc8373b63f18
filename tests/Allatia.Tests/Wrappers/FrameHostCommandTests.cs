using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Allatia.Tests.Wrappers
{
    using ALLATIA.Util;

    /// <summary>
    /// S3 as a new user starts it: FrameHost.exe's commands on a common folder
    /// that is still empty, with a project made for the test.
    /// </summary>
    [Collection("AreaStudyDefs")]
    public class FrameHostCommandTests : IDisposable
    {
        readonly string _Saved = DataPath.CommonDir;
        readonly string _Dir = Grids.DialogRunner.TempDir();

        public FrameHostCommandTests()
        {
            DataPath.CommonDir = Path.Combine(_Dir, "common");
        }

        public void Dispose()
        {
            DataPath.CommonDir = _Saved;
            DataPath.SetProjectDir("");
            Directory.Delete(_Dir, true);
        }

        /// <summary>FrameHost.exe started with the arguments; the steps run on its dialog of type T once it is up. Returns what it printed, with the message boxes it showed.</summary>
        static string FrameHost<T>(Action<T> steps, params string[] args) where T : Form
        {
            List<string> messages = new List<string>();
            string output = Grids.DialogRunner.RunCommand(args, messages, steps == null ? new Action<T>[0] : new[] { steps });
            return output + string.Concat(messages.Select(m => "message box: " + m + "\n"));
        }

        /// <summary>The project: two sites and a 5.8 GHz free-space link between them (project.lnx.xml).</summary>
        string LinkProject()
        {
            DataPath.SetProjectDir(_Dir);
            ALLATIA.Core.Link.LinkInfo link = new ALLATIA.Core.Link.LinkInfo();
            link.First.ID = "TXA"; link.First.Latitude = 40.00; link.First.Longitude = -105.00;
            link.Second.ID = "RXB"; link.Second.Latitude = 40.05; link.Second.Longitude = -104.92;
            foreach (ALLATIA.Core.Link.LinkSiteInfo site in new[] { link.First, link.Second })
            {
                site.Frequency = 5800; site.PropagationGroup = 1; site.StudyPointSpacing = 0.1;
            }
            link.SetForwardFocused(true);
            File.WriteAllText(Path.Combine(_Dir, "project.lnx.xml"), "<LinkList>" + new ALLATIA.Core.Link.LinkInfoList { link }.WriteXML(false) + "</LinkList>");
            ALLATIA.Core.PropModel.PropModel freeSpace = new ALLATIA.Core.PropModel.PropModel();
            freeSpace.MethodName = "Free space";
            File.WriteAllText(Path.Combine(_Dir, "project.std.xml"), "<StandardData>" + new ALLATIA.Core.PropModel.PropModels { freeSpace }.WriteXML() + "</StandardData>");
            return _Dir;
        }

        [Fact]
        public void AmodCheckWritesTheGlobalTableOnItsFirstRun()
        {
            Assert.Equal("checked", FrameHost<Form>(null, "amod-check", _Dir).Trim());
            Assert.StartsWith("\"Global Table\",16,16", File.ReadAllText(DataPath.GetALLATIAConfigDir() + "Library Data/Equipment/Adaptive Modulation Tables/Global Table.amod"));
        }

        [Fact]
        public void ANewProjectIsLoadedWithTheRunningVersionAndSaved()
        {
            Assert.Equal("loaded False, version 9.0.0.0, saved True", FrameHost<Form>(null, "project-load", _Dir, "9", "0", "0", "0").Trim());
            Assert.Contains("\"Major\":9", File.ReadAllText(Path.Combine(_Dir, "Project.json")));
        }

        [Fact]
        public void AProjectFileThatFailsToLoadIsNotWrittenOver()
        {
            string json = Path.Combine(_Dir, "Project.json");
            File.WriteAllText(json, "{\"version\":\"bogus\"}");
            Assert.EndsWith("saved False", FrameHost<Form>(null, "project-load", _Dir, "9", "0", "0", "0").Trim());
            Assert.Equal("{\"version\":\"bogus\"}", File.ReadAllText(json));
        }

        [Fact]
        public void LinkStudyOfTwoSitesOpensOnAFreshCommonFolder()
        {
            string output = FrameHost<global::BraleVio.Studies.Link.LinkStudyDialog>(dlg => dlg.Close(), "link-study", LinkProject());
            Assert.Contains("set up True", output);
            Assert.Contains("kmz True", output);
            Assert.DoesNotContain("message box", output);
        }

        [Fact]
        public void LinkDetailsGridOpensOnAFreshCommonFolder()
        {
            string output = FrameHost<DravoRo.LinkDetailsGridDlg>(dlg => dlg.DialogResult = DialogResult.Cancel, "details-grid", "link", LinkProject());
            Assert.Equal("Cancel", output.Trim());
        }

        [Fact]
        public void LinkDetailsGridRemovesTheSelectedRowsFromTheChosenGroup()
        {
            string dir = LinkProject();
            ALLATIA.Core.Link.Group.LinkGroups groups = new ALLATIA.Core.Link.Group.LinkGroups();
            ALLATIA.Core.Link.Group.LinkGroup north = new ALLATIA.Core.Link.Group.LinkGroup("North", "");
            north.AddLinkID("TXA-RXB");
            groups.Add(north);
            System.Xml.XmlElement std = new System.Xml.XmlDocument().CreateElement("StandardData");
            groups.WriteXML(std);
            File.WriteAllText(Path.Combine(dir, "project.std.xml"), File.ReadAllText(Path.Combine(dir, "project.std.xml")).Replace("</StandardData>", std.InnerXml + "</StandardData>"));

            // The group's view shows its link's two rows; removing the selected one's link empties it.
            List<int> shown = new List<int>();
            FrameHost<DravoRo.LinkDetailsGridDlg>(dlg =>
            {
                Grids.DialogRunner.Find<ListBox>(dlg, "m_LBGroups").SelectedIndex = 1;
                SyleRa.Grid_Stuff.ALLATIA_Grid grid = Grids.DialogRunner.Find<SyleRa.Grid_Stuff.ALLATIA_Grid>(dlg, "m_DetailsGrid");
                shown.Add(grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                grid.Rows[0].Cells[0].Selected = true;
                Grids.DialogRunner.Find<Button>(dlg, "m_BtnRemoveFromGroup").PerformClick();
                shown.Add(grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                // back to the master group, which still shows the link
                Grids.DialogRunner.Find<ListBox>(dlg, "m_LBGroups").SelectedIndex = 0;
                shown.Add(grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                dlg.DialogResult = DialogResult.Cancel;
            }, "details-grid", "link", dir);
            Assert.Equal(new[] { 2, 0, 2 }, shown);
        }

        [Fact]
        public void AdaptiveModulationTablesOpenOnAFreshCommonFolder()
        {
            List<string> tables = null;
            FrameHost<DravoRo.AdaptiveModulationDlg>(dlg =>
            {
                tables = Grids.DialogRunner.Find<ComboBox>(dlg, "_cmbAmodNames").Items.Cast<string>().ToList();
                dlg.DialogResult = DialogResult.Cancel;
            }, "amod");
            Assert.Equal(new[] { "Global Table" }, tables);
        }

        [Fact]
        public void QueryOfAHybridStudyMadeWithS1()
        {
            string a = Hybrid.MxxFiles.Write(_Dir, "a.mxx", "SiteA", c => -60 - c);
            string b = Hybrid.MxxFiles.Write(_Dir, "b.mxx", "SiteB", c => -74 + c);
            string best = Path.Combine(_Dir, "best.mxx");
            Assert.Equal(0, allatia.hybridDriver.tests.MainWrapper.proxyMain(new[] { _Dir, "10", best, a, b }));
            string levels = Path.Combine(_Dir, "levels.xml");
            File.WriteAllText(levels, "<ColorMapData><ColorMap><ColorMapEntry val='-65' r='0' g='255' b='0' symbol='SOLID'/><ColorMapEntry val='-70' r='255' g='255' b='0' symbol='SOLID'/><ColorMapEntry val='-75' r='255' g='0' b='0' symbol='SOLID'/></ColorMap></ColorMapData>");

            string text = null;
            FrameHost<global::BraleVio.Query.QueryDefinitionDlg>(dlg =>
            {
                Func<string, object> field = name => typeof(global::BraleVio.Query.QueryDefinitionDlg).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
                ((Button)field("_btnRun")).PerformClick();
                text = string.Concat(((ALLATIA.Core.Query.Area)field("_AreaQuery")).ToStringList());
                dlg.DialogResult = DialogResult.Cancel;
            }, "query", _Dir, "0", levels, "10", best);
            // The best of the two: 12 of the 15 cells of 0.25 km^2 are at -65 dBm or more.
            Assert.Contains("Total query area: 3.750 km^2", text);
            Assert.Contains(" >= -65.00            :    80.000%      3.000 km^2", text);
        }

        [Fact]
        public void QueryShowsItsRunButtonAboveTheResults()
        {
            string a = Hybrid.MxxFiles.Write(_Dir, "a.mxx", "SiteA", c => -60 - c);
            string levels = Path.Combine(_Dir, "levels.xml");
            File.WriteAllText(levels, "<ColorMapData><ColorMap><ColorMapEntry val='-65' r='0' g='255' b='0' symbol='SOLID'/><ColorMapEntry val='-75' r='255' g='0' b='0' symbol='SOLID'/></ColorMap></ColorMapData>");

            // The dark pixels (caption and edges) of Run Query on the screen and as the button paints itself.
            int[] dark = new int[2];
            Grids.DialogRunner.RunCommand<global::BraleVio.Query.QueryDefinitionDlg>(new[] { "query", _Dir, "0", levels, "1", a }, null,
                dlg => dlg.Refresh(), dlg => dlg.Refresh(), dlg => dlg.Refresh(), dlg =>
            {
                Button run = (Button)typeof(global::BraleVio.Query.QueryDefinitionDlg).GetField("_btnRun", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
                System.Drawing.Rectangle onScreen = run.RectangleToScreen(run.ClientRectangle);
                System.Drawing.Bitmap[] images = { new System.Drawing.Bitmap(onScreen.Width, onScreen.Height), new System.Drawing.Bitmap(onScreen.Width, onScreen.Height) };
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(images[0]))
                {
                    g.CopyFromScreen(onScreen.Location, System.Drawing.Point.Empty, onScreen.Size);
                }
                run.DrawToBitmap(images[1], new System.Drawing.Rectangle(System.Drawing.Point.Empty, onScreen.Size));
                for (int i = 0; i < 2; i++)
                    for (int x = 0; x < onScreen.Width; x++)
                        for (int y = 0; y < onScreen.Height; y++)
                            if (images[i].GetPixel(x, y).GetBrightness() < 0.5f)
                                dark[i]++;
                dlg.DialogResult = DialogResult.Cancel;
            });
            // No results control covers the button (text drawn on screen and on a bitmap differs in its edges only).
            Assert.InRange(dark[0], dark[1] * 9 / 10, dark[1] * 11 / 10);
        }
    }
}
