/*
 * Unwraps an XML web response whose first child node carries a second XML document as text, and
 * maps a cached building's quick-study display setting to a study type.
 */
using System.Xml;

namespace ALLATIA.ZalraRix
{
    using ALLATIA.Core.FileIO.XML;

    internal class Module1
    {
        internal static XmlNode ReadXMLWebResponse(string xmlText)
        {
            XmlNodeList mylist;
            XmlNode root2;
            root2 = XMLHelper.PrepareXML(xmlText);
            if (root2 == null)
            {
                return null;
            }
            mylist = root2.ChildNodes;
            if (mylist == null || mylist.Count == 0)
            {
                return null;
            }
            // The value of the first child node is parsed again as XML, and any further child
            // nodes are ignored.
            return XMLHelper.PrepareXML(mylist[0].Value);
        }

        internal static unsafe NetWrapper4MDL.QSTUDYTYPES GetQuickStudyType(NetWrapper4MDL* wrapper, int buildingId)
        {
            NetWrapper4MDL.QSTUDYTYPES result;
            StudyRun studyRun2;
            studyRun2 = MDLCache.mdlDict[buildingId].mdl.studyData.studyRun;
            result = NetWrapper4MDL.QSTUDYTYPES.None;
            // Only 1 (WiFi) and 2 (Fire) are mapped, so any other value, such as 0 or 3, returns
            // None.
            if (studyRun2.DisplayQuickStudy == 1)
            {
                result = NetWrapper4MDL.QSTUDYTYPES.WiFi;
            }
            else if (studyRun2.DisplayQuickStudy == 2)
            {
                result = NetWrapper4MDL.QSTUDYTYPES.Fire;
            }
            return result;
        }
    }
}
