/*
 * Drives a mesh planning run and writes its progress to a RichTextBox. SetupGrid must run first:
 * it fills the calculation setup with sample meters, repeater candidates, and base candidates
 * chosen near coarse grid centers, limited to bases with a fiber path when fiber paths exist.
 * RunCalc then builds hop connections and derives each base's initial load. It builds the per-base
 * repeater trees in the shared CNXManager's MasterClass. Finally it runs two leveling passes that
 * shift load from bases over capacity toward bases under 90 percent of capacity, rebuilding the
 * trees and load counts after each pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Forms;
using AMeshModel.SOLNEVAN;

namespace AMeshModel.SOLNEVAN
{
    class RunGrid
    {
        /// <summary>
        /// Combined hop depth, set at the start of RunCalc and reused by the leveling passes.
        /// </summary>
        private int hopLimit;
        /// <summary>
        /// Shared connection state for a run: its master holds the repeater trees, and dictRepCnx
        /// holds each node's candidate connections with one selected.
        /// </summary>
        internal CNXManager cnxManagerRG = new CNXManager();
        CalcProj cp = new CalcProj();
        internal RunGrid(CalcProj _cp)
        {
            // The instance passed in replaces the one built by the field initializer.
            cp = _cp;
        }
        internal void DisplyRepeaterStats(RichTextBox rtb)
        {
            rtb.AppendText("\n   *** DisplyRepeaterStats***");
            List<string> stats = cnxManagerRG.master.DisplyRepeaterStats();
            foreach(string s in stats)
            {
                rtb.AppendText("\n" + s);
            }

            // Counted as a set, so a repeater present under several bases is counted once.
            HashSet<int> reps = cnxManagerRG.master.GetTheRepeaters();
            rtb.AppendText("\nunique repeater count= " + reps.Count);
        }
        internal void RunCalc(RichTextBox rtb)
        {
           hopLimit = cp.depthAndRange.GetCombinedHopDepth();
           int maxID = cp.calcSetup.getMaxUROID();
            // The connection list is sized by the largest URO ID from the setup.
            cp.uroConnections = new uroConnectionList(maxID);

            //very powerful gets uro from dictionary in memory prevents thousannds of db calls
            //also retreives from disk for rapid setup
            UROCaching uroCache = new UROCaching( cp.model_params,cp.thePropModel, cp.theUros);
            uroCache.initializeCache();
            rtb.AppendText("\n open cache files with cache count =" + uroCache.getCount());

            cp.uroConnections.SetupHoping(cp.calcSetup, uroCache, cp.depthAndRange);
            //save it for better named simulations
            uroCache.SaveCacheFiles();
            rtb.AppendText("\n saving cache files with cache count =" + uroCache.getCount());


            //******stats on ths sampling
             HashSet<int> metersServed=new HashSet<int>();
             HashSet<int> repsUsed=new HashSet<int>();
             HashSet<int> repsServing = new HashSet<int>();
            // For each base candidate, in sorted order, this gathers three sets: meters reachable
            // within hopLimit, repeaters reachable, and repeaters picked as hop parents.
            // GetHopParentListforActiveRepeaters also writes into cnxManagerRG by ref. The three
            // sets are unions across bases, so the printed counts are of unique IDs.
            uro.SortUROS(cp.calcSetup.BaseCandidates.uros);
            foreach (uro u in cp.calcSetup.BaseCandidates.uros)
            {
                 int urid = u.UroID;
                 List<int> repeaterChildren;
                 HashSet<int> metersCscd;

                 HashSet<int> setMeters= cp.uroConnections.getAllMetersPerBase(hopLimit,urid,out repeaterChildren,out metersCscd);
                 metersServed.UnionWith(setMeters);
                 HashSet<int> repsC = cp.uroConnections.getAllRepeatersPerBase(hopLimit, urid);
                repsUsed.UnionWith(repsC);

                HashSet<int> repsC2 = cp.uroConnections.GetHopParentListforActiveRepeaters
                    (cp.calcSetup, uroCache,
                                                             hopLimit, urid, setMeters, repsC, ref cnxManagerRG);
               repsServing.UnionWith(repsC2);

            }
            // The reported total load is the number of sampled meters.
            int totalLoad = cp.calcSetup.SampleMeters.uros.Count;
            int repCount = cp.calcSetup.RepeaterCandidates.uros.Count;
            rtb.AppendText("\n\n  reps connectable = " + repsUsed.Count+ "out of reps total: "+repCount +
                "unique strongest rep count = "+repsServing.Count+ "\n   Unique meters served = "+metersServed.Count);
            rtb.AppendText(" of Total load=" + totalLoad);

            // Order matters from here. InitialLoading feeds the trees, and the trees must exist
            // before the repeater-to-base lookup is built. That lookup must in turn exist before
            // the load report can group loads by base.
            cnxManagerRG.SorDictionaryForStrongest();
            cnxManagerRG.InitialLoading = cnxManagerRG.GetLoadsForAllServers();
            CreateNodeRepresentationAndSetupMaster();
            cnxManagerRG.createMapReapeterLoading();
            cnxManagerRG.master.SetupDictRepeaterToBase();

           
          
            // Called for its out value, which replaces the master's per-base load counts read by
            // DisplyRepeaterStats.
            getReportForMetersLoading(cnxManagerRG.dictRepLoading, 
                                                out cnxManagerRG.master.dictBaseToLoadCount);
            rtb.AppendText("\n before leveling attempt");
            DisplyRepeaterStats(rtb);

            //below very important intialization for leveling algorithm
            List<int> overLoadedBase = null; List<int> underLoadBase=null;

            int maxCap = cp.depthAndRange.maxMeterCount;
            // The underload threshold is 90 percent of capacity, truncated to an integer. For
            // example, maxCap 250 gives topOff 225.
            int topOff = (int)(maxCap * 0.9);
            
            // Runs two passes, k = 1 and 2. Each pass recounts base loads, reclassifies bases, and
            // levels them. It then rebuilds the trees, the lookup and the per-base load in the
            // same order as before the loop.
            for (int k = 1; k < 3; k++)
            {
                var dictBaseLoading = SetupDictFroBaseLoading(rtb);
                Setupbooking(dictBaseLoading, out overLoadedBase,out underLoadBase);
                ProcessLeveling(overLoadedBase, underLoadBase,dictBaseLoading,maxCap,topOff, this.hopLimit);
                rtb.AppendText("\n after leveling attempt "+k);
               CreateNodeRepresentationAndSetupMaster();
                cnxManagerRG.createMapReapeterLoading();
                cnxManagerRG.master.SetupDictRepeaterToBase();

               getReportForMetersLoading(cnxManagerRG.dictRepLoading,
                                                  out cnxManagerRG.master.dictBaseToLoadCount);
                DisplyRepeaterStats(rtb);

            }

        }
        /// <summary>
        /// Returns base ID to meter count, taken from InitialLoading. For each base it prints a
        /// line with the repeater count and hop histogram, then prints totals. The
        /// strongest-repeater sets are unioned, so the total counts each repeater once.
        /// </summary>
        internal Dictionary<int,int> SetupDictFroBaseLoading(RichTextBox rtb)
        {
           
            int totalMeterLoad = 0;         

            Dictionary<int, int> dictBaseLoading = new Dictionary<int, int>();
            List<int> totalAccumulativeHist=new List<int>();
            HashSet<int> totalAccumulativeSetOfRepeaters = new HashSet<int>();
            foreach (var dd in cnxManagerRG.InitialLoading.OrderBy(i => i.Key))
            {
                dictBaseLoading[dd.Key] = dd.Value.Count;
                List<int> hist;
                HashSet<int> rrs=cnxManagerRG.getStrongestRequiredRepeaters(dd.Key, dd.Value, out hist);
               
                totalAccumulativeHist = cnxManagerRG.CombineHistograms(totalAccumulativeHist, hist);
                totalAccumulativeSetOfRepeaters.UnionWith(rrs);

                rtb.AppendText("\n srv =" + dd.Key + " count= " + dd.Value.Count + " rep count=" +
                    rrs.Count+CNXManager.makeDisplay(hist));
                totalMeterLoad += dd.Value.Count;
            }
            rtb.AppendText("\n loading count=" + totalMeterLoad.ToString() + "   stronget Rep set=" +
                totalAccumulativeSetOfRepeaters.Count);
            rtb.AppendText("\n total hopping stats "+ CNXManager.makeDisplay(totalAccumulativeHist));
            return dictBaseLoading;
        }
        /// <summary>
        /// Overloaded means strictly above maxCap, listed from lightest to heaviest. Underloaded
        /// means strictly below topOff, listed from heaviest to lightest. With maxCap 100 (topOff
        /// 90) and loads A 120, B 95, C 60 and D 80, overLoaded is [A] and underLoaded is [D, C]; B
        /// is in neither.
        /// </summary>
        internal void Setupbooking(Dictionary<int, int> dictBaseLoading, out List<int> overLoaded, out List<int> underLoaded)
        {
            int maxCap = cp.depthAndRange.maxMeterCount;
            int topOff = (int)(maxCap * 0.9);
            overLoaded = new List<int>();
            underLoaded=new List<int>();
            {
            
                foreach(var d in dictBaseLoading.OrderBy(i => i.Value))
                {
                    if (d.Value > maxCap)
                    {
                        overLoaded.Add(d.Key);
                    }
                }
                foreach (var d in dictBaseLoading.OrderBy(i => -i.Value))
                {
                    if (d.Value < topOff)
                    {
                        underLoaded.Add(d.Key);
                    }
                }
            }
        }
        /// <summary>
        /// Handles overloaded bases in list order. basePopulation is passed by ref to both
        /// CNXManager calls, so whatever counts it holds after one base is handled are what the
        /// next base sees.
        /// </summary>
        internal void ProcessLeveling(List<int> overLoadedBase, List<int> underLoadedBase, Dictionary<int,int> basePopulation,
                           int maxCap, int topOff,int hopLevel)
        {
            int jump = 0;
            foreach (int overLoaded in overLoadedBase)
            {
                List<RepeaterCon> moversToOtherRepeaters = cnxManagerRG.LevelOverLoadedBase(overLoaded,  underLoadedBase,
                  ref basePopulation, maxCap, topOff);
                    jump += moversToOtherRepeaters.Count;
                // Movers are sorted before DoTheSwapping applies them to the overloaded base.
                RepeaterCon.SortForSwap(moversToOtherRepeaters);
                cnxManagerRG.DoTheSwapping(overLoaded, moversToOtherRepeaters, basePopulation, maxCap, topOff, hopLevel);
                
            }
        }
        internal void SetupGrid(RichTextBox rtb)
        {
            UROList sampleMeters1 = cp.theUros.GetAllOftype(UROType.MeterPt, true);

            //To be changed from extents to boundary of qualified main base stations

            cp.calcSetup.samplingGrid.TheBounds = UROList.getBounds(cp.theUros);
            cp.calcSetup.intialBaseGrid.TheBounds = cp.calcSetup.samplingGrid.TheBounds;
            cp.calcSetup.SetupCalc(cp.theUros);
            cp.calcSetup.SetupUrosProjection(ref cp.theUros);

            cp.calcSetup.RepeaterCandidates = cp.theUros.GetAllOftype(UROType.MeterAsRep, true);
            UROList BaseCandidate1 = cp.theUros.GetAllOftype(UROType.MeterAsTx, true);

            cp.calcSetup.intialBaseGrid.setupGridFromEstimedCount(cp.sampleGrids.cellsForBaseGrid, cp.sampleGrids.BaseMinSpaceMeter);
            cp.calcSetup.intialBaseGrid.gridTest();

            Dictionary<int, int> dictLoadToBase = cp.calcSetup.intialBaseGrid.CreateDictionaryOfSampleLoads(sampleMeters1);
            //**** setup grid of channel 
            cp.calcSetup.samplingGrid.setupGridFromEstimedCount(cp.sampleGrids.cellsForLoadSample, cp.sampleGrids.LoadMinSpaceMeter);
            cp.calcSetup.samplingGrid.gridTest();

            //now fro the designator
            // this is where we somehow tells the grids location to a UROgridID so 
            // we can retrieve
            cp.calcSetup.samplingGrid.SetupCellGridIDForUros(ref sampleMeters1);
            // Base candidates get sampling-grid cell IDs through the same call used for the
            // meters.
            cp.calcSetup.samplingGrid.SetupCellGridIDForUros(ref BaseCandidate1);

            // we make reference list of 
            cp.calcSetup.samplingGrid.CreateListOfSamplePts(sampleMeters1);
            
             Dictionary<LatLongXYID, int> dictMainBaseIndexCentersToLoad=
                 cp.calcSetup.intialBaseGrid.CreateDictionaryIndexCenterstoLoad(sampleMeters1);


            // Assigning Text clears whatever the box held before this run.
            rtb.Text= "sample loads count= "+dictLoadToBase.Count+"\n";
          
             List<LatLongXYID>allCandidates=new List<LatLongXYID>();

             foreach(var p in dictMainBaseIndexCentersToLoad)
             {
                 allCandidates.Add( p.Key);
             }

            FiberPath fp;
             UROList baseCandidatesOnFiber = BaseCandidate1;
             // When fiber paths are present, only base candidates that have a fiber path are kept.
             // When there are none, every MeterAsTx candidate stays in.
             if (cp.finalFiberPaths != null)
             {
                 UROList newBaseCandidateWithFiberCnx = new UROList();
                 foreach (uro u in BaseCandidate1.uros)
                 {
                     fp = FiberPath.GetFiberPathForROID(u.UroID, cp.finalFiberPaths);
                     if (fp != null)
                     {
                         newBaseCandidateWithFiberCnx.AddURO(u);
                     }
                 }
                 rtb.Text = rtb.Text + "all base canidiates= " + BaseCandidate1.uros.Count + " canidiates with FiberCnx= " +
                                   newBaseCandidateWithFiberCnx.uros.Count + "\n";

                 baseCandidatesOnFiber = newBaseCandidateWithFiberCnx;
             }
          
              // Picks candidates close to the coarse base-grid centers. The resulting list becomes
              // BaseCandidates, which RunCalc loops over.
              List<uro> closeBasesTOFiber=cp.calcSetup.samplingGrid.GetClosestBaseStations
                                                                     (allCandidates,baseCandidatesOnFiber);
              rtb.Text = rtb.Text + "candidates close to coarse sample centers count= " + closeBasesTOFiber.Count+"\n";
              foreach (uro w in closeBasesTOFiber)
              {
                  rtb.AppendText("base can =" + w.ToString() + "\n");
              }
              cp.calcSetup.BaseCandidates = new UROList(closeBasesTOFiber);
             
            //***give the loading to the sampler for it to act properly
            cp.calcSetup.SampleMeters = cp.calcSetup.samplingGrid.CreateListOfSampledPts(sampleMeters1);

            rtb.AppendText("now have sample meters" +cp.calcSetup.SampleMeters.uros.Count);

        }
        /// <summary>
        /// Builds the master's repeater trees from each node's selected connection, where repID -1
        /// means the connection goes straight to its base. The first loop registers every serving
        /// base. It also seeds a frontier with repeaters that carry immediate load through a
        /// connection that is not direct to a base. Each later pass looks at every non-immediate
        /// entry whose own ID is in the frontier. It adds a child-to-parent link under that entry's
        /// base, using the base as parent when repID is -1, and puts the parent into the next
        /// frontier, so the walk climbs one level per pass.
        /// </summary>
        internal void CreateNodeRepresentationAndSetupMaster()
        {
            Dictionary<int, ListRepeaterCon> dictRepeaterFromMeters = cnxManagerRG.dictRepCnx;

            HashSet<int> overLoadedNetFlows = new HashSet<int>();
            HashSet<int> dictServers = new HashSet<int>();
            foreach (var mrcv in dictRepeaterFromMeters)
            {

                RepeaterCon rc = mrcv.Value.getSelected();
                dictServers.Add(rc.serverID);
                bool childToBase= rc.repID==-1;
                if( rc.immediateLoad && !childToBase )
                {
                      overLoadedNetFlows.Add(rc.repID);
                }

            }
            //first the base stations
            foreach (int srv in dictServers)
            {
                //no connection assume to base
                cnxManagerRG.master.AddServer(srv);
            }
            // Allows at most 10 passes, so links more than 10 levels above the loaded repeaters
            // are not added. The loop also ends once a pass finds no new parents.
            int maxSearch = 10;
            while (overLoadedNetFlows.Count > 0 && maxSearch>0)
            {
                maxSearch--;
                HashSet<int> snextLeb = new HashSet<int>();
                foreach (var mrcv in dictRepeaterFromMeters)
                {//rc identifies that particular repeater
                    RepeaterCon rc = mrcv.Value.getSelected();

                    if (!rc.immediateLoad && overLoadedNetFlows.Contains(rc.uroID))
                    {
                        if (rc.repID != -1)
                        {
                            snextLeb.Add(rc.repID);//important adds to the next level of loop
                            cnxManagerRG.master.Add(rc.serverID, rc.uroID, rc.repID);
                        }
                        else
                        {
                            //connected to base....this is for the for loop
                            cnxManagerRG.master.Add(rc.serverID, rc.uroID, rc.serverID);
                        
                        }
                           
                    }
                }
                overLoadedNetFlows = snextLeb;
            }
            // The links are complete only at this point, so children lists and hop levels are
            // built last.
            cnxManagerRG.master.FinishSetupchildrenAndSetHopLevels();

        }
        
        /// <summary>
        /// Groups each base's loaded IDs by their parent at that base: the selected connection's
        /// repID, or the base itself when repID is -1. For example, ID 7 at base 3 goes under key 3
        /// when repID is -1, and under key 40 when repID is 40. Bases without a tree in the master
        /// are skipped, as are IDs with no connection or no selection at that base.
        /// </summary>
        internal Dictionary<int, List<int>> createMapReapeterLoadingOrig()
        {
            Dictionary<int, List<int>> repeaterLoading = new Dictionary<int,List<int>>();
            //build the node system from  each repeater to its list of meters.. each of which
            //will going to include the list
            //repeater children... so we get hit count per hop
            foreach(var d in cnxManagerRG.InitialLoading.OrderBy(i=>i.Key))
            {
                int srv=d.Key;
                RepeaterChildMap map;
                if(cnxManagerRG.master.dictBaseToRepeaterChildMaps.TryGetValue(d.Key,out map))
                {
                    foreach(int j in d.Value)
                    {
                         ListRepeaterCon lrc;
                         if(cnxManagerRG.dictRepCnx.TryGetValue(j,out lrc))
                         {
                             RepeaterCon rc=lrc.getSelectedAtBase(d.Key);
                             if(rc!=null)
                             {
                                 int parentToThisMeter=rc.repID==-1? srv:rc.repID;
                                 List<int> lj;
                                 if(!repeaterLoading.TryGetValue(parentToThisMeter,out lj))
                                 {
                                     lj=new List<int>();
                                     repeaterLoading[parentToThisMeter] = lj;
                                 }
                                 lj.Add(j);
                             }
                         }
                    }
                }
            }
            return repeaterLoading;
        }

        /// <summary>
        /// Rolls repeater-level loads up to bases through dictRepeaterToBase. Base IDs map to
        /// themselves there, so direct loads keyed by a base land on that base. With loads {3: 2
        /// IDs, 40: 1 ID} and repeater 40 assigned to base 3, base 3 gets 3. Keys not found are
        /// listed as directLoad lines, and the final total sums those and all the base loads.
        /// </summary>
        private List<string> getReportForMetersLoading(Dictionary<int, List<int>> repeaterLoading, out Dictionary<int, int> dictBaseToLoad)
        {
            // A fresh dictionary is made on each call, so the caller's old counts are replaced,
            // not added to.
            dictBaseToLoad=new Dictionary<int, int>();
            List<string> stats=new List<string>();
            stats.Add("loading for repeaters>>>>>>>>>>>>");
            int mLoad = 0;
            
            //sum up all meter  , where meters are a list of meters actively hoping through this repeater
                foreach(var d in repeaterLoading.OrderBy(i=>i.Key))
                {
                    int repeaterSun = d.Key;
                    int za;
                   if( cnxManagerRG.master.dictRepeaterToBase.TryGetValue(repeaterSun,out za))
                    {
                        int zam;
                        if(!dictBaseToLoad.TryGetValue(za,out zam))
                        {
                            dictBaseToLoad[za] = d.Value.Count;
                        }
                        else
                        {
                            dictBaseToLoad[za] = zam + d.Value.Count;
                        }
                    }
                   else
                   {
                       stats.Add("directLoad? base= " + d.Key + "   count "+d.Value.Count);
                       mLoad += d.Value.Count;
                   }
                    
                }
                foreach (var e in dictBaseToLoad.OrderBy(i => i.Key))
                {
                    stats.Add("base "+e.Key+" repeaterLoad "+e.Value);
                    mLoad += e.Value;
                }
                stats.Add("total load"+ mLoad);
            return stats;
        }
    }
}
