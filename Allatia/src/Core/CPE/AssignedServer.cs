/*
 * Stores one server cell ID and marks the object Updated when it is set. Its WriteXML hides rather
 * than overrides the base method and writes that single property under the name Server.
 */
using System.Xml;

namespace ALLATIA.Core.CPE
{
    public class AssignedServer : ALLATIABaseObject
    {
        public string ServerCellID_
        {
            get { return m_ServerCellID; }
            set { m_ServerCellID = value;  ObjectState = ObjectStateType.Updated;}
        }

        public bool WriteXML(XmlNode txNode)
        {
            m_XMLName = "Server";
            m_XMLWriteOrder = new string[] { "ServerCellID_" };

            return base.WriteXML(txNode);
        }

        private string m_ServerCellID = "";
    }
}
