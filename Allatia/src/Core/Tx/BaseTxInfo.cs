/*
 * Holds data shared by transmitter sectors: an ID, a user sector ID, a focus flag, a system
 * number, the most-likely-server symbol and color, an owned StudySectorInfo and a reference to the
 * parent site. Setters mark the object Updated, and the first TxId set through its setter is kept
 * as the original name. Each XML method raises m_bUseBaseType only around the base call. It then
 * passes node.FirstChild to the color and child 1 to StudySectorInfo, so read, update and write
 * share one child layout.
 */
using ALLATIA.Util;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;

namespace ALLATIA.Core.Tx
{
    public class BaseTxInfo : ALLATIABaseObject
    {
        #region Declarations and Declarations
        public static int MAX_SITE_ID_LEN = 8;
        public static int MAX_SITE_NAME_LEN = 64;
        public static int NO_OF_PREFIX_CHARS = 4;
        /// <summary>
        /// Computed once during static initialization as 8 − 4 = 4; later changes to the other two
        /// fields do not update it.
        /// </summary>
        public static int NO_OF_SUFFIX_CHARS = MAX_SITE_ID_LEN - NO_OF_PREFIX_CHARS;

        private string m_OriginalName = "";
        private string m_TxID = "";
        private string m_UserIdentity = "";
        private bool m_HasTheFocus = false;
        private uint m_System = 0;
        private string m_MostLikelyServerSymbol = "SOLID";
        private Color m_MostLikelyServerColor = Color.GetLtRed();
        private StudySectorInfo m_StudySectorInfo = new StudySectorInfo();
        #endregion

        /// <summary>
        /// Set only through SetParentSite and absent from the XML write order, so it is not written
        /// to XML.
        /// </summary>
        protected BaseStationInfo _ParentSite;

        private bool m_bSetOriginalName = false;
        public string GetOriginalName() { return m_OriginalName; }

        #region Properties 

        public string TxId
        {
            get { return m_TxID; }
            set
            {
                m_TxID = value;
                ObjectState = ObjectStateType.Updated;
                if (!m_bSetOriginalName)
                {
                    m_OriginalName = value;
                    m_bSetOriginalName = true;
                }
            }
        }

        public string UserSectorID
        {
            get { return m_UserIdentity; }
            set
            {
                m_UserIdentity = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public bool Focus
        {
            get { return m_HasTheFocus; }
            set
            {
                m_HasTheFocus = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public uint System
        {
            get { return m_System; }
            set
            {
                m_System = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public string MostLikelyServerSymbol
        {
            get { return m_MostLikelyServerSymbol; }
            set
            {
                m_MostLikelyServerSymbol = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public Color MostLikelyServerColor
        {
            get { return m_MostLikelyServerColor; }
            set
            {
                m_MostLikelyServerColor = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public StudySectorInfo StudySectorInfo
        {
            get { return m_StudySectorInfo; }
            set 
            {
                m_StudySectorInfo = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        #endregion

        #region Getters 

        /// <summary>
        /// Accepts only IDs of exactly eight characters: four passing IsAlpha followed by four
        /// passing IsNumeric. Example: "ABCD0042" gives prefix "ABCD" and suffix 42. On any failure
        /// it returns false and leaves both ref arguments unchanged.
        /// </summary>
        public bool GetIDPrefixAndSuffix(ref string prefix, ref uint suffix)
        {
            if (TxId.Length != (NO_OF_PREFIX_CHARS + NO_OF_SUFFIX_CHARS))
            {
                return false;
            }

            string tempPrefix = TxId.Substring(0, NO_OF_PREFIX_CHARS);
            string tempSuffix = TxId.Substring(NO_OF_PREFIX_CHARS, NO_OF_SUFFIX_CHARS);

            if (!StringUtil.IsAlpha(tempPrefix))
            {
                return false;
            }

            if (!StringUtil.IsNumeric(tempSuffix))
            {
                return false;
            }

            prefix = tempPrefix;
            uint.TryParse(tempSuffix, out suffix);
            return true;
        }
        #endregion

        #region Others 

        public void SetParentSite(BaseStationInfo parentSite)
        {
            _ParentSite = parentSite;
        }

        public BaseStationInfo GetParentSite()
        {
            return _ParentSite;
        }
        #endregion

        public BaseTxInfo()
        {
        }

        #region Read Functions 

        public bool ReadXML(XmlNode node)
        {
            // Allow reading old-format file.
            m_bUseBaseType = true;
            // The flag is lowered again before the children are read, so only the base read sees
            // it; the ID is then normalized as a sector name.
            bool bResult = base.ReadXML(node);
            m_bUseBaseType = false;

            // Fix the missing or mutated transmitters names first.
            m_TxID = StringUtil.MakeValidRFSystemName(m_TxID, StringUtil.RFType.SECTOR);
            // Child 0 holds the color and child 1 the study sector data, which is the order
            // WriteXML appends them.
            bResult = bResult ? m_MostLikelyServerColor.ReadXML(node.FirstChild) : bResult;
            bResult = bResult ? m_StudySectorInfo.ReadXML(node.ChildNodes[1]) : bResult;
            
            return bResult;
        }
        #endregion

        #region Write & Update Functions

        /// <summary>
        /// Follows the same steps as ReadXML, except that the ID is not normalized.
        /// </summary>
        public bool UpdateXML(XmlNode node)
        {
            // Please consider calling IsEdited before calling this function.

            m_bUseBaseType = true;
            bool bResult = base.UpdateXML(node);
            m_bUseBaseType = false;

            bResult = bResult ? m_MostLikelyServerColor.UpdateXML(node.FirstChild) : bResult;
            bResult = bResult ? m_StudySectorInfo.UpdateXML(node.ChildNodes[1]) : bResult;
            
            return bResult;
        }

        /// <summary>
        /// The base writes the "BaseTx" element with the listed properties. The color is then
        /// written under node.FirstChild with the element name "most_likely_server_color", followed
        /// by the study sector data. The parent site and the original name are not written.
        /// </summary>
        public bool WriteXML(XmlNode node)
        {
            m_XMLName = "BaseTx";
            m_XMLWriteOrder = new string[] {
                "TxId", "UserSectorID", "GUID", "System", "Focus", "MostLikelyServerSymbol"
            };

            m_bUseBaseType = true;
            bool bResult = base.WriteXML(node);
            m_bUseBaseType = false;

            bResult = bResult ? m_MostLikelyServerColor.WriteXML(node.FirstChild, "most_likely_server_color") : bResult;
            bResult = bResult ? m_StudySectorInfo.WriteXML(node.FirstChild) : bResult;
            
            return bResult;
        }
        #endregion

    }
}
