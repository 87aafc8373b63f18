internal partial class Module1
{
    internal static void PreloadDotNetRuntime()
    {
        new BraleVio.Initialize().PreLoadDotNet();
    }

    /// <summary>
    /// Passes the child window to OpenMapFile as a CWnd pointer and returns that call's int result
    /// unchanged.
    /// </summary>
    internal static unsafe int OpenMapFileInChild(MDIChild* child, MapFile* mapFile)
    {
        return OpenMapFile((CWnd*)child, mapFile);
    }

    /// <summary>
    /// Treats the value as a Windows COLORREF: the low byte is red, the next byte is green, and the
    /// third byte is blue. The top byte is dropped, and FromArgb with three arguments makes the
    /// color fully opaque. For example, 0x00FF8040 gives R=64, G=128, B=255.
    /// </summary>
    internal static System.Drawing.Color ConvertMfcColorToColor(uint mfcColor)
    {
        return System.Drawing.Color.FromArgb((int)(mfcColor & 0xFF), (int)((mfcColor >> 8) & 0xFF), (int)((mfcColor >> 16) & 0xFF));
    }

    internal static bool IsLinkStudyDialogAvailable()
    {
        return BraleVio.Studies.Link.LinkStudyDialog.IsAvailable();
    }

    internal static void CloseLinkStudyDialog()
    {
        // The null check means nothing happens when GetDlg returns no dialog.
        BraleVio.Studies.Link.LinkStudyDialog dialog = BraleVio.Studies.Link.LinkStudyDialog.GetDlg();
        if (dialog != null)
        {
            dialog.Close();
        }
    }

    /// <summary>
    /// Builds the style from Regular (0) or Bold (1), then ORs in Italic (2), Strikeout (8) and
    /// Underline (4). The result is the FontStyle bit mask as an int. For example, a bold,
    /// underlined font gives 1|4 = 5.
    /// </summary>
    internal static unsafe int GetFontStyleFlags(Font* mfcFont)
    {
        System.Drawing.FontStyle style = IsFontBold(mfcFont) ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular;
        if (IsFontItalic(mfcFont))
        {
            style |= System.Drawing.FontStyle.Italic;
        }
        if (IsFontStrikeout(mfcFont))
        {
            style |= System.Drawing.FontStyle.Strikeout;
        }
        if (IsFontUnderline(mfcFont))
        {
            style |= System.Drawing.FontStyle.Underline;
        }
        return (int)style;
    }

    /// <summary>
    /// The serial is cast from ushort to short without a check, so values above 32767 arrive
    /// negative. For example, 40000 becomes -25536.
    /// </summary>
    internal static void CheckNetworkInMaintenance(ushort serial, bool bUserAskedToCheck)
    {
        ALLATIA.NetworkUtil.UpdateManager.CheckInMaintenance((short)serial, bUserAskedToCheck);
    }

    /// <summary>
    /// The three Tx entry points share ShowTxDetailsGridCore. They differ only in whether groups
    /// are passed, the template index and the grid type. This one passes no groups.
    /// </summary>
    internal static unsafe int ShowTxDetailsGrid(CWnd* parent, TxStudyInfoList* TheTxSiteList, std.StringLayout* xmlTemplateNames, std.StringLayout* xmlTemplates, int preselectedTemplate, MapPrefInfo* mapPrefInfo, ProjectedCoordinateSystem* projCoordSys)
    {
        return ShowTxDetailsGridCore(parent, TheTxSiteList, null, xmlTemplateNames, xmlTemplates, preselectedTemplate, mapPrefInfo, projCoordSys, NetWrapper4Frame.DetailsGridTypeEnum.Tx);
    }

    internal static unsafe int ShowTxDetailsGridWithGroups(CWnd* parent, TxStudyInfoList* TheTxSiteList, TxGroups* txGroups, std.StringLayout* xmlTemplateNames, std.StringLayout* xmlTemplates, int preselectedTemplate, MapPrefInfo* mapPrefInfo, ProjectedCoordinateSystem* projCoordSys)
    {
        return ShowTxDetailsGridCore(parent, TheTxSiteList, txGroups, xmlTemplateNames, xmlTemplates, preselectedTemplate, mapPrefInfo, projCoordSys, NetWrapper4Frame.DetailsGridTypeEnum.TxWithGroups);
    }

    /// <summary>
    /// Passes -1 as the preselected template index together with the no-preselection grid type.
    /// </summary>
    internal static unsafe int ShowTxDetailsGridWithoutPreselection(CWnd* parent, TxStudyInfoList* TheTxSiteList, TxGroups* txGroups, std.StringLayout* xmlTemplateNames, std.StringLayout* xmlTemplates, MapPrefInfo* mapPrefInfo, ProjectedCoordinateSystem* projCoordSys)
    {
        return ShowTxDetailsGridCore(parent, TheTxSiteList, txGroups, xmlTemplateNames, xmlTemplates, -1, mapPrefInfo, projCoordSys, NetWrapper4Frame.DetailsGridTypeEnum.TxWithGroupsNoPreselection);
    }

    internal static unsafe int ShowCpeDetailsGrid(CWnd* parent, CustomerTerminalDataList* cpeList, CPEGroups* cpeGroups, int preselectedTemplate, MapPrefInfo* mapPrefInfo, ProjectedCoordinateSystem* projCoordSys)
    {
        return ShowCpeDetailsGridCore(parent, cpeList, cpeGroups, preselectedTemplate, mapPrefInfo, projCoordSys);
    }

    internal static unsafe int ShowLinkDetailsGrid(CWnd* parent, LinkInfoList* linkList, LinkGroups* linkGroups, std.StringLayout* xmlTemplateNames, std.StringLayout* xmlTemplates, int preselectedTemplate, MapPrefInfo* mapPrefInfo, ProjectedCoordinateSystem* projCoordSys)
    {
        return ShowLinkDetailsGridCore(parent, linkList, linkGroups, xmlTemplateNames, xmlTemplates, preselectedTemplate, mapPrefInfo, projCoordSys);
    }

    internal static void RunOfdmWorksheet()
    {
        BraleVio.OFDMWorksheetDialog.Run();
    }

    /// <summary>
    /// Copies the native MIMO list into a new managed list before the dialog runs. The list is
    /// passed by ref, but nothing shown copies it back to the native list afterwards.
    /// </summary>
    internal static unsafe void RunLteOfdmWorksheet(MimoInfoList* mimoInfoList)
    {
        ALLATIA.Core.MimoInfoList managedList = new ALLATIA.Core.MimoInfoList();
        CopyMimoInfoList(mimoInfoList, managedList);
        BraleVio.LTEOFDMWorksheetDialog.Run(ref managedList);
    }

    /// <summary>
    /// Widens the 32-bit options to ulong, so the upper 32 bits of the stored options are always
    /// zero.
    /// </summary>
    internal static void ApplyProgramOptions(uint progOptions)
    {
        ALLATIA.Util.ProgTypeAndOptions.SetProgOptions((ulong)progOptions);
    }

    internal static void ActivateKmlInvariantCulture()
    {
        BraleVio.KmlExport.ActivateInvariantCulture();
    }

    /// <summary>
    /// TileSystem takes pixels per meter, so the value is inverted first. For example, 2 m/px
    /// becomes 0.5. A zero input gives infinity under double division.
    /// </summary>
    internal static int GetZoomLevelForResolution(double metersPerPixel, double latD)
    {
        return ALLATIA.TileMaker.TileSystem.GetRecommendedZoomLevel(1d / metersPerPixel, latD);
    }

    /// <summary>
    /// Fills the four caller-supplied pointers from the tile's bounds, so the caller must pass four
    /// writable double locations.
    /// </summary>
    internal static unsafe void GetTileLatLngBounds(int zoomLevel, int latID, int lngID, double* latMin, double* lngMin, double* latMax, double* lngMax)
    {
        ALLATIA.Geo.LatLng.LatLngBounds bounds = ALLATIA.TileMaker.TileSystem.TileIdToLatLngBounds(zoomLevel, latID, lngID);
        *latMin = bounds.latMin;
        *lngMin = bounds.lngMin;
        *latMax = bounds.latMax;
        *lngMax = bounds.lngMax;
    }

    internal static void CloseTileCache()
    {
        ALLATIA.TileMaker.FetchData.CacheClose();
    }

    /// <summary>
    /// Returns null when no path finders are stored at all. Otherwise it reuses the entry under
    /// "Temp" or builds one from the graph for mViewKey and stores it as "Temp". Once "Temp"
    /// exists, later calls return that same finder whatever view key they pass.
    /// </summary>
    internal static allatia.shortestPath.PathFinder GetOrCreateTempPathFinder(string mViewKey)
    {
        if (allatia.shortestPath.Persist.PathFinders.Count <= 0)
        {
            return null;
        }
        allatia.shortestPath.PathFinder pathFinder;
        if (allatia.shortestPath.Persist.PathFinders.ContainsKey("Temp"))
        {
            pathFinder = allatia.shortestPath.Persist.PathFinders["Temp"];
        }
        else
        {
            pathFinder = allatia.shortestPath.Persist.Graphs[mViewKey].getPathFinder();
            allatia.shortestPath.Persist.PathFinders.Add("Temp", pathFinder);
        }
        return pathFinder;
    }

    internal static unsafe void RunAllatiaCsTester(CWnd* parent)
    {
        _Mgr4AllatiaCsUtils.Tester.Run();
    }

    /// <summary>
    /// Ignores all of its arguments, calls FeatureNotAvailable and reports true.
    /// </summary>
    internal static bool NavigateToStreetView(bool bToStreetView, double latitude, double longitude, double elevation, double azimuth, double beamTilt)
    {
        FeatureNotAvailable();
        return true;
    }

    internal static bool IsStreetViewAvailable()
    {
        // Always reports false.
        return false;
    }

    /// <summary>
    /// Ignores the map file and the selection flags and only calls FeatureNotAvailable.
    /// </summary>
    internal static unsafe void ExportMapFileSelection(MapFile* mapFile, bool bSites, bool bCPEs, bool bLinks)
    {
        FeatureNotAvailable();
    }

    /// <summary>
    /// Calls FeatureNotAvailable and returns true. The overload that takes a parent does the same.
    /// </summary>
    internal static bool CompleteDeferredSetup()
    {
        FeatureNotAvailable();
        return true;
    }

    internal static unsafe bool CompleteDeferredSetupWithParent(CWnd* parent)
    {
        FeatureNotAvailable();
        return true;
    }

    internal static void CloseAreaStudyResults()
    {
        ALLATIADlg.View.AreaStudyResultsWnd.CloseIt();
    }

    internal static bool IsAreaStudyResultsAvailable()
    {
        return ALLATIADlg.View.AreaStudyResultsWnd.IsAvailable();
    }

    /// <summary>
    /// Sets a static ground-cover setting, so the change affects every later ground-cover use in
    /// the process.
    /// </summary>
    internal static void SetGroundCoverSuppressFileContinuation(bool groundCoverSuppressFileContinues)
    {
        allatia.groundCover.Config.SUPPRESS_FILE_CONTINUATION = groundCoverSuppressFileContinues;
    }

    /// <summary>
    /// Returns the negation of the terrain singleton's HasLeasedFiles. The ground-cover check below
    /// works the same way.
    /// </summary>
    internal static bool HasNoLeasedTerrainFiles()
    {
        return !allatia.terrain.Singleton.HasLeasedFiles;
    }

    internal static bool HasNoLeasedGroundCoverFiles()
    {
        return !allatia.groundCover.Singleton.HasLeasedFiles;
    }

    /// <summary>
    /// Any exception from creating the checker or from the check itself is swallowed and reported
    /// as false, so callers cannot tell a failure from "nothing expiring".
    /// </summary>
    internal static bool IsAnythingExpiring2()
    {
        try
        {
            return new ALLATIA.Core.Cirrus.ExpirationChecker().IsAnythingExpiring();
        }
        catch (System.Exception)
        {
        }
        return false;
    }

    /// <summary>
    /// Exceptions from creating or showing the modal dialog are swallowed, so the caller gets no
    /// sign of a failure.
    /// </summary>
    internal static void ShowExpirationDialog()
    {
        try
        {
            new BraleVio.Cirrus.ExpirationDlg().ShowDialog();
        }
        catch (System.Exception)
        {
        }
    }
}
