/*
 * Drives the link study dialog's profile chart, its bottom information panels and the external
 * GEarthy map view for the focused link. UpdateChartFromFileAndButtons is the central path: it
 * refreshes the cached terrain path file, reads building outlines, runs the path loss calculation,
 * initializes linkChart1, computes fade margins and reliability, stores them in fields and
 * repaints the bottom panels. The chart calls back through ProcessLinkDelegateInformation with a
 * description string. MoveLinkSite changes a site's position and heights, rebuilds the terrain
 * path and re-runs the whole chart update. The Invokable methods marshal onto the UI thread before
 * calling their worker. Heights are written to the link objects in metres but shown on the chart
 * in display units, so they are converted wherever they cross between the two.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using ALLATIA.Util;
using ALLATIA.Util.Comm.SPCommService;
using ALLATIA.Core.GeoMap;
using ALLATIA.Geo;
using ALLATIA.Core.Link;
using ALLATIA.Core.Link.Group;
using ALLATIA.Core.Studies.Fortran.Links;
using ALLATIA.Core.PropModel;
using ALLATIA.Core.Tx;
using ALLATIA.Core.SystemInfo;
using ALLATIA.Core.Studies.Fortran.RayTracing;
using static ALLATIA.Core.Studies.Fortran.Global;
using ALLATIA.Core.ALLATIAColor;
using ALLATIA.Core;

using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace BraleVio.Studies.Link
{
    public partial class LinkStudyDialog : Form
    {
        #region User Interface

        /// <summary>
        /// Shows or hides the link name selector on the tool strip.
        /// </summary>
        public void ShowLinkList(bool bShow)
        {
            _tsLinkNames.Visible = bShow;
        }

        public void ShowLinkDetailsButton(bool bShow)
        {
            _btnLinkDetails.Visible = bShow;
        }

        public void ShowMoveTxRx(bool bShow)
        {
            toolStripSplitButtonTxRxMove.Visible = bShow;
        }

        #endregion

        #region LinkGE View

        // Google Earth PluginView
        public void ViewLinkGEUpdate(string linkID)
        {
            Action operation = null;
            // The flag is true only while the selector text is being set. Invoke blocks until the
            // UI thread has run the lambda, so the flag is still raised during the change in both
            // branches and is lowered only afterwards.
            _PreventGEUpdateOnIndexChange = true;

            if (InvokeRequired)
            {
                operation = new Action(() =>
                {
                    this._tsLinkNames.Text = linkID;
                });

                Invoke(operation);
            }
            else
            {
                this._tsLinkNames.Text = linkID;
            }

            _PreventGEUpdateOnIndexChange = false;
        }

        #endregion

        #region Button Methods
        /// <summary>
        /// Rebuilds the chart and the reliability figures for the focused link and returns false if
        /// the path loss or reliability calculation fails. On failure it returns before the stored
        /// fade margin fields and the bottom panels are updated, so they keep the values from the
        /// last successful run. It is called from MoveLinkSite and from the chart's
        /// "UpdateChartFromFileAndButtons" callback.
        /// </summary>
        private bool UpdateChartFromFileAndButtons()
        {
            LinkInfo linkInfo = this._LinkInfoList.GetFocusLink();

            // Update terrain path
            TerrainPathFile terrainPathFile = UpdateAndSaveTerrainPathFile(linkInfo);

            //  Get Buildings from file
            List<List<double>> buildingLinkData = GetBuildingLinkDataFromFile(_TxRxBuildFileName);

            // Run threshold
            int groupIndex = (int)(linkInfo.IsReverseFocused() ? linkInfo.Second.PropagationGroup : linkInfo.First.PropagationGroup);
            // PropagationGroup is looked up as a one-based index into the prop models. The focused
            // direction chooses the group: the Second site's group when the link is reverse
            // focused, otherwise the First site's.
            PropModel propModel = _CommonBlocksInfo.PropModels.GetOneBasedPropModel(groupIndex);

            // Perform pre-compute task for GCKNV model
            var gcknvFile = propModel != null ? propModel.GcattnFile : "";
            // A missing or unset GCKNV file path is reduced to an empty string, so the singleton
            // is initialized only when the file really exists on disk.
            if (!File.Exists(gcknvFile)) gcknvFile = "";
            if (gcknvFile.Length > 0)
                allatia.gcvrAttn.Singleton.InitSingleton(gcknvFile);

            // Setup Callback delegate event
            linkChart1.SetupLinkDelegate(ProcessLinkDelegateInformation);

            // Setup ref for Link Study
            LinkAntennaInfo txInfo = LinkInfoList.GetTx(linkInfo);
            // GetTx and GetRx pick the ends by focus direction. The frequency and elevation types
            // below follow the same rule, so with reverse focus the Second site acts as the
            // transmitter.
            LinkAntennaInfo rxInfo = LinkInfoList.GetRx(linkInfo);
            double txAntHeight = txInfo.AntennaHeight;
            double rxAntHeight = rxInfo.AntennaHeight;
            double frequency = linkInfo.IsReverseFocused() ? linkInfo.Second.Frequency : linkInfo.First.Frequency;
            linkChart1.TxElevType = (linkInfo.IsReverseFocused() ? linkInfo.Second.ElevationType : linkInfo.First.ElevationType);
            linkChart1.RxElevType = (linkInfo.IsReverseFocused() ? linkInfo.First.ElevationType : linkInfo.Second.ElevationType);

            // Path length is taken in km and becomes the chart's Rx distance. CalcFreeSpaceLoss
            // uses it again below for the ray tracing model.
            linkChart1.RxDist = LinkStudyUtils.PathLengthInKM(this._LinkInfoList.GetFocusLink());
            // Example: PlotTitle "A" with PlotSubtitle "B" gives "A: B". With an empty title the
            // result is just "B". With ShowTitleOnChart off the title stays empty.
            string plotTitle = "";
            if (_StyleDialog.ShowTitleOnChart)
            {
                plotTitle = _LinkLabels.PlotTitle;
                if (!string.IsNullOrWhiteSpace(_LinkLabels.PlotSubtitle))
                {
                    if (plotTitle.Length > 0)
                        plotTitle += ": ";
                    plotTitle += _LinkLabels.PlotSubtitle;
                }
            }

            // Run Link Study and Calc path loss
            bool success = LinkStudyUtils.CalculatePathLossThruFortran(linkInfo, this._CommonBlocksInfo, this._LinkGroups, ref _PathLossInfo, _TxRxLinkFileName, this);
            // Obstacle heights from the path loss run must be on the chart before Init, which
            // takes the same _PathLossInfo's received signal level.
            if (success)
                linkChart1.ObstacleDistHeights = _PathLossInfo.ClutterPathLossData;
            else
                return false;

            bool isForwardFocused = !linkInfo.IsReverseFocused();
            linkChart1.Init(plotTitle,
                            txAntHeight, rxAntHeight, 
                            frequency, _PathLossInfo.RxSignalLevel, propModel, terrainPathFile, 
                            buildingLinkData, _GroundCoverColorMap, isForwardFocused);
            linkChart1.GraphLabelFontX = _StyleDialog.GridFont;
            linkChart1.GraphLabelFontY = _StyleDialog.GridFont;
            // A new renderer is assigned on every chart update so the tool strip buttons draw
            // their on or off state.
            this.toolStrip1.Renderer = new ButtonOnOffRenderer();
            linkChart1.UpdateDisplay(modeZoomMoveAdd, curvedFlatDisplay, _GroundCoverColorMap);

            // Calc reliability values
            float flatFadeMargin = 0.0F;
            float fadeMargin = 0.0F;
            float fadeOutageTime = 0.0F;
            float rainOutageTime = 0.0F;
            float totalReliability = 0.0F;
            LatLong txLatLong = new LatLong(linkChart1.TxLat, linkChart1.TxLng);
            LatLong rxLatLong = new LatLong(linkChart1.RxLat, linkChart1.RxLng);

            float rxPower = (float)_PathLossInfo.RxSignalLevel;
            // For the ray tracing model, the received power and excess path loss come from the
            // model's data directory instead of the path loss run. The fallback values stay in
            // effect only when remcomDataDir is null.
            if (propModel.ModelType == PropModel.PropModelType.PMT_REMCOM_X3D_RAY_TRACING)
            {
                double txRxDynamicRange, rxNoise, rxChannelGain, rxCINRatio, rxRsNet;
                txRxDynamicRange = -3333.3;         rxNoise = -3333.33;
                rxChannelGain = rxCINRatio = rxRsNet = 0.0;
                if (this.remcomDataDir != null)
                {
                    Remcom.GetFromFileForReliabilityCalc(remcomDataDir, out txRxDynamicRange, out rxNoise, out rxChannelGain, out rxCINRatio, out rxRsNet);
                    // The received power is the larger of the dynamic range value and the noise
                    // value, and it overwrites the signal level stored in _PathLossInfo.
                    rxPower = (float)Math.Max(txRxDynamicRange, rxNoise);
                    this._PathLossInfo.RxSignalLevel = rxPower;
                    double txERP = 0.0, freeSpaceLoss = 0.0;
                    txERP = 30.0 + LinkInfoList.GetTx(linkInfo).CalcMaxERP();
                    freeSpaceLoss = LinkStudyDialog.CalcFreeSpaceLoss(frequency, linkChart1.RxDist);
                    // Example: CalcMaxERP 10 gives txERP 40. With rxRsNet 0, free space loss 100
                    // and rxPower -80, the excess path loss is 40 + 0 - 100 + 80 = 20.
                    this._PathLossInfo.ExcessPathLoss = txERP + rxRsNet - freeSpaceLoss - rxPower;
                }
            }
            // Lte table
            var reqCinRatio = this._PathLossInfo.RequiredCIN;
            LinkSiteInfo txSite = linkInfo.IsReverseFocused() ? linkInfo.Second : linkInfo.First;
            LinkSiteInfo rxSite = !linkInfo.IsReverseFocused() ? linkInfo.Second : linkInfo.First;
            // The flag is read from the receiving site, but the table name comes from the
            // transmitting site.
            if (rxSite.UseAmodTable)
            {
                var amodTableName = txSite.AmodTableName;
                if (amodTableName.Length > 0)
                {
                    // An unknown table name falls back to "Global Table" rather than skipping the
                    // lookup.
                    var found = AdaptiveModulationTables.DoesTableExist(amodTableName);
                    if (!found)
                        amodTableName = "Global Table";

                    OFDMInfoVector vector = AdaptiveModulationTables.GetInfoVectorFromTableName(amodTableName);
                    if (vector != null)
                    {
                        OFDMInfoVector vectorDec = vector.GetDataSorted();
                        // Only the first entry of the vector returned by GetDataSorted is checked.
                        // If it is inactive, the path loss value is kept.
                        if (vectorDec[0].Active)
                            reqCinRatio = vectorDec[0].RequiredCIN;
                    }
                }
            }

            // Calc reliability
            if (!LinkStudyUtils.CalcFadeMarginsAndReliability(rxPower, (float)reqCinRatio,
                    txLatLong, rxLatLong, this._LinkInfoList, this._LinkGroups,
                    this._LinkReliabilityInfos, this._CommonBlocksInfo, _LteAMODList, true, out flatFadeMargin, out fadeMargin,
                        out fadeOutageTime, out rainOutageTime, out totalReliability))
                return false;

            // The reliability list filled by CalcFadeMarginsAndReliability is shared with the
            // common blocks so later calculations see it.
            this._CommonBlocksInfo.LinkRelInfos = this._LinkReliabilityInfos;

            // Save info for details button
            this._FlatFadeMargin = flatFadeMargin;
            this._FadeMargin = fadeMargin;
            this._FadeOutageTime = fadeOutageTime;
            this._RainOutageTime = rainOutageTime;
            this._TotalReliability = totalReliability;

            // Repaints the five bottom panels from the values just stored.
            UpdateBottomPanelInformation();

            return true;
        }

        /// <summary>
        /// Reads building outlines from a profile text file and returns an empty list if the file
        /// does not exist. After four header lines, each data row with exactly five space- or
        /// tab-separated fields adds a distance, elevation and height triple to the current
        /// building. Rows with any other field count are skipped. Any read failure is rethrown as
        /// an ApplicationException carrying the file name.
        /// </summary>
        private List<List<double>> GetBuildingLinkDataFromFile(string fileName)
        {
            List<List<double>> buildingLinkData = new List<List<double>>();
            if (File.Exists(fileName))
            {
                try
                {
                    FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    StreamReader reader = new StreamReader(fileStream);
                    // The first four lines are header text and are skipped unread.
                    reader.ReadLine();    // path profile
                    reader.ReadLine();    // column headers
                    reader.ReadLine();    // units
                    reader.ReadLine();    // blank line

                    List<double> building = new List<double>();
                    while (!reader.EndOfStream)
                    {
                        string one = reader.ReadLine();
                        string[] splitArray = one.Split(new Char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);

                        // The second field is never read. Only fields 0, 1 and 3 and the marker in
                        // field 4 are used.
                        if (splitArray.Length == 5)
                        {
                            double distKm = 0.0;
                            double.TryParse(splitArray[0].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out distKm);
                            // Example: a distance field of 1500 becomes 1.5. A field that fails to
                            // parse leaves the value at 0.
                            distKm = distKm / 1000.0; //Convert to Km
                            double elevM = 0.0;
                            double.TryParse(splitArray[1].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out elevM);
                            double aglM = 0.0;
                            double.TryParse(splitArray[3].Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out aglM);
                            // INITIAL starts a new flat list of triples. The step and high point
                            // markers append to it, and TERMINAL appends its triple and adds the
                            // list to the result. A building with no TERMINAL row is therefore
                            // dropped.
                            if (splitArray[4].Trim() == "INITIAL")
                            {
                                building = new List<double>();
                                building.Add(distKm);
                                building.Add(elevM);
                                building.Add(aglM);
                            }
                            else if (splitArray[4].Trim() == "PRE_STEP_UP")
                            {
                                building.Add(distKm);
                                building.Add(elevM);
                                building.Add(aglM);
                            }
                            else if (splitArray[4].Trim() == "HIGH_POINT")
                            {
                                building.Add(distKm);
                                building.Add(elevM);
                                building.Add(aglM);
                            }
                            else if (splitArray[4].Trim() == "POST_STEP_DOWN")
                            {
                                building.Add(distKm);
                                building.Add(elevM);
                                building.Add(aglM);
                            }
                            else if (splitArray[4].Trim() == "TERMINAL")
                            {
                                building.Add(distKm);
                                building.Add(elevM);
                                building.Add(aglM);

                                buildingLinkData.Add(building);
                            }
                        }
                    }

                    fileStream.Close();
                }
                catch (Exception exp)
                {
                    string errorText = "Problems reading: " + fileName + System.Environment.NewLine + exp.ToString();
                    throw new System.ApplicationException(errorText);
                }
            }

            return buildingLinkData;
        }

        // used by scatter tool
        public void MoveLinkSiteInvokable(string siteName, double lat, double lng, double elevation)
        {
            // Invoke is synchronous, so a caller on another thread waits until the move, rebuild
            // and chart refresh have finished on the UI thread.
            if (InvokeRequired)
            {
                object[] oArray = new object[] { siteName, lat, lng, elevation };
                MoveLinkSiteDelegate theMoveLinkSiteDelegate;
                theMoveLinkSiteDelegate = new MoveLinkSiteDelegate(this.MoveLinkSite);
                Invoke(theMoveLinkSiteDelegate, oArray);
            }
            else
            {
                this.MoveLinkSite(siteName, lat, lng, elevation);
            } 
        }

        // used by scatter tool
        public void MoveLinkSite(string siteName, double lat, double lng, double elevation)
        {
            // Does nothing when the link list is null or no site has the given name.
            if (_LinkInfoList != null)
            {
                LinkSiteInfo siteInfo = this._LinkInfoList.FindSite(siteName);
                // In non-metric mode elev holds the value converted to feet for the chart, using
                // 3.280839895013123 feet per metre.
                double elev = isMetric ? elevation : elevation * 3.280839895013123;
                if (siteInfo != null)
                {
                    siteInfo.Latitude = lat;
                    siteInfo.Longitude = lng;
                    // For a MANUAL_AMSL site the incoming elevation is not a ground elevation. The
                    // site's elevation is zeroed, and further down the value is used as the Rx
                    // antenna height.
                    if (siteInfo.ElevationType == BaseStationInfo.ElevType.MANUAL_AMSL)//Antenna height
                    {
                        siteInfo.Elevation = 0.0;
                    }
                    else
                    {
                        siteInfo.Elevation = elev;
                        if (!isMetric)
                        {
                            // Multiplying the feet value by 0.3048 gives the site back its
                            // elevation in metres.
                            siteInfo.Elevation = siteInfo.Elevation * 0.3048;
                        }
                    }

                    //Clear cached path file so we get a new rebuild
                    TerrainPathFile terrainPathFile;
                    // Clearing user obstacles on the cached terrain path file makes the next chart
                    // build start without them.
                    if (_TerrainPathFileDict.ContainsKey(_TxRxLinkFileName))
                    {
                        terrainPathFile = _TerrainPathFileDict[_TxRxLinkFileName];
                        if (terrainPathFile.UserObstacleCount > 0)
                            terrainPathFile.ClearObstacleList();
                    }

                    LinkInfo linkInfo = _LinkInfoList.GetFocusLink();
                    bool isForwardFocused = !linkInfo.IsReverseFocused();
                    // With reverse focus the chart's Tx terrain height is changed. With forward
                    // focus the Rx terrain height is changed instead, and it is zeroed for a
                    // MANUAL_AMSL site.
                    if (!isForwardFocused)
                    {
                        linkChart1.TxTerrainHt = elev;
                    }
                    else
                    {
                        if (siteInfo.ElevationType == BaseStationInfo.ElevType.MANUAL_AMSL)//Antenna height
                        {
                            linkChart1.RxTerrainHt = 0.0;
                        }
                        else
                        {
                            linkChart1.RxTerrainHt = elev;
                        }
                    }

                    LinkAntennaInfo txInfo = LinkInfoList.GetTx(linkInfo);
                    LinkAntennaInfo rxInfo = LinkInfoList.GetRx(linkInfo);
                    // The chart's antenna heights are in display units. In non-metric mode they
                    // are turned from feet into metres before they are stored on the antenna info.
                    double txAntHeight = linkChart1.TxAntHeight;
                    if (!isMetric)
                        txAntHeight = txAntHeight * 0.3048;
                    txInfo.AntennaHeight = txAntHeight;

                    double rxAntHeight = linkChart1.RxAntHeight;
                    if (!isMetric)
                        rxAntHeight = rxAntHeight * 0.3048;
                    if (siteInfo.ElevationType == BaseStationInfo.ElevType.MANUAL_AMSL)//Antenna height
                    {
                        // For an antenna-location site, the elevation value passed in (metres)
                        // becomes the Rx antenna height; the chart takes it in display units.
                        rxAntHeight = elevation;
                        linkChart1.RxAntHeight = elev;
                    }
                    rxInfo.AntennaHeight = rxAntHeight;

                    //Erase old terrain path file so it will get rebuilt
                    if (File.Exists(_TxRxLinkFileName))
                    {
                        FileInfo terrainPathInfo = new FileInfo(_TxRxLinkFileName);
                        // Only a file shorter than 30 bytes is deleted, so a terrain path file
                        // that already has content is kept for the rebuild.
                        if (terrainPathInfo.Length < 30) // Terrainpath file may be empty
                            File.Delete(_TxRxLinkFileName);
                    }

                    string selectedLinkName = _tsLinkNames.SelectedItem.ToString();
                    allatia.pathProfile.PathProfile profile;
                    // A non-empty message means the rebuild failed. The move then stops silently,
                    // leaving the site's new coordinates and heights in place and the chart not
                    // refreshed.
                    string msg = ALLATIA.Core.Studies.Fortran.Links.Link.TerrainPathRebuild(ALLATIA.Core.Studies.Fortran.Links.Link.RebuildStatus.AUTO_REBUILD, linkInfo, _LinkGroups,
                          _LinkReliabilityInfos, this._CommonBlocksInfo, out profile);
                    if (msg.Length > 0)
                        return;

                    bool success = LinkStudyUtils.CalculatePathLossThruFortran(linkInfo, this._CommonBlocksInfo, this._LinkGroups, ref _PathLossInfo, _TxRxLinkFileName, this);
                    if (success)
                        linkChart1.ObstacleDistHeights = _PathLossInfo.ClutterPathLossData;
                    else
                        return;

                    // Update the Chart
                    if (UpdateChartFromFileAndButtons() == false)
                        return;

                     // Invalidate followed by Update forces the chart to repaint at once instead
                     // of waiting for the next paint message.
                     linkChart1.Invalidate();
                     linkChart1.Update();
                }
            }
        }

        #endregion

        #region Print Methods

        /// <summary>
        /// Rebuilds the print text store as four empty lists on every call, then lays out and
        /// repaints the five bottom panels.
        /// </summary>
        public void UpdateBottomPanelInformation()
        {
            _printStringList = new List<List<string>>();
            for (int i = 0; i < 4; i++)
            {
                _printStringList.Add(new List<string>());
            }

            Font bgFont = new Font("Microsoft Sans Serif", 7.0F);
            // Panel width is the measured width of a sample line in 7 point Microsoft Sans Serif
            // plus 5 pixels.
            int textWidth = (int)this.panelBottom4.CreateGraphics().MeasureString("Rain outage method:        ITU-R Rec 530-8/9/10", bgFont).Width + 5;
            int panelVarWidth = this.Width - 10;
            // The panels are resized only when a fifth of the usable form width is larger than the
            // text width. Example: a form 1010 wide gives 1000 / 5 = 200, so a text width of 180
            // places the panels 185 pixels apart. Otherwise the panels keep their current layout.
            if (panelVarWidth / 5 > textWidth)
            {
                panelBottom1.Width = textWidth;
                panelBottom2.Left = panelBottom1.Left + textWidth + 5;
                panelBottom2.Width = textWidth;
                panelBottom3.Left = panelBottom2.Left + textWidth + 5;
                panelBottom3.Width = textWidth;
                panelBottom4.Left = panelBottom3.Left + textWidth + 5;
                panelBottom4.Width = textWidth;
                panelBottom5.Left = panelBottom4.Left + textWidth + 5;
                panelBottom5.Width = textWidth;
            }

            panelBottom1.CreateGraphics();
            // The paint handlers are called directly with graphics from CreateGraphics, so the
            // panels are drawn now rather than on the next paint message.
            PanelBottom1_Paint(new object(), new PaintEventArgs(panelBottom1.CreateGraphics(), this.panelBottom1.ClientRectangle));
            PanelBottom2_Paint(new object(), new PaintEventArgs(panelBottom2.CreateGraphics(), this.panelBottom2.ClientRectangle));
            PanelBottom3_Paint(new object(), new PaintEventArgs(panelBottom3.CreateGraphics(), this.panelBottom3.ClientRectangle));
            PanelBottom4_Paint(new object(), new PaintEventArgs(panelBottom4.CreateGraphics(), this.panelBottom4.ClientRectangle));
            this.PanelBottom5_Paint(new object(), new PaintEventArgs(panelBottom5.CreateGraphics(), this.panelBottom5.ClientRectangle));
        }
        #endregion
        #region Add Clutter
        /// <summary>
        /// Callback registered with linkChart1 through SetupLinkDelegate. It dispatches on the
        /// description string, and descriptions it does not match are ignored.
        /// </summary>
        public void ProcessLinkDelegateInformation(string description, List<object> objList)
        {
            if (description == "MouseMoveXY")
            {
                // Expected objList layout for MouseMoveXY: 0 x, 1 y, 2 start latitude, 3 start
                // longitude, 4 Tx to Rx distance, 5 frequency in MHz, 6 building height. Each item
                // must be a boxed double, or the unboxing cast throws InvalidCastException.
                double btnX = (double)objList[0];
                double btnY = (double)objList[1];
                double bldg = (double)objList[6];
                double startLatWGS84 = (double)objList[2];
                double startLngWGS84 = (double)objList[3];
                double txToRxDist = (double)objList[4];
                double freqInMhz = (double)objList[5];
                this.DisplayCoords(btnX, btnY, bldg, startLatWGS84, startLngWGS84, txToRxDist, freqInMhz);
            }
            else if (description == "ResetZoomMoveAdd")
            {
                ResetZoomMoveAdd();
            }
            else if (description == "TerrainPathRebuild")
            {
                TerrainPathRebuild();
            }
            else if (description == "UpdateChartFromFileAndButtons")
            {
                if (UpdateChartFromFileAndButtons() == false)
                {
                    // A failed chart update during a chart callback closes the dialog with an
                    // error instead of leaving a stale chart.
                    this.ErrorAndClose("Link Study not run!");
                    return;
                }
            }
            else if (description == "UpdateTxRxChangesFromChart")
            {
                UpdateTxRxChangesFromChart();
            }
        }

        /// <summary>
        /// Handles the "ButtonShowGEarthyOff" notification that TestGEarthyTaskEnd sends when the
        /// external viewer has gone away. It unchecks the toggle only if it is still checked.
        /// </summary>
        public void ProcessGenericDelegateInformation(string description, List<object> objList)
        {
            if (description == "ButtonShowGEarthyOff")
            {
                if (toolStripButtonShowGEarthy.Checked)
                    toolStripButtonShowGEarthy.Checked = false;
            }
        }

        /// <summary>
        /// Leaves every interactive chart mode off and clears the related tool strip buttons. The
        /// zoom button's label depends on IsZoomed, so while the chart is zoomed the same button
        /// offers zoom out.
        /// </summary>
        private void ResetZoomMoveAdd()
        {
            this.modeZoomMoveAdd = ZoomMoveAddMode.NONE;
            this.linkChart1.TxRxMoveMode = MoveTxRxEnum.None;
            this.toolStripButtonZoomWith2Points.Checked = false;
            this.toolStripSplitButtonTxRxMove.Tag = "false";
            this.toolStripButtonAddClutter.Checked = false;
            if (this.linkChart1.IsZoomed)
            {
                this.toolStripButtonZoomWith2Points.Text = "Zoom Out";
                this.toolStripButtonZoomWith2Points.ToolTipText = "Zoom Out";
            }
            else
            {
                this.toolStripButtonZoomWith2Points.Text = "Zoom with 2 Points";
                this.toolStripButtonZoomWith2Points.ToolTipText = "Zoom with 2 Points";
            }
        }

        public void DisplayCoords(double distance, double height, double terrBldHt, double startLatWGS84, double startLngWGS84, double txToRxDist, double freqInMhz)
        {
            // The list holds height, distance from Tx and two or three location strings, in the
            // coordinate system and datum of the dialog.
            List<string> displayList = LinkStudyUtils.GetProjectedCoordStrings(distance, height, startLatWGS84, startLngWGS84, _ProjectedCoordSystem, _Datum, isMetric);

            //Calc Fresnel clearance
            double txTotalHeight = linkChart1.YUnitsToMeters(linkChart1.TxAntHeight + linkChart1.TxTerrainHt);
            // Terrain height is added to antenna height before conversion because the Fresnel
            // calculation needs heights above a common reference at each end.
            double rxTotalHeight = linkChart1.YUnitsToMeters(linkChart1.RxAntHeight + linkChart1.RxTerrainHt);
            // Total heights are antenna height plus terrain height at each end. The chart's units
            // are turned into the metres and km that the function takes (txToRxDist is in km).
            double clearance = allatia.propBasics.Utils.FresnelZone_FlatEarth(txTotalHeight, 
                                                                       linkChart1.XUnitsToKm(distance), linkChart1.YUnitsToMeters(terrBldHt), txToRxDist, rxTotalHeight,
                                                                       freqInMhz);
            labelHeight.Text = displayList[0];
            labelDistanceFromTx.Text = displayList[1];
            labelLocation1.Text = displayList[2];
            labelLocation2.Text = displayList[3];
            if (displayList.Count > 4)
                labelLocation3.Text = displayList[4];
            // Example: a clearance of 3.14159 is shown as "3.14".
            labelFresnelClearance.Text = clearance.ToString("F2");
        }

        /// <summary>
        /// Sets the static location captions for the current projected coordinate system. When only
        /// two captions come back, both third labels are hidden whatever the out flag said.
        /// </summary>
        public void SetupLocationTextLayout()
        {
            
            bool showLbl3 = labelLocation3.Visible;
            // The value read from labelLocation3.Visible is overwritten by the out parameter, so
            // the label's previous visibility has no effect.
            List<string> staticTextList = LinkStudyUtils.GetLocationTextLayout(this._ProjectedCoordSystem, out showLbl3);
            labelLocation3.Visible = showLbl3;

            labelLocText1.Text = staticTextList[0];
            labelLocText2.Text = staticTextList[1];
            if (staticTextList.Count > 2)
                labelLocText3.Text = staticTextList[2];
            else 
            {
                labelLocText3.Visible = false;
                labelLocation3.Visible = false;
            }
        }
        #endregion

        #region Link Path and Terrain Path
        /// <summary>
        /// Rebuilds the terrain path for the focused link. It returns the error text, which is
        /// empty on success, and shows it in a message box when it is not empty.
        /// </summary>
        private string TerrainPathRebuild()
        {
            LinkInfo linkInfo = _LinkInfoList.GetFocusLink();
            allatia.pathProfile.PathProfile profile;

            string errorMsg = ALLATIA.Core.Studies.Fortran.Links.Link.TerrainPathRebuild(ALLATIA.Core.Studies.Fortran.Links.Link.RebuildStatus.AUTO_REBUILD, linkInfo, _LinkGroups, 
                    _LinkReliabilityInfos, _CommonBlocksInfo, out profile);
            if (errorMsg.Length > 0)
                MessageBox.Show(errorMsg + "\nSelected link change not completed!");
            return errorMsg;
        }

        /// <summary>
        /// Returns the terrain path file cached under _TxRxLinkFileName, re-reading it from disk
        /// when it is already cached. On first use it creates one from the link's obstacle list and
        /// current focus direction. Later calls reuse that object, so the direction is fixed when
        /// the file is first created.
        /// </summary>
        private TerrainPathFile UpdateAndSaveTerrainPathFile(LinkInfo linkInfo)
        {
            TerrainPathFile terrainPathFile = null;
            if (_TerrainPathFileDict.ContainsKey(_TxRxLinkFileName))
            {
                terrainPathFile = _TerrainPathFileDict[_TxRxLinkFileName];
                terrainPathFile.ReReadFile();
            }
            else
            {
                terrainPathFile = new TerrainPathFile(_TxRxLinkFileName, linkInfo.ObstacleList, linkInfo.IsForwardFocused());
                _TerrainPathFileDict.Add(_TxRxLinkFileName, terrainPathFile);
            }
            return terrainPathFile;

        }
        #endregion
        
        #region Utils
        /// <summary>
        /// Takes the frequency in MHz and the distance in km.
        /// </summary>
        public static double CalcFreeSpaceLoss(double frequency, double distInKm)
        {
            return allatia.propBasics.Utils.FreeSpacePathloss_Mhz_Km(frequency, distInKm);
        }
        #endregion

        #region GEarthy
        private void ShowGEarthy()
        {
            // Runs only for the SignalPro program type. In any other program type the viewer is
            // never opened.
            if (!ProgTypeAndOptions.IsSignalPro())
                return;

            // A pointer size of 4 means a 32-bit process. In that case the link is shown through
            // ShowLink using the link file name without its extension, so L1.pth gives L1.
            if (System.IntPtr.Size == 4)
            {
                var linkID = Path.GetFileNameWithoutExtension(this._TxRxLinkFileName);
                StringBuilder sb = new StringBuilder(linkID);
                ShowLink(false, sb);
                return;
            }

            // If the server is already available, no second instance is started and
            // _IStartedGoogleEearth stays unchanged.
            if (SPServer.IsAvailable())
                return;

            // Marks the viewer as started by this dialog so StopGEarthy will close it later.
            _IStartedGoogleEearth = true;
            SPServer gearthy = SPServer.GetServer();
            ALLATIA.Util.Comm.SPCommService.Link geLinkStruct = null;
            geLinkStruct = new ALLATIA.Util.Comm.SPCommService.Link();
            geLinkStruct.bPromptUser = false;
            geLinkStruct.bUpdateData = true;
            geLinkStruct.linkID = Path.GetFileNameWithoutExtension(this._TxRxLinkFileName);

            gearthy.Start(DataPath.GetProjectDirNoSlash(), geLinkStruct);

            //Wait for Google Earth Window to close
            Task.Factory.StartNew(() =>
            {
                // Sleeps at least once, then polls every two seconds until the server is no longer
                // available.
                for (bool isAvailable = true; isAvailable; isAvailable = SPServer.IsAvailable())
                {
                    Thread.Sleep(2000);
                }
            }).ContinueWith(t =>
            {
                // FromCurrentSynchronizationContext runs this continuation on the UI thread, so
                // ShowGEarthy must itself be called from a thread with a synchronization context.
                TestGEarthyTaskEnd();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void TestGEarthyTaskEnd()
        {
            this.theGenericDelegate("ButtonShowGEarthyOff", null);
        }

        /// <summary>
        /// Closes the viewer only when it is running and was started by this dialog.
        /// </summary>
        private void StopGEarthy()
        {
            if (!SPServer.IsAvailable())
                return;

            if (!this._IStartedGoogleEearth)
                return;

            SPServer gearthy = SPServer.GetServer();
            gearthy.CloseGEProcess();
        }

        #region IDS
        private void GEarthyOnlyShowLink(string linkID, string kmlLinkName)
        {
            // In a 64-bit process with the server running, the Fresnel KMZ is exported without
            // prompting before the server is told to show only this link. In a 32-bit process,
            // ShowLink is used when GE_IsAvailable reports the viewer.
            if (System.IntPtr.Size == 8)
            {
                if (SPServer.IsAvailable())
                {
                    {
                        Form aForm = null;
                        ExportFresnelToKMZ(false, kmlLinkName, aForm);
                    }
                    SPServer gearthy = SPServer.GetServer();
                    gearthy.OnlyShowLink(linkID);
                }
            }
            else if (System.IntPtr.Size == 4)
            {
                if (GE_IsAvailable())
                {
                    var sb = new StringBuilder(linkID);
                    ShowLink(false, sb);
                }
            }
        }

        /// <summary>
        /// Marshals the export onto the UI thread with a null form. Invoke waits for it to finish.
        /// </summary>
        public void ExportFresnelToKMZInvokable(bool promptUser, string fileName)
        {
            if (InvokeRequired)
            {
                Form aForm = null;
                object[] oArray = new object[] { promptUser, fileName, aForm };
                ExportKMZDelegate theExportKMZDelegate;
                theExportKMZDelegate = new ExportKMZDelegate(this.ExportFresnelToKMZ);
                Invoke(theExportKMZDelegate, oArray);
            }
            else
            {
                this.ExportFresnelToKMZ(promptUser, fileName, null);
            }
        }
        /// <summary>
        /// Exports the focused link's Fresnel zones to KML/KMZ. The terrain path and obstructions
        /// are computed into a fresh PathLossInfo, so the chart's _PathLossInfo is left untouched.
        /// If that step returns an error, it is shown and nothing is exported.
        /// </summary>
        public void ExportFresnelToKMZ(bool promptUser, string fileName, Form aForm)
        {
            LinkInfo mLinkInfo = _LinkInfoList.GetFocusLink();
            List<LinkInfo> linkInfoList = new List<LinkInfo>();
            linkInfoList.Add(mLinkInfo);
            var pathLossInfo = new PathLossInfo();
            string error = LinkStudyUtils.TerrainPathFileAndObstructions(mLinkInfo, _LinkGroups, _LinkReliabilityInfos,
                _CommonBlocksInfo, ref pathLossInfo, aForm, _LteAMODList);
            if (error.Length > 0)
            {
                MessageBox.Show(error + "\nLink Study not run!");
                return;
            }

            List<List<PathLossInfo.ClutterPathInfo>> clutterPathLoss = new List<List<PathLossInfo.ClutterPathInfo>>();

            clutterPathLoss.Add(pathLossInfo.ClutterPathLossData);

            // The displayed flags, pen colours and zone percentages are parallel lists, where
            // index 0 to 2 is Fresnel zone radius 1 to 3 from the style dialog.
            List<bool> isDisplayedList = new List<bool>();
            isDisplayedList.Add(_StyleDialog.ShowFresnelZoneRadiusNo1);
            isDisplayedList.Add(_StyleDialog.ShowFresnelZoneRadiusNo2);
            isDisplayedList.Add(_StyleDialog.ShowFresnelZoneRadiusNo3);
            List<System.Drawing.Color> penColorList = new List<System.Drawing.Color>();
            penColorList.Add(_StyleDialog.FresnelZoneRadiusPenNo1.Color);
            penColorList.Add(_StyleDialog.FresnelZoneRadiusPenNo2.Color);
            penColorList.Add(_StyleDialog.FresnelZoneRadiusPenNo3.Color);
            List<double> percentFZList = new List<double>(); percentFZList.Add(_StyleDialog.FresnelZoneRadiusNo1);percentFZList.Add(_StyleDialog.FresnelZoneRadiusNo2);percentFZList.Add(_StyleDialog.FresnelZoneRadiusNo3);

            int groupIndex = (int)(mLinkInfo.IsReverseFocused() ? mLinkInfo.Second.PropagationGroup : mLinkInfo.First.PropagationGroup);
            // The k-factor comes from the prop model of the focused direction's propagation group,
            // the same lookup used for the chart.
            PropModel propModel = _CommonBlocksInfo.PropModels.GetOneBasedPropModel(groupIndex);
            List<double> kFactor = new List<double>(); kFactor.Add(propModel.KFactor);

            LinkStudyUtils.GenerateFresnelAndKML(promptUser, fileName, linkInfoList, clutterPathLoss,
                System.Drawing.Color.Red, isDisplayedList, penColorList, percentFZList, kFactor,
                _LinkColorDictionary);
        }

        /// <summary>
        /// Copies the antenna heights edited on the chart back to the focused link. Under the
        /// ENGLISH measurement system the chart values are feet and are converted to metres, so 100
        /// ft is stored as 30.48 m.
        /// </summary>
        private void UpdateTxRxChangesFromChart()
        {
            LinkInfo linkInfo = this._LinkInfoList.GetFocusLink();
            LinkAntennaInfo txInfo = LinkInfoList.GetTx(linkInfo);
            LinkAntennaInfo rxInfo = LinkInfoList.GetRx(linkInfo);
            double height = linkChart1.TxAntHeight;
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
                height = height * 0.3048;
            txInfo.AntennaHeight = height;

            height = linkChart1.RxAntHeight;
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
                height = height * 0.3048;
            rxInfo.AntennaHeight = height;
        }
        #endregion
        #endregion
    }
}
