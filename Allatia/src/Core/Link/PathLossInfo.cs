/*
 * Holds the computed loss and signal figures for one path, together with a list of per-obstruction
 * entries. It has plain setters with no change tracking and no XML methods. Callers fill the
 * obstruction list through ClutterPathLossData, which hands out the live list, and
 * NumberOfObstacles reports its size.
 */
using System.Collections.Generic;


namespace ALLATIA.Core.Link
{
    public class PathLossInfo
    {
        public static readonly int MAX_NO_OF_OBSTRUCTIONS = 11;

        /// <summary>
        /// A struct, so adding it to a list or assigning it copies its three values.
        /// </summary>
        public struct ClutterPathInfo
        {
            public double obstructionDistance;
            public double obstructionHeight;
            public double obstructionLoss;
        }

        private double _ClutterLoss = 0;
        private double _ExcessPathLoss = 0;
        private double _AtmAbsLoss = 0;
        private double _NetTxErp = 0;
        private double _RxSignalLevel = 0;
        private double _DataRate = 0;
        private string _AmodLabel = "";
        private double _FresnelZoneClearance = 0;
        private double _RequiredCIN = 0;

        /// <summary>
        /// The field initializer creates the list before any constructor body runs, so Reset can
        /// call Clear on it from every constructor.
        /// </summary>
        List<ClutterPathInfo> _ClutterPathInfo = new List<ClutterPathInfo>();

        public double ClutterLoss
        {
            get { return _ClutterLoss; }
            set { _ClutterLoss = value; }
        }

        public double ExcessPathLoss
        {
            get { return _ExcessPathLoss; }
            set { _ExcessPathLoss = value; }
        }

        public double AtmosphericLoss
        {
            get { return _AtmAbsLoss; }
            set { _AtmAbsLoss = value; }
        }

        public double NetTxERP
        {
            get { return _NetTxErp; }
            set { _NetTxErp = value; }
        }

        public double RxSignalLevel
        {
            get { return _RxSignalLevel; }
            set { _RxSignalLevel = value; }
        }

        public double DataRate
        {
            get { return _DataRate; }
            set { _DataRate = value; }
        }

        public string AmodLabel
        {
            get { return _AmodLabel; }
            set { _AmodLabel = value; }
        }

        public double FresnelZoneClearance
        {
            get { return _FresnelZoneClearance; }
            set { _FresnelZoneClearance = value; }
        }
        
        public double RequiredCIN
        {
            get { return _RequiredCIN; }
            set { _RequiredCIN = value; }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy, so additions through it change
        /// NumberOfObstacles.
        /// </summary>
        public List<ClutterPathInfo> ClutterPathLossData
        {
            get{ return _ClutterPathInfo; }
        }

        public int NumberOfObstacles
        {
            get{ return _ClutterPathInfo.Count; }
        }

        /// <summary>
        /// Reset here only empties the new, already empty obstruction list; the scalar fields keep
        /// their initial 0 and "".
        /// </summary>
        public PathLossInfo()
        {
            Reset();
        }

        public PathLossInfo(double clutterLoss, double excessPathLoss, double atmLoss, double netTxERP,
                             double rxSignalLevel, double dataRate, string amodLabel,
                             double fresnelZoneClearance, double requiredCIN)
        {
            _ClutterLoss = clutterLoss;
            _ExcessPathLoss = excessPathLoss;
            _AtmAbsLoss = atmLoss;
            _NetTxErp = netTxERP;
            _RxSignalLevel = rxSignalLevel;
            _DataRate = dataRate;
            _AmodLabel = amodLabel;
            _FresnelZoneClearance = fresnelZoneClearance;
            _RequiredCIN = requiredCIN;
            // Reset clears only the obstruction list, so the values just assigned survive and the
            // object starts with no obstructions.
            Reset();
        }

        public void Reset()
        {
            _ClutterPathInfo.Clear();
        }

        /// <summary>
        /// Copies every scalar field, then each obstruction entry. Because entries are structs, the
        /// new list holds independent copies, so replacing entries in one object's list leaves the
        /// other's unchanged.
        /// </summary>
        public PathLossInfo(PathLossInfo pathLossInfo)
        {
            _ClutterLoss = pathLossInfo._ClutterLoss;
            _ExcessPathLoss = pathLossInfo._ExcessPathLoss;
            _AtmAbsLoss = pathLossInfo._AtmAbsLoss;
            _NetTxErp = pathLossInfo._NetTxErp;
            _RxSignalLevel = pathLossInfo._RxSignalLevel;
            _DataRate = pathLossInfo._DataRate;
            _AmodLabel = pathLossInfo._AmodLabel;
            _FresnelZoneClearance = pathLossInfo._FresnelZoneClearance;
            _RequiredCIN = pathLossInfo._RequiredCIN;
            Reset();

            foreach (ClutterPathInfo clutterPathInfo in pathLossInfo._ClutterPathInfo)
            {
                ClutterPathInfo newClutterPathInfo = clutterPathInfo;
                _ClutterPathInfo.Add(newClutterPathInfo);
            }
        }

    }
}
