/*
 * Builds a PDF report of the focused link from the dialog's chart and per-section text lines, and
 * handles the path-loss and K-factor buttons. CreateMigraDocTable takes one list of "label: value"
 * strings per report section and lets the user choose the subtitle, layout, date, logo, output
 * path and which sections and labels to include. It then renders a page with a header, a footer,
 * the chart image and a grid of section tables, which createTable builds and AssignTableLocation
 * places. A single section index ties together printStringList, the user's per-section
 * dictionaries, the section-enabled flags and the fixed table labels, so their orders must match.
 * The button handlers read the focused link from the shared _LinkInfoList and open other dialogs
 * to show their results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Core;
using ALLATIA.Core.Link;
using ALLATIA.Core.Link.Group;
using ALLATIA.Core.PropModel;
using static ALLATIA.Core.Studies.Fortran.Global;
using ALLATIA.Core.SystemInfo;
using ALLATIA.Util;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using SixLabors.ImageSharp.PixelFormats;
using PdfSharpCore.Pdf;

namespace BraleVio.Studies.Link
{
    /// <summary>
    /// A Form to show the link chart
    /// </summary>
    public partial class LinkStudyDialog : Form
    {
        /// <summary>
        /// Prefix and separator for the report title, which reads "Link: " + transmitter ID + "
        /// -&gt; " + receiver ID.
        /// </summary>
        private const string LINKS = "Link: ";
        private const string TO = " -> ";
        
        /// <summary>
        /// Writes nothing and returns early if the setup dialog is cancelled, or if overwriting an
        /// existing file is declined or fails; otherwise it saves the PDF and opens it.
        /// </summary>
        private void CreateMigraDocTable(List<List<string>> printStringList)
        {
            string subTitleString = "";
            bool displayDate = false;
            bool displayLogo = false;
            bool displayLandscape = false;
            // The default output is a GUID-named file in the project directory, so each run
            // proposes a unique name; the setup dialog may replace it.
            string pdfPath = DataPath.GetProjectDir() + "LinkStudy_" + System.Guid.NewGuid() + ".pdf";
            //defualt values for section control
            MigraDocCore.DocumentObjectModel.Unit pageHeight;
            MigraDocCore.DocumentObjectModel.Unit pageWidth;
            MigraDocCore.DocumentObjectModel.Section section;
            List<bool> listSectionEnabled = new List<bool>();
            // Four flags start as true; the list the dialog returns decides which section tables
            // are placed in the grid.
            for (int i = 0; i < 4; i++)
            {
                listSectionEnabled.Add(true);
            }
            List<List<KeyValuePair<string, bool>>> reportList = new List<List<KeyValuePair<string, bool>>>();
            {
                // Each section's checklist is keyed by the text before the first colon, with every
                // label enabled; for "Gain: 12 dB" the key is "Gain".
                foreach (List<string> listStr in printStringList)
                {
                    List<KeyValuePair<string, bool>> enabledItemsInTable = new List<KeyValuePair<string, bool>>();
                    foreach (String strPair in listStr)
                    {
                        string[] splitData = strPair.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                        enabledItemsInTable.Add(new KeyValuePair<string, bool>(splitData[0], true));
                    }
                    reportList.Add(enabledItemsInTable);
                }
            }

            List<Dictionary<string, bool>> resultReportList = new List<Dictionary<string, bool>>();
            {
                LinkPrintReportSetupDlg form = new LinkPrintReportSetupDlg
                        (subTitleString, displayLandscape, displayDate, displayLogo, File.Exists(_logoPath), pdfPath, listSectionEnabled, reportList);
                {
                    // Cancelling exits before any document, image or file work is done.
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        subTitleString = form.TitleString;
                        displayLandscape = form.Landscape;
                        displayDate = form.DisplayDate;
                        displayLogo = form.DisplayLogo;
                        pdfPath = form.PDFPath;
                        listSectionEnabled = form.SectionEnabledList;
                        // resultReportList is indexed by section further down, so it must hold one
                        // dictionary for each entry of printStringList.
                        resultReportList = form.ReportList;
                    }
                    else
                    {
                        return;
                    }
                }
            }

            LinkInfo focusLinkInfo = _LinkInfoList.GetFocusLink();
			// When the focus is reversed, Second is the transmitting end, so the title always
			// reads transmitter to receiver.
			string txorg = focusLinkInfo.IsReverseFocused() ? focusLinkInfo.Second.ID : focusLinkInfo.First.ID;
			string rcorg = focusLinkInfo.IsReverseFocused() ? focusLinkInfo.First.ID : focusLinkInfo.Second.ID;
            string documentString = LINKS + txorg + TO + rcorg;

            #region Create Document
            // MigraDocCore reads the chart and logo images through ImageSharp.
            if (ImageSource.ImageSourceImpl == null)
                ImageSource.ImageSourceImpl = new PdfSharpCore.Utils.ImageSharpImageSource<Rgba32>();
            Document doc = new Document();

            doc.Info.Title = documentString;
            doc.Info.Subject = "LinkStudy: " + documentString + " " + DateTime.Now.ToLongDateString();
            doc.Info.Author = "SignalPro";

            // The local sizes drive chart sizing; in landscape they are swapped because
            // DefaultPageSetup keeps its portrait width and height while Orientation turns the
            // page.
            pageHeight = doc.DefaultPageSetup.PageHeight;
            pageWidth = doc.DefaultPageSetup.PageWidth;
            if (displayLandscape)
            {
                doc.DefaultPageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Landscape;
                pageHeight = doc.DefaultPageSetup.PageWidth;
                pageWidth = doc.DefaultPageSetup.PageHeight;
            }
            else
            {
                doc.DefaultPageSetup.Orientation = MigraDocCore.DocumentObjectModel.Orientation.Portrait;
            }

            //setting up basic paging info
            section = doc.AddSection();
            section.PageSetup.StartingNumber = 1;
            
            //formating paging info
            if (subTitleString.Length > 0)
            {
                section.Headers.Primary.AddParagraph(subTitleString);
            }
            section.Headers.Primary.AddParagraph(documentString);
            // The footer holds the page number, then the date after one tab if chosen, then the
            // logo after two more tabs, but only if the logo file still exists.
            Paragraph paging = section.Footers.Primary.AddParagraph();
            paging.AddPageField();
            if (displayDate)
            {
                paging.AddTab();
                paging.AddDateField();
            }
            if (displayLogo && File.Exists(_logoPath))
            {
                paging.AddTab();
                paging.AddTab();
                paging.AddImage(ImageSource.FromFile(_logoPath));
            }
            // These settings format both header paragraphs.
            section.Headers.Primary.Format.Font.Size = 16;
            section.Headers.Primary.Format.Font.Color = Colors.PaleGoldenrod;
            section.Headers.Primary.Format.Font.Bold = true;
            section.Headers.Primary.Format.Alignment = ParagraphAlignment.Center;
            //Create the chart            
			double graphHeightRatio = 0.35;
			if (displayLandscape)
			{
				graphHeightRatio = 0.45;
			}
			// The bitmap covers the full page width and the chosen fraction of the height, and the
			// placed image is scaled to 95% of that width and 80% of that height. For a portrait
			// page 800 high and 600 wide, the area is 280 high, and the image is 224 high and 570
			// wide.
			Bitmap chartBitmap = linkChart1.GetGraphicBitMap((double)pageWidth, (double)pageHeight * graphHeightRatio, 4.0f);
			string tempBitMapName = "_Temp_ForPDFGen_GraphBitmap.bmp"; 	
			// Because the name is relative, the bitmap is written to the process's working
			// directory and overwritten on each run, and the image source reads it from there.
			chartBitmap.Save(tempBitMapName, System.Drawing.Imaging.ImageFormat.Bmp);
            MigraDocCore.DocumentObjectModel.Shapes.Image chartImage = section.AddImage(ImageSource.FromFile(tempBitMapName));	
            chartImage.Height = (double)((double)pageHeight * graphHeightRatio * 0.8);
            chartImage.Width = (double)((double)pageWidth * 0.95);
            // A negative Left shifts the chart to the left of the normal margin position.
            chartImage.Left = -50;

            //Transmitter
            Table txTable = null;
            //Receiver
            Table rxTable = null;
            //Link Stats
            Table linkStatTable = null;
            //Linkt Perf
            Table linkPerfTable = null;
            //Mesh 
            Table meshTable = null;

            // One slot per label; the null variables only seed the array, and the loop below fills
            // the array, not those variables.
            Table[] reportTables = new Table[] { txTable, rxTable, linkStatTable, linkPerfTable, meshTable};
            string[] tableLabels = new string[] {"Transmitter", "Receiver", "Link Statistics", "Link Performance", "Mesh Profile Data"};
            
            // Table j gets label j and dictionary j, so printStringList can have at most five
            // entries, matching tableLabels.
            for (int j = 0; j < printStringList.Count; j++)
            {
                List<string> tableString = printStringList[j];
                reportTables[j] = createTable(j + 1, tableLabels[j], tableString, resultReportList[j]);
            }
            
            //put in a table to hold two tables in a row
            Table rowTable = new Table();
            // The outer grid has two 10 cm columns and is shifted 1.5 cm left so that two section
            // tables fit side by side.
            rowTable.AddColumn(Unit.FromCentimeter(10));
            rowTable.AddColumn(Unit.FromCentimeter(10));
            rowTable.Rows.LeftIndent = Unit.FromCentimeter(-1.5);  //doc.DefaultPageSetup.LeftMargin  - hard coded in the meantime

            //set up for rows
            Row row1 = null;
            Row row2 = null;
            int col = 0;
            int numCols = 2;
            // Disabled sections are still built but not placed; col carries the next free column
            // from one call to the next.
            for (int i = 0; i < printStringList.Count; i++ )
            {                
                col = AssignTableLocation(listSectionEnabled[i], col, numCols, rowTable, reportTables[i], ref row1, ref row2);
            }            
            doc.LastSection.Add(rowTable);

            // Overwriting needs confirmation; the read-only attribute is cleared first so it
            // cannot block the delete.
            if (File.Exists(pdfPath))
            {
                if (MessageBox.Show(pdfPath + " exists.\r\nOverwrite?", "File Exists", MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }
                try
                {
                    File.SetAttributes(pdfPath, FileAttributes.Normal);   // Make sure the file is deletable even if it has READONLY attribute!
                    File.Delete(pdfPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "Error trying to overwrite pdf file!");
                    return;
                }
            }
                
            // The check is repeated in case the delete raised no error but the file is still
            // there.
            if (File.Exists(pdfPath))
            {
                MessageBox.Show("Error trying to overwrite pdf file!", "Error trying to overwrite pdf file!");
                return;
            }

            // The argument true asks the renderer for Unicode text; the whole document is laid out
            // before it is saved.
            PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);
            renderer.Document = doc;
            renderer.RenderDocument();
            renderer.PdfDocument.Save(pdfPath);
            // Opens the saved PDF with the program associated with the file type.
            System.Diagnostics.Process.Start(pdfPath);
            #endregion
        }

        /// <summary>
        /// Places an enabled table in the outer grid, two per row pair, and returns the next
        /// column; a disabled table leaves the column unchanged. Each new pair adds two rows: the
        /// first stays empty and the table goes into the second. With three enabled tables, column
        /// 0 adds two rows and fills cell 0, returning 1; column 1 fills cell 1, returning 2;
        /// column 2 wraps to 0, adds two more rows and fills cell 0, returning 1.
        /// </summary>
        private int AssignTableLocation(bool enabled, int column, int numColsToCreate, Table tableContainer, Table table, ref Row rowA, ref Row rowB)
        {
            if (enabled) 
            {
                if (column > (numColsToCreate - 1))
                {
                    column = 0;
                } 

                if (column == 0)
                {
                    rowA = tableContainer.AddRow();
                }
                Cell rowACell = rowA.Cells[column];

                if (column == 0)
                {
                    rowB = tableContainer.AddRow();
                }
                // The post-increment advances the column only after the target cell in the second
                // row is chosen.
                rowACell = rowB.Cells[column++];
                rowACell.Elements.Add(table);
            }
            return column;
        }

        //generates a table in the migradoc format
        private Table createTable(int tableNum, string tableTitle, List<string> tableListStr, Dictionary<string, bool> reportDict)
        {
            // Builds a two-column table with a title row spanning both columns, then a
            // Description/Data header row, then one row for each line whose trimmed label is in
            // reportDict with the value true.
            Table table = new Table();
            table.Borders.Width = 0.75;
            
            Column column = table.AddColumn(Unit.FromCentimeter(6));
            column.Format.Alignment = ParagraphAlignment.Center;
            table.AddColumn(Unit.FromCentimeter(3.5));

            Row row = table.AddRow();
            // HeadingFormat makes MigraDoc repeat this row at the top of each page if the table
            // breaks across pages.
            row.HeadingFormat = true;
            row.Format.Alignment = ParagraphAlignment.Center;
            row.Format.Font.Bold = true;
            row.Shading.Color = Colors.Beige;
            row.Cells[0].AddParagraph(tableTitle);
            // MergeRight of 1 stretches the title across the second column.
            row.Cells[0].MergeRight = 1;

            row = table.AddRow();
            row.Shading.Color = Colors.PaleGoldenrod;
            Cell cell = row.Cells[0];
            cell.AddParagraph("Description");
            cell = row.Cells[1];
            cell.AddParagraph("Data");

            foreach (string src in tableListStr)
            {
                // Splitting on the first colon only keeps the whole value. For example,
                // "Time: 12:30" shows "12:30".
                string[] splitData = src.Split(new Char[] { ':' }, 2, StringSplitOptions.RemoveEmptyEntries);
                string cat = splitData[0].Trim();
                // Labels that are missing from the dictionary, or set to false, are left out of
                // the table.
                if (reportDict.Keys.Contains(cat) && reportDict[cat] == true) 
                {
                    row = table.AddRow();
                    cell = row.Cells[0];
                    cell.AddParagraph(cat);
                    cell = row.Cells[1];
                    cell.AddParagraph(splitData[1].Trim());
                }
            }
            // Draws a 1.5-point black box around both columns and every row, over the 0.75-point
            // inner borders.
            table.SetEdge(0, 0, 2, table.Rows.Count, MigraDocCore.DocumentObjectModel.Tables.Edge.Box, MigraDocCore.DocumentObjectModel.BorderStyle.Single, 1.5, Colors.Black);
            return table;            
        }

        #region Constructor

        private void LinkStudyDialog_Load(object sender, EventArgs e)
        {

        }
        #endregion

        #region Form Event Handlers
        /// <summary>
        /// Computes the free-space loss from the transmitting site's frequency and the chart's
        /// receiver distance, then passes it with the shared path-loss info to the obstacle dialog.
        /// </summary>
        private void buttonPathLoss_Click(object sender, EventArgs e)
        {
            LinkInfo focusLinkInfo = _LinkInfoList.GetFocusLink();
            // Uses the same rule as the report title: reversed focus makes Second the transmitting
            // site.
            LinkSiteInfo focusSiteinfo = focusLinkInfo.IsReverseFocused() ? focusLinkInfo.Second : focusLinkInfo.First;
            double frequency = focusSiteinfo.Frequency;     // MHz
            double distance = linkChart1.RxDist;         // km
            double freeSpaceLoss = CalcFreeSpaceLoss(frequency, distance);

            ObstaclePathLossDlg dlg = new ObstaclePathLossDlg(_PathLossInfo, freeSpaceLoss);
            dlg.ShowDialog();
        }

        #endregion

        #region useless
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal; the base class then
            // frees the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

		private void _btnKFactor_Click(object sender, EventArgs e)
		{
			LinkInfo focusLinkInfo = _LinkInfoList.GetFocusLink();
			// The site is chosen by forward focus, First when forward and Second otherwise, and
			// its propagation group selects the model.
			LinkSiteInfo focusSite = focusLinkInfo.IsForwardFocused() ? focusLinkInfo.First : focusLinkInfo.Second;
            // The group number is used directly as the one-based index into the model list.
            int oneBasedPropGroup = (int)focusSite.PropagationGroup;
            var propModel = _CommonBlocksInfo.PropModels.GetOneBasedPropModel(oneBasedPropGroup);
            // For the three listed ray-tracing model types, the handler shows a message and ends
            // before any analysis runs.
            if (propModel.ModelType == PropModel.PropModelType.PMT_2D_RAYTRACING ||
                propModel.ModelType == PropModel.PropModelType.PMT_3D_RAYTRACING ||
                propModel.ModelType == PropModel.PropModelType.PMT_REMCOM_X3D_RAY_TRACING)
            {
                MessageBox.Show("K Factor analysis unavailable for Ray-Tracing models.");
                return;
            }
            // Calculate runs before the plotter dialog is created, and the plotter is given the
            // KFactor.txt path in the cache directory.
            KFactorAnalysis kFac = new KFactorAnalysis(focusLinkInfo, _TxRxLinkFileName, _LinkGroups, _LinkReliabilityInfos, _CommonBlocksInfo, _LteAMODList);
            kFac.Calculate();
			string kFacOutput = DataPath.GetCacheDir() + "KFactor.txt";
			KFactorPlotterDialog kFacPlotter = new KFactorPlotterDialog(kFacOutput);
            kFacPlotter.ShowDialog();
        }
    }
}
