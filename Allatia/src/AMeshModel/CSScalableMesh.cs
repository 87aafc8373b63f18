/*
 * Holds adjustable mesh settings as public fields with defaults, and can deep-copy them through an
 * XML round trip. Two small internal records pair an integer id with an overload figure, or with a
 * load count and a hop number.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using AMeshModel;

namespace AMeshModel
{
    public class ScalableMeshData 
    {
        internal ScalableMeshData()
        {

        }

        /// <summary>
        /// Deep copy by serializing into a memory stream and reading it back, so only what
        /// XmlSerializer writes, the public fields here, reaches the copy.
        /// </summary>
        internal ScalableMeshData CloneScalableMeshData()
        {
            ScalableMeshData retVal;
            XmlSerializer s = new XmlSerializer(typeof(ScalableMeshData));
            Stream st = new MemoryStream();
            using (st)
            {

                s.Serialize(st, this);
                // Rewinding is required, since after Serialize the position sits at the end and
                // Deserialize would find nothing to read.
                st.Seek(0, System.IO.SeekOrigin.Begin);
                retVal = (ScalableMeshData)s.Deserialize(st);

            }
            return retVal;
        }

        /// <summary>
        /// Settings come in numbered pairs: a hop count and a distance in kilometres.
        /// </summary>
        public int hop_1 = 6;
        public double hopDistanceKM_1 = 0.3D;
        public int hop_2 = 10;
        public double hopDistanceKM_2 = 1.0;
        public double serviceRange = 0.60; //km

        public int maxTracking = 3;
        public int hopLag = 2;
        public int routerLoading = 800;
        public int overbookingPC = 10;
        public bool performLeveling = true;
        public int LevelingSteps = 10;


        public bool useLocking = true;

        public bool syncDetatchedToClosestTx = false;
        public bool lockDownstreamMeters = false;
    }
    internal class RouterLoading
    {
        internal RouterLoading(int _txid, double _overLoad)
        {
            txid = _txid;
            overload = _overLoad;
        }
        internal int txid;
        internal double overload;
    }

    internal class TxLoading
    {
        internal TxLoading(int _txid, int _Load, int _hop)
        {
            txid = _txid;  load = _Load; hop = _hop;

        }

        /// <summary>
        /// Without a hop argument, hop defaults to 0.
        /// </summary>
        internal TxLoading(int _txid, int _Load)
        {
            txid = _txid; load = _Load; hop = 0;
        }

        /// <summary>
        /// Adds one to load per call.
        /// </summary>
        internal void bump()
        {
            load++;
        }

        internal int txid;
        internal int hop;
        internal int load;
    }

}
