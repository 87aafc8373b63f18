using System;
using System.IO;
using System.Xml;
using ALLATIA.Controls.ColorMapping;
using ALLATIA.Core.ALLATIAColor;
using ALLATIA.Core.FileIO.Color;
using ALLATIA.Util;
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
            string common = Path.Combine(Path.GetTempPath(), "allatia-c3-" + Guid.NewGuid().ToString("N"));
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
    }
}
