/*
 * Holds the sites of a transmitter study as a list of TxStudyInfo and answers lookups across all
 * of them: sites by name or GUID, sectors by id, and repeater traffic by owning sector. New sector
 * ids are a prefix plus a zero-padded numeric suffix. GetNextSectorID first tries higher suffixes
 * on the ids the site already has. Failing that, it asks FindNextPrefix for an unused prefix and
 * hands the result back through lastPrefix, so repeated calls keep moving forward. The list is
 * loaded from and saved to XML, where each child of the root is one site, and index-keyed
 * dictionaries keep list order around the parallel loops.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;

using xml=ALLATIA.Core.FileIO.XML;

using ALLATIA.Util;

using System.Threading.Tasks;
using System.Collections.Concurrent;

namespace ALLATIA.Core.Tx
{
	#region SiteInfoList

    public class SiteInfoList : List<TxStudyInfo>
	{
        #region Static helper methods

        public static string CreateSectorID(string prefix, UInt32 suffixNum)
        {
            // Pads the suffix with leading zeros to BaseTxInfo.NO_OF_SUFFIX_CHARS digits: if that
            // is 3, prefix "ABCD" and 7 give "ABCD007". A number with more digits than that is not
            // cut.
            string strSuffix = suffixNum.ToString("D" + BaseTxInfo.NO_OF_SUFFIX_CHARS);
            return prefix + strSuffix;
        }

        #endregion

        public bool ContainsSiteName(string siteName)
        {
            foreach (TxStudyInfo txInfo in this)
            {
                // Matches on the site's BaseStationInfo.Name through StringUtil.StringCaseEqual,
                // and the first hit ends the scan.
                if (StringUtil.StringCaseEqual(txInfo.BaseStationInfo.Name, siteName))
                    return true;
            }
            return false;
        }

        public bool ContainsSiteName(Guid guid)
        {
            foreach (TxStudyInfo txInfo in this)
            {
                // The Guid is compared in its default ToString form, lowercase hex with hyphens,
                // against the string that GetGUID returns.
                if (StringUtil.StringCaseEqual(txInfo.BaseStationInfo.GetGUID(), guid.ToString()))
                    return true;
            }
            return false;
        }

        public string GenerateUniqueSiteID()
        {
            // Names are gathered once, so each candidate is checked against this list instead of
            // walking the sites again.
            List<string> siteNames = new List<string>();
            foreach (TxStudyInfo siteInfo in this)
            {
                siteNames.Add(siteInfo.BaseStationInfo.Name);
            }
            // Tries four-character codes from 65 to 90 in each position, the last position
            // changing fastest. Candidates whose first code is 68, second code 65 or third code 83
            // are skipped. With no sites, c=65 passes, d=65 is skipped, and d=66, e=65, f=65 gives
            // "ABAA". The name test here is an exact ==.
            for (int c = 65; c <= 90; c++)
            {
                for (int d = 65; d <= 90; d++)
                {
                    for (int e = 65; e <= 90; e++)
                    {
                        for (int f = 65; f <= 90; f++)
                        {
                            string buf = ((char)c).ToString() + ((char)d).ToString() + ((char)e).ToString() + ((char)f).ToString();
                            if (!siteNames.Exists(curSiteName => curSiteName == buf) && c != 68 && d != 65 && e != 83)
                            {
                                return buf;
                            }
                        }
                    }
                }
            }
            // Empty string when every candidate is taken or skipped, so callers have to check for
            // it.
            return "";
        }

        public TxStudyInfo FindTxStudyInfoNamed(string siteName)
        {
            foreach (TxStudyInfo txInfo in this)
            {
                if (StringUtil.StringCaseEqual(txInfo.BaseStationInfo.Name, siteName))
                    return txInfo;
            }
            return null;
        }

        private TxStudyInfo FindTxStudyInfoContainingSector(string sectorName)
        {
            foreach (TxStudyInfo txInfo in this)
            {
                if (txInfo.ContainsSectorId(sectorName))
                    return txInfo;
            }
            return null;
        }

        public bool GetTxInfoAndTxSiteInfoFromName(string sectorName, out TxInfo txInfo, out TxStudyInfo siteInfo)
        {
            // Both outs are set to fresh empty objects before any lookup, so on a false return
            // they are not null but hold nothing from the list.
            txInfo = new TxInfo();
            siteInfo = new TxStudyInfo();
            TxStudyInfo txInfoList = FindTxStudyInfoContainingSector(sectorName);
            if (txInfoList == null)
                return false;
            BaseTxInfo baseTx = txInfoList.GetTx(sectorName);
            // The id may belong to a BaseTxInfo that is not a TxInfo, and that case returns false
            // just like a missing sector.
            TxInfo tx = baseTx as TxInfo;
            if (tx == null)
                return false;
            txInfo = tx;
            siteInfo = txInfoList;
            return true;
        }

        public TrafficStatSet GetTrafficStatSetOfRepeaters(string sector_id, out int count)
        {
            TrafficStatSet setStats = new TrafficStatSet();
            count = 0;
            foreach (TxStudyInfo txInfo in this)
            {
                foreach (BaseTxInfo baseTx in txInfo.TxInfoList)
                {
                    TxInfo tx = baseTx as TxInfo;
                    // RepeaterOwner is matched to sector_id with ordinal ==. The count is the
                    // number of repeaters whose traffic went into the set, taken over every site.
                    if (tx != null && (tx.HasRepeater && tx.RepeaterOwner == sector_id))
                    {
                        setStats.AddRepeaterTraffic(tx.ChannelInfo.GetTrafficStats());
                        ++count;
                    }
                }
            }
            return setStats;
        }

        public bool RemoveSectorID(string id)
        {
            foreach (TxStudyInfo txInfo in this)
            {
                // Only the first site holding the id is changed, and the scan stops there.
                if (txInfo.TxInfoList.ContainsSectorId(id))
                {
                    txInfo.TxInfoList.RemoveSectorID(id);
                    return true;
                }
            }
            return false;
        }

        private bool ContainsSectorId(string id) 
        {
            foreach (TxStudyInfo txInfo in this)
            {
                if (txInfo.TxInfoList.ContainsSectorId(id))
                    return true;
            }
            return false;
        }
        private bool IsSectorIdUnique(string id) 
        {
            return !ContainsSectorId(id);
        }

        public List<string> GetUsedPrefixes()
        {
            List<string> sectorPrefixes = new List<string>();
            foreach (TxStudyInfo txInfo in this)
            {
                foreach (BaseTxInfo tx in txInfo.TxInfoList)
                {
                    string strPrefix = "";
                    UInt32 unNumber = 0;
                    // Only transmitters whose id splits into prefix and suffix contribute. Each
                    // prefix is listed once, in the order it is first met.
                    if (tx.GetIDPrefixAndSuffix(ref strPrefix, ref unNumber))
                    {
                        if (!sectorPrefixes.Exists(curPrefix => curPrefix == strPrefix))
                            sectorPrefixes.Add(strPrefix);
                    }
                }
            }
            return sectorPrefixes;
        }

        public string FindNextPrefix(List<string> usedPrefixes)
        {
            string newPrefix = "";
            // With no prefixes in use the search is skipped and "AAAA" is returned directly.
            if (usedPrefixes.Count == 0)
                newPrefix = "AAAA";
            else
            {
                int startFirstLetter = (int)'A';
                int startSecondLetter = (int)'A';
                int startThirdLetter = (int)'A';
                int startFourthLetter = (int)'A';
                // if we're in the very first prefix, just hang out there
                bool checkFirstSectorID = usedPrefixes.Count == 1 && usedPrefixes[0].Length >= 4;
                if (checkFirstSectorID)
                {
                    // The lone prefix sets the start point only when its characters 4 to 7, as far
                    // as it reaches, hold no letter. "ABCD" or "ABCD12" starts the search at A, B,
                    // C, D, while "ABCDE" starts it at "AAAA".
                    for (int d = 4, e = Math.Min(8, usedPrefixes[0].Length); d < e && checkFirstSectorID; ++d)
                    {
                        char x = usedPrefixes[0][d];
                        string curLetter = x.ToString();
                        if ((char.IsLetter(curLetter[0])))
                            checkFirstSectorID = false;
                    }
                }
                if (checkFirstSectorID)
                {
                    char cd = usedPrefixes[0][0];
                    // Uppercasing keeps a lowercase prefix inside the 'A' to 'Z' range that the
                    // loops walk.
                    startFirstLetter = (int)cd.ToString().ToUpper()[0];
                    char cf = usedPrefixes[0][1];
                    startSecondLetter = (int)cf.ToString().ToUpper()[0];
                    char cx = usedPrefixes[0][2];
                    startThirdLetter = (int)cx.ToString().ToUpper()[0];
                    char cy = usedPrefixes[0][3];
                    startFourthLetter = (int)cy.ToString().ToUpper()[0];
                }
                bool bFound = false;
                // Uses the same skip rule as GenerateUniqueSiteID, and the !bFound tests end every
                // loop once a prefix is taken.
                for (int c = startFirstLetter; c <= (int)'Z' && !bFound; ++c)
                {
                    for (int d = startSecondLetter; d <= (int)'Z' && !bFound; ++d)
                    {
                        for (int e = startThirdLetter; e <= (int)'Z' && !bFound; ++e)
                        {
                            for (int f = startFourthLetter; f <= (int)'Z' && !bFound; ++f)
                            {
                                string buf = ((char)c).ToString() + ((char)d).ToString() + ((char)e).ToString() + ((char)f).ToString();
                                if (!usedPrefixes.Exists(curPrefix => curPrefix == buf) && c != 68 && d != 65 && e != 83)
                                {
                                    newPrefix = buf;
                                    bFound = true;
                                }
                            }
                            if (startFourthLetter == (int)'Z')
                                startFourthLetter = (int)'A';
                        }
                        if (startThirdLetter == (int)'Z')
                            startThirdLetter = (int)'A';
                    }
                    if (startSecondLetter == (int)'Z')
                        startSecondLetter = (int)'A';
                }
                // Throws when the whole range runs out, rather than returning an empty prefix.
                if (!bFound)
                    throw new Exception("Error getting next sector id:\nCould not find unused prefix!");
            }

            return newPrefix;
        }

        /// <summary> Get the next unique sector id </summary>
        /// <param name="site">The site.</param>
        /// <param name="lastPrefix">The last prefix used; receives the prefix of the new id when a new prefix is needed</param>
        /// <returns>The next unique id</returns>
        public string GetNextSectorID(TxStudyInfo site, ref string lastPrefix)
        {
            // First check to see if there is a free slot for this studyinfo
            string prefix = "";
            UInt32 maxSuffixNum = 0;
            string strMaxSuffixNum = "";
            // maxSuffixNum becomes the largest number with NO_OF_SUFFIX_CHARS digits, 999 for
            // three, so a generated suffix always fits the padding width.
            for (int i = 0; i < BaseTxInfo.NO_OF_SUFFIX_CHARS; ++i)
                strMaxSuffixNum += '9';
            UInt32.TryParse(strMaxSuffixNum, out maxSuffixNum);
            foreach (BaseTxInfo tx in site.TxInfoList)
            {
                prefix = "";
                UInt32 suffixNum = 0;
                if (tx.GetIDPrefixAndSuffix(ref prefix, ref suffixNum))
                {
                    // For each parseable id on the site, the suffixes above its own are tried in
                    // turn and checked against every site. With "ABCD005" on this site and
                    // "ABCD006" elsewhere, the result is "ABCD007".
                    while (++suffixNum <= maxSuffixNum)
                    {
                        string id = CreateSectorID(prefix, suffixNum);
                        if (IsSectorIdUnique(id))
                            return id;
                    }
                }
            }

            // If control reaches this point it means that there are no more available slots for this site
            if (lastPrefix == "")
            {
                // First time through. We check for used id's
                List<string> usedPrefixes = GetUsedPrefixes();
                prefix = FindNextPrefix(usedPrefixes);
            }
            else
            {
                // Not the first time through, We will use the last number associated with this site that was requested
                List<string> lastPrefixCollection = GetUsedPrefixes();
                // On later calls, lastPrefix is passed in with the prefixes the sites use, so the
                // search skips it even when no site holds it yet, and skips every other site's.
                lastPrefixCollection.Add(lastPrefix); // we will use the old prefix
                prefix = FindNextPrefix(lastPrefixCollection);
            }
            // The chosen prefix goes back to the caller, who passes it on the next call when this
            // site again has no free slot. The new id starts at suffix 1.
            lastPrefix = prefix;

            return CreateSectorID(prefix, 1);
        }

        private void FixBadSectorNames(string badName)
        {
            foreach (TxStudyInfo txInfo in this)
            {
                foreach (BaseTxInfo tx in txInfo.TxInfoList)
                {
                    if (tx.TxId == badName)
                    {
                        // lastID starts empty for each bad id, so every rename is a fresh
                        // GetNextSectorID call. The id just assigned is then seen by the
                        // uniqueness checks of the next call.
                        string lastID = "";
                        string id = GetNextSectorID(txInfo, ref lastID);
                        tx.TxId = id;
                    }
                }
            }
        }

        #region Save/Restore

        public bool ReadXML(string xmlTxInfoListText)
        {
            // The list is cleared first, so a parse failure leaves it empty rather than holding
            // the old sites.
            Clear();
            XmlNode childRoot = xml.XMLHelper.PrepareXML(xmlTxInfoListText);
            XmlNodeList children = childRoot == null ? null : childRoot.ChildNodes;
            if (children == null)
                return false;

            foreach (XmlNode node in children)
            {
                TxStudyInfo studyTx = new TxStudyInfo();
                // Each child node becomes one site, in document order.
                studyTx.ReadXML(node);
                base.Add(studyTx);
            }

            return true;
        }

        public bool ReadXMLWebResponse(string xmlTxInfoListText)
        {            
            XmlNode childRoot = xml.XMLHelper.PrepareXML(xmlTxInfoListText);
            if (childRoot == null)
                return false;

            XmlNodeList children = childRoot.ChildNodes;

            if (children.Count == 0)
                return false;
            // The first child's Value, such as the text of a text node, is parsed again as an XML
            // document of its own.
            return ReadXML(children[0].Value);
        }


        public bool ReadXML()
		{
			this.Clear();
			string projectDir = DataPath.GetProjectDir();
            // Loads project.tx.xml from the project directory. A missing file or a missing
            // Transmitters root returns false with the list already cleared.
            string file_path = projectDir + "\\project.tx.xml";

            if (!File.Exists(file_path))
                return false;

            // if "Transmitters" is the root
            XmlNode childRoot = xml.XMLHelper.PrepareXMLFromFile(file_path, "Transmitters");
            if (childRoot == null)
                return false;
            XmlNodeList xmlChildren = childRoot.ChildNodes;

            ALLATIA.Core.ALLATIABaseObject.GlobalReadingXML(true);
            Dictionary<int, TxStudyInfo> siteList = new Dictionary<int, TxStudyInfo>();
            ConcurrentQueue<Exception> exceptions = new ConcurrentQueue<Exception>();
            // Sites are parsed in parallel, and keying the dictionary by child index lets them be
            // added back in document order afterwards.
            Parallel.For(0, xmlChildren.Count, childNum =>
            {
                try
                {
                    TxStudyInfo studyTx = new TxStudyInfo();
                    XmlNode childSite = xmlChildren[childNum];
                    studyTx.ReadXML(childSite);
                    // Due to paralellism and the unknown number of sites, we have to take care of synchronization
                    lock (siteList)
                    {
                        siteList.Add(childNum, studyTx);
                    }
                }
                catch(Exception e)
                {
                    // Failures are collected rather than thrown inside the loop, so all of them
                    // reach the caller together in one AggregateException.
                    exceptions.Enqueue(e);
                }
            });

            if (exceptions.Count > 0)
               throw new AggregateException(exceptions);

            // Add the sites in their original order
            for (int i = 0; i < siteList.Count; ++i)
            {
                this.Add(siteList[i]);
            }
            ALLATIA.Core.ALLATIABaseObject.GlobalReadingXML(false);
            return true;
        }

        public string WriteXML(bool bToFile)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode txsListNode = doc.CreateNode(global::System.Xml.XmlNodeType.Element, "TransmitterList", null);
            if (txsListNode == null)
                return "";

            XmlAttribute xmlAttrib = txsListNode.OwnerDocument.CreateAttribute("Version");
            global::ALLATIA.Util.Version allatiaVer = global::ALLATIA.Util.ProgTypeAndOptions.Version;
            // The version is written as Major.Minor.Patch joined with dots.
            xmlAttrib.Value = allatiaVer.Major + "." + allatiaVer.Minor + "." + allatiaVer.Patch;
            txsListNode.Attributes.Append(xmlAttrib);

            string file_path = "";
            XmlWriterSettings setting = new XmlWriterSettings();
            setting.Indent = true;
            XmlWriter writer = null;
            if (bToFile)
            {
                string projectDir = DataPath.GetProjectDir();
                // Saving to file targets project.txcsharp.xml, a different name from the
                // project.tx.xml that ReadXML() loads.
                file_path = projectDir + "\\project.txcsharp.xml";
                writer = System.Xml.XmlWriter.Create(file_path, setting);
            }

            // "Transmitters" stays the root
            XmlNode txNode = txsListNode.OwnerDocument.CreateNode(global::System.Xml.XmlNodeType.Element, "Transmitters", null);

            // Due to paralellism and the unknown number of sites, we have to take care of it
            Dictionary<int, XmlNode> siteXmlNodes = new Dictionary<int, XmlNode>();
            XmlAttribute countAttrib = txNode.OwnerDocument.CreateAttribute("count");
            // count holds the number of sites at the time of writing.
            countAttrib.Value = Count.ToString();
            txNode.Attributes.Append(countAttrib);

            ParallelOptions options = new ParallelOptions();
            // The sites' nodes all come from the same XmlDocument, which is not thread-safe: one at
            // a time. The results are keyed by index to keep the list order.
            options.MaxDegreeOfParallelism = 1;
            ALLATIA.Core.ALLATIABaseObject.GlobalWritingXML(true);
            Parallel.For(0, Count, options, childNum =>
            {
                XmlNode siteXMLNode = txsListNode.OwnerDocument.CreateNode(global::System.Xml.XmlNodeType.Element, "TxSite", null);
                TxStudyInfo studyTx = this[childNum];
                // Each site fills its own TxSite element, which is only attached to the tree after
                // the loop.
                studyTx.WriteXML(siteXMLNode);                
                lock (siteXmlNodes)
                {
                    siteXmlNodes.Add(childNum, siteXMLNode);
                }
            });

            // Appending by index restores list order no matter which iteration finished first.
            for (int i = 0; i < siteXmlNodes.Count; ++i)
            {
                txNode.AppendChild(siteXmlNodes[i]);
            }
            ALLATIA.Core.ALLATIABaseObject.GlobalWritingXML(false);

            txsListNode.AppendChild(txNode);
            if (writer != null)
            {
                // The file gets the whole TransmitterList element with its Version attribute. The
                // return value is only the inner XML, which is the Transmitters element.
                txsListNode.WriteTo(writer);
            }
            if (writer != null)
            {
                writer.Flush();
                writer.Close();
            }

            return txsListNode.InnerXml;
        }

        #endregion

    }

	#endregion
}
