using System.Xml;

using ALLATIA.Util;
using ALLATIA.Core;
using ALLATIA.Core.Studies.Area;

namespace ALLATIA.Core.Studies.Route
{
    /// <summary>
    /// Class to read/write the RouteStudy.  This class is a container for a list of
    /// RouteStudyInfo objects.
    /// </summary>
    public class RouteStudyInfos : StudyInfos
    {
        private RouteInfo _Info = new RouteInfo();
        public RouteInfo Info
        {
            get
            {
                return _Info;
            }
            set
            {
                _Info = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        public RouteStudyInfos() : base(StudyInfos.StudyType.ROUTE)
        {
        }

        /// <summary>
        /// Clears all and reads the data from the provided xml node.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool ReadXML(XmlNode node)
        {
            // Any other element is rejected before the list is cleared, so existing studies
            // survive a bad node.
            if (node == null || node.Name != "RouteStudies")
                return false;
            _Studies.Clear();
            bool ok = base.ReadXML(node);
            foreach (XmlNode child in node)
            {
                if (child.Name == "AreaStudy")
                {
                    RouteStudyInfo ri = new RouteStudyInfo();
                    // After the first failure, the remaining studies are still added but left
                    // unread, and the result stays false.
                    ok = ok ? ri.ReadXML(child) : false;
                    _Studies.Add(ri);
                }
                else if (child.Name == "RouteStudyParms")
                {
                    // The result of reading the route parameters does not affect the returned
                    // status.
                    _Info.ReadXML(child);
                }
            }

            return ok;
        }

        /// <summary>
        /// Updates child objects in the list based upon the first child of the node.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool UpdateXML(XmlNode node)
        {
            // Only the first child is passed on; a node without children gives null.
            return base.UpdateXML(node.FirstChild);
        }

        /// <summary>
        /// Writes the RouteStudyInfos and all RouteStudyInfo objects to the xmlnode
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override bool WriteXML(XmlNode node)
        {
            m_XMLName = "RouteStudies";
            bool ok = base.WriteXML(node);
            // The study count is added as a size attribute on the element that the base writer
            // just appended. This relies on that element being the node's last child.
            XmlAttribute sizeAttrib = node.OwnerDocument.CreateAttribute("size");
            sizeAttrib.Value = _Studies.Count.ToString();
            XmlNode collection = node.LastChild;
            collection.Attributes.Append(sizeAttrib);

            // The base writer has already written the studies inside the collection element.
            ok = ok ? _Info.WriteXML(collection) : false;

            return ok;
        }
    }
}
