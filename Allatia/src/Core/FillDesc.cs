/*
 * Holds a fill description, a color plus a hatch style, and persists it to XML. StyleTypeStrings
 * and StyleType must stay in the same order, because writing indexes the strings by enum value and
 * reading turns a matched string into the enum name. Setting either property marks the object
 * updated.
 */
using System;
using System.Drawing ;
using System.Xml ;

namespace ALLATIA.Core
{
    public class FillDesc : ALLATIABaseObject
    {
        public static string[] StyleTypeStrings = {   "solid", "horizontal", "vertical" ,
                                                  "forward slash diagonal", "back slash diagonal",
                                                  "cross", "diagonal cross"     } ;
        public enum StyleType
        {   SOLID = 0, HORIZONTAL, VERTICAL ,
            FORWARD_SLASH_DIAGONAL, BACK_SLASH_DIAGONAL ,
            CROSS, DIAGONAL_CROSS           }

		private Color _Color = new Color() ;
		private StyleType _Style ;


        #region properties
        public Color Color
		{
            get { return _Color; }
            set 
            {
                _Color = value; 
                ObjectState = ObjectStateType.Updated; 
            }
		}

        public StyleType Style
        {
            get { return _Style; }
            set 
            {
                _Style = value; 
                ObjectState = ObjectStateType.Updated; 
            }
        }

        #endregion

        #region file I/O

		public override bool	ReadXML( XmlNode node )
		{
			bool	bV = false ;
			try
			{
				// Assumes fill_style is the first attribute of the first child, which is the
				// layout WriteXML produces under its nodeName element.
				string buf = node.ChildNodes[0].Attributes[0].Value.ToString() ;
				for (int i=0 ; i<StyleTypeStrings.Length ; i++)
				{
					if ( StyleTypeStrings[i] == buf )
					{
						// Example: "back slash diagonal" becomes BACK_SLASH_DIAGONAL. An unmatched
						// style leaves bV false, so the color is never read.
						string	strStyleType = buf.Replace( ' ', '_' ).ToUpper() ;

						Style = (StyleType) Enum.Parse( typeof( StyleType ), strStyleType ) ;
						bV = true ;
						break ;
					}
				}
				if ( bV )
				{
					bV = _Color.ReadXML( node.LastChild );
				}
			}
			catch( Exception ) 
			{
				return false;
			}

			return bV;

		}

		public virtual bool WriteXML( XmlNode node, string nodeName )
		{
			m_XMLName = "FillDesc";

			XmlDocument doc = node.OwnerDocument ;
			XmlNode cpNode = doc.CreateNode( XmlNodeType.Element, nodeName, null );
			node.AppendChild( cpNode ) ;

			XmlDocument doc1 = cpNode.OwnerDocument ;
			// The result nests a FillDesc element carrying fill_style inside the nodeName element.
			// The color is then written into that FillDesc element, which is cpNode's first child.
			XmlNode cp = doc1.CreateNode(XmlNodeType.Element , m_XMLName , null);

			XmlDocument xDoc1 = cp.OwnerDocument ;
			XmlAttribute xAttr1 = xDoc1.CreateAttribute("fill_style");
			xAttr1.Value = StyleTypeStrings[ (int) _Style ];
			cp.Attributes.Append(xAttr1);

			cpNode.AppendChild( cp ) ;

			return _Color.WriteXML( cpNode.FirstChild, "" );
		}
        #endregion
    }//FillDesc
}
