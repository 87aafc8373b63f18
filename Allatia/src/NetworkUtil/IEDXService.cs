using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Linq;

namespace ALLATIA.NetworkUtil
{
    // The contract and data types of the update service reference (ALLATIAServiceClient is its proxy).
    namespace ALLATIAService
    {
        [ServiceContract]
        public interface IEDXService
        {
            [OperationContract]
            UpdateResponse UpdateAvailableForArchitecture(short serial, ALLATIAProduct product, bool is64Bit, Version version, XElement manifest);

            [OperationContract]
            Stream DownloadUpdateForArchitecture(short serial, ALLATIAProduct product, bool is64Bit, Version version, XElement manifest);

            [OperationContract]
            NewsResponse CheckForNews(short serial, ALLATIAProduct product, bool is64Bit, Version version, XElement xmlString);
        }

        /// <summary>
        /// The server's answer to an update check: UpdateMessage is plain text or a root with Notes
        /// and Url children (see MainWindow).
        /// </summary>
        [DataContract]
        public class UpdateResponse
        {
            [DataMember]
            public bool IsUpdateAvailable { get; set; }

            [DataMember]
            public string UpdateMessage { get; set; }
        }

        /// <summary>
        /// The server's news: XmlString holds LogInfo with the dialog Size and the messages under Types.
        /// </summary>
        [DataContract]
        public class NewsResponse
        {
            [DataMember]
            public bool NewsAvailable { get; set; }

            [DataMember]
            public XElement XmlString { get; set; }
        }

        [DataContract]
        public class Version
        {
            [DataMember]
            public int Major { get; set; }

            [DataMember]
            public int Minor { get; set; }

            [DataMember]
            public int Patch { get; set; }

            [DataMember]
            public int Build { get; set; }
        }

        [DataContract]
        public enum ALLATIAProduct
        {
            [EnumMember]
            Signal,
            [EnumMember]
            SignalPro
        }
    }
}
