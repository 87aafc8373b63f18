/*
 * Holds the settings for creating a link group. They are the RF group to draw links from (the
 * master group by default), a link template name, the new group's name and description, and an
 * optional distance limit. Every setter also marks the object Updated. WriteXML names the element
 * and the order of the six properties before handing off to the base writer, and reading is left
 * to the base class.
 */
using ALLATIA.Util;

namespace ALLATIA.Core.Link.Group
{
    public class LinkGroupCreationOptions : ALLATIABaseObject
    {
        private string _RFGroupName = RFGroups.GetMasterGroupName();

        public string RF_GroupName
        {
            get { return _RFGroupName; }
            set
            {
                _RFGroupName = value;
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        private string _LinkTemplateName = "";

        public string LinkTemplateName
        {
            get { return _LinkTemplateName; }
            set
            {
                _LinkTemplateName = value;
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        private string _LinkGroupName = "";

        public string LinkGroupName
        {
            get { return _LinkGroupName; }
            set
            {
                _LinkGroupName = value;
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        private string _LinkGroupDescription = "";

        public string LinkGroupDescription
        {
            get { return _LinkGroupDescription; }
            set
            {
                _LinkGroupDescription = value;
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Distance limiting is off by default.
        /// </summary>
        private bool _LimitDistance = false;

        public bool LimitDistance
        {
            get { return _LimitDistance; }
            set
            {
                _LimitDistance = value;
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// The field defaults to 1.0; its name carries the kilometre unit, and the public property
        /// LimitDistanceMax exposes it.
        /// </summary>
        double _LimitDistanceMaxKM = 1.0;

        public double LimitDistanceMax
        {
            get { return _LimitDistanceMaxKM; }
            set
            {
                _LimitDistanceMaxKM = value;
                this.ObjectState = ObjectStateType.Updated;
            }
        }

        public override bool WriteXML(System.Xml.XmlNode linkGroupsNode)
        {
            m_XMLName = "LinkGroupCreationOptions";
            // Entries are property names, so LimitDistanceMax and RF_GroupName appear here rather
            // than their backing field names.
            m_XMLWriteOrder = new string[] { 
                "RF_GroupName", 
                "LinkTemplateName",
                "LinkGroupName",
                "LinkGroupDescription",
                "LimitDistance",
                "LimitDistanceMax"
            };

            return base.WriteXML(linkGroupsNode);
        }

    }
}
