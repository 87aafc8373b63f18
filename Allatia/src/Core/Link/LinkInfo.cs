/*
 * Models a link as two LinkSiteInfo endpoints plus an obstacle list, and saves and loads them as a
 * Link XML element. The endpoint IDs form the link ID used for group lookups, and each property
 * setter marks the object Updated. SetDataFromTemplate parses an XML string through ReadXML, then
 * replaces nil endpoint GUIDs and zeroes both elevations.
 */
using ALLATIA.Util;
using System.Xml;

namespace ALLATIA.Core.Link
{
	public class LinkInfo : ALLATIABaseObject
	{
			
	    LinkSiteInfo m_First = new LinkSiteInfo();
	    LinkSiteInfo m_Second = new LinkSiteInfo();
	    LinkObstacleList m_ObstacleList = new LinkObstacleList();

	    //Set/Get methods
		public LinkSiteInfo First
		{
            get { return m_First; }
			set
			{ 
				m_First = value;
				ObjectState = ObjectStateType.Updated;
			}
		}
			
		public LinkSiteInfo Second
		{
            get { return m_Second; }
			set
			{ 
				m_Second = value;
				ObjectState = ObjectStateType.Updated;
			}
		}
			
		public LinkObstacleList ObstacleList
		{
		    get { return m_ObstacleList; }
			set
			{
				m_ObstacleList = value;
				ObjectState = ObjectStateType.Updated;
			}
		}

	    // Public Member Functions

	    public string GetFirstID()
	    {
	        return m_First.ID;
	    }

	    public string GetSecondID()
	    {
	        return m_Second.ID;
	    }

	    // Note - this doesn't take this LinkInfo's GUID into account
	    public string GetLinkID()
	    {
	        // Example: endpoint IDs "S1" and "S2" give "S1-S2"; swapping the endpoints gives a
	        // different ID, "S2-S1".
	        return GetFirstID() + "-" + GetSecondID();
	    }

	    public override void Nullify()
	    {
	        base.Nullify();
	        m_First.Nullify();
	        m_Second.Nullify();
	    }

	    /// <summary>
	    /// Passing true also clears Second.Focus; passing false clears only First.Focus.
	    /// SetReverseFocused mirrors this.
	    /// </summary>
	    public void SetForwardFocused(bool focused)
	    {
	        m_First.Focus = focused;
	        if (focused) m_Second.Focus = false;
	        ObjectState = ObjectStateType.Updated;
	    }

	    public void SetReverseFocused(bool focused)
	    {
	        m_Second.Focus = focused;
	        if (focused) m_First.Focus = false;
	        ObjectState = ObjectStateType.Updated;
	    }

	    public bool IsForwardFocused()
	    {
	        return m_First.Focus;
	    }

	    public bool IsReverseFocused()
	    {
	        return m_Second.Focus;
	    }

		/// <summary>
		/// Endpoints get new identities before the link itself.
		/// </summary>
		public override void ChangeIdentity()
		{
			m_First.ChangeIdentity();
			m_Second.ChangeIdentity();
			base.ChangeIdentity();
		}

	    /// <summary>
	    /// Returns false for an empty string or when the top element has no child.
	    /// </summary>
	    public bool SetDataFromTemplate(string templateXML)
		{
			if (templateXML == "")
				return false;

			System.IO.StringReader sr = new System.IO.StringReader(templateXML);
			System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
			settings.IgnoreComments = true;
			settings.IgnoreWhitespace = true;

			System.Xml.XmlReader reader = System.Xml.XmlReader.Create(sr, settings);

			// This template data started as a link writing itself - the <Link> node is at the top level
			reader.Read();	// Start node
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			// ReadNode takes in the whole top element; its first child is what ReadXML receives.
			XmlNode startNode = doc.ReadNode(reader);
			XmlNode movingNode = startNode.FirstChild;
			if (movingNode == null)
				return false;

			ReadXML(startNode.FirstChild);

            // make sure the guid is valid; otherwise, generate a new one
		    string guid = First.GetGUID();
		    // A nil endpoint GUID is replaced through MakeUnique, a non-nil one is kept; the same
		    // Guido is reused for Second after SetGUID overwrites it.
		    var guido = new Guido();
		    guido.SetGUID(guid);
		    if (guido.Nil())
		    {
		        guido.MakeUnique();
                First.SetGUID(guido.GetGUID());
		    }
            guid = Second.GetGUID();
            guido.SetGUID(guid);
            if (guido.Nil())
            {
                guido.MakeUnique();
                Second.SetGUID(guido.GetGUID());
            }

			First.Elevation = 0.0;
			Second.Elevation = 0.0;
			reader.Close();
			return true;
		}

		// File access methods
		public override bool ReadXML(XmlNode linkNode)
		{
			// Child positions are fixed, matching WriteXML: 0 wraps First, 1 wraps Second, 2 is
			// the obstacle list; site data is read from each wrapper's first child.
			bool bSuccess = base.ReadXML(linkNode);

			bSuccess = bSuccess ? m_First.ReadXML(linkNode.ChildNodes[0].FirstChild) : bSuccess;

			bSuccess = bSuccess ? m_Second.ReadXML(linkNode.ChildNodes[1].FirstChild) : bSuccess;

			bSuccess = bSuccess ? m_ObstacleList.ReadXML(linkNode.ChildNodes[2]) : bSuccess;

			return bSuccess;
		}

		/// <summary>
		/// The Link element is taken as the list node's LastChild after base.WriteXML. The three
		/// wrappers are appended even after a failure; only their contents are skipped.
		/// </summary>
		public override bool WriteXML(XmlNode linkInfoListNode)
		{
			m_XMLName = "Link";
			m_XMLWriteOrder = new string[] { "GUID" };
			bool bSuccess = base.WriteXML(linkInfoListNode);
			XmlNode linkNode = linkInfoListNode.LastChild;

			XmlNode firstNode = linkInfoListNode.OwnerDocument.CreateNode(XmlNodeType.Element, "First", null);
			linkNode.AppendChild(firstNode);
			bSuccess = bSuccess ? m_First.WriteXML(firstNode) : bSuccess;

			XmlNode secondNode = linkInfoListNode.OwnerDocument.CreateNode(XmlNodeType.Element, "Second", null);
			linkNode.AppendChild(secondNode);
			bSuccess = bSuccess ? m_Second.WriteXML(secondNode) : bSuccess;

			XmlNode obstacleNode = linkInfoListNode.OwnerDocument.CreateNode(XmlNodeType.Element, "LinkObstacleList", null);
			linkNode.AppendChild(obstacleNode);
			bSuccess = bSuccess ? m_ObstacleList.WriteXML(obstacleNode) : bSuccess;

			return bSuccess;
		}
	}
}
