using System.IO;
using System.Text;

namespace ALLATIA.Util
{
    /// <summary>
    /// Standard CRC-32 (IEEE 802.3, reflected polynomial 0xEDB88320) of files and strings, kept in
    /// cache files to tell when their sources changed.
    /// </summary>
    public static class CRC_32
    {
        private static readonly uint[] s_Table = MakeTable();

        private static uint[] MakeTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                table[n] = c;
            }
            return table;
        }

        private static uint Update(uint crc, byte[] buffer, int count)
        {
            for (int i = 0; i < count; i++)
                crc = s_Table[(crc ^ buffer[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }

        /// <summary>CRC of the file's bytes; 0 when the file does not exist.</summary>
        public static uint getCRCforFile(string fileName)
        {
            if (!File.Exists(fileName))
                return 0;
            uint crc = 0xFFFFFFFF;
            byte[] buffer = new byte[65536];
            using (FileStream stream = File.OpenRead(fileName))
            {
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    crc = Update(crc, buffer, read);
            }
            return crc ^ 0xFFFFFFFF;
        }

        /// <summary>CRC of the string's UTF-8 bytes.</summary>
        public static uint getCRCforString(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
            return Update(0xFFFFFFFF, bytes, bytes.Length) ^ 0xFFFFFFFF;
        }
    }
}
