/*
 * Abstract list of RFGroup objects; concrete collections supply XML reading and writing, name
 * lookup and the ID edits. The shared helpers sort groups by name, sort one named group, and parse
 * XML text into a node before handing it to ReadXML. The master group name is a fixed string.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace ALLATIA.Core
{
	public abstract class RFGroups : List<RFGroup>
	{
	
		public abstract bool ReadXML(XmlNode groupsNode);
		
		public abstract bool WriteXML(XmlNode xmlNode);

        public abstract void RemoveAllIDsFromGroup(string groupName);

        public abstract void AddIDToGroup(string groupName, string id, bool bSort);
        
        public abstract void AddIDToMasterGroup(string id, bool bSort);

        public abstract void AddGroup(RFGroup group);

        public abstract void ChangeID(string oldVal, string newVal);

        public abstract RFGroup GetGroup( string groupName );
	
	    public static string GetMasterGroupName()
	    {
	        return "Master group";
	    }

        public void NameSort()
         {
             // string.Compare is culture-sensitive and gives no group priority, so the master
             // group moves to its alphabetical place.
             this.Sort((x, y) => string.Compare(x.Name, y.Name));
         }

	    public void SortGroup(string groupName)
	    {
	        RFGroup group = GetGroup(groupName);
	        // An unknown group name is ignored.
	        if (group == null) return;
	        group.Sort();
	    }
		
	    public bool ReadXML(string xmlGroupsText)
	    {
	        XmlNode node = ALLATIA.Core.FileIO.XML.XMLHelper.PrepareXML(xmlGroupsText);
	        return ReadXML(node);
	    }
	    
	}
}
