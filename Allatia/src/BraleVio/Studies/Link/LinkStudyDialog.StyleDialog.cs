/*
 * Moves the link-profile style settings between three places: the stored preferences
 * (_LinkStudyPrefs, _LinkLabels and the ground-cover colour XML), a style dialog object held in
 * _StyleDialog, and the profile chart linkChart1. SetupStyleDialog builds a fresh dialog from the
 * stored values and pushes the same pens and brushes to the chart. DisplayStyleDialog shows that
 * dialog and, on OK, applies its choices to the chart, writes them back through
 * UpdateDataFromStyleDialog and then rebuilds the dialog with SetupStyleDialog. Along the way,
 * ALLATIA pen, fill and font descriptions are converted to and from GDI+ Pen, Brush and Font
 * objects, and the vertical scale is scaled by 3.280839895013123 when the map is not metric. Also
 * here are the flat/curved earth toolbar toggle, a parser for the ground-cover colour XML, and two
 * close helpers that either show an error or append it to ErrorString.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Windows.Forms.DataVisualization.Charting;
using ALLATIA.Core;
using ALLATIA.Core.ALLATIAColor;
using ALLATIA.Core.Link;



using ALLATIA.Core;


namespace BraleVio.Studies.Link
{
    public partial class LinkStudyDialog : Form
    {
        /// <summary>
        /// Builds a new style dialog whose contents come only from the stored prefs and labels. It
        /// also configures the chart's pens, brushes and visibility flags, so calling it refreshes
        /// both the dialog and the chart.
        /// </summary>
        private void SetupStyleDialog()
        {
            // The previous _StyleDialog is replaced on every call, so any edits that were never
            // written back to _LinkStudyPrefs are dropped.
            _StyleDialog = new LinkStudyPrefs();

            LinkInfo li = _LinkInfoList.GetFocusLink();
            LinkSiteInfo si = li.IsReverseFocused() ? li.First : li.Second;
            int index = _LinkReliabilityInfos.GetZeroIndexFromLinkReliabilityName(si.LinkReceiverInfo.LinkReliabilityName);
            LinkReliabilityInfo lri = _LinkReliabilityInfos[index];

            // Prefs hold doubles and the dialog holds floats, so radii and K factors are narrowed
            // here and widened again in UpdateDataFromStyleDialog.
            _StyleDialog.FresnelZoneRadiusNo1 = (float) _LinkStudyPrefs.FresnelZoneRadiusNo1;
            _StyleDialog.FresnelZoneRadiusNo2 = (float) _LinkStudyPrefs.FresnelZoneRadiusNo2;
            _StyleDialog.FresnelZoneRadiusNo3 = (float) _LinkStudyPrefs.FresnelZoneRadiusNo3;
            _StyleDialog.ShowFresnelZoneRadiusNo1 = _LinkStudyPrefs.ShowFresnelZoneRadiusNo1;
            _StyleDialog.ShowFresnelZoneRadiusNo2 = _LinkStudyPrefs.ShowFresnelZoneRadiusNo2;
            _StyleDialog.ShowFresnelZoneRadiusNo3 = _LinkStudyPrefs.ShowFresnelZoneRadiusNo3;
            _StyleDialog.FresnelZoneRadiusPenNo1 = ALLATIAPenToNETPen(_LinkStudyPrefs.FresnelZoneRadiusPenNo1);
            _StyleDialog.FresnelZoneRadiusPenNo2 = ALLATIAPenToNETPen(_LinkStudyPrefs.FresnelZoneRadiusPenNo2);
            _StyleDialog.FresnelZoneRadiusPenNo3 = ALLATIAPenToNETPen(_LinkStudyPrefs.FresnelZoneRadiusPenNo3);
            _StyleDialog.KFactor2 = (float)_LinkStudyPrefs.KFactorNo2;
            _StyleDialog.KFactor3 = (float)_LinkStudyPrefs.KFactorNo3;
            _StyleDialog.ShowKFactorNo2 = _LinkStudyPrefs.ShowKFactorNo2;
            _StyleDialog.ShowKFactorNo3 = _LinkStudyPrefs.ShowKFactorNo3;
            _StyleDialog.KFactorPenNo2 = ALLATIAPenToNETPen(_LinkStudyPrefs.KFactorPenNo2);
            _StyleDialog.KFactorPenNo3 = ALLATIAPenToNETPen(_LinkStudyPrefs.KFactorPenNo3);
            // Upper limit for the scale field in display units: 999.999 when metric, about 3280.84
            // otherwise. It is set before the scale, so a scale above 999.999 fits. This test
            // reads isMetric, while the scale conversion below reads MapPrefInfo.MeasurementSystem.
            _StyleDialog.TopScale = 999.999 * (isMetric == true ? 1.0 : 3.280839895013123);
            // Converts the stored scale to display units. For example, a stored 100 becomes about
            // 328.084 when the map is not metric, and UpdateDataFromStyleDialog divides by the
            // same factor to get back 100.
            _StyleDialog.VerticalScale = (float)(_LinkStudyPrefs.VerticalScale * (ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC ? 1.0 : 3.280839895013123));
            _StyleDialog.UseVerticalScale = _LinkStudyPrefs.UseVerticalScale;
            _StyleDialog.Metric = isMetric;

            // The chart takes its radii and K factors from the dialog values just set, so it sees
            // the float-rounded numbers rather than the stored doubles.
            linkChart1.FresnelZoneRadius1 = _StyleDialog.FresnelZoneRadiusNo1;
            linkChart1.FresnelZoneRadius2 = _StyleDialog.FresnelZoneRadiusNo2;
            linkChart1.FresnelZoneRadius3 = _StyleDialog.FresnelZoneRadiusNo3;
            linkChart1.KFactor2 = (double)_StyleDialog.KFactor2;
            linkChart1.KFactor3 = (double)_StyleDialog.KFactor3;
            linkChart1.ShowKFactor2 = _StyleDialog.ShowKFactorNo2;
            linkChart1.ShowKFactor3 = _StyleDialog.ShowKFactorNo3;

            // Each ALLATIA font carries its own ForeColor. The dialog keeps the .NET font and the
            // colour as separate values, and NETFontToALLATIAFont joins them again when saving.
            _StyleDialog.GridFont = ALLATIAFontToNETFont(_LinkStudyPrefs.GraphLabelFont);
            _StyleDialog.GridFontColor = COLORREFtoNET(_LinkStudyPrefs.GraphLabelFont.ForeColor);
            _StyleDialog.PrintFont = ALLATIAFontToNETFont(_LinkStudyPrefs.PrintColumnFont);
            _StyleDialog.PrintFontColor = COLORREFtoNET(_LinkStudyPrefs.PrintColumnFont.ForeColor);
            _StyleDialog.NoLandUseColor = COLORREFtoNET(_LinkStudyPrefs.DefaultGroundCoverColor);
            _StyleDialog.ShowTitleOnChart = _LinkLabels.ShowTitleOnChart;
            _StyleDialog.PlotTitle = _LinkLabels.PlotTitle;
            _StyleDialog.PlotSubTitle = _LinkLabels.PlotSubtitle;
            _StyleDialog.PlotCreationDate = _LinkLabels.PlotCreationDate;
            _StyleDialog.FigureLabel = _LinkLabels.FigureLabel;
            _StyleDialog.Note1 = _LinkLabels.Note1;
            _StyleDialog.Note2 = _LinkLabels.Note2;
            _StyleDialog.Note3 = _LinkLabels.Note3;
            _StyleDialog.Note4 = _LinkLabels.Note4;
            _StyleDialog.Note5 = _LinkLabels.Note5;
            _StyleDialog.Note6 = _LinkLabels.Note6;
            _StyleDialog.Note7 = _LinkLabels.Note7;

            // Pass 0 handles the land-use clutter fill and pass 1 the building-profile fill. Both
            // passes use the same brush-building switch and differ only in where the style,
            // visibility and colour come from.
            for (int item = 0; item <= 1; item++)
            {
                // If the stored style matches none of the cases below, the shared black brush
                // stays in use.
                Brush b = System.Drawing.Brushes.Black;
                FillDesc.StyleType style = _LinkStudyPrefs.LandUseClutterFillStyle;
                bool show = _LinkStudyPrefs.ShowLandUseClutterData;
                // Land use has no stored fill colour, so its hatch foreground is always black.
                // Only the building pass replaces the colour with BuildingFill.Color.
                System.Drawing.Color solidBrushColor = System.Drawing.Color.Black;
                if (item == 1)
                {
                    style = _LinkStudyPrefs.BuildingFill.Style;
                    show = _LinkStudyPrefs.ShowBuildingProfiles;
                    solidBrushColor = COLORREFtoNET(_LinkStudyPrefs.BuildingFill.Color);
                }
                switch (style)
                {
                    case FillDesc.StyleType.SOLID:
                        // A solid land-use fill is always black, whatever colour is stored
                        // elsewhere.
                        if (item == 0)
                        {
                            b = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
                        }
                        else
                        {
                            b = new System.Drawing.SolidBrush(solidBrushColor);
                        }
                        break;
                    case FillDesc.StyleType.HORIZONTAL:
                        // Every hatch brush gets a white background and the pass's colour as its
                        // foreground.
                        b = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Horizontal, solidBrushColor, System.Drawing.Color.White);
                        break;
                    case FillDesc.StyleType.VERTICAL:
                        b = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Vertical, solidBrushColor, System.Drawing.Color.White);
                        break;
                    // The names are crossed on purpose: BACK_SLASH_DIAGONAL maps to
                    // ForwardDiagonal and FORWARD_SLASH_DIAGONAL to BackwardDiagonal.
                    // UpdateDataFromStyleDialog maps them back the same way, so a round trip keeps
                    // the stored style.
                    case FillDesc.StyleType.BACK_SLASH_DIAGONAL:
                        b = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal, solidBrushColor, System.Drawing.Color.White);
                        break;
                    case FillDesc.StyleType.FORWARD_SLASH_DIAGONAL:
                        b = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, solidBrushColor, System.Drawing.Color.White);
                        break;
                    case FillDesc.StyleType.CROSS:
                        b = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Cross, solidBrushColor, System.Drawing.Color.White);
                        break;
                    case FillDesc.StyleType.DIAGONAL_CROSS:
                        b = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.DiagonalCross, solidBrushColor, System.Drawing.Color.White);
                        break;
                }
                // The same brush object is handed to the dialog and to the chart.
                _StyleDialog.AddFillStyleInfo(item == 0 ? LinkStudyPrefs.FillStyleType.LAND_USE : LinkStudyPrefs.FillStyleType.BUILDING_PROFILE, show, b);
                if (item == 0)
                {
                    linkChart1.GroundCoverBrush = b;
                }
                else
                {
                    linkChart1.BuildingBrush = b;
                    // Visibility is read back from the dialog after AddFillStyleInfo, so the chart
                    // follows whatever the dialog recorded for this item.
                    linkChart1.ShowBuilding = _StyleDialog.ShowItem(LinkStudyPrefs.FillStyleType.BUILDING_PROFILE);
                }
            }

            // Walks every enum value from SIGNAL_PATH to GRID by numeric increment. A value in
            // that range with no branch below keeps a fresh PenDesc and visible false.
            for (LinkStudyPrefs.LineStyleType item = LinkStudyPrefs.LineStyleType.SIGNAL_PATH; item <= LinkStudyPrefs.LineStyleType.GRID; ++item)
            {
                PenDesc pd = new PenDesc();
                bool visible = false;

                if (item == LinkStudyPrefs.LineStyleType.SIGNAL_PATH)
                {
                    pd = _LinkStudyPrefs.SignalPathPen;
                    visible = _LinkStudyPrefs.ShowSignalPath;
                }
                else if (item == LinkStudyPrefs.LineStyleType.TERRAIN)
                {
                    pd = _LinkStudyPrefs.TerrainPen;
                    visible = _LinkStudyPrefs.ShowTerrainProfile;
                }
                else if (item == LinkStudyPrefs.LineStyleType.EARTH_PROFILE)
                {
                    // The earth-profile line reuses the second K-factor pen. It is visible only
                    // when the display is not curved earth, so SetFlatOrCurvedEarth must set
                    // curvedFlatDisplay before this runs for the flag to be right.
                    pd = _LinkStudyPrefs.KFactorPenNo2;
                    visible = curvedFlatDisplay == CurvedFlatDisplay.CURVEDEARTH ? false : true;
                }
                else if (item == LinkStudyPrefs.LineStyleType.OBSTACLES)
                {
                    pd = _LinkStudyPrefs.ObstaclePen;
                    visible = _LinkStudyPrefs.ShowObstacles;
                }
                else if (item == LinkStudyPrefs.LineStyleType.FRESNEL)
                {
                    pd = _LinkStudyPrefs.FresnelZoneRadiusPenNo1;
                    // The Fresnel line is always marked visible. The three radius lines get their
                    // own show flags when the chart is set up below.
                    visible = true;
                }
                else if (item == LinkStudyPrefs.LineStyleType.GRID)
                {
                    pd = _LinkStudyPrefs.GridPen;
                    visible = _LinkStudyPrefs.ShowGrid;
                }

                System.Drawing.Color color = COLORREFtoNET(pd.Color);
                // The width is narrowed to float. If the dash style matches no case below, the Pen
                // keeps its default Solid style.
                Pen p = new Pen(color, (float)pd.Width);
                PenDesc.DashStyleType pds = pd.Style;
                switch (pds)
                {
                    case PenDesc.DashStyleType.SOLID:
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;
                    case PenDesc.DashStyleType.DASH:
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;
                    case PenDesc.DashStyleType.DOT:
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        break;
                    case PenDesc.DashStyleType.DASH_DOT:
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        break;
                    case PenDesc.DashStyleType.DASH_DOT_DOT:
                        p.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                        break;
                }

                if (item == LinkStudyPrefs.LineStyleType.SIGNAL_PATH)
                {
                    // The chart receives a clone, while the dialog receives p itself through
                    // AddLineStyleInfo, so the two never share this Pen object.
                    linkChart1.SignalPathPen = (Pen)p.Clone();
                    linkChart1.ShowSignalPath = visible;
                }
                else if (item == LinkStudyPrefs.LineStyleType.TERRAIN)
                {
                    linkChart1.TerrainPathPen = (Pen)p.Clone();
                    linkChart1.ShowTerrainPath = visible;
                }
                else if (item == LinkStudyPrefs.LineStyleType.EARTH_PROFILE)
                {
                    // For earth profile, the chart gets both K-factor pens freshly converted from
                    // prefs instead of p, and no chart visibility flag is set for this item.
                    linkChart1.KFactorPen2 = ALLATIAPenToNETPen(_LinkStudyPrefs.KFactorPenNo2);
                    linkChart1.KFactorPen3 = ALLATIAPenToNETPen(_LinkStudyPrefs.KFactorPenNo3);
                }
                else if (item == LinkStudyPrefs.LineStyleType.OBSTACLES)
                {
                    linkChart1.ObstaclesPen = (Pen)p.Clone();
                    linkChart1.ShowObstacles = visible;
                }
                else if (item == LinkStudyPrefs.LineStyleType.FRESNEL)
                {
                    linkChart1.FresnelPen = (Pen)p.Clone();
                    linkChart1.ShowFresnelZone = visible;
                    linkChart1.ShowFresnelZoneRadius1 = _LinkStudyPrefs.ShowFresnelZoneRadiusNo1;
                    linkChart1.ShowFresnelZoneRadius2 = _LinkStudyPrefs.ShowFresnelZoneRadiusNo2;
                    linkChart1.ShowFresnelZoneRadius3 = _LinkStudyPrefs.ShowFresnelZoneRadiusNo3;
                    linkChart1.FresnelZoneRadiusPen1 = ALLATIAPenToNETPen(_LinkStudyPrefs.FresnelZoneRadiusPenNo1);
                    linkChart1.FresnelZoneRadiusPen2 = ALLATIAPenToNETPen(_LinkStudyPrefs.FresnelZoneRadiusPenNo2);
                    linkChart1.FresnelZoneRadiusPen3 = ALLATIAPenToNETPen(_LinkStudyPrefs.FresnelZoneRadiusPenNo3);
                }
                else if (item == LinkStudyPrefs.LineStyleType.GRID)
                {
                    linkChart1.GridPen = (Pen)p.Clone();
                    linkChart1.ShowGrid = visible;
                    // The grid division uses the dialog's display-unit scale, so it is in feet
                    // when the map is not metric.
                    linkChart1.GridVerticalScaleDivision = _StyleDialog.VerticalScale;
                    linkChart1.GridUseVerticalScale = _StyleDialog.UseVerticalScale;
                }
                _StyleDialog.AddLineStyleInfo(item, visible, p);
            }
            // The raw XML is handed over unparsed. It is only parsed when the dialog is closed
            // with OK.
            _StyleDialog.GroundCoverXML = _XMLGroundCoverColorXML;
            // Clutter visibility is set after the fill loop, so it reads the land-use flag the
            // dialog stored in pass 0.
            linkChart1.ShowClutter = _StyleDialog.ShowItem(LinkStudyPrefs.FillStyleType.LAND_USE);
        }

        /// <summary>
        /// Shows the style dialog modally. On OK, it pushes the dialog's choices to the chart,
        /// saves them to prefs and rebuilds the dialog.
        /// </summary>
        private void DisplayStyleDialog()
        {
            DialogResult dr = _StyleDialog.ShowDialog(this);
            // Any result other than OK leaves the chart, the prefs and the existing dialog object
            // unchanged.
            if (dr != DialogResult.OK)
            {
                return;
            }

            ALLATIA.Core.ALLATIAColor.ALLATIAColorMap colorMap;
            List<bool> showList;
            // As in DialogSetupData, the map is built only when colour XML is given. The return
            // value is ignored; when parsing fails the error is shown and an empty colour map
            // replaces the current one.
            if (_StyleDialog.GroundCoverXML.Length > 0)
            {
                GetGroundCoverColorResult(_StyleDialog.GroundCoverXML, out colorMap, out showList);
                _GroundCoverColorMap = colorMap;
            }

            // The chart is updated directly from the dialog first, including NoLandUseColor, which
            // SetupStyleDialog does not give the chart.
            linkChart1.GroundCoverBrush = _StyleDialog.GetFillStyleBrush(LinkStudyPrefs.FillStyleType.LAND_USE);
            linkChart1.NoLandUseColor = _StyleDialog.NoLandUseColor;
            linkChart1.ShowClutter = _StyleDialog.ShowItem(LinkStudyPrefs.FillStyleType.LAND_USE);
            linkChart1.BuildingBrush = _StyleDialog.GetFillStyleBrush(LinkStudyPrefs.FillStyleType.BUILDING_PROFILE);
            linkChart1.ShowBuilding = _StyleDialog.ShowItem(LinkStudyPrefs.FillStyleType.BUILDING_PROFILE);

            linkChart1.ShowSignalPath = _StyleDialog.ShowItem(LinkStudyPrefs.LineStyleType.SIGNAL_PATH);
            linkChart1.SignalPathPen = _StyleDialog.GetLineStylePen(LinkStudyPrefs.LineStyleType.SIGNAL_PATH);
            linkChart1.ShowTerrainPath = _StyleDialog.ShowItem(LinkStudyPrefs.LineStyleType.TERRAIN);
            linkChart1.TerrainPathPen = _StyleDialog.GetLineStylePen(LinkStudyPrefs.LineStyleType.TERRAIN);
            linkChart1.ShowObstacles = _StyleDialog.ShowItem(LinkStudyPrefs.LineStyleType.OBSTACLES);
            linkChart1.ObstaclesPen = _StyleDialog.GetLineStylePen(LinkStudyPrefs.LineStyleType.OBSTACLES);
            linkChart1.ShowFresnelZone = _StyleDialog.ShowItem(LinkStudyPrefs.LineStyleType.FRESNEL);
            linkChart1.FresnelPen = _StyleDialog.GetLineStylePen(LinkStudyPrefs.LineStyleType.FRESNEL);
            linkChart1.FresnelZoneRadius1 = _StyleDialog.FresnelZoneRadiusNo1;
            linkChart1.FresnelZoneRadius2 = _StyleDialog.FresnelZoneRadiusNo2;
            linkChart1.FresnelZoneRadius3 = _StyleDialog.FresnelZoneRadiusNo3;
            linkChart1.KFactor2 = _StyleDialog.KFactor2;
            linkChart1.KFactor3 = _StyleDialog.KFactor3;
            linkChart1.ShowKFactor2 = _StyleDialog.ShowKFactorNo2;
            linkChart1.ShowKFactor3 = _StyleDialog.ShowKFactorNo3;

            // Order matters here. UpdateDataFromStyleDialog must save before SetupStyleDialog,
            // because SetupStyleDialog reads _LinkStudyPrefs and replaces _StyleDialog; swapping
            // the two calls would discard the user's edits.
            UpdateDataFromStyleDialog();
            SetupStyleDialog();
            UpdateTxRxChangesFromChart();
            // Calls the link-selection handler directly with null arguments to redraw for the
            // current link.
            _tsLinkNames_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Public entry point that reruns the direction-button handler with null sender and
        /// arguments, refreshing the display as a click would.
        /// </summary>
        public void UpdateDisplayForOutsideFunction()
        {
            _tsbDirection_Click(null, null);
        }

        /// <summary>
        /// Reverses SetupStyleDialog: it copies every dialog value back into _LinkStudyPrefs and
        /// _LinkLabels, converting .NET pens, brushes and fonts to ALLATIA descriptions.
        /// </summary>
        private void UpdateDataFromStyleDialog()
        {
            LinkInfo li = _LinkInfoList.GetFocusLink();
            LinkSiteInfo si = li.IsReverseFocused() ? li.First : li.Second;
            int index = _LinkReliabilityInfos.GetZeroIndexFromLinkReliabilityName(si.LinkReceiverInfo.LinkReliabilityName);
            LinkReliabilityInfo lri = _LinkReliabilityInfos[index];


            _LinkStudyPrefs.FresnelZoneRadiusNo1 = (double) _StyleDialog.FresnelZoneRadiusNo1;
            _LinkStudyPrefs.FresnelZoneRadiusNo2 = (double) _StyleDialog.FresnelZoneRadiusNo2;
            _LinkStudyPrefs.FresnelZoneRadiusNo3 = (double) _StyleDialog.FresnelZoneRadiusNo3;
            _LinkStudyPrefs.ShowFresnelZoneRadiusNo1 = _StyleDialog.ShowFresnelZoneRadiusNo1;
            _LinkStudyPrefs.ShowFresnelZoneRadiusNo2 = _StyleDialog.ShowFresnelZoneRadiusNo2;
            _LinkStudyPrefs.ShowFresnelZoneRadiusNo3 = _StyleDialog.ShowFresnelZoneRadiusNo3;

            // The first radius pen and the second K-factor pen written here are overwritten
            // further down by the FRESNEL and EARTH_PROFILE line-style pens, so the line-style
            // choices win.
            _LinkStudyPrefs.FresnelZoneRadiusPenNo1 = NETPenToALLATIAPen(_StyleDialog.FresnelZoneRadiusPenNo1);
            _LinkStudyPrefs.FresnelZoneRadiusPenNo2 = NETPenToALLATIAPen(_StyleDialog.FresnelZoneRadiusPenNo2);
            _LinkStudyPrefs.FresnelZoneRadiusPenNo3 = NETPenToALLATIAPen(_StyleDialog.FresnelZoneRadiusPenNo3);

            _LinkStudyPrefs.KFactorNo2 = (double)_StyleDialog.KFactor2;
            _LinkStudyPrefs.KFactorNo3 = (double)_StyleDialog.KFactor3;
            _LinkStudyPrefs.ShowKFactorNo2 = _StyleDialog.ShowKFactorNo2;
            _LinkStudyPrefs.ShowKFactorNo3 = _StyleDialog.ShowKFactorNo3;

            _LinkStudyPrefs.KFactorPenNo2 = NETPenToALLATIAPen(_StyleDialog.KFactorPenNo2);
            _LinkStudyPrefs.KFactorPenNo3 = NETPenToALLATIAPen(_StyleDialog.KFactorPenNo3);

            // Converts back to stored units. For example, 328.084 entered on a non-metric map is
            // stored as about 100.
            _LinkStudyPrefs.VerticalScale = _StyleDialog.VerticalScale / (ALLATIA.Core.MapPrefInfo.MeasurementSystem == ALLATIA.Geo.MeasurementSystem.METRIC ? 1.0 : 3.280839895013123);
            _LinkStudyPrefs.UseVerticalScale = _StyleDialog.UseVerticalScale;

            _LinkStudyPrefs.GraphLabelFont = NETFontToALLATIAFont(_StyleDialog.GridFont, _StyleDialog.GridFontColor);
            _LinkStudyPrefs.PrintColumnFont = NETFontToALLATIAFont(_StyleDialog.PrintFont, _StyleDialog.PrintFontColor);
            // The no-land-use colour is stored as a plain colour, separate from the clutter fill
            // style.
            _LinkStudyPrefs.DefaultGroundCoverColor = new ALLATIA.Core.Color(_StyleDialog.NoLandUseColor);

            _LinkLabels.ShowTitleOnChart = _StyleDialog.ShowTitleOnChart;
            _LinkLabels.PlotTitle = _StyleDialog.PlotTitle;
            _LinkLabels.PlotSubtitle = _StyleDialog.PlotSubTitle;
            _LinkLabels.PlotCreationDate = _StyleDialog.PlotCreationDate;
            _LinkLabels.FigureLabel = _StyleDialog.FigureLabel;
            _LinkLabels.Note1 = _StyleDialog.Note1;
            _LinkLabels.Note2 = _StyleDialog.Note2;
            _LinkLabels.Note3 = _StyleDialog.Note3;
            _LinkLabels.Note4 = _StyleDialog.Note4;
            _LinkLabels.Note5 = _StyleDialog.Note5;
            _LinkLabels.Note6 = _StyleDialog.Note6;
            _LinkLabels.Note7 = _StyleDialog.Note7;

            // Pass 0 saves the land-use fill and pass 1 the building fill. The brush type decides
            // which FillDesc style is written.
            for (int item = 0; item <= 1; item++)
            {
                Brush b = System.Drawing.Brushes.Black;
                if (item == 0)
                {
                    b = _StyleDialog.GetFillStyleBrush(LinkStudyPrefs.FillStyleType.LAND_USE);
                    _LinkStudyPrefs.ShowLandUseClutterData = _StyleDialog.ShowItem(LinkStudyPrefs.FillStyleType.LAND_USE);
                }
                else
                {
                    b = _StyleDialog.GetFillStyleBrush(LinkStudyPrefs.FillStyleType.BUILDING_PROFILE);
                    _LinkStudyPrefs.ShowBuildingProfiles = _StyleDialog.ShowItem(LinkStudyPrefs.FillStyleType.BUILDING_PROFILE);
                }

                System.Drawing.Color solidBrushColor = System.Drawing.Color.Black;
                SolidBrush sb = new SolidBrush(System.Drawing.Color.Black);
                // The brush counts as solid only if its runtime type is exactly SolidBrush; any
                // other brush is handled as a hatch.
                if (b.GetType() == sb.GetType())
                {
                    solidBrushColor = ((SolidBrush)b).Color;
                    if (item == 0)
                    {
                        // For land use, only the style is saved; the solid colour is not kept,
                        // which matches SetupStyleDialog always rebuilding it as black.
                        _LinkStudyPrefs.LandUseClutterFillStyle = FillDesc.StyleType.SOLID;
                    }
                    else
                    {
                        _LinkStudyPrefs.BuildingFill.Style = FillDesc.StyleType.SOLID;
                        _LinkStudyPrefs.BuildingFill.Color = new ALLATIA.Core.Color(solidBrushColor);
                    }
                }
                else
                {
                    // The hatch foreground becomes the saved colour, and the hatch style picks the
                    // FillDesc style. A hatch style not listed leaves the previous stored style
                    // unchanged.
                    solidBrushColor = ((HatchBrush)b).ForegroundColor;
                    switch (((HatchBrush)b).HatchStyle)
                    {
                        case HatchStyle.Horizontal:
                            if (item == 0)
                            {
                                _LinkStudyPrefs.LandUseClutterFillStyle = FillDesc.StyleType.HORIZONTAL;
                            }
                            else
                            {
                                _LinkStudyPrefs.BuildingFill.Style = FillDesc.StyleType.HORIZONTAL;
                            }
                            break;
                        case HatchStyle.Vertical:
                            if (item == 0)
                            {
                                _LinkStudyPrefs.LandUseClutterFillStyle = FillDesc.StyleType.VERTICAL;
                            }
                            else
                            {
                                _LinkStudyPrefs.BuildingFill.Style = FillDesc.StyleType.VERTICAL;
                            }
                            break;
                        // This is the reverse of the crossed mapping in SetupStyleDialog:
                        // ForwardDiagonal is saved as BACK_SLASH_DIAGONAL.
                        case HatchStyle.ForwardDiagonal:
                            if (item == 0)
                            {
                                _LinkStudyPrefs.LandUseClutterFillStyle = FillDesc.StyleType.BACK_SLASH_DIAGONAL;
                            }
                            else
                            {
                                _LinkStudyPrefs.BuildingFill.Style = FillDesc.StyleType.BACK_SLASH_DIAGONAL;
                            }
                            break;
                        case HatchStyle.BackwardDiagonal:
                            if (item == 0)
                            {
                                _LinkStudyPrefs.LandUseClutterFillStyle = FillDesc.StyleType.FORWARD_SLASH_DIAGONAL;
                            }
                            else
                            {
                                _LinkStudyPrefs.BuildingFill.Style = FillDesc.StyleType.FORWARD_SLASH_DIAGONAL;
                            }
                            break;
                        case HatchStyle.Cross:
                            if (item == 0)
                            {
                                _LinkStudyPrefs.LandUseClutterFillStyle = FillDesc.StyleType.CROSS;
                            }
                            else
                            {
                                _LinkStudyPrefs.BuildingFill.Style = FillDesc.StyleType.CROSS;
                            }
                            break;
                        case HatchStyle.DiagonalCross:
                            if (item == 0)
                            {
                                _LinkStudyPrefs.LandUseClutterFillStyle = FillDesc.StyleType.DIAGONAL_CROSS;
                            }
                            else
                            {
                                _LinkStudyPrefs.BuildingFill.Style = FillDesc.StyleType.DIAGONAL_CROSS;
                            }
                            break;
                    }
                    // Only the building fill keeps its hatch colour; land use stores no colour.
                    if (item == 1)
                    {
                        _LinkStudyPrefs.BuildingFill.Color = new ALLATIA.Core.Color(solidBrushColor);
                    }
                }
                // This loop is nested in the fill loop, so it runs once for each of the two fill
                // passes.
                for (LinkStudyPrefs.LineStyleType lineItem = LinkStudyPrefs.LineStyleType.SIGNAL_PATH; lineItem <= LinkStudyPrefs.LineStyleType.GRID; ++lineItem)
                {
                    PenDesc pd = new PenDesc();
                    Pen resultPen = _StyleDialog.GetLineStylePen(lineItem);
                    // The width, dash style and colour are rebuilt into a new PenDesc, and a dash
                    // style not listed below is saved as SOLID.
                    pd.Width = resultPen.Width;
                    PenDesc.DashStyleType dst = PenDesc.DashStyleType.SOLID;
                    switch (resultPen.DashStyle)
                    {
                        case System.Drawing.Drawing2D.DashStyle.Solid:
                            dst = PenDesc.DashStyleType.SOLID;
                            break;
                        case System.Drawing.Drawing2D.DashStyle.Dash:
                            dst = PenDesc.DashStyleType.DASH;
                            break;
                        case System.Drawing.Drawing2D.DashStyle.Dot:
                            dst = PenDesc.DashStyleType.DOT;
                            break;
                        case System.Drawing.Drawing2D.DashStyle.DashDot:
                            dst = PenDesc.DashStyleType.DASH_DOT;
                            break;
                        case System.Drawing.Drawing2D.DashStyle.DashDotDot:
                            dst = PenDesc.DashStyleType.DASH_DOT_DOT;
                            break;
                    }
                    pd.Style = dst;
                    pd.Color = new ALLATIA.Core.Color(resultPen.Color);
                    if (lineItem == LinkStudyPrefs.LineStyleType.SIGNAL_PATH)
                    {
                        _LinkStudyPrefs.SignalPathPen = pd;
                        _LinkStudyPrefs.ShowSignalPath = _StyleDialog.ShowItem(LinkStudyPrefs.LineStyleType.SIGNAL_PATH);
                    }
                    else if (lineItem == LinkStudyPrefs.LineStyleType.TERRAIN)
                    {
                        _LinkStudyPrefs.TerrainPen = pd;
                        _LinkStudyPrefs.ShowTerrainProfile = _StyleDialog.ShowItem(LinkStudyPrefs.LineStyleType.TERRAIN);
                    }
                    else if (lineItem == LinkStudyPrefs.LineStyleType.EARTH_PROFILE)
                    {
                        // Earth-profile and Fresnel store only a pen, not visibility. Their
                        // visibility is derived in SetupStyleDialog from the display mode or is
                        // fixed.
                        _LinkStudyPrefs.KFactorPenNo2 = pd;
                    }
                    else if (lineItem == LinkStudyPrefs.LineStyleType.OBSTACLES)
                    {
                        _LinkStudyPrefs.ObstaclePen = pd;
                        _LinkStudyPrefs.ShowObstacles = _StyleDialog.ShowItem(LinkStudyPrefs.LineStyleType.OBSTACLES);
                    }
                    else if (lineItem == LinkStudyPrefs.LineStyleType.FRESNEL)
                    {
                        _LinkStudyPrefs.FresnelZoneRadiusPenNo1 = pd;
                    }
                    else if (lineItem == LinkStudyPrefs.LineStyleType.GRID)
                    {
                        _LinkStudyPrefs.GridPen = pd;
                        _LinkStudyPrefs.ShowGrid = _StyleDialog.ShowItem(LinkStudyPrefs.LineStyleType.GRID);
                    }
                }
            }
            // The dialog's colour XML becomes the stored XML that the next SetupStyleDialog hands
            // back to the dialog.
            _XMLGroundCoverColorXML = _StyleDialog.GroundCoverXML;
        }

        /// <summary>
        /// Switches the chart between flat and curved earth. The button for the mode not in use is
        /// shown and the other is hidden, so the toolbar always offers the switch to the other
        /// mode.
        /// </summary>
        private void SetFlatOrCurvedEarth(bool flatEarth)
        {
            if (flatEarth == false)
            {
                toolStripButtonFlatEarthDisplay.Enabled = true;
                toolStripButtonFlatEarthDisplay.Visible = true;

                toolStripButtonCurvedEarthDisplay.Enabled = false;
                toolStripButtonCurvedEarthDisplay.Visible = false;

                curvedFlatDisplay = CurvedFlatDisplay.CURVEDEARTH;
                // This dereferences _StyleDialog, so SetupStyleDialog must have run before this
                // method is called.
                _StyleDialog.EarthProfileEnabled = false;
            }
            else
            {
                // In flat mode, the flat button's checked state is flipped on each call rather
                // than set to a fixed value.
                toolStripButtonFlatEarthDisplay.Checked = !toolStripButtonFlatEarthDisplay.Checked;
                toolStripButtonCurvedEarthDisplay.Enabled = true;
                toolStripButtonCurvedEarthDisplay.Visible = true;

                toolStripButtonFlatEarthDisplay.Enabled = false;
                toolStripButtonFlatEarthDisplay.Visible = false;

                // SetupStyleDialog reads curvedFlatDisplay to decide whether the earth-profile
                // line is visible.
                curvedFlatDisplay = CurvedFlatDisplay.FLATEARTH;
                _StyleDialog.EarthProfileEnabled = true;
            }
        }

        /// <summary>
        /// Parses ground-cover colour XML: a SendCommand root with a showGroundCover attribute and
        /// a ColorMap child. Each child of ColorMap becomes one colour-map entry, and its
        /// description and uses flag go into parallel lists at the same index. It returns true on
        /// success; any exception is shown in a message box and returns false.
        /// </summary>
        private bool GetGroundCoverColorResult(string xmlResultStr, out ALLATIAColorMap colorMap, out List<bool> showList)
        {
            bool bNonZeroData = true;
            colorMap = new ALLATIA.Core.ALLATIAColor.ALLATIAColorMap();
            List<string> uses = new List<string>();
            showList = new List<bool>();
            try
            {
                XmlDocument xmlResult = new XmlDocument();
                // With no resolver, external entities and DTDs are not fetched while loading.
                xmlResult.XmlResolver = null;
                xmlResult.LoadXml(xmlResultStr);
                // A missing SendCommand root, ColorMap element or attribute causes a null
                // dereference, which is caught below and reported like any other parse error.
                XmlNode sendCommandNode = xmlResult["SendCommand"];
                sendCommandNode.Attributes["command"].Value = "cancel";
                string strResult = sendCommandNode.Attributes["showGroundCover"].Value;
                // The value must parse as a .NET Boolean ("true" or "false", case-insensitive), or
                // the whole call fails.
                bool showGroundCoverData = bool.Parse(strResult);

                XmlNode colorMapNode = sendCommandNode["ColorMap"];
                int num = colorMapNode.ChildNodes.Count;
                for (int i = 0; i < num; i++)
                {
                    XmlNode colorNode = colorMapNode.ChildNodes[i];
                    string desc = colorNode.Attributes["desc"].Value.Trim();
                    string val = colorNode.Attributes["val"].Value.Trim();
                    // Components are parsed as floats with the current culture and truncated. For
                    // example, "127.9" gives 127; a result outside 0 to 255 makes FromArgb throw,
                    // which is caught.
                    int red = (int)float.Parse(colorNode.Attributes["r"].Value.Trim());
                    int green = (int)float.Parse(colorNode.Attributes["g"].Value.Trim());
                    int blue = (int)float.Parse(colorNode.Attributes["b"].Value.Trim());
                    System.Drawing.Color color = System.Drawing.Color.FromArgb(red, green, blue);
                    ALLATIA.Core.ALLATIAColor.M_SymbolType symbolType = ALLATIA.Core.ALLATIAColor.M_Symbol.GetSymbol(colorNode.Attributes["symbol"].Value);
                    string strUse = colorNode.Attributes["desc"].Value;
                    bool show = bool.Parse(colorNode.Attributes["uses"].Value);
                    ALLATIA.Core.ALLATIAColor.ALLATIAColorMapEntry cme = new ALLATIAColorMapEntry();
                    cme.Value = double.Parse(val);
                    cme.Color = color;
                    cme.SymbolEntry = symbolType;
                    // The colour map, the descriptions list and showList are appended in the same
                    // order, so index i refers to the same node in all three.
                    colorMap.add(cme);
                    uses.Add(desc);
                    showList.Add(show);
                }
                // Descriptions is set only after every node parsed. On failure, entries added
                // before the bad node remain in colorMap and showList.
                colorMap.Descriptions = uses.ToArray();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
                bNonZeroData = false;
            }
            return bNonZeroData;


        }

        /// <summary>
        /// Reports an error and closes the form. When the form was opened from a dialog whose name
        /// contains CPEsToServerDialog, the message is appended to ErrorString instead of being
        /// shown. It returns false so a caller can write return ErrorAndExit(msg).
        /// </summary>
        private bool ErrorAndExit(string errStr)
        {
            // An empty message skips reporting, but the form is still closed.
            if (errStr.Length > 0)
            {
                if (_StartedFromAnotherDialog && _StartedFromDialogName.Contains("CPEsToServerDialog"))
                {
                    // Messages are joined with a carriage return. For example, an empty
                    // ErrorString plus "x" becomes "\rx", and a further "y" gives "\rx\ry".
                    ErrorString = ErrorString + "\r" + errStr;
                }
                else
                {
                    MessageBox.Show(errStr);

                }
            }

            Close();
            // Clears _Me after closing; ErrorAndClose does not do this.
            _Me = null;
            return false;
        }

        /// <summary>
        /// Same reporting rules as ErrorAndExit, but it leaves _Me set and returns nothing.
        /// </summary>
        private void ErrorAndClose(string errStr)
        {
            if (errStr.Length > 0)
            {
                if (_StartedFromAnotherDialog && _StartedFromDialogName.Contains("CPEsToServerDialog"))
                {
                    ErrorString = ErrorString + "\r" + errStr;
                }
                else
                {
                    MessageBox.Show(errStr);
                }
            }

            Close();
            return;
        }
    }
}
