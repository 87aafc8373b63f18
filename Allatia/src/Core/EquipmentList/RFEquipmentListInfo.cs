/*
 * Stores the paths of the equipment library files as XML settings and turns them into parsed lists
 * on demand. The constructor sets m_XMLName and m_XMLWriteOrder, which name only the five path
 * properties, so the lists themselves are not written. Each list property builds a new library
 * from its path on every get, so each read goes back to disk and can show message boxes, since all
 * four loaders pass bReportError as true. Callers should keep a result rather than reading a list
 * property repeatedly.
 */
using System.Collections.Generic;

namespace ALLATIA.Core.EquipmentList
{
    /// <summary>
    /// This class represents the RF Equipment List batch parameters.
    /// </summary>
    public class RFEquipmentListInfo : ALLATIABaseObject
    {
        // Private data:
        private string _BaseHubLinkTxEquipmentListFile = "";
        private string _BaseHubLinkRxEquipmentListFile = "";
        private string _RemoteRxEquipmentListFile = "";
        private string _TxLineWaveguideListFile = "";
        private string _AntennaPatternLibraryFile = "";
        private List<TransmitterData> _TransmitterList = new List<TransmitterData>();
        private List<ReceiverData> _ReceiverList = new List<ReceiverData>();

        // Properties:
        #region Properties
        public string BaseHubLinkTxEquipmentListFile { get { return _BaseHubLinkTxEquipmentListFile; } set { _BaseHubLinkTxEquipmentListFile = value; } }
        public string BaseHubLinkRxEquipmentListFile { get { return _BaseHubLinkRxEquipmentListFile; } set { _BaseHubLinkRxEquipmentListFile = value; } }
        public string RemoteRxEquipmentListFile { get { return _RemoteRxEquipmentListFile; } set { _RemoteRxEquipmentListFile = value; } }
        public string TxLineWaveguideListFile { get { return _TxLineWaveguideListFile; } set { _TxLineWaveguideListFile = value; } }
        public string AntennaPatternLibraryFile { get { return _AntennaPatternLibraryFile; } set { _AntennaPatternLibraryFile = value; } }
        /// <summary>
        /// ReceiverList below reads from BaseHubLinkRxEquipmentListFile.
        /// </summary>
        public List<TransmitterData> TransmitterList { get { return LoadTxData(); } }
        public List<ReceiverData> ReceiverList { get { return LoadRxData(); } }
        public List<AntennaData> AntennaList { get { return LoadAntennaData(); } }
        /// <summary>
        /// Keyed by the trimmed line type name, so lookups must match that name exactly.
        /// </summary>
        public Dictionary<string, TransmissionLineData> TransmissionLineList { get { return LoadTransmissionLineData(); } }
        #endregion

        // Constructor(s):
        #region RFEL Methods
        public RFEquipmentListInfo()
        {
            m_XMLName = "RFEquipmentList";
            m_XMLWriteOrder = new string[]
            {
                "BaseHubLinkTxEquipmentListFile", 
                "BaseHubLinkRxEquipmentListFile",
                "RemoteRxEquipmentListFile", 
                "TxLineWaveguideListFile", 
                "AntennaPatternLibraryFile"
            };
        }

        // Called by the Properties:
        private List<TransmitterData> LoadTxData()
        {
            // A null path throws at Trim inside the library constructor; the setters accept null
            // without a check.
            TxLibrary txLibrary = new TxLibrary(_BaseHubLinkTxEquipmentListFile, true);
            return txLibrary.List;
        }

        // Called by the Properties:
        private List<ReceiverData> LoadRxData()
        {
            RxLibrary rxLibrary = new RxLibrary(_BaseHubLinkRxEquipmentListFile, true);
            return rxLibrary.List;
        }

        // Called by the Properties:
        private List<AntennaData> LoadAntennaData()
        {
            AntennaLibrary antennaLibrary = new AntennaLibrary(_AntennaPatternLibraryFile, true);
            return antennaLibrary.AntennaEntries;
        }

        // Called by the Properties:
        private Dictionary<string, TransmissionLineData> LoadTransmissionLineData()
        {
            // The returned dictionary belongs to a library built for this call only, so changes to
            // it are not seen by a later get.
            TransmissionLineLibrary transmissionLineList = new TransmissionLineLibrary(_TxLineWaveguideListFile, true);
            return transmissionLineList.List;
        }
        #endregion
    }
}
