using System;
using System.IO;
using ALLATIA.Util;
using Xunit;

namespace Allatia.Tests.Util
{
    [Collection("DataPath")]
    public class DataPathTests
    {
        [Fact]
        public void ProjectPathTokenizesAndDetokensBackUnchanged()
        {
            string project = Path.Combine(Path.GetTempPath(), "allatia-dp-" + Guid.NewGuid().ToString("N"));
            int changed = 0;
            EventHandler count = (s, e) => changed++;
            DataPath.ProjectDirChanged += count;
            try
            {
                DataPath.SetProjectDir(project);
                Assert.Equal(1, changed);
                Assert.EndsWith(Path.DirectorySeparatorChar.ToString(), DataPath.GetProjectDir());

                string file = DataPath.GetProjectDir() + @"trn\link.dat";
                string token = DataPath.Tokenize(file);
                Assert.Equal(@"<PROJECT_PATH>trn\link.dat", token);
                Assert.Equal(file, DataPath.Detoken(token));
            }
            finally
            {
                DataPath.ProjectDirChanged -= count;
                DataPath.SetProjectDir("");
            }
        }

        [Fact]
        public void WithoutProjectOutsidePathsStayAsTheyAre()
        {
            DataPath.SetProjectDir("");
            string path = Path.Combine(Path.GetTempPath(), "elsewhere", "a.txt");
            Assert.Equal(path, DataPath.Tokenize(path));
            Assert.Equal(path, DataPath.Detoken(path));
        }
    }
}
