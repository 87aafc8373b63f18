/*
 * Holds a site's descriptive details: three address lines, a telephone, an owner, a tower number,
 * and three lists of file paths for notes, photos and drawings. Paths given to the list setters
 * outside XML reading or writing are tokenized through PathTokenizer and appended, while the
 * Get…Detokenized methods return untokenized copies. The base object handles the six strings in an
 * "Other" element. The lists follow as "note_file", "photo_file" and "drawing_file" children, each
 * with a size attribute and one "text" child per path, and are read back by position.
 */
using System.Collections.Generic;
using System.Xml;
using ALLATIA.Util;

namespace ALLATIA.Core.Tx
{
    public class OtherInfo : ALLATIABaseObject
    {
        #region Declarations and Declarations 

        private string m_AddressLine1 = "";
        private string m_AddressLine2 = "";
        private string m_AddressLine3 = "";
        private string m_Telephone = "";
        private string m_Owner = "";
        private string m_TowerNumber = "";

        List<string> m_Notes = new List<string>();
        List<string> m_Photos = new List<string>();
        List<string> m_Drawings = new List<string>();

        #endregion

        #region Properties
        public string AddressLine1
        {
            get { return m_AddressLine1; }
            set 
            { 
                m_AddressLine1 = value;
               ObjectState = ObjectStateType.Updated;
            }
        }

        public string AddressLine2
        {
            get { return m_AddressLine2; }
            set
            {
                m_AddressLine2 = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public string AddressLine3
        {
            get { return m_AddressLine3; }
            set
            {
                m_AddressLine3 = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public string Telephone
        {
            get { return m_Telephone; }
            set 
            { 
                m_Telephone = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public string Owner
        {
            get { return m_Owner; }
            set 
            { 
                m_Owner = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        public string TowerNumber
        {
            get { return m_TowerNumber; }
            set 
            { 
                m_TowerNumber = value;
                ObjectState = ObjectStateType.Updated;
            }

        }

        public List<string> NoteFile
        {
            // The live list is returned, so adding to it directly skips tokenizing and leaves
            // ObjectState unchanged.
            get { return m_Notes; }
            set
            {
                // During XML reading or writing, the incoming list replaces the field as it is.
                // Otherwise each path is tokenized and appended to the existing entries, so
                // setting two paths on a list of one leaves three, and the object is marked
                // Updated.
                if (ReadingXML || WritingXML)
                {
                    m_Notes = value;
                }
                else
                {
                    foreach (string path in value)
                    {
                        m_Notes.Add(PathTokenizer.TokenizedPath(path));
                    }
                    ObjectState = ObjectStateType.Updated;
                }
            }
        }

        public List<string> PhotoFile
        {
            get { return m_Photos; }
            set
            {
                if (ReadingXML || WritingXML)
                {
                    m_Photos = value;
                }
                else
                {
                    foreach (string path in value)
                    {
                        m_Photos.Add(PathTokenizer.TokenizedPath(path));
                    }
                    ObjectState = ObjectStateType.Updated;
                }
            }
        }

        public List<string> DrawingFile
        {
            get { return m_Drawings; }
            set
            {
                if (ReadingXML || WritingXML)
                {
                    m_Drawings = value;
                }
                else
                {
                    foreach (string path in value)
                    {
                        m_Drawings.Add(PathTokenizer.TokenizedPath(path));
                    }
                    ObjectState = ObjectStateType.Updated;
                }
            }
        }
        #endregion

        #region Creation and Setting Functions

        public OtherInfo()
        {
        }

        /// <summary>
        /// The three lists are copied entry by entry into this object's own lists, so the copy
        /// shares none of them with newInfo; the GUID is kept only when bKeepGUID is true.
        /// </summary>
        public OtherInfo(OtherInfo newInfo, bool bKeepGUID)
        {
            if (bKeepGUID)
            {
                SetGUID(newInfo.GetGUID());
            }
            m_AddressLine1 = newInfo.m_AddressLine1;
            m_AddressLine2 = newInfo.m_AddressLine2;
            m_AddressLine3 = newInfo.m_AddressLine3;
            m_Telephone = newInfo.m_Telephone;
            m_Owner = newInfo.m_Owner;
            m_TowerNumber = newInfo.m_TowerNumber;
            foreach (string path in newInfo.m_Notes)
            {
                m_Notes.Add(path);
            }

            foreach (string path in newInfo.m_Photos)
            {
                m_Photos.Add(path);
            }
            foreach (string path in newInfo.m_Drawings)
            {
                m_Drawings.Add(path);
            }
        }
        #endregion

        /// <summary>
        /// Builds a new list with each stored path passed through UntokenizePath; the stored paths
        /// stay tokenized.
        /// </summary>
        private List<string> GetListDetokenzied(List<string> paths)
        {
            List<string> list = new List<string>();
            foreach (string path in paths)
            {
                string detokenized = PathTokenizer.UntokenizePath(path, true);
                list.Add(detokenized);
            }
            return list;
        }

        public List<string> GetNotesDetokenized()
        {
            return GetListDetokenzied(m_Notes);
        }

        public List<string> GetPhotosDetokenized()
        {
            return GetListDetokenzied(m_Photos);
        }

        public List<string> GetDrawingsDetokenized()
        {
            return GetListDetokenzied(m_Drawings);
        }

        #region Read Functions

        /// <summary>
        /// Clears the target first, so a null node or a missing size attribute leaves it empty and
        /// returns false. Reads up to size children: null children are skipped, and a child without
        /// a "string" attribute adds an empty path. A size that is not an integer makes int.Parse
        /// throw.
        /// </summary>
        private bool ReadListData(XmlNode node, List<string> listData)
        {
            listData.Clear();

            if (node == null)
                return false;

            XmlAttribute aAttribute = node.Attributes["size"];
            if (aAttribute == null)
                return false;

            int numOfFiles = int.Parse(aAttribute.Value.ToString());
            // Example: a size of "3" with only two children adds two entries, since ChildNodes[2]
            // is null.
            for (int i = 0; i < numOfFiles; i++)
            {
                XmlNode fileNode = node.ChildNodes[i];
                if (fileNode != null)
                {
                    XmlAttribute anotherAttribute = fileNode.Attributes["string"];
                    string file = anotherAttribute == null ? "" : anotherAttribute.Value.ToString();

                    listData.Add(file);
                }
            }

            return true;
        }

        public override bool ReadXML(System.Xml.XmlNode node)
        {
            bool bResult = base.ReadXML(node);
            // Lists are taken by position: 0 for notes, 1 for photos and 2 for drawings. A missing
            // position passes null, which makes ReadListData return false and skips the rest.
            bResult = bResult ? ReadListData(node.ChildNodes.Count >= 1 ? node.ChildNodes[0] : null, m_Notes) : bResult;
            bResult = bResult ? ReadListData(node.ChildNodes.Count >= 2 ? node.ChildNodes[1] : null, m_Photos) : bResult;
            bResult = bResult ? ReadListData(node.ChildNodes.Count >= 3 ? node.ChildNodes[2] : null, m_Drawings) : bResult;

            return bResult;
        }
        #endregion

        #region Write & Update Functions

        /// <summary>
        /// The three removals run whatever base.UpdateXML returned and take the first child each
        /// time, so they assume the three list elements are this node's first three children; fresh
        /// list elements are then appended.
        /// </summary>
        public override bool UpdateXML(XmlNode node)
        {
            bool bResult = base.UpdateXML(node);

            node.RemoveChild(node.ChildNodes[0]);       // to remove old note_file node
            node.RemoveChild(node.ChildNodes[0]);       // to remove old photo_file node
            node.RemoveChild(node.ChildNodes[0]);       // to remove old drawing_file node

            bResult = bResult ? WriteListData(node, m_Notes, "note_file") : bResult;
            bResult = bResult ? WriteListData(node, m_Photos, "photo_file") : bResult;
            bResult = bResult ? WriteListData(node, m_Drawings, "drawing_file") : bResult;

            return bResult;
        }

        /// <summary>
        /// Always returns true. Example: two photo paths produce a "photo_file" element with size
        /// "2" and two "text" children, each holding one path in its "string" attribute; the
        /// element is appended as the last child of xmlNode.
        /// </summary>
        private bool WriteListData(XmlNode xmlNode, List<string> listData, string nodeName)
        {
            XmlDocument aXmlDocument = xmlNode.OwnerDocument;
            XmlNode listRootNode = aXmlDocument.CreateNode(XmlNodeType.Element, nodeName, null);
            AddXMLAttribute(listRootNode, "size", listData.Count.ToString());

            for (int i = 0; i < listData.Count; i++)
            {
                XmlNode listElementNode = aXmlDocument.CreateNode(XmlNodeType.Element, "text", null);
                AddXMLAttribute(listElementNode, "string", listData[i]);
                listRootNode.AppendChild(listElementNode);
            }
            xmlNode.AppendChild(listRootNode);
            return true;
        }

        public override bool WriteXML(XmlNode baseStationNode)
        {
            m_XMLName = "Other";
            m_XMLWriteOrder = new string[] { "AddressLine1", "AddressLine2", "AddressLine3", "Telephone", "Owner", "TowerNumber" };

            bool bResult = base.WriteXML(baseStationNode);

            // The lists go under baseStationNode.LastChild, which is expected to be the "Other"
            // element that base.WriteXML has just added.
            bResult = bResult ? WriteListData(baseStationNode.LastChild, m_Notes, "note_file") : bResult;
            bResult = bResult ? WriteListData(baseStationNode.LastChild, m_Photos, "photo_file") : bResult;
            bResult = bResult ? WriteListData(baseStationNode.LastChild, m_Drawings, "drawing_file") : bResult;

            return bResult;
        }
        
        #endregion
    }
}
