/*
 * Holds the transmitter, link and antenna-pattern types of a mesh model, plus TransmitterLookup, a
 * static bridge to transmitter functions exported by ALLATIAFrame.dll through cdecl P/Invoke. Site
 * creation takes points, uses supplied names or generates them, creates the sites natively, then
 * asks the DLL for each site's sectors and returns those sector names. Sector names, from site
 * creation or from a transmitter group, go through MakeTxListForGroupNames, which fills one
 * TransmitterData per sector from GetSectorEssentials. Each TransmitterData must run
 * SetupTrig_AntPatternWrapperForSingle or SetupTrig_AntPatternWrapperForTower before its fast
 * distances and saved CRC mean anything, since those methods set cosLat, terrain elevation plus
 * height, and then the CRC over those fields. The antenna classes turn a loaded pattern into a dB
 * correction, and AntennaPatternList takes the largest correction over several antennas.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ALLATIA.Geo.LatLng;
using allatia.antenna;

namespace AMeshModel
{
    /// <summary>
    /// This PairIntVal class was made because the ObjectID class
    /// lacks implementations of CompareTo and operator== and operator!=.
    /// </summary>
    public struct PairIntVal : IComparable<PairIntVal>
    {
        /// <summary>
        /// Sort key fields: CompareTo orders by head first, then tail, then val, so a sorted list
        /// keeps all pairs with the same head together.
        /// </summary>
        public  int head, tail;
        public float val;
        public PairIntVal(int h, int t, float v) { head = h; tail = t; val = v; }
        public PairIntVal(PairIntVal pi) { head = pi.head; tail = pi.tail; val = pi.val; }
        /// <summary>
        /// Copies head and tail from a PairInt and attaches the given value.
        /// </summary>
        public PairIntVal(PairInt pi, float v) { head = pi.head; tail = pi.tail; val = v; }
        public override string ToString()
        {
            // The value is printed with two decimals, so head 3, tail 7 and val -81.25 print as 3
            // 7 -81.25.
            return head.ToString() + " " + tail.ToString() + " " + val.ToString("f2");
        }

        /// <summary>
        /// Lexicographic order over head, tail and val: (1,5,-70) sorts before (1,6,-90) because
        /// the tails differ, and val is never reached. If either val is NaN, both float comparisons
        /// are false, and the pair compares equal to any pair with the same head and tail.
        /// </summary>
        public int CompareTo(PairIntVal thepair)
        {
            if (head < thepair.head) { return -1; }
            if (head > thepair.head) { return 1; }
            if (tail < thepair.tail) { return -1; }
            if (tail > thepair.tail) { return 1; }
            if (val < thepair.val) { return -1; }
            if (val > thepair.val) { return 1; }
            return 0;
        }

    }

    /// <summary>
    /// This represents one link in a chain of receptions that are transmuted to a transmission
    /// and thence to a receiver down the line.
    /// </summary>
    public struct ChainLink
    {
        /// <summary>
        /// This is the number of Tx nodes that it took to go from a rx to a tx with this link.
        /// </summary>
        public  int hop;

        /// <summary>
        /// This is the value of the link (usually the measured signal value).
        /// </summary>
        public float val;

        /// <summary>
        /// This is the index of the parent of the rx as a tx.
        /// </summary>
        public int parent;

        /// <summary>
        /// This is the count of how many nodes are at the same "level" as this one --
        /// for example, the children of a Tx node.
        /// </summary>
        public int parentCount;

        /// <summary>
        /// A hop below zero marks the link as not yet set, and pickBest always replaces such a
        /// link.
        /// </summary>
        public ChainLink(int h, float v, int p, int pc) { hop = h; val = v; parent = p; parentCount = pc; }
        /// <summary>
        /// Offers a candidate (hop h, value v, parent p) and keeps it if the link is unset, needs
        /// fewer hops, or has the same hop count and a larger value. Returns true when the
        /// candidate replaced the stored one. Example: with hop 2 and val -80 stored, pickBest(2,
        /// -75, 7) replaces it. pickBest(1, -90, 3) then replaces it again, because one hop beats
        /// two despite the weaker value. pickBest(3, -50, 9) is rejected.
        /// </summary>
        public bool pickBest(int h, float v, int p)
        {
            bool arg_hop_same = (h == hop);
            bool arg_hop_unset = (hop < 0);
            bool update_me = arg_hop_unset || ((arg_hop_same && (v > val)) || (h < hop));
            // parentCount grows for every candidate at the stored hop count, or while the link is
            // unset, whether or not that candidate wins. A move to a smaller hop count keeps the
            // old count instead of restarting it.
            if (arg_hop_unset || arg_hop_same) { parentCount++; }
            if (update_me) { hop = h; val = v; parent = p; }
            return update_me;
        }
        public override string ToString()
        {
            return "hop" + hop.ToString() + " val" + val.ToString("f3") + " parent " + parent.ToString() + " pCount" + parentCount.ToString();
        }

    }

    /// <summary>
    /// This is a structure for comparing measurements in terms of their signal levels.
    /// </summary>
    public class TxHopSig : IComparable<TxHopSig>
    {
        /// <summary>
        /// hop is private, so only CompareTo and ToString read it.
        /// </summary>
        public  int tx;
        public float sig;
        int hop;

        public TxHopSig(int t, int h, float s) { tx = t; sig = s; hop = h; }
        /// <summary>
        /// Sorts by ascending hop and, within a hop count, by descending signal, so the strongest
        /// reading comes first. Example: (hop 1, -80), (hop 1, -60) and (hop 0, -95) sort to (0,
        /// -95), (1, -60), (1, -80).
        /// </summary>
        public int CompareTo(TxHopSig thepair)
        {
            if (hop < thepair.hop) { return -1; }
            if (hop > thepair.hop) { return 1; }
            if (sig < thepair.sig) { return 1; }
            if (sig > thepair.sig) { return -1; }
            return 0;
        }

        public override string ToString()
        {
            return "tx= " + tx.ToString() + " hop="+this.hop + " val=" + this.sig.ToString("f3");
        }
    }

    /// <summary>
    /// This is a wrapper class for the Tx info in ALLATIAFrame.dll
    /// </summary>
    class TransmitterLookup
    {
        // declarations for GetSectorEssentials in ALLATIAFrame.dll
        [System.Runtime.InteropServices.DllImportAttribute("ALLATIAFrame.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int GetSectorEssentials(StringBuilder sector, StringBuilder antPat
            , ref double frequency, ref double latitude, ref double longitude, ref double height
            , ref double power_dbm, ref double rec_noisex_dbm, ref double rec_gain, ref double azimuth
            , ref double beam_tilt, ref double beam_tilt_az, ref int propMethod, ref double spacing
            , ref double rangeKM, ref double xLoss, ref double requiredCin, ref double cost);

        // declarations for GetAllSectorsInGroup in ALLATIAFrame.dll
        [System.Runtime.InteropServices.DllImportAttribute("ALLATIAFrame.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int GetAllSectorsInGroup(StringBuilder groupname, bool activeOnly, StringBuilder buf, ref int bufSize);

        /// <summary>
        /// Writes the comma-separated group names into buf. bufSize is passed by reference, and
        /// GetAllGroupNames retries with a larger buffer when this call returns 0.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("ALLATIAFrame.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int GetAllTxGroupNames(StringBuilder buf, ref int bufSize);

        [System.Runtime.InteropServices.DllImportAttribute("ALLATIAFrame.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int GetAllTxSiteNames(StringBuilder buf, ref int bufSize);

        [System.Runtime.InteropServices.DllImportAttribute("ALLATIAFrame.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int CreateNewTxGroupFromPoly(StringBuilder streetDir, StringBuilder bna_poly, StringBuilder nu_group, int templateIndex, double rad, double pc_extension, bool snap_to, bool only_keep_snapers);


        [System.Runtime.InteropServices.DllImportAttribute("ALLATIAFrame.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int SetTxGroupMembership(StringBuilder the_group, StringBuilder group_members, bool inactivateExisting, bool groupMembersActive, bool addGroupMembers);


        /// <summary>
        /// Creates sites from parallel arrays of equal length size, with no heights or costs, using
        /// the template at templateIndex. Both callers treat a return of 0 as success.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("ALLATIAFrame.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int CreateTxSites(double[] lats, double[] lngs, string[] names, int size, int templateIndex);

        [System.Runtime.InteropServices.DllImportAttribute("ALLATIAFrame.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int CreateTxSitesWithHeightsCosts(double[] lats, double[] lngs, double[] heights, double[] costs, string[] names, int size, int templateIndex);

        /// <summary>
        /// Callers use this count to size the array passed to GetAllSectorsForSite.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("ALLATIAFrame.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int GetNumSectorsForSite(string siteName);

        /// <summary>
        /// Fills the caller-sized array with the sector names of one site. Callers pass 100 as the
        /// per-name length, matching StringStruct100.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("ALLATIAFrame.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public static extern int GetAllSectorsForSite(string siteName, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] StringStruct100[] sectorNames, int sectorNameLength);
        /// <summary>
        /// Each element carries an inline, fixed-size ANSI character buffer of 100 characters, so
        /// the array crosses the boundary as one block of equal-sized name slots.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public struct StringStruct100
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 100)]
            public string value; // Giving it a value is optional
        }

        /// <summary>
        /// Creates one native site per point, then replaces createdNames with the sector names of
        /// all created sites rather than the site names. When createdNames already holds at least
        /// one entry per point, its first points.Count entries become the site names. Otherwise
        /// names are generated from the point positions with a one-letter prefix. overrideHeight
        /// selects the native call that also takes heights, sent with zero costs. Returns true when
        /// the native create call returned 0.
        /// </summary>
        public static bool CreateSites(List<LatLngHeightPt> points, int templateIndex, 
            ref List<string> createdNames, bool overrideHeight, char prefix = (char)0)
        {
            int arraysize = points.Count;
            if (prefix == (char)0)
            {
                // A zero char means no prefix was given, so one letter A to Z is drawn at random:
                // Next() returning 53 gives 53 % 26 = 1, the letter B.
                var rnd = new Random();
                prefix = "ABCDEFGHIJKLMNOPQRSTUVWXYZ"[rnd.Next() % 26];
            }
            List<String> names = new List<string>();
            if (createdNames.Count >= arraysize)
            { // This means that names for all points are available...
                names = createdNames; 
            }
            else 
            {
                names = GenerateSiteNames (points, prefix);
            }
            var lats = new double[arraysize];
            var lngs = new double[arraysize];
            var heights = new double[arraysize];
            var sitenames = new string[arraysize];
            var costs = new double[arraysize];
            for (int j = 0; j < arraysize; j++)
            {
                var pt = points[j];
                lats[j] = pt.latitude;
                lngs[j] = pt.longitude;
                heights[j] = pt.height;
                sitenames[j] = names[j];
                costs[j] = 0;
            }
            int ret = 0;
            if (overrideHeight) {
                ret = TransmitterLookup.CreateTxSitesWithHeightsCosts(lats, lngs, heights, costs, sitenames, arraysize, templateIndex);
            }
            else { ret = TransmitterLookup.CreateTxSites(lats, lngs, sitenames, arraysize, templateIndex); }
            // Now fill in the created names, so I have them to use in creating the TxData list.
            createdNames = new List<string>();
            // Sector names are gathered site by site in the order of sitenames. The list can be
            // longer than points when a site has several sectors, and a site reported with zero
            // sectors adds nothing.
            foreach (string site in sitenames)
            {
                int numSectors = TransmitterLookup.GetNumSectorsForSite(site);
                var ss = new TransmitterLookup.StringStruct100[numSectors];
                // Every slot starts with a non-null placeholder string. The array is marshalled
                // both in and out, and after the call each slot's value is read back as a sector
                // name.
                for (int i = 0; i < numSectors; i++) { ss[i].value = "sdfgsdfg"; }
                TransmitterLookup.GetAllSectorsForSite(site, ss, 100);
                foreach (var s in ss) { createdNames.Add(s.value.ToString()); }
            }
            return ret == 0;
        }

        /// <summary>
        /// Follows the same sequence as CreateSites, but for tower proxies. Names, heights and
        /// costs come from each TowerProxy, the height-and-cost native call is always used, and
        /// nuSectorNames receives the resulting sector names in site order. Returns true when the
        /// native create call returned 0.
        /// </summary>
        public static bool CreateSitesForPoles(List<AutoRouterPlacement.TowerProxy> points, int templateIndex, out List<string> nuSectorNames)
        {
            int arraysize = points.Count;
            var lats = new double[arraysize];
            var lngs = new double[arraysize];
            var heights = new double[arraysize];
            var sitenames = new string[arraysize];
            var costs = new double[arraysize];
            for (int j = 0; j < arraysize; j++)
            {
                var pt = points[j];
                lats[j] = pt.latitude;
                lngs[j] = pt.longitude;
                heights[j] = pt.height;
                sitenames[j] = pt.label;
                costs[j] = pt.cost;
            }
            int ret = TransmitterLookup.CreateTxSitesWithHeightsCosts(lats, lngs, heights, costs, sitenames, arraysize, templateIndex);
            nuSectorNames = new List<string>();
            foreach (string site in sitenames)
            {
                int numSectors = TransmitterLookup.GetNumSectorsForSite(site);
                var ss = new TransmitterLookup.StringStruct100[numSectors];
                for (int i = 0; i < numSectors; i++) { ss[i].value = "sdfgsdfg"; }
                TransmitterLookup.GetAllSectorsForSite(site, ss, 100);
                foreach (var s in ss) { nuSectorNames.Add(s.value.ToString()); }
            }
            return ret == 0;
        }
        /// <summary>
        /// Maps an integer to three characters: the first from the letter-first alphabet, the
        /// second and third from the digit-first one. Adding 46656 before the modulo keeps inputs
        /// from -46656 upward in 0..46655. Then v1 = xx / 36 and v3 = xx % 36. v2 comes from rem,
        /// which is below 36, so it is 0 and the middle character is 1. Example: x = 100 gives v1 =
        /// 2 and v3 = 28, so C, 1 and S make C1S.
        /// </summary>
        private static string get3CharName(int x) { 
            int xx = (46656+x) % 46656;
            int v1 = xx / 36; int rem = xx % 36;
            int v2 = rem / 36; 
            int v3 = rem % 36; 
            string s = ("ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890"[v1 % 36]).ToString() +
                ("1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ"[v2 % 36]).ToString() + 
                ("1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ"[v3]).ToString();
            return s;
        }
        /// <summary>
        /// Values 0 to 999 become zero-padded digits, so 7 gives 007 and 452 gives 452. Anything
        /// else falls back to get3CharName.
        /// </summary>
        private static string get3NumberName(int x)
        {
            if (x >= 0 && x < 1000) { return x.ToString("000"); }
            return get3CharName(x);
        }
        /// <summary>
        /// Letter-only variant over A to Z. Otherwise xx = x modulo 17576, v1 = xx / 26 and v3 = xx
        /// % 26. v2 comes from rem, which is below 26, so it is 0 and the middle letter is A.
        /// Example: x = 30 gives v1 = 1 and v3 = 4, so BAE. x = 17576 itself reduces to 0 and gives
        /// AAA.
        /// </summary>
        private static string get3AlphaName(int x) { 
            if (x > (17576)) { return get3CharName(x); }  // all 3-char names come after 17576...
            int xx = ((17576)+x) % 17576;
        
            int v1 = xx / 26; int rem = xx % 26;
            int v2 = rem / 26; 
            int v3 = rem % 26; 
            string s = ("ABCDEFGHIJKLMNOPQRSTUVWXYZ"[v1 % 26]).ToString() +
                ("ABCDEFGHIJKLMNOPQRSTUVWXYZ"[v2 % 26]).ToString() + 
                ("ABCDEFGHIJKLMNOPQRSTUVWXYZ"[v3]).ToString();
            return s; 
        }

        /// <summary>
        /// Builds one name per point as the prefix, then get3AlphaName of a scaled longitude, then
        /// get3NumberName of a scaled latitude. It avoids every site name the DLL already reports
        /// and every name made earlier in the same call. Both scales map the points' bounding box
        /// onto 0..46656. Example: with lngMin -100 and a width of 0.5 degrees, a point at -99.75
        /// gives left = (int)(46656 * 0.25 / 0.5) = 23328.
        /// </summary>
        public static List<string> GenerateSiteNames(List<LatLngHeightPt> points, char prefix)
        {
            List<String> ret = new List<string>(points.Count);
            var inames = GetAllSiteNames();
            Random rnd = new Random();
            var bby = LatLngBounds.GetBounds(points);
            double latWide = 46656.0;
            double lngWide = 46656.0;
            HashSet<string> alreadyTaken = new HashSet<string>(inames);
            foreach (var pt in points)
            {
                double x = pt.longitude;
                double y = pt.latitude;
                int left = 1;
                int down = 1;
                // A zero-width box, such as a single point, leaves left at 1 instead of dividing
                // by zero. The latitude scale divides by bby.LatHi() and is skipped the same way
                // when that value is not positive.
                if (bby.LngWide() > 0) { left = (int)(lngWide * (x - bby.lngMin) / bby.LngWide()); }
                if (bby.LatHi() > 0) { down = (int)(latWide * (y - bby.latMin) / bby.LatHi()); }
                var xx = prefix + get3AlphaName(left) + get3NumberName(down);
                bool available = !alreadyTaken.Contains(xx);
                // On a collision the positional name is dropped. Both halves are drawn at random
                // from 0..9998 and encoded with get3CharName, and the draw repeats until
                // alreadyTaken lacks the candidate.
                while (!available)
                {
                    left = rnd.Next() % 9999;
                    down = rnd.Next() % 9999;
                    xx = prefix + get3CharName(left) + get3CharName(down);
                    available = !alreadyTaken.Contains(xx);
                }
                // Recording the accepted name stops later points in this call from receiving it
                // too.
                alreadyTaken.Add(xx);
                ret.Add(xx);
            }
            return ret;
        }

        public static List<string> GetActiveSectorListForGroup(string selTxGroup)
        {
            return GetSectorListForGroupFromActivity(selTxGroup, true);
        }

        /// <summary>
        /// This queries the whole scene for all transmitterDataPairing's that have transmitterGroup "selTxGroup".
        /// </summary>
        /// <returns>list of sectorNames</returns>
        public static List<string> GetEntireSectorListForGroup(string selTxGroup, bool activeOnly)
        {
            return GetSectorListForGroupFromActivity(selTxGroup, activeOnly);
        }

        /// <summary>
        /// Starts with a 1000-character buffer. When the native call returns 0, it retries once
        /// with buflen, as it stands after the first call, plus 100. The text is split on commas
        /// with empty pieces dropped, so a trailing comma or an empty buffer adds no entries.
        /// </summary>
        public static List<string> GetAllGroupNames()
        {
            StringBuilder s = new StringBuilder();
            int bufsize = 1000;
            StringBuilder txt1 = new StringBuilder(bufsize);
            int buflen = txt1.Capacity;
            if (TransmitterLookup.GetAllTxGroupNames(txt1, ref buflen) == 0)
            {
                buflen += 100; txt1 = new StringBuilder(buflen);
                TransmitterLookup.GetAllTxGroupNames(txt1, ref buflen);
            }
            string[] sep = { "," };
            string[] sitenames = txt1.ToString().Split(sep, StringSplitOptions.RemoveEmptyEntries);
            var sss = new List<string>();
            for (int j = 0; j < sitenames.Length; j++) { sss.Add(sitenames[j]); }
            return sss;
        }


        /// <summary>
        /// Builds the member list as each router name in double quotes followed by a comma, such as
        /// "R1","R2",. It then asks the user in a Yes/No/Cancel box. Only Yes writes the list to
        /// the group, deactivating existing members and marking the listed ones active, with the
        /// add flag off. No and Cancel make no call.
        /// </summary>
        public static void CreateRoutersMeshStudy(List<string> router_names, string theTxgroup)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var rname in router_names)
            {
                sb.Append("\"" + rname + "\",");
            }
            StringBuilder txt_tgroup = new StringBuilder(theTxgroup);
            {
                String msg = router_names.Count.ToString() + " Routers used";
                if (MessageBox.Show(msg, "Do you want to keep Tx assignments?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    TransmitterLookup.SetTxGroupMembership(txt_tgroup, sb, true, true, false);
                }
            }

        }

        /// <summary>
        /// Uses the same quoted, comma-terminated list format as CreateRoutersMeshStudy, but sends
        /// it without asking and passes the caller's three flags straight to the DLL.
        /// </summary>
        public static void SetGroupMembership(string theTxgroup, List<string> router_names, bool inactivateExisting, bool groupMembersActive, bool addGroupMembers)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var rname in router_names)
            {
                sb.Append("\"" + rname + "\",");
            }
            StringBuilder txt_tgroup = new StringBuilder(theTxgroup);
            TransmitterLookup.SetTxGroupMembership(txt_tgroup, sb, inactivateExisting, groupMembersActive, addGroupMembers);
        }

        /// <summary>
        /// This asks the incident DLL for all the existing sitenames.
        /// </summary>
        /// <returns>list of existing sitenames</returns>
        public static List<string> GetAllSiteNames()
        {
            StringBuilder s = new StringBuilder();
            int bufsize = 1000;
            StringBuilder txt1 = new StringBuilder(bufsize);
            int buflen = txt1.Capacity;
            // Same retry rule as GetAllGroupNames: a zero return triggers one more call with
            // buflen plus 100.
            if (TransmitterLookup.GetAllTxSiteNames(txt1, ref buflen) == 0)
            {
                buflen += 100; txt1 = new StringBuilder(buflen);
                TransmitterLookup.GetAllTxSiteNames(txt1, ref buflen);
            }
            string[] sep = { "," };
            string[] sitenames = txt1.ToString().Split(sep, StringSplitOptions.RemoveEmptyEntries);
            var sss = new List<string>();
            for (int j = 0; j < sitenames.Length; j++) { sss.Add(sitenames[j]); }
            return sss;
        }

        /// <summary>
        /// Uses a 100000-character buffer and treats a buflen larger than that after the call as a
        /// request for more room. The second call gets that buflen plus 100. Names come back
        /// comma-separated and are split with empty entries removed.
        /// </summary>
        public static List<string> GetSectorListForGroupFromActivity(string selTxGroup, bool activeOnly)
        {
            StringBuilder s = new StringBuilder(selTxGroup);
            int bufsize = 100000;
            StringBuilder txt1 = new StringBuilder(bufsize);
            int buflen = txt1.Capacity;
            TransmitterLookup.GetAllSectorsInGroup(s, activeOnly, txt1, ref buflen);
            // If the buffer was too small, get more room and try again.
            if (buflen > bufsize)
            {
                buflen += 100; txt1 = new StringBuilder(buflen);
                TransmitterLookup.GetAllSectorsInGroup(s, activeOnly, txt1, ref buflen);
            }
            string[] sep = { "," };
            string[] sitenames = txt1.ToString().Split(sep, StringSplitOptions.RemoveEmptyEntries);
            var sss = new List<string>();
            for (int j = 0; j < sitenames.Length; j++) { sss.Add(sitenames[j]); }
            return sss;
        }

        /// <summary>
        /// This takes a string list of sector names, and turns it into an 
        /// indexed assembly.
        /// </summary>
        public static List<TransmitterData> MakeTxListForGroupNames(List<string> tx)
        {
            // Indices start at 1 here, whereas SetupTransmitterList numbers from 0.
            // getDistanceFromTxDataList also rejects indices below 1.
            int index = 1;
            var theList = new List<TransmitterData>();
            TransmitterData td;
            foreach (var txx in tx)
            {
                td = GetTransmitterDataForSector(txx);
                // A sector whose essentials cannot be read still gets an entry holding only its
                // name. The output therefore has one element per input name, in the same order.
                if (td == null) { td = new TransmitterData(txx); }
                td.index = index++;
                theList.Add(td);
            }
            return theList;
        }



        /// <summary>
        /// The DLL writes the sector essentials straight into a fresh TransmitterData's fields
        /// through ref arguments, and the antenna pattern name into a 512-character buffer. A
        /// negative return means the lookup failed, and null is returned. An empty pattern name
        /// leaves antennaPatternName null, which SetupTrig_AntPatternWrapperForSingle treats as no
        /// pattern to load while still setting cosLat and the CRC.
        /// </summary>
        internal static TransmitterData GetTransmitterDataForSector(string txx)
        {
            var txd = new TransmitterData(txx);
            StringBuilder s = new StringBuilder(txx);
            StringBuilder apn = new StringBuilder(512);
            int fail =
                TransmitterLookup.GetSectorEssentials(s, apn, ref txd.frequency, ref txd.latLong.latitude, ref txd.latLong.longitude, ref txd.height
                , ref txd.power_dBm, ref txd.rx_noise_ix_dBm, ref txd.rx_gain, ref txd.azimuth
                , ref txd.beam_tilt, ref txd.beam_tilt_azimuth, ref txd.propMethod, ref txd.spacing, ref txd.rangeKM
                , ref txd.xLoss, ref txd.requiredCIN, ref txd.cost);
            if (fail < 0) { return null; }

            if (apn.Length > 0) { txd.antennaPatternName = apn.ToString(); }
            txd.SetupTrig_AntPatternWrapperForSingle();
            return txd;
        }
        /// <summary>
        /// Returns the great-circle distance in km from the transmitter at list position tx to lp.
        /// Positions below 1 or past the end return the constant 9.111911911e6 instead of throwing.
        /// </summary>
        internal static double getDistanceFromTxDataList(ModelParameters model, int tx, LatLongPt lp)
        {
            if (tx < 1 || tx >= model.theTxDataList.Count) { return 9.111911911e6; }
            return model.theTxDataList[tx].getDistanceKM(lp);
        }

        /// <summary>
        /// Renumbers the list from 0 in list order and refreshes each transmitter's derived state:
        /// cosLat, pattern wrapper, elevation and CRC.
        /// </summary>
        public static void SetupTransmitterList(List<TransmitterData> theList)
        {
            int index = 0;
            foreach (var x in theList)
            {
                x.index = index++;
                x.SetupTrig_AntPatternWrapperForSingle();
            }
        }
    }



    /// <summary>
    /// This maintains an association between basic transmitter data and an index.
    /// Sometimes we just get the string and index from the typeID in meterTypes.
    /// Other times we read in these values from a database of transmitters.
    /// </summary>
    public class TransmitterData
    {
        #region Constructors
        /// <summary>
        /// Only the name is set. Position, powers and derived values keep their defaults until they
        /// are filled in and a SetupTrig method runs.
        /// </summary>
        public TransmitterData(string sector)
        {
            this.sectorName = sector;
        }

        public TransmitterData()
        {
            this.sectorName = "";
        }

        /// <summary>
        /// Copies the stored parameters, cosLat and elevation_and_height. The copy's antenna
        /// wrapper is a fresh empty one, IsInstalled is false, and SavedCRCValue is 0 until the
        /// copy runs SetupCRC or a SetupTrig method.
        /// </summary>
        public TransmitterData(TransmitterData t)
        {
            sectorName = t.sectorName;
            index = t.index;
            latLong = t.latLong;
            height = t.height;
            antennaPatternName = t.antennaPatternName;
            power_dBm = t.power_dBm;
            azimuth = t.azimuth;
            beam_tilt = t.beam_tilt;
            beam_tilt_azimuth = t.beam_tilt_azimuth;
            frequency = t.frequency;
            elevation_and_height = t.elevation_and_height;
            rx_noise_ix_dBm = t.rx_noise_ix_dBm;
            rx_gain = t.rx_gain;
            spacing = t.spacing;
            propMethod = t.propMethod;
            xLoss = t.xLoss;
            requiredCIN = t.requiredCIN;
            cost = t.cost;
            rangeKM = t.rangeKM;
            cosLat = t.cosLat;
        }
        #endregion

        #region Conveniences
        /// <summary>
        /// Takes longitude before latitude, while LatLongPt is built latitude first.
        /// </summary>
        public double GetDistanceKM_lng_lat(double lng, double lat)
        {
            var p = new LatLongPt(lat, lng);
            return Bearing.getDistanceGreatCircleHaversine(p, latLong);
        }

        /// <summary>
        /// This function updates stuff after the antenna pattern name has changed.
        /// </summary>
        public void SetupTrig_AntPatternWrapperForSingle()
        {
            // cosLat scales longitude differences in the fast distance methods. At latitude 60 it
            // is 0.5, so one degree of longitude counts as half a degree.
            cosLat = System.Math.Cos(latLong.latitude * Math.PI / 180);
            // Without a pattern name, neither the wrapper nor elevation_and_height is refreshed,
            // and both keep their earlier values.
            if (antennaPatternName != null)
            {
                theAntPat = new AntennaPatternWrapper(antennaPatternName, azimuth, beam_tilt, beam_tilt_azimuth);
                // Update the elevation slot.
                elevation_and_height = MeshUtilities.GetTerrainElevation(latLong.latitude, latLong.longitude, false) + height;
            }
            // The CRC is taken last because getCRCString includes elevation_and_height and
            // antennaPatternName, which the steps above may have just set.
            SetupCRC();
        }

        /// <summary>
        /// Tower variant: installs a multi-antenna list as the wrapper, then refreshes elevation
        /// regardless of antennaPatternName before taking the CRC.
        /// </summary>
        public void SetupTrig_AntPatternWrapperForTower(AntennaPatternList newAntPatList)
        {
            cosLat = System.Math.Cos(latLong.latitude * Math.PI / 180);
            this.TheAntennaWrapper = newAntPatList;

            // Update the elevation slot.
            elevation_and_height = MeshUtilities.GetTerrainElevation(latLong.latitude, latLong.longitude, false) + height;
            SetupCRC();
        }

        /// <summary>
        /// this uses cosLat
        /// </summary>
        public double getFastDistanceKM(LatLongPt x) {
            // Flat-earth approximation: the latitude difference and the cos-scaled longitude
            // difference, in degrees, form a right triangle, converted with
            // MeshParams.KM_PER_DEGREE. It depends on cosLat from a SetupTrig method; while cosLat
            // is still 0, the longitude difference is ignored.
            double dlat = x.latitude - latLong.latitude;
            double dlng = (x.longitude - latLong.longitude) * cosLat;
            double d = Math.Sqrt(dlat * dlat + dlng * dlng) * MeshParams.KM_PER_DEGREE;
            return d;
        }

        /// <summary>
        /// Great-circle (haversine) distance, which does not depend on cosLat.
        /// </summary>
        public double getDistanceKM(LatLongPt x)
        {
            return Bearing.getDistanceGreatCircleHaversine(x, latLong);
        }

        /// <summary>
        /// Squared distance in scaled degrees, with no square root or km conversion. It is only
        /// good for deciding which point is nearer, and it ranks points in the same order as
        /// getFastDistanceKM.
        /// </summary>
        public double getFastRelativeDistance2(LatLongPt x)
        {
            double dlat = x.latitude - latLong.latitude;
            double dlng = (x.longitude - latLong.longitude) * cosLat;
            return (dlat * dlat + dlng * dlng);
        }
        /// <summary>
        /// Same as the LatLongPt overload, with longitude passed first.
        /// </summary>
        public double getFastRelativeDistance2(double lngx, double latx)
        {
            double dlat = latx - latLong.latitude;
            double dlng = (lngx - latLong.longitude) * cosLat;
            return (dlat * dlat + dlng * dlng);
        }
        public override string ToString()
        {
            string x = antennaPatternName==null?"omni":antennaPatternName;
            // A null antennaPatternName prints as omni.
            return sectorName + " ap=" +x+"cos="+cosLat.ToString("######.###")+"@@" + latLong.ToFixedString();
        }
        #endregion

        #region Data
        public string sectorName;
        public  int index;
        public LatLongPt latLong = new LatLongPt();
        public double height;
        public string antennaPatternName;
        public double power_dBm;
        public double rx_noise_ix_dBm;
        public double rx_gain;
        public double azimuth;
        public double beam_tilt;
        public double beam_tilt_azimuth;
        public double frequency;
        public double requiredCIN;
        public double cost;

        private double elevation_and_height;

        public double Elevation_and_height
        {
            get
            {
                return elevation_and_height;
            }
            set
            {
                elevation_and_height = value;
            }
        }
        public double xLoss;



        public int propMethod;
        public double spacing;
        public double rangeKM;
        public bool IsInstalled = false;

        /// <summary>
        /// Holds the CRC of getCRCString as captured by SetupCRC. Comparing it with a fresh GetCRC
        /// can show whether any included field changed since setup.
        /// </summary>
        private uint savedCRCValue;
        public LatLongLabelPt toLatLonglabel() { return new LatLongLabelPt(latLong, this.sectorName); }

        public uint SavedCRCValue
        {
            get { return savedCRCValue; }
        }
        public void SetupCRC()
        {
            savedCRCValue = GetCRC();
        }

        /// <summary>
        /// Starts as an empty wrapper with no pattern, whose correction is 0 dB, until a SetupTrig
        /// method replaces it.
        /// </summary>
        private AntennaPatternWrapper theAntPat = new AntennaPatternWrapper();

        public AntennaPatternWrapper TheAntennaWrapper
        {
            get { return theAntPat; }
            set { theAntPat = value; }
        }
        /// <summary>
        /// Stays 0 until a SetupTrig method computes it from latLong.latitude.
        /// </summary>
        [NonSerialized]
        public double cosLat;
        #endregion

        /// <summary>
        /// Concatenates position, frequency, height, power, tilt, both azimuths, elevation, noise,
        /// gain, spacing, propMethod, pattern name, xLoss, required CIN and cost with no
        /// separators. The '#' formats print a zero as an empty string and drop padding zeros.
        /// frequency is rounded to a whole number, so 2400.3 and 2400.4 give the same text.
        /// sectorName, index and IsInstalled are not included.
        /// </summary>
        public string getCRCString()
        {
            string s = this.latLong.ToFixedString() + this.frequency.ToString("#######") +
                               this.height.ToString("#####.###") + this.power_dBm.ToString("#####.###");
            s += this.beam_tilt.ToString("#####.###");

            s += this.azimuth.ToString("#####.###");
            s += this.beam_tilt_azimuth.ToString("#####.###");

            s += this.elevation_and_height.ToString("#####.###");
            s += this.rx_noise_ix_dBm.ToString("#####.###");

            s += this.rx_gain.ToString("#####.###");
            s += this.spacing.ToString("###.###");
            s += propMethod.ToString();
            s += this.antennaPatternName;
            s += this.xLoss.ToString("###.###");
            s += this.requiredCIN.ToString("###.###");
            s += this.cost.ToString("###.###");

            return s;
        }

        /// <summary>
        /// CRC-32 of getCRCString, recomputed on every call.
        /// </summary>
        public uint GetCRC()
        {
            return ALLATIA.Util.CRC_32.getCRCforString(getCRCString());
        }

    }

    /// <summary>
    /// This is a stub for the transmitterData class defined in ALLATIAFrame
    /// to hold the sectorName and an index.
    /// </summary>
    [Serializable]
    public class TxEssentialData
    {
        public string SectorName { get; set; }
        public int Index { get; set; }
        public bool IsInstalled { get; set; }
        public TxEssentialData() { }
        public TxEssentialData(string name, int index, bool isInstalled)
        {
            this.SectorName = name;
            this.Index = index;
            this.IsInstalled = isInstalled;
        }
    }

    /// <summary>
    /// Holds an antenna's orientation as floats plus its loaded pattern. The pattern stays null
    /// when the filename is empty, when the file does not exist, or when loading throws.
    /// AntennaPatternWrapper turns a null pattern into a 0 dB correction.
    /// </summary>
    public class simpleAntenna
    {
        public float Azimuth;
        public float Beam_tilt;
        public float Beam_tilt_az;
        public AntennaPattern theAntennaPattern;
        public simpleAntenna() { }
        public simpleAntenna(string filename, double _azimuth, double _beam_tilt, double _beam_tilt_az)
        {
            Azimuth = (float)_azimuth; Beam_tilt = (float)_beam_tilt; Beam_tilt_az = (float)_beam_tilt_az;
            if (filename != "")
            {
                if (System.IO.File.Exists(filename))
                {
                    int errorcode = 0;
                    // Load failures are seen here only as exceptions, which are caught and leave
                    // the pattern null.
                    try
                    {
                        Singleton.LoadAntennaPattern(filename, ref errorcode, ref theAntennaPattern);
                    }
                    catch (Exception)
                    {
                        this.theAntennaPattern = null;
                    }
                }
                else { theAntennaPattern = null; }
            }

        }
    }

    /// <summary>
    /// Adds a power value, which AntennaPatternList rewrites to be relative to its first antenna.
    /// </summary>
    public class SimpleAntennaAndPower : simpleAntenna
    {
        public double power;
        public SimpleAntennaAndPower(string filename, double _azimuth, double _beam_tilt, double _beam_tilt_az, double _power)
            : base(filename, _azimuth, _beam_tilt, _beam_tilt_az)
        {
            this.power = _power;
        }
    }



    public class AntennaPatternWrapper : simpleAntenna
    {
        public AntennaPatternWrapper() { }
        public AntennaPatternWrapper(string filename, double _azimuth, double _beam_tilt, double _beam_tilt_az)
            : base(filename, _azimuth, _beam_tilt, _beam_tilt_az) { }
        public virtual bool HasAntennaPattern()
        {
            return this.theAntennaPattern != null;
        }

        /// <summary>
        /// Multiplies the horizontal and vertical pattern values for the given direction and
        /// converts the product to dB with 20·log10. For example, 0.5 × 0.8 = 0.4 gives about -7.96
        /// dB. A product of 0 gives negative infinity.
        /// </summary>
        public virtual double getCorrectionDB(double azimuth, double elev)
        {
            if (theAntennaPattern == null) { return 0; }

            double horz, vert;
            theAntennaPattern.getPatternValue(azimuth, elev, Azimuth, Beam_tilt, Beam_tilt_az, out horz, out vert);
            double patternValue = horz * vert;

            return 20 * Math.Log10(patternValue);
        }
    }


    /// <summary>
    /// Combines several antennas on one tower. Each later antenna's power is stored relative to the
    /// first, and the correction for a direction is the largest of each antenna's pattern dB plus
    /// its relative power.
    /// </summary>
    public class AntennaPatternList : AntennaPatternWrapper
    {
        List<SimpleAntennaAndPower> theAntennas = new List<SimpleAntennaAndPower>();
        public AntennaPatternList() { }
        public void addAnAntenna(SimpleAntennaAndPower simAnt)
        {
            // Example: with the first antenna at 40 dBm, a second one added at 43 dBm is stored
            // with power 3, and GetCorrection later adds those 3 dB to its pattern value. The
            // object passed in is itself modified.
            if (theAntennas.Count > 0) { simAnt.power -= theAntennas[0].power; }
            theAntennas.Add(simAnt);
        }
        public void addAnAntenna(string filename, double _azimuth, double _beam_tilt, double _beam_tilt_az, double _power)
        {
            addAnAntenna(new SimpleAntennaAndPower(filename, _azimuth, _beam_tilt, _beam_tilt_az, _power));
        }

        private double GetCorrection(double azimuth, double elev, SimpleAntennaAndPower sa, bool isFirst)
        {
            double ret = 0;
            if (sa.theAntennaPattern != null)
            {
                double horz, vert;
                sa.theAntennaPattern.getPatternValue(azimuth, elev, sa.Azimuth, sa.Beam_tilt, sa.Beam_tilt_az, out horz, out vert);
                double patternValue = horz * vert;

                ret = 20 * Math.Log10(patternValue);
            }
            // The first antenna is the reference and gets no power offset.
            if (!isFirst) ret += sa.power;
            return ret;
        }
        /// <summary>
        /// Takes the maximum, not a sum. A first pattern at -10 dB and a second at -15 dB with +3
        /// relative power give max(-10, -12) = -10 dB. With no antennas the result is 0.
        /// </summary>
        public override double getCorrectionDB(double azimuth, double elev)
        {
            if (theAntennas.Count == 0) { return 0; }
            double _azimuth = azimuth;
            double _elev = elev;
            double _correction = GetCorrection(_azimuth, _elev, theAntennas[0], true);

            if (theAntennas.Count > 1)
            {
                for (int j = 1; j < theAntennas.Count; j++)
                {
                    _correction = Math.Max(_correction, GetCorrection(_azimuth, _elev, theAntennas[j], false));
                }
            }
            return _correction;
        }

        /// <summary>
        /// True whenever any antenna has been added, even if none of their patterns loaded.
        /// </summary>
        public override bool HasAntennaPattern()
        {
            return this.theAntennas.Count > 0;
        }
    }


    /// <summary>
    /// This had to be a wrapper for the AntennaPattern because I am not sure what
    /// somebody did when an antenna pattern was not set up.
    /// It then just returned 0 correction all the time.
    /// </summary>
    public class AntennaPatternUser
    {
        #region Data
        /// <summary>
        /// One slot per AntennaPatternSetting, at its position in the constructor's list, and null
        /// where no pattern was loaded.
        /// </summary>
        private AntennaPattern[] theAntennaPattern;
        #endregion

        /// <summary>
        /// meter_type_ is a position in the settings list, not a meterTypeID value. The result uses
        /// only the horizontal pattern, relative to that setting's azimuth, plus the pattern's own
        /// antennaGain. A gain of 15 dB and a pattern value of 0.5 give about 15 - 6.02 = 8.98 dB.
        /// A position outside the array throws.
        /// </summary>
        public double getCorrectionDB(int meter_type_, double azimuth, double bmt, double bmtaz)
        {
            if (theAntennaPattern[meter_type_] == null) { return 0; }

            double patternValue = theAntennaPattern[meter_type_].getHorizontalPatternValue((float)azimuth, (float)apss[meter_type_].azimuth);
            double ret = theAntennaPattern[meter_type_].antennaGain + 20 * Math.Log10(patternValue);

            return ret;
        }

        /// <summary>
        /// Lists the positions whose pattern loaded; these are the values to pass as meter_type_ to
        /// getCorrectionDB.
        /// </summary>
        public List<int> getActiveMeterTypes()
        {
            var ret = new List<int>();
            for (int j = 0; j < apss.Count; j++)
            {
                if (theAntennaPattern[j] != null) { ret.Add(j); }
            }
            return ret;
        }

        /// <summary>
        /// Counts the loaded patterns, which equals getActiveMeterTypes().Count.
        /// </summary>
        public int HowManyPatterns()
        {
            int ret = 0;
            for (var j = 0; j < theAntennaPattern.Length; j++)
                if (theAntennaPattern[j] != null) { ret++; }
            return ret;
        }


        // for Disk based ant pats
        #region Constructors
        public AntennaPatternUser(List<AntennaPatternSetting> laps)
        {
            apss = new List<AntennaPatternSetting>();
            apss = laps;
            // Patterns load in list order. A missing file or an empty filename leaves the slot
            // null. A loading exception also leaves it null, but shows a message box naming the
            // file and the error.
            theAntennaPattern = new AntennaPattern[laps.Count];
            for (int j = 0; j < apss.Count; j++)
            {
                if (apss[j].filename != "")
                {
                    if (System.IO.File.Exists(apss[j].filename))
                    {
                        int errorcode = 0;
                        try
                        {
                            Singleton.LoadAntennaPattern(apss[j].filename, ref errorcode, ref theAntennaPattern[j]);
                        }
                        catch (Exception ex)
                        {
                            this.theAntennaPattern[j] = null;
                            MessageBox.Show("Failure to initialize ant pat:" + apss[j].filename + "\n" + ex.Message);
                        }
                    }
                    else { theAntennaPattern[j] = null; }
                }
                // else AntennaPattern is left as null and weird stuff will ensue.
            }
        }
        #endregion

        /// <summary>
        /// The constructor's list object itself is kept, so later edits to its entries' azimuths
        /// are seen by getCorrectionDB.
        /// </summary>
        List<AntennaPatternSetting> apss;
    }


    /// <summary>
    /// This class governs only the setting of an antenna pattern for a particular 
    /// Meter type, with the azimuth having possibly the beam tilt factored in ...
    /// and the filename being reasonable, and the antenna pattern knowing its own gain (dB).
    /// </summary>
    public class AntennaPatternSetting
    {
        public int meterTypeID;
        public string filename = "";
        public double azimuth;
        public double beam_tilt;
        public double beam_tilt_az;

        public AntennaPatternSetting() { }
        public AntennaPatternSetting(int _meterTypeID) { meterTypeID = _meterTypeID; }
        public AntennaPatternSetting(int _meterTypeID, string _filename, double _azimuth, double _beam_t, double _beam_t_az)
        {
            meterTypeID = _meterTypeID;
            filename = _filename;
            azimuth = _azimuth;
            beam_tilt = _beam_t;
            beam_tilt_az = _beam_t_az;
        }

        /// <summary>
        /// beam_tilt_az is appended only when it is nonzero, under the same beam tilt label, and
        /// the filename follows directly after it.
        /// </summary>
        public string getDisplay()
        {
            string x = "";
            if (beam_tilt_az != 0) { x = " beam tilt=" + beam_tilt_az.ToString("###.0#") + "  "; }
            return "ID =  " + meterTypeID.ToString() + " azimuth=" + azimuth.ToString("###.0#") + " beam tilt=" + beam_tilt.ToString("###.0#") + x + filename;
        }
    }
}
