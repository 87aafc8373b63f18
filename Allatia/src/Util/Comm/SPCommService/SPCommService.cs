/*
 * Declares the WCF request-reply contract that a client uses to work with a host application.
 * Through it the client reads project and view settings, adds and moves sites, CPEs and links,
 * lists studies and templates, and exports layers to files. No operation is marked one-way, so
 * even void calls wait for a reply. Results come back only as return values, out parameters or ref
 * parameters. StringBuilder arguments without ref carry input only. MeshNodeData is the one data
 * type defined here, returned by EDXSP_GetUnconnectedNodesList.
 */
namespace ALLATIA.Util.Comm.SPCommService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.ServiceModel;

    /// <summary>
    /// The contract namespace is part of every message's action and element names. Client and
    /// service must declare the same value, or calls will not match.
    /// </summary>
    [ServiceContract(Namespace = "http://ALLATIA.Util.Comm.SPCommService")]
    public interface ISignalPro
    {
        [OperationContract]
        void ClientStarted();

        [OperationContract]
        string TestPing(string msg, double msgDbl);

        [OperationContract]
        string EDXSP_GetAsdFilename();

        /// <summary>
        /// Only the six out doubles come back to the caller. viewName is sent one way, so any
        /// change the service makes to it is lost.
        /// </summary>
        [OperationContract]
        void EDXSP_GetStudyGridInfo(StringBuilder viewName, out double latitude, out double longitude,
                                    out double height, out double width, out double gridSpacing, out double viewDistance);

        [OperationContract]
        bool EDXSP_IsMetric();

        /// <summary>
        /// Because siteName is ref, the service's final text is sent back in the reply and replaces
        /// the caller's builder. Read the name from it after the call; the input may not have been
        /// kept. cpeName in EDXSP_AddNewCPE works the same way.
        /// </summary>
        [OperationContract]
        bool EDXSP_AddNewSite(ref StringBuilder siteName, int siteTemplate, double latitude, double longitude, double elevation);

        [OperationContract]
        bool EDXSP_AddNewCPE(ref StringBuilder cpeName, int cpeTypeIdx, double latitude, double longitude, double elevation);

        [OperationContract]
        void EDXSP_MoveItem(int itemType, StringBuilder siteName, double latitude, double longitude);

        [OperationContract]
        List<string> EDXSP_GetAreaStudyNames(string viewName);

        [OperationContract]
        List<string> EDXSP_GetMptStudyNames(string viewName);

        [OperationContract]
        List<LinkData> EDXSP_GetLinkList(string viewName);

        [OperationContract]
        List<SitePlacemark> EDXSP_GetSiteList();

        [OperationContract]
        List<SitePlacemark> EDXSP_GetCPEList();

        [OperationContract]
        List<string> EDXSP_GetSiteTemplates();

        [OperationContract]
        List<string> EDXSP_GetCPETypeNames();

        [OperationContract]
        List<string> EDXSP_GetLinkTemplates();

        /// <summary>
        /// Both names are ref, so the reply carries back the transmitter and receiver names as the
        /// service leaves them.
        /// </summary>
        [OperationContract]
        bool EDXSP_AddNewLink(ref StringBuilder txLinkName, ref StringBuilder rxLinkName, int linkTemplate, double txLatitude, double txLongitude, double txElevation, double rxLatitude, double rxLongitude, double rxElevation);

        [OperationContract]
        List<MeshNodeData> EDXSP_GetUnconnectedNodesList(string viewName);

        /// <summary>
        /// outputFile is not ref, so a file name chosen or changed on the service side is not
        /// returned.
        /// </summary>
        [OperationContract]
        bool EDXSP_RunAndExportStudy(bool bRunStudy, int areaStudyType, bool bPromptUser, StringBuilder viewName,
                                     StringBuilder outputFile, int areaStudyIndex, bool bIncludeTxLocations);

        [OperationContract]
        string EDXSP_GetCurrentViewName();

        [OperationContract]
        int EDXSP_GetViewIndex(StringBuilder viewName);

        [OperationContract]
        string EDXSP_GetProjectDir();

        /// <summary>
        /// Gets the list of top three results.
        /// </summary>
        [OperationContract]
        bool EDXSP_DisplayStudyResults(string viewName, int studyIndex, double lat, double lng,
                                       out int kmap, out string units, out string txName1, out double result1,
                                       out string txName2, out double result2, out string txName3, out double result3);

        /// <summary>
        /// Gets the information for a site.
        /// </summary>
        [OperationContract]
        bool EDXSP_DisplaySiteInfo(StringBuilder siteName, out double elevation);

        [OperationContract]
        void EDXSP_ExportCTHubLinkToGE(StringBuilder outputFilename);

        [OperationContract]
        void EDXSP_ExportMeshLinks(bool bPromptUser, StringBuilder outputFilename);

        [OperationContract]
        void EDXSP_ExportMeshRouting(bool bPromptUser, StringBuilder outputFilename);

        [OperationContract]
        void EDXSP_ExportAdvMeshLinks(bool bPromptUser, StringBuilder outputFilename);

        [OperationContract]
        void EDXSP_ExportAdvMeshMeters(bool bPromptUser, StringBuilder outputFilename);

        [OperationContract]
        void EDXSP_ExportLinkFresnel(bool bPromptUser, StringBuilder linkID, StringBuilder outputFilename,
                                     bool bUpdateMapfile, bool bForward);

        [OperationContract]
        void EDXSP_ExportRaysLayer(bool bPromptUser, StringBuilder outputFilename);

        [OperationContract]
        void EDXSP_CenterMapWindow(string viewName, double latitude, double longitude);

        [OperationContract]
        string EDXSP_GetBuildingDatabase();

        [OperationContract]
        void EDXSP_ExportBuildingLayer(string floorplandDB, bool bPromptUser, StringBuilder outputFilename, bool bShowWalls);

        [OperationContract]
        void EDXSP_RequestQueuedMessage();

        [OperationContract]
        void EDXSP_ClosingClient();
    }

    /// <summary>
    /// With Serializable and no data-contract attributes, each field is serialized under its own
    /// name. Renaming a field changes the wire format.
    /// </summary>
    [Serializable]
    public struct MeshNodeData
    {
        /// <summary>
        /// MarshalAs takes effect only in interop marshaling, where it makes name an inline buffer
        /// of 100 characters: up to 99 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string name;
        public double latitude;
        public double longitude;
        public double elevation;
    }
}
