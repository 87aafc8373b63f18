/*
 * Reads the fixed-layout header at the start of a RAD file into readonly fields, strictly in the
 * order the bytes are stored. RadFile builds one of these before reading any radials and takes its
 * radial count and points-per-radial count from it. The header is read through its own stream, so
 * it leaves the reader that RadFile uses where it was.
 */
using System.IO;

//
// ******************************************************
//	 Entire RAD File Structure
//
//	     File Header
//	     -------------------------
//       ** Line 1, 2, 3, etc through ** (NumberOfRadials)
//       Azimuth [Azimuths are constant within a line] - 4 bytes
//	     FieldStrength, PathLoss, Theta, Shadow, ULPathLoss, ULShadow      - 24 bytes
//	     ... (NumberOfPointsPerRadial times)
//
// ******************************************************

namespace ALLATIA.Core.FileIO.RAD
{
    public class RadHeader
    {
        public string Filename { get; set; }

        /// <summary>
        /// The 512 here is only a starting value, because the constructor overwrites it with the
        /// first int in the file; HEADER_LENGTH always stays 512.
        /// </summary>
        public readonly int _HeaderLength = 512;
        public const int HEADER_LENGTH = 512;

        // read header starting here

        // 4 bytes
        public readonly int _NumberOfRadials;
        public readonly double _Latitude;              // site/transmitter latitude  -- 8 bytes
        public readonly double _Longitude;             // site/transmitter longitude -- 8 bytes
        public readonly int _NumPointsPerRadial;

        // 44 bytes
        public readonly int _ClimateTypeIdx;
        public readonly int _PropModelIdx;
        public readonly int _HataModelClutter;
        public readonly bool _UseTerrainData;
        public readonly bool _UseClutterData;
        public readonly bool _UseClutterHeightData;
        public readonly bool _UseClutterPassThrough;
        public readonly bool _UseBuildingWallData;
        public readonly bool _UseGroundReflection;
        public readonly bool _UseFresnelZone;
        public readonly int _ITU_MethodIndex;

        // 24 bytes
        public readonly float _Frequency;
        public readonly float _RxHeight;
        public readonly float _StudyPointDistance;
        public readonly float _MaxStudyDistance;
        public readonly float _PercentTimeVar;
        public readonly float _PercentLocationVar;

        // 20 bytes
        public readonly float _Margin;
        public readonly float _TxElevation;
        public readonly float _TxAntennaAGL;
        public readonly float _EarthFlatFactor;
        public readonly float _GroundConductivity;

        // 8 bytes
        public readonly float _GroundDielectricConst;
        public readonly float _ClutterHeightExclusionDistance;

        // 8 bytes
        public readonly float _BaseRxAntennaHeightAGL;
        public readonly double _ERP;

        // 12 bytes
        public readonly float _AntennaPointingAzimuth;
        public readonly float _AntennaBeamtiltElevation;
        public readonly float _AntennaBeamtiltAzimuth;

        // 1 byte
        public readonly bool _IndependentUplinkCalc;

        // 258 bytes
        public readonly string _AntennaPatternFile;         // 256
        public readonly string _AntennaPolarization;        // 2

        /// <summary>
        /// All fields are readonly, so they can only be set here; a file shorter than the header
        /// makes BinaryReader throw EndOfStreamException out of the constructor.
        /// </summary>
        public RadHeader(string filename)
        {
            Filename = filename;

            using (FileStream fs = File.OpenRead(filename))
            {
                using (BinaryReader br = new BinaryReader(fs))
                {
                    // The first int32 is the header length stored in the file, and every later
                    // read depends on stepping past these 4 bytes first.
                    _HeaderLength = br.ReadInt32();           // 4
                    // This count decides how many RadialLineData records RadFile reads; zero gives
                    // a file with no radials.
                    _NumberOfRadials = br.ReadInt32();        // 4
                    // latitudes and longitudes are doubles
                    _Latitude = br.ReadDouble();              // 8
                    _Longitude = br.ReadDouble();             // 8

                    // RadialLineData uses this count to know how many 24-byte point records follow
                    // each azimuth.
                    _NumPointsPerRadial = br.ReadInt32();     // 4

                    _ClimateTypeIdx = br.ReadInt32();         // 4
                    _PropModelIdx = br.ReadInt32();           // 4
                    _HataModelClutter = br.ReadInt32();       // 4
                    // The flag fields are stored as int32, and any nonzero value means true.
                    _UseTerrainData = br.ReadInt32() != 0;    // 4
                    _UseClutterData = br.ReadInt32() != 0;    // 4
                    _UseClutterHeightData = br.ReadInt32() != 0;     // 4
                    _UseClutterPassThrough = br.ReadInt32() != 0;    // 4
                    _UseBuildingWallData = br.ReadInt32() != 0;      // 4
                    _UseGroundReflection = br.ReadInt32() != 0;      // 4
                    _UseFresnelZone = br.ReadInt32() != 0;           // 4
                    _ITU_MethodIndex = br.ReadInt32();        // 4

                    // Six int32 values (24 bytes) come after the ITU method index and are read
                    // only to move past them, so the floats below line up with their positions.
                    for (int i = 1; i <= 6; i++)
                    {
                        br.ReadInt32();
                    }

                    _Frequency = br.ReadSingle();             // 4, floats -- 24 bytes
                    _RxHeight = br.ReadSingle();              // 4
                    _StudyPointDistance = br.ReadSingle();    // 4
                    _MaxStudyDistance = br.ReadSingle();      // 4
                    _PercentTimeVar = br.ReadSingle();        // 4
                    _PercentLocationVar = br.ReadSingle();    // 4

                    _Margin = br.ReadSingle();                // 4  - 20 bytes
                    _TxElevation = br.ReadSingle();           // 4
                    _TxAntennaAGL = br.ReadSingle();          // 4
                    _EarthFlatFactor = br.ReadSingle();       // 4
                    _GroundConductivity = br.ReadSingle();    // 4

                    _GroundDielectricConst = br.ReadSingle();         // 4  - 8 bytes
                    _ClutterHeightExclusionDistance = br.ReadSingle();    // 4

                    _BaseRxAntennaHeightAGL = br.ReadSingle();        // 4
                    
                    // Twenty-one floats (84 bytes) are skipped here; removing or reordering this
                    // loop would shift every field after it.
                    for (int i = 1; i <= 21; i++)
                    {
                        br.ReadSingle();
                    }

                    // One more float is skipped before ERP.
                    br.ReadSingle();
                    // _ERP is declared double but is read as a 4-byte float and widened, so it
                    // keeps only float precision.
                    _ERP = br.ReadSingle();                           // 4

                    _AntennaPointingAzimuth = br.ReadSingle();        // 4  - 12 bytes
                    _AntennaBeamtiltElevation = br.ReadSingle();      // 4
                    _AntennaBeamtiltAzimuth = br.ReadSingle();        // 4

                    br.ReadByte();                                    // 1 extra for padding
                    // ReadBoolean takes one byte, and any nonzero byte gives true.
                    _IndependentUplinkCalc = br.ReadBoolean();        // 1

                    // BinaryReader.ReadChars uses UTF-8 by default, so multi-byte characters would
                    // consume more than 256 bytes. Trailing null padding is removed from the
                    // file name.
                    _AntennaPatternFile = new string(br.ReadChars(256)).TrimEnd('\0'); // 256
                    // The two polarization characters are kept as read, including any null
                    // characters.
                    _AntennaPolarization = new string(br.ReadChars(2));  // 2
                }
            }
        }
    }
}
