/*
 * Contract for saving and loading an object through a BinaryWriter and BinaryReader.
 */
namespace ALLATIA.Core.Cache
{
    public interface IBinaryReadWrite
    {
        void WriteBinary(ref System.IO.BinaryWriter bw);
        void ReadBinary(ref System.IO.BinaryReader bw);
    }
}
