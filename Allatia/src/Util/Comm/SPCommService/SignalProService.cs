// 
//	Abstract:
//		
//	   SignalPro Remoting Callable Methods
//
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using Newtonsoft.Json;


namespace ALLATIA.Util.Comm.SPCommService
{
    /// <summary>
    /// Serves the ISignalPro calls by forwarding them to exports of ALLATIAFrame.dll. Many EDXSP_
    /// methods pass their arguments straight through. The list methods first ask native code for a
    /// count, size an array of fixed-layout structs to it, fill every element with empty strings
    /// and zeros, let native code overwrite the array, and then copy it into managed objects.
    /// Outgoing messages go the other way: they are taken from the SPServer queue and sent through
    /// a GepCommClient on a background thread.
    /// </summary>
    public class SignalProService : ISignalPro
    {

        // From MeshNodeDialog.cpp
        private const int TVIF_STATE = 8;
        private const int TVIS_STATEIMAGEMASK = 61440;
        private const int TV_FIRST = 4352;
        /// <summary>
        /// TVM_SETITEM works out to 4352 + 63 = 4415. It is defined as an offset from TV_FIRST, so
        /// the two constants must stay in step.
        /// </summary>
        private const int TVM_SETITEM = TV_FIRST + 63;
        /// <summary>
        /// Field order and sizes follow the native tree-view item layout, because a ref to this
        /// struct is marshaled as a pointer to that layout. CharSet.Auto with LPTStr makes lpszText
        /// use the platform's default character width.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        /// <summary>
        /// The ref TVITEM parameter passes the struct's address as lParam, so the struct layout
        /// must match exactly what the receiving window expects for the message sent.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, Int32 Msg, IntPtr wParam, ref TVITEM lParam);

    

        #region ALLATIA SignalPro callable functions

        /// <summary>
        /// The view name goes in as a character buffer. All six doubles are written back by the
        /// native side through the out parameters.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetStudyGridInfo(StringBuilder viewName, out Double latitude, out Double longitude, out Double height, out Double width, out Double gridSpacing, out Double viewDistance);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsMetric();


        /// <summary>
        /// One fixed-size name slot reused for area studies, multipoint studies, site templates,
        /// link templates and CPE type names. The struct has no CharSet, so the C# default (Ansi)
        /// applies and each slot is an inline 100-byte buffer. Names of 100 or more characters are
        /// cut to 99 plus the terminator.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct AreaStudyData
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            public string Name;
        };

        /// <summary>
        /// Paired with GetAreaStudyNames: the count from this call sizes the array that the fill
        /// call writes into, so the two must be called in that order.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetNumAreaStudies(StringBuilder viewName);
        /// <summary>
        /// The [In, Out] attributes make the marshaler copy the array to native memory and copy the
        /// filled names back into the managed elements after the call.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetAreaStudyNames(StringBuilder viewName, [In, Out] AreaStudyData[] areaStudyNames);

        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetNumMptStudies(StringBuilder viewName);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetMptStudyNames(StringBuilder viewName, [In, Out] AreaStudyData[] areaStudyNames);

        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetAsdFilename(StringBuilder asdFilename);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSiteTemplates([In, Out] AreaStudyData[] siteTemplates);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NumCPETypeNames();
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCPETypeNames([In, Out] AreaStudyData[] siteTemplates);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ExportCTHubLinkToGE(StringBuilder outputFilename);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ExportMeshLinks(bool bPromptUser, StringBuilder outputFilename);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ExportMeshRouting(bool bPromptUser, StringBuilder outputFilename);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ExportAdvMeshLinks(bool bPromptUser, StringBuilder outputFilename);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ExportAdvMeshMeters(bool bPromptUser, StringBuilder outputFilename);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ExportLinkFresnel(bool bPromptUser, StringBuilder linkID, StringBuilder outputFilename, bool bUpdateMapfile, bool bForward);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ExportBuildingLayer(bool bPromptUser, StringBuilder outputFilename, bool bShowWalls);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ExportRaysLayer(bool bPromptUser, StringBuilder outputFilename);

        /// <summary>
        /// The I1 return marshaling reads a one-byte native bool. Without it the default four-byte
        /// BOOL would be read, and the extra bytes could turn a false into a true.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool RunAndExportStudy(bool bRunStudy, int areaStudyType, bool bPromptUser, StringBuilder viewName, StringBuilder outputFile, int areaStudyIndex, bool bIncludeTxLocations);

        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool AddNewSite(StringBuilder siteName, int siteTemplate, double latitude, double longitude, double elevation);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool AddNewCPE(StringBuilder cpeName, int cpeTypeIdx, double latitude, double longitude, double elevation);


        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool AddNewLink(StringBuilder txLinkName, StringBuilder rxLinkName, int linkTemplate, double txLatitude, double txLongitude, double txElevation, double rxLatitude, double rxLongitude, double rxElevation);

        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void MoveItem(int itemType, StringBuilder siteName, double latitude, double longitude);

        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool DisplaySiteInfo(StringBuilder siteName, out double elevation);

        /// <summary>
        /// The units and transmitter-name StringBuilders are output buffers the native code writes
        /// into, so callers must give them enough capacity. The kmap and result values come back
        /// through out parameters.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool DisplayStudyResults(StringBuilder viewName, int studyIndex, double lat, double lng, 
            out int kmap, StringBuilder units, StringBuilder txName1, out double result1, StringBuilder txName2, out double result2, StringBuilder txName3, out double result3);

        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void CenterMapWindow(StringBuilder viewName, double latitude, double longitude);

        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCurrentViewName(StringBuilder viewName);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetViewIndex(StringBuilder viewName);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetProjectDir(StringBuilder projectDir);


        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ExportUnconnectedMeshNodes(StringBuilder viewName, [In, Out] MeshNodeData[] nodeData);
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NumberOfMeshNodes(StringBuilder viewName, bool bUnconnectedNum);

        /// <summary>
        /// Native record for a site or CPE. The field order, the three doubles and the
        /// 100-character inline strings must match the native struct byte for byte, because arrays
        /// of it are filled in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SiteInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            public string name;
            public double latitude;
            public double longitude;
            public double elevation;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            public string id;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            public string description;
        };

        /// <summary>
        /// Embeds two SiteInfo records by value, transmitter then receiver, after the link name.
        /// The native struct must therefore hold the full site records inline, not pointers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct LinkInfoGE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
            public string name;
            public SiteInfo tx;
            public SiteInfo rx;
        };


        /// <summary>
        /// Gives the number of records GetSiteList will write; the array passed to GetSiteList is
        /// sized from it.
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NumOfSites();
        

        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetSiteList([In, Out] SiteInfo[] siteList);


        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int NumOfCPEs();


        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCPEList([In, Out] SiteInfo[] cpeList);


        /// <summary>
        /// No count export is declared for link templates, so the caller fixes the array size
        /// itself (see EDXSP_GetLinkTemplates).
        /// </summary>
        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetLinkTemplates([In, Out] AreaStudyData[] siteTemplates);


        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetNumLinks(StringBuilder viewName);

        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetLinkList(StringBuilder viewName, [In, Out] LinkInfoGE[] linkInfos);


        [DllImport("ALLATIAFrame.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetBuildingDatabase(StringBuilder floorplanDB);
        #endregion



        #region Interface functions

        // called when the browser client session is established
        public void ClientStarted()
        {
            SPServer.CloseWaitDlg();    // make sure wait dlg is closed
        }

        // sample function for testing loopback
        public string TestPing(string msg, double msgDbl)
        {
            // Trace: msgDbl 120.7 truncates to 120. If the current time's millisecond part is 450,
            // msDiff is 330 and the reply is "GepServer:330". DateTime.Now.Millisecond only ranges
            // from 0 to 999, so the difference is taken within that range.
            Int64 sentMs = (Int64)msgDbl;
            Int64 receiveMs = DateTime.Now.Millisecond;
            Int64 msDiff = receiveMs - sentMs;
            return "GepServer:" + msDiff.ToString();
        }


        // SignalPro function to extract the name of the ASD open in SignalPro
        public string EDXSP_GetAsdFilename()
        {
            StringBuilder asdFilename = new StringBuilder();
            // Setting Length to 500 pads the builder with null characters, giving the marshaled
            // buffer room for 500 characters for the native code to write the file name into.
            asdFilename.Length = 500;
            GetAsdFilename(asdFilename);
            // Concatenating with "" calls ToString on the builder, so the method returns whatever
            // text the native call left in the buffer.
            return "" + asdFilename;
        }

        public void EDXSP_CenterMapWindow(string viewName, double latitude, double longitude)
        {
            // Wraps the string in a StringBuilder because the native export takes a character
            // buffer, not a string.
            StringBuilder view = new StringBuilder(viewName);
            CenterMapWindow(view, latitude, longitude);
        }


        public void EDXSP_GetStudyGridInfo(StringBuilder viewName, out Double latitude, out Double longitude, out Double height, out Double width, out Double gridSpacing, out Double viewDistance)
        {
            // Zeroes every output first; the native call then overwrites each one through its out
            // parameter.
            latitude = longitude = height = width = gridSpacing = viewDistance = 0F;
              GetStudyGridInfo(viewName, out latitude, out longitude, out height, out width, out gridSpacing, out viewDistance);
        }


        public bool EDXSP_IsMetric()
        {
            return IsMetric();
        }

        public bool EDXSP_AddNewSite(ref StringBuilder siteName, int siteTemplate, double latitude, double longitude, double elevation)
        {
            // The ref on siteName is not carried across the interop call. Only the builder's
            // current contents are passed as the new site's name.
            return AddNewSite(siteName, siteTemplate, latitude, longitude, elevation);
        }

        public bool EDXSP_AddNewCPE(ref StringBuilder cpeName, int cpeTypeIdx, double latitude, double longitude, double elevation)
        {
            return AddNewCPE(cpeName, cpeTypeIdx, latitude, longitude, elevation);
        }


        // itemType: 0=site, 1=link(tx losition), 2=meshnode, 3=tower, 4=building, 5=link(rx location), 6=CPE
        public void EDXSP_MoveItem(int itemType, StringBuilder siteName, double latitude, double longitude)
        {
            // The latitude and longitude are passed unchanged; which object siteName refers to
            // depends on itemType, as listed above.
            MoveItem(itemType, siteName, latitude, longitude);
        }


        public List<SitePlacemark> EDXSP_GetSiteList()
        {
            List<SitePlacemark> siteList = new List<SitePlacemark>();

            // The native count fixes the array length. A count of zero produces an empty array,
            // skips the fill loop and returns an empty list.
            int numSites = NumOfSites();
            SiteInfo[] siteData;
            siteData = new SiteInfo[numSites];
            // Each element gets empty strings and zero coordinates, so no string field is null
            // when the array is marshaled in.
            for (int i = 0; i < numSites; i++)
            {
                siteData[i] = new SiteInfo();
                siteData[i].name = "";
                siteData[i].description = "";
                siteData[i].id = "";
                siteData[i].latitude = 0F;
                siteData[i].longitude = 0F;
                siteData[i].elevation = 0F;
            }
            // Native code overwrites the prefilled records in place. The [In, Out] marshaling
            // copies the results back into siteData.
            GetSiteList(siteData);

            // Copies each record into a SitePlacemark in array order. Example: a count of 3 yields
            // three placemarks in the order the native list wrote them.
            foreach (SiteInfo si in siteData)
            {
                SitePlacemark sitePlacemark = new SitePlacemark()
                {
                    name = si.name,
                    latitude = si.latitude,
                    longitude = si.longitude,
                    elevation = si.elevation,
                    description = si.description,
                    id = si.id
                };
                siteList.Add(sitePlacemark);
            }

            return siteList;
        }


        public List<SitePlacemark> EDXSP_GetCPEList()
        {
            List<SitePlacemark> cpeList = new List<SitePlacemark>();
            
            // Same count, prefill, fill and copy sequence as EDXSP_GetSiteList, but for CPE
            // records, whose layout is also SiteInfo.
            int numCPEs = NumOfCPEs();
            SiteInfo[] cpeData;
            cpeData = new SiteInfo[numCPEs];
            for (int i = 0; i < numCPEs; i++)
            {
                cpeData[i] = new SiteInfo();
                cpeData[i].name = "";
                cpeData[i].description = "";
                cpeData[i].id = "";
                cpeData[i].latitude = 0F;
                cpeData[i].longitude = 0F;
                cpeData[i].elevation = 0F;
            }
            // Fills cpeData in place. Its length has to match the count read just above.
            GetCPEList(cpeData);

            foreach (SiteInfo si in cpeData)
            {
                SitePlacemark cpePlacemark = new SitePlacemark()
                {
                    name = si.name,
                    latitude = si.latitude,
                    longitude = si.longitude,
                    elevation = si.elevation,
                    description = si.description,
                    id = si.id
                };
                cpeList.Add(cpePlacemark);
            }

            return cpeList;
        }




        public List<MeshNodeData> EDXSP_GetUnconnectedNodesList(string viewName)
        {
            List<MeshNodeData> meshList = new List<MeshNodeData>();
            StringBuilder view = new StringBuilder(viewName);

            // Passing true for bUnconnectedNum requests the count that matches
            // ExportUnconnectedMeshNodes, so the array size fits what that export writes.
            int numMeshNodes = NumberOfMeshNodes(view, true);
            MeshNodeData[] meshData;
            meshData = new MeshNodeData[numMeshNodes];
            for (int i = 0; i < numMeshNodes; i++)
            {
                // Names start as empty strings and coordinates as zero, so each element has
                // defined values before marshaling.
                meshData[i] = new MeshNodeData();
                meshData[i].name = "";
                meshData[i].latitude = 0;
                meshData[i].longitude = 0;
                meshData[i].elevation = 0;
            }


            // MeshNodeData is passed to native code directly, so the filled structs are added to
            // the list as they are, without conversion.
            ExportUnconnectedMeshNodes(view, meshData);
            foreach (MeshNodeData mn in meshData)
            {
                meshList.Add(mn);
            }

            return meshList;
        }

      
        public List<string> EDXSP_GetAreaStudyNames(string viewName)
        {
            StringBuilder view = new StringBuilder(viewName);
            // The view name selects which view's area studies are counted and then listed. The
            // same StringBuilder is used for both calls so they refer to the same view.
            int numStudies = GetNumAreaStudies(view);
            AreaStudyData[] areaStudyNames;
            areaStudyNames = new AreaStudyData[numStudies];

            for (int i = 0; i < numStudies; i++)
            {
                areaStudyNames[i] = new AreaStudyData();
                areaStudyNames[i].Name = "";
            }

            // Each returned name is limited by the 100-slot AreaStudyData buffer. A study that
            // native code leaves unwritten comes back as "".
            GetAreaStudyNames(view, areaStudyNames);

            List<string> studyNames = new List<string>();
            foreach (AreaStudyData sn in areaStudyNames)
            {
                studyNames.Add(sn.Name);
            }

            return studyNames;
        }

        public List<string> EDXSP_GetMptStudyNames(string viewName)
        {
            StringBuilder view = new StringBuilder(viewName);
            // Same pattern as EDXSP_GetAreaStudyNames, using the multipoint-study count and fill
            // exports, which share the AreaStudyData layout.
            int numStudies = GetNumMptStudies(view);
            AreaStudyData[] mptStudyNames;
            mptStudyNames = new AreaStudyData[numStudies];

            for (int i = 0; i < numStudies; i++)
            {
                mptStudyNames[i] = new AreaStudyData();
                mptStudyNames[i].Name = "";
            }

            GetMptStudyNames(view, mptStudyNames);

            List<string> studyNames = new List<string>();
            foreach (AreaStudyData sn in mptStudyNames)
            {
                studyNames.Add(sn.Name);
            }

            return studyNames;
        }


        public bool EDXSP_AddNewLink(ref StringBuilder txLinkName, ref StringBuilder rxLinkName,
            int linkTemplate, double txLatitude, double txLongitude, double txElevation, double rxLatitude, double rxLongitude, double rxElevation)
        {

            // Both builders are passed by value to the native call. The result is true or false
            // depending on the one-byte bool returned by AddNewLink.
            return AddNewLink(txLinkName, rxLinkName, linkTemplate, txLatitude, txLongitude, txElevation, rxLatitude, rxLongitude, rxElevation);
        }

        public List<string> EDXSP_GetLinkTemplates()
        {
            AreaStudyData[] templateNames;
            // The array length comes from this constant, not from native code. The returned list
            // therefore has exactly five entries, and any slot native code does not write stays
            // "".
            int numTemplates = 5;       // 5 defined templates
            templateNames = new AreaStudyData[numTemplates];
            for (int i = 0; i < numTemplates; i++)
            {
                templateNames[i] = new AreaStudyData();
                templateNames[i].Name = "";
            }
            // GetLinkTemplates writes the template names into the prefilled array in place.
            GetLinkTemplates(templateNames);


            List<string> templates = new List<string>();
            foreach (AreaStudyData sn in templateNames)
            {
                templates.Add(sn.Name);
            }

            return templates;
        }

        public List<LinkData> EDXSP_GetLinkList(string viewName)
        {
            StringBuilder view = new StringBuilder(viewName);
            // The link count for the named view sizes the array that GetLinkList fills.
            int numLinks = GetNumLinks(view);
            LinkInfoGE[] linkInfos;
            linkInfos = new LinkInfoGE[numLinks];

            for (int i = 0; i < numLinks; i++)
            {
                linkInfos[i] = new LinkInfoGE();
                linkInfos[i].name = "";
                // Each link carries two nested SiteInfo records. Both are prefilled the same way,
                // so neither transmitter nor receiver strings are null when marshaled.
                linkInfos[i].tx = new SiteInfo();
                linkInfos[i].tx.name = "";
                linkInfos[i].tx.description = "";
                linkInfos[i].tx.id = "";
                linkInfos[i].tx.latitude = 0;
                linkInfos[i].tx.longitude = 0;

                linkInfos[i].rx = new SiteInfo();
                linkInfos[i].rx.name = "";
                linkInfos[i].rx.description = "";
                linkInfos[i].rx.id = "";
                linkInfos[i].rx.latitude = 0;
                linkInfos[i].rx.longitude = 0;
            }

            // Native code fills each LinkInfoGE, including its embedded tx and rx records, in
            // place.
            GetLinkList(view, linkInfos);

            List<LinkData> linkd = new List<LinkData>();
            foreach (var l in linkInfos)
            {
                LinkInfoGE li;
                // Copies the struct into a local before its fields are read; because LinkInfoGE is
                // a value type, li is an independent copy.
                li = l;
                LinkData ld = new LinkData();
                ld.linkName = li.name;
                // Builds the transmitter and receiver placemarks from the nested records' name,
                // coordinates, description and id.
                SitePlacemark tx = new SitePlacemark() { name = li.tx.name, latitude = li.tx.latitude, longitude = li.tx.longitude, description = li.tx.description, id = li.tx.id };
                SitePlacemark rx = new SitePlacemark() { name = li.rx.name, latitude = li.rx.latitude, longitude = li.rx.longitude, description = li.rx.description, id = li.rx.id };
                ld.tx = tx;
                ld.rx = rx;
                linkd.Add(ld);
            }

            return linkd;
        }

        public List<string> EDXSP_GetSiteTemplates()
        {
            AreaStudyData[] templateNames;
            // Like the link templates, the site-template list is fixed at five slots, and
            // unwritten slots come back as empty strings.
            int numTemplates = 5;       // 5 defined templates
            templateNames = new AreaStudyData[numTemplates];
            for (int i = 0; i < numTemplates; i++)
            {
                templateNames[i] = new AreaStudyData();
                templateNames[i].Name = "";
            }
            GetSiteTemplates(templateNames);


            List<string> templates = new List<string>();
            foreach (AreaStudyData sn in templateNames)
            {
                templates.Add(sn.Name);
            }

            return templates;
        }

        public List<string> EDXSP_GetCPETypeNames()
        {
            AreaStudyData[] cpeTypeNames;
            // Unlike the template lists, the CPE type count comes from native code, so the list
            // length follows NumCPETypeNames.
            int numCPETypes = NumCPETypeNames();
            cpeTypeNames = new AreaStudyData[numCPETypes];
            for (int i = 0; i < numCPETypes; i++)
            {
                cpeTypeNames[i] = new AreaStudyData();
                cpeTypeNames[i].Name = "";
            }
            GetCPETypeNames(cpeTypeNames);


            List<string> cpeTypes = new List<string>();
            foreach (AreaStudyData sn in cpeTypeNames)
            {
                cpeTypes.Add(sn.Name);
            }

            return cpeTypes;
        }

        public bool EDXSP_RunAndExportStudy(bool bRunStudy, int areaStudyType, bool bPromptUser, 
            StringBuilder viewName, StringBuilder outputFile, int areaStudyIndex, bool bIncludeTxLocations)
        {
            // Passes every argument unchanged; outputFile is a buffer handed to the native export.
            return RunAndExportStudy(bRunStudy, areaStudyType, bPromptUser, viewName, outputFile, areaStudyIndex, bIncludeTxLocations);
        }

        public string EDXSP_GetCurrentViewName()
        {
            StringBuilder viewName = new StringBuilder();
            // Reserves a 500-character buffer for the view name that native code writes.
            viewName.Length = 500;
            GetCurrentViewName(viewName);
            return "" + viewName;
        }

        public int EDXSP_GetViewIndex(StringBuilder viewName)
        {
            // Looks up the view by the name in the builder and returns the native index unchanged.
            return GetViewIndex(viewName);
        }

        public string EDXSP_GetProjectDir()
        {
            StringBuilder projectDir = new StringBuilder();
            // Same 500-character buffer pattern as EDXSP_GetAsdFilename, here receiving the
            // project directory.
            projectDir.Length = 500;
            GetProjectDir(projectDir);
            return "" + projectDir;
        }

        public bool EDXSP_DisplayStudyResults(string viewName, int studyIndex, double lat, double lng, 
            out int kmap, out String units, out String txName1, out double result1, out String txName2, out double result2, out String txName3, out double result3)
        {
            // Every out parameter is set before the native call, so each has a defined value no
            // matter what the call writes.
            kmap = 0;
            units = txName1 = txName2 = txName3 = "";
            result1 = result2 = result3 = 0;

            StringBuilder view = new StringBuilder(viewName);
            // Capacity 500 on each builder gives native code room to write the units and up to
            // three transmitter names.
            StringBuilder unit = new StringBuilder(500);
            StringBuilder tn1 = new StringBuilder(500);
            StringBuilder tn2 = new StringBuilder(500);
            StringBuilder tn3 = new StringBuilder(500);
            // Native code writes kmap and the three results directly through the out parameters,
            // and writes the text into the four buffers.
            bool ret = DisplayStudyResults(view, studyIndex, lat, lng, out kmap, unit, tn1, out result1, tn2, out result2, tn3, out result3);

           // Converts the filled buffers to strings for the out parameters, since the service
           // interface exposes strings rather than builders.
           units = unit.ToString();
            txName1 = tn1.ToString();
            txName2 = tn2.ToString();
            txName3 = tn3.ToString();

            return ret;
        }

        public bool EDXSP_DisplaySiteInfo(StringBuilder siteName, out double elevation)
        {
            // Returns the native success flag. The elevation is written by native code through the
            // out parameter.
            return DisplaySiteInfo(siteName, out elevation);
        }

  
        public void EDXSP_ExportCTHubLinkToGE(StringBuilder outputFilename)
        {
            // Passes the output file name buffer straight to the native export.
            ExportCTHubLinkToGE(outputFilename);
        }
        public void EDXSP_ExportMeshLinks(bool bPromptUser, StringBuilder outputFilename)
        {
            ExportMeshLinks(bPromptUser, outputFilename);
        }

        public void EDXSP_ExportMeshRouting(bool bPromptUser, StringBuilder outputFilename)
        {
            ExportMeshRouting(bPromptUser, outputFilename);
        }

        public void EDXSP_ExportAdvMeshLinks(bool bPromptUser, StringBuilder outputFilename)
        {
            ExportAdvMeshLinks(bPromptUser, outputFilename);
        }

        public void EDXSP_ExportAdvMeshMeters(bool bPromptUser, StringBuilder outputFilename)
        {
            ExportAdvMeshMeters(bPromptUser, outputFilename);
        }
        public void EDXSP_ExportLinkFresnel(bool bPromptUser, StringBuilder linkID, StringBuilder outputFilename, bool bUpdateMapfile, bool bForward)
        {
            // linkID picks the link. bUpdateMapfile and bForward are passed straight through to
            // the native export.
            ExportLinkFresnel(bPromptUser, linkID, outputFilename, bUpdateMapfile, bForward);
        }

        public void EDXSP_ExportRaysLayer(bool bPromptUser, StringBuilder outputFilename)
        {
            ExportRaysLayer(bPromptUser, outputFilename);
        }

        public string EDXSP_GetBuildingDatabase()
        {
            StringBuilder floorplanDB = new StringBuilder();
            // Reserves 500 characters for the building database path written by native code.
            floorplanDB.Length = 500;
            GetBuildingDatabase(floorplanDB);
            return "" + floorplanDB;
        }

        public void EDXSP_ExportBuildingLayer(string floorplanDB, bool bPromptUser, StringBuilder outputFilename, bool bShowWalls)
        {
            ExportBuildingLayer(false, outputFilename, bShowWalls);
        }

        public void EDXSP_ClosingClient()
        {
            // Resets the SPServer state when the client reports that it is closing.
            SPServer.Reset();
        }


        /// <summary>
        /// Signature matches QueueThread, so BeginInvoke can run that method asynchronously.
        /// </summary>
        private delegate void QueueDelegate(Message theMsg);     // Delegate definition

        // started on request queue thread (HTTP thread)
        static void QueueThread(Message theMsg)
        {
            // Start the call to the caller (i.e. the patron making the call)
            //   Note that we're using this method instead of the AsyncCallback so that no new threads 
            //   are created to call the caller in the future.  We want to make sure all calls to the
            //   caller are still made from the patron side.
            ALLATIA.Util.Comm.GepCommClient.GepCommClient gepClient = new ALLATIA.Util.Comm.GepCommClient.GepCommClient();
            // Send back any message in this queue
            theMsg = SPServer.PopQueuedMessage();
            // Drains the queue: the argument given through BeginInvoke (null) is replaced by the
            // first popped message, and the loop ends when PopQueuedMessage returns null.
            while (theMsg != null)
            {
                // Each message is tested against FlyTo and then Link with an as-cast. A message of
                // neither type is dropped, and each message gets both checks.
                FlyTo flyMsg = theMsg as FlyTo;
                if (flyMsg != null)
                {
                    gepClient.FlyTo(flyMsg.bToStreetView, flyMsg.latitude, flyMsg.longitude, flyMsg.elevation, flyMsg.azimuth, flyMsg.beamTilt);
                }


                // handle ShowLink after FlyTo
                Link linkMsg = theMsg as Link;
                // ShowLink for a message is sent after its FlyTo check, so within one message a
                // fly-to is issued before a link display.
                if (linkMsg != null)
                {
                    gepClient.ShowLink(linkMsg.bPromptUser, linkMsg.linkID);
                }

                // Get the next queued message
                theMsg = SPServer.PopQueuedMessage();
            }
            // One client serves the whole drain and is closed only once the queue is empty.
            gepClient.Close();

        }
        

      
        // Check for any queued messages going from this server to the client.
        // If there are any, start the queue thread to pass them back.
        public void EDXSP_RequestQueuedMessage()
        {
            // Check if we are even connected to the client, if not, don't bother sending back
            if (!SPServer.IsAvailable())
            {
                return;
            }

            // Check if there are any messags queued, if not, don't bother sending back
            if (SPServer.QueuedMessageCount() == 0)
            {
                return;
            }

            // Start the queue thread... 
            QueueDelegate myDelegate_Queue = new QueueDelegate(QueueThread);
            // BeginInvoke returns at once, and QueueThread runs on a thread-pool thread. This
            // method therefore does not wait for the queued messages to be sent.
            myDelegate_Queue.BeginInvoke(null, null, null);        // Invoke the delegate method
        }
        #endregion
    }
}
