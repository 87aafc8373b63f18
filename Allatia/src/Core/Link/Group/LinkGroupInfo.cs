/*
 * Records one link's membership in a link group: its ID and whether it is active in the forward
 * and reverse directions. A new entry defaults to forward active and reverse inactive unless both
 * flags are given. The F and R properties and the Get/Set methods read and write the same two
 * fields. The < and > operators order entries by their IDs.
 */
namespace ALLATIA.Core.Link.Group
{
    public class LinkGroupInfo
    {
        public LinkGroupInfo() { }

        private string m_LinkID = "";
        public string Id
        {
            get { return m_LinkID; }
            set { m_LinkID = value; }
        }

        private bool m_bForwardActive = true;
        public bool F
        {
            get { return m_bForwardActive; }
            set { m_bForwardActive = value; }
        }

        private bool m_bReverseActive = false;
        public bool R
        {
            get { return m_bReverseActive; }
            set { m_bReverseActive = value; }
        }

        public LinkGroupInfo(string linkID)
        {
            m_LinkID = linkID;
            m_bForwardActive = true;
            m_bReverseActive = false;
        }

        public LinkGroupInfo(string linkID, bool bForwardActive, bool bReverseActive)
        {
            m_LinkID = linkID;
            m_bForwardActive = bForwardActive;
            m_bReverseActive = bReverseActive;
        }

        /// <summary>
        /// Uses string.CompareTo, which is culture-sensitive and case-sensitive, so the result can
        /// differ from the case-insensitive ID matching in LinkGroup. A null ID on the left side
        /// throws.
        /// </summary>
        public static bool operator <(LinkGroupInfo lhs, LinkGroupInfo rhs)
        {
            return lhs.m_LinkID.CompareTo(rhs.m_LinkID) < 0;
        }

        public static bool operator >(LinkGroupInfo lhs, LinkGroupInfo rhs)
        {
            return lhs.m_LinkID.CompareTo(rhs.m_LinkID) > 0;
        }

        public bool GetForwardActive()
        {
            return m_bForwardActive;
        }

        public void SetForwardActive(bool active)
        {
            m_bForwardActive = active;
        }

        public bool GetReverseActive()
        {
            return m_bReverseActive;
        }

        public void SetReverseActive(bool active)
        {
            m_bReverseActive = active;
        }
    }
}
