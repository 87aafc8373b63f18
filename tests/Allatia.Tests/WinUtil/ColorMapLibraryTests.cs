using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ALLATIA.Controls.ColorMapping;
using ALLATIA.Core.ALLATIAColor;
using ALLATIA.Core.FileIO.Color;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Util;
using AMeshModel;
using Xunit;

namespace Allatia.Tests.WinUtil
{
    [Collection("DataPath")]
    public class ColorMapLibraryTests
    {
        const string LIBRARY =
            "<DefaultColorMaps><AreaStudyDefs>" +
            "<AreaStudyDefColor studytype=\"1\"><ColorMap size=\"1\"><ColorMapEntry val=\"-60\" r=\"0\" g=\"0\" b=\"255\" symbol=\"SOLID\" /></ColorMap></AreaStudyDefColor>" +
            "<AreaStudyDefColor studytype=\"3\"><ColorMap size=\"2\">" +
            "<ColorMapEntry val=\"-90\" r=\"255\" g=\"0\" b=\"0\" symbol=\"CIRCLE\" />" +
            "<ColorMapEntry val=\"-80\" r=\"0\" g=\"255\" b=\"0\" symbol=\"XCROSS\" />" +
            "</ColorMap></AreaStudyDefColor>" +
            "</AreaStudyDefs></DefaultColorMaps>";

        static ALLATIAColorMap LoadScheme(string libsFile, string studyType)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(libsFile);
            XmlNode scheme = doc.SelectSingleNode("/DefaultColorMaps/AreaStudyDefs/AreaStudyDefColor[@studytype='" + studyType + "']").FirstChild;
            ALLATIAColorMap map = new ALLATIAColorMap();
            map.load(scheme.OuterXml);
            return map;
        }

        [Fact]
        public void LevelsSetOnALoadedSchemeAreSavedAndReloaded()
        {
            string common = Path.Combine(Path.GetTempPath(), "allatia-colormaps-" + Guid.NewGuid().ToString("N"));
            string saved = DataPath.CommonDir;
            Directory.CreateDirectory(Path.Combine(common, "config"));
            try
            {
                DataPath.CommonDir = common;
                File.WriteAllText(DataPath.GetALLATIAConfigDir() + "ColorMaplibs.xml", LIBRARY);
                string libsFile = ColorMapLibs.GetColorMapLibsFile();

                ALLATIAColorMap map = LoadScheme(libsFile, "3");
                Assert.Equal(2, map.Count());

                LevelSetter setter = new LevelSetter();
                setter.Mode = LevelSetter.SetterMode.Max;
                setter.Min = -100;
                setter.Spacing = 10;
                setter.NumberOfLevels = 4;
                setter.SetLevels();
                map.ExtendIfNeeded(setter.NumberOfLevels);
                for (int i = 0; i < setter.Values.Length; i++)
                    map.get(i).Value = setter.Values[i];

                new ColorMapLibs().UpdateDefaultScheme(3, map);

                ALLATIAColorMap reloaded = LoadScheme(libsFile, "3");
                Assert.Equal(4, reloaded.Count());
                Assert.Equal(new double[] { -100, -90, -80, -70 }, reloaded.GetThresholds().ToArray());
                Assert.Equal(255, reloaded.get(0).Color.R);
                Assert.Equal(M_SymbolType.CIRCLE, reloaded.get(0).SymbolEntry);
                Assert.Equal(M_SymbolType.XCROSS, reloaded.get(1).SymbolEntry);
                Assert.Equal(1, LoadScheme(libsFile, "1").Count());
            }
            finally
            {
                DataPath.CommonDir = saved;
                Directory.Delete(common, true);
            }
        }

        /// <summary>Opens the style dialog's colour map editor, makes the edit in it and presses OK.</summary>
        static void EditColorMap(SGStyleDlg dlg, Action<Form> edit)
        {
            Timer editor = new Timer { Interval = 100 };
            editor.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f is global::BraleVio.ALLATIAColorMapDialog && f.Visible)
                    {
                        editor.Stop();
                        edit(f);
                        ((Button)f.AcceptButton).PerformClick();
                        break;
                    }
            };
            editor.Start();
            Grids.DialogRunner.Find<Button>(dlg, "butNodeColorMapEdit").PerformClick();
        }

        [Fact]
        public void LevelsSetInTheMeshStyleDialogAreSavedInTheStyleFile()
        {
            string dir = Grids.DialogRunner.TempDir();
            DataPath.SetProjectDir(dir + "/");
            SGStyleDlg dlg = new SGStyleDlg(dir);
            Grids.DialogRunner.Run(dlg, () =>
            {
                Grids.DialogRunner.Find<TabControl>(dlg, "tabControl").SelectedIndex = 1;
                Grids.DialogRunner.Find<RadioButton>(dlg, "rbColorRSSI").Checked = true;
                EditColorMap(dlg, f =>
                {
                    Grids.DialogRunner.Find<NumericUpDown>(f, "num_Levels").Value = 4;
                    Grids.DialogRunner.Find<Button>(f, "button_SetLevels").PerformClick();
                });
                Grids.DialogRunner.Find<RadioButton>(dlg, "rbColorHop").Checked = true;
                EditColorMap(dlg, f => ((DataGridView)f.Controls[1]).Rows[1].Cells[1].Style.BackColor = System.Drawing.Color.Red);
                Grids.DialogRunner.Find<Button>(dlg, "saveButton").PerformClick();
            });

            StyleInfoPair reopened;
            StyleInfoPair.LoadAction(dir + "/styledlg.xml", out reopened);
            Assert.Equal(new double[] { -160, -126.67, -93.33, -60 }, reopened.linkStyle.rssi_colormap.GetThresholds().ToArray());
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), reopened.linkStyle.hop_colormap.get(1).Color.ToArgb());
        }
    }
}
