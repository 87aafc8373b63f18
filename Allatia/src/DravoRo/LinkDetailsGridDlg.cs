#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using ALLATIA.Core;
using ALLATIA.Core.Link;
using ALLATIA.Core.Flattened;
using ALLATIA.Core.Link.Group;
using ALLATIA.Core.Tx;
using ALLATIA.Geo;
using ALLATIA.Util;
using ALLATIA.Util.Help;
using SyleRa;
using SyleRa.Grid_Stuff;

namespace DravoRo
{
    /// <summary>
    /// Grid dialog for viewing and editing link details.
    /// </summary>
    public class LinkDetailsGridDlg : ALLATIADetailsGridDlg
    {
        #region Private_Data
        private const double FeetPerMeter = 3.280839895013123;
        private const double KMsPerMile = 1.609344;

        /// <summary>
        /// These lists are filled while saving and read by the caller through DeletedLinks and
        /// RenamedLinks. Renames map each original link ID to its new ID.
        /// </summary>
        protected List<string> m_DeletedLinks = new List<string>();
        protected Dictionary<string, string> m_RenamedLinks = new Dictionary<string, string>();
        #endregion

        public List<string> DeletedLinks() { return m_DeletedLinks; }
        public Dictionary<string, string> RenamedLinks() { return m_RenamedLinks; }

        #region Constructor
        public LinkDetailsGridDlg(string xml,string[] xmlTemplateNames,
            string[] xmlTemplates,int preSelectedTemplate)
            : base(xml, xmlTemplateNames, xmlTemplates, preSelectedTemplate, 
            "ALLATIA.Core.Flattened.LinkInfoFlattened")
        {
            Text = "Link Details";

            DetailsGrid.GridType = "Link";
            // Every group filter and every selection lookup keys on this column. It holds the link
            // ID in the form SiteA-SiteB.
            DetailsGrid.KeyColumn = "Name Of Parent Site";

            m_RFGroups = new LinkGroups();
        }
        #endregion

        #region Overrides
        protected override void InitMe(XmlNodeList xmlChildren)
        {
            DetailsGrid.DeleteRowCallback = GridDeleteRow;

            string longDistCol = " (m)";
            string shortDistCol = " (km)";

            if (MapPrefInfo.MeasurementSystem != MeasurementSystem.METRIC)
            {
                longDistCol = " (ft)";
                shortDistCol = " (mi)";
            }

            string powerUnits = " (" + MapPrefInfo.GetDisplayUnits(MapPrefInfo.PowerDisplayUnits) + ")";
            string antGainUnits = " (dBi)";
            if (MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd)
                antGainUnits = " (dBd)";
            string dBUnits = " (dB)";
            string MHzUnits = " (MHz)";
            string degreesCol = " (°)";

            m_Details.AddTextColumn(DetailsGrid.KeyColumn, 24, false);
            m_Details.AddTextColumn("Name", 64);
            m_Details.AddNumericColumn("Frequency" + MHzUnits, 30, 100000, 4, 100);

            double maxElev = 100000;
            double minElev = -1000;
            if (MapPrefInfo.MeasurementSystem != MeasurementSystem.METRIC)
            {
                // The limits are in metres and scaled to feet when the display is not metric. For
                // example, 100000 m × 3.2808 ≈ 328084 ft.
                maxElev *= FeetPerMeter;
                minElev *= FeetPerMeter;
            }
            m_Details.AddNumericColumn("Elevation" + longDistCol, minElev, maxElev, 4, 10);

            double studySpacingMin = 0.0001;
            double studySpacingMax = 100;
            if (MapPrefInfo.MeasurementSystem != MeasurementSystem.METRIC)
            {
                // The limits are stored in km and shown in miles when the display is not metric.
                // For example, 100 km / 1.609344 ≈ 62.137 mi.
                studySpacingMin = 0.0001 / KMsPerMile;
                studySpacingMax = 100 / KMsPerMile;
            }
            m_Details.AddNumericColumn("Study Point Spacing" + shortDistCol, studySpacingMin, studySpacingMax, 4, 10);
            m_Details.AddComboBoxColumn("Propagation Model Name", LinkInfoFlattened.PropagationModelNames);
            m_Details.AddCheckBoxColumn("Is Focus", true, false);
            m_Details.AddTextColumn("Address Line1", 50);
            m_Details.AddTextColumn("Address Line2", 50);
            m_Details.AddTextColumn("Address Line3", 50);
            m_Details.AddTextColumn("Owner", 50);
            m_Details.AddTextColumn("Telephone", 24);
            m_Details.AddTextColumn("Tower Number", 50);
            m_Details.AddComboBoxColumn("DCC", ChannelInfo.DCCTypeStrings);
            m_Details.AddComboBoxColumn("Lock Status", ChannelInfo.LockTypeStrings);
            m_Details.AddNumericColumn("Number Of Assignable Downlink Channels", 0, 9999, 0, 5);
            m_Details.AddNumericColumn("Number Of Assignable Uplink Channels", 0, 9999, 0, 5);
            m_Details.AddNumericColumn("Number Of Assigned Channels", 0, 9999, 0, 5, true);
            m_Details.AddComboBoxColumn("SAT", ChannelInfo.SATTypeStrings);
            m_Details.AddCheckBoxColumn("Use AMOD Table", false, false);

            var amodTables = new ALLATIA.Core.SystemInfo.AdaptiveModulationTables();
            var tableNames = amodTables.TableNames();

            m_Details.AddComboBoxColumn("AMOD Table", tableNames);            
            m_Details.AddComboBoxColumn("MIMO Table", MimoInfo.TypeAndSizeTypeStrings);

            double minGain = -1000;
            double maxGain =  1000;
            if (MapPrefInfo.AntennaGainType == MapPrefInfo.AntennaGainTypes.dBd)
            {
                // Gain in dBd is 2.15 lower than the same gain in dBi, so both limits move down by
                // that amount. For example, 1000 dBi becomes 997.85 dBd.
                minGain -= 2.15;
                maxGain -= 2.15;
            }

            m_Details.AddNumericColumn("Receive Antenna Gain" + antGainUnits, minGain, maxGain, 2, 5);

            double minAntHeight = -1000;
            double maxAntHeight = 100000;
            // Unlike the other length columns, this conversion is applied only when the
            // measurement system is exactly English.
            if (MapPrefInfo.MeasurementSystem == MeasurementSystem.ENGLISH)
            {
                minAntHeight *= FeetPerMeter;
                maxAntHeight *= FeetPerMeter;
            }
            m_Details.AddNumericColumn("Receive Antenna Height " + longDistCol, minAntHeight, maxAntHeight, 2, 5);
            m_Details.AddTextColumn("Receive Antenna Pattern Filename", 250);
            m_Details.AddComboBoxColumn("Receive Antenna Type", LinkInfoFlattened.ReceiveAntennaTypeNames);
            m_Details.AddNumericColumn("Receive Azimuth Orientation" + degreesCol, 0, 360, 2, 5);
            m_Details.AddNumericColumn("Receive Beam Tilt" + degreesCol, -90, 90, 2, 5);
            m_Details.AddNumericColumn("Receive Beam Tilt Azimuth" + degreesCol, 0, 360, 2, 5);
            m_Details.AddNumericColumn("Receive Cross Pol Rejection" + dBUnits, -20, 60, 2, 5);

            // Receive Antenna Pattern does not include "Leaky Coax".  Create a new list of items from AntennaInfo that doesn't have
            // "Leaky Coax".
            string[] antennaPatternTypeStrings = new string[AntennaInfo.AntennaPatternTypeStrings.Length - 1];
            int ii = 0;

            foreach (string s in AntennaInfo.AntennaPatternTypeStrings)
            {
                if (!StringUtil.StringCaseEqual(s, "Leaky Coax"))
                {
                    antennaPatternTypeStrings[ii++] = s;
                }
            }
            
            m_Details.AddComboBoxColumn("Receive Antenna Pattern", antennaPatternTypeStrings);
            m_Details.AddNumericColumn("Receive Misc System Loss" + dBUnits, -99.99, 99.99, 2, 5);
            m_Details.AddNumericColumn("Receive Multiplexer Loss" + dBUnits, -99.99, 99.99, 2, 5);
            m_Details.AddNumericColumn("Receive Radome Loss" + dBUnits, -99.99, 99.99, 2, 5);

            double lineLengthLower = 0.1;
            double lineLengthUpper = 999.999;
            if (MapPrefInfo.MeasurementSystem != MeasurementSystem.METRIC)
            {
                lineLengthLower *= FeetPerMeter;
                lineLengthUpper *= FeetPerMeter;
            }
            m_Details.AddNumericColumn("Receive Transmission Line Length" + longDistCol, lineLengthLower, lineLengthUpper, 2, 5);
            m_Details.AddNumericColumn("Receive Transmission Line Loss" + dBUnits, 0, 99.99, 2, 5);
            m_Details.AddComboBoxColumn("Receive Transmission Line Type", LinkInfoFlattened.ReceiveTransmitterLineTypeNames);
            m_Details.AddComboBoxColumn("Receive Receiver Type", LinkInfoFlattened.ReceiveTransmitterTypeNames);
            m_Details.AddCheckBoxColumn("Receive Transmitter Use Antenna Type", false, false);
            m_Details.AddCheckBoxColumn("Use Receive Receiver Type Db", false, false);
            m_Details.AddNumericColumn("Transmit Antenna Gain" + antGainUnits, minGain, maxGain, 2, 5);
            m_Details.AddNumericColumn("Transmit Antenna Height " + longDistCol, minAntHeight, maxAntHeight, 2, 5);
            m_Details.AddTextColumn("Transmit Antenna Pattern Filename", 250);
            m_Details.AddComboBoxColumn("Transmit Antenna Type", LinkInfoFlattened.TransmitAntennaTypeNames);
            m_Details.AddNumericColumn("Transmit Azimuth Orientation" + degreesCol, 0, 360, 2, 5);
            m_Details.AddNumericColumn("Transmit Beam Tilt" + degreesCol, -90, 90, 2, 5);
            m_Details.AddNumericColumn("Transmit Beam Tilt Azimuth" + degreesCol, 0, 360, 2, 5);
            m_Details.AddNumericColumn("Transmit Cross Pol Attenuation" + degreesCol, -20, 60, 2, 5);
            m_Details.AddComboBoxColumn("Transmit Antenna Pattern", antennaPatternTypeStrings);

            double minPower = -60;
            // The power limits are set in dBm and converted to the display units the user chose.
            // The upper limit stays just under 200.
            double maxPower = 200 - 0.01;
            minPower = MapPrefInfo.ConvertToPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, minPower);
            maxPower = MapPrefInfo.ConvertToPowerDisplayUnits(MapPrefInfo.PowerDisplayUnits, maxPower);

            m_Details.AddNumericColumn("Transmit Min Transmitter Power Per Channel" + powerUnits, minPower, maxPower, 2, 5);
            m_Details.AddNumericColumn("Transmit Max Transmitter Power Per Channel" + powerUnits, minPower, maxPower, 2, 5);
            m_Details.AddNumericColumn("Transmit Misc System Loss" + dBUnits, -99.99, 99.99, 2, 5);
            m_Details.AddNumericColumn("Transmit Multiplexer Loss" + dBUnits, -99.99, 99.99, 2, 5);
            m_Details.AddComboBoxColumn("Transmit Polarization"    , AntennaInfo.PolarizationTypeStrings);
            m_Details.AddNumericColumn("Transmit Power Spectral Density File Code", 0, 999999, 0, 5);
            m_Details.AddNumericColumn("Transmit Radome Loss" + dBUnits, -99.99, 99.99, 2, 5);
            m_Details.AddNumericColumn("Transmit Transmission Line Length" + longDistCol, lineLengthLower, lineLengthUpper, 2, 5);
            m_Details.AddNumericColumn("Transmit Transmission Line Loss" + dBUnits, 0, 99.99, 2, 5);
            m_Details.AddComboBoxColumn("Transmit Transmission Line Type", LinkInfoFlattened.TransmitTransmitterLineTypeNames);
            m_Details.AddComboBoxColumn("Transmit Transmitter Type", LinkInfoFlattened.TransmitTransmitterTypeNames);
            m_Details.AddCheckBoxColumn("Transmit Transmitter Use Antenna Type", false, false);
            m_Details.AddCheckBoxColumn("Use Transmit Transmitter Type Db", false, false);
            m_Details.AddComboBoxColumn("Diversity Type", ReceiverInfo.DiversityTypeStrings);
            m_Details.AddNumericColumn("Eff Noise Bandwidth" + MHzUnits, ReceiverInfo.GetMinimumEFFNoiseBandwidth(), 10000, 4, 5);
            m_Details.AddNumericColumn("Required Service Cin Ratio" + dBUnits, -999999.9, 
                999999.9, 1, 5);
            m_Details.AddNumericColumn("Filter File Code", 0, 999999, 0, 5);
            m_Details.AddNumericColumn("Effective Diversity Gain" + antGainUnits, minGain, maxGain, 2, 5);
            m_Details.AddComboBoxColumn("Reliability Method", LinkInfoFlattened.ReliabilityMethodNames);
            m_Details.AddNumericColumn("System Noise Figure" + dBUnits, 0.1, 40, 1, 5);
            m_Details.AddNumericColumn("Adjacent Channel Rejection" + dBUnits, 0, 60, 1, 5);

            // These spacing limits are not converted, even though the column header carries the
            // feet or metre unit.
            double divSpacingMin = 0.1;
            double divSpacingMax = 1000;
            m_Details.AddNumericColumn("Diversity Spacing" + longDistCol, divSpacingMin, divSpacingMax, 2, 5);
            m_Details.AddTextColumn("Measurement Analysis Data Filename", 250);
            m_Details.AddComboBoxColumn("Measurement Analysis Datafile Type", MeasAnalysisInfo.DataFileTypeStrings);

            AddCoordSysColumns(3);

            SortableBindList<LinkInfoFlattened> fList = new SortableBindList<LinkInfoFlattened>();

            // This isn't used directly but we need something to set as a place holder just so we know what we are looking at.
            fList.SpecialData = GetCurrentRFTemplate();

            foreach (XmlNode node in xmlChildren)
            {
                LinkInfo linkInfo = new LinkInfo();
                linkInfo.ReadXML(node);

                // Every link becomes two grid rows, forward then reverse, and both rows share the
                // link ID as their key. The save logic relies on this adjacent forward and reverse
                // order.
                LinkInfoFlattened obj = new LinkInfoFlattened(linkInfo, LinkInfoFlattened.LinkDirType.FIRST);
                obj.NameOfParentSite = linkInfo.GetLinkID();
                fList.Add(obj);

                LinkInfoFlattened reverseObj = new LinkInfoFlattened(linkInfo, LinkInfoFlattened.LinkDirType.SECOND);
                reverseObj.NameOfParentSite = linkInfo.GetLinkID();
                fList.Add(reverseObj);
            }

            StringReader stringReader = new StringReader(m_GroupsXML);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;
            // The groups XML is read as a single node. The first Read moves the reader onto the
            // root element so that ReadNode returns the whole groups tree.
            XmlReader reader = XmlReader.Create(stringReader, settings);
            reader.Read();
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode groupsNode = xmlDoc.ReadNode(reader);
            m_RFGroups.ReadXML(groupsNode);

            UpdateGroupListsUI();

            DetailsGrid.DataSource = fList;
        }
        
        protected override void ResetObjectState()
        {
            // Every row is marked current, so rows edited earlier no longer count as edited.
            var fList = DetailsGrid.DataSource as SortableBindList<LinkInfoFlattened>;

            if (fList != null)
            {
                foreach (LinkInfoFlattened obj in fList)
                {
                    obj.ObjectState = ALLATIABaseObject.ObjectStateType.Unchanged;
                }
            }

        }

        protected override void TemplateChanged()
        {
            object king = DetailsGrid.DataSource;

            if (king != null)
            {
                SortableBindList<LinkInfoFlattened> fList = king as SortableBindList<LinkInfoFlattened>;

                // Update the current template, we need this in the case where someone changes the template while we are trying to sort
                // on a column.  We need to know what the current template is so we sort the rows with the right template.
                if (fList != null)
                    fList.SpecialData = GetCurrentRFTemplate();

            }
        }

        protected override bool OKClickedOverride()
        {
            object king = DetailsGrid.DataSource;

            if (king != null)
            {
                var fList = king as SortableBindList<LinkInfoFlattened>;

                // Verify that there are no duplicate records being entered.  Also, if the user is changing names, the
                // new name will be caught here.
                List<string> verifyNameList = new List<string>();

                foreach (LinkInfoFlattened obj in fList)
                {
                    // A duplicate is a repeated pair of parent ID and name. The same name under
                    // different parents is allowed. For example, "A-B,Fwd" and "A-C,Fwd" do not
                    // clash.
                    string key = obj.NameOfParentSite + "," + obj.Name;

                    if (!verifyNameList.Contains(key))
                        verifyNameList.Add(key);
                    else
                    {
                        MessageBox.Show("Link combined Parent Name & Name: " + key + " is a duplicate. " +
                            "Cannot complete operation until name is changed.", "Link Name duplicate", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                        // DialogResult.None keeps the dialog open so the user can rename the row
                        // before pressing OK again.
                        DialogResult = DialogResult.None;

                        return false;
                    }
                }
            }
            
            return true;
        }

        public override string CreateGroupFilter(string groupName)
        {
            string filter = "";

            // Special case.  The master list has all rows.
            if (groupName == RFGroups.GetMasterGroupName())
                return filter;

            // All other groups we have to look for.
            foreach (LinkGroup group in m_RFGroups)
            {
                if (StringUtil.StringCaseEqual(group.Name, groupName))
                {
                    // containter is a list containing all of the id's plus possible some crud but we put it there.
                    // for filtering we just want things that literally match our ids in the group.  Nothing else.
                    List<LinkGroupInfo> container = group.GetContainer();

                    foreach (LinkGroupInfo info in container)
                    {
                        // We are creating a where clause that basically looks like:  
                        //         Name = x or Name = y  

                        if (filter != "")
                            filter += " or ";

                        // The filter is a where clause that ORs one equality per group member, in
                        // the form "Name Of Parent Site = id1 or Name Of Parent Site = id2". The
                        // ids are inserted without quotes.
                        filter += DetailsGrid.KeyColumn + " = " + info.Id;
                    }

                    // Only the first group whose name matches, ignoring case, contributes to the
                    // filter.
                    break;
                }
            }

            // Since we are doing a where clause filter if filter is empty then ALL rows will be returned.
            // Create a bogus filter that will basically guarantee that no rows will be returned.  This way
            // if the user creates a group (which will be empty) and he clicks the group those will appear
            // with zero rows.
            if (filter == "")
                filter = DetailsGrid.KeyColumn + " = CompletelyBogusName@@@@$#$#!$#!$@$";

            return filter;
        }

        protected override void CreateNewGroup(string groupName)
        {
            LinkGroup group = new LinkGroup(groupName, "");

            m_RFGroups.Add(group);
        }

        protected override void RemoveRowsFromGroup(string groupName)
        {
            if (string.IsNullOrWhiteSpace(groupName))
                return;

            RFGroup group = m_RFGroups.GetGroup(groupName);
            if (group == null)
                return;

            LinkGroup linkGroup = group as LinkGroup;

            // Link IDs are taken from the key column of the selected rows, and each one is removed
            // from the named group.
            List<string> links = DetailsGrid.GetSelectedColValues(DetailsGrid.ConvertedKey);

            foreach (string pString in links)
            {
                linkGroup.RemoveLinkID(pString);
            }

            // The group filter is reapplied so that rows just removed from the group drop out of
            // view.
            SetGroupFilter(groupName);
        }

        protected override ALLATIA_Grid CloneGrid()
        {
            ALLATIA_Grid workGrid = new ALLATIA_Grid();

            // Setup the grid and copy over stuff
            workGrid.SetGrid(DetailsGrid, true, false);

            // Recreate the object we bound to the original grid.
            object king = DetailsGrid.DataSource;
            SortableBindList<LinkInfoFlattened> fList = king as SortableBindList<LinkInfoFlattened>;

            SortableBindList<LinkInfoFlattened> rebindObj = new SortableBindList<LinkInfoFlattened>();
            // The clone shares the same row objects as the grid rather than copies of them.
            // Sorting is turned off, so the clone keeps the grid's row order.
            rebindObj.AllowSort = false;

            foreach (LinkInfoFlattened obj in fList)
            {
                rebindObj.Add(obj);
            }

            // Bind it into the work grid
            workGrid.DataSource = rebindObj;

            return workGrid;
        }


        // Update our XMLData.  The parameter here will be the Links top node.  This top node is the topmost node
        // for all the Links and contains the individual Link information type nodes as children.  This top node
        // will allow us to do deletes if the user has any links complete.
        protected override bool UpdateXMLData(XmlNode linksTopNode)
        {
            object king = DetailsGrid.DataSource;

            SortableBindList<LinkInfoFlattened> fList = king as SortableBindList<LinkInfoFlattened>;

            if (linksTopNode == null)
            {
                // With no links node there is nothing to update. The pending cell edit is still
                // committed before returning.
                DetailsGrid.EndEdit();
                return false;       // Nobody there.
            }

            // The LinkTopNode has children that define each Link.
            XmlNodeList xmlNodeList = linksTopNode.ChildNodes;

            // Make sure that any deleted items still get processed.  We put the deleted items on the end of the sortable list
            // so that when we create/delete links if its a re-add we will find that record in our grid list.  Therefore,
            // we just create a copy of our deleted ones, add them to the end, and the loop below will work correctly.
            List<LinkInfoFlattened> deletedItems = fList.DeletedItems;
            foreach (LinkInfoFlattened obj in deletedItems)
            {
                fList.Add(obj);
            }

            // Go thru our grid list, pick up all records that are edited for whatever reason.  Then go thru the list
            // of link infos that are in our tops node list and look for the ones that match our edits.  All of these
            // should be found.  THe ones that aren't found will be new linkinfo's.

            // We need a new list since we want to remove items while iterating...items that are finished.
            if (fList == null)
                return false;

            SortableBindList<LinkInfoFlattened> editList = new SortableBindList<LinkInfoFlattened>();
            editList.AllowSort = false;

            LinkInfoFlattened lastInfoFlattened = null;

            bool addLast = false;

            // Get the list of items that were modified.  If the user left off of something that wan't modified we have to put back on.
            // Make a list that contains all the things that were modified or this link is part of a link that was modified.
            foreach (LinkInfoFlattened obj in fList)
            {
                // Rows whose parent ID is "-" or whose name is empty are not written back, and
                // they do not become the lastInfoFlattened partner for the next row.
                if (obj.NameOfParentSite == "-" || obj.Name == "")
                    continue;

                AddCoordData(obj, obj.NameOfParentSite + "," + obj.Name);

                // If this item was edited or we are specifically getting the last item because it is the pair to a modified item.
                if (obj.IsEdited() || addLast)
                {
                    obj.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;

                    editList.Add(obj);       
                    
                    // Reset this, if this was set.
                    addLast = false;

                    // Keep track of links that have been renamed. We need this for the .linksites file.
                    if (obj.GetOriginalNameOfParent() != obj.NameOfParentSite && obj.ObjectState != ALLATIABaseObject.ObjectStateType.Added)
                    {
                        if (obj.Name == null)
                        {
                            MessageBox.Show("The Link ID must have a valid name.  Keeping the original name.");
                            obj.NameOfParentSite = obj.GetOriginalNameOfParent();
                        }

                        if (!m_RenamedLinks.ContainsKey(obj.GetOriginalNameOfParent()))
                            m_RenamedLinks.Add(obj.GetOriginalNameOfParent(), obj.NameOfParentSite);

                        // We may need to grab the next item for this link as well because we are only modifying the forward link
                        // or only the reverse link.  Otherwise the LinkInfo instance becomes inconsistent because we assert
                        // that First, Second, First, Second, etc.  Ugly.
                        if (obj.GetLinkDir() == LinkInfoFlattened.LinkDirType.FIRST)
                            addLast = true;
                        else if (lastInfoFlattened != null && !lastInfoFlattened.IsEdited())
                        {
                            lastInfoFlattened.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
                            editList.Add(lastInfoFlattened);
                        }
                    }
                }

                lastInfoFlattened = obj;
            }

            // For each top node container (all links)
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                // For each item in our edit list.
                if (editList.Count <= 0)
                    break;                      // No more to look for

                // The inner pass runs twice per node so that both the forward and the reverse row
                // of a link can be matched and removed from editList in one visit to that node.
                for (int i = 0; i < 2; i++)
                {

                    // Each link node holds two children, one per direction, and the first child of
                    // each carries the guid. An edited row matches the node when its guid equals
                    // either one, and found1 picks which child gets the update.
                    string xmlGUID = xmlNode.ChildNodes[0].FirstChild.Attributes.GetNamedItem("guid").Value;
                    string xmlGUID1 = xmlNode.ChildNodes[1].FirstChild.Attributes.GetNamedItem("guid").Value;

                    foreach (LinkInfoFlattened editObj in editList)
                    {
                        bool dontContinue = false;
                        bool found1 = (xmlGUID == editObj.GetLinkGUID());
                        bool found2 = (xmlGUID1 == editObj.GetLinkGUID());

                        if (found1 || found2)
                        {
                            if (editObj.ObjectState == ALLATIABaseObject.ObjectStateType.Updated)
                            {
                                if (found1)
                                    editObj.UpdateXML(xmlNode.ChildNodes[0].FirstChild);
                                else
                                    editObj.UpdateXML(xmlNode.ChildNodes[1].FirstChild);

                                dontContinue = true;
                            }
                            else if (editObj.ObjectState == ALLATIABaseObject.ObjectStateType.Deleted)
                            {                            
                                // The deleted link is reported by its parent-site ID, which is the
                                // link ID set from GetLinkID when the grid was loaded.
                                m_DeletedLinks.Add(editObj.NameOfParentSite);
                                dontContinue = true;
                            }
                            
                            if (!dontContinue)
                                break;

                            // Only rows that were written back or marked deleted leave editList.
                            // Whatever is still in it after this loop is treated below as a new
                            // link.
                            editList.Remove(editObj);
                            break;
                        }
                    }
                }
            }

            // add item to link group
            LinkInfo any = new LinkInfo();
            XmlDocument bogus2;
            XmlNode mynode = null;

            int cnt = 0;

            // Anything left is new
            foreach (LinkInfoFlattened obj in editList)
            {
                if (obj.ObjectState == ALLATIABaseObject.ObjectStateType.Added)
                {
                        // The link ID has the form SiteA-SiteB. ids[0] names the first end and
                        // ids[1] the second, so a name without a '-' has no ids[1].
                        string[] ids = obj.NameOfParentSite.Split('-');

                        // New rows are taken in pairs that follow the forward then reverse order
                        // of the grid. An even count starts a new LinkInfo with First, and the odd
                        // one fills Second and writes the pair. For example, counts 0 and 1 form
                        // one link and counts 2 and 3 the next.
                        if ((cnt % 2) == 0)
                        {
                            // The reason for this is that the LinkInfo instance has an XML routine
                            // that pukes on XMLNodes with no parents.  Confused?  You should be.
                            bogus2 = new XmlDocument();

                            // WriteXML on LinkInfo needs a node that belongs to a document, so
                            // each new pair gets a fresh owner document.
                            mynode = bogus2.CreateNode(XmlNodeType.Element, "LinkData", null);

                            any.First = obj.GetLinkSiteInfo();
                            any.First.ID = ids[0];
                        }
                        else
                        {
                            any.Second = obj.GetLinkSiteInfo();
                            any.Second.ID = ids[1];

                            // If the write fails, the pair is skipped and nothing is added to
                            // m_AddedXML.
                            if (!any.WriteXML(mynode))
                                continue;

                            string xml = mynode.InnerXml;

                            if (xml != "")
                                m_AddedXML.Add(xml);
                        }
                }
                // The counter also advances for rows that are not new, so new rows keep their
                // pairing only while they sit in adjacent positions of editList.
                cnt++;
            }

            bogus2 = new XmlDocument();

            // grab top node
            XmlNode bogusNode = bogus2.CreateNode(XmlNodeType.Element, "Bogus", null);

            // set text of node to groups xml
            m_RFGroups.WriteXML(bogusNode);

            // The group edits made in this dialog are serialized back into m_GroupsXML. The
            // wrapper element is used only to hold the group XML and is not itself kept.
            m_GroupsXML = bogusNode.InnerXml;

            return true;
        }
        #endregion


        #region Event Handlers
        protected override void m_BtnHelp_Click(object sender, EventArgs e)
        {
            CSharpHelpEngine.openHelpContents("linkdetailsgriddlg");
        }
        #endregion

        #region Delegates
        protected override void GridDeleteRow(string value)
        {
            // value is the name of the link, e.g. SiteA-SiteB.
            LinkGroups convert = m_RFGroups as LinkGroups;

            if (convert != null)
            {
                convert.RemoveLinkID(value);
            }
        }
        #endregion
    }
}
#pragma warning restore 1591
