/*
 * Reads one radial from a shared BinaryReader: a 4-byte float azimuth followed by
 * numPointsPerRadial RadialPointData records of 24 bytes each, so the reader must already sit at
 * the start of a radial.
 */
using System.Collections.Generic;
using System.IO;

namespace ALLATIA.Core.FileIO.RAD
{
    public class RadialLineData
    {
        public readonly float _Azimuth;
        public List<RadialPointData> _PointData = new List<RadialPointData>();

        public RadialLineData(BinaryReader br, int numPointsPerRadial)
        {
            _Azimuth = br.ReadSingle();     // read 4 bytes

            // read bytes for N = numPointsPerRadial
            for (int pointIndex = 0; pointIndex < numPointsPerRadial; pointIndex++)
            {
                RadialPointData d = new RadialPointData(br);
                _PointData.Add(d);
            }
        }
    }
}
