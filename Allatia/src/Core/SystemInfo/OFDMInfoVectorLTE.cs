using System.Xml;

namespace ALLATIA.Core.SystemInfo
{
    /// <summary>
    /// The project's LTE adaptive modulation list (OFDMLISTLTE element of project.std.xml), with
    /// the 64QAM uplink and 256QAM downlink choices.
    /// </summary>
    public class OFDMInfoVectorLTE : OFDMInfoVector
    {
        public bool Allow64_QAM { get; set; }
        public bool Use256_QAM { get; set; }

        public OFDMInfoVectorLTE() : base("", "LTE")
        {
        }

        /// <summary>
        /// Reads the flags from the attributes of node and one OFDMInfo from each child element.
        /// </summary>
        public bool ReadXML(XmlNode node)
        {
            Clear();
            XmlAttribute allow64 = node.Attributes["allow64_qam"];
            XmlAttribute use256 = node.Attributes["use256_qam"];
            Allow64_QAM = allow64 != null && bool.Parse(allow64.Value);
            Use256_QAM = use256 != null && bool.Parse(use256.Value);
            foreach (XmlNode child in node.ChildNodes)
            {
                OFDMInfo info = new OFDMInfo();
                if (!info.ReadXML(child))
                    return false;
                Add(info);
            }
            return true;
        }
    }
}
