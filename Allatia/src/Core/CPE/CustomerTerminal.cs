using System.IO;
using System.Linq;
using System;
using System.Xml;
using ALLATIA.Core.Tx;
using ALLATIA.Util;
using allatia.terrain;
using System.Threading.Tasks;
using System.Collections.Generic;
using ALLATIA.Core.FileIO.XML;
using ALLATIA.Core.Flattened;

namespace ALLATIA.Core.CPE
{
    /// <summary>
    /// Holds a single CPE record.
    /// </summary>
    public class CustomerTerminalData : ALLATIABaseObject
    {
        public CustomerTerminalData()
        {
        }

        /// <summary>
        /// Maximum length of a Terminal Serial No (that is the CPE Name) string.
        /// </summary>
        public static int MAX_TERMINAL_SERIAL_NO_LENGTH = 16;

        /// <summary>
        /// An enum for local CPE lock state.
        /// </summary>
        /// <remarks>
        /// The enum values must correspond with the list of strings in the array
        /// LockStatusTypeStrings.
        /// </remarks>
        public enum LockStatusType
        {
            LOCKED = 0,
            UNLOCKED
        };

        /// <summary>
        /// An array of strings that correspond one-to-one with the list of local
        /// CPE lock state-type strings in the LockStatusType enum.
        /// </summary>
        public static string[] LockStatusTypeStrings = new string[]{"locked",
                                                                    "unlocked"};
        
        /// A special member variable that hangs on to the originally-chosen name
        /// of the CPE for consistency with the rest of the application.
        private string m_OriginalName = "";
        /// <summary>
        /// Set the first time the serial number is assigned, so later renames leave the original
        /// name unchanged.
        /// </summary>
        private bool m_bSetOriginalName = false;

        /// <summary>
        /// Gets the originally-chosen name of the CPE.
        /// </summary>
        /// <returns></returns>
        public String GetOriginalName()
        {
            return m_OriginalName;
        }

        /// <summary>
        /// Backup space for AssignedServer.
        /// </summary>
        AssignedServer m_AssignedServer = new AssignedServer();
        /// <summary>
        /// Get and set AssignedServer.
        /// </summary>
        public AssignedServer AssignedServer
        {
            get { return m_AssignedServer; }
            set { m_AssignedServer = value; }
        }
        /// <summary>
        /// Backup space for CPE Name.
        /// </summary>
        private string m_TerminalSerialNo = "";
        /// <summary>
        /// Get and set CPE Name.
        /// </summary>
        public string TerminalSerialNo_
        {
            get { return m_TerminalSerialNo; }
            set
            {
                m_TerminalSerialNo = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
                // Only the first assignment is kept as the original name.
                if (!m_bSetOriginalName)
                {
                    m_OriginalName = value;
                    m_bSetOriginalName = true;
                }
            }
        }

        /// <summary>
        /// Backup space for local lock status.
        /// </summary>
        LockStatusType m_LockStatus = LockStatusType.UNLOCKED;
        /// <summary>
        /// Gets and sets the local lock status.
        /// </summary>
        public string LockStatus_
        {
            get 
            {
                return LockStatusTypeStrings[(int)m_LockStatus]; 
            }
            set 
            {
                bool isNumeric = true;

                // An empty string counts as numeric and reaches UInt32.Parse, which throws.
                foreach (char t in value)
                {
                    if (!Char.IsNumber(t))
                    {
                        isNumeric = false;
                        break;
                    }
                }

                if (isNumeric)
                {
                    UInt32 ui = UInt32.Parse(value);
                    // A number outside the enum is stored as is, and the getter then indexes past
                    // LockStatusTypeStrings.
                    m_LockStatus = (LockStatusType)ui;
                }
                else
                {
                    // An unknown text gives -1 from IndexOf, which the getter cannot index.
                    m_LockStatus = (LockStatusType)Array.IndexOf(LockStatusTypeStrings, value);
                }
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public string PositionAsString()
        {
            string s;
            s = Latitude_.ToString() + " ";
            s += Longitude_.ToString() + " ";
            s += AntennaHeight_.ToString();
            return s;
        }

        /// <summary>
        /// Backup space for longitude.
        /// </summary>
        private double m_Longitude = 0.0;
        /// <summary>
        /// Gets and sets the Longitude.
        /// </summary>
        public double Longitude_
        {
            get { return m_Longitude; }
            set
            {
                m_Longitude = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Backup space for latitude.
        /// </summary>
        private double m_Latitude = 0.0;
        /// <summary>
        /// Gets and sets the Latitude.
        /// </summary>
        public double Latitude_
        {
            get { return m_Latitude; }
            set
            {
                m_Latitude = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Backup space for LockedSite.
        /// </summary>
        private string _LockedSiteName = "";
        /// <summary>
        /// Gets and sets the LockedSite.
        /// </summary>
        public string LockedSite
        {
            get { return _LockedSiteName; }
            set
            {
                _LockedSiteName = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Backup space for antenna height.
        /// </summary>
        private double m_AntennaHeight = 0.0;
        /// <summary>
        /// Gets and sets antenna height.
        /// </summary>
        public double AntennaHeight_
        {
            get { return m_AntennaHeight; }
            set
            {
                m_AntennaHeight = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Backup space for channel.
        /// </summary>
        private UInt32 m_TransmitChannel = 0;
        /// <summary>
        /// Gets and sets transmit channel.
        /// </summary>
        public UInt32 TransmitChannel_
        {
            get { return m_TransmitChannel; }
            set
            {
                m_TransmitChannel = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Backup space for ReceiveChannel.
        /// </summary>
        private UInt32 m_ReceiveChannel = 0;
        /// <summary>
        /// Gets and sets receive channel.
        /// </summary>
        public UInt32 ReceiveChannel_
        {
            get { return m_ReceiveChannel; }
            set
            {
                m_ReceiveChannel = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Backup space for the CPE type index.
        /// </summary>
        private int  _Type = 0;
        /// <summary>
        /// Gets and sets the CPE type index.
        /// </summary>
        public int Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Backup space for CPE_Text.
        /// </summary>
        private string m_Text = "";
        /// <summary>
        /// Gets and sets LocalCPEText.
        /// </summary>
        public string CustomerTerminalText_
        {
            get { return m_Text; }
            set
            {
                m_Text = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Backup space for Measured Signal Level.
        /// </summary>
        private double m_MeasuredSignalLevel = 0.0;
        /// <summary>
        /// Gets and sets LocalMeasuredSignalLevel.
        /// </summary>
        public double MeasuredSignalLevel_
        {
            get { return m_MeasuredSignalLevel; }
            set
            {
                m_MeasuredSignalLevel = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Backup space for elevation.
        /// </summary>
        private double m_Elevation = 0.0;
        /// <summary>
        /// Gets and sets elevation.
        /// </summary>
        public double SiteElevation_
        {
            get { return m_Elevation; }
            set
            {
                m_Elevation = value;
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Backup space for elevation reference.
        /// </summary>
        CPEType.ElevationReferenceType _ElevType = CPEType.ElevationReferenceType.TRN_BLDG;
        /// <summary>
        /// Get and set elevation reference.
        /// </summary>
        public string ElevationReference
        {
            get { return (CPEType.ElevationReferenceTypeStrings[(int)_ElevType]); }
            set
            {
                bool isNumeric = true;

                foreach (char t in value)
                {
                    if (!Char.IsNumber(t))
                    {
                        isNumeric = false;
                        break;
                    }
                }

                if (isNumeric)
                {
                    UInt32 ui = UInt32.Parse(value);
                    _ElevType = (CPEType.ElevationReferenceType)ui;
                }
                else
                {
                    // Text not in ElevationReferenceTypeStrings gives -1; a numeric value is cast
                    // without a range check.
                    _ElevType = (CPEType.ElevationReferenceType) Array.IndexOf(CPEType.ElevationReferenceTypeStrings, value);
                }
                this.ObjectState = ALLATIABaseObject.ObjectStateType.Updated;
            }
        }
        public CPEType.ElevationReferenceType GetElevationRefType()
        {
            return _ElevType;
        }

        /// <summary>
        /// Sets the site info
        /// </summary>
        /// <param name="txInfo"></param>
        /// <param name="txStudyInfo"></param>
        public void SetSiteInfo(TxInfo txInfo, TxStudyInfo txStudyInfo)
        {
            Latitude_ = txStudyInfo.BaseStationInfo.Latitude;
            Longitude_ = txStudyInfo.BaseStationInfo.Longitude;

            // Any other base station elevation type leaves the current reference unchanged.
            if ( txStudyInfo.BaseStationInfo.ElevationType == BaseStationInfo.ElevType.TRN_ONLY )
            {
                _ElevType = CPEType.ElevationReferenceType.TRN_ONLY;
            }
            else if (txStudyInfo.BaseStationInfo.ElevationType == BaseStationInfo.ElevType.TRN_AND_BLDG)
            {
                _ElevType = CPEType.ElevationReferenceType.TRN_BLDG;
            }
            else if (txStudyInfo.BaseStationInfo.ElevationType == BaseStationInfo.ElevType.MANUAL_AMSL)
            {
                _ElevType = CPEType.ElevationReferenceType.MANUAL_AMSL;
            }
            TerrainDBType terType = new TerrainDBType();
            // For a manual height above sea level the terrain height at the site becomes the
            // elevation and the antenna height is zeroed.
            if (_ElevType == CPEType.ElevationReferenceType.MANUAL_AMSL)
            {
                double siteAntennaHeightAmsl = 0.0;
                Singleton.GetElevation(Latitude_, Longitude_, ref siteAntennaHeightAmsl, ref terType);

                SiteElevation_ = siteAntennaHeightAmsl;
                AntennaHeight_ = 0;
            }
            else
            {
                SiteElevation_ = txStudyInfo.BaseStationInfo.Elevation;
                AntennaHeight_ = txInfo.TxAntennaInfo.AntennaHeight;
            }
        }

        /// <summary>
        /// Locks a CPE to a specified site.
        /// </summary>
        /// <param name="siteName">name of site.</param>
        /// <param name="latitude">latitude of site.</param>
        /// <param name="longitude">longitude of site.</param>
        public void LockToSite(string siteName, double latitude, double longitude)
        {
            // Sets the fields directly, so ObjectState is not marked as updated.
            _LockedSiteName = siteName;
            m_Latitude = latitude;
            m_Longitude = longitude;
        }

        /// <summary>
		/// Reads in the CPE object's parameters
		/// </summary>
		/// <param name="cpeNode">contains the ALLATIA XML definition</param>
		/// <returns>true if successful otherwise false</returns>
		public override bool ReadXML(XmlNode cpeNode)
		{
            // call parent
            if (cpeNode.Name != "CPEData")
                return (false);
            bool bRet = base.ReadXML(cpeNode);
            // The raw serial number from XML is normalised to a valid name before use.
            m_TerminalSerialNo = ALLATIA.Util.StringUtil.MakeValidRFSystemName(m_TerminalSerialNo, StringUtil.RFType.CPE);

            // The assigned server is read from the first child node only when the base read
            // succeeded.
            bRet = (bRet) ? m_AssignedServer.ReadXML(cpeNode.ChildNodes[0]) : bRet;
            return bRet;

		} // end of ReadXML
        public override bool UpdateXML(XmlNode cpeNode)
        {
            // call parent
            bool bRet = base.UpdateXML(cpeNode);
            bRet = (bRet) ? m_AssignedServer.UpdateXML( cpeNode.ChildNodes[0] ) : bRet;
            return (bRet);
        }

		/// <summary>
		/// Writes the CPE object to an ALLATIA XML parameter definition fragment
		/// </summary>
		/// <param name="cpeHeadNode">where the ALLATIA XML definition is written</param>
		public override bool WriteXML(XmlNode cpeHeadNode)
		{
            m_XMLName = "CPEData";
            // The order of this list sets the element order in the output; the assigned server
            // node is expected last.
            m_XMLWriteOrder = new string[]{ "TerminalSerialNo_","GUID","LockStatus_","Longitude_","Latitude_","LockedSite",
                "AntennaHeight_","ElevationReference",  "TransmitChannel_",  "ReceiveChannel_",  "Type",  
                        "CustomerTerminalText_","MeasuredSignalLevel_", "SiteElevation_"};

            bool bRet = base.WriteXML( cpeHeadNode );
            // last node should be from the assigned server results.
            int childCount = cpeHeadNode.ChildNodes.Count;
            // Assumes the base write added at least one child; with none this index is -1.
            XmlNode lastChildNode = cpeHeadNode.ChildNodes[childCount-1];

            bRet = (bRet) ? m_AssignedServer.WriteXML(lastChildNode) : false;
            return bRet;
		} // end of WriteXML

        public bool SetDataFromTemplate( string templateXML )
        {
            // Only an exactly empty string is rejected; null or invalid XML fails later.
            if (templateXML == "")
                return false;

            StringReader sr = new StringReader(templateXML);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;
            XmlReader reader = XmlReader.Create(sr,settings);
            
            reader.Read();        	
		
        	XmlDocument oDoc = new XmlDocument();
        	XmlNode node = oDoc.ReadNode(reader);
            
            if (node == null)
            	return false;

                
            // read all of the embedded elements
            foreach (XmlAttribute subElt in node.Attributes )
            {
                if (subElt.Name == "antenna_height")
                {
                    // Double.Parse throws on a value that does not parse.
                    m_AntennaHeight = Double.Parse( subElt.Value );
                }
                else if (subElt.Name == "name")
                {
                    // An unknown type name leaves the current type index unchanged.
                    for (int i=0;i<CPEInfoFlattened.CPETypeNames.Count;i++)
                    {
                        if (CPEInfoFlattened.CPETypeNames[i] == subElt.Value)
                        {
                            _Type = i;
                            break;
                        }
                    }
                }
                else if (subElt.Name == "elevation_reference")
                {
                    ElevationReference = subElt.Value;
                }
            }        	

            reader.Close();
            // A template carries no channels, lock or serving cell, so these are reset.
            m_ReceiveChannel = 0;
            m_TransmitChannel = 0;
            m_LockStatus = LockStatusType.UNLOCKED;
            // Eight dashes fit the 8-character cell id limit used by the CSV reader.
            m_AssignedServer.ServerCellID_ = "--------";
            _LockedSiteName = "";
            return (true);
        }
    } // end of CustomerTerminalData class

    /// <summary>
    /// Contains one or more CPE records, typically associated with a single mission
    /// </summary>
    public class CustomerTerminalList : System.Collections.Generic.List<CustomerTerminalData>
    {
        /// <summary>
        /// Backup space for cpe types.
        /// </summary>
        private CPETypes _CPETypes = new CPETypes();
        /// <summary>
        /// Gets the CPE types.
        /// </summary>
        public CPETypes CPETypes
        {
            get { return _CPETypes; }
        }

        /// <summary>
        /// Gets the Cpe file.
        /// </summary>
        public string GetFileName()
        {
            string fileName = DataPath.PrependProjectDir( "project.cpe" );
            fileName = fileName + ".xml";
            return fileName;
        }

        public String GetCacheFileName()
        {
            string tempDir = DataPath.GetCacheDir();
            tempDir = tempDir + "fortran_cpe";
            return tempDir;
        }

        /// <summary>
        /// Gets a list of CPE type names.
        /// </summary>
        /// <returns>Returns a list of CPE type names as strings.</returns>
        public List<string> GetCPETypeNames()
        {
            List<string> nameList = new List<string>();

            foreach (CPEType ctype in _CPETypes)
            {
                nameList.Add(ctype.Name);
            }
            return nameList;
        }

        /// <summary>
        /// Gets the CPE type at <paramref name="index"/>.
        /// </summary>
        /// <param name="index">Index into list of CPE types.</param>
        /// <returns>Returns the <see cref="CPEType"/> at the specified index.</returns>
        public CPEType GetCPEType(int index)
        {
            CPEType cpeType = null;
            // An index out of range falls back to the first type; null comes back only when there
            // are no types.
            if (index >= 0 && index < _CPETypes.Count)
            {
                cpeType = _CPETypes[index];
            }
            else if (index < 0 || index >= _CPETypes.Count)
            {
                if (_CPETypes.Count > 0)
                {
                    cpeType = _CPETypes[0];
                }
            }
            return cpeType;
        }

        public string CreateUniqueID()
        {
            UInt32 high=0;

            foreach ( CustomerTerminalData ctd in this )
            {
                UInt32 t;
                // Non-numeric serial numbers are ignored when finding the highest.
                bool v = UInt32.TryParse( ctd.TerminalSerialNo_, out t);
                if (v == true && t > high)
                    high = t;
            }
            high++; // increment and get the new one.
            string format = "D" + CustomerTerminalData.MAX_TERMINAL_SERIAL_NO_LENGTH;
            // Pads to 16 digits, e.g. highest 41 gives "0000000000000042". If the highest is
            // UInt32.MaxValue, the increment wraps to 0.
            string newUniqueID = high.ToString( format );
            return (newUniqueID);                        
        } // end of CreateUniqueID

        /// <summary>
        /// Gets the closest customer terminal.
        /// </summary>
        /// <param name="centerLat">Center latitude.</param>
        /// <param name="centerLong">Center longitude.</param>
        /// <returns>Returns a <see cref="CustomerTerminalData"/>.</returns>
        public CustomerTerminalData GetClosestCustomerTerminal(double centerLat, double centerLong)
        {
            // Terminals at a squared degree distance of 518400 or more are never chosen; null
            // comes back when none is nearer.
            double closesttermpos = 518400;//Magic number, at latitude = 60 this is 720*720
            CustomerTerminalData closestterminal = null;

            foreach (CustomerTerminalData term in this)
            {
                double latdif = term.Latitude_ - centerLat;
                double lontdif = term.Longitude_ - centerLong;
                // Squared distance in degrees, with no scaling for latitude.
                double pos = latdif * latdif + lontdif * lontdif;
                if (pos < closesttermpos)
                {
                    closesttermpos = pos;
                    closestterminal = term;
                }
            }

            return closestterminal;
        }

        /// <summary>
        /// Reads in the CPE list from an xml document result returned from ALLATIAWeb
        /// App Engine service.
        /// After ALLATIAWeb returns the list, the caller has spent a lot of time creating the full XML
        /// document with nodes for that, but since the caller then merely invokes this call to read
        /// the XML list, it created a lot of wasted time for the processing machine. So, this call
        /// reads in the XML node as passed back from the web service.
        /// </summary>
        /// <param name="xmlTxInfoListText">The xml list definition returned from the web service.</param>
        /// <returns>True if successful.</returns>
        public bool ReadXMLWebResponse(string xmlTxInfoListText)
        {
            XmlNode txListNode = XMLHelper.PrepareXML(xmlTxInfoListText);
            if (txListNode == null)
            {
                return false;
            }

            // descend into the list node, which has one element
            XmlNodeList xxList = txListNode.ChildNodes;
            if (xxList.Count == 0)
            {
                return false;
            }

            // get the value into a document type so listNode can be a real node.
            return (ReadXML(xxList[0].Value));
        }

        /// <summary>
        /// Reads in the CPEList object's parameters.
        /// </summary>
        /// <param name="xmlString">contains the ALLATIA XML Text</param>
        /// <returns>True if successful, otherwise False.</returns>
        /// <remarks>Reads the CPEs.</remarks>
        public bool ReadXML(string xmlString)
        {
            XmlNode head = XMLHelper.PrepareXML(xmlString);
            if (head != null)
            {
                return ReadXML(head);
            }
            else
                return false;
        }

        private bool ReadXML(XmlNode cpesListNode)
        {
            bool foundListOnlyOnThisPass = false;
            // Clears existing terminals before reading, so a failed read leaves the list empty.
            base.Clear();

            // Descend into "CPEs" list, if needed.
            XmlNode listNode = cpesListNode;
            if (cpesListNode.Name == "CPEs")
            {
                foundListOnlyOnThisPass = true;
            }
            else
            {
                listNode = cpesListNode.ChildNodes[0];
            }

            XmlNodeList xmlChildren = listNode.ChildNodes;
            Dictionary<int, CustomerTerminalData> cpeList = new Dictionary<int, CustomerTerminalData>();
            // Results go into a dictionary by child index so the list keeps the XML order though
            // children are read in parallel.
            Parallel.For(0, xmlChildren.Count, (childNum) =>
            {
                CustomerTerminalData newCpe = new CustomerTerminalData();
                XmlNode childNode = xmlChildren[childNum];
                // A failed read is not checked; the terminal is added with whatever it holds.
                newCpe.ReadXML(childNode);
                lock (cpeList)
                {
                    cpeList.Add(childNum, newCpe);
                }
            }); //end parallel.for
            for (int i = 0; i < cpeList.Count; i++)
            {
                this.Add(cpeList[i]);
            }

            // A bare CPEs node carries no types list, so types are read only from the wrapping
            // node.
            if (foundListOnlyOnThisPass == true)
                return true;

            // Read the settings for the CPE, if they exist.
            if (cpesListNode.ChildNodes.Count > 1)
            {
                // The types node is taken by position as the second child; the result is not
                // checked.
                _CPETypes.ReadXML(cpesListNode.ChildNodes[1].OuterXml);
            }
            return true;
        }

        /// <summary>
        /// Reads in the CPE list object's parameters.
        /// </summary>
        /// <returns>True if successful, otherwise False.</returns>
        /// <remarks>Reads the CPEs.</remarks>
        public bool ReadXML()
        {
            // clear everything just in case a file was never loaded
            base.Clear();

            string fileName = DataPath.GetProjectDir() + @"\project.cpe.xml";
            if (!File.Exists(fileName))
            {
                return false;
            }

            XmlNode head = XMLHelper.PrepareXMLFromFile(fileName, "CPEList");
            if (head == null)
                return false;
            return (ReadXML(head));
        }

        /// <summary>
        /// Writes the CPECollection object to an ALLATIA XML parameter definition fragment.
        /// </summary>
        /// <param name="cpeListNode">where the ALLATIA XML definition is written</param>
        public bool WriteXML(XmlNode cpeListNode)
        {
            XmlDocument doc = cpeListNode.OwnerDocument;
            XmlNode headNode = cpeListNode;

            // Create Head Node
            XmlNode terminalsNode = doc.CreateNode(XmlNodeType.Element, "CPEs", null);
            // Reports success even though nothing is written.
            if (terminalsNode == null)
                return true;

            headNode.AppendChild(terminalsNode);

            // Add Attribute - Size of CPEs
            XmlAttribute theAttr = doc.CreateAttribute("size");
            theAttr.Value = Count.ToString();
            terminalsNode.Attributes.Append(theAttr);

            //  Add each CPE
            for (int i = 0; i < Count; i++)
            {
                this[i].WriteXML(terminalsNode);
            }


            if (_CPETypes.Count == 0) // nothing else to do
                return true;

            // The types list is added beside the CPEs node under the same parent, which is the
            // second-child layout ReadXML expects.
            _CPETypes.WriteXML(cpeListNode);
            return true;
        }

        /// <summary>
        /// Writes the CPECollection object to an ALLATIA XML parameter definition fragment.
        /// </summary>
        public string WriteXML(bool bToFile)
        {
            string txFileName = "\\project.cpecsharp.xml";
            string fileName = DataPath.GetProjectDir() + txFileName;

            // Create settings for creating XML formatted text output.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;

            XmlWriter writer = null;

            // Without a file the XML is only built and returned as text.
            if (bToFile)
            {
                // Create an XML writer.
                writer = XmlWriter.Create(fileName, settings);
            }

            // ---- Create the Document node <CPEList> ------
            XmlDocument doc = new XmlDocument();
            XmlNode nTransmitters = doc.CreateNode(XmlNodeType.Element, "CPEList", null);
            XmlAttribute versionAttr = nTransmitters.OwnerDocument.CreateAttribute("Version");
            Util.Version v = Util.ProgTypeAndOptions.Version;
            versionAttr.Value = v.Major + "." + v.Minor + "." + v.Patch;
            // store version
            nTransmitters.Attributes.Append(versionAttr);

            // return text
            string outputText = "";


            if (nTransmitters != null)
            {
                outputText = "";
                this.WriteXML(nTransmitters);
                if (writer != null)
                {
                    nTransmitters.WriteTo(writer);
                }
            }

            if (writer != null)
            {
                writer.Flush();
                writer.Close();
            }

            outputText = nTransmitters.OuterXml;
            return (outputText);
        }
    } // end of CustomerTerminalList class
} // end of namespace
