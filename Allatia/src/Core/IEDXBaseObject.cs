/*
 * Contract for reading an object from an XmlNode, updating a node and producing XML text.
 */
using System;
using System.Xml;

namespace ALLATIA.Core
{
    public interface IEDXBaseObject
    {
        bool ReadXML(XmlNode node);
        bool UpdateXML(XmlNode node);
        String WriteXML();
    }
}
