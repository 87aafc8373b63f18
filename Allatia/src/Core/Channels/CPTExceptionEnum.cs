/*
 * Names error cases for reading, writing and verifying channel-plan template files, plus NotSet.
 */
namespace ALLATIA.Core.Channels
{
    public enum CPTExceptionEnum
    {
        NoFileFound,
        FileMissingData,
        ReadError,
        WriteError,
        VerifyCPTFileError,
        WriteVersion1FileError,
        VersionLinesCorrupt,
        NotSet
    }
}
