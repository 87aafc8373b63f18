/*
 * Stores a site's backhaul kind and an ID string. The kind is exposed both as an enum and as a
 * label taken from BackhaulTypeStrings, and both values are written as a "Backhaul" element
 * through the base object's XML writer.
 */
using System;
using System.Xml;

namespace ALLATIA.Core.Tx
{
    public class BackhaulInfo : ALLATIABaseObject
    {
        #region Declarations and Declarations 

        public enum BackhaulInfoType
        {
            NO_BACKHAUL = 0,
            CPE_BACKHAUL,
            LINK_BACKHAUL,
            OTHER_BACKHAUL,
            WIRED_BACKHAUL
        };

        /// <summary>
        /// Labels are looked up by the enum's integer value, so their order must follow
        /// BackhaulInfoType: index 2 gives "link" for LINK_BACKHAUL.
        /// </summary>
        public static string[] BackhaulTypeStrings = { "none", "cpe", "link", "other", "wired" };

        private BackhaulInfoType m_BackhaulInfoType;
        private string m_sID = "";

        #endregion

        #region Properties
        public string BackhaulType
        {
            get
            {
                return BackhaulTypeStrings[(int)m_BackhaulInfoType];
            }
            set
            {
                // The reverse lookup uses the label's position in the array; for example, "wired"
                // is at index 4 and becomes WIRED_BACKHAUL.
                m_BackhaulInfoType = (BackhaulInfoType)Array.IndexOf<string>(BackhaulTypeStrings, value);
                ObjectState = ObjectStateType.Updated;
            }

        }

        public string ID
        {
            get { return m_sID; }
            set { m_sID = value; }
        }
        #endregion

        #region Creation and Setting Functions

        public BackhaulInfo()
        {
        }

        /// <summary>
        /// Copies through the fields, not the setters, so the new object's state is not marked
        /// Updated; the GUID is taken over only when bKeepGUID is true.
        /// </summary>
        public BackhaulInfo(BackhaulInfo newInfo, bool bKeepGUID)
        {
            if (bKeepGUID)
            {
                SetGUID(newInfo.GetGUID());
            }
            m_BackhaulInfoType = newInfo.m_BackhaulInfoType;
            m_sID = newInfo.m_sID;
        }

        #endregion

        #region Write & Update Functions

        public override bool WriteXML(XmlNode node)
        {
            m_XMLName = "Backhaul";
            m_XMLWriteOrder = new string[] {"BackhaulType", "ID"};

            return base.WriteXML(node);
        }
        
        #endregion

        #region Getters

        public BackhaulInfo.BackhaulInfoType GetBackhaulInfoType()
        {
            return m_BackhaulInfoType;
        }
        #endregion

         #region Others

        /// <summary>
        /// Unlike the BackhaulType setter, this leaves ObjectState unchanged.
        /// </summary>
        public void SetBackhaulInfoType(BackhaulInfoType backhaulInfoType)
        {
            m_BackhaulInfoType = backhaulInfoType;
        }
        #endregion
    }
}
