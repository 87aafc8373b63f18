/* Stand-in for the host's antenna pattern viewer (ALLATIADialogs.dll DisplayAntennaPatternDlg,
 * called from SyleRa's RFEquipmentDlg and DravoRo's CPETypeDlg): there is no viewer, so no new
 * pattern file is chosen (0) and newFilename is left as it is. */
int DisplayAntennaPatternDlg(int hWnd, char *filename, int bBrowseOK, char *newFilename)
{
    (void)hWnd;
    (void)filename;
    (void)bBrowseOK;
    (void)newFilename;
    return 0;
}
