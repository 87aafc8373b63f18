/* Stand-in for DisplayAntennaPatternDlg of ALLATIADialogs.dll, the suite's native dialog library
 * (not in this repository), as the link details dialog calls it (LinkDetailsDlg.5.cs). There is no
 * pattern dialog: it reports that the user cancelled, leaving the file names as they were. */
int DisplayAntennaPatternDlg(int hWnd, char *filename, int bBrowseOK, char *newFilename)
{
    (void)hWnd; (void)filename; (void)bBrowseOK; (void)newFilename;
    return 0;
}
