/*
 * Converts between CSV files and XML record files, driven by an XML template whose child elements
 * each map one CSV column to a path under a record root. Run parses a SendCommand message. For a
 * CsvExport child it gathers the XML files in a cache directory into one CSV file; for a CsvImport
 * child it turns a CSV file into one XML file holding a data element with one record element per
 * CSV row. Both directions load the template through getColumnOrderList and take its list order as
 * the CSV column order. Import rebuilds each row's element tree with processValue, and export
 * reads values back with relative XPath queries in processCacheExport.
 */
namespace BraleVio
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// All members are static and there are no fields, so each call builds its own documents,
    /// tables and streams and nothing is shared between calls.
    /// </summary>
    public class ImportExporter
    {
        #region --- (Public) Sub Routines ---
        /// <summary>
        /// Returns the request re-serialized, with its command attribute set to ok after a
        /// successful export or import, or unchanged when neither CsvExport nor CsvImport is
        /// present. Any failure, including a missing handle, command or path attribute, is printed
        /// to the console and yields an empty string.
        /// </summary>
        public static string Run(string message)
        {
            try
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // A null XmlResolver stops the parser from fetching external DTDs or entities
                // referenced by the message.
                doc.XmlResolver = null;
                doc.LoadXml(message);
                // The indexer returns null when the top element has another name, and reading the
                // handle attribute then throws into the catch below.
                XmlElement root = doc["SendCommand"];
                string handleValue = root.Attributes["handle"].Value;

                XmlNode csvExport = root["CsvExport"];
                XmlNode csvImport = root["CsvImport"];

                // When both children are present only this export branch runs.
                if (csvExport != null) // CSV Export
                {
                    XmlElement csvExportElement = (XmlElement)csvExport;
                    // For export, cache-file names a directory of XML files and filename is the
                    // CSV to write; each attribute value is trimmed of surrounding whitespace.
                    string templatePath = csvExportElement.Attributes["csv-template"].Value.Trim();
                    string outputFilePath = csvExportElement.Attributes["filename"].Value.Trim();
                    string cacheDirPath = csvExportElement.Attributes["cache-file"].Value.Trim();
                    processExportWithCacheDir(cacheDirPath, templatePath, outputFilePath);
                    // The command attribute must already exist on SendCommand; if it does not,
                    // this throws and Run returns an empty string even though the CSV has already
                    // been written.
                    root.Attributes["command"].Value = "ok";
                }
                else if (csvImport != null) // CSV Import
                {
                    XmlElement csvImportElement = (XmlElement)csvImport;
                    string templatePath = csvImportElement.Attributes["csv-template"].Value.Trim();
                    string filePath = csvImportElement.Attributes["filename"].Value.Trim();
                    string cacheFilePath = csvImportElement.Attributes["cache-file"].Value.Trim();

                    // The callee writes XML to its first argument and reads CSV from its third, so
                    // cache-file receives the import output and filename is the CSV source.
                    processImportWithCache(cacheFilePath, templatePath, filePath);
                    root.Attributes["command"].Value = "ok";
                }

                System.IO.StringWriter sw = new System.IO.StringWriter();
                XmlTextWriter xw = new XmlTextWriter(sw);
                // Only the document's content is written, so the result has an XML declaration
                // only if the message had one; the writers are closed before the text is taken so
                // everything is flushed.
                doc.WriteContentTo(xw);
                xw.Close();
                sw.Close();

                return sw.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Loads the template's columns and hands them to the file-level import. A repeated
        /// ColumnID makes the dictionary Add throw ArgumentException before any output file is
        /// opened.
        /// </summary>
        public static void processImportWithCache(string outputPath, string templatePath, string dirPath)
        {
            SortedDictionary<string, object> aCachedXmlElement = new SortedDictionary<string, object>();

            LinkedList<object> wrkLinkedList = new LinkedList<object>();

            List<object> aColumnOrderList = null;
            aColumnOrderList = getColumnOrderList(templatePath);
            // Read **.xml templatePath and store the xml nodes into aCachedXmlElement
            aCachedXmlElement.Clear();
            for (int wiX = 0; wiX < aColumnOrderList.Count; wiX++)
            {
                ReportColumnModel wrkReportColumnModel = (ReportColumnModel)aColumnOrderList[wiX];
                aCachedXmlElement.Add(wrkReportColumnModel.ColumnID, wrkReportColumnModel);
            }

            processImport(dirPath, aColumnOrderList, outputPath);
        }

        /// <summary>
        /// Parses one batch of CSV text into a table and writes one XML record element per row.
        /// Each row gets a fresh dictionary and XmlDocument, so elements never carry over between
        /// rows. Table column wiCol is mapped through the template entry at the same index, so a
        /// CSV with more columns than the template throws ArgumentOutOfRangeException.
        /// </summary>
        private static void processImport(XmlTextWriter xmlWriter, string line, bool hasHeader, List<object> aColumnOrderList)
        {
            System.Data.DataTable table = CsvParser.Parse(line, hasHeader);
            if (table != null)
            {
                for (int wiRow = 0; wiRow < table.Rows.Count; wiRow++)
                {
                    Dictionary<string, object> aParentDic = new Dictionary<string, object>();
                    string rootId = null;
                    XmlDocument doc = new System.Xml.XmlDocument();
                    for (int wiCol = 0; wiCol < table.Columns.Count; wiCol++)
                    {
                        ReportColumnModel wrkReportColumnModel = (ReportColumnModel)aColumnOrderList[wiCol];
                        string columnID = wrkReportColumnModel.ColumnID;
                        // rootId ends up as the RootId of the last column processed, and the
                        // lookup below expects every column to start with that root.
                        rootId = wrkReportColumnModel.RootId;
                        object aString = table.Rows[wiRow][wiCol];
                        processValue(aParentDic, columnID, aString, doc);
                    }
                    // processValue registers the top element under '/' plus its name, e.g.
                    // '/Order' for RootId Order, so this finds the record root; if no column path
                    // began with that name the indexer throws KeyNotFoundException.
                    XmlElement rootElement = (XmlElement)aParentDic["/" + rootId];
                    rootElement.WriteTo(xmlWriter);
                }
            }
        }

        /// <summary>
        /// Streams the CSV in batches of about 100 lines, holding at most one batch of text at a
        /// time, and writes every record element between an opening and a closing data tag in the
        /// output file.
        /// </summary>
        private static void processImport(string dirPath, List<object> aColumnOrderList, string outputPath)
        {
            try
            {
                System.IO.FileStream rawFileStream = null;
                // Create truncates an existing file and CreateNew makes a new one, so the output
                // starts empty in both cases.
                if (System.IO.File.Exists(outputPath))
                {
                    rawFileStream = new System.IO.FileStream(outputPath, System.IO.FileMode.Create);
                }
                else
                {
                    rawFileStream = new System.IO.FileStream(outputPath, System.IO.FileMode.CreateNew);
                }
                System.IO.StreamWriter wkStreamWriter = null;
                System.Xml.XmlTextWriter xmlWriter = null;
                System.IO.StreamReader fileReader = null;
                try
                {
                    wkStreamWriter = new System.IO.StreamWriter(rawFileStream);
                    // The data wrapper goes straight to the StreamWriter, so the XmlTextWriter
                    // only emits the record elements in between.
                    wkStreamWriter.WriteLine("<data>");
                    xmlWriter = new System.Xml.XmlTextWriter(wkStreamWriter);
                    fileReader = new System.IO.StreamReader(dirPath);
                    string buff = fileReader.ReadLine();
                    int wiLoop = 0;
                    string tmpBuff = "";
                    if (buff != null)
                    {
                        // The first line is buffered before the loop, so each pass of the loop
                        // reads one line ahead of the batch counter.
                        tmpBuff = buff + "\n";
                    }
                    while (buff != null)
                    {
                        buff = fileReader.ReadLine();
                        if (buff != null)
                        {
                            tmpBuff += (buff + "\n");
                        }
                        if (wiLoop != 0 && wiLoop % 100 == 0)
                        {
                            if (wiLoop <= 100)
                            {
                                processImport(xmlWriter, tmpBuff, true, aColumnOrderList);
                                tmpBuff = "";
                            }
                            else
                            {
                                processImport(xmlWriter, tmpBuff, false, aColumnOrderList);
                                tmpBuff = "";
                            }
                        }
                        wiLoop++;
                    }
                    // The last batch is treated as the first when the file had 100 lines or fewer.
                    // With exactly 101 lines the flush at wiLoop 100 already took every line, so
                    // this call receives an empty string with hasHeader false; an empty file sends
                    // an empty string with hasHeader true.
                    if (wiLoop <= 100)
                    {
                        processImport(xmlWriter, tmpBuff, true, aColumnOrderList);
                    }
                    else
                    {
                        processImport(xmlWriter, tmpBuff, false, aColumnOrderList);
                    }
                    // Written after all records, through the same StreamWriter that the
                    // XmlTextWriter wraps.
                    wkStreamWriter.WriteLine("</data>");
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Closing runs reader, XML writer, stream writer, then file stream; closing
                    // the XmlTextWriter also closes the StreamWriter and FileStream beneath it, so
                    // the later Close calls act on objects that are already closed.
                    if (fileReader != null)
                    {
                        fileReader.Close();
                    }
                    if (xmlWriter != null)
                    {
                        xmlWriter.Close();
                    }
                    if (wkStreamWriter != null)
                    {
                        wkStreamWriter.Close();
                    }
                    if (rawFileStream != null)
                    {
                        rawFileStream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is printed and the exception rethrown, so Run prints the same
                // message again when it catches it.
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Copies the import request's csv-template, filename and cache-file values, untrimmed,
        /// onto a new SendCommand element whose command starts as ok and becomes error when the CSV
        /// file or the template is absent from disk; the method returns an empty string.
        /// </summary>
        private static string processImport(string handleValue, XmlElement csvImport)
        {
            bool logFileExist = false;
            bool templateFileExist = false;
            string templatePath = csvImport.Attributes["csv-template"].Value;
            string filePath = csvImport.Attributes["filename"].Value;
            string cacheFilePath = csvImport.Attributes["cache-file"].Value;
            XmlDocument doc = new XmlDocument();
            XmlElement responseImportCsv = doc.CreateElement("SendCommand");
            XmlAttribute importCsvCommand = doc.CreateAttribute("command");
            importCsvCommand.Value = "ok";
            responseImportCsv.Attributes.Append(importCsvCommand);

            XmlAttribute importCsvTemplate = doc.CreateAttribute("csv-template");
            importCsvTemplate.Value = templatePath;
            responseImportCsv.Attributes.Append(importCsvTemplate);

            XmlAttribute importCsvFileName = doc.CreateAttribute("filename");
            importCsvFileName.Value = filePath;
            responseImportCsv.Attributes.Append(importCsvFileName);

            XmlAttribute importCsvcacheFile = doc.CreateAttribute("cache-file");
            importCsvcacheFile.Value = cacheFilePath;
            responseImportCsv.Attributes.Append(importCsvcacheFile);

            if (!File.Exists(filePath))
            {
                responseImportCsv.Attributes["command"].Value = "error";
                logFileExist = true;
            }
            if (!File.Exists(templatePath))
            {
                responseImportCsv.Attributes["command"].Value = "error";
                templateFileExist = true;
            }
            if (logFileExist)
            {
                if (templateFileExist)
                {
                    processImportWithCache(cacheFilePath, templatePath, filePath);
                }
            }

            return "";
        }

        /// <summary>
        /// Reads every file in the cache directory as XML records and appends them all to one CSV
        /// file at outpath. The template is loaded before the directory check, so a bad template
        /// throws even when there is nothing to export, while a missing directory returns without
        /// touching outpath.
        /// </summary>
        public static void processExportWithCacheDir(string cacheFile, string templatePath, string outpath)
        {
            // Forward slashes become backslashes, e.g. cache/run1 turns into cache\run1.
            cacheFile = cacheFile.Replace('/', '\\');

            List<object> columnList = getColumnOrderList(templatePath);
            if (!Directory.Exists(cacheFile))
            {
                return;
            }
            string[] files = Directory.GetFiles(cacheFile);
            System.IO.FileStream rawFileStream = null;  //create a file stream object for RAW data
                                                      //create the corresponding stream objects for this stream
            System.IO.StreamWriter wkStreamWriter = null;   //write to file in RAW mode
            int wiLoop = 0;
            try
            {
                foreach (string file in files)
                {
                    // The output file is opened lazily inside the loop, so an empty directory
                    // leaves outpath neither created nor truncated.
                    if (rawFileStream == null)
                    {
                        if (File.Exists(outpath))
                        {
                            rawFileStream = new System.IO.FileStream(outpath, System.IO.FileMode.Create);
                        }
                        else
                        {
                            rawFileStream = new System.IO.FileStream(outpath, System.IO.FileMode.CreateNew);
                        }
                    }
                    if (wkStreamWriter == null)
                    {
                        wkStreamWriter = new System.IO.StreamWriter(rawFileStream);
                    }
                    DataTable aTable = processCacheExport(file, columnList);
                    // The fourth argument is false throughout and the third is true only for the
                    // first file (wiLoop 0), so at most one table is written with that flag set.
                    if (wiLoop == 0)
                    {
                        CsvWriter.WriteToStream(wkStreamWriter, aTable, true, false);
                    }
                    else
                    {
                        CsvWriter.WriteToStream(wkStreamWriter, aTable, false, false);
                    }

                    wiLoop++;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (wkStreamWriter != null)
                {
                    wkStreamWriter.Close();
                    wkStreamWriter = null;
                }
                if (rawFileStream != null)
                {
                    rawFileStream.Close();
                    rawFileStream = null;
                }
            }
        }

        /// <summary>
        /// Loads one XML records file and returns a table with one column per template entry, named
        /// by ColumnID and captioned with OutputColumnName, and one row per child element of the
        /// document's last node. A repeated ColumnID makes Columns.Add throw
        /// DuplicateNameException.
        /// </summary>
        public static System.Data.DataTable processCacheExport(string cacheFile, List<object> columnList)
        {
            System.Data.DataTable aTable = new System.Data.DataTable();
            for (int wiX = 0; wiX < columnList.Count; wiX++)
            {
                ReportColumnModel reportColumnModelwk = (ReportColumnModel)columnList[wiX];
                aTable.Columns.Add(reportColumnModelwk.ColumnID);
                aTable.Columns[wiX].Caption = reportColumnModelwk.OutputColumnName;
            }

            int wiRow = 0;
            XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.Load(cacheFile);
            // The last node is taken as the records wrapper, matching the data element the import
            // writes; if the last node is a comment or other non-element the cast throws
            // InvalidCastException.
            XmlElement root = (XmlElement)doc.LastChild;
            // child::* selects only element children, so text and comments between records produce
            // no rows.
            XmlNodeList nodeList = root.SelectNodes("child::*");
            LinkedList<object> wkColList = new LinkedList<object>();
            foreach (System.Xml.XmlNode node in nodeList)
            {
                int nCol = 0;
                // A blank row is added first and then filled by index, with wiRow pointing at the
                // current row.
                aTable.Rows.Add(aTable.NewRow());
                aTable.AcceptChanges();
                foreach (ReportColumnModel model in columnList)
                {
                    string xPath = model.Xpath;
                    string nRootStr = "/" + model.RootId;
                    // Example: Xpath /Order/Header/@id with RootId Order becomes ./Header/@id,
                    // evaluated relative to each record element. Replace substitutes every
                    // occurrence of the root prefix, not only the leading one.
                    string relaPath = xPath.Replace(nRootStr, ".");
                    System.Xml.XmlNode selectRetNode = node.SelectSingleNode(relaPath);
                    DataRow aDataRow = aTable.Rows[wiRow];
                    if (selectRetNode != null)
                    {
                        // Attributes give their raw Value and elements their trimmed InnerText,
                        // which joins all descendant text; any other node type or no match gives
                        // an empty string, so every cell is a string.
                        if (selectRetNode is XmlAttribute)
                        {
                            aDataRow[nCol] = selectRetNode.Value;
                        }
                        else if (selectRetNode is XmlElement)
                        {
                            aDataRow[nCol] = selectRetNode.InnerText.Trim();
                        }
                        else
                        {
                            aDataRow[nCol] = "";
                        }
                    }
                    else
                    {
                        aDataRow[nCol] = "";
                    }
                    aTable.AcceptChanges();
                    nCol++;
                }
                wiRow++;
            }
            return aTable;
        }

        /// <summary>
        /// Works like the single-file overload but walks every file in the cacheFile directory,
        /// printing each path to the console and appending all their records to one table; wiRow
        /// keeps counting across files so it stays equal to the index of the row being filled.
        /// </summary>
        public static System.Data.DataTable processCacheExport(string cacheFile, List<object> columnList, string outputPath)
        {
            System.Data.DataTable aTable = new System.Data.DataTable();
            for (int wiX = 0; wiX < columnList.Count; wiX++)
            {
                ReportColumnModel reportColumnModelwk = (ReportColumnModel)columnList[wiX];
                aTable.Columns.Add(reportColumnModelwk.ColumnID);
                aTable.Columns[wiX].Caption = reportColumnModelwk.OutputColumnName;
            }
            // GetFiles throws DirectoryNotFoundException when the directory is missing, since this
            // overload has no existence check.
            string[] files = Directory.GetFiles(cacheFile);
            int wiRow = 0;

            for (int wiDir = 0; wiDir < files.Length; wiDir++)
            {
                Console.WriteLine(files[wiDir]);
                XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.Load(files[wiDir]);
                XmlElement root = (XmlElement)doc.LastChild;
                XmlNodeList nodeList = root.SelectNodes("child::*");
                LinkedList<object> wkColList = new LinkedList<object>();
                foreach (System.Xml.XmlNode node in nodeList)
                {
                    int nCol = 0;
                    aTable.Rows.Add(aTable.NewRow());
                    aTable.AcceptChanges();
                    foreach (ReportColumnModel model in columnList)
                    {
                        string xPath = model.Xpath;
                        string nRootStr = "/" + model.RootId;
                        string relaPath = xPath.Replace(nRootStr, ".");
                        System.Xml.XmlNode selectRetNode = node.SelectSingleNode(relaPath);
                        DataRow aDataRow = aTable.Rows[wiRow];
                        if (selectRetNode != null)
                        {
                            if (selectRetNode is XmlAttribute)
                            {
                                aDataRow[nCol] = selectRetNode.Value;
                            }
                            else if (selectRetNode is XmlElement)
                            {
                                aDataRow[nCol] = selectRetNode.InnerText.Trim();
                            }
                            else
                            {
                                aDataRow[nCol] = "";
                            }
                        }
                        else
                        {
                            aDataRow[nCol] = "";
                        }
                        aTable.AcceptChanges();
                        nCol++;
                    }
                    wiRow++;
                }

            }
            return aTable;
        }
        #endregion

        #region --- (Public) Functions ---
        /// <summary>
        /// Turns each child of the template's ReportColumnModels element, in document order, into a
        /// ReportColumnModel; that order is the column order for import and export. Each child
        /// needs ColumnID, ColumnName, OutputColumnName, rootID and xpath attributes, or reading
        /// Value throws NullReferenceException, and a non-element child fails the cast.
        /// </summary>
        public static List<object> getColumnOrderList(string fileName)
        {
            List<object> aColumnOrderList = new List<object>();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(fileName);
            XmlNode root = doc["ReportColumnModels"];
            for (int wiX = 0; wiX < root.ChildNodes.Count; wiX++)
            {
                XmlElement wrkCol = (XmlElement)root.ChildNodes[wiX];
                string columnID = wrkCol.Attributes["ColumnID"].Value;
                string columnName = wrkCol.Attributes["ColumnName"].Value;
                string outputColumnName = wrkCol.Attributes["OutputColumnName"].Value;
                string rootID = wrkCol.Attributes["rootID"].Value;
                string xpath = wrkCol.Attributes["xpath"].Value;
                ReportColumnModel aReportColumnModel = new ReportColumnModel();
                aReportColumnModel.ColumnID = columnID;
                aReportColumnModel.ColumnName = columnName;
                aReportColumnModel.OutputColumnName = outputColumnName;
                aReportColumnModel.RootId = rootID;
                aReportColumnModel.Xpath = xpath;
                aColumnOrderList.Add(aReportColumnModel);
            }
            return aColumnOrderList;
        }

        public static void processValue(Dictionary<string, object> aDic, string columnID, object aString, XmlDocument doc)
        {
            // Empty segments are skipped, so a doubled or trailing slash changes nothing; a
            // ColumnID with no non-empty segment leaves the list empty, and the loop below then
            // throws IndexOutOfRangeException.
            string[] columnIDArray = columnID.Split("/".ToCharArray());
            List<string> columnIDList = new List<string>();
            System.String preKey = "";
            foreach (string wrkColId in columnIDArray)
            {
                if (wrkColId.Trim().Length == 0)
                {
                    continue;
                }
                System.String wkStr = preKey + "/" + wrkColId;
                columnIDList.Add(wkStr);
                preKey = wkStr;
            }
            string[] processedTableID = columnIDList.ToArray();
            System.Xml.XmlElement preXmlElement = null;

            int iX = 0;
            // iX is the index of the last segment's parent, clamped to 0; for a one-segment path
            // such as /Order, iX is 0 and the loop creates that element itself.
            if (processedTableID.Length - 2 < 0)
            {
                iX = 0;
            }
            else
            {
                iX = processedTableID.Length - 2;
            }
            for (int wiX = 0; wiX <= iX; wiX++)
            {
                // Check if /select-repair-order-request
                XmlElement wrkElem = null;
                if (aDic.ContainsKey(processedTableID[wiX]))
                {
                    wrkElem = (XmlElement)aDic[processedTableID[wiX]];
                }
                if (wrkElem == null)
                {
                    string element = processedTableID[wiX];
                    // /VehicleInformation[@number='0']/.. (filter should not be included on dictionary key)
                    // /ResponseHeader[1]/..
                    // /VIN/...
                    if (processedTableID[wiX].Contains("["))
                    {
                        int slashCh = processedTableID[wiX].LastIndexOf("/");
                        int brankCh = processedTableID[wiX].LastIndexOf("[");
                        if (brankCh > slashCh)
                        {
                            element = processedTableID[wiX].Substring(slashCh + 1, brankCh - (slashCh + 1));
                        }
                        else
                        {
                            element = processedTableID[wiX].Substring(slashCh + 1, processedTableID[wiX].Length - (slashCh + 1));
                        }
                    }
                    else
                    {
                        int lastSlashCh = processedTableID[wiX].LastIndexOf("/");
                        element = processedTableID[wiX].Substring(lastSlashCh + 1, processedTableID[wiX].Length - (lastSlashCh + 1));
                    }
                    XmlElement newWorkElem = doc.CreateElement(element);
                    // Only the element for the first segment is left without a parent; it is the
                    // detached record root that processImport later looks up and writes.
                    if (preXmlElement != null)
                    {
                        preXmlElement.AppendChild(newWorkElem);
                    }
                    preXmlElement = newWorkElem;
                    aDic.Add(processedTableID[wiX], newWorkElem);
                }
                else
                {
                    preXmlElement = wrkElem;
                }
            }
            // A one-segment path sets that element's text directly; assigning InnerText replaces
            // any children the element already had.
            if (processedTableID.Length == 1)
            {
                preXmlElement.InnerText = aString.ToString();
                return;
            }
            // preXmlElement Reset
            preXmlElement = null;
            // The loop above has just found or created this key, so the parent is present here.
            if (aDic.ContainsKey(processedTableID[iX]))
            {
                preXmlElement = (XmlElement)aDic[processedTableID[iX]];
            }

            iX = processedTableID.Length - 1;
            if (preXmlElement != null)
            {
                string strWork = processedTableID[iX];
                // lastSeg is the text after the final slash, e.g. @id from /Order/Header/@id.
                string lastSeg = strWork.Substring(strWork.LastIndexOf("/") + 1);
                if (lastSeg.StartsWith("@"))
                {
                    int indCh = strWork.LastIndexOf("@");
                    int wkLength = strWork.Length - (indCh + 1);
                    string aAttrib = strWork.Substring(indCh + 1, wkLength);
                    XmlAttribute attribVal = doc.CreateAttribute(aAttrib);
                    attribVal.Value = aString.ToString();
                    preXmlElement.Attributes.Append(attribVal);
                    return;
                }
                else
                {
                    XmlElement lastElem = null;
                    // A last element already in aDic is reused, so a later column with the
                    // identical path overwrites the earlier text rather than adding a sibling.
                    if (aDic.ContainsKey(strWork))
                    {
                        lastElem = (XmlElement)aDic[strWork];
                    }
                    else
                    {
                        string lastName = lastSeg;
                        // Only the part before the first bracket names the element, e.g. Line[2]
                        // gives Line, while the cache key keeps the full segment.
                        int brank = lastName.IndexOf("[");
                        if (brank >= 0)
                        {
                            lastName = lastName.Substring(0, brank);
                        }
                        lastElem = doc.CreateElement(lastName);
                        preXmlElement.AppendChild(lastElem);
                        aDic.Add(strWork, lastElem);
                    }
                    lastElem.InnerText = aString.ToString();
                }
            }
        }
        #endregion

    }

    public class Initialize
    {
        public void PreLoadDotNet()
        {
        }
    }
}
