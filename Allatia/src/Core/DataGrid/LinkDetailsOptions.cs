using System.Xml;

namespace ALLATIA.Core.DataGrid
{
    public class LinkDetailsOptions : DataGridOptions
    { 
        #region Props and Globals
        // Globals:
        private string _Direction = "Both";

        // Props:
        public string Direction { get { return _Direction; } set { _Direction = value; ObjectState = ALLATIABaseObject.ObjectStateType.Updated; } }
        #endregion

        #region Methods

        // Note the really wierd way the node needs to be read here!!
        public bool ReadXML(XmlNode node)
        {
            // The base-object pass reads this class's own members from the node itself; the grid
            // options are then read from its first child, so the order of the two calls matters.
            bool bReturn = ((ALLATIABaseObject)this).ReadXML(node);

            // The grid options are read only when the first pass succeeded.
            bReturn = bReturn ? base.ReadXML(node.FirstChild) : bReturn;
            
            return bReturn;
        }


        // Note the really wierd way the node needs to be read here!!
        public bool WriteXML(XmlNode node)
        {
            // Have to use names res and comment here, because if not overridden will read baseobject members
            this.m_XMLName = "LinkDetailsOptions";
            // This list must name every member this class writes; without it the base pass writes
            // only the base object members.
            this.m_XMLWriteOrder = new string[]
            {
                "Direction",
            };

            bool bReturn = ((ALLATIABaseObject)this).WriteXML(node);

            // The base pass appends a child node, and the grid options are written into that newly
            // added last child, mirroring the read.
            bReturn = bReturn ? base.WriteXML(node.LastChild) : bReturn;

            return bReturn;
        }
        #endregion
    }
}
