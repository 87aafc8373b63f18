/*
 * Holds the settings of a Monte Carlo simulation along with five per-mobile entries, and moves
 * them to and from XML. Every property setter also marks the object Updated through ObjectState.
 * ReadXML, UpdateXML and WriteXML first run the base method on this object and then call the same
 * method on each of the five Mobil entries in turn. Once a step returns false, the remaining
 * entries are skipped and false is returned.
 */
using System.Collections.Generic;
using System.Xml;

namespace ALLATIA.Core.MonteCarlo
{
    /// <summary>
    /// Common base for the Monte Carlo settings. It adds nothing to ALLATIABaseObject.
    /// </summary>
    public class MonteCarloInfoBase : ALLATIABaseObject
    {
        public MonteCarloInfoBase()
        {

        }
    }

    public class MonteCarloInfo : MonteCarloInfoBase
    {
        /// <summary>
        /// The fixed number of Mobil entries; the constructor and all three XML methods loop over
        /// exactly this many.
        /// </summary>
        private const int NUM_MOBILES = 5;

        private int _SimulationMode;
        public int fSimulationMode {
            get { return _SimulationMode; }
            set { _SimulationMode = value; ObjectState = ObjectStateType.Updated; }
        }

        private int _NumIterations;			// Number of iterations of the Monte Carlo simulation
        public int NumberOfIterations
        {
            get { return _NumIterations; }
            set { _NumIterations = value; ObjectState = ObjectStateType.Updated; }
        }

        private int _TargetNumberOfMobiles;
        public int TargetNumberOfMobiles
        {
            get { return _TargetNumberOfMobiles; }
            set { _TargetNumberOfMobiles = value; ObjectState = ObjectStateType.Updated; }
        }

        private double _BlockedConnPercent;	// Percent limit for number of Blocked Connenctions
        public double BlockedConnPercent
        {
            get { return _BlockedConnPercent; }
            set { _BlockedConnPercent = value; ObjectState = ObjectStateType.Updated; }
        }

        private double _DroppedPercent;		// Percent limit for number of Dropped Connenctions
        public double DroppedPercent
        {
            get { return _DroppedPercent; }
            set { _DroppedPercent = value; ObjectState = ObjectStateType.Updated; }
        }

        private double _MinSectorLoadingPercent;
        public double MinSectorLoadingPercent
        {
            get { return _MinSectorLoadingPercent; }
            set { _MinSectorLoadingPercent = value; ObjectState = ObjectStateType.Updated; }
        }

        // This entry will be used as the prefix for Tx Groups created during Monte Carlo Simulation.
        private string _GroupId;
        public string GroupIdentifier
        {
            get { return _GroupId; }
            set { _GroupId = value; ObjectState = ObjectStateType.Updated; }
        }

        // Used as the starting point to generate Mobiles at random locations
        private int _Seed;
        public int Seed
        {
            get { return _Seed; }
            set { _Seed = value; ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// One entry of the mobile mix; its setters mark this entry as Updated, not the
        /// MonteCarloInfo that owns it.
        /// </summary>
        public class Mobil : ALLATIABaseObject
        {
            private bool _UseMobile;
            public bool UseMobile
            {
                get { return _UseMobile; }
                set { _UseMobile = value; ObjectState = ObjectStateType.Updated; }
            }

            private double _PercentTotal;
            public double PercentTotal
            {
                get { return _PercentTotal; }
                set { _PercentTotal = value; ObjectState = ObjectStateType.Updated; }
            }

            public Mobil()
            {
                // This is the same XML name that WriteXML gives the owner.
                m_XMLName = "MonteCarloInfo";
            }
        }

        private Mobil[] _MobileInfo = new Mobil[NUM_MOBILES];

        /// <summary>
        /// Replacing the array marks the owner Updated. The XML methods index NUM_MOBILES entries,
        /// so a replacement array must hold at least that many non-null Mobil objects.
        /// </summary>
        public Mobil[] MobileInfo
        {
            get { return _MobileInfo; }
            set { _MobileInfo = value; ObjectState = ObjectStateType.Updated; }
        }

        /// <summary>
        /// The new name is set through GroupIdentifier, so a matching rename also marks the object
        /// Updated; a name that is not in the map is left unchanged.
        /// </summary>
        public void RenameTxGroupName(Dictionary<string, string> renamedGroupsMap)
        {
            // A never-set (null) _GroupId has nothing to rename.
            if (_GroupId != null && renamedGroupsMap.ContainsKey(_GroupId))
            {
                GroupIdentifier = renamedGroupsMap[_GroupId];
            }
        }

        /// <summary>
        /// Fills every slot, so the XML methods never meet a null entry in a newly built object.
        /// </summary>
        public MonteCarloInfo()
        {
            for (int j = 0; j < NUM_MOBILES; j++)
            {
                _MobileInfo[j] = new Mobil();
            }
        }

        public bool ReadXML(XmlNode node)
        {
            bool result = base.ReadXML(node);

            for (int i = 0; i < NUM_MOBILES; i++)
            {
                // Entry i reads child node i of the same node; after the first false, the
                // conditional keeps false without calling ReadXML for the remaining entries.
                result = result ? _MobileInfo[i].ReadXML(node.ChildNodes[i]) : result;
            }

            return result;
        }

        public bool UpdateXML(XmlNode node)
        {
            bool result = base.UpdateXML(node);

            for (int i = 0; i < NUM_MOBILES; i++)
            {
                result = result ? _MobileInfo[i].UpdateXML(node.ChildNodes[i]) : result;
            }

            return result;
        }

        public bool WriteXML(XmlNode node)
        {
            // The name and the write order are set before base.WriteXML runs; the order lists the
            // eight settings properties by name.
            m_XMLName = "MonteCarloInfo";

            string[] tmpWriteOrder = { "fSimulationMode", "NumberOfIterations", "TargetNumberOfMobiles", "BlockedConnPercent", "DroppedPercent", "MinSectorLoadingPercent", "GroupIdentifier", "Seed" };
            m_XMLWriteOrder = tmpWriteOrder;

            bool result = base.WriteXML(node);

            for (int i = 0; i < NUM_MOBILES; i++)
            {
                // Unlike ReadXML and UpdateXML, every entry writes into the first child of node
                // rather than into child i.
                result = result ? _MobileInfo[i].WriteXML(node.FirstChild) : result;
            }

            return result;
        }
    }
}
