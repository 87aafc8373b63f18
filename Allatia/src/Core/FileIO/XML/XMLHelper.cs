/*
 * Parses XML text or a file into a single XmlNode, skipping comments and insignificant whitespace
 * in both cases. PrepareXML returns the first node of a string. PrepareXMLFromFile reads a file as
 * code page 1252 text and returns the first element with the given name. Both return null instead
 * of throwing when the string is empty or when the file or element is missing.
 */
using System.IO;
using System.Xml ;
using System.Text ;

namespace ALLATIA.Core.FileIO.XML
{
	public class XMLHelper
    {
        public static XmlNode PrepareXML(string xmlString)
        {
            if (string.IsNullOrEmpty(xmlString))
            {
                return null;
            }
            StringReader sr = new StringReader(xmlString);
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;

            XmlReader xmlReader = XmlReader.Create(sr, settings);
            xmlReader.Read();

            XmlDocument doc = new XmlDocument();
            // ReadNode builds the node the reader is on, with its whole subtree, owned by this
            // otherwise unused document.
            XmlNode node = doc.ReadNode(xmlReader);
            xmlReader.Close();
            sr.Close();

            return node;
        }

        public static XmlNode PrepareXMLFromFile(string filename, string attribute)
        {
            if (!File.Exists(filename))
            {
                return null;
            }
            // encoding standard ANSI
            Encoding enc = Encoding.GetEncoding(1252);
            StreamReader streamReader = new StreamReader(filename, enc);

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;

            XmlReader xmlReader = XmlReader.Create(streamReader, settings);
            // The attribute parameter is matched as an element name; ReadToFollowing skips ahead
            // to the first such element anywhere in the file.
            bool bV = xmlReader.ReadToFollowing(attribute);
            if (!bV)
            {
                xmlReader.Close();
                streamReader.Close();
                return null;
            }
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.ReadNode(xmlReader);
            xmlReader.Close();
            if (streamReader != null)
            {
                streamReader.Close();
            }

            return node;
        }
    }//XMLHelper
}
