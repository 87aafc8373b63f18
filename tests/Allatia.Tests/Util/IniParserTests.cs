using System.IO;
using System.Text;
using ALLATIA.Util;
using Xunit;

namespace Allatia.Tests.Util
{
    public class IniParserTests
    {
        [Fact]
        public void NullValueDeletesKeyAndNullKeyDeletesSection()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "[FolderPaths]", "ANTENNAEPATTERNFOLDER=<INSTALL_PATH>pat", "[NEWS]", "a=old" });
            StringBuilder path = new StringBuilder(file);
            try
            {
                IniParser.WritePrivateProfileString(new StringBuilder("NEWS"), new StringBuilder("b"), new StringBuilder("new"), path);
                IniParser.WritePrivateProfileString(new StringBuilder("news"), new StringBuilder("A"), null, path);
                IniParser ini = new IniParser(file);
                Assert.Equal(new[] { "b" }, ini.EnumSection("NEWS"));
                Assert.Equal("new", ini.GetSetting("NEWS", "b"));
                Assert.Equal("<INSTALL_PATH>pat", ini.GetSetting("folderpaths", "ANTENNAEPATTERNFOLDER"));

                IniParser.WritePrivateProfileString(new StringBuilder("NEWS"), null, null, path);
                ini = new IniParser(file);
                Assert.Empty(ini.EnumSection("NEWS"));
                Assert.Equal("", ini.GetSetting("NEWS", "b"));
                Assert.Equal("<INSTALL_PATH>pat", ini.GetSetting("FolderPaths", "ANTENNAEPATTERNFOLDER"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
