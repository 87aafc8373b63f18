using ALLATIA.Util;
using ALLATIA.Core.Tx;
using System.Xml;

namespace ALLATIA.Core.Link
{
	/// <summary>
	/// Adds auto-tilt to the antenna data; XML is nested as a LinkAntenna element holding its own
	/// fields, with the Antenna element beneath.
	/// </summary>
	public class LinkAntennaInfo : AntennaInfo
    {
	    bool m_bUseAutoTilt;

	    public bool UseAutoTilt
	    {
	        get
	        {
	            return m_bUseAutoTilt;
	        }
	        set
	        {
	            // Unlike the base setters, this does not mark the object Updated.
	            m_bUseAutoTilt = value;
	        }
	    }

	    #region File access methods
	    /// <summary>
	    /// The antenna parameters are read from the first child node, which is where WriteXML
	    /// places them.
	    /// </summary>
	    new public bool ReadXML(XmlNode node)
		{
			// first read this object's own fields
			bool bSuccess = ((ALLATIABaseObject)this).ReadXML(node);

			// then read the antenna parameters
			bSuccess = bSuccess ? base.ReadXML(node.FirstChild) : bSuccess;

			return bSuccess;
		}

		new public bool UpdateXML(XmlNode node)
		{
			// first update this object's own fields
			bool bSuccess = ((ALLATIABaseObject)this).UpdateXML(node);

			// then update the antenna parameters
			bSuccess = bSuccess ? base.UpdateXML(node.FirstChild) : bSuccess;

			return bSuccess;
		}

		new public bool WriteXML(XmlNode node)
		{
			// The base write appends the LinkAntenna node, so LastChild below is that node and the
			// Antenna element is nested inside it.
			m_XMLName = "LinkAntenna";
			string[] order = new string[]
			{
				"UseAutoTilt"
			};
			m_XMLWriteOrder = order;
			bool bSuccess = ((ALLATIABaseObject)this).WriteXML(node);

			// then write out the antenna parameters
			bSuccess = bSuccess ? base.WriteXML(node.LastChild) : bSuccess;

			return bSuccess;
		}
		#endregion
	}
}
