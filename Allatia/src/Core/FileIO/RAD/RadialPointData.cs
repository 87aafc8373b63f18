/*
 * Reads one 24-byte point record as six little-endian int32 values in a row, in the order field
 * strength, path loss, theta, shadow, uplink path loss and uplink shadow.
 */
using System.IO;

namespace ALLATIA.Core.FileIO.RAD
{
    public class RadialPointData
    {
        public readonly int _FieldStrength;
        public readonly int _PathLoss;
        public readonly int _Theta;
        public readonly int _Shadow;
        public readonly int _ULPathLoss;
        public readonly int _ULShadow;

        public RadialPointData(BinaryReader br)
        {
            _FieldStrength = br.ReadInt32();
            _PathLoss = br.ReadInt32();
            _Theta = br.ReadInt32();
            _Shadow = br.ReadInt32();
            _ULPathLoss = br.ReadInt32();
            _ULShadow = br.ReadInt32();
        }
    }
}
