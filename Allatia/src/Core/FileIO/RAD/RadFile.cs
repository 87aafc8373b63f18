/*
 * Loads a binary RAD file in two passes: RadHeader opens the file on its own to read the header
 * fields, then this constructor reopens it, skips 516 bytes and reads one RadialLineData per
 * radial.
 */
using System.Collections.Generic;
using System.IO;

namespace ALLATIA.Core.FileIO.RAD
{
    public class RadFile
    {
        public string Filename { get; set; }
        public RadHeader Header { get { return _Header; } }

        private RadHeader _Header;
        private List<RadialLineData> _LineData = new List<RadialLineData>();

        public RadFile(string filename)
        {
            _Header = new RadHeader(filename);

            using (FileStream fs = File.OpenRead(filename))
            {
                using (BinaryReader br = new BinaryReader(fs))
                {
                    // skip the header bytes (which are read in the radheader constructor), not unique to each line
                    br.ReadBytes(516);

                    // Radials follow each other with no gaps; each one takes 4 + 24 ×
                    // points-per-radial bytes from the shared reader.
                    for (int line = 0; line < _Header._NumberOfRadials; line++)
                    {
                        RadialLineData l = new RadialLineData(br, _Header._NumPointsPerRadial);
                        _LineData.Add(l);
                    }
                }
            }
        }
    }
}
