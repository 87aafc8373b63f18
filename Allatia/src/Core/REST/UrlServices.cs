using System;
using System.Net;

using ALLATIA.Core.Tx;

namespace ALLATIA.Core.REST
{
    /// <summary>
    /// Client of the project's RESTful web service that the frame serves on this machine: the
    /// detail grids fetch the sites and RF templates from it and post their edits back
    /// (TxListUpdate). GUID names this client to the service.
    /// </summary>
    public static class UrlServices
    {
        public static string SERVICE_BASE = "http://127.0.0.1:8733/ALLATIA";
        public static string GUID = Guid.NewGuid().ToString();
        public static Client ClientIX = new Client();

        public class Client
        {
            /// <summary>
            /// The sites of an RF group (filter: optional site name filter), answered as the
            /// TxList web response.
            /// </summary>
            public SiteInfoList GetSites(string group, string filter)
            {
                SiteInfoList sites = new SiteInfoList();
                sites.ReadXMLWebResponse(Get("TxList?group=" + Uri.EscapeDataString(group) + "&filter=" + Uri.EscapeDataString(filter)));
                return sites;
            }

            public RF_Templates GetRFTemplates()
            {
                RF_Templates templates = new RF_Templates();
                templates.ReadXML(ALLATIABaseObject.XmlStringToNode(Get("RFTemplates")));
                return templates;
            }

            string Get(string query)
            {
                using (WebClient client = new WebClient())
                {
                    client.UseDefaultCredentials = true;
                    return client.DownloadString(SERVICE_BASE + "/" + query + (query.Contains("?") ? "&" : "?") + "guid=" + GUID);
                }
            }
        }
    }
}
