using System.Collections.Generic;
using System.IO;
using System.Linq;
using allatia.mcs;

namespace ALLATIA.Util.BuildingInfo
{
    /// <summary>
    /// One structure of a building (.mcs) file: its building ID, its centre (XPoint longitude,
    /// YPoint latitude, degrees) and the index of the file it came from.
    /// </summary>
    public class McsBasicStructureData
    {
        public int buildingId;
        public double XPoint;
        public double YPoint;
        public int SourceIndex;
    }

    /// <summary>
    /// The building IDs of all .mcs files of a folder. The files are read on the first use of
    /// MCSStructureElements; CurrentFilename and FilesLeftToRead tell another thread how far it is.
    /// </summary>
    public class McsBuildingIds
    {
        private readonly string[] m_Files;
        private readonly string[] m_Headers;
        private List<McsBasicStructureData> m_Elements;
        private volatile string m_CurrentFilename = "";
        private volatile int m_FilesLeftToRead;

        public McsBuildingIds(string buildingDir)
        {
            m_Files = Directory.GetFiles(buildingDir).Where(f => f.ToLower().EndsWith(".mcs")).ToArray();
            m_Headers = new string[m_Files.Length];
            m_FilesLeftToRead = m_Files.Length;
        }

        public string CurrentFilename { get { return m_CurrentFilename; } }

        public int FilesLeftToRead { get { return m_FilesLeftToRead; } }

        public List<McsBasicStructureData> MCSStructureElements
        {
            get
            {
                if (m_Elements != null) return m_Elements;
                var elements = new List<McsBasicStructureData>();
                for (int i = 0; i < m_Files.Length; i++)
                {
                    m_CurrentFilename = m_Files[i];
                    Mcs mcs = new Mcs(m_Files[i]);
                    m_Headers[i] = string.Join("\n", File.ReadLines(m_Files[i]).TakeWhile(l => !l.TrimStart().ToUpperInvariant().StartsWith("STRUCTURE")));
                    foreach (Structure st in mcs)
                    {
                        double x = st.Average(p => p.x), y = st.Average(p => p.y), lat = 0, lng = 0;
                        mcs.header.projection.xy2LatDLngD(x, y, ref lat, ref lng);
                        elements.Add(new McsBasicStructureData { buildingId = st.buildingId, XPoint = lng, YPoint = lat, SourceIndex = i });
                    }
                    m_FilesLeftToRead = m_Files.Length - i - 1;
                }
                m_Elements = elements;
                return m_Elements;
            }
        }

        /// <summary>The header lines (those before the first structure) of the file at index.</summary>
        public string GetHeaderForFile(int index)
        {
            return m_Headers[index];
        }
    }
}
