/* Stand-in for VerticalMapperInterface.dll (the optional Vertical Mapper grid bridge). The
 * option is not installed: every call answers with a VMErr whose error number is not 0. VMErr is
 * packed as the managed VMCalls.VMErr (Pack = 1) reads it. */
typedef struct __attribute__((packed)) { const char *errMsg_; int errNumber_; const char *utilsMsg_; } VMErr;

static VMErr notInstalled = { "Vertical Mapper support is not installed.", 1, "" };

VMErr *VerifyVMDLLs(void) { return &notInstalled; }

VMErr *ReadVMTabWriteALLATIAAscii(const char *tabFileName, const char *allatiaFileName,
                                  const char *allatiaAttributeFileName)
{
    return &notInstalled;
}

VMErr *WriteVMTabGRCFromList(const char *tabFileName, int *rowColArrays, int gridWidth, int gridHeight,
                             double lngCenter, double latCenter, int lngCellsFromCenter, int latCellsFromCenter,
                             double gridSpacingInKM, const char *legendStr, int numColors, int *colorArray,
                             short *colorValArray)
{
    return &notInstalled;
}
