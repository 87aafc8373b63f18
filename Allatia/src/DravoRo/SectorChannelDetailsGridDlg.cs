/*
 * Shows a grid with one row per sector (antenna). Each row holds up to 50 include-channel and 50
 * exclude-channel drop-down cells, and the row's edits are written back into the study XML.
 * InitXMLNode flattens each site's XML into SectorChannelInfoFlattened rows and reads the groups
 * XML. UpdateChannelList then derives each row's channel choices from the channel plan template
 * file picked by the sector's system number, and drops rows it cannot serve. After binding,
 * GridDataBindingComplete fills the empty drop-downs and decides how many channel columns to show.
 * GridCellValueChanged and UpdateComboChoices keep entries packed, unique and within the
 * separation, co-channel and adjacent-channel limits set by the extra controls. Two static flags
 * shared by all instances gate the first-time setup, and the constructor resets them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALLATIA.Core;
using ALLATIA.Core.Tx;
using ALLATIA.Core.Tx.Group;
using ALLATIA.Core.Flattened;
using SyleRa;
using System.Windows.Forms;
using ALLATIA.Util;
using System.Xml;
using System.Data;
using System.Drawing;
using ALLATIA.WinUtil;
using SyleRa.Grid_Stuff;
using ALLATIA.Core.Channels;

namespace DravoRo
{
    /// <summary>
    /// Column layout: 0 is Site ID, 1 is Sector ID, 2 to 51 are include channels and 52 to 101 are
    /// exclude channels. Rows in DetailsGrid and items in the bound list are matched by index
    /// throughout, so grid row i and list item i are read as the same sector.
    /// </summary>
    public class SectorChannelDetailsGridDlg : ALLATIADetailsGridDlg
    {
        /// <summary>
        /// Rows built by InitXMLNode and pruned by UpdateChannelList before InitMe binds them to
        /// the grid. The CSV check also indexes it by CSV row number.
        /// </summary>
        protected SortableBindList<SectorChannelInfoFlattened> dataSourceSectors = null;
        /// <summary>
        /// Indexed by a sector's system number to find that sector's channel plan template file;
        /// entry 0 may be blank (see UpdateChannelList).
        /// </summary>
        string[] m_CPTFileNames;
        public string[] CPTFileNames { get { return m_CPTFileNames; } }
        /// <summary>
        /// Grid column index ranges for the two channel blocks, both ends inclusive: 2 to 51 is 50
        /// include columns and 52 to 101 is 50 exclude columns, matching the order InitMe adds
        /// them.
        /// </summary>
        private int includeColStart = 2;
        private int includeColEnd = 51;
        private int excludeColStart = 52;
        private int excludeColEnd = 101;
        /// <summary>
        /// How many include and exclude columns are currently visible; SetIncludeExcludeColsVisible
        /// clamps each to 1 through 50 before applying it.
        /// </summary>
        private int numIncludeColToDisplay = 50;
        private int numExcludeColToDisplay = 50;
        /// <summary>
        /// Static, so every instance of this dialog shares the flags; the constructor clears both.
        /// m_GridSetupComplete stays false until the first binding pass has sized the columns, and
        /// GridCellValueChanged ignores events until then. m_ResetObjectStateComplete must be true
        /// before that first pass may finish.
        /// </summary>
        static bool m_GridSetupComplete = false;
        static bool m_ResetObjectStateComplete = false;
        /// <summary>
        /// Created in CreateAdditionalButtons; their current values are read on every recomputation
        /// of the drop-down choices.
        /// </summary>
        private NumericUpDown m_MinChannelNumericUpDown;
        private Label m_MinChannelLabel;
        private CheckBox m_DenyAdjacentChannelsCheckBox;
        private CheckBox m_DenyCoChannelsCheckBox;

        /// <summary>
        /// Stores the template file names, sets the grid's type and key column, and creates an
        /// empty group collection that InitXMLNode later fills.
        /// </summary>
        public SectorChannelDetailsGridDlg(string xml, string[] xmlTemplateNames, string[] xmlTemplates, string[] cptFileNames)
            : base(xml, xmlTemplateNames, xmlTemplates, -1, "ALLATIA.Core.Flattened.SectorChannelInfoFlattened")
        {
            m_CPTFileNames = cptFileNames;

            this.Text = "Sector Channel Details";
            DetailsGrid.GridType = "SectorChannel";
            DetailsGrid.KeyColumn = "Sector ID";
            m_RFGroups = new TxGroups();

            // Clearing the shared static flags makes a newly opened dialog run the first-binding
            // column sizing again, even if an earlier instance already completed it.
            m_GridSetupComplete = false;
            m_ResetObjectStateComplete = false;

            // CSV imports pass through CSVImportRowValidationCallback, which can reject the whole
            // table.
            DetailsGrid.CSVImportDataTableValidationCallback = CSVImportRowValidationCallback;

            // while we're here, create some extra buttons that we need for this dlg.
            CreateAdditionalButtons();
        }

        /// <summary>
        /// Builds one flattened row per antenna for each site node, assigns a GUID to any antenna
        /// that lacks one and writes it back into the XML, and then reads the groups XML into
        /// m_RFGroups. A null node list yields an empty data source, and the groups XML is not read
        /// in that case.
        /// </summary>
        protected override void InitXMLNode(XmlNodeList xmlChildren)
        {
            SortableBindList<SectorChannelInfoFlattened> list = new SortableBindList<SectorChannelInfoFlattened>();
            // Sorting is turned off; later methods pair grid row i with list item i.
            list.AllowSort = false;

            if (xmlChildren == null)
            {
                dataSourceSectors = list;
            }
            else
            {
                // Held as a double so the progress division below gives a fraction rather than
                // integer zero.
                double totalNum = xmlChildren.Count;
                int curNum = 0;

                foreach (XmlNode siteNode in xmlChildren)
                {
                    TxStudyInfo txInfo = new TxStudyInfo();
                    txInfo.ReadXML(siteNode);

                    XmlNode channelElemNode = null;
                    XmlNode topAntNode;

                    // The antenna element is reached as site node, then its first child, then that
                    // child's second child, then that node's first child. If a level is missing
                    // the pointer stays null.
                    XmlNode firstChild = siteNode.FirstChild;
                    if (firstChild != null)
                    {
                        topAntNode = firstChild.ChildNodes[1];
                        if (topAntNode != null)
                        {
                            channelElemNode = topAntNode.ChildNodes[0];
                        }
                    }

                    foreach (TxInfo antennaInfo in txInfo.TxInfoList)
                    {
                        // If the entry does not have a GUID then create one
                        // this is like db providing the primary key
                        if (antennaInfo.Nil())
                        {
                            // The new GUID is written into the antenna element the pointer
                            // currently refers to, and the pointer moves to the next sibling only
                            // after such a write.
                            antennaInfo.MakeUnique();
                            antennaInfo.UpdateXML(channelElemNode);
                            channelElemNode = channelElemNode.NextSibling;
                        }

                        // Each antenna becomes its own row, paired with its site's base station
                        // info, so a site with three antennas gives three rows.
                        list.Add(new SectorChannelInfoFlattened(txInfo.BaseStationInfo, antennaInfo));
                    }

                    // Progress is refreshed every 100 sites; for example, at site 200 of 400 the
                    // bar is set to (200 / 400) * 100 = 50.
                    if ((waitDlg != null) && (curNum % 100 == 0))
                    {
                        int curProgressBar = (int)(((double)(curNum) / totalNum) * 100.0);
                        waitDlg.updateProgressBar(curProgressBar);
                    }

                    curNum++;
                }

                // Get groups information 
                System.IO.StringReader stringReader = new System.IO.StringReader(m_GroupsXML);
                // The groups XML is parsed from the m_GroupsXML string, ignoring comments and
                // whitespace. Read positions the reader, and ReadNode then pulls that node and its
                // subtree into a new document.
                XmlReaderSettings ReaderSettings = new XmlReaderSettings();
                ReaderSettings.IgnoreComments = true;
                ReaderSettings.IgnoreWhitespace = true;

                XmlReader xmlReader = XmlReader.Create(stringReader, ReaderSettings);
                xmlReader.Read();
                XmlDocument xmlDocument = new XmlDocument();
                XmlNode groupsXmlNode = xmlDocument.ReadNode(xmlReader); // read groups in starting from the root node

                // Fills the group collection that CreateGroupFilter, CreateNewGroup and
                // RemoveRowsFromGroup work against.
                m_RFGroups.ReadXML(groupsXmlNode);

                dataSourceSectors = list;
                xmlReader.Close();
                stringReader.Close();
            }
        }

        /// <summary>
        /// Adds the two ID columns and the 100 channel columns with empty choice lists; each cell's
        /// choices are set later in GridDataBindingComplete. The final argument of each
        /// AddComboBoxColumn call is the grid column index that isIncludeColumn and isExcludeColumn
        /// test against.
        /// </summary>
        protected override void InitMe(XmlNodeList xmlChildren)
        {
            m_Details.AddTextColumn("Site ID", 64, true, -1, true);
            m_Details.AddTextColumn("Sector ID", 8, true, -1, true);

            List<string> comboBoxChoicesList = new List<string>();

            int colIndex;
            for (colIndex = includeColStart; colIndex <= includeColEnd; colIndex++)
            {
                // Header numbering starts at 1: column 2 becomes "Include Channel1" and column 51
                // becomes "Include Channel50".
                m_Details.AddComboBoxColumn("Include Channel" + (colIndex - includeColStart + 1), comboBoxChoicesList, false, colIndex, true);
            }
            for (colIndex = excludeColStart; colIndex <= excludeColEnd; colIndex++)
            {
                m_Details.AddComboBoxColumn("Exclude Channel" + (colIndex - excludeColStart + 1), comboBoxChoicesList, false, colIndex, true);
            }

            // turn off latitude and longitude columns since they don't make sense
            bool first = false;
            // Once the column headed Latitude is reached, it and every column definition after it
            // are hidden. Each is tagged NOT_AVAILABLE, appended after a semicolon when a tag
            // already exists, and never added twice.
            foreach (GridColumnDef colDef in m_Details.ColumnDefs)
            {
                string columnName = colDef.GridViewColumn.HeaderText;
                if (columnName.Equals("Latitude") || first)
                {
                    first = true; // turn off all the rest after Latitude
                    colDef.GridViewColumn.Visible = false;

                    if (colDef.GridViewColumn.Tag == null)
                    {
                        colDef.GridViewColumn.Tag = "NOT_AVAILABLE";
                    }
                    else if (!colDef.GridViewColumn.Tag.ToString().Contains(@"NOT_AVAILABLE"))
                    {
                        colDef.GridViewColumn.Tag = colDef.GridViewColumn.Tag + ";" + "NOT_AVAILABLE";
                    }
                }
            }

            DetailsGrid.CSVLoadOnlyDuplicates = true;
            xmlChildrenNode = xmlChildren; // save this so that LoadXML can use it
            // Loading runs through WaitDlg as a modal dialog, and this same waitDlg field is what
            // InitXMLNode reports progress to. ShowDialog returns once loading has finished.
            waitDlg = new WaitDlg(false, true, LoadXML, this);
            waitDlg.Text = "Sector loading progress...";
            waitDlg.FirstString = "Reading Sector data";
            waitDlg.SecondString = "";
            waitDlg.ShowDialog(this);
            // Group UI and channel lists are built only after loading. UpdateChannelList may
            // remove rows, so it has to run before the list is bound as DataSource below.
            UpdateGroupListsUI();

            UpdateChannelList();

            // Rows cannot be added or deleted here, so grid rows always stay aligned with the
            // bound list.
            DetailsGrid.AllowUserToDeleteRows = false;  // user could delete any base station
            DetailsGrid.AllowUserToAddRows = false;
            DetailsGrid.Editable = false;
            DetailsGrid.TSComboColumnTemplateVisible = false;

            // The hide/show action opens HideShowDlgDisplay, which lets the user choose how many
            // include and exclude columns to show.
            DetailsGrid.HideShowDlgCallback = HideShowDlgDisplay;
            DetailsGrid.DataSource = dataSourceSectors;
            RemoveTabs(false, true, true);
        }

        /// <summary>
        /// Marks every bound row Unchanged, then sets the shared flag that GridDataBindingComplete
        /// needs before it may finish first-time column sizing. If the data source is not the
        /// expected list type, only the flag is set.
        /// </summary>
        protected override void ResetObjectState()
        {
            SortableBindList<SectorChannelInfoFlattened> list = DetailsGrid.DataSource as SortableBindList<SectorChannelInfoFlattened>;
            if (list != null)
            {
                foreach (SectorChannelInfoFlattened flat in list)
                {
                    flat.ObjectState = ALLATIABaseObject.ObjectStateType.Unchanged;
                }
            }

            m_ResetObjectStateComplete = true;
        }

        /// <summary>
        /// Opens the column-count dialog with the current counts. On OK the new counts are applied
        /// and the drop-down choices are rebuilt, because SetIncludeExcludeColsVisible is called
        /// with true.
        /// </summary>
        public void HideShowDlgDisplay()
        {
            HideShowIncludeExcludeColumns edit = new HideShowIncludeExcludeColumns(numIncludeColToDisplay, numExcludeColToDisplay);
            DialogResult result = edit.ShowDialog();
            if (result == DialogResult.OK)
            {
                numIncludeColToDisplay = edit.NumIncludeColumns;
                numExcludeColToDisplay = edit.NumExcludeColumns;

                SetIncludeExcludeColsVisible(true);
            }
        }

        // This func is used to create filter string for RFGroups, where name of field differs according to
        // grid type. Override this func in appropriate child class
        public override string CreateGroupFilter(string groupName)
        {
            // Produces a row filter such as "Sector ID = 3 or Sector ID = 7" for a group holding
            // sector IDs 3 and 7. The master group gives an empty string, meaning no filter. Only
            // the first group whose name matches through StringCaseEqual is used.
            string rv = "";

            if (groupName == ALLATIA.Core.RFGroups.GetMasterGroupName()) // all sectors
                return rv;

            // Find site/bs with this id
            foreach (TxGroup currentGroup in m_RFGroups) // RFGroups
            {
                if (StringUtil.StringCaseEqual(currentGroup.Name, groupName))
                {
                    List<TxGroupInfo> listOfSectorIDs = currentGroup.GetContainer();

                    foreach (TxGroupInfo curTxGroupInfo in listOfSectorIDs)
                    {
                        if (rv != "")
                            rv += " or ";
                        rv += @"Sector ID" + @" = " + curTxGroupInfo.TxID; //  must match col name
                    }

                    break;
                }
            }

            // When the group is unknown or holds no sectors, a comparison against a fixed literal
            // is returned. The filter therefore stays non-empty and is not read as the empty
            // master-group filter.
            if (rv == "") // no groups at all
            {
                rv = @"Sector ID" + @" = " + "CompletelyBogusName@@@@$#$#!$#!$@$";
            }

            return rv;
        }

        /// <summary>
        /// Returns a template TxStudy element. The first row writes itself into a temporary TxSite
        /// element, and the TxStudy child that this produces is returned, or null if there is none.
        /// A data source of another type also gives null.
        /// </summary>
        protected override XmlElement GetEmptyXMLData()
        {
            XmlDocument doc = new XmlDocument();
            object srcInfo = DetailsGrid.DataSource;
            SortableBindList<SectorChannelInfoFlattened> srcInfoList = srcInfo as SortableBindList<SectorChannelInfoFlattened>;

            if (srcInfoList == null)
                return null;

            // Create Sector node and add object attributes
            XmlNode destNode = doc.CreateNode(XmlNodeType.Element, "TxSite", null);
            doc.AppendChild(destNode);
            srcInfoList[0].WriteXML(destNode);
            XmlElement topElem = doc["TxSite"]; // This is dummy TxSite (different from Sector XML file), which is created for convenient writing of attributes
            return topElem["TxStudy"];
        }

        // create a New group, it doesn't add grp into DataSource
        protected override void CreateNewGroup(string groupName)
        {
            // The group starts empty and lives only in m_RFGroups until UpdateXMLData serializes
            // the groups.
            TxGroup newGroup = new TxGroup(groupName, "");
            m_RFGroups.Add(newGroup);
        }

        /// <summary>
        /// Removes the selected rows' sector IDs from the named group, then re-applies that group's
        /// filter so the removed rows drop out of view. A blank name, an unknown group or a group
        /// that is not a TxGroup changes nothing.
        /// </summary>
        protected override void RemoveRowsFromGroup(string groupName)
        {
            if (string.IsNullOrWhiteSpace(groupName))
                return;

            RFGroup group = m_RFGroups.GetGroup(groupName);
            if (group == null)
                return;

            TxGroup txGroup = group as TxGroup;
            if (txGroup == null)
                return;

            // Sector IDs come from the selected rows' values in the column named "SectorID".
            List<string> sectors = DetailsGrid.GetSelectedColValues("SectorID");
            foreach (string sectorID in sectors)
            {
                txGroup.RemoveTxID(sectorID);
            }

            SetGroupFilter(groupName);
        }

        // Used to create a clone of a grid
        protected override ALLATIA_Grid CloneGrid()
        {
            // The new grid takes its settings from DetailsGrid through SetGrid. Its data source is
            // a new list holding the same row objects, so edits made through either grid reach the
            // same SectorChannelInfoFlattened instances.
            ALLATIA_Grid detailsGrid = new ALLATIA_Grid();
            detailsGrid.SetGrid(DetailsGrid, true, false); // Grid itself

            object srcInfo = DetailsGrid.DataSource;
            SortableBindList<SectorChannelInfoFlattened> srcInfoList = srcInfo as SortableBindList<SectorChannelInfoFlattened>;

            SortableBindList<SectorChannelInfoFlattened> list = new SortableBindList<SectorChannelInfoFlattened>();
            list.AllowSort = false;
            foreach (SectorChannelInfoFlattened flat in srcInfoList)
            {
                list.Add(flat);
            }

            detailsGrid.DataSource = list;

            return detailsGrid;
        }

        //  Parses the detailsGrid and updates smaller XML data blocks with any changes
        //  returns true if they remain changes
        protected override bool UpdateXMLData(XmlNode topXmlNode)
        {
            // Writes edited rows back into the site XML under topXmlNode and re-serializes the
            // groups into m_GroupsXML. It returns false when there is no top node or no rows;
            // otherwise it returns true once the groups are written.
            object srcInfo = DetailsGrid.DataSource;
            SortableBindList<SectorChannelInfoFlattened> srcInfoList = srcInfo as SortableBindList<SectorChannelInfoFlattened>;

            if (topXmlNode == null)
            {
                DetailsGrid.EndEdit();
                return false;
            }

            // An empty list returns false before any XML work or group serialization.
            XmlNodeList siteNodeList = topXmlNode.ChildNodes;

            // Check for update
            if (srcInfoList.Count == 0)
                return false;

            // First, detect all edited object state to reduce big operation cost
            SortableBindList<SectorChannelInfoFlattened> editedList = new SortableBindList<SectorChannelInfoFlattened>();
            // Only rows reporting IsEdited are matched against the XML, which keeps the per-site
            // search short.
            editedList.AllowSort = false;
            foreach (SectorChannelInfoFlattened flat in srcInfoList)
            {
                if (flat.IsEdited())
                {
                    editedList.Add(flat);
                }
            }

            // Sites are walked in document order, and the walk stops early once every edited row
            // has been matched.
            foreach (XmlNode siteNode in siteNodeList)
            {
                // finished when all edited flats have been found
                if (editedList.Count <= 0)
                {
                    break;
                }

                XmlNode channelNode = siteNode.FirstChild;
                XmlNode txElementNode = channelNode.FirstChild;

                // copy the list so that we don't corrupt it while we are iterating through it
                List<SectorChannelInfoFlattened> listToRemove = new List<SectorChannelInfoFlattened>(); // empty list is created

                // now find all the edited objects in this site (sector) and put that list in here
                foreach (SectorChannelInfoFlattened flat in editedList)
                {
                    // Within this site, each antenna's first child carries a guid attribute, and
                    // an antenna matches a row when that value equals the row's sector GUID.
                    bool bFoundIt = false;

                    // search for sector ID
                    XmlNode topAntNode = channelNode.ChildNodes[1];
                    // Assumes each site's second channel child has a numeric no_of_antennas
                    // attribute no larger than its child count; Parse throws on a non-numeric
                    // value.
                    int noOfAntennas = int.Parse(topAntNode.Attributes["no_of_antennas"].Value);

                    int antennaIndex = -1;
                    for (int antennaNumber = 0; antennaNumber < noOfAntennas; antennaNumber++)
                    {
                        string guidValue = topAntNode.ChildNodes[antennaNumber].FirstChild.Attributes["guid"].Value;

                        if (guidValue == flat.GetSectorGUID())
                        {
                            // found it - we've got a matching sector ID so we can process this element.
                            antennaIndex = antennaNumber;
                            if (antennaIndex >= 0)
                            {
                                // Only rows in the Updated state are written, and the whole site
                                // node is passed to UpdateXML. A matched row in any other state
                                // breaks out without being queued for removal, so it stays pending
                                // and is compared again at later sites.
                                if (flat.ObjectState == ALLATIABaseObject.ObjectStateType.Updated)
                                {
                                    flat.UpdateXML(siteNode);
                                    bFoundIt = true;
                                }

                                if (!bFoundIt)
                                {
                                    break;
                                }

                                // add it to the list for later removal
                                listToRemove.Add(flat);
                                break;
                            }
                        }
                    }
                }

                // remove from the edited list the ones from this site
                foreach (SectorChannelInfoFlattened flat in listToRemove)
                {
                    // Matched rows are removed after the inner loop finishes, because removing
                    // them while iterating editedList would invalidate its enumerator.
                    editedList.Remove(flat);
                }
            }

            // Groups info update
            XmlDocument doc = new XmlDocument();
            // The groups are written under a throwaway wrapper element, and only its inner XML is
            // kept, so the stored string starts at the groups' own root.
            XmlNode groups = doc.CreateNode(XmlNodeType.Element, "Bogus", null);
            m_RFGroups.WriteXML(groups);
            m_GroupsXML = groups.InnerXml;

            // Free memory
            groups.RemoveAll();
            // The wrapper's children are cleared and a full collection is forced before returning.
            GC.Collect();

            return true;
        }

        /// <summary>
        /// Returns the error text for one CSV row, or an empty string when the row is acceptable.
        /// The row is paired with the data source item at the same index. Valid channels are those
        /// of the sector's channel plan whose use is not BroadcastChannelExcludeFromSearches. Plan
        /// files whose header version is not 3 are not checked.
        /// </summary>
        protected string CSVImportValidChannelForSector(int curRow, DataRow dr)
        {
            StringBuilder receiveVal = new StringBuilder();
            SectorChannelInfoFlattened flatInfo = dataSourceSectors[curRow];

            uint systemNumber = flatInfo.GetSystem();
            if (systemNumber >= 0)
            {
                string cptFileName = CPTFileNames[systemNumber];

                try
                {
                    ChannelPlanTemplateFactory factory = new ChannelPlanTemplateFactory();
                    IChannelPlanTemplate template = factory.ChannelMaker(cptFileName);
                    if (template == null)
                    {
                        return "Could not create Channel Plan data.";
                    }

                    IChannelPlanTemplateHeader header = template.GetFileHeader(cptFileName);
                    if (header.Version != 3)
                    {
                        return "";
                    }

                    List<IChannelPlanTemplateRow> rows = template.GetFileRows(cptFileName, header);
                    List<string> validChannels = new List<string>();
                    List<string> badChannels = new List<string>();

                    for (int index = 0; index < rows.Count; index++)
                    {
                        if (((ChannelPlanTemplateRowVersion3)rows[index]).ChannelUse != ChannelPlanTemplateRowVersion3.ChannelUseEnum.BroadcastChannelExcludeFromSearches)
                        {
                            int channelNum = ((ChannelPlanTemplateRowVersion3)rows[index]).ChannelNumber;
                            validChannels.Add(channelNum.ToString());
                        }
                    }

                    // check the entered values in the row to ensure they are also in our valid list
                    const int validIncludeChannelColStartingPntInRow = 2;
                    // The last two items of the row are not checked; for a 104-item row, indexes 2
                    // through 101 are tested. Both include and exclude values are compared against
                    // the plan.
                    int validIncludeChannelColEndingPntInRow = dr.ItemArray.Length - 2;

                    for (int colIndex = validIncludeChannelColStartingPntInRow; colIndex < validIncludeChannelColEndingPntInRow; colIndex++)
                    {
                        string channelNumAsString = dr.ItemArray[colIndex].ToString();
                        if (channelNumAsString != "" && validChannels.Contains(channelNumAsString) == false)
                        {
                            badChannels.Add(channelNumAsString);
                        }
                    }

                    if (badChannels.Count > 0)
                    {
                        StringBuilder badChannelsList = new StringBuilder();
                        foreach (string channelStr in badChannels)
                        {
                            if (badChannelsList.Length == 0)
                            {
                                badChannelsList.Append(channelStr);
                            }
                            else
                            {
                                badChannelsList.Append(@", " + channelStr);
                            }
                        }
                        string plural = (badChannels.Count > 1) ? "s" : "";
                        // Example message: "Sector '12' has bad channels: 7, 9". Item 1 of the row
                        // is the sector ID.
                        receiveVal.AppendLine("Sector '" + dr.ItemArray[1].ToString() + "' has bad channel" + plural + ": " + badChannelsList.ToString());
                    }
                }
                catch (CPTException cptEx)
                {
                    if (cptEx.ExceptionType == CPTExceptionEnum.NoFileFound)
                    {
                        // A missing plan file is reported per sector. Any other CPTException type
                        // is swallowed, and the text gathered so far is returned.
                        return "The CPT file name " + cptFileName + " was not found for sector " + flatInfo.SectorID + ".\n";
                    }
                }
                catch (Exception e)
                {
                    return e.Message;
                }
            }

            return receiveVal.ToString();
        }

        /// <summary>
        /// Checks every CSV row for repeated channel values and for channels missing from its
        /// sector's plan. All messages are collected into a single message box. Returning false
        /// rejects the import, and returning true lets it proceed.
        /// </summary>
        protected bool CSVImportRowValidationCallback(DataTable dataTable)
        {
            StringBuilder badRows = new StringBuilder();

            for (int index = 0; index < dataTable.Rows.Count; index++)
            {
                DataRow dr = dataTable.Rows[index];

                // check if there are duplicate include or exclude channels
                List<string> dupList = new List<string>();
                const int validIncludeChannelColStartingPntInRow = 2;
                // Same column span as the plan check: the first two and last two items are
                // skipped. The outer index stops one column early because the last column has
                // nothing after it to compare with.
                int validIncludeChannelColEndingPntInRow = dr.ItemArray.Length - 2;

                for (int colIndex = validIncludeChannelColStartingPntInRow; colIndex < validIncludeChannelColEndingPntInRow - 1; colIndex++)
                {
                    if (dr.ItemArray[colIndex].ToString() == string.Empty)
                    {
                        continue;
                    }

                    for (int colIndex2 = colIndex + 1; colIndex2 < validIncludeChannelColEndingPntInRow; colIndex2++)
                    {
                        if (dr.ItemArray[colIndex2].ToString() == string.Empty)
                        {
                            continue;
                        }

                        // Each repeated value is listed once however often it repeats: values 5,
                        // 7, 5, 5 give just "5". Include and exclude values are compared together,
                        // so a channel that is both included and excluded counts as a duplicate.
                        if (dr.ItemArray[colIndex2].ToString() == dr.ItemArray[colIndex].ToString() &&
                            dupList.Contains(dr.ItemArray[colIndex2].ToString()) == false)
                        {
                            dupList.Add(dr.ItemArray[colIndex2].ToString());
                        }
                    }
                }

                if (dupList.Count > 0)
                {
                    StringBuilder dupListStr = new StringBuilder();
                    foreach (string channelStr in dupList)
                    {
                        if (dupListStr.Length == 0)
                        {
                            dupListStr.Append(channelStr);
                        }
                        else
                        {
                            dupListStr.Append(@", " + channelStr);
                        }
                    }
                    string plural = (dupList.Count > 1) ? "s" : "";
                    badRows.AppendLine("Sector '" + dr.ItemArray[1].ToString() + "' has duplicate" + plural + ": " + dupListStr.ToString());
                }

                // The plan check runs for every row, including rows that already reported
                // duplicates, so one row can add two messages.
                string response = CSVImportValidChannelForSector(index, dr);
                if (response.Length > 0)
                {
                    badRows.Append(response);
                }
            }

            if (badRows.Length > 0)
            {
                MessageBox.Show(badRows.ToString(), @"Error Importing CSV File");
                return false;
            }

            return true;
        }

        // Update the channel lists in the datasource, use CPTFileNames
        private void UpdateChannelList()
        {
            // For each row, this fills AllChannelNumbers (every usable channel in the sector's
            // plan) and IncChannelNumbers (those channels minus the row's excluded channels). Both
            // lists start with a blank entry. Rows whose system number has no file entry, or whose
            // file is missing, are gathered with a single message and then removed from the data
            // source.
            string msg = @"";
            List<string> badRows = new List<string>();

            foreach (SectorChannelInfoFlattened flat in dataSourceSectors)
            {
                uint systemNumber = flat.GetSystem();

                // A system number past the end of CPTFileNames marks the row for removal; with
                // three file names, system 3 is rejected.
                if (systemNumber < 0 || (long)systemNumber > CPTFileNames.Length - 1)
                {
                    msg += "The System number " + systemNumber + " is not valid for sector " + flat.SectorID + " and will not be displayed.\n";
                    badRows.Add(flat.SiteID + "_" + flat.SectorID);
                    continue;
                }
                else if (systemNumber == 0 && String.IsNullOrWhiteSpace(CPTFileNames[0]))
                {
                    List<string> incChanls = new List<string>();
                    incChanls.Add(@""); // blanks shouldn't matter
                    flat.IncChannelNumbers = incChanls;
                    continue;
                }

                string cptFileName = CPTFileNames[systemNumber];

                try
                {
                    ChannelPlanTemplateFactory factory = new ChannelPlanTemplateFactory();
                    IChannelPlanTemplate template = factory.ChannelMaker(cptFileName);
                    if (template != null)
                    {
                        IChannelPlanTemplateHeader header = template.GetFileHeader(cptFileName);
                        List<IChannelPlanTemplateRow> rows = template.GetFileRows(cptFileName, header);

                        // Templates that are null or not version 3 leave both lists as they were.
                        if (header.Version == 3)
                        {
                            List<string> incChanls = new List<string>();
                            List<string> allChanls = new List<string>();

                            incChanls.Add(@""); // blanks shouldn't matter
                            allChanls.Add(@""); // blanks shouldn't matter

                            // Example: plan channels 1, 2 and 3 with channel 2 excluded on the row
                            // give All = "", 1, 2, 3 and Inc = "", 1, 3.
                            for (int index = 0; index < rows.Count; index++)
                            {
                                if (((ChannelPlanTemplateRowVersion3)rows[index]).ChannelUse != ChannelPlanTemplateRowVersion3.ChannelUseEnum.BroadcastChannelExcludeFromSearches)
                                {
                                    int chanNum = ((ChannelPlanTemplateRowVersion3)rows[index]).ChannelNumber;
                                    allChanls.Add(chanNum.ToString());

                                    bool foundIt = false;
                                    for (int chanNumIndex = 0; chanNumIndex < flat.ExcludedChannelsDownlink.Count; chanNumIndex++)
                                    {
                                        if (flat.ExcludedChannelsDownlink[chanNumIndex] == chanNum)
                                        {
                                            foundIt = true;
                                            break;
                                        }
                                    }

                                    if (foundIt == false)
                                    {
                                        incChanls.Add(chanNum.ToString());
                                    }
                                }
                            }

                            flat.IncChannelNumbers = incChanls;
                            flat.AllChannelNumbers = allChanls;
                        }
                    }
                }
                catch (CPTException cptEx)
                {
                    // Only a missing file marks the row for removal; other CPTException types keep
                    // the row, with whatever lists it already had.
                    if (cptEx.ExceptionType == CPTExceptionEnum.NoFileFound)
                    {
                        msg += "The CPT file name " + cptFileName + " was not found for sector " + flat.SectorID + " and will not be displayed.\n";
                        badRows.Add(flat.SiteID + "_" + flat.SectorID);
                        continue;
                    }
                }
                catch (Exception e)
                {
                    // Other failures show one error box per affected row, and the row stays in the
                    // grid.
                    MessageBox.Show(e.Message, "Error while attempting to Setup Sector Channel Details Grid dialog.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (msg.Length > 0)
            { 
                MessageBox.Show(msg);
            }

            // Removal goes from the end so earlier indexes stay valid. Rows are matched by
            // SiteID_SectorID, so any row sharing a marked key is removed with it.
            if (badRows.Count > 0)
            {
                // now, remove any sectors that would cause the viewer to crash so they won't appear in the grid
                for (int index = dataSourceSectors.Count - 1; index >= 0; index--)
                {
                    SectorChannelInfoFlattened flat = dataSourceSectors[index];
                    string siteInfo = flat.SiteID + "_" + flat.SectorID;

                    if (badRows.Contains(siteInfo))
                    {
                        dataSourceSectors.RemoveAt(index);
                    }
                }
            }
        }

        /// <summary>
        /// Fills each visible drop-down cell that has no items yet: include cells get the row's
        /// include list, and exclude cells get all channels minus the row's exclusions. On the
        /// first pass it also sets the visible column counts to the largest included and excluded
        /// counts found, plus one. That pass finishes only after ResetObjectState has run and at
        /// least one cell was filled.
        /// </summary>
        protected override void GridDataBindingComplete(string value)
        {
            bool containsComboBoxCellWithNoEntries = false;

            if (m_GridSetupComplete == false)
            {
                // The first pass starts both counts at 1; the per-row maxima below can only raise
                // them.
                numIncludeColToDisplay = 1;
                numExcludeColToDisplay = 1;
            }

            SortableBindList<SectorChannelInfoFlattened> srcInfoList = (SortableBindList<SectorChannelInfoFlattened>)DetailsGrid.DataSource;
            bool largeNumRows = (DetailsGrid.Rows.Count > 150);

            for (int row = 0; row < DetailsGrid.Rows.Count; row++)
            {
                // The grid may hold more rows than the list, so the walk stops at the list's end
                // to keep indexes paired.
                if (row > srcInfoList.Count - 1)
                {
                    break;
                }
                SectorChannelInfoFlattened flat = srcInfoList[row];

                for (int col = 0; col < DetailsGrid.Rows[row].Cells.Count; col++)
                {
                    if (DetailsGrid.Rows[row].Cells[col].Visible == true)
                    {
                        object cellObj = DetailsGrid.Rows[row].Cells[col];
                        string comboBoxCell = cellObj.GetType().ToString();

                        // Cells are recognized by their type name ending in ComboBoxCell and then
                        // cast; a failed cast gives null and the cell is skipped.
                        if (comboBoxCell.EndsWith("ComboBoxCell")) // the only types of cells we are going to popluate in this grid
                        {
                            DataGridViewComboBoxCell updateCell = cellObj as DataGridViewComboBoxCell;

                            // If combo box cell (channel list) was not filled... (First time it
                            // will be this route)
                            if ((updateCell != null) && (updateCell.Items.Count == 0))
                            {
                                // now update the stuff
                                if (isIncludeColumn(col) == true)
                                {
                                    // add in the include channels
                                    updateCell.DataSource = null;
                                    // Above 150 rows each include cell binds the row's own
                                    // IncChannelNumbers list directly; at 150 or fewer, each cell
                                    // gets its own copy.
                                    if (largeNumRows == true)
                                    {
                                        updateCell.DataSource = flat.IncChannelNumbers;
                                    }
                                    else
                                    {
                                        updateCell.DataSource = new List<string>(flat.IncChannelNumbers);
                                    }
                                }
                                else
                                {
                                    // add in the exclude channels

                                    // create this list (which is generally not very big - most sectors have a maximum of 50 in this list, start with all the channels
                                    // and remove from the list any excluded channels
                                    List<string> allChannels = new List<string>(flat.AllChannelNumbers);

                                    // iterate through the list and eliminate channel numbers that are already excluded by other users
                                    if (flat.ExcludedChannelsDownlink.Count > 0)
                                    {
                                        // copy the current value - we don't want to remove it from the list
                                        string currentColValue = updateCell.Value.ToString();

                                        // iterate backwards so we don't remove the wrong item
                                        for (int i = allChannels.Count - 1; i > -1; i--)
                                        {
                                            // The blank entry and the cell's current value are
                                            // never removed, so a cell already holding an excluded
                                            // channel still finds it among its choices. Values
                                            // that do not parse as short are kept.
                                            if ((allChannels[i].Length > 0) && (!allChannels[i].Equals(currentColValue)))
                                            {
                                                short channelValue;
                                                if (short.TryParse(allChannels[i], out channelValue) == true)
                                                {
                                                    if (flat.ExcludedChannelsDownlink.Contains(channelValue))
                                                    {
                                                        allChannels.RemoveAt(i);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    updateCell.DataSource = null; // needed - the combo cell will disappear if the new list has the current cell value
                                    updateCell.DataSource = allChannels;
                                    // Exclude cells show their text in red, which sets them apart
                                    // from include cells.
                                    updateCell.Style.ForeColor = System.Drawing.Color.Red;
                                }

                                // The first pass records the largest included and excluded counts
                                // of any row it fills, for example 3 and 1 when the busiest row
                                // includes three channels and excludes one.
                                if (m_GridSetupComplete == false)
                                {
                                    if (numIncludeColToDisplay < flat.IncludedChannelsDownlink.Count)
                                    {
                                        numIncludeColToDisplay = flat.IncludedChannelsDownlink.Count;
                                    }

                                    if (numExcludeColToDisplay < flat.ExcludedChannelsDownlink.Count)
                                    {
                                        numExcludeColToDisplay = flat.ExcludedChannelsDownlink.Count;
                                    }
                                }
                                containsComboBoxCellWithNoEntries = true;
                            }
                        }
                    }
                }
            }

            // An extra column of each kind is shown to leave room for a new entry, up to 50; a
            // maximum of 3 included channels shows 4 include columns. Visibility is applied
            // without rebuilding choices, and the setup flag then stops later bindings from
            // resizing.
            if ((m_ResetObjectStateComplete == true) && (m_GridSetupComplete == false))
            {
                // only show more columns if we have added some (lazy approach)
                if (containsComboBoxCellWithNoEntries == true)
                {
                    // The max value for numeric column count for IncludeChannel and ExcludeChannel is limited.
                    int numIncludeColumns = includeColEnd - includeColStart + 1;
                    if (numIncludeColToDisplay < numIncludeColumns)
                    {
                        numIncludeColToDisplay++;
                    }
                    int numExcludeColumns = excludeColEnd - excludeColStart + 1;
                    if (numExcludeColToDisplay < numExcludeColumns)
                    {
                        numExcludeColToDisplay++;
                    }

                    SetIncludeExcludeColsVisible(false);
                    m_GridSetupComplete = true;
                }
            }
        }

        /// <summary>
        /// Ignored until first-time setup has finished. When value is longer than 22 characters and
        /// its first two comma-separated parts each hold an integer after '=', every row is
        /// rescanned. Blanks between entries, duplicates and unlisted include values are removed,
        /// and cells are repacked left to right. Choices are then recomputed for all rows.
        /// </summary>
        protected override void GridCellValueChanged(string value)
        {
            if (m_GridSetupComplete == false)
                return;

            // user has changed a value they really didn't want to change.  Update everything for them

            // get the values that they passed to us to reevaluate the validity of the value
            bool foundSomeBlanks = false;

            if ((value != null) && (value.Length > 22))
            {
                // determine if we were called by Keydown event, text change event, or the end of edit
                string[] parts = value.Split(',');

                // get the row
                int index = parts[0].IndexOf('=');
                if (index == -1)
                    return;

                string rowPart = parts[0].Substring(index + 1);
                rowPart.Trim();
                int row = -1;
                if (int.TryParse(rowPart, out row) == false)
                    return;

                // get the column
                index = parts[1].IndexOf('=');
                if (index == -1)
                    return;

                string colPart = parts[1].Substring(index + 1);
                colPart.Trim();
                int col = -1;
                if (int.TryParse(colPart, out col) == false)
                    return;

                SortableBindList<SectorChannelInfoFlattened> srcInfoList = (SortableBindList<SectorChannelInfoFlattened>)DetailsGrid.DataSource;

                for (int curRow = 0; curRow < DetailsGrid.Rows.Count; curRow++)
                {
                    if (curRow > srcInfoList.Count - 1)
                    {
                        break;
                    }
                    SectorChannelInfoFlattened flat = srcInfoList[curRow];

                    bool areBlanksInGrid = false;
                    bool idFoundDupChannel = false;
                    List<string> includeList = new List<string>();
                    List<string> validIncludeList = new List<string>();
                    List<string> excludeList = new List<string>();
                    List<string> validExcludeList = new List<string>();

                    for (int curCell = 0; curCell < DetailsGrid.Rows[curRow].Cells.Count; curCell++)
                    {
                        if (DetailsGrid.Rows[curRow].Cells[curCell].Visible == true)
                        {
                            object cellObj = DetailsGrid.Rows[curRow].Cells[curCell];
                            string comboBoxCell = cellObj.GetType().ToString();

                            if (comboBoxCell.EndsWith("ComboBoxCell")) // the only types of cells we are going to popluate in this grid
                            {
                                DataGridViewComboBoxCell updateCell = cellObj as DataGridViewComboBoxCell;

                                string currValue = (string)updateCell.EditedFormattedValue;

                                if (isIncludeColumn(curCell) == true)
                                {
                                    // The value before checking is kept so includeList records
                                    // what the cell actually held, even when it is rejected below.
                                    string valueBeforeCheck = currValue;
                                    // verify that it's a legitimate choice
                                    if (currValue.Length > 0)
                                    {
                                        // A typed value that is not one of the offered choices is
                                        // dropped, and it is reported under the duplicate flag.
                                        // The choices are the cell's DataSource: Mono's Items does not list them.
                                        if (((System.Collections.IList)updateCell.DataSource ?? updateCell.Items).Contains(currValue) == false)
                                        {
                                            // The rejected value counts as a duplicate in the
                                            // message, and the cell is rewritten below without it.
                                            currValue = @"";
                                            idFoundDupChannel = true;
                                        }
                                    }

                                    if (currValue.Length > 0)
                                    {
                                        // The blank test runs before the duplicate test: include
                                        // cells "5", "", "5" keep both fives and only flag blanks,
                                        // giving 5, 5, "" after repacking.
                                        if ((includeList.Count > 0) && (includeList[includeList.Count - 1].Length == 0))
                                        {
                                            areBlanksInGrid = true;
                                            validIncludeList.Add(currValue); // last value was blank, so add the current value
                                        }
                                        else if (includeList.Contains(currValue) == true) // see if currValue is found earlier in the row
                                        {
                                            // Include cells "5", "5", "7" flag a duplicate and
                                            // keep 5, 7, which are rewritten as "5", "7", "".
                                            idFoundDupChannel = true;
                                        }
                                        else
                                        {
                                            validIncludeList.Add(currValue); // just add the current value
                                        }
                                    }
                                    includeList.Add(valueBeforeCheck); // keep track of all the items we've added
                                }
                                else if (isExcludeColumn(curCell) == true)
                                {
                                    // Exclude cells follow the same packing rules but are not
                                    // checked against the cell's choices.
                                    if (currValue.Length > 0)
                                    {
                                        if ((excludeList.Count > 0) && (excludeList[excludeList.Count - 1].Length == 0))
                                        {
                                            areBlanksInGrid = true;
                                            validExcludeList.Add(currValue); // last value was blank, so add the current value
                                        }
                                        else if (excludeList.Contains(currValue) == true) // see if currValue is found earlier in the row
                                        {
                                            idFoundDupChannel = true;
                                        }
                                        else
                                        {
                                            validExcludeList.Add(currValue); // just add the current value
                                        }
                                    }
                                    excludeList.Add(currValue); // keep track of all the items we've added
                                }
                            }
                        }
                    } // end for each cell in the row

                    if (validExcludeList.Count > 0)
                    {
                        // Set whenever any row has a non-empty exclude value, then passed on to
                        // UpdateComboChoices.
                        foundSomeBlanks = true;
                    }

                    if ((areBlanksInGrid == true) || (idFoundDupChannel == true))
                    {
                        string msg = "";
                        // The message names the blank case, the duplicate case or both, and one
                        // box is shown for each row that had a problem.
                        if ((areBlanksInGrid == true) && (idFoundDupChannel != false))
                        {
                            msg = @"Blanks between channels & duplicate channel number";
                        }
                        else if (areBlanksInGrid == true)
                        {
                            msg = @"Blanks between channels";
                        }
                        else
                        {
                            msg = @"Duplicate channel numbers";
                        }
                        MessageBox.Show(msg + @" are invalid. Invalid value was removed", @"Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // now we must replace them
                        // populate the blanks, then the rest of the values
                        int includeListIndex = 0;
                        int excludeListIndex = 0;

                        for (int curCell = 0; curCell < DetailsGrid.Rows[curRow].Cells.Count; curCell++)
                        {
                            if (DetailsGrid.Rows[curRow].Cells[curCell].Visible == true)
                            {
                                object cellObj = DetailsGrid.Rows[curRow].Cells[curCell];
                                string comboBoxCell = cellObj.GetType().ToString();

                                if (comboBoxCell.EndsWith("ComboBoxCell")) // the only types of cells we are going to popluate in this grid
                                {
                                    DataGridViewComboBoxCell updateCell = cellObj as DataGridViewComboBoxCell;

                                    if (isIncludeColumn(curCell) == true)
                                    {
                                        if (validIncludeList.Count > includeListIndex) // skip blanks at end
                                        {
                                            updateCell.Value = validIncludeList[includeListIndex];
                                        }
                                        else
                                        {
                                            updateCell.Value = @"";
                                        }
                                        includeListIndex++;
                                    }
                                    else if (isExcludeColumn(curCell) == true)
                                    {
                                        if (validExcludeList.Count > excludeListIndex)
                                        {
                                            updateCell.Value = validExcludeList[excludeListIndex];
                                        }
                                        else
                                        {
                                            updateCell.Value = @"";
                                        }
                                        excludeListIndex++;
                                    }
                                }
                            }
                        } // end for all rows/cells
                    } // end if we found dupes or other
                } // end for each row
            } // end if value.Length != 0 

            // Choices are rebuilt after every change event, even when the value text was null or
            // too short to parse.
            UpdateComboChoices(foundSomeBlanks);
        }

        /// <summary>
        /// Gives the channels the site rules are checked against. With neither site checkbox ticked
        /// it returns the row's own include channels, skipping cellToIgnore. With either ticked it
        /// returns the parsed include channels of the same SiteID taken from other rows, or null
        /// when the site has none.
        /// </summary>
        private List<int> GetRowChannelsIncluded(SectorChannelInfoFlattened flat, int curRow, int cellToIgnore)
        {
            Dictionary<string, List<string>> siteChannels = null;

            if ((m_DenyCoChannelsCheckBox.Checked == true) ||
                (m_DenyAdjacentChannelsCheckBox.Checked == true))
            {
                siteChannels = GetSiteChannelsAssigned(curRow, cellToIgnore); // returns a list of sites and their channels (from all rows)
            }

            List<int> result = null;
            if ((m_DenyCoChannelsCheckBox.Checked == false) &&
                (m_DenyAdjacentChannelsCheckBox.Checked == false))
            {
                // need blank list for this case - this case is when nothing is checked - we want all the channels - including previously entered channels
                result = GetRowChannelsAssigned(flat, curRow, cellToIgnore);
            }
            else if (siteChannels.ContainsKey(flat.SiteID) == true)
            {
                result = new List<int>();
                // iterate through each channel string in the list and convert it to an int, we already verified that they entered good values

                foreach (string channelNum in siteChannels[flat.SiteID])
                {
                    // send this list only checking for co and/or adjacent channels that are assigned at the site
                    // but not in the same row
                    int channelAsInt = -1;
                    // Blank or non-integer site entries are skipped, and repeated channels are
                    // kept.
                    if ((channelNum.Length > 0) && (int.TryParse(channelNum, out channelAsInt) == true))
                    {
                        result.Add(channelAsInt);
                    }
                }
            }
            return result;
        }

        // returns true if the channel conflicts with the row's assigned channels (min separation) or its excluded channels
        //  This just checks the assigned channels for a row and doesn't check the entire site
        private bool ValidIncludeChannelForSector(int channelNum, List<int> rowAssignedChannels, List<int> excludedChannels)
        {
            // Returns true when the channel conflicts. It conflicts when an assigned channel lies
            // within separation minus one of it, or when the row excludes it. With separation 3
            // and channel 10, assigned channels 8 to 12 conflict and 13 does not. With separation
            // 0 or 1, only an exact match conflicts.
            bool foundAProblem = false;

            // check the channel against the lists
            // we just want to mark them red 
            int maxMinChannels = (int)m_MinChannelNumericUpDown.Value - 1;
            int maxChannel = channelNum;
            int minChannel = channelNum;
            // maxChannel still equals channelNum here, so this tests whether separation minus one
            // is above zero.
            if (maxMinChannels > maxChannel - channelNum)
            {
                maxChannel = channelNum + maxMinChannels;
                minChannel = channelNum - maxMinChannels;
            }

            foreach (int assignedChannel in rowAssignedChannels)
            {
                if ((assignedChannel <= maxChannel) && (assignedChannel >= minChannel))
                {
                    foundAProblem = true;
                    break;
                }
            }

            // now iterate through the unassigned ones
            foreach (int excludeChannel in excludedChannels)
            {
                if (excludeChannel == channelNum)
                {
                    foundAProblem = true;
                    break;
                }
            }

            return foundAProblem;
        }

        // returns true if the channel is a denied co-channel or adjacent channel of a channel assigned at the site
        private bool ValidIncludeChannelForSite(int channelNum, List<int> siteAssignedChannels)
        {
            // Returns true when a site channel clashes with channelNum. Co-channel alone clashes
            // only on an equal channel. Adjacent clashes on channelNum - 1 to channelNum + 1,
            // which also covers the equal channel, so adjacent on its own denies co-channels too.
            // For channel 10 with adjacent set, site channels 9, 10 and 11 clash. With neither box
            // ticked it returns false.
            bool foundAProblem = false;

            // check the channel against the checkboxes
            if ((m_DenyCoChannelsCheckBox.Checked == true) ||
                (m_DenyAdjacentChannelsCheckBox.Checked == true))
            {
                int maxChannel = channelNum;
                int minChannel = channelNum;

                if (m_DenyCoChannelsCheckBox.Checked == true)
                {
                    maxChannel = channelNum;
                    minChannel = channelNum;
                }

                if (m_DenyAdjacentChannelsCheckBox.Checked == true)
                {
                    maxChannel = channelNum + 1;
                    minChannel = channelNum - 1;
                }

                foreach (int assignedChannel in siteAssignedChannels)
                {
                    if ((assignedChannel <= maxChannel) && (assignedChannel >= minChannel))
                    {
                        foundAProblem = true;
                        break;
                    }
                }
            }

            return foundAProblem;
        }

        /// <summary>
        /// Returns true unless the cell at (curRow, curCell) is the one named by rowIndex and
        /// colIndex, holds an integer, and conflicts under the row rules or else the site rules. An
        /// empty, non-numeric or non-matching cell counts as valid.
        /// </summary>
        private bool IsCurValueValid(int curRow, int rowIndex, int curCell, int colIndex, string cellVal, SectorChannelInfoFlattened flat)
        {
            bool rv = true;
            if ((cellVal.Length > 0) && (curRow == rowIndex) && (curCell == colIndex))
            {
                int chanNum = 0;
                if (int.TryParse(cellVal, out chanNum))
                {
                    List<int> rowAssignedChannels = GetRowChannelsAssigned(flat, curRow, curCell);
                    List<int> excludedChannels = GetRowChannelsExcluded(flat, curRow);
                    bool isValid = ValidIncludeChannelForSector(chanNum, rowAssignedChannels, excludedChannels);

                    if (isValid == false)
                    {
                        List<int> siteAssignedChannels = GetRowChannelsIncluded(flat, curRow, curCell);
                        isValid = ValidIncludeChannelForSite(chanNum, siteAssignedChannels);
                    }
                    // The helpers return true for a problem, so the result is negated to mean
                    // valid.
                    rv = !isValid;
                }
            }

            return rv;
        }

        // Creates the extra controls for the channel separation options
        private void CreateAdditionalButtons()
        {
            // Each control is placed further left of the OK button and anchored bottom-right, so
            // the group stays beside it when the form resizes. With the OK button at X = 700 the
            // controls land at 510, 390, 290 and 90. The label and both checkboxes sit 2 pixels
            // lower because the shared point's Y is changed once for the label and kept.
            Point controlLocation = new Point(m_OKBtnLocation.X, m_OKBtnLocation.Y);
            //
            // m_MinChannelNumericUpDown
            //
            m_MinChannelNumericUpDown = new System.Windows.Forms.NumericUpDown();
            m_MinChannelNumericUpDown.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            controlLocation.X = controlLocation.X - 190;
            this.m_MinChannelNumericUpDown.Location = controlLocation;
            this.m_MinChannelNumericUpDown.Name = "m_MinChannelNumericUpDown";
            this.m_MinChannelNumericUpDown.Size = new System.Drawing.Size(130, 23);
            this.m_MinChannelNumericUpDown.TabIndex = 20;
            // Choices are recomputed on Click.
            this.m_MinChannelNumericUpDown.Click += new System.EventHandler(this.m_MinChannelNumericUpDown_Click);
            this.Controls.Add(this.m_MinChannelNumericUpDown);

            //
            // m_MinChannelLabel
            //
            this.m_MinChannelLabel = new System.Windows.Forms.Label();
            this.m_MinChannelLabel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            controlLocation.X = controlLocation.X - 120;
            controlLocation.Y = controlLocation.Y + 2;
            this.m_MinChannelLabel.AutoSize = true;
            this.m_MinChannelLabel.Location = controlLocation;
            this.m_MinChannelLabel.Name = "m_MinChannelLabel";
            this.m_MinChannelLabel.Size = new System.Drawing.Size(35, 13);
            this.m_MinChannelLabel.TabIndex = 21;
            this.m_MinChannelLabel.Text = @"Min. channel separation";
            this.Controls.Add(this.m_MinChannelLabel);

            //
            // m_DenyAdjacentChannelsCheckBox
            //
            this.m_DenyAdjacentChannelsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_DenyAdjacentChannelsCheckBox.AutoSize = true;
            this.m_DenyAdjacentChannelsCheckBox.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            controlLocation.X = controlLocation.X - 100;
            this.m_DenyAdjacentChannelsCheckBox.Location = controlLocation;
            this.m_DenyAdjacentChannelsCheckBox.Name = "m_DenyAdjacentChannelsCheckBox";
            this.m_DenyAdjacentChannelsCheckBox.Size = new System.Drawing.Size(80, 17);
            this.m_DenyAdjacentChannelsCheckBox.TabIndex = 22;
            this.m_DenyAdjacentChannelsCheckBox.Text = @"Deny adjacent-channels at site";
            this.m_DenyAdjacentChannelsCheckBox.UseVisualStyleBackColor = true;
            this.m_DenyAdjacentChannelsCheckBox.Click += new System.EventHandler(this.m_DenyAdjacentChannelsCheckBox_Click);
            this.Controls.Add(this.m_DenyAdjacentChannelsCheckBox);

            //
            // m_DenyCoChannelsCheckBox
            //
            this.m_DenyCoChannelsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_DenyCoChannelsCheckBox.AutoSize = true;
            this.m_DenyCoChannelsCheckBox.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            controlLocation.X = controlLocation.X - 200;
            this.m_DenyCoChannelsCheckBox.Location = controlLocation;
            this.m_DenyCoChannelsCheckBox.Name = "m_DenyCoChannelsCheckBox";
            this.m_DenyCoChannelsCheckBox.Size = new System.Drawing.Size(80, 17);
            this.m_DenyCoChannelsCheckBox.TabIndex = 23;
            this.m_DenyCoChannelsCheckBox.Text = @"Deny co-channels at site";
            this.m_DenyCoChannelsCheckBox.UseVisualStyleBackColor = true;
            this.m_DenyCoChannelsCheckBox.Click += new System.EventHandler(this.m_DenyCoChannelsCheckBox_Click);
            this.Controls.Add(this.m_DenyCoChannelsCheckBox);
        }

        // Update the valid choices in the combo boxes
        // takes care of co-channels & adjacent channels; doesn't take care of min seperation between multiple channels
        private void UpdateComboChoices(bool buttonChanged)
        {
            // Rebuilds every visible drop-down's choices from AllChannelNumbers. Include cells
            // drop channels that break the row separation or exclusion rules or the site
            // co/adjacent rules, but always keep their current value unless the row excludes it.
            // Exclude cells drop channels the row already excludes elsewhere. If the last visible
            // column of either kind holds a value, one more column of that kind is revealed.
            bool adjustColumnsToShow = false;
            bool adjustExcludeColumnsToShow = false;
            StringNumberComparer sorter = new StringNumberComparer();

            SortableBindList<SectorChannelInfoFlattened> srcInfoList = (SortableBindList<SectorChannelInfoFlattened>)DetailsGrid.DataSource;
            for (int curRow = 0; curRow < DetailsGrid.Rows.Count; curRow++)
            {
                if (curRow > srcInfoList.Count - 1)
                {
                    break;
                }

                // siteID and sectorID are read from the first two cells; Value must not be null
                // here.
                string siteID = DetailsGrid.Rows[curRow].Cells[0].Value.ToString();
                string sectorID = DetailsGrid.Rows[curRow].Cells[1].Value.ToString();

                SectorChannelInfoFlattened flat = srcInfoList[curRow];

                // calculate this outside of the cell loop, they don't change with each cell update
                List<int> siteChannels = GetRowChannelsIncluded(flat, curRow, -1); // returns a list of sites and their channels (from all rows)
                // All three lists are computed once per row with no ignored cell, so the row's own
                // include values count as assigned when any one cell is checked.
                List<int> rowAssignedChannels = GetRowChannelsAssigned(flat, curRow, -1);
                List<int> rowExcludedChannels = GetRowChannelsExcluded(flat, curRow);

                // Cells are visited from right to left.
                for (int curCell = DetailsGrid.Rows[curRow].Cells.Count - 1; curCell > -1; curCell--)
                {
                    if (DetailsGrid.Rows[curRow].Cells[curCell].Visible == true)
                    {
                        object cellObj = DetailsGrid.Rows[curRow].Cells[curCell];
                        string cellStr = cellObj.GetType().ToString();

                        if (cellStr.EndsWith("ComboBoxCell")) // the onlyt types of cells we are going to popluate in this grid
                        {
                            DataGridViewComboBoxCell updateCell = cellObj as DataGridViewComboBoxCell;
                            string cellVal = updateCell.EditedFormattedValue.ToString();

                            List<string> newValues = new List<string>();
                            bool channelsChanged = false;

                            if (isIncludeColumn(curCell) == true)
                            {
                                newValues.Add(@""); // blanks shouldn't matter
                                channelsChanged = true;

                                // if new value is added then show one more column
                                if ((cellVal != string.Empty) && ((curCell - includeColStart + 1) == numIncludeColToDisplay))
                                {
                                    // Example: with 3 include columns visible, a value in grid
                                    // column 4 (4 - 2 + 1 = 3) reveals a fourth.
                                    adjustColumnsToShow = true;
                                }

                                // it when we go through the list, some drop off
                                foreach (string channel in flat.AllChannelNumbers)
                                {
                                    // When the channel is the cell's current value, or there are
                                    // no site channels to test, only the row's exclusions can
                                    // remove it. When the row excludes it, the cell is cleared and
                                    // redrawn and the channel is taken out of the choices.
                                    int chanNum = 0;
                                    if (channel.Length > 0)
                                    {
                                        if (int.TryParse(channel, out chanNum))
                                        {
                                            if ((cellVal.Equals(channel) == true) ||
                                                (siteChannels == null) ||
                                                (siteChannels.Count == 0))
                                            {
                                                // make sure it's not excessively excluded (by us)
                                                if ((rowExcludedChannels.Contains(chanNum) == false) &&
                                                    (newValues.Contains(channel) == false))
                                                {
                                                    // add it
                                                    newValues.Add(channel);
                                                    channelsChanged = true;
                                                }
                                                else if (rowExcludedChannels.Contains(chanNum) == true)
                                                {
                                                    DetailsGrid.Rows[curRow].Cells[curCell].Value = "";
                                                    updateCell.DataGridView.UpdateCellValue(curCell, curRow);
                                                    if (newValues.Contains(channel) == true)
                                                    {
                                                        // excessive exclusion channels
                                                        // set to blank.
                                                        newValues.Remove(channel);
                                                        channelsChanged = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Other channels are offered only when they pass
                                                // both the row check and the site check, each of
                                                // which returns true on a conflict.
                                                bool currChannelBad = ValidIncludeChannelForSector(chanNum, rowAssignedChannels, rowExcludedChannels);
                                                if (currChannelBad == false)
                                                {
                                                    currChannelBad = ValidIncludeChannelForSite(chanNum, siteChannels);
                                                    if ((currChannelBad == false) && (newValues.Contains(channel) == false))
                                                    {
                                                        newValues.Add(channel);
                                                        channelsChanged = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else if (isExcludeColumn(curCell) == true)
                            {
                                // if new value is added then show one more column
                                if ((cellVal != string.Empty) && ((curCell - excludeColStart + 1) == numExcludeColToDisplay))
                                {
                                    adjustExcludeColumnsToShow = true;
                                }

                                // list already handles excssive exclusion
                                foreach (string channel in flat.AllChannelNumbers)
                                {
                                    // The blank entry is always kept. A channel is offered when it
                                    // is the cell's own value or not already excluded by the row:
                                    // with 4 and 6 excluded and this cell holding 6, 6 stays and 4
                                    // is dropped.
                                    int chanNum = 0;
                                    if (channel.Length == 0)
                                    {
                                        newValues.Add(channel);
                                        channelsChanged = true;
                                    }
                                    else if (int.TryParse(channel, out chanNum) == true)
                                    {
                                        if ((cellVal.Equals(channel) == true) ||
                                            (rowExcludedChannels == null) ||
                                            (rowExcludedChannels.Count == 0) ||
                                            (rowExcludedChannels.Contains(chanNum) == false))
                                        {
                                            newValues.Add(channel);
                                            channelsChanged = true;
                                        }
                                    }
                                }
                            }

                            if (channelsChanged == true)
                            {
                                // Choices are ordered with StringNumberComparer, then assigned as
                                // the cell's DataSource.
                                newValues.Sort(sorter);
                                updateCell.DataSource = newValues;
                            }
                        }
                    }
                }
            }

            // At most one column of each kind is added per call, however many rows asked for it.
            // Refreshing with true re-runs the binding fill for the newly shown cells and then
            // this method again.
            if (adjustColumnsToShow == true)
            {
                numIncludeColToDisplay++;
            }

            if (adjustExcludeColumnsToShow == true)
            {
                numExcludeColToDisplay++;
            }

            if ((adjustColumnsToShow == true) || (adjustExcludeColumnsToShow == true))
            {
                SetIncludeExcludeColsVisible(true);
            }
        }

        /// <summary>
        /// Changing the separation value only takes effect through this recomputation of every
        /// row's choices.
        /// </summary>
        private void m_MinChannelNumericUpDown_Click(object sender, EventArgs e)
        {
            // update the cell ranges
            UpdateComboChoices(true);
        }

        // Update the valid choices in the combo boxes
        private void m_DenyAdjacentChannelsCheckBox_Click(object sender, EventArgs e)
        {
            // update the cell ranges
            UpdateComboChoices(true);
        }

        // Update the valid choices in the combo boxes
        private void m_DenyCoChannelsCheckBox_Click(object sender, EventArgs e)
        {
            // update the cell ranges
            UpdateComboChoices(true);
        }

        // Returns a dictionary of all channels used for all sites at the moment
        private Dictionary<string, List<string>> GetSiteChannelsAssigned(int rowToIgnore, int cellToIgnore)
        {
            // Maps each SiteID to the include values of its rows, duplicates kept and blanks left
            // out. With cellToIgnore at 0 or above, rowToIgnore is skipped entirely and the
            // cellToIgnore column is skipped in every row. For row 2 and cell 5, row 2 is left out
            // and column 5 of every other row is ignored. With cellToIgnore -1 nothing is skipped,
            // rowToIgnore included.
            Dictionary<string, List<string>> siteChannelNumbers = new Dictionary<string, List<string>>();

            SortableBindList<SectorChannelInfoFlattened> srcInfoList = (SortableBindList<SectorChannelInfoFlattened>)DetailsGrid.DataSource;
            for (int curRow = 0; curRow < DetailsGrid.Rows.Count; curRow++)
            {
                if (curRow > srcInfoList.Count - 1)
                {
                    break;
                }
                SectorChannelInfoFlattened flat = srcInfoList[curRow];

                for (int curCell = 0; curCell < DetailsGrid.Rows[curRow].Cells.Count; curCell++)
                {
                    // this allows us to bypass one row if we are processing updates as a result of a row being handled
                    if ((cellToIgnore >= 0) && ((rowToIgnore == curRow) || (curCell == cellToIgnore)))
                    {
                        // Skipped cells never reach the Visible or type checks.
                        continue;
                    }

                    if (DetailsGrid.Rows[curRow].Cells[curCell].Visible == true)
                    {
                        object cellObj = DetailsGrid.Rows[curRow].Cells[curCell];
                        string cellStr = cellObj.GetType().ToString();

                        if (cellStr.EndsWith("ComboBoxCell"))
                        {
                            if (isIncludeColumn(curCell) == true) // only get includes, you can't co-channel or adjacent channel the excludes
                            {
                                DataGridViewComboBoxCell updateCell = cellObj as DataGridViewComboBoxCell;
                                string chanNum = updateCell.Value.ToString();

                                if (chanNum.Length > 0) // don't add a ""
                                {
                                    // now add the value to the list
                                    // if we already have the site, just add it to the existing list
                                    if (siteChannelNumbers.ContainsKey(flat.SiteID) == true)
                                    {
                                        List<string> existingChannels = siteChannelNumbers[flat.SiteID];
                                        existingChannels.Add(chanNum);
                                    }
                                    else
                                    {
                                        // otherwise create the site and this channel as the first one
                                        List<string> existingChannels = new List<string>();
                                        existingChannels.Add(chanNum);
                                        siteChannelNumbers.Add(flat.SiteID, existingChannels);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return siteChannelNumbers;
        }

        // Returns a list of the channels included by this sector
        private List<int> GetRowChannelsAssigned(SectorChannelInfoFlattened flat, int curRow, int cellToIgnore)
        {
            // Gives the parsed include values of one row's visible include cells, leaving out the
            // cellToIgnore column when it is 0 or above. Blank and non-integer values are skipped.
            List<int> rowChannels = new List<int>();


            // Populate the list with all channels assigned for this row (already used)
            for (int curCell = 0; curCell < DetailsGrid.Rows[curRow].Cells.Count; curCell++)
            {
                // this allows us to bypass one cell if we are processing updates as a result of a cell being handled
                if (cellToIgnore >= 0)
                {
                    // A negative cellToIgnore skips nothing.
                    if (cellToIgnore == curCell)
                    {
                        continue;
                    }
                }

                if (DetailsGrid.Rows[curRow].Cells[curCell].Visible == true)
                {
                    object cellObj = DetailsGrid.Rows[curRow].Cells[curCell];
                    string cellStr = cellObj.GetType().ToString();

                    if (cellStr.EndsWith("ComboBoxCell"))
                    {
                        if (isIncludeColumn(curCell) == true)
                        {
                            DataGridViewComboBoxCell updateCell = cellObj as DataGridViewComboBoxCell;
                            string chanNum = updateCell.Value.ToString();

                            if (chanNum.Length > 0) // don't add a ""
                            {
                                int chanNumAsInt = 0;
                                if (int.TryParse(chanNum, out chanNumAsInt) == true)
                                {
                                    // now add the value to the list
                                    rowChannels.Add(chanNumAsInt);
                                }
                            }
                        }
                    }
                }
            }

            return rowChannels;
        }

        // Returns a list of channels excluded by this sector
        private List<int> GetRowChannelsExcluded(SectorChannelInfoFlattened flat, int curRow)
        {
            // Gives the parsed exclude values of one row's visible exclude cells. Hidden cells,
            // blanks and non-integers are left out.
            List<int> rowChannels = new List<int>();


            // Populate the list with all channels excluded for this row
            for (int curCell = 0; curCell < DetailsGrid.Rows[curRow].Cells.Count; curCell++)
            {
                if (DetailsGrid.Rows[curRow].Cells[curCell].Visible == true)
                {
                    object cellObj = DetailsGrid.Rows[curRow].Cells[curCell];
                    string cellStr = cellObj.GetType().ToString();

                    if (cellStr.EndsWith("ComboBoxCell"))
                    {
                        if (isExcludeColumn(curCell) == true)
                        {
                            DataGridViewComboBoxCell updateCell = cellObj as DataGridViewComboBoxCell;
                            string chanNum = updateCell.Value.ToString();

                            if (chanNum.Length > 0) // don't add a ""
                            {
                                // now add the value to the list
                                int chanNumAsInt = 0;
                                if (int.TryParse(chanNum, out chanNumAsInt) == true)
                                {
                                    rowChannels.Add(chanNumAsInt);
                                }
                            }
                        }
                    }
                }
            }

            return rowChannels;
        }

        /// <summary>
        /// Grid column 52 through 101, inclusive.
        /// </summary>
        private bool isExcludeColumn(int col)
        {
            bool rv = false;
            if ((col >= excludeColStart) && (col <= excludeColEnd))
            {
                rv = true;
            }
            return rv;
        }

        /// <summary>
        /// Grid column 2 through 51, inclusive, so column 51 is an include column and 52 an exclude
        /// column.
        /// </summary>
        private bool isIncludeColumn(int col)
        {
            bool rv = false;
            if ((col >= includeColStart) && (col <= includeColEnd))
            {
                rv = true;
            }
            return rv;
        }

        // To make sure base class call not override this
        protected override void m_BtnHelp_Click(object sender, EventArgs e)
        {
            // This anchor key selects the help topic for this dialog.
            string AnchorKey = "sectorchanneldetailsgriddlg";
            ALLATIA.Util.Help.CSharpHelpEngine.openHelpContents(AnchorKey);
        }

        /// <summary>
        /// Clamps both counts into 1 through 50. It then shows the first N include and first M
        /// exclude columns and hides the rest; for example, 3 include columns makes columns 2 to 4
        /// visible and hides 5 to 51. The running index over ColumnDefs is compared with the grid
        /// column ranges, so it relies on the column definitions being in grid column order.
        /// </summary>
        private void SetIncludeExcludeColsVisible(bool updateList)
        {
            if (numIncludeColToDisplay < 1)
                numIncludeColToDisplay = 1;

            if (numExcludeColToDisplay < 1)
                numExcludeColToDisplay = 1;

            // The max value for numeric column count for IncludeChannel and ExcludeChannel is limited.
            int numIncludeColumns = includeColEnd - includeColStart + 1;
            if (numIncludeColToDisplay >= numIncludeColumns)
                numIncludeColToDisplay = numIncludeColumns;
            int numExcludeColumns = excludeColEnd - excludeColStart + 1;
            if (numExcludeColToDisplay >= numExcludeColumns)
                numExcludeColToDisplay = numExcludeColumns;

            int numIncludeColsDisplayed = 0;
            int numExcludeColsDisplayed = 0;

            int colIndex = 0;
            foreach (GridColumnDef colDef in m_Details.ColumnDefs)
            {
                if (isIncludeColumn(colIndex) == true)
                {
                    if (numIncludeColsDisplayed < numIncludeColToDisplay)
                    {
                        colDef.GridViewColumn.Visible = true;
                    }
                    else
                    {
                        colDef.GridViewColumn.Visible = false;
                    }
                    numIncludeColsDisplayed++;
                }
                else if (isExcludeColumn(colIndex) == true)
                {
                    if (numExcludeColsDisplayed < numExcludeColToDisplay)
                    {
                        colDef.GridViewColumn.Visible = true;
                    }
                    else
                    {
                        colDef.GridViewColumn.Visible = false;
                    }
                    numExcludeColsDisplayed++;
                }
                colIndex++;
            }

            // With true, newly visible empty cells are filled by the binding pass and every row's
            // choices are rebuilt; with false only visibility changes.
            if (updateList == true)
            {
                GridDataBindingComplete(@"");

                UpdateComboChoices(false);
            }
        }
    }
}
