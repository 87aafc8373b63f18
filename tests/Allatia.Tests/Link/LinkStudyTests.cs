using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Allatia.Tests.Grids;
using Allatia.Tests.Kernel;
using Xunit;
using static ALLATIA.Core.Studies.Fortran.Global;

namespace Allatia.Tests.Link
{
    using ALLATIA.Core;
    using ALLATIA.Core.DatabaseInfo;
    using ALLATIA.Core.Link;
    using ALLATIA.Core.Link.Group;
    using ALLATIA.Core.PropModel;
    using ALLATIA.Core.Studies;
    using ALLATIA.Core.Tx.Group;
    using ALLATIA.Core.GeoMap;
    using ALLATIA.Util;
    using global::BraleVio.Studies.Link;

    /// <summary>
    /// The link study on a project of two sites and one 5.8 GHz free-space link of 8.79 km
    /// made in a temporary folder.
    /// </summary>
    public class LinkStudyTests : IDisposable
    {
        readonly string _Dir = Path.Combine(Path.GetTempPath(), "linkstudy_" + Guid.NewGuid().ToString("N")) + "/";

        public LinkStudyTests()
        {
            foreach (string sub in new[] { "trn", "cache", "rays/links" })
                Directory.CreateDirectory(_Dir + sub);
            DataPath.SetProjectDir(_Dir);
            DataPath.CommonDir = _Dir + "common";
            Directory.CreateDirectory(DataPath.GetALLATIAConfigDir() + "Library Data/Equipment/Adaptive Modulation Tables");
            MapPrefInfo.MeasurementSystem = ALLATIA.Geo.MeasurementSystem.METRIC;
            allatia.propModel.Singleton_PropGroup.Clear();
            // What the engine registers with the signal kernel when it loads the models.
            allatia.propModel.Singleton_PropGroup.Add(new allatia.propModel.PropGroup(1, allatia.propBasics.PropModelType.PMT_FREE_SPACE_RMD));
        }

        public void Dispose()
        {
            MapPrefInfo.MeasurementSystem = ALLATIA.Geo.MeasurementSystem.METRIC;
            Directory.Delete(_Dir, true);
        }

        static LinkInfo TwoSiteLink()
        {
            LinkInfo link = new LinkInfo();
            link.First.ID = "TXA"; link.First.Name = "Hill site"; link.First.Latitude = 40.00; link.First.Longitude = -105.00;
            link.Second.ID = "RXB"; link.Second.Name = "Town site"; link.Second.Latitude = 40.05; link.Second.Longitude = -104.92;
            foreach (LinkSiteInfo site in new[] { link.First, link.Second })
            {
                site.Frequency = 5800; site.PropagationGroup = 1; site.StudyPointSpacing = 0.1;
                site.TXLinkAntennaInfo.AntennaHeight = 30; site.RXLinkAntennaInfo.AntennaHeight = 30;
            }
            link.SetForwardFocused(true);
            return link;
        }

        static CommonBlocksInfo Blocks()
        {
            PropModel freeSpace = new PropModel();
            freeSpace.MethodName = "Free space";
            freeSpace.ModelType = PropModel.PropModelType.PMT_FREE_SPACE_RMD;
            LinkReliabilityInfos reliabilities = new LinkReliabilityInfos();
            reliabilities.Add(new LinkReliabilityInfo());
            return new CommonBlocksInfo
            {
                PropModels = new PropModels { freeSpace },
                LinkRelInfos = reliabilities,
                UplinkIX = new UplinkIX(UplinkIX.TemperatureType.STANDARD, RFGroups.GetMasterGroupName(), UplinkIX.UplinkIxTypes.ABSOLUTE, -160d, 0d),
                BuildingDbInfo = new BuildingDatabaseInfo(),
                GcvrDbInfo = new GroundCoverDatabaseInfo()
            };
        }

        static double FreeSpaceLoss(double freqMHz, double distKm)
        {
            return 32.45 + 20 * Math.Log10(freqMHz) + 20 * Math.Log10(distKm);
        }

        static string Value(List<string> panel, string label)
        {
            string line = panel.Find(l => l.StartsWith(label));
            return line.Substring(32).Trim();
        }

        static double Number(List<string> panel, string label)
        {
            return double.Parse(Value(panel, label).Split(' ')[0]);
        }

        [Fact]
        public void LinkBudgetAndFresnelKmzOfTwoSiteLink()
        {
            LinkInfo link = TwoSiteLink();
            LinkInfoList links = new LinkInfoList { link };
            LinkGroups linkGroups = new LinkGroups();
            ((LinkGroup)linkGroups.GetGroup(RFGroups.GetMasterGroupName())).AddLinkID(link.GetLinkID());
            RFGroupsContainer rfGroups = new RFGroupsContainer { { "LINKS", linkGroups }, { "TX", new TxGroups() } };
            CommonBlocksInfo blocks = Blocks();
            ProjectedCoordinateSystem pcs = new ProjectedCoordinateSystem();
            pcs.Datum = "WGS84";

            double freeSpace;
            PathLossInfo pathLoss = new PathLossInfo();
            List<List<string>> panels = new List<List<string>>();
            string error = LinkStudyUtils.LinkBudgetReport(false, true, link, links, rfGroups, blocks, blocks.LinkRelInfos,
                new ALLATIA.Core.SystemInfo.OFDMInfoVectorLTE(), pcs, allatia.geoMap.Datum.WGS84Datum, out freeSpace, ref pathLoss, ref panels);

            Assert.Equal("", error);
            double lengthKm = LinkStudyUtils.PathLengthInKM(link);
            Assert.Equal(8.79, lengthKm, 2);
            Assert.Equal(FreeSpaceLoss(5800, lengthKm), freeSpace, 1);
            Assert.Equal("TXA -> RXB", Value(panels[2], "Path:"));
            Assert.Equal(FreeSpaceLoss(5800, lengthKm), Number(panels[2], "Path loss for Stats:"), 1);
            Assert.True(File.Exists(_Dir + "trn/TXA-RXB.link"));

            string kmz = _Dir + "TXA-RXB.kmz";
            File.WriteAllText(kmz, "an earlier export, replaced");
            string kmlError = LinkStudyUtils.LinksExportFresnelToKML(false, kmz, false, links, new List<bool> { true, false, false },
                new List<System.Drawing.Color> { System.Drawing.Color.Red, System.Drawing.Color.Green, System.Drawing.Color.Blue },
                new List<double> { 100, 60, 30 }, rfGroups, blocks, new Dictionary<string, string> { { "TXA-RXB", "FF112233" } }, new ALLATIA.Core.SystemInfo.OFDMInfoVectorLTE());

            Assert.Equal("", kmlError);
            using (ZipArchive zip = ZipFile.OpenRead(kmz))
            using (StreamReader reader = new StreamReader(zip.GetEntry("doc.kml").Open()))
            {
                string kml = reader.ReadToEnd();
                Assert.Contains("Hill site", kml);
                Assert.Contains("Town site", kml);
                Assert.Contains("Fresnel Zone1", kml);
                Assert.DoesNotContain("Fresnel Zone2", kml);
                // The zone in its red (AABBGGRR) at its heights above sea level, from the 30 m antenna tops; the sites in the link's colour.
                XNamespace ns = "http://www.opengis.net/kml/2.2";
                XElement zone = XDocument.Parse(kml).Descendants(ns + "Placemark").Single(p => p.Element(ns + "name").Value == "Fresnel Zone1 Section1");
                Assert.Equal("FF0000FF", zone.Descendants(ns + "color").Single().Value);
                Assert.Equal("absolute", zone.Descendants(ns + "altitudeMode").Single().Value);
                Assert.Equal(30.0, double.Parse(zone.Descendants(ns + "coordinates").Single().Value.Split(' ')[0].Split(',')[2]), 6);
                Assert.Contains("<Style><IconStyle><color>FF332211</color></IconStyle></Style><Point><coordinates>-105,40</coordinates>", kml);
            }
        }

        [Fact]
        public void AnOldPathFileReadsItsDotDecimalsInACommaCulture()
        {
            string file = _Dir + "old.pth";
            File.WriteAllLines(file, new[] { "Old path, 32.75, -97.33, 32.8, -97.25",
                "0.0, 180.5, 180.5, 0.0, 0.0, 0, 0, 1, 0, -70.25",
                "8.79, 190.25, 190.25, 0.0, 0.0, 0, 0, 1, 0, -71.5" });
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                OldTerrainPathFile old = new OldTerrainPathFile(file, new LinkObstacleList());
                Assert.Equal(new[] { 32.75, -97.33, 32.8, -97.25 }, new[] { old.TxLat, old.TxLng, old.RxLat, old.RxLng });
                Assert.Equal(8.79, old[1].DistanceOrig);
                Assert.Equal(190.25, old[1].ElevationOrig);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PathLossForStatsIsFreeSpacePlusExcessLoss()
        {
            LinkInfo link = TwoSiteLink();
            link.Second.Frequency = 2400;
            PathLossInfo pathLoss = new PathLossInfo();
            pathLoss.ExcessPathLoss = 12.5;
            pathLoss.FresnelZoneClearance = 150;
            List<List<string>> panels = new List<List<string>> { new List<string>(), new List<string>(), new List<string>(), new List<string>() };
            double lengthKm = LinkStudyUtils.PathLengthInKM(link);

            LinkStudyDialog.PanelBottom2_CreateText(null, link, Blocks(), pathLoss, ref panels);
            Assert.Equal(FreeSpaceLoss(5800, lengthKm) + 12.5, Number(panels[2], "Path loss for Stats:"), 1);
            // A clearance of 99.9 or more is no obstruction at all.
            Assert.Equal("----", Value(panels[2], "Path Fresnel zone clearance:"));
            Assert.Equal("1.333", Value(panels[2], "K factor:"));

            // Reverse focus: the second end transmits, at its own frequency; English units.
            link.SetReverseFocused(true);
            pathLoss.FresnelZoneClearance = 0.6;
            MapPrefInfo.MeasurementSystem = ALLATIA.Geo.MeasurementSystem.ENGLISH;
            LinkStudyDialog.PanelBottom2_CreateText(null, link, Blocks(), pathLoss, ref panels);
            Assert.Equal(FreeSpaceLoss(2400, lengthKm) + 12.5, Number(panels[2], "Path loss for Stats:"), 1);
            Assert.Equal("0.60", Value(panels[2], "Path Fresnel zone clearance:"));
            Assert.Equal((lengthKm * 0.621371192237334).ToString("F4") + " mi", Value(panels[2], "Length:"));
        }

        [Fact]
        public void FresnelEdgeIsZoneRadiusBelowTheRayAndFollowsTheEarthBulge()
        {
            // 10 km, 6000 MHz, both ends 30 m high: at mid-path the first zone's radius is
            // 17.3145 * sqrt(5 * 5 / (6 * 10)) = 11.18 m.
            Func<double, CurvedFlatDisplay, double> midHeight = (zone, display) =>
            {
                double[] points = new double[101 * 3];
                List<PathLossInfo.ClutterPathInfo> edge = new List<PathLossInfo.ClutterPathInfo>();
                LinkStudyUtils.GetCoordsAndYForFresnel(101, 40.0, -105.0, 40.09, -105.0, 10.0, 30.0, 0.0, 30.0, 6000.0,
                    4.0 / 3.0, zone, true, display, ref points, edge);
                Assert.Equal(101, edge.Count);
                Assert.Equal(30.0, edge[0].obstructionHeight, 6);
                Assert.Equal(30.0, edge[100].obstructionHeight, 6);
                Assert.Equal(5.0, edge[50].obstructionDistance, 6);
                return edge[50].obstructionHeight;
            };

            Assert.Equal(30.0 - 11.18, midHeight(1.0, CurvedFlatDisplay.FLATEARTH), 2);
            Assert.Equal(30.0 - 0.6 * 11.18, midHeight(0.6, CurvedFlatDisplay.FLATEARTH), 2);
            // On the curved display the earth bulge, 0.0785 * 5 * 5 / (4/3) = 1.47 m, is taken off too.
            Assert.Equal(30.0 - 11.18 - 1.47, midHeight(1.0, CurvedFlatDisplay.CURVEDEARTH), 2);
            Assert.Equal(LinkStudyUtils.GetEffEarth(5.0, 4.0 / 3.0, 10.0), 1.4719, 4);
        }

        /// <summary>The link study dialog set up on the link as the frame sets it up.</summary>
        LinkStudyDialog SetUpDialog(LinkInfo link, ProjectedCoordinateSystem.DataEntryDisplayTypes display = ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC, bool showTerrain = true)
        {
            LinkInfoList links = new LinkInfoList { link };
            LinkGroups linkGroups = new LinkGroups();
            ((LinkGroup)linkGroups.GetGroup(RFGroups.GetMasterGroupName())).AddLinkID(link.GetLinkID());
            RFGroupsContainer rfGroups = new RFGroupsContainer { { "LINKS", linkGroups }, { "TX", new TxGroups() } };
            CommonBlocksInfo blocks = Blocks();
            blocks.StudyGridInfo = new StudyGridInfo();
            blocks.MimoInfoList = new MimoInfoList();
            blocks.ReceiveUnitInfos = new ALLATIA.Core.MobileRemoteUnit.ReceiveUnitInfos();
            blocks.DigSysInfo = new ALLATIA.Core.SystemInfo.DigitalSystemParametersInfo();
            ProjectedCoordinateSystem pcs = new ProjectedCoordinateSystem();
            pcs.Datum = "WGS84";
            pcs.DataEntryDisplayType = display;
            LinkStudyPrefs prefs = new LinkStudyPrefs();
            prefs.ShowSignalPath = true;
            prefs.ShowTerrainProfile = showTerrain;
            prefs.SignalPathPen = new PenDesc(PenDesc.DashStyleType.SOLID, 2, new Color(System.Drawing.Color.Red));
            Dictionary<string, object> objects = new Dictionary<string, object> { { "viewName", "Map" }, { "trnFileName", _Dir + "trn/TXA-RXB.trn" } };

            Dictionary<global::BraleVio.Studies.PropagationModels.PropagationModelsDlg.ClassType, Dictionary<int, List<int>>> propModelIndex =
                new Dictionary<global::BraleVio.Studies.PropagationModels.PropagationModelsDlg.ClassType, Dictionary<int, List<int>>>
                { { global::BraleVio.Studies.PropagationModels.PropagationModelsDlg.ClassType.LINK, new Dictionary<int, List<int>> { { 0, new List<int> { 0, 0 } } } } };

            LinkStudyDialog dlg = LinkStudyDialog.GetDlg();
            Assert.True(dlg.DialogSetupData(objects, links, new ALLATIA.Core.Tx.SiteInfoList(), prefs, new LinkLabels(), "", rfGroups, true,
                new StudyPrefs(), new ALLATIA.Core.EquipmentList.RFEquipmentListInfo(), pcs, new ALLATIA.Core.SystemInfo._1G2G3G.SystemTypeInfos(false),
                new ALLATIA.Core.SystemInfo._1G2G3G.SystemTypeInfos(true), blocks, new ALLATIA.Core.DataGrid.LinkDetailsOptions(),
                new ALLATIA.Core.SystemInfo.OFDMInfoVectorLTE(), "", propModelIndex));
            return dlg;
        }

        [Fact]
        public void SetUpWithNoFocusedLinkStudiesTheFirstLink()
        {
            LinkInfo link = TwoSiteLink();
            link.SetForwardFocused(false);
            LinkStudyDialog dlg = SetUpDialog(link);
            double rxDist = 0;
            DialogRunner.Run(dlg, () =>
            {
                rxDist = DialogRunner.Find<LinkChart>(dlg, "linkChart1").RxDist;
                dlg.Close();
            });

            Assert.True(link.IsForwardFocused());
            Assert.Equal(LinkStudyUtils.PathLengthInKM(link), rxDist, 6);
        }

        [Fact]
        public void ChartTotalHeightsAreTheTxAndRxEnds()
        {
            LinkInfo link = TwoSiteLink();
            link.Second.RXLinkAntennaInfo.AntennaHeight = 50;
            LinkStudyDialog dlg = SetUpDialog(link);
            double tx = 0, rx = 0;
            DialogRunner.Run(dlg, () =>
            {
                LinkChart chart = DialogRunner.Find<LinkChart>(dlg, "linkChart1");
                tx = chart.TxTotalHeight;
                rx = chart.RxTotalHeight;
                dlg.Close();
            });

            // The sites stand at sea level on no terrain.
            Assert.Equal(30, tx, 6);
            Assert.Equal(50, rx, 6);
        }

        [Fact]
        public void MouseOverTheChartInMilesReportsTheTerrainAndFresnelClearanceAtThePointerDistance()
        {
            MapPrefInfo.MeasurementSystem = ALLATIA.Geo.MeasurementSystem.ENGLISH;
            using (KernelData data = new KernelData())
            {
                // Ground at 0 m west of 104.96W and at 20 m east of it: the link climbs it 2.73 mi from Tx.
                allatia.terrain.Singleton.InitSingleton(data.Grid("step.asc", 100, 70, -105.01, 39.99, 0.001, (r, c) => c < 50 ? 0.0 : 20.0), 1, "", 0, "", 0, "", 0, "", 0, 0);
                try
                {
                    LinkStudyDialog dlg = SetUpDialog(TwoSiteLink());
                    List<object> reported = null;
                    string fresnel = null;
                    double rxKm = 0;
                    DialogRunner.Run(dlg, () =>
                    {
                        LinkChart chart = DialogRunner.Find<LinkChart>(dlg, "linkChart1");
                        System.Windows.Forms.DataVisualization.Charting.Chart plot = DialogRunner.Find<System.Windows.Forms.DataVisualization.Charting.Chart>(chart, "_Chart");
                        System.Windows.Forms.DataVisualization.Charting.ChartArea area = plot.ChartAreas["_ChartAreaLink"];
                        plot.Refresh();
                        chart.SetupLinkDelegate((description, list) => { if (description == "MouseMoveXY") reported = list; dlg.ProcessLinkDelegateInformation(description, list); });
                        // The pointer 4 mi from Tx, halfway up the height axis (the axes are linear in pixels).
                        Func<System.Windows.Forms.DataVisualization.Charting.Axis, double, int> pixel = (axis, value) =>
                            (int)Math.Round((value - axis.PixelPositionToValue(0)) / (axis.PixelPositionToValue(1) - axis.PixelPositionToValue(0)));
                        int px = pixel(area.AxisX, 4.0);
                        int py = pixel(area.AxisY, (area.AxisY.Minimum + area.AxisY.Maximum) / 2);
                        typeof(Control).GetMethod("OnMouseMove", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(plot, new object[] { new MouseEventArgs(MouseButtons.None, 0, px, py, 0) });
                        fresnel = DialogRunner.Find<Label>(dlg, "labelFresnelClearance").Text;
                        rxKm = chart.RxDist;
                        dlg.Close();
                    });

                    Assert.NotNull(reported);
                    Assert.Equal(4.0, (double)reported[0], 1);
                    // Terrain plus building height in feet: the 20 m east of the step.
                    Assert.Equal(20 / 0.3048, (double)reported[6], 1);
                    // The clearance of that point under the 30 m antennas at both ends (the ends' ground is the sites' 0 m), in metres and km.
                    Assert.Equal(allatia.propBasics.Utils.FresnelZone_FlatEarth(30, (double)reported[0] * 1.609344, 20, rxKm, 30, 5800).ToString("F2"), fresnel);
                }
                finally
                {
                    allatia.terrain.Singleton.Clear(0);
                }
            }
        }

        [Theory]
        [InlineData("Min Tx AGL")]
        [InlineData("Min Rx AGL")]
        [InlineData("Auto Antenna AGL")]
        public void AntennaHeightSearchWithTheTerrainHiddenKeepsTheHeights(string move)
        {
            LinkInfo link = TwoSiteLink();
            LinkStudyDialog dlg = SetUpDialog(link, showTerrain: false);
            double tx = 0, rx = 0;
            DialogRunner.Run(dlg, () =>
            {
                LinkChart chart = DialogRunner.Find<LinkChart>(dlg, "linkChart1");
                chart.TxRxMoveEndPoints(move);
                tx = chart.TxTotalHeight;
                rx = chart.RxTotalHeight;
                dlg.Close();
            });

            Assert.Equal(30, tx, 6);
            Assert.Equal(30, rx, 6);
            Assert.Equal(30, link.First.TXLinkAntennaInfo.AntennaHeight, 6);
            Assert.Equal(30, link.Second.RXLinkAntennaInfo.AntennaHeight, 6);
        }

        [Fact]
        public void MovedAntennaLocationSiteInEnglishUnitsTakesTheElevationInMetresAsItsAntennaHeight()
        {
            LinkInfo link = TwoSiteLink();
            link.Second.ElevationType = ALLATIA.Core.Tx.BaseStationInfo.ElevType.MANUAL_AMSL;
            MapPrefInfo.MeasurementSystem = ALLATIA.Geo.MeasurementSystem.ENGLISH;
            LinkStudyDialog dlg = SetUpDialog(link);
            double rx = 0;
            DialogRunner.Run(dlg, () =>
            {
                // The frame's scatter tool moves the Rx site to 40 m above sea level.
                dlg.MoveLinkSite("RXB", 40.06, -104.91, 40.0);
                rx = DialogRunner.Find<LinkChart>(dlg, "linkChart1").RxAntHeight;
                dlg.Close();
            });

            Assert.Equal(40.06, link.Second.Latitude, 6);
            Assert.Equal(40.0, link.Second.RXLinkAntennaInfo.AntennaHeight, 6);
            Assert.Equal(40.0 / 0.3048, rx, 6);
        }

        /// <summary>
        /// Presses the study window's button that opens a T (the link details, the style dialog), does
        /// edit in it once it shows and closes it with its OK button; returns what the study window's
        /// button threw, if anything.
        /// </summary>
        static Exception InDialog<T>(LinkStudyDialog dlg, Action open, string okButton, Action<Form> edit, List<string> messages = null) where T : Form
        {
            Timer ok = new Timer { Interval = 200 };
            ok.Tick += (s, e) =>
            {
                Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is T);
                if (shown == null)
                {
                    return;
                }
                ok.Stop();
                edit(shown);
                DialogRunner.Find<Button>(shown, okButton).PerformClick();
            };
            Exception error = null;
            DialogRunner.Run(dlg, () =>
            {
                ok.Start();
                try
                {
                    open();
                }
                catch (Exception x)
                {
                    error = x;
                }
                ok.Stop();
                dlg.Close();
            }, messages);
            return error;
        }

        static Exception InLinkDetails(LinkStudyDialog dlg, Action<Form> edit)
        {
            return InDialog<global::BraleVio.RF_Systems.Links.LinkDetailsDlg>(dlg, () => DialogRunner.Find<Button>(dlg, "_btnLinkDetails").PerformClick(), "_btnOK", edit);
        }

        [Fact]
        public void LinkDetailsEditOfTheTxFrequencyReachesTheLinkBudget()
        {
            LinkInfo link = TwoSiteLink();
            LinkStudyDialog dlg = SetUpDialog(link);

            // The frequency of the first site is typed into the link details grid and confirmed.
            Exception error = InLinkDetails(dlg, details =>
            {
                DataGridView grid = DialogRunner.Find<DataGridView>(details, "_dgvLinkDetails");
                grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.HeaderCell.Value == "Frequency (MHz)").Cells[0].Value = "5900";
            });

            Assert.Null(error);
            Assert.Equal(5900, link.First.Frequency);
            Assert.Equal(5800, link.Second.Frequency);
        }

        [Theory]
        [InlineData(ProjectedCoordinateSystem.DataEntryDisplayTypes.LAT_LONG_DEG_MIN_SEC, -0.5, -0.25)]
        [InlineData(ProjectedCoordinateSystem.DataEntryDisplayTypes.UK_COORDS, 51.5, -0.75)]
        public void LinkDetailsClosedWithOkKeepTheSitePositions(ProjectedCoordinateSystem.DataEntryDisplayTypes display, double lat, double lng)
        {
            LinkInfo link = TwoSiteLink();
            link.First.Latitude = lat; link.First.Longitude = lng;
            link.Second.Latitude = lat + 0.05; link.Second.Longitude = lng + 0.08;
            LinkStudyDialog dlg = SetUpDialog(link, display);

            // The link details grid shows the sites in the display's coordinates and is closed with OK, nothing typed.
            Assert.Null(InLinkDetails(dlg, details => { }));

            Assert.Equal(lat, link.First.Latitude, 5);
            Assert.Equal(lng, link.First.Longitude, 5);
            Assert.Equal(lat + 0.05, link.Second.Latitude, 5);
            Assert.Equal(lng + 0.08, link.Second.Longitude, 5);
        }

        static Exception InStyleDialog(LinkStudyDialog dlg, Action<Form> edit, List<string> messages)
        {
            return InDialog<global::BraleVio.LinkStudyPrefs>(dlg, () => DialogRunner.Find<ToolStrip>(dlg, "toolStrip1").Items["toolStripButtonStyleDialog"].PerformClick(), "m_btnOK", edit, messages);
        }

        [Fact]
        public void StyleDialogClosedWithOkOnAProjectWithoutGroundCoverColours()
        {
            LinkStudyDialog dlg = SetUpDialog(TwoSiteLink());
            List<string> messages = new List<string>();

            Assert.Null(InStyleDialog(dlg, style => { }, messages));
            Assert.Empty(messages);
        }

        [Theory]
        [InlineData(global::BraleVio.LinkStudyPrefs.LineStyleType.EARTH_PROFILE, "m_nudWidthEarthProfileDisplay")]
        [InlineData(global::BraleVio.LinkStudyPrefs.LineStyleType.FRESNEL, "m_nudWidthFresnelZone")]
        public void StyleDialogLinePenHasTheWidthGivenAndEdited(global::BraleVio.LinkStudyPrefs.LineStyleType line, string width)
        {
            global::BraleVio.LinkStudyPrefs style = new global::BraleVio.LinkStudyPrefs();
            style.AddLineStyleInfo(line, true, new System.Drawing.Pen(System.Drawing.Color.Black, 3));
            Assert.Equal(3, style.GetLineStylePen(line).Width);

            DialogRunner.Find<NumericUpDown>(style, width).Value = 2;
            Assert.Equal(2, style.GetLineStylePen(line).Width);
        }

        [Fact]
        public void StyleDialogWidthEditLeavesTheGivenPenAlone()
        {
            global::BraleVio.LinkStudyPrefs style = new global::BraleVio.LinkStudyPrefs();
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Red, 3);
            style.AddLineStyleInfo(global::BraleVio.LinkStudyPrefs.LineStyleType.SIGNAL_PATH, true, pen);

            DialogRunner.Find<NumericUpDown>(DialogRunner.Find<global::BraleVio.LineStyle>(style, "m_lsSignalPath"), "m_nudWidth").Value = 1;
            Assert.Equal(3, pen.Width);
            Assert.Equal(1, style.GetLineStylePen(global::BraleVio.LinkStudyPrefs.LineStyleType.SIGNAL_PATH).Width);
        }

        [Fact]
        public void SolidBuildingFillColourChosenInTheStyleDialogIsKept()
        {
            LinkStudyDialog dlg = SetUpDialog(TwoSiteLink());

            Assert.Null(InStyleDialog(dlg, style => DialogRunner.Find<global::BraleVio.FillStyle>(style, "m_fsBuildingProfiles").theBrush =
                new System.Drawing.SolidBrush(System.Drawing.Color.Green), null));

            // The style dialog is built again from the preferences saved on OK.
            System.Drawing.SolidBrush fill = (System.Drawing.SolidBrush)dlg._StyleDialog.GetFillStyleBrush(global::BraleVio.LinkStudyPrefs.FillStyleType.BUILDING_PROFILE);
            Assert.Equal(System.Drawing.Color.Green.ToArgb(), fill.Color.ToArgb());
        }

        [Fact]
        public void StudyRunThroughTheDialogPutsTheProfileChartIntoThePdfReport()
        {
            LinkStudyDialog dlg = SetUpDialog(TwoSiteLink());

            // The report set-up dialog is confirmed with its default file name in the project folder.
            Timer confirm = new Timer { Interval = 200 };
            confirm.Tick += (s, e) =>
            {
                Form setup = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is LinkPrintReportSetupDlg);
                if (setup != null)
                {
                    DialogRunner.Find<Button>(setup, "buttonOK").PerformClick();
                }
            };
            DialogRunner.Run(dlg, () =>
            {
                confirm.Start();
                try
                {
                    DialogRunner.Find<Button>(dlg, "buttonWritePDF").PerformClick();
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // The written report is then opened in the desktop's viewer, which this machine has not.
                }
                confirm.Stop();
                dlg.Close();
            });

            string pdf = Directory.GetFiles(_Dir, "LinkStudy_*.pdf").Single();
            Assert.Matches(@"/Subtype\s*/Image", File.ReadAllText(pdf, System.Text.Encoding.GetEncoding(28591)));
            // The chart image the report took: the red signal path of the profile crosses its middle.
            using (System.Drawing.Bitmap chart = new System.Drawing.Bitmap("_Temp_ForPDFGen_GraphBitmap.bmp"))
            {
                Assert.Contains(Enumerable.Range(0, chart.Height), y => chart.GetPixel(chart.Width / 2, y).ToArgb() == System.Drawing.Color.Red.ToArgb());
            }
        }
    }
}
