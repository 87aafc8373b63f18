using System.IO;
using ALLATIA.Util;
using Xunit;

namespace Allatia.Tests.Util
{
    public class Crc32Tests
    {
        [Fact]
        public void StandardCheckValueForStringAndFile()
        {
            Assert.Equal(0xCBF43926u, CRC_32.getCRCforString("123456789"));
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "123456789");
            try
            {
                Assert.Equal(0xCBF43926u, CRC_32.getCRCforFile(file));
            }
            finally
            {
                File.Delete(file);
            }
            Assert.Equal(0u, CRC_32.getCRCforFile(file));
        }
    }
}
