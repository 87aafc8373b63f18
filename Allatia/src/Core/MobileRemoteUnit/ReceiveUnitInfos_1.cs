/*
 * Holds the receive-side settings of a mobile remote unit and a selectable list of them, saved to
 * and loaded from XML. In ReceiveUnitInfo, setters mark ObjectState as Updated, except Name's
 * setter and the pattern-file setter while XML is being read. Several properties behave
 * differently while the base class's ReadingXML or WritingXML flag is set: the pattern file path
 * skips tokenizing, two gain values shift by 2.15 between their stored and XML forms, and a noise
 * figure read from XML is sanitized. ReceiveUnitInfos writes the units into a "ReceiveUnits"
 * element whose first attribute carries the 1-based selected index, and rebuilds both the list and
 * the selection from that element.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ALLATIA.Core.FileIO.XML;
using System.Linq;

namespace ALLATIA.Core.MobileRemoteUnit
{
    public class ReceiveUnitInfo : ALLATIABaseObject
    {
        public ReceiveUnitInfo()
        {
        }

        public string CoPolarizedAntennaPatternFile
        {
            get
            {
                // During XML reading or writing, the stored string passes through untouched, so
                // files keep the form they were written in; any other caller gets the path back
                // through PathTokenizer.UntokenizePath.
                if (ReadingXML || WritingXML) return _CoPolarizedAntennaPatternFile;
                return ALLATIA.Util.PathTokenizer.UntokenizePath(_CoPolarizedAntennaPatternFile, false);
            }
            set
            {
                // Values arriving from XML are stored exactly as given and leave ObjectState
                // unchanged; any other assignment is converted by
                // PathTokenizer.TokenizedPathInstall before storing and marks the object Updated.
                if (ReadingXML || WritingXML)
                {
                    _CoPolarizedAntennaPatternFile = value;
                    return;
                }
                _CoPolarizedAntennaPatternFile = ALLATIA.Util.PathTokenizer.TokenizedPathInstall(value);
                ObjectState = ObjectStateType.Updated;
            }
        }

        /// <summary>
        /// Name's setter is the only one here that never changes ObjectState, so renaming a unit
        /// does not flag it as Updated.
        /// </summary>
        private string _Name = "";
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _CoPolarizedAntennaPatternFile = "";

        private uint _ReceiveFilterFileCode = 0;
        public uint ReceiveFilterFileCode
        {
            get { return this._ReceiveFilterFileCode; }
            set
            {
                this._ReceiveFilterFileCode = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double _AntennaHeight = 2;
        public double AntennaHeight
        {
            get { return _AntennaHeight; }
            set
            {
                _AntennaHeight = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double _MaxRemoteTxERP = 0;
        public double MaxRemoteTxERP
        {
            get { return _MaxRemoteTxERP; }
            set
            {
                _MaxRemoteTxERP = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double _MinRemoteTxERP = 0;
        public double MinRemoteTxERP
        {
            get { return _MinRemoteTxERP; }
            set
            {
                _MinRemoteTxERP = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double _CoPolarizedGain = 0;
        public double CoPolarizedGain
        {
            get
            {
                // The stored value sits 2.15 above the XML value: writing subtracts the offset
                // here and reading adds it in the setter, so a file value of 3 is held as 5.15 and
                // written back as 3.
                double dB = _CoPolarizedGain;
                if (WritingXML) dB -= 2.15;
                return dB;
            }
            set
            {
                _CoPolarizedGain = value;
                // Only XML reads apply the offset; a value set from code is stored as given, so
                // setting 5 in code and then saving writes 2.85.
                if (ReadingXML)
                {
                     _CoPolarizedGain += 2.15;
                }
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double _CrossPolarizedRejection = 0;
        public double CrossPolarizedRejection
        {
            get
            {
                // Uses the same 2.15 offset as CoPolarizedGain, subtracted on write and added on
                // read in the setter.
                double dB = _CrossPolarizedRejection;
                if (WritingXML) dB -= 2.15;
                return dB;
            }
            set
            {
                _CrossPolarizedRejection = value;
                if (ReadingXML)
                {
                    _CrossPolarizedRejection += 2.15;
                }
                ObjectState = ObjectStateType.Updated;
            }
        }

        private AntennaType _CoPolarizedAntennaType = AntennaType.ISOTROPIC;
        public AntennaType CoPolarizedAntennaType
        {
            get { return _CoPolarizedAntennaType; }
            set
            {
                _CoPolarizedAntennaType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private AntennaType _CrossPolarizedAntennaType = AntennaType.ISOTROPIC;
        public AntennaType CrossPolarizedAntennaType
        {
            get { return _CrossPolarizedAntennaType; }
            set
            {
                _CrossPolarizedAntennaType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double _MobileRxCIN_Ratio = 16;
        public double MobileRxCIN_Ratio
        {
            get { return _MobileRxCIN_Ratio; }
            set
            {
                _MobileRxCIN_Ratio = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double _SystemNoiseFigure = 6;
        public double SystemNoiseFigure
        {
            get { return _SystemNoiseFigure; }
            set
            {
                _SystemNoiseFigure = value;
                // A noise figure read from XML that is below 0.1, or is NaN, is replaced by 6
                // through MakeSafeNoise; values set from code are kept as given, and NoiseLevel
                // sanitizes again when it computes.
                if (ReadingXML)
                {
                    _SystemNoiseFigure = MakeSafeNoise(_SystemNoiseFigure);
                }
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double _SimulcastCaptureRatioRange = 10;
        public double SimulcastCaptureRatioRange
        {
            get { return _SimulcastCaptureRatioRange; }
            set
            {
                _SimulcastCaptureRatioRange = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double _RFMin;
        public double RfMin { get { return _RFMin; } set { _RFMin = value; ObjectState = ObjectStateType.Updated; } }

        private double _RFMax;
        public double RfMax { get { return _RFMax; } set { _RFMax = value; ObjectState = ObjectStateType.Updated; } }

        private double _EffNoiseBandwidth = 0.05;
        public double EffNoiseBandwidth
        {
            get { return _EffNoiseBandwidth; }
            set
            {
                _EffNoiseBandwidth = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private bool _UseReceiverTypeDb = false;
        public bool UseReceiverTypeDb
        {
            get { return _UseReceiverTypeDb; }
            set
            {
                _UseReceiverTypeDb = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private bool _UseReceiveFilter = false;
        public bool UseReceiveFilter
        {
            get { return _UseReceiveFilter; }
            set
            {
                _UseReceiveFilter = value;
                ObjectState = ObjectStateType.Updated;
            }
        }
        private string _ReceiverEquipType = "";
        public string ReceiverEquipType
        {
            get { return _ReceiverEquipType; }
            set
            {
                _ReceiverEquipType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        //UI - Auxpsect
        public enum HeightReferenceTypes { TRN_ONLY = 1, TRN_BLDG, AMSL, DAS }
        /// <summary>
        /// The display strings follow the enum's declaration order; because the enum starts at 1, a
        /// member's string sits at its value minus 1, so AMSL (3) maps to index 2.
        /// </summary>
        public static string[] HeightReferenceTypesStrings = { "Terrain Only", "Terrain and Building", "AMSL", "DAS" };

        private HeightReferenceTypes _HeightReferenceType = HeightReferenceTypes.TRN_BLDG;
        public HeightReferenceTypes HeightReferenceType
        {
            get { return _HeightReferenceType; }
            set
            {
                _HeightReferenceType = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double _AdjacentChannelRejection;
        public double AdjacentChannelRejection
        {
            get { return _AdjacentChannelRejection; }
            set
            {
                _AdjacentChannelRejection = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        //Used for -Uphr, not a virtual port.
        private double _TxApcHeadroom = 3;
        public double TxApcHeadroom
        {
            get { return _TxApcHeadroom; }
            set
            {
                _TxApcHeadroom = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        //Noise
        //Virtual Port

        private double _RakeRxGain;
        public double RakeRxGain
        {
            get { return _RakeRxGain; }
            set
            {
                _RakeRxGain = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double _AntCableLosses;
        public double AntennaCableLosses
        {
            get { return _AntCableLosses; }
            set
            {
                _AntCableLosses = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        private double _AntObsLosses;
        public double AntennaObstacleLosses
        {
            get { return _AntObsLosses; }
            set
            {
                _AntObsLosses = value;
                ObjectState = ObjectStateType.Updated;
            }
        }

        //MS5 - Iae.sfactx
        /// <summary>
        /// Mobile Receiver Noise
        /// </summary>
        public double NoiseLevel(bool bUseStandardTemp)
        {
            // kT is subtracted from the linear noise factor: 0 when bUseStandardTemp is true,
            // which keeps the noise figure unchanged, and 1 otherwise.
            double kT = bUseStandardTemp ? 0 : 1;

            // MakeSafeNoise keeps the figure at 0.1 or more, so the linear factor stays above 1
            // and the logarithm's argument stays positive after subtracting 1. Example: a figure
            // of 6 gives 10^0.6 = 3.981; minus 1 is 2.981, which is 4.74 in dB.
            double Fn = 10 * Math.Log10(Math.Pow(10.0, MakeSafeNoise(_SystemNoiseFigure) / 10.0) - kT);
            // Adds the bandwidth in dB and the fixed -113.975 to Fn; with the defaults (bandwidth
            // 0.05, figure 6, standard temperature) this is -13.01 - 113.975 + 6 = -120.99.
            return 10 * Math.Log10(_EffNoiseBandwidth) - 113.975 + Fn;
        }

        /// <summary>
        /// MakeSafeNoise substitutes its fallback for any value below this threshold.
        /// </summary>
        private const double MIN_NOISE = 0.1;
        public double MakeSafeNoise(double noise)
        {
            // Values of 0.1 or more pass through. Anything lower returns 6, the field's default;
            // this includes negative values and NaN, which fails the comparison.
            if (noise >= MIN_NOISE)
            {
                return noise;
            }
            return 6;
        }

        #region ReadWrite XML Settings

        /// <summary>
        /// Read receive unit from XML node.
        /// </summary>
        /// <param name="xmlNode">XML node, name must be ReceiveUnit.</param>
        /// <returns>True is successfully.</returns>
        public override bool ReadXML(XmlNode xmlNode)
        {
            // A null node, or one not named ReceiveUnit, returns false before the base reader runs
            // and leaves every field at its current value.
            if (xmlNode == null || xmlNode.Name != "ReceiveUnit") return false;
            return base.ReadXML(xmlNode);
        }

        /// <summary>
        /// Write receive unit to XML node.
        /// </summary>
        public override bool WriteXML(XmlNode theNode)
        {
            // The element name and the property order are set on base fields before base.WriteXML
            // runs; the array names each of the 25 public properties exactly once.
            m_XMLName = "ReceiveUnit";

            var order = new string[]
            {
                "CoPolarizedAntennaPatternFile",
                "ReceiveFilterFileCode",
                "AntennaHeight",
                "MaxRemoteTxERP",
                "MinRemoteTxERP",
                "CoPolarizedGain",
                "CrossPolarizedRejection",
                "CoPolarizedAntennaType",
                "CrossPolarizedAntennaType",
                "MobileRxCIN_Ratio",
                "SystemNoiseFigure",
                "EffNoiseBandwidth",
                "SimulcastCaptureRatioRange",
                "UseReceiverTypeDb",
                "UseReceiveFilter",
                "ReceiverEquipType",
                "HeightReferenceType",
                "AdjacentChannelRejection",
                //UI - Mskinfo
                "Name",
                //Virtual port
                "TxApcHeadroom",
                "RakeRxGain",
                "RfMin",
                "RfMax",
                "AntennaCableLosses",
                "AntennaObstacleLosses"
            };
            m_XMLWriteOrder = order;

            return base.WriteXML(theNode);
        }

        #endregion ReadWrite XML Settings

        /// <summary>
        /// Values start at 1, so AntennaTypeStrings, which is in the same order, is indexed by
        /// value minus 1: USE_FILE (2) is "Use file" at index 1.
        /// </summary>
        public enum AntennaType { ISOTROPIC = 1, USE_FILE, ADAPTIVE, SECTORIZED }

        public static string[] AntennaTypeStrings = 
            { "Isotropic", "Use file", "Adaptive", "Sectorized" };
       
    }

    /// <summary>
    /// A list of receive units with a selected position: Index and Current track the selection, and
    /// the XML methods save and restore it together with the units.
    /// </summary>
    public class ReceiveUnitInfos : List<ReceiveUnitInfo>
    {
        public ReceiveUnitInfos()
        {
        }

        private int _Index = 0;
        public int Index
        {
            get { return _Index; }
            // Any value not below Count falls back to 0, so on an empty list every assignment
            // yields 0; negative values are stored as given.
            set { _Index = value < Count ? value : 0; }
        }

        public ReceiveUnitInfo Current
        {
            get {
                // Returns null when the index points past the end, which covers an empty list
                // (Index 0, Count 0) and items removed after selection.
                if (_Index > (Count - 1)) { return null; }
                return this[_Index];
            }
        }

        #region ReadWrite XML Settings

        /// <summary>
        /// Read data from XML file.
        /// </summary>
        /// <param name="xmlRcvUnitInfosText">XML document.</param>
        /// <returns>True if successfully.</returns>
        public bool ReadXML(string xmlRcvUnitInfosText)
        {
            // Clears first, so a parse that yields no usable node still leaves the list empty; the
            // node overload then clears again.
            Clear();
            XmlNode xmlNode = XMLHelper.PrepareXML(xmlRcvUnitInfosText);
            return ReadXML(xmlNode);
        }

        /// <summary>
        /// Read data from SysInfo xml node.
        /// </summary>
        /// <param name="xmlNode">XML node.</param>
        /// <returns>True if successfully.</returns>
        public bool ReadXML(XmlNode xmlNode)
        {
            // Returns false for a null node or a root not named ReceiveUnits; when this overload
            // is called directly, the existing units are kept in that case.
            if (xmlNode == null || xmlNode.Name != "ReceiveUnits") return false;
            Clear();
            XmlNodeList AnnoNodeList = xmlNode.ChildNodes;

            // The selected index is read from the first attribute by position, which matches
            // WriteXML appending last_selected_index before size. The value is 1-based, and one
            // that fails to parse leaves 0.
            var indexAttribute = xmlNode.Attributes[0];
            int _curInd = 0;
            int.TryParse(indexAttribute.Value, out _curInd);    // Index before saving file

            // Each child node becomes a unit whether or not its own ReadXML succeeds, so a child
            // with another element name still adds a unit with default settings. The selection is
            // restored only after the loop, so the Index setter checks against the full Count: a
            // stored "3" with five units selects position 2, and with two units it falls back to
            // 0.
            for (int nodeInd = 0; nodeInd < AnnoNodeList.Count; nodeInd++)
            {
                XmlNode rcvUnitNode = AnnoNodeList[nodeInd];
                ReceiveUnitInfo rcvUnit = new ReceiveUnitInfo();
                rcvUnit.ReadXML(rcvUnitNode);
                // Unnamed units are named after their child position, so the third child becomes
                // ReceiveUnit2.
                if (rcvUnit.Name == "") rcvUnit.Name = "ReceiveUnit" + nodeInd.ToString();
                Add(rcvUnit);
            }
            // Set the last index before file saved
            Index = _curInd - 1;
            return true;
        }

        /// <summary>
        /// Write data in xml file
        /// </summary>
        /// <returns>Return XML text of the system info.</returns>
        public string WriteXML()
        {
            // The ReceiveUnits element is created by this document but never appended to it; only
            // its OuterXml string leaves the method.
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "ReceiveUnits", null);

            // Current selected index
            var attIndex = xmlDoc.CreateAttribute("last_selected_index");
            // Written 1-based: Index 0 is saved as "1", and ReadXML subtracts 1 on load.
            attIndex.Value = (_Index + 1).ToString();
            xmlNode.Attributes.Append(attIndex);

            // Total num of receive units
            var attSize = xmlDoc.CreateAttribute("size");
            // size records Count in the file; ReadXML never reads it back and counts child nodes
            // instead.
            attSize.Value = this.Count().ToString();
            xmlNode.Attributes.Append(attSize);

            foreach (var t in this)
            {
                // Each unit writes itself into the ReceiveUnits element through its own WriteXML,
                // in list order, which is the order ReadXML later rebuilds.
                t.WriteXML(xmlNode);
            }
            return xmlNode.OuterXml;
        }

        #endregion ReadWrite XML Settings

    }
}
