/*
 * Fingerprints the inputs of a point-to-point link run so a later run can tell whether cached
 * files still match. A link is hashed by serialising it alone to XML. The hash is stored in
 * link.crc under BaseDirectory and read back with 0 meaning none. Terrain inputs are hashed as a
 * list of parts and joined into one string. A directory's run files are hashed in a fixed pattern
 * order and compared entry by entry.
 */
using ALLATIA.Core.FileIO.Export.Remcom;
using ALLATIA.Core.Link;
using ALLATIA.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    public class LinkManager : RayManager
    {
        /// <summary>
        /// Uses the base-directory constructor, so no folders are created here and BaseDirectory
        /// must already exist before link.crc is written.
        /// </summary>
        internal LinkManager(string where) : base(where) { }

        public uint GetCRCSValforLink(LinkInfo focusLink)
        {
            // Wrapping the link in a one-item list reuses the list's XML writer, so the CRC covers
            // exactly what that serialisation contains.
            LinkInfoList list = new LinkInfoList(){focusLink};

            return ALLATIA.Util.CRC_32.getCRCforString(list.WriteXML());
        }


        /// <summary>
        /// Returns 0 both when link.crc is missing and when its text is not a valid unsigned
        /// number, so 0 reads as no saved value.
        /// </summary>
        public uint GetCRCSValfromLinkfile()
        {
            string crcFileName = BaseDirectory + "\\link.crc";
            if (!File.Exists(crcFileName))
                return 0;

            string crcString = File.ReadAllText(crcFileName);
            uint crc;
            if (uint.TryParse(crcString, out crc))
            {
                return crc;
            }
            return 0;
        }

        public void SaveCRCStringforLink(LinkInfo focusLink)
        {
            string crcFileName = BaseDirectory + "\\link.crc";
            uint crc = GetCRCSValforLink(focusLink);
            File.WriteAllText(crcFileName, crc.ToString());
        }

        public List<uint> getCRCListforTerrain(EllipseManager em, int maxTriangleNo, double minCellmeter, double extraBoundaryKM)
        {
            // Five parts in fixed order: region fingerprint, the two sizing settings and boundary
            // margin as raw hash codes cast to uint, then the projection's JSON CRC.
            return new List<uint>(){
                ALLATIA.Util.CRC_32.getCRCforString(em.toCRCString()),
                (uint)maxTriangleNo.GetHashCode(),
                (uint)minCellmeter.GetHashCode(),
                (uint)extraBoundaryKM.GetHashCode(),
                ALLATIA.Util.CRC_32.getCRCforString(em.TheProjection.Json)
            };
        }

        /// <summary>
        /// Joins the parts' decimal values with no separator; only equality of the whole string is
        /// meaningful.
        /// </summary>
        public string GetCRCStringForTerrainCreate(EllipseManager em, int maxTriangleNo, double minCellmeter, double extraBoundaryKM)
        {
            List<uint> crcList = getCRCListforTerrain(em, maxTriangleNo, minCellmeter, extraBoundaryKM);
            StringBuilder sb = new StringBuilder();
            foreach (uint crcVal in crcList)
            {
                sb.Append(crcVal.ToString());
            }
            return sb.ToString();
        }
        /// <summary>
        /// Each entry is a file's CRC followed by its lower-cased full path, grouped by pattern in
        /// the order listed, so renames, content changes and added files all alter the list.
        /// </summary>
        public static List<string> getCRCStringForLinkDir(string dirName)
        {
            List<string> crcList = new List<string>();
            string[] theFiles;
            string[] patterns = new string[] { "*.txt", "*.crc", "*.uan", "*.city", "*.ter" };
            foreach (string pattern in patterns)
            {
                theFiles = Directory.GetFiles(dirName, pattern);
                foreach (string fileName in theFiles)
                {
                    string val = ALLATIA.Util.CRC_32.getCRCforFile(fileName).ToString();
                    crcList.Add(val + fileName.ToLower());
                }
            }
            return crcList;
        }

        /// <summary>
        /// Order-sensitive, element-by-element comparison; two empty lists match.
        /// </summary>
        public static bool DoFileListsMatch(List<string> oldL, List<string> newL)
        {
            if (oldL.Count != newL.Count)
                return false;

            for (int i = 0; i < oldL.Count; i++)
            {
                if (oldL[i] != newL[i])
                    return false;
            }
            return true;
        }
    }
}
