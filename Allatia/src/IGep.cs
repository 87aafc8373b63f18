[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://EDXgep.GepCommService", ConfigurationName="IGep")]
public interface IGep {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://EDXgep.GepCommService/IGep/FlyTo", ReplyAction="http://EDXgep.GepCommService/IGep/FlyToResponse")]
    bool FlyTo(bool bToStreetView, double latitude, double longitude, double elevation, double azimuth, double beamTilt);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://EDXgep.GepCommService/IGep/ShowLink", ReplyAction="http://EDXgep.GepCommService/IGep/ShowLinkResponse")]
    void ShowLink(bool bPromptUser, string linkID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://EDXgep.GepCommService/IGep/OnlyShowLink", ReplyAction="http://EDXgep.GepCommService/IGep/OnlyShowLinkResponse")]
    void OnlyShowLink(string linkID);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://EDXgep.GepCommService/IGep/UpdateData", ReplyAction="http://EDXgep.GepCommService/IGep/UpdateDataResponse")]
    void UpdateData(bool bSites, bool bCPEs, bool bLinks);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://EDXgep.GepCommService/IGep/UpdateItem", ReplyAction="http://EDXgep.GepCommService/IGep/UpdateItemResponse")]
    void UpdateItem(int itemType, int updateType, string name, double latitude, double longitude);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://EDXgep.GepCommService/IGep/TestPing", ReplyAction="http://EDXgep.GepCommService/IGep/TestPingResponse")]
    string TestPing(string msg, double msgDbl);
}
