using System.Collections.Generic;
using System.Xml;
using ALLATIA.Core;
using ALLATIA.Core.Layers;
using ALLATIA.Core.MonteCarlo;
using ALLATIA.Core.PropModel;
using Xunit;

namespace Allatia.Tests.Util
{
    public class ALLATIABaseObjectTests
    {
        [Fact]
        public void SlopeInterceptWritesAndReadsBack()
        {
            SlopeInterceptInfo info = new SlopeInterceptInfo();
            info.BreakPoints = 3;
            info.Distances = new[] { 1.5, 10.0, 25.25, 0, 0 };
            info.Slopes = new[] { 20.0, 35.5, 40.0, 0, 0 };

            XmlDocument doc = new XmlDocument();
            XmlNode model = doc.AppendChild(doc.CreateElement("PropModel"));
            Assert.True(info.WriteXML(model));

            XmlNode written = model.LastChild;
            Assert.Equal("SlopeIntercept", written.Name);
            Assert.Equal("3", written.Attributes["breakpoints"].Value);

            SlopeInterceptInfo read = new SlopeInterceptInfo();
            Assert.True(read.ReadXML(written));
            Assert.Equal(3u, read.BreakPoints);
            Assert.Equal(info.Distances, read.Distances);
            Assert.Equal(info.Slopes, read.Slopes);
            Assert.False(read.IsEdited());
        }

        [Fact]
        public void PropModelCoefficientsReadBackUnderAnotherLocale()
        {
            PropModel model = new PropModel();
            XmlDocument doc = new XmlDocument();
            XmlNode models = doc.AppendChild(doc.CreateElement("PropModels"));
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                Assert.True(model.WriteXML(models));
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
            PropModel read = new PropModel();
            read.ReadXML(models.LastChild);
            Assert.Equal(model.Coeffs, read.Coeffs);
        }

        [Fact]
        public void NewAndDeletedStatesOutliveLaterEdits()
        {
            SlopeInterceptInfo info = new SlopeInterceptInfo();
            Assert.False(info.IsEdited());

            info.ObjectState = ALLATIABaseObject.ObjectStateType.Added;
            info.BreakPoints = 2;
            Assert.Equal(ALLATIABaseObject.ObjectStateType.Added, info.ObjectState);

            info.ObjectState = ALLATIABaseObject.ObjectStateType.Deleted;
            info.BreakPoints = 4;
            Assert.True(info.IsDeleted());

            info.OverrideDeleteState(ALLATIABaseObject.ObjectStateType.Updated);
            Assert.False(info.IsDeleted());
            Assert.True(info.IsEdited());
        }

        [Fact]
        public void ReadingClearsAnEditButKeepsANewObjectNew()
        {
            XmlNode node = ALLATIABaseObject.XmlStringToNode(
                "<SlopeIntercept breakpoints=\"2\"><distances>1 2</distances><powers>3 4</powers><slopes>5 6</slopes></SlopeIntercept>");

            SlopeInterceptInfo edited = new SlopeInterceptInfo();
            edited.BreakPoints = 5;
            edited.ReadXML(node);
            Assert.Equal(ALLATIABaseObject.ObjectStateType.Unchanged, edited.ObjectState);

            SlopeInterceptInfo added = new SlopeInterceptInfo();
            added.ObjectState = ALLATIABaseObject.ObjectStateType.Added;
            added.ReadXML(node);
            Assert.Equal(ALLATIABaseObject.ObjectStateType.Added, added.ObjectState);
            Assert.Equal(2u, added.BreakPoints);
        }

        class Sample : ALLATIABaseObject
        {
            public static string[] KindTypeStrings = { "first kind", "second kind" };
            public enum KindType { FIRST, SECOND }
            public KindType Kind { get; set; }
            public double Level { get; set; }

            public override bool WriteXML(XmlNode node)
            {
                m_XMLName = "Sample";
                m_XMLWriteOrder = new[] { "Kind", "GUID", "Level" };
                return base.WriteXML(node);
            }
        }

        [Fact]
        public void EnumsUseDisplayStringsAndGuidIsReadAsLowerCase()
        {
            Sample sample = new Sample { Kind = Sample.KindType.SECOND, Level = -70.5 };
            sample.MakeUnique();
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("List"));
            sample.WriteXML(root);

            XmlNode written = root.FirstChild;
            Assert.Equal("second kind", written.Attributes[0].Value);
            Assert.Equal(sample.GetGUID(), written.Attributes["guid"].Value);
            Assert.Equal("-70.5", written.Attributes["level"].Value);

            Sample read = new Sample();
            Assert.True(read.Nil());
            read.ReadXML(written);
            Assert.Equal(Sample.KindType.SECOND, read.Kind);
            Assert.Equal(sample.GetGUID(), read.GetGUID());
            Assert.Equal(-70.5, read.Level);
        }
        [Fact]
        public void TxGroupUpdateRewritesItsEntries()
        {
            XmlNode node = ALLATIABaseObject.XmlStringToNode(
                "<TxGroup name=\"North\" number=\"1\"><TX_ID id=\"OLD1\" active=\"True\" /></TxGroup>");
            ALLATIA.Core.Tx.Group.TxGroup group = new ALLATIA.Core.Tx.Group.TxGroup("North", "");
            group.AddTxID("TX1", true, true);
            group.AddTxID("TX2", false, true);
            Assert.True(group.UpdateXML(node));

            ALLATIA.Core.Tx.Group.TxGroup read = new ALLATIA.Core.Tx.Group.TxGroup();
            Assert.True(read.ReadXML(node));
            Assert.Equal("North", read.Name);
            Assert.Equal(new[] { "TX1", "TX2" }, read.IDs());
            Assert.False(read.IsTxIDActive("TX2"));
        }

        [Fact]
        public void TxGroupCopyKeepsItsOwnEntries()
        {
            ALLATIA.Core.Tx.Group.TxGroup group = new ALLATIA.Core.Tx.Group.TxGroup("North", "");
            group.AddTxID("TX1", true, true);
            ALLATIA.Core.Tx.Group.TxGroup copy = new ALLATIA.Core.Tx.Group.TxGroup(group);
            copy.AddTxID("TX2", true, true);
            copy.SetTxActivity("TX1", false);
            Assert.Equal(new[] { "TX1" }, group.IDs());
            Assert.True(group.IsTxIDActive("TX1"));
        }

        [Fact]
        public void TxGroupMergesIntoTheMaster()
        {
            ALLATIA.Core.Tx.Group.TxGroup master = new ALLATIA.Core.Tx.Group.TxGroup("All", "All sites");
            master.AddTxID("TX1", true, true);
            master.AddTxID("TX2", true, true);
            ALLATIA.Core.Tx.Group.TxGroup group = new ALLATIA.Core.Tx.Group.TxGroup("North", "");
            group.AddTxID("TX1", false, true);
            group.AddTxID("TX3", false, true);
            group.MergeIntoMaster(master);
            Assert.Equal("All", group.Name);
            Assert.Equal(new[] { "TX1", "TX2", "TX3" }, group.IDs());
            Assert.True(group.IsTxIDActive("TX1"));
            Assert.False(group.IsTxIDActive("TX3"));
            Assert.Equal(new[] { "TX1", "TX2" }, master.IDs());
        }

        [Fact]
        public void TxGroupAddOfAnIdInOtherCaseUpdatesItsActivity()
        {
            ALLATIA.Core.Tx.Group.TxGroup group = new ALLATIA.Core.Tx.Group.TxGroup("North", "");
            group.AddTxID("TX1", true, true);
            group.AddTxID("tx1", false, true);
            Assert.Equal(new[] { "TX1" }, group.IDs());
            Assert.False(group.IsTxIDActive("TX1"));
        }

        [Fact]
        public void MapLayersUpdateWritesTheStudyGrid()
        {
            XmlNode view = ALLATIABaseObject.XmlStringToNode("<View><MapLayers nooflayers=\"0\">"
                + "<StudyGrid latitude=\"10\" longitude=\"20\"><w><PenDesc width=\"1\"><Color r=\"0\" g=\"0\" b=\"0\" /></PenDesc></w></StudyGrid>"
                + "</MapLayers></View>");
            MapLayers layers = new MapLayers();
            layers.StudyGridInfo.Latitude = 44.5;
            layers.StudyGridInfo.StudyGridBoundaryPen.Width = 3;
            layers.StudyGridInfo.StudyGridBoundaryPen.Color.R = 200;
            Assert.True(layers.UpdateXML(view));
            Assert.Equal(44.5, layers.StudyGridInfo.Latitude);
            Assert.Equal("44.5", view.FirstChild.FirstChild.Attributes["latitude"].Value);
            XmlNode pen = view.SelectSingleNode("MapLayers/StudyGrid/w/PenDesc");
            Assert.Equal("3", pen.Attributes["width"].Value);
            Assert.Equal("200", pen.FirstChild.Attributes["r"].Value);
            Assert.Equal(200, layers.StudyGridInfo.StudyGridBoundaryPen.Color.R);
        }

        [Fact]
        public void StudyGridWriteReadsBackWithItsPen()
        {
            XmlNode root = ALLATIABaseObject.XmlStringToNode("<View />");
            StudyGridInfo grid = new StudyGridInfo();
            grid.Latitude = 44.5;
            grid.StudyGridBoundaryPen.Width = 3;
            grid.StudyGridBoundaryPen.Color.R = 200;
            Assert.True(grid.WriteXML(root, "study_grid"));
            StudyGridInfo read = new StudyGridInfo();
            Assert.True(read.ReadXML(root.SelectSingleNode("study_grid/StudyGrid")));
            Assert.Equal(44.5, read.Latitude);
            Assert.Equal(3, read.StudyGridBoundaryPen.Width);
            Assert.Equal(200, read.StudyGridBoundaryPen.Color.R);
        }

        [Fact]
        public void MonteCarloGroupRenameMarksTheSettingsUpdated()
        {
            MonteCarloInfo info = new MonteCarloInfo();
            info.GroupIdentifier = "MC";
            info.ObjectState = ALLATIABaseObject.ObjectStateType.Unchanged;
            info.RenameTxGroupName(new Dictionary<string, string> { { "MC", "Sim" } });
            Assert.Equal("Sim", info.GroupIdentifier);
            Assert.True(info.IsEdited());

            MonteCarloInfo unset = new MonteCarloInfo();
            unset.RenameTxGroupName(new Dictionary<string, string> { { "MC", "Sim" } });
            Assert.Null(unset.GroupIdentifier);
        }
    }
}
