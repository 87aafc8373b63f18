/*
 * Tracks, for each meter or repeater id, a ranked list of candidate connections (direct to a
 * server, or through a repeater) with one selected index, and balances load between servers by
 * changing those selections. Connections are added with addDirectConnectionToServer and addRepCNX,
 * then SorDictionaryForStrongest ranks each list and reorders the tied lowest-hop tier by the
 * margin of its root link. The load maps, DumpDictforSrv and the leveling methods (DoTheSwapping,
 * LevelOverLoadedBase) all read each entry's selected connection. A connection's repID is itself a
 * key in dictRepCnx, which is how repeater chains are walked upward. The repeater-coverage and
 * histogram helpers pick which repeaters a base needs, using each meter's first connection at that
 * base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Concurrent;
using BraleVio;
using System.Windows.Forms;

namespace AMeshModel.SOLNEVAN
{
    /// <summary>
    /// Every method below reads or rewrites the shared dictRepCnx, so the order of calls matters:
    /// build it, sort it, then derive loads or level it.
    /// </summary>
    internal class CNXManager
    {
        public CNXManager()
        {
           
        }
        /// <summary>
        /// Used only by DoTheSwapping, to fetch the child fan below a repeater on the server it
        /// currently uses.
        /// </summary>
        internal MasterClass master = new MasterClass();
        /// <summary>
        /// A ListRepeaterCon holds the candidate connections for one id plus the index of the one
        /// in use; each list is created on the first add for its id.
        /// </summary>
        internal Dictionary<int, ListRepeaterCon> dictRepCnx = new Dictionary<int, ListRepeaterCon>();         // repeaterID, listOfPossibleConnections
        /// <summary>
        /// Nothing in this class assigns it; LevelOverLoadedBase reads it without a null check, so
        /// it must be set from outside before that call.
        /// </summary>
        internal Dictionary<int, List<int>> InitialLoading;
        /// <summary>
        /// Rebuilt by both createMap methods; a meter linked through a repeater is keyed by that
        /// repeater's id, and a direct link (repID -1) is keyed by its server id.
        /// </summary>
        internal Dictionary<int, List<int>> dictRepLoading;

        internal int dictCount()
        {
            return dictRepCnx.Count;
        }

        /// <summary>
        /// Groups each entry's selected connection, when it carries immediateLoad, under the
        /// repeater or server that feeds it. For example, meter 7 selected through repeater 12 is
        /// added to dictRepLoading[12], and meter 8 with repID -1 on server 3 is added to
        /// dictRepLoading[3].
        /// </summary>
        internal void createMapReapeterLoading()
        {
            int count = 0;
            foreach (KeyValuePair<int, ListRepeaterCon> entry in dictRepCnx)
            {
                if (entry.Value.selected > 0)
                {
                    count++;
                }
            }

            // A new map on each call, so lists from an earlier call are dropped rather than
            // appended to.
            dictRepLoading = new Dictionary<int, List<int>>();

            foreach (KeyValuePair<int, ListRepeaterCon> entry in dictRepCnx)
            {
                // getSelected indexes inner with selected, so selected must be within the list's
                // range.
                RepeaterCon rc = entry.Value.getSelected();
                if (rc.immediateLoad)
                {
                    int serverID = rc.repID == -1 ? rc.serverID : rc.repID;

                    List<int> lstUROs;
                    // Creating and storing the list on first sight keeps exactly one list per
                    // feeding id, and later meters are appended to it.
                    if (!dictRepLoading.TryGetValue(serverID, out lstUROs))
                    {
                        lstUROs = new List<int>();
                        dictRepLoading[serverID] = lstUROs;
                    }
                    lstUROs.Add(rc.uroID);
                }
            }
        }

        /// <summary>
        /// Builds the same repeater-or-server map as createMapReapeterLoading, meant to run after
        /// leveling has moved selected indices, so the keys reflect the new choices.
        /// </summary>
        internal void createMapReapeterLoadingPostLeveling()
        {

            dictRepLoading = new Dictionary<int, List<int>>();

            foreach (KeyValuePair<int, ListRepeaterCon> entry in dictRepCnx)
            {
                RepeaterCon rc = entry.Value.getSelected();
                if (rc.immediateLoad)
                {
                    int serverID = rc.repID == -1 ? rc.serverID : rc.repID;

                    List<int> lstUROs;
                    if (!dictRepLoading.TryGetValue(serverID, out lstUROs))
                    {
                        lstUROs = new List<int>();
                        dictRepLoading[serverID] = lstUROs;
                    }
                    lstUROs.Add(rc.uroID);
                }
            }

  
        }

        /// <summary>
        /// Returns one text line for each entry whose selected connection is on server srv2dmp,
        /// ordered by the selected repID; a direct link's repID of -1 sorts ahead of any
        /// non-negative repeater id.
        /// </summary>
        internal List<string> DumpDictforSrv(int srv2dmp)
        {
            List<string> ret = new List<string>();

            foreach (KeyValuePair<int, ListRepeaterCon> entry in dictRepCnx.AsEnumerable().OrderBy(i => i.Value.getSelected().repID))
            {
                if (entry.Value.getSelected().serverID == srv2dmp)
                {
                    ret.Add(entry.Value.getSelected().ToString());
                }
            }
            return ret;
        }

        /// <summary>
        /// Appends a direct server connection for uroID without the duplicate check that addRepCNX
        /// makes; storing lrc back only matters when it was just created.
        /// </summary>
        internal void addDirectConnectionToServer(int uroID, int SrvID, double margin, bool hasLoad)
        {
            ListRepeaterCon lrc;
            if (!dictRepCnx.TryGetValue(uroID, out lrc))
            {
                lrc = new ListRepeaterCon();
            }
            lrc.Add(new RepeaterCon(uroID, SrvID, margin, hasLoad));

            dictRepCnx[uroID] = lrc;
        }

        /// <summary>
        /// Adds a connection through repeater repID at hop gen + 1, so a repeater at gen 0 gives
        /// its child hop 1. Returns true when the list already holds an entry equal to the new one
        /// under RepeaterCon's == operator, and in that case adds nothing; returns false after
        /// adding.
        /// </summary>
        internal bool addRepCNX(int uroID, int repID, int SrvID, int gen, double pathMarg, bool isdirect)
        {
            int myHops = gen + 1;
            RepeaterCon newRec = new RepeaterCon(uroID, repID, SrvID, myHops, pathMarg, isdirect);

            ListRepeaterCon lrcClient;
            if (!dictRepCnx.TryGetValue(uroID, out lrcClient))
            {
                lrcClient = new ListRepeaterCon();
            }
            else
            {
                foreach (RepeaterCon rc in lrcClient.inner)
                {
                    if (newRec == rc)
                    {
                        return true;
                    }
                }
            }

            lrcClient.Add(newRec);
            dictRepCnx[uroID] = lrcClient;
            return false;
        }

        /// <summary>
        /// Ranks every list with SortByStrongest; when that reports that the two best entries share
        /// a hop level, the tied tier is reordered by root-link margin. It should run after all
        /// connections are added, because the root lookups read other entries' lists.
        /// </summary>
        internal void SorDictionaryForStrongest()
        {
            int downCount = 0;
            int nSorted = 0;
            foreach (KeyValuePair<int, ListRepeaterCon> entry in dictRepCnx)
            {
                if (entry.Value.SortByStrongest())
                {
                    MakeSureStrongestLinkAtBaseIsSelsectedAsFirst(entry.Value);
                    nSorted++;
                }
                downCount += entry.Value.inner.Count;
            }
        }
        /// <summary>
        /// Expects lrc sorted with its lowest hop level first. It finds the run of entries sharing
        /// that hop, scores each by the margin of the hop-0 link at the root of its chain, and
        /// rewrites that run strongest first. Example: tier A with root margin 5 and B with root
        /// margin 9 becomes B, A, and B's margin is set to 9. Entries after the tier are left where
        /// they were.
        /// </summary>
        internal void MakeSureStrongestLinkAtBaseIsSelsectedAsFirst(ListRepeaterCon lrc)
        {
            List<RepeaterCon> reSorted = new List<RepeaterCon>();
            //first find all the links at the lowest hop
            int myHop = lrc.inner[0].hopLevel;
            int MaxHopIndex = 0;
            for (int i = 1; i < lrc.inner.Count; i++)
            {
                if (lrc.inner[i].hopLevel != myHop)
                {
                    break;
                }
                // The scan stops at the first different hop level, so MaxHopIndex is the last
                // index of the leading tier only if the list is sorted by hop.
                MaxHopIndex = i;
            }

            //now we have the list of things at the lowest hop. now we check each ones strength to the server at the root of the tree
            Dictionary<int, double> strengthDict = new Dictionary<int, double>();
            for (int i = 0; i <= MaxHopIndex; i++)
            {
                // Entries whose chain cannot be traced score double.MinValue, so they end up last
                // in the tier.
                double dStreng = getMarginForRootSrvRepLink(lrc.inner[i]);
                strengthDict[i] = dStreng;
            }

            //we have the strengths in a dictionary now using the index of the RC and the strengh of the root chain. Lets loop through it based on strongest to the RC at the base

            foreach (KeyValuePair<int, double> entry in strengthDict.AsEnumerable().OrderBy(key => -key.Value))
            {
                // A new instance is made, so the margin overwrite below does not alter the
                // original object, which other lists or lookups may still reference.
                RepeaterCon rc = new RepeaterCon(lrc.inner[entry.Key]);
                rc.margin = entry.Value;
                reSorted.Add(rc);
            }
            // Only the first reSorted.Count positions, exactly the tier, are overwritten.
            for (int i = 0; i < reSorted.Count; i++)
            {
                lrc.inner[i] = reSorted[i];
            }

        }
        /// <summary>
        /// Exchanges two entries in place; selected is not adjusted, so it keeps pointing at the
        /// same index, not the same connection.
        /// </summary>
        public static void SwapLRC(ListRepeaterCon lrc, int indexA, int indexB)
        {
            RepeaterCon temp = lrc.inner[indexA];
            lrc.inner[indexA] = lrc.inner[indexB];
            lrc.inner[indexB] = temp;
        }
        /// <summary>
        /// A hop-0 link scores its own margin; a deeper link scores the margin of the hop-0 link
        /// found at the root of its chain, or double.MinValue when the chain breaks.
        /// </summary>
        private double getMarginForRootSrvRepLink(RepeaterCon rc)
        {
            if (rc.hopLevel == 0)
            {
                return rc.margin;
            }
            RepeaterCon rootRC = GetRootRC(rc);
            if (ReferenceEquals(rootRC, null))
            {
                return double.MinValue;
            }

            return rootRC.margin;

        }

        /// <summary>
        /// Walks upward from rcIN: it looks up the feeding repeater's own list, takes that
        /// repeater's lowest-hop connection to the same server, and repeats until a hop-0 link is
        /// reached. Returns null when a repeater has no list or no connection to that server.
        /// </summary>
        private RepeaterCon GetRootRC(RepeaterCon rcIN)
        {
            int servID = rcIN.serverID;
            ListRepeaterCon lrc;
            if (!dictRepCnx.TryGetValue(rcIN.repID, out lrc))
            {
                return null;
            }
            RepeaterCon rc = GetLowestHopAtServer(servID, lrc);
            while (!ReferenceEquals(rc, null))
            {
                if (rc.hopLevel == 0)
                {
                    return rc;
                }
                if (!dictRepCnx.TryGetValue(rc.repID, out lrc))
                {
                    return null;
                }
                rc = GetLowestHopAtServer(servID, lrc);
            }
            return null;
        }
        /// <summary>
        /// Picks the lowest hopLevel among entries on servId; the strict &lt; keeps the first of
        /// equal hops. Returns null when the list has no entry for that server.
        /// </summary>
        internal RepeaterCon GetLowestHopAtServer(int servId, ListRepeaterCon lrc)
        {
            int selIndex = -1;
            int currHop = int.MaxValue;
            for (int i = 0; i < lrc.inner.Count; i++)
            {
                if (lrc.inner[i].serverID == servId && lrc.inner[i].hopLevel < currHop)
                {
                    currHop = lrc.inner[i].hopLevel;
                    selIndex = i;
                }
            }
            if (selIndex == -1)
            {
                return null;
            }
            return lrc.inner[selIndex];
        }

        /// <summary>
        /// Returns a fresh map from server id to the ids whose selected connection carries
        /// immediateLoad. Unlike the createMap methods it always keys by serverID, even for
        /// repeater links, and it leaves dictRepLoading untouched.
        /// </summary>
        internal Dictionary<int, List<int>> GetLoadsForAllServers()
        {
            Dictionary<int, List<int>> BaseLoads = new Dictionary<int, List<int>>();
            foreach (KeyValuePair<int, ListRepeaterCon> entry in dictRepCnx)
            {
                RepeaterCon rc = entry.Value.getSelected();
                if (rc.immediateLoad)
                {
                    List<int> lstUROs;
                    if ( !BaseLoads.TryGetValue(rc.serverID, out lstUROs))
                    {
                        lstUROs = new List<int>();
                        BaseLoads[rc.serverID] = lstUROs;
                    }
                    lstUROs.Add(rc.uroID);
                }
            }

            return BaseLoads; 
        }

        /// <summary>
        /// Selects the first entry on altSrv and reports its repID (-1 for a direct link). Returns
        /// false with the sentinel -999999 when none exists, which callers detect as a value below
        /// -1. It changes selected on the list it is given, so callers probe with a copy.
        /// </summary>
        private bool SetAltServer(ListRepeaterCon theList, int altSrv, out int RepToProcess)
        {
            for (int i = 0; i < theList.inner.Count; i++)
            {
                if (theList.inner[i].serverID == altSrv)
                {
                    theList.selected = i;
                    RepToProcess = theList.inner[i].repID;
                    return true;
                }
            }
            RepToProcess = -999999;
            return false;

        }

        /// <summary>
        /// Moves load from origSrv to alternate servers and updates basePopulation in place.
        /// altRepCon must hold its hop-0 entries first and its deeper entries grouped by contiguous
        /// repID, because the first loop stops at the first deeper hop and the grouping splits
        /// whenever repID changes. Nothing happens when origSrv has no population entry.
        /// </summary>
        internal void DoTheSwapping(int origSrv, List<RepeaterCon> altRepCon, Dictionary<int,int> basePopulation, int maxCap, int topOff, int maxHopLevel)
        {
            int popOfSrcServer;
            if (!basePopulation.TryGetValue(origSrv, out popOfSrcServer))
            {
                return;
            }
            List<List<RepeaterCon>> altRepIDGrouping = new List<List<RepeaterCon>>();
            //do the meter links first
           
            foreach (RepeaterCon rc in altRepCon)
            {
                int altServer = rc.serverID;
                if (rc.hopLevel > 0)
                {
                    // Relies on the ordering above: everything after the first deeper entry
                    // belongs to the repeater groups.
                    break;
                }
                int popOfAltServ;
                if (basePopulation.TryGetValue(altServer, out popOfAltServ))
                {   //its in the list of servers
                    // Example with maxCap 50 and topOff 60: source 52 and alternate 59 moves one
                    // meter, leaving 51 and 60; a second meter to that same alternate is refused,
                    // since 60 is not below 60.
                    if (popOfSrcServer > maxCap) // there are too many going to the origSrv and the alt server can take one
                    {
                        if (popOfAltServ < topOff)
                        {
                            ListRepeaterCon lrc;
                            if (dictRepCnx.TryGetValue(rc.uroID, out lrc))
                            {
                                int set;
                                if (SetAltServer(lrc, altServer, out set))
                                {
                                    //update the lists
                                    basePopulation[altServer] = popOfAltServ + 1;
                                    basePopulation[origSrv] = --popOfSrcServer;
                                }

                            }
                        }
                    }
                }
 
            }

            //now  figure out the repeaters that can be moved over. gotta do it by repeater links 
            int lastRepID = -1;
            // Splits the deeper entries into runs that share a repID, so each run is the set of
            // meters one repeater would carry across.
            List<RepeaterCon> currentGroup = null;
            foreach (RepeaterCon rc in altRepCon)
            {
                if (rc.hopLevel == 0)
                {
                    continue;
                }
                int thisRep = rc.repID;
                if (thisRep != lastRepID)
                {
                    if (currentGroup != null)
                    {
                        altRepIDGrouping.Add(currentGroup);
                    }
                    currentGroup = new List<RepeaterCon>();
                    lastRepID = thisRep;
                }
                currentGroup.Add(rc);

            }
            if (currentGroup != null)
            {
                altRepIDGrouping.Add(currentGroup);
            }

            foreach (List<RepeaterCon> group in altRepIDGrouping)
            {
                int altServer = group[0].serverID;
                int popOfAltServ;
                if (basePopulation.TryGetValue(altServer, out popOfAltServ))
                {   //its in the list of servers
                    // A group moves only if the source base would still be over maxCap after
                    // removing the group and the alternate base stays below topOff minus the group
                    // size. With topOff 100 and 4 meters in the group, the alternate base must
                    // hold fewer than 96.
                    bool CanMove = popOfSrcServer - group.Count > maxCap && popOfAltServ < (topOff - group.Count);
                    //now we have to select that alt major in the source list for all the assoc down meters

                    if (CanMove)
                    {
                        // The group's repID is the repeater whose own link must also move; its
                        // selected server decides which server map supplies the fan below it.
                        int repID = group[0].repID;
                        int hopLevel = group[0].hopLevel;
                        bool ShouldProceed = false;
                        ListRepeaterCon lrc;
                        if (dictRepCnx.TryGetValue(repID, out lrc))
                        {
                            int k = lrc.getSelected().serverID;
                            // The fan's ids are the repeaters that get switched to altServer
                            // further down, once the parent repeater has moved.
                            List<IDHop> Fan = master.GetRCMapForServer(k).getChildFan(repID, hopLevel);
                            int maxHop = 0;
                            bool FanExists = (Fan != null && Fan.Count > 0);
                            if (FanExists)
                            {
                                maxHop = IDHop.SortIDHopListAndReturnHighHop(Fan);
                            }
                            // With no fan, maxHop stays 0, so only a non-empty fan can fail the
                            // hop limit.
                            if (maxHop <= maxHopLevel)
                            {
                                int set;
                                // The first SetAltServer probes a copy, so lrc.selected is
                                // untouched. If the repeater reaches altServer through another
                                // repeater (set > 0), AltChainExists checks the whole upstream
                                // chain. The real selection runs last, so a failed probe changes
                                // nothing. A direct link (set -1) skips the chain check.
                                if (SetAltServer(new ListRepeaterCon(lrc), altServer, out set) && (set <= 0 || AltChainExists(set, altServer)) && SetAltServer(lrc, altServer, out set))
                                {
                                    //update the lists
                                    basePopulation[altServer] = popOfAltServ + group.Count;
                                    // The local count is kept current, so later groups are tested
                                    // against the reduced source population.
                                    popOfSrcServer = popOfSrcServer - group.Count;

                                    basePopulation[origSrv] = popOfSrcServer;
                                    if (set > 0)
                                    {
                                        // Switches every upstream repeater on the chain to
                                        // altServer; ShouldProceed becomes false if the walk hits
                                        // a repeater without a list or without a link to
                                        // altServer.
                                        ShouldProceed = SetAltServerForRepChain(set, altServer);
                                  
                                    }
                                    else
                                    {
                                        ShouldProceed = true;
                                    }
                                }
                            }
                            if (FanExists && ShouldProceed)
                            {

                                // The fan's repeaters are switched only when the parent repeater
                                // itself was moved.
                                foreach (IDHop rep2Move in Fan)
                                {
                                    ListRepeaterCon rrlc;
                                    if (dictRepCnx.TryGetValue(rep2Move.id, out rrlc))
                                    {
                                        int dump;
                                        // The result is ignored: a fan repeater with no link to
                                        // altServer keeps its current selection.
                                        SetAltServer(rrlc, altServer, out dump);
                                    }
                                }

                            }
                        }
                        // The meters themselves are switched only after their repeater path has
                        // been moved.
                        if (ShouldProceed)
                        {
                            foreach (RepeaterCon r in group)
                            {
                                ListRepeaterCon lrcl;
                                dictRepCnx.TryGetValue(r.uroID, out lrcl);
                                int dump;
                                SetAltServer(lrcl, altServer, out dump);
                            }
                        }

                       
                    }

                }

            }
        }

        /// <summary>
        /// Read-only walk up a repeater chain, probing copies: reaching a direct link (-1) means
        /// the chain can reach altServer, while the sentinel or a missing repeater means it cannot.
        /// Example: repeater 12 reaches altServer through 30, and 30 reaches it directly, so the
        /// result is true.
        /// </summary>
        private bool AltChainExists(int repID, int altServer)
        {
            ListRepeaterCon rall;
            if (!dictRepCnx.TryGetValue(repID, out rall))
            {
                return false;
            }
            int nextRep;
            SetAltServer(new ListRepeaterCon(rall), altServer, out nextRep);
            if (nextRep < -1)
            {
                return false;
            }
            return nextRep == -1 || AltChainExists(nextRep, altServer);
        }

        /// <summary>
        /// Same walk as AltChainExists, but it sets selected on each repeater's real list. A
        /// failure partway leaves the repeaters already switched in their new state.
        /// </summary>
        private bool SetAltServerForRepChain(int repID, int altServer)
        {
            ListRepeaterCon rall;
            if (dictRepCnx.TryGetValue(repID, out rall))
            {
                int nextRep;
                SetAltServer(rall, altServer, out nextRep);
                if (nextRep == -1)
                {
                    return true;
                }
                else if (nextRep < -1 )
                {
                    return false;
                }
                return SetAltServerForRepChain(nextRep, altServer);
            }
            else
            {
                return false;
            }


        }

        /// <summary>
        /// For each id listed under baseID in InitialLoading, takes its first connection on any
        /// server in underLoadedBase, trying those servers in list order, so earlier entries get
        /// priority. Ids with no such connection are skipped.
        /// </summary>
        internal List<RepeaterCon> LevelOverLoadedBase(
                                                        int baseID,
                                                        List<int> underLoadedBase,
                                                        ref Dictionary<int, int> basePopulation,
                                                        int maxCap,
                                                        int topOff
                                                      )
        {
            List<RepeaterCon> lstRep2Move = new List<RepeaterCon>();

            List<int> lstUROID;

            // currSrv is the base we need to lighten the load on
            if (!InitialLoading.TryGetValue(baseID, out lstUROID))
            {
                // A base with no initial loading entry yields an empty list, not null.
                return lstRep2Move;
            }

            foreach (int thisURO in lstUROID)
            {
                ListRepeaterCon lrc;
                if(dictRepCnx.TryGetValue (thisURO,out lrc))
                {
                    RepeaterCon rc = lrc.getAltRepeaterConnection(underLoadedBase);
                    if (!ReferenceEquals(rc, null))
                    {
                        lstRep2Move.Add(rc);
                    }
                }
            }
            return lstRep2Move;
        }

        /// <summary>
        /// Returns a new list holding only the entries on baseId, with the same objects in the same
        /// order; its selected is 0.
        /// </summary>
        internal ListRepeaterCon TrimListRepeaterConToBaseId(int baseId, ListRepeaterCon lrc)
        {
            ListRepeaterCon ret = new ListRepeaterCon();
            for (int i = 0; i < lrc.inner.Count; i++)
            {
                if (lrc.inner[i].serverID == baseId)
                {
                    ret.inner.Add(lrc.inner[i]);
                }
            }
            return ret;
        } 

        /// <summary>
        /// Keeps only the leading run of entries that share the first hop level; for example, hops
        /// 1, 1, 2 keep the first two. It needs a non-empty list sorted by ascending hop.
        /// </summary>
        internal ListRepeaterCon TrimListRepeaterCon(ListRepeaterCon lrc)
        {
            ListRepeaterCon ret = new ListRepeaterCon();

            int firstHop = lrc.inner[0].hopLevel;

            for (int i = 0; i < lrc.inner.Count; i++)
            {
                int hopLevel = lrc.inner[i].hopLevel;
                if (hopLevel > firstHop)//sorted by hop level
                {
                    return ret;
                }
                ret.inner.Add(lrc.inner[i]);
            }

            return ret;
        }

        /// <summary>
        /// Builds a new dictionary of trimmed lists; the input dictionary is not modified, though
        /// the connection objects are shared.
        /// </summary>
        internal Dictionary<int, ListRepeaterCon> TrimDict(Dictionary<int, ListRepeaterCon> dict)
        {
            Dictionary<int, ListRepeaterCon> ret = new Dictionary<int, ListRepeaterCon>();

            foreach (KeyValuePair<int, ListRepeaterCon> entry in dict)
            {
                ret[entry.Key] = TrimListRepeaterCon(entry.Value);
            }

            return ret;
        }

        /// <summary>
        /// Adds rcIN's repeater and then follows that repeater's own first connection at baseID
        /// upward, adding each repeater met. The walk stops once the link is at hop 1 or less.
        /// </summary>
        private void addStrongestReps(int baseID , RepeaterCon rcIN, HashSet<int> Reps)
        {
            int rep = rcIN.repID;
            Reps.Add(rep);
            if (rcIN.hopLevel <= 1)
            {
                return;
            }
            ListRepeaterCon lrc;
            if (dictRepCnx.TryGetValue(rep, out lrc))
            {
                // getSelectedAtBase takes the first entry at the base, not the selected one, and
                // returns null when there is none, so each repeater on the path needs a connection
                // at baseID.
                RepeaterCon rc = lrc.getSelectedAtBase(baseID); 
                int rcHopLevel = rc.hopLevel;
                if (rcHopLevel > 0)
                {
                    addStrongestReps(baseID,rc, Reps);
                }
            }
        }

        /// <summary>
        /// Returns the repeaters needed by the meters' first connections at baseID, and through
        /// hist the count of meters per hop level. For example, hop levels 0, 1, 1, 3 give hist [1,
        /// 2, 0, 1]. At least one meter must be found, since MakeHist takes a Max.
        /// </summary>
        internal HashSet<int> getStrongestRequiredRepeaters(int baseID, List<int> meterIDs, out List<int>hist)
        {
            List<int> histogram = new List<int>();
            HashSet<int> required = new HashSet<int>();
            List<int> needReps = new List<int>();
            foreach (int meterID in meterIDs)
            {
                ListRepeaterCon lrc;
                if (dictRepCnx.TryGetValue(meterID, out lrc))
                {
                    RepeaterCon trc = lrc.getSelectedAtBase(baseID);
                    int rcHopLevel = trc.hopLevel;
                    histogram.Add(rcHopLevel);//record the hop level in a histogram
                    if (rcHopLevel > 0)
                    {
                        needReps.Add(meterID);
                        addStrongestReps(baseID, trc, required);
                    }

                }


            }
            hist = MakeHist(histogram);
            return required;
        }

        /// <summary>
        /// Sums two histograms index by index, treating missing positions as zero: [1, 2] plus [0,
        /// 1, 4] gives [1, 3, 4].
        /// </summary>
        internal List<int> CombineHistograms(List<int> a, List<int> b)
        {
            List<int> ret = new List<int>();
            int n = Math.Max(a.Count, b.Count);
            for (int i = 0; i < n; i++)
            {
                int sum = 0;
                if (i < a.Count)
                {
                    sum += a[i];
                }
                if (i < b.Count)
                {
                    sum += b[i];
                }
                ret.Add(sum);
            }
            return ret;
        }

        /// <summary>
        /// Counts how often each value occurs, indexed by the value. x must be non-empty and free
        /// of negatives, because Max sizes the array and each value is used as an index.
        /// </summary>
        internal static List<int> MakeHist(List<int> x)
        {
            int max = x.Max();
            int[] hist = new int[max + 1];

            foreach (int a in x)
            {
                hist[a] = hist[a] + 1;
            }
            return hist.ToList();
        }



        /// <summary>
        /// Formats each index with its count: [1, 2, 0, 1] becomes " &gt;0[1] 1[2] 2[0] 3[1] ".
        /// </summary>
        internal static string makeDisplay(List<int> stat)
        {
            string ret = " >";

            for (int i = 0; i < stat.Count; i++)
            {
                ret += i + "[" + stat[i] + "] ";
            }

            return ret;
        }


        /// <summary>
        /// Combines the counting of MakeHist with the format of makeDisplay in one pass over the
        /// raw values.
        /// </summary>
        private string GetCounts(List<int> x) 
        {

            string ret = " >";
            int max = x.Max();
            int[] hist = new int[max + 1];

            foreach (int a in x)
            {
                hist[a] = hist[a] + 1;
            }

            for (int i = 0; i <= max; i++)
            {
                ret += i + "[" + hist[i] + "] ";
            }

            return ret;
        }

        // bass on lowest hop replacement with strongest signal path      
        internal List <int> getStrongestRequiredRepeatersX(int baseID,  List<int> meterIDs)
        {
           // Greedy cover: for each meter whose selected link is above hop 0, it keeps only the
           // lowest-hop tier of candidates. Meters with one candidate force that repeater into
           // required. Meters not yet served by required are then resolved one pass at a time. The
           // returned list is needReps, the ids of those meters in meterIDs order.
           Dictionary<int, ListRepeaterCon> hops2sort = new  Dictionary<int, ListRepeaterCon>();
           Dictionary<int, ListRepeaterCon> others = new Dictionary<int, ListRepeaterCon>();
            HashSet<int> required = new HashSet<int>();
            List<int> needReps = new List<int>();
            int maxHop = -1;
            foreach (int meterID in meterIDs)
            {
                ListRepeaterCon lrc;
                if (dictRepCnx.TryGetValue(meterID, out lrc))
                {
                    int rcHopLevel = lrc.getSelected().hopLevel;
                    if (rcHopLevel > 0)
                    {
                        hops2sort[meterID] = TrimListRepeaterCon(lrc); // build the potential graph
                        maxHop = Math.Max(rcHopLevel, maxHop);
                        needReps.Add(meterID);
                    }
                }
            }

            // Ascending candidate count puts single-option meters first, so their forced repeaters
            // are in required before the flexible meters are checked.
            foreach (KeyValuePair<int, ListRepeaterCon> entry in hops2sort.AsEnumerable().OrderBy(key => key.Value.inner.Count)) 
            {
                    if (entry.Value.inner.Count == 1)
                    {
                        required.Add(entry.Value.inner[0].repID);
                    }
                    else
                    {
                        if (!DoRepsWorkforMeter(required, entry.Value))
                        {
                            others[entry.Key] = entry.Value;
                        }
                    }
            }
            // Each pass requires the first repeater of the least flexible meter and drops every
            // meter that the required repeaters now serve.
            while (others.Count > 0)
            {
                int currentLowest = -1;
                // ToList takes a snapshot, so entries can be removed from others inside the loop.
                // The first entry of each pass adds its own first repeater and is then removed, so
                // others shrinks on every pass and the loop ends.
                foreach (KeyValuePair<int, ListRepeaterCon> entry in others.AsEnumerable().OrderBy(key => key.Value.inner.Count).ToList())
                {
                    if (currentLowest == -1)
                    {
                        currentLowest = entry.Value.inner.Count;
                        required.Add(entry.Value.inner[0].repID);
                    }
                    if (DoRepsWorkforMeter(required, entry.Value))
                    {
                        others.Remove(entry.Key);
                    }

                }
            }
            return needReps;
        }

        /// <summary>
        /// True when any candidate of the meter goes through a repeater already in reps.
        /// </summary>
        internal bool DoRepsWorkforMeter(HashSet<int> reps,  ListRepeaterCon lrc)
        {
            foreach (RepeaterCon rc in lrc.inner)
            {
                if (reps.Contains(rc.repID))
                {
                    return true;
                }
            }
            return false;
        }
    }// end of cnx manger

    /// <summary>
    /// The candidate connections for one id, plus selected, the index of the one in use; selected
    /// is not checked against the list's length.
    /// </summary>
    internal class ListRepeaterCon
    {
        internal List<RepeaterCon> inner = new List<RepeaterCon>();
        internal int selected;

        internal ListRepeaterCon()
        {
            inner = new List<RepeaterCon>();
            selected = 0;
        }
        /// <summary>
        /// Copies the list but shares the RepeaterCon objects, so changing selected on the copy
        /// leaves the original list unchanged, which the probing in DoTheSwapping relies on.
        /// </summary>
        internal ListRepeaterCon(ListRepeaterCon lrc) 
        {
            inner = new List<RepeaterCon>(lrc.inner);
            selected = lrc.selected;
        }

        internal void Add(RepeaterCon rc)
        {
            inner.Add(rc);
        }

        internal RepeaterCon getSelected()
        {
            return inner[selected];
        }

        /// <summary>
        /// Returns the first entry on baseID in list order, whatever selected is, or null if there
        /// is none.
        /// </summary>
        internal RepeaterCon getSelectedAtBase(int baseID)
        {
            for (int i = 0; i < inner.Count; i++) 
            {
                if(inner[i].serverID == baseID)
                {
                    return inner[i];
                }

            }

            return null;
        }

        /// <summary>
        /// Sorts with RepeaterCon.Stronger, then drops adjacent duplicates. Returns true only when
        /// at least two entries remain and the first two share a hop level, which is the tie that
        /// SorDictionaryForStrongest then resolves by root margin.
        /// </summary>
        internal bool SortByStrongest()
        {

            if (inner.Count > 1)
            {
                inner.Sort((a, b) => RepeaterCon.Stronger(a, b));
            }


            if (inner.Count > 1 && SortedListContainsDuplicates(inner))
            {
                inner = ReduceSortedListContainingDuplicates(inner);
            }

            if (inner.Count < 2)
            {
                return false;
            }

            return (inner[0].hopLevel == inner[1].hopLevel);
        }

        /// <summary>
        /// Compares only neighbours, so it finds duplicates only after sorting has brought equal
        /// entries together.
        /// </summary>
        internal static bool SortedListContainsDuplicates(List<RepeaterCon> lrc)
        {
            for (int i = 1; i < lrc.Count; i++)
            {
                if (lrc[i] == lrc[i - 1])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps the first entry of each run of equal neighbours; lrc must be non-empty.
        /// </summary>
        internal static List<RepeaterCon> ReduceSortedListContainingDuplicates(List<RepeaterCon> lrc)
        {
            List<RepeaterCon> ret = new List<RepeaterCon>();

            RepeaterCon last = lrc[0];
            ret.Add(lrc[0]);
            for (int i = 1; i < lrc.Count; i++)
            {
                if (!(lrc[i] == last))
                {
                    last = lrc[i];
                    ret.Add(lrc[i]);
                }
            }

            return ret;
        }
        /// <summary>
        /// Returns the first candidate server, in candidate order, that has any connection in this
        /// list, or -1 if none does. For candidates [4, 2] with entries on both servers, the result
        /// is 4.
        /// </summary>
        internal int getAltServer(List<int> candidateServers)
        {
            foreach (int candServer in candidateServers)
            {
                foreach (RepeaterCon got in inner)
                {
                    if (got.serverID == candServer)
                    {
                        return candServer;
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Same search as getAltServer, but returns the list's first connection on the chosen
        /// server instead of the server id, or null.
        /// </summary>
        internal RepeaterCon getAltRepeaterConnection(List<int> candidateServers)
        {
            foreach (int candServer in candidateServers)
            {
                foreach (RepeaterCon got in inner)
                {
                    if (got.serverID == candServer)
                    {
                        return got;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Reports the entry count, the selected index and the selected connection's text, so the
        /// list must be non-empty.
        /// </summary>
        public override string ToString()
        {
            return inner.Count.ToString() + " sel=" + selected + "  best=" + inner[selected].ToString();
        }
    }//end of ListRepeaterCon

}//end of namespace
