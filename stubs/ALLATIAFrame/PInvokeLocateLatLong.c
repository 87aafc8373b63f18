/* Stand-in for the frame's (ALLATIAFrame.dll) map point picker used by SyleRa's
 * CoordDataGrid.LocateItem: there is no map window to pick on, so it reports the picker as
 * unavailable (0) and hands back the position it was given. */
int PInvokeLocateLatLong(double linkLat, double linkLong, double *latitude, double *longitude)
{
    *latitude = linkLat;
    *longitude = linkLong;
    return 0;
}
