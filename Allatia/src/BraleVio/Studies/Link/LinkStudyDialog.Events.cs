/*
 * Converts fonts, pens, colors and dash styles between the ALLATIA core types and System.Drawing,
 * loads XML from strings, reads and writes text files, and handles the link study dialog's
 * toolbar, button, selection and panel paint events. Toolbar clicks go through
 * toolStripButtonModeSelect, which sets modeZoomMoveAdd and the Tx/Rx move state, then redraws
 * linkChart1 with UpdateDisplay. A change of selected link or direction ends in
 * ChangeSelectedIndex, which copies antenna and terrain heights into the chart, derives the .link
 * and .build file names, rebuilds the terrain path and reloads the chart. The propagation model
 * and link details handlers both finish by running that same selection path again, so the chart
 * and panels show the edits. Each bottom panel repaints from the currently focused link and passes
 * the shared _printStringList by reference.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Xml;
using ALLATIA.Core;
using ALLATIA.Core.Tx;
using ALLATIA.Core.Link;
using ALLATIA.Core.Studies.Fortran;
using ALLATIA.Core.Studies.Fortran.Links;
using BraleVio.Studies.PropagationModels;
using BraleVio.RF_Systems.Links;
using ALLATIA.Geo;
using ALLATIA.Util.Help;
using ALLATIA.Util.Comm;
using System.Text.RegularExpressions;
using ALLATIA.Core.Tx.Group;
using allatia.pathProfile;
using System.Linq;


namespace BraleVio.Studies.Link
{
    #region LinkStudyDialog Form Header
    public partial class LinkStudyDialog : Form
    {
        #region Auxillary Functions
        /// <summary>
        /// Only the font name and point size are read from the ALLATIA font. The style is fixed at
        /// Regular whatever the source font carries.
        /// </summary>
        private System.Drawing.Font ALLATIAFontToNETFont(ALLATIA.Core.ALLATIAFont allatiaFont)
        {
            string fontName = allatiaFont.FontName;
            System.Drawing.FontStyle drawingFontStyle = FontStyle.Regular;
            return new Font(fontName, (float)allatiaFont.PointSize, drawingFontStyle);
        }
        
        /// <summary>
        /// Starts from a fresh ALLATIAFont, so each style flag is only ever switched on, never
        /// cleared. The name, the four style flags, the point size and the given color are copied
        /// across.
        /// </summary>
        private ALLATIA.Core.ALLATIAFont NETFontToALLATIAFont(System.Drawing.Font netFont, System.Drawing.Color netColor)
        {
            ALLATIA.Core.ALLATIAFont newAllatiaFont = new ALLATIA.Core.ALLATIAFont();
            string fontName = netFont.Name;
            newAllatiaFont.FontName = fontName;
            if (netFont.Bold == true)
            {
                newAllatiaFont.Bold(true);
            }
            if (netFont.Italic == true)
            {
                newAllatiaFont.Italicize(true);
            }
            if (netFont.Strikeout == true)
            {
                newAllatiaFont.StrikeOut(true);
            }
            if (netFont.Underline == true)
            {
                newAllatiaFont.Underline(true);
            }
            // The cast to int truncates the point size, so 8.25 pt becomes 8 and 10.9 pt becomes
            // 10.
            newAllatiaFont.SetPointSize((int)netFont.SizeInPoints);
            ALLATIA.Core.Color allatiaFontColor = new ALLATIA.Core.Color(netColor);
            newAllatiaFont.SetForegroundColor(allatiaFontColor);
            return newAllatiaFont;
        }

        /// <summary>
        /// The color goes through COLORREFtoNET, so the pen is always opaque. The width is cast to
        /// float, and the dash style is mapped by EDXDASHSTYLEtoNET.
        /// </summary>
        private Pen ALLATIAPenToNETPen(ALLATIA.Core.PenDesc penDesc)
        {
            Pen pen = new Pen(COLORREFtoNET(penDesc.Color), (float)penDesc.Width);
            pen.DashStyle = EDXDASHSTYLEtoNET(penDesc.Style);
            return pen;
        }

        /// <summary>
        /// Inverse of ALLATIAPenToNETPen. The pen color is wrapped in an ALLATIA Color, and the
        /// width is copied as is.
        /// </summary>
        private ALLATIA.Core.PenDesc NETPenToALLATIAPen(Pen aPen)
        {
            ALLATIA.Core.PenDesc penDesc = new ALLATIA.Core.PenDesc();
            penDesc.Color = new ALLATIA.Core.Color(aPen.Color);
            // Preset to SOLID, so any dash style without a case below, such as Custom, comes out
            // solid.
            ALLATIA.Core.PenDesc.DashStyleType dashStyle = ALLATIA.Core.PenDesc.DashStyleType.SOLID;

            switch (aPen.DashStyle)
            {
                case System.Drawing.Drawing2D.DashStyle.Solid:
                    dashStyle = ALLATIA.Core.PenDesc.DashStyleType.SOLID;
                    break;
                case System.Drawing.Drawing2D.DashStyle.Dash:
                    dashStyle = ALLATIA.Core.PenDesc.DashStyleType.DASH;
                    break;
                case System.Drawing.Drawing2D.DashStyle.Dot:
                    dashStyle = ALLATIA.Core.PenDesc.DashStyleType.DOT;
                    break;
                case System.Drawing.Drawing2D.DashStyle.DashDot:
                    dashStyle = ALLATIA.Core.PenDesc.DashStyleType.DASH_DOT;
                    break;
                case System.Drawing.Drawing2D.DashStyle.DashDotDot:
                    dashStyle = ALLATIA.Core.PenDesc.DashStyleType.DASH_DOT_DOT;
                    break;
                default:
                    break;
            }
            penDesc.Style = dashStyle;
            penDesc.Width = aPen.Width;
            return penDesc;
        }

        /// <summary>
        /// FromArgb with three components sets alpha to 255, so no transparency in the source color
        /// survives.
        /// </summary>
        public static System.Drawing.Color COLORREFtoNET(ALLATIA.Core.Color mfcColor)
        {
            return System.Drawing.Color.FromArgb(mfcColor.R, mfcColor.G, mfcColor.B);
        }
        /// <summary>
        /// Covers the five ALLATIA dash types one to one. Any other value keeps the Solid preset.
        /// </summary>
        public static System.Drawing.Drawing2D.DashStyle EDXDASHSTYLEtoNET(ALLATIA.Core.PenDesc.DashStyleType allatiaDashStyle)
        {
            System.Drawing.Drawing2D.DashStyle netDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            switch (allatiaDashStyle)
            {
                case ALLATIA.Core.PenDesc.DashStyleType.SOLID:
                    netDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    break;
                case ALLATIA.Core.PenDesc.DashStyleType.DASH:
                    netDashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    break;
                case ALLATIA.Core.PenDesc.DashStyleType.DOT:
                    netDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    break;
                case ALLATIA.Core.PenDesc.DashStyleType.DASH_DOT:
                    netDashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                    break;
                case ALLATIA.Core.PenDesc.DashStyleType.DASH_DOT_DOT:
                    netDashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                    break;
                default:
                    break;
            }
            return netDashStyle;
        }

        /// <summary>
        /// Returns null for a null or empty string. Otherwise it returns only the first node the
        /// reader reaches, together with its subtree, built as a node of a new XmlDocument.
        /// </summary>
        protected XmlNode PrepareXML(string xmlString)
        {
            if (xmlString == null || xmlString == "") return null;

            StringReader sr = new StringReader(xmlString);
            XmlReaderSettings xrs = new XmlReaderSettings();
            // With comments and insignificant whitespace skipped, the first Read lands on the
            // first real markup node rather than on leading blanks or a comment.
            xrs.IgnoreComments = true;
            xrs.IgnoreWhitespace = true;
            XmlReader r = XmlReader.Create(sr, xrs);
            // Read must run before ReadNode, which reads the node at the current position and
            // needs the reader placed on it.
            r.Read();
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlNode = xmlDoc.ReadNode(r);

            // Closing the readers here is safe for the caller because ReadNode has already built
            // the node tree in memory.
            r.Close();
            sr.Close();
            return xmlNode;
        }

        //! Generic routine to get a string for a specific enum value.
        //! You pass this routine the object which has the property whose
        //! value is of type enum.  And pass the enum's value.  Then you
        //! must pass the property name as a string.
        private static String EnumTypeToString(
            Object baseObj,         // tx or rx object
            Object enumVal,         // value whose string is desired
            String propName)        // property name
        {
            // Stays empty when a strings table exists but no field value equals enumVal.
            String strVal = "";

            // propName must name a public property on the runtime type of baseObj; otherwise
            // propInfo is null and the next line throws.
            Type objType = baseObj.GetType(); 
            System.Reflection.PropertyInfo propInfo = objType.GetProperty(propName);
            // The property's type is expected to be an enum. Its public fields are listed so that
            // each one can be matched against enumVal by index in the loop below.
            System.Reflection.FieldInfo[] fields = propInfo.PropertyType.GetFields();

            LinkReliabilityInfo linkRelInfo = new LinkReliabilityInfo();
            Type linkInfoType = linkRelInfo.GetType();
            // Looks for a table named after the enum type plus "Strings" on LinkReliabilityInfo;
            // for an enum type named Foo it reads field FooStrings.
            System.Reflection.FieldInfo strInfo = linkInfoType.GetField(propInfo.PropertyType.Name + "Strings");

            if (strInfo == null)
            {//Get type and convert to string
                // With no strings table, the property's current value on baseObj is used rather
                // than enumVal. It is returned as its underlying integer text, so a value stored
                // as 2 gives "2".
                Object val = propInfo.GetValue(baseObj, null);
                Object o = Convert.ChangeType(val, Enum.GetUnderlyingType(val.GetType()));
                return (o.ToString());
            }
            
            // If the field does not hold an array, strings is null, the loop condition fails at
            // once, and an empty string is returned.
            System.Array strings = strInfo.GetValue(propInfo) as System.Array;

            // Skips the field at index 0 and pairs field i with strings[i - 1]. The table must
            // therefore follow the same order as the enum's fields from index 1 on.
            for (Int32 i = 1; strings != null && i < fields.Length; ++i)
            {
                Object val = fields[i].GetValue(propInfo);
                // Equals compares boxed values by type as well as value, so enumVal must be a
                // value of this enum type; a plain int with the same number never matches.
                if (val.Equals(enumVal))
                {
                    strVal = strings.GetValue(i - 1).ToString();
                    break;
                }
            }

            return strVal;
        }

        /// <summary>
        /// Returns an empty string when the file does not exist. Lines are joined with no
        /// separator, so "&lt;a&gt;" followed by "&lt;b/&gt;" on the next line comes back as
        /// "&lt;a&gt;&lt;b/&gt;".
        /// </summary>
        private string GetFromFileAsString(string fileName)
        {
            string contentsString = "";
            if (File.Exists(fileName))
            {
                try
                {
                    // FileShare.ReadWrite lets the file be read while another process still has it
                    // open for writing.
                    FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    StreamReader sr = new StreamReader(fs);
                    while (!sr.EndOfStream)
                    {
                        string reader = sr.ReadLine();
                        contentsString += reader;
                    }
                    fs.Close();
                }
                catch (Exception ex)
                {
                    // Any read failure is rethrown as an ApplicationException carrying the file
                    // name and the original exception text, so callers see the path that failed.
                    string msg = "Problems reading: " + fileName + Environment.NewLine + ex.ToString();
                    throw new ApplicationException(msg);
                }
            }
            return contentsString;
        }

        /// <summary>
        /// Lays out a one-line XML string as indented lines. It splits on '&gt;', restores '&gt;'
        /// on each piece, and indents with spaces by nesting depth counted from startPos. Trace
        /// with startPos 0 and "&lt;a&gt;&lt;b/&gt;&lt;/a&gt;": "&lt;a" goes to level 1; "&lt;b/"
        /// goes to 2 and drops back to 1; "&lt;/a" rises to 2, is lowered to 1 for writing, then
        /// drops to 0. The result is " &lt;a&gt;", "  &lt;b/&gt;", " &lt;/a&gt;".
        /// </summary>
        private void WriteXMLFile(string fileName, string outStr, int startPos)
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                int level = startPos;
                // The indentation is cut from this fixed run of spaces. A nesting level longer
                // than the string makes Substring throw.
                string sbString = "                                                           ";
                // Text content stays attached to the tag that follows it: "<a>x</a>" splits into
                // "<a", "x</a" and "", so "x</a>" is written on one line at the indent of "<a>".
                string[] array = outStr.Split('>');
                string entry;
                foreach (string nStr in array)
                {
                    // Skips empty pieces, such as the one after the final '>'.
                    if (nStr.Length == 0)
                        continue;
                    level++;
                    // A closing tag is written at its parent's indent. The level is raised, then
                    // lowered again, and the startPos guard stops it from falling below the
                    // starting depth.
                    if (nStr.Contains("</") && level > startPos)
                    {
                        level--;
                    }
                    entry = nStr;
                    // Turns "<b /" into "<b/" so that self-closing tags are written without the
                    // space.
                    if (nStr.EndsWith(" /"))  // remove the space before a closing slash
                        entry = nStr.Substring(0, nStr.Length - 2) + "/";
                    writer.WriteLine(sbString.Substring(0, level) + entry + ">");
                    // After a closing or self-closing tag the level drops, so the next sibling
                    // starts at the same indent.
                    if (nStr.Contains("</") || nStr.EndsWith("/"))
                    {
                        if (level > startPos)
                        {
                            level--;
                        }
                    }
                }
                writer.Close();
            }
        }
        #endregion Auxillary Functions

        #region Events
        /// <summary>
        /// Connects PrintResults_PrintPage to the dialog's print document. It then blanks the print
        /// group box caption when printer settings are present.
        /// </summary>
        private void linkChart1_Load(object sender, EventArgs e)
        {
            _PrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(PrintResults_PrintPage);
            if (_PrintDocument != null && _PrintDocument.DefaultPageSettings != null && _PrintDocument.DefaultPageSettings.PrinterSettings != null)
                groupBoxPrint.Text = "";
        }

        private void LinkStudyDialog_Shown(object sender, EventArgs e)
        {
            // Shown fires after the form first appears, so when _DialogIsVisible is false the
            // dialog is displayed and then hidden straight away.
            Visible = _DialogIsVisible;
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Chart edits to Tx/Rx are copied back and the FlatEarth preference is saved from the
            // current display before Close, because closing runs FormClosing, which stops GEarthy
            // and clears _Me.
            UpdateTxRxChangesFromChart();
            _LinkStudyPrefs.FlatEarth = (curvedFlatDisplay == CurvedFlatDisplay.FLATEARTH);
            Close();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Unlike OK, this skips UpdateTxRxChangesFromChart and the FlatEarth preference write.
            Close();
        }

        /// <summary>
        /// Shared click handler for the toolbar buttons and the Tx/Rx menu items, told apart by
        /// sender. ResetZoomMoveAdd clears the previous mode first. Each recognized sender then
        /// updates state and falls through to one chart redraw. An unrecognized sender returns
        /// without redrawing.
        /// </summary>
        private void toolStripButtonModeSelect(object sender, EventArgs e)
        {
            ResetZoomMoveAdd();
            if (sender == toolStripButtonShowGEarthy)
            {
                // Starts GEarthy only when the button is not already checked. Afterwards the
                // checked state follows whether the SP server reports itself available, not the
                // click.
                if (!toolStripButtonShowGEarthy.Checked)
                    ShowGEarthy();
                toolStripButtonShowGEarthy.Checked = ALLATIA.Util.Comm.SPCommService.SPServer.IsAvailable();
            }
            else if (sender == toolStripButtonStyleDialog)
            {
                // The button stays checked only while DisplayStyleDialog runs and is unchecked
                // once it returns.
                toolStripButtonStyleDialog.Checked = true;
                DisplayStyleDialog();
                toolStripButtonStyleDialog.Checked = false;
            }
            else if (sender == toolStripButtonZoomWith2Points)
            {
                // Acts as a toggle. When the chart is zoomed, the zoom is reset and the button
                // unchecked; otherwise the button is checked. Either way the mode becomes
                // ZOOM2POINTS.
                if (linkChart1.IsZoomed)
                {
                    linkChart1.ZoomReset();
                    toolStripButtonZoomWith2Points.Checked = false;
                }
                else
                    toolStripButtonZoomWith2Points.Checked = true;
                modeZoomMoveAdd = ZoomMoveAddMode.ZOOM2POINTS;
            }
            else if (sender == toolStripButtonAddClutter)
            {
                // Switches to ADDMODCLUTTER only when the chart is not already in that mode.
                // Otherwise modeZoomMoveAdd is left as ResetZoomMoveAdd set it.
                if (linkChart1.ZoomMoveMode != ZoomMoveAddMode.ADDMODCLUTTER)
                {
                    toolStripButtonAddClutter.Checked = true;
                    modeZoomMoveAdd = ZoomMoveAddMode.ADDMODCLUTTER;
                }
            }
            else if (sender == toolStripButtonCurvedEarthDisplay)
            {
                SetFlatOrCurvedEarth(false);
            }
            else if (sender == toolStripButtonFlatEarthDisplay)
            {
                SetFlatOrCurvedEarth(true);
            }
            else if (sender == toolStripSplitButtonTxRxMove)
            {
                // The split button's main part repeats the sub-mode last chosen from its menu,
                // held in _moveTxRxStatus. The two height modes arm the chart for dragging, while
                // the three AGL choices act at once through TxRxMoveEndPoints and then call
                // ResetZoomMoveAdd.
                toolStripSplitButtonTxRxMove.Tag = "true";
                modeZoomMoveAdd = ZoomMoveAddMode.MOVETXRX;
                switch (_moveTxRxStatus)
                {
                    case MoveTxRxEnum.ChangeTxHt:
                        _moveTxRxStatus = MoveTxRxEnum.ChangeTxHt;
                        toolStripSplitButtonTxRxMove.Tag = "true";
                        toolStripSplitButtonTxRxMove.Text = "Change Tx Height";
                        toolStripSplitButtonTxRxMove.ToolTipText = "Change Tx Height";
                        modeZoomMoveAdd = ZoomMoveAddMode.MOVETXRX;
                        linkChart1.TxRxMoveMode = MoveTxRxEnum.ChangeTxHt;
                        break;
                    case MoveTxRxEnum.ChangeRxHt:
                        _moveTxRxStatus = MoveTxRxEnum.ChangeRxHt;
                        toolStripSplitButtonTxRxMove.Tag = "true";
                        toolStripSplitButtonTxRxMove.Text = "Change Rx Height";
                        toolStripSplitButtonTxRxMove.ToolTipText = "Change Rx Height";
                        modeZoomMoveAdd = ZoomMoveAddMode.MOVETXRX;
                        linkChart1.TxRxMoveMode = MoveTxRxEnum.ChangeRxHt;
                        break;
                    case MoveTxRxEnum.MinTxAGL:
                        linkChart1.TxRxMoveEndPoints("Min Tx AGL");
                        ResetZoomMoveAdd();
                        break;
                    case MoveTxRxEnum.MinRxAGL:
                        linkChart1.TxRxMoveEndPoints("Min Rx AGL");
                        ResetZoomMoveAdd();
                        break;
                    case MoveTxRxEnum.AutoAntennaAGL:
                        linkChart1.TxRxMoveEndPoints("Auto Antenna AGL");
                        ResetZoomMoveAdd();
                        break;
                    default:
                        break;
                }
            }
            else if (sender == toolStripMenuItemChangeTxHt)
            {
                // Menu items record the choice in _moveTxRxStatus and set the split button's
                // caption, so a later click on the button body repeats the same action.
                _moveTxRxStatus = MoveTxRxEnum.ChangeTxHt;
                toolStripSplitButtonTxRxMove.Tag = "true";
                toolStripSplitButtonTxRxMove.Text = "Change Tx Height";
                toolStripSplitButtonTxRxMove.ToolTipText = "Change Tx Height";
                modeZoomMoveAdd = ZoomMoveAddMode.MOVETXRX;
                linkChart1.TxRxMoveMode = MoveTxRxEnum.ChangeTxHt;
            }
            else if (sender == toolStripMenuItemChangeRxHt)
            {
                _moveTxRxStatus = MoveTxRxEnum.ChangeRxHt;
                toolStripSplitButtonTxRxMove.Tag = "true";
                toolStripSplitButtonTxRxMove.Text = "Change Rx Height";
                toolStripSplitButtonTxRxMove.ToolTipText = "Change Rx Height";
                modeZoomMoveAdd = ZoomMoveAddMode.MOVETXRX;
                linkChart1.TxRxMoveMode = MoveTxRxEnum.ChangeRxHt;
            }
            else if (sender == toolStripMenuItemMinTxAGL)
            {
                // The AGL items apply their change to the chart at once, then call
                // ResetZoomMoveAdd before the shared redraw.
                _moveTxRxStatus = MoveTxRxEnum.MinTxAGL;
                toolStripSplitButtonTxRxMove.Tag = "true";
                toolStripSplitButtonTxRxMove.Text = "Min Tx AGL";
                toolStripSplitButtonTxRxMove.ToolTipText = "Min Tx AGL";
                modeZoomMoveAdd = ZoomMoveAddMode.MOVETXRX;
                linkChart1.TxRxMoveEndPoints("Min Tx AGL");
                ResetZoomMoveAdd();
            }
            else if (sender == toolStripMenuItemMinRxAGL)
            {
                _moveTxRxStatus = MoveTxRxEnum.MinRxAGL;
                toolStripSplitButtonTxRxMove.Tag = "true";
                toolStripSplitButtonTxRxMove.Text = "Min Rx AGL";
                toolStripSplitButtonTxRxMove.ToolTipText = "Min Rx AGL";
                modeZoomMoveAdd = ZoomMoveAddMode.MOVETXRX;
                linkChart1.TxRxMoveEndPoints("Min Rx AGL");
                ResetZoomMoveAdd();
            }
            else if (sender == toolStripMenuItemAutoAntennaAGL)
            {
                _moveTxRxStatus = MoveTxRxEnum.AutoAntennaAGL;
                toolStripSplitButtonTxRxMove.Tag = "true";
                toolStripSplitButtonTxRxMove.Text = "Auto Antenna AGL";
                toolStripSplitButtonTxRxMove.ToolTipText = "Auto Antenna AGL";
                modeZoomMoveAdd = ZoomMoveAddMode.MOVETXRX;
                linkChart1.TxRxMoveEndPoints("Auto Antenna AGL");
                ResetZoomMoveAdd();
            }
            else
                return;
            // Reached by every recognized sender. It redraws the chart with the current mode, the
            // earth display and the ground cover color map.
            linkChart1.UpdateDisplay(modeZoomMoveAdd,
                curvedFlatDisplay,
                _GroundCoverColorMap);
            }
        #endregion Events

        private void LinkStudyDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on both the OK and Cancel paths. GEarthy is stopped and _Me is set to null as
            // the dialog goes away.
            StopGEarthy();
            _Me = null;
        }

        #region IndexChanged
        private void _tsLinkNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only need to update Tx/Rx values if from the main screen.
            if (!_StartedFromAnotherDialog) UpdateTxRxChangesFromChart();

            // The selected item's text must equal a link ID. SelectedItem must be non-null for the
            // lookup.
            ALLATIA.Core.Link.LinkInfo entry = _LinkInfoList.Find(p => p.GetLinkID() == _tsLinkNames.SelectedItem.ToString());
            // determine directionality
            if (entry.IsReverseFocused())
            {
                // The direction button's caption names the direction the user can switch to, so it
                // shows the opposite of the link's current focus.
                _tsbDirection.Text = "Forward";
            }
            else
            {
                _tsbDirection.Text = "Reverse";
            }
            ChangeSelectedIndex(entry);
        }

        /// <summary>
        /// Central refresh for a link. With the caption "Reverse" the current focus is forward, so
        /// forward focus is set, and the other way round. It then loads heights into the chart,
        /// derives the file names, rebuilds the terrain path, writes user obstacles, reloads the
        /// chart and updates GEarthy. A null link returns at once.
        /// </summary>
        public void ChangeSelectedIndex(ALLATIA.Core.Link.LinkInfo linkInfo)
        {
            double TxAntennaHeight;
            if (linkInfo == null) return;

            // Set the focus to forward or reverse
            if (_tsbDirection.Text == "Reverse")
                _LinkInfoList.SetListFocusForward(linkInfo);
            else
                _LinkInfoList.SetListFocusReverse(linkInfo);

            // Only need to set focus if from the main screen.
            if (!_StartedFromAnotherDialog)
                LinkSetFocus(new StringBuilder(_tsLinkNames.SelectedItem.ToString()), (_tsbDirection.Text == "Reverse"));

            // Heights are converted to feet in English mode by the feet-per-metre factor, so 30 m
            // becomes about 98.43 ft.
            LinkAntennaInfo Tx = LinkInfoList.GetTx(linkInfo);
            TxAntennaHeight = ((ALLATIA.Core.Tx.AntennaInfo)Tx).AntennaHeight;

            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                TxAntennaHeight *= 3.280839895013123;
            }
            linkChart1.TxAntHeight = TxAntennaHeight;
            LinkAntennaInfo Rx = LinkInfoList.GetRx(linkInfo);
            // The same local is reused to carry the Rx antenna height.
            TxAntennaHeight = ((ALLATIA.Core.Tx.AntennaInfo)Rx).AntennaHeight;
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                TxAntennaHeight *= 3.280839895013123;
            }
            linkChart1.RxAntHeight = TxAntennaHeight;
            // Terrain heights default to First as Tx and Second as Rx, and are swapped when the
            // link is reverse focused. The chart's Tx is then always the transmitting end in the
            // current focus.
            linkChart1.TxTerrainHt = linkInfo.First.Elevation;
            linkChart1.RxTerrainHt = linkInfo.Second.Elevation;
            if (linkInfo.IsReverseFocused())
            { 
                linkChart1.TxTerrainHt = linkInfo.Second.Elevation;
                linkChart1.RxTerrainHt = linkInfo.First.Elevation; 
            }
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                // The conversion runs after the swap, so both values end up in the same unit as
                // the antenna heights.
                linkChart1.TxTerrainHt *= 3.280839895013123;
                linkChart1.RxTerrainHt *= 3.280839895013123;
            }

            // The directory comes from the previous _TxRxLinkFileName, so that field must already
            // hold a path. For a reverse-focused link with First A and Second B in C:\study, the
            // names become C:\study\B-A.link and C:\study\B-A.build.
            string dirName = Path.GetDirectoryName(_TxRxLinkFileName);

            string txName = linkInfo.IsReverseFocused() ? linkInfo.Second.ID : linkInfo.First.ID;
            string rxName = linkInfo.IsReverseFocused() ? linkInfo.First.ID : linkInfo.Second.ID;

            _TxRxLinkFileName = dirName + "\\" + txName + "-" + rxName + ".link";
            // The name was just built to end in ".link", so LastIndexOf finds that extension and
            // it is swapped for ".build".
            int index = _TxRxLinkFileName.LastIndexOf(".link");
            _TxRxBuildFileName = _TxRxLinkFileName.Substring(0, index) + ".build";
            //if link files are nearly empty delete them and allow rebuild
            if (File.Exists(_TxRxLinkFileName))
            {
                FileInfo fileInfo = new FileInfo(_TxRxLinkFileName);
                // A link file of under 30 bytes counts as nearly empty.
                if (fileInfo.Length < 30)
                    File.Delete(_TxRxLinkFileName);
            }

            PathProfile tempPath;
            // Rebuilds the terrain path in AUTO_REBUILD mode from the link, groups, reliability
            // data and common blocks. A non-empty error string is shown through ErrorAndClose.
            String errorStr = ALLATIA.Core.Studies.Fortran.Links.Link.TerrainPathRebuild(ALLATIA.Core.Studies.Fortran.Links.Link.RebuildStatus.AUTO_REBUILD,
                                linkInfo,
                                _LinkGroups,
                                _LinkReliabilityInfos,
                                _CommonBlocksInfo,
                                out tempPath);
            if (errorStr.Length > 0)
            {
                ErrorAndClose(errorStr + "\nSelected link change not completed, Dialog will close!");
            }

            //write the file
            TerrainPathFile terrainPathFile = new TerrainPathFile(_TxRxLinkFileName, linkInfo.ObstacleList, linkInfo.IsForwardFocused());
            // The path file is written only when the link carries user obstacles.
            if (terrainPathFile.UserObstacleCount > 0)
                terrainPathFile.WriteFile();

            // If reloading the chart and buttons from the files fails, the dialog reports that the
            // study was not run and closes.
            if (!UpdateChartFromFileAndButtons())
                ErrorAndClose("Link Study Not Run!");

            // The KML file sits in a webroot folder beside the study directory. With dirName
            // C:\proj\links and link A-B it becomes C:\proj\webroot\A-B.kml.
            int repS = dirName.LastIndexOf(Path.DirectorySeparatorChar);
            string ThisKmlFile = dirName.Substring(0, repS) + @"\webroot\" + txName + "-" + rxName + ".kml";
            // _PreventGEUpdateOnIndexChange lets callers refresh the link without sending GEarthy
            // a new view.
            if (!_PreventGEUpdateOnIndexChange)
                GEarthyOnlyShowLink(_tsLinkNames.SelectedItem.ToString(), ThisKmlFile);
        }

        private void _tsbDirection_Click(object sender, EventArgs e)
        {
            // A null sender marks a call from code, which skips copying chart edits back before
            // the direction flips.
            if (sender != null) UpdateTxRxChangesFromChart();
            ALLATIA.Core.Link.LinkInfo entry = _LinkInfoList.Find(p => p.GetLinkID() == _tsLinkNames.SelectedItem.ToString());
            if (entry == null) return;

            // Caption "Reverse" means the user asked for reverse, so reverse focus is set and the
            // caption turns to "Forward". ChangeSelectedIndex reads the new caption and applies
            // the same focus again.
            if (_tsbDirection.Text == "Reverse")
            {
                _tsbDirection.Text = "Forward";
                _LinkInfoList.SetListFocusReverse(entry);
            }
            else
            {
                _tsbDirection.Text = "Reverse";
                _LinkInfoList.SetListFocusForward(entry);
            }
            ChangeSelectedIndex(entry);
        }
        #endregion IndexChange

        private void _btnPropModel_Click(object sender, EventArgs e)
        {
            // txGroups is null when the "TX" key is absent or holds a different type.
            TxGroups txGroups = _RFGroups.ContainsKey("TX") ? _RFGroups["TX"] as TxGroups : null;
            if (txGroups == null)
            {
                MessageBox.Show("Unable to find TX Group information.", "Error", MessageBoxButtons.OK);
            }

            PropagationModelsDlg modelsDlg = new PropagationModelsDlg(_SiteList, txGroups, _StudyPrefs, _PropModelIndexList, _1G2GSystemTypeInfos, _3GSystemTypeInfos, _CommonBlocksInfo, _DbClutterAttenuationFile);
            // On cancel nothing is copied back and the link is not refreshed.
            if (modelsDlg.ShowDialog() != DialogResult.OK) { return; }

            // When a delegate is supplied, the caller applies the model changes. Otherwise the
            // LINK index lists are copied into the links here.
            if (_PropModelsUpdateDelegate != null)
            {
                _PropModelsUpdateDelegate();
            }
            else
            {
                // Write Values to Arrays
                Dictionary<int, List<int>> propModelIndexInfos = _PropModelIndexList[PropagationModelsDlg.ClassType.LINK];
                int cnt = 0;
                foreach (LinkInfo linkInfo in _LinkInfoList)
                {
                    // Entry cnt of the LINK dictionary is paired with the cnt-th link in
                    // _LinkInfoList, so the keys must run 0 to n-1 in list order. Indices are
                    // zero-based and groups one-based, so index 0 becomes group 1.
                    List<int> propIndices = propModelIndexInfos[cnt];
                    linkInfo.First.PropagationGroup = (uint)propIndices[0] + 1;
                    linkInfo.Second.PropagationGroup = (uint)propIndices[1] + 1;
                    cnt++;
                }
            }

            // Update the combobox whether from the main screen or not.
            ALLATIA.Core.Studies.Fortran.PropModel.F_InitPropModels(_CommonBlocksInfo.PropModels, _CommonBlocksInfo.BuildingDbInfo, _CommonBlocksInfo.GcvrDbInfo);
            _tsLinkNames_SelectedIndexChanged(new object(), new EventArgs());
            _bStudyFilesRemoved = modelsDlg.StudyFilesRemoved;
        }

        #region Link Details Dialog
        /// <summary>
        /// Opens the link details dialog for the focused link. After OK it writes the propagation
        /// groups back into the LINK index list, rebuilds the terrain path, updates the chart
        /// distance, clears obstacles if the path length changed, and refreshes through
        /// ChangeSelectedIndex.
        /// </summary>
        private void _btnLinkDetails_Click(object sender, EventArgs e)
        {
            List<string> linkReliabilityNames = _LinkReliabilityInfos.GetLinkReliabilityNames();
            LinkInfo linkInfo = _LinkInfoList.GetFocusLink();
            // The length before editing is kept so that a change to the endpoints can be detected
            // afterwards.
            double startLengthKM = LinkStudyUtils.PathLengthInKM(linkInfo);

            //Set up data structure to pass around
            LinkDetailsDlg.LinkStudyData linkStudyData = new LinkDetailsDlg.LinkStudyData();
            linkStudyData.siteList = _SiteList;
            linkStudyData.propModelIndexList = _PropModelIndexList;
            linkStudyData.studyPrefs = _StudyPrefs;

            LinkDetailsDlg dlg = new LinkDetailsDlg(linkInfo, _CommonBlocksInfo, _RFGroups,
                _EquipmentList, linkReliabilityNames, linkStudyData,
                _ProjectedCoordSystem,
                _LinkDetailsOptions,
                _LteAMODList,
                _DbClutterAttenuationFile);

            if (dlg.ShowDialog() != DialogResult.OK) return;

            int selIdx = _tsLinkNames.SelectedIndex;
            Dictionary<int, List<int>> propModelIndexInfos = _PropModelIndexList[PropagationModelsDlg.ClassType.LINK];
            // Only a selected index inside the LINK dictionary's range is written. Groups are
            // one-based and indices zero-based, so group 3 is stored as 2.
            if (selIdx >= 0 && selIdx < propModelIndexInfos.Count())
            {
                List<int> modIndex = propModelIndexInfos[selIdx];
                modIndex[0] = (int)linkInfo.First.PropagationGroup - 1;
                modIndex[1] = (int)linkInfo.Second.PropagationGroup - 1;
            }

            // Have link details dialog save off the path.
            PathProfile tempPath;
            String errorStr = ALLATIA.Core.Studies.Fortran.Links.Link.TerrainPathRebuild(ALLATIA.Core.Studies.Fortran.Links.Link.RebuildStatus.AUTO_REBUILD,
                linkInfo,
                _LinkGroups,
                _LinkReliabilityInfos,
                _CommonBlocksInfo,
                out tempPath);
            // On a rebuild error the message is shown and the handler returns before the chart
            // distance and display are refreshed.
            if (errorStr.Length > 0)
            {
                MessageBox.Show(errorStr + "\nLink Details not saved!");
                return;
            }

            TerrainPathFile terrainPathFile = new TerrainPathFile(_TxRxLinkFileName, linkInfo.ObstacleList, linkInfo.IsForwardFocused());
            LinkSiteInfo firstSite = linkInfo.First;
            LinkSiteInfo secondSite = linkInfo.Second;
            if (linkInfo.IsReverseFocused())
            {
                firstSite = linkInfo.Second;
                secondSite = linkInfo.First;
            }
            // Calling terrainPathFile.WriteFile() here will write the antenna elevation used to determine
            // terrain elevation. This value is a decimal instead of the exact value found in the link and should 
            // not be written to the file.

            linkChart1.RxDist = LinkStudyUtils.PathLengthInKM(linkInfo);

            // The comparison is exact, so any change in the computed length clears the obstacle
            // list.
            double newLengthKM = LinkStudyUtils.PathLengthInKM(linkInfo);
            // If the lengths differ the obstacles are no longer valid.
            if (startLengthKM != newLengthKM)
            {
                linkInfo.ObstacleList.Clear();
            }
            ChangeSelectedIndex(linkInfo);
        }
        #endregion Link Details Dialog

        #region Report
        /// <summary>
        /// Asks for a .txt path under the project reports folder and writes a header, an underline,
        /// the input parameters and the performance lines for the focused link. The file is then
        /// opened in Notepad.
        /// </summary>
        private void _btnReport_Click(object sender, EventArgs e)
        {
            string reportsDir = ALLATIA.Util.DataPath.PrependProjectDir("reports");

            saveFileDialogReport.Title = "Save Report File";
            saveFileDialogReport.Filter = "Text file (*.txt)|*.txt";
            saveFileDialogReport.AddExtension = true;
            saveFileDialogReport.InitialDirectory = reportsDir;
            if (saveFileDialogReport.ShowDialog(this) != DialogResult.OK) { return; }

            // Get the file contents
            string reportFile = saveFileDialogReport.FileName;
            StringBuilder linkReportFile = new StringBuilder(Path.GetFullPath(reportFile));

            LinkInfo linkInfo = _LinkInfoList.GetFocusLink();
            // This flag comes from the focus direction, not from the earth display setting: it is
            // true whenever the link is not reverse focused.
            bool flatEarthModel = !linkInfo.IsReverseFocused();

            // Site IDs are ordered by focus, so a forward-focused link with First A and Second B
            // is named "A-B".
            string fSiteID = linkInfo.IsForwardFocused() ? linkInfo.First.ID : linkInfo.Second.ID;
            string sSiteID = linkInfo.IsForwardFocused() ? linkInfo.Second.ID : linkInfo.First.ID;
            string linkName = fSiteID + "-" + sSiteID;

            List<string> outStr = new List<string>();
            string reportHeader = "Report for: " + linkName;
            outStr.Add(reportHeader);
            StringBuilder sb = new StringBuilder();
            // Underlines the header with one dash per character; "Report for: A-B" has 15
            // characters and gets 15 dashes.
            sb.Append('-', reportHeader.Length);
            outStr.Add(sb.ToString());

            List<string> linkInparameters =
                LinkStudyReport.ParameterDataForPrintout(linkInfo,
                                                         flatEarthModel,
                                                         true,   // isMetric,
                                                         true,
                                                         _CommonBlocksInfo,
                                                         _ProjectedCoordSystem);
            outStr.AddRange(linkInparameters);

            // Distance to use for report is the dialog's RxDist.
            double distKm = linkChart1.RxDist;
            List<string> linkPerformanceList =
                LinkStudyReport.CreateLinkPerformanceList(linkInfo, flatEarthModel, distKm,
                                                            _PathLossInfo,
                                                            _CommonBlocksInfo,
                                                            _FlatFadeMargin,
                                                            _FadeMargin,
                                                            _FadeOutageTime,
                                                            _RainOutageTime,
                                                            _TotalReliability);
            outStr.AddRange(linkPerformanceList);
            // StreamWriter overwrites any existing file at the chosen path before Notepad opens
            // it.
            using (StreamWriter writer = new StreamWriter(linkReportFile.ToString()))
            {
                foreach (string line in outStr)
                {
                    writer.WriteLine(line);
                }
            }
            Process.Start("notepad.exe", linkReportFile.ToString());
        }
        #endregion Report

        #region GEarthy/KMZ Exporter methods

        private void _btnExportKMZ_Click(object sender, EventArgs e)
        {
            // Passes the fixed arguments true, an empty string and this dialog to
            // ExportFresnelToKMZ.
            ExportFresnelToKMZ(true, "", this);
        }
        #endregion GEarthy/KMZ Exporter methods

        #region Help
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            // Opens the help contents at the "linkstudydlg" topic key.
            CSharpHelpEngine.openHelpContents("linkstudydlg");
        }
        #endregion Help

        private void PanelBottom1_Paint(object sender, PaintEventArgs e)
        {
            // Any exception from clearing is swallowed, so the panel text is still drawn.
            try
            {
                e.Graphics.Clear(panelBottom1.BackColor);
            }
            catch (Exception ex)
            {
            }
            // Panel text always comes from the link currently focused in _LinkInfoList, not from
            // the paint event's sender.
            LinkInfo linkInfo = _LinkInfoList.GetFocusLink();

            // Panel 1 reads the coordinate system, datum and isMetric flag. The shared
            // _printStringList is passed by reference, as in the other panels.
            PanelBottom1_CreateText(e, linkInfo, _ProjectedCoordSystem, _Datum, isMetric, ref _printStringList);
        }

        private void PanelBottom2_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.Clear(panelBottom2.BackColor);
            }
            catch (Exception ex)
            {
            }
            LinkInfo linkInfo = _LinkInfoList.GetFocusLink();

            // Panel 2 reads the common blocks and path loss data for the focused link.
            PanelBottom2_CreateText(e, linkInfo, _CommonBlocksInfo, _PathLossInfo, ref _printStringList);
        }

        private void PanelBottom3_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.Clear(panelBottom3.BackColor);
            }
            catch (Exception ex)
            {
            }
            LinkInfo linkInfo = _LinkInfoList.GetFocusLink();

            // Panel 3 is given the reliability info and the fade margin, outage and total
            // reliability fields, the same values the report uses.
            PanelBottom3_CreateText(e,
                linkInfo,
                _LinkReliabilityInfos,
                _PathLossInfo,
                _FlatFadeMargin,
                _FadeMargin,
                _FadeOutageTime,
                _RainOutageTime,
                _TotalReliability,
                ref _printStringList);
        }

        private void PanelBottom4_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                e.Graphics.Clear(panelBottom4.BackColor);
            }
            catch (Exception ex)
            {
            }
            LinkInfo linkInfo = _LinkInfoList.GetFocusLink();
            // Panel 4 combines the common blocks and path loss data with the coordinate system,
            // datum and isMetric flag.
            PanelBottom4_CreateText(e, linkInfo, _CommonBlocksInfo, _PathLossInfo,
                _ProjectedCoordSystem, _Datum, isMetric, ref _printStringList);
        }

        /// <summary>
        /// Draws only for the MESHPROFILE and SMARTGRID dialog types; for any other type the panel
        /// is neither cleared nor drawn. It fills with panelBottom4's back color, then writes a
        /// header and label/value pairs.
        /// </summary>
        private void PanelBottom5_Paint(object sender, PaintEventArgs e)
        {
            bool smartGrid = (_LinkDialogType == LinkDialogTypeEnum.SMARTGRID);
            if ((_LinkDialogType == LinkDialogTypeEnum.MESHPROFILE) ||
                (smartGrid))
            {
                e.Graphics.Clear(panelBottom4.BackColor);
                LinkInfo linkInfo = _LinkInfoList.GetFocusLink();
                LinkSiteInfo fSite = linkInfo.First;
                LinkSiteInfo sSite = linkInfo.Second;
                if (linkInfo.IsReverseFocused())
                {
                    fSite = linkInfo.Second;
                    sSite = linkInfo.First;
                }

                // Each line pre-increments y by 15 from -2, so the header sits at y 13 and the
                // first pair at y 28.
                int nextLineY = 0 - 2;
                int linesDelta = 15;
                System.Drawing.Rectangle r = e.ClipRectangle;
                System.Drawing.Font lblFont = new System.Drawing.Font("Microsoft Sans Serif", 7.0F);

                if (smartGrid)
                {
                    e.Graphics.DrawString("-------------Smart Grid---------------", lblFont, Brushes.Black, (float)1.0, (nextLineY += linesDelta));
                }
                else
                {
                    e.Graphics.DrawString("-------------Mesh Profile Data---------------", lblFont, Brushes.Black, (float)1.0, (nextLineY += linesDelta));
                }
                // The strings are read as label/value pairs. The Count - 1 bound drops an unpaired
                // trailing label: with 5 strings, pairs (0,1) and (2,3) are drawn and index 4 is
                // not.
                for (int i = 0; i < _OptionalDisplayStrings.Count - 1; i += 2)
                {
                    // Print Label
                    e.Graphics.DrawString(_OptionalDisplayStrings[i], lblFont, Brushes.Black, (float)1.0, (nextLineY += linesDelta));
                    // Print Value
                    String printStr = _OptionalDisplayStrings[i + 1];
                    // Values are right-aligned by measuring their width and drawing at the clip
                    // rectangle's right edge minus that width.
                    SizeF sizeF = e.Graphics.MeasureString(printStr, lblFont);
                    e.Graphics.DrawString(printStr, lblFont, Brushes.Black, r.Right - sizeF.Width, nextLineY);
                }
            }
        }
    }
    #endregion
}
//namespace BraleVio.Studies.Link
