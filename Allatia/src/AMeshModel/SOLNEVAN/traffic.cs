/*
 * Builds a link graph between bases, repeaters and meters from range and path-loss checks, then
 * walks it outward from a base to find which meters and repeaters that base can reach. SetupHoping
 * fills two adjacency arrays indexed by UroID, plus a margin table for the links that carry one.
 * The traversal methods expand from a base one hop per loop pass and record the hop at which each
 * repeater is first reached. GetHopParentListforActiveRepeaters uses these generations to connect
 * each meter to a base through a CNXManager, either directly or through a chain of
 * strongest-margin repeaters. SetupHoping must run before any traversal, since every list starts
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Geo.LatLng;

namespace AMeshModel.SOLNEVAN
  { internal class uroConnectionList
      { private int top;
        /// <summary>
        /// Per UroID, the repeater IDs linked to it. A base or repeater lists the repeaters it
        /// reaches, and a meter lists the repeaters that reach it; every traversal follows only
        /// these lists.
        /// </summary>
        private List<int>[] connectR;
        /// <summary>
        /// Per UroID, the meter IDs that a base or repeater reaches.
        /// </summary>
        private List<int>[] connectM;
        /// <summary>
        /// Link margins keyed by the (from, to) pair. Only the three add methods that take a margin
        /// fill it, so repeater-repeater links and two-argument repeater-meter links have no entry.
        /// </summary>
        private Dictionary<tm_pair, double> dictBaseUroMargin = new Dictionary<tm_pair, double>();
        /// <summary>
        /// Every ID from 0 to maxUROID gets two empty lists. An ID above maxUROID makes any add or
        /// lookup throw IndexOutOfRangeException.
        /// </summary>
        internal uroConnectionList(int maxUROID)
          { top = maxUROID + 1;
            connectR = new List<int>[top];
            connectM = new List<int>[top];
            for (int i = 0; i < top; i++)
              { connectR[i] = new List<int>();
                connectM[i] = new List<int>();
              }
          }

        /// <summary>
        /// Records a base-to-repeater link in one direction only, so the repeater's list never gets
        /// the base back. Adding the same pair twice duplicates the list entry but overwrites the
        /// margin.
        /// </summary>
        internal void addBRLink(int bas, int aRep, double margin)
          {
            tm_pair key = new tm_pair(bas, aRep);
            dictBaseUroMargin[key] = margin;
            connectR[bas].Add(aRep);
           }

        internal void addBMLink(int bas, int aMet, double margin)
          { 
            tm_pair key = new tm_pair(bas, aMet);
            dictBaseUroMargin[key] = margin;
            connectM[bas].Add(aMet);
          }

        /// <summary>
        /// Stores the margin and adds aRep to the repeater list of bas, the same steps as
        /// addBRLink.
        /// </summary>
        internal void addRMLink(int bas, int aRep, double margin)
          {
             tm_pair key = new tm_pair(bas, aRep);
             dictBaseUroMargin[key] = margin;
             connectR[bas].Add(aRep);
          }

        /// <summary>
        /// Repeater links are symmetric, so both directions are added.
        /// </summary>
        internal void addRRLink(int rep1, int rep2)
          { connectR[rep1].Add(rep2);
            connectR[rep2].Add(rep1);
          }

        /// <summary>
        /// The meter goes into the repeater's meter list and the repeater into the meter's repeater
        /// list. processMeterID and getStrongestParentChain use that second list to find the
        /// repeaters a meter hears.
        /// </summary>
        internal void addRMLink(int rep, int met)
          { connectM[rep].Add(met);
            connectR[met].Add(rep);
          }

        /// <summary>
        /// Joins the counts with a trailing space, so [4, 2] gives "4 2 ".
        /// </summary>
        internal static string getHopStats(List<int> l)
          { string ans = "";
            foreach (int i in l) { ans += i.ToString() + " "; }
            return ans;
          }

        /// <summary>
        /// Returns every repeater reachable from the base within hopLimit repeater hops, counting
        /// the direct ones as hop 1. Example: base→A, A–B, B–C with hopLimit 2 gives {A, B}, and
        /// hopLimit 1 or less gives just {A}.
        /// </summary>
        internal HashSet<int> getAllRepeatersPerBase( int hopLimit, int baseID)
          { HashSet<int> reps = new HashSet<int>();
            foreach (int i in connectR[baseID]) { reps.Add(i); }
            HashSet<int> LastSet = new HashSet<int>(reps);
            HashSet<int> repsAdded = new HashSet<int>();
            // Each pass expands only the repeaters first seen in the previous pass. repsAdded
            // keeps growing across passes, and subtracting LastSet leaves just the new frontier.
            for (int i = 1; i < hopLimit; i++)
              { foreach (int r in reps)
                  { foreach (int j in connectR[r])
                      { repsAdded.Add(j); }
                  }
                HashSet<int> newReps = new HashSet<int>();
                foreach (int k in repsAdded)
                  { if (!LastSet.Contains(k)) { newReps.Add(k); }
                  }
                LastSet.UnionWith(repsAdded);
                reps = newReps;
              }
            return LastSet;
        
          }

        /// <summary>
        /// Does the same walk as getAllRepeatersPerBase but keeps each hop separate. Entry 0 holds
        /// the direct repeaters and entry g holds those first reached on hop g+1, so each repeater
        /// appears in one entry only. The list has max(hopLimit, 1) entries, and the trailing ones
        /// are empty once the graph is exhausted.
        /// </summary>
        internal List<HashSet<int>> getAllRepeaterGenerations(int hopLimit, int baseID)
          { HashSet<int> reps = new HashSet<int>();
            foreach (int i in connectR[baseID]) { reps.Add(i); }
            HashSet<int> LastSet = new HashSet<int>(reps);
            List<HashSet<int>> genList = new List<HashSet<int>>();
            genList.Add(reps);
            for (int i = 1; i < hopLimit; i++)
              { HashSet<int> repsAdded = new HashSet<int>();
                foreach (int r in reps)
                  { foreach (int j in connectR[r])
                      { if (LastSet.Add(j))
                          { repsAdded.Add(j); }
                      }
                  }
                genList.Add(new HashSet<int>(repsAdded));
                reps = repsAdded; 
              }
            return genList;
          }

        /// <summary>
        /// Generations are computed over the whole graph and then turned into uro objects. IDs
        /// absent from allReps are dropped from the output but still pass the expansion on to their
        /// neighbours.
        /// </summary>
        internal List<List<uro>> getAllRepeaterGenerationUROS(int hopLimit, int baseID, List<uro> allReps)
          { Dictionary<int, uro> d = new Dictionary<int, uro>();
            // A later entry with a repeated UroID overwrites the earlier one.
            foreach (uro u in allReps) { d[u.UroID] = u; }
            HashSet<int> reps = new HashSet<int>();
            foreach (int i in connectR[baseID]) { reps.Add(i); }
            HashSet<int> LastSet = new HashSet<int>(reps);
            List<HashSet<int>> genList = new List<HashSet<int>>();
            genList.Add(reps);
            for (int i = 1; i < hopLimit; i++)
              { HashSet<int> repsAdded = new HashSet<int>();
                foreach (int r in reps)
                  { foreach (int j in connectR[r])
                      { if (LastSet.Add(j))
                          { repsAdded.Add(j); }
                      }
                  }
                genList.Add(new HashSet<int>(repsAdded));
                reps = repsAdded; 
              }
            List<List<uro>> ans = new List<List<uro>>();
            foreach (HashSet<int> hs in genList)
              { List<uro> s_it = new List<uro>();
                foreach (int it in hs)
                  { uro u;
                    if (d.TryGetValue(it, out u))
                      { s_it.Add(u); }
                  }
                ans.Add(s_it);
              }
            return ans;
          }

        /// <summary>
        /// Scans generations from nearest to farthest and returns true as soon as the meter hears a
        /// repeater in generation 0 or any repeater already in repsInUse; otherwise it returns
        /// false.
        /// </summary>
        internal bool processMeterID(int mid, List<HashSet<int>> repGen, ref HashSet<int> repsInUse,
                                     ref HashSet<int> theReps, Random theRand)
          { int limit = repGen.Count;
            for (int i = 0; i < limit; i++)
              { List<int> candidates = new List<int>();
                foreach (int r in connectR[mid])
                  { if (repGen[i].Contains(r))
                      { if (i == 0 || repsInUse.Contains(r)) { return true; }
                        else
                          { candidates.Add(r); }
                      }
                  }
              }
            return false;
          }
        /// <summary>
        /// Collects the meters the base does not reach directly and passes each one to
        /// processMeterID with a fixed-seed Random, so runs repeat exactly.
        /// </summary>
        internal HashSet<int> getMinimalRepeaterSet(int hopLimit, int baseID, UROList theMeters)
            {
              Random rr = new Random(13);
              HashSet<int> theAnswer = new HashSet<int>();

              List<HashSet<int>> repGens = getAllRepeaterGenerations(hopLimit, baseID);
              HashSet<int> repsInUse = new HashSet<int>();
              List<int> orphans = new List<int>();
              foreach (uro u in theMeters.uros)
              { 
                // List.Contains scans the base's whole meter list once for each meter.
                if (!connectM[baseID].Contains(u.UroID)) orphans.Add(u.UroID); }
              foreach (int i in orphans)
              { processMeterID(i, repGens, ref repsInUse, ref theAnswer, rr);
              }
              return theAnswer;
            }
        /// <summary>
        /// Counts the meters reachable through the base. hopStats[0] is the base's direct meters,
        /// hopStats[i] is the meters first reached through repeaters of generation i-1, and
        /// repsUsed collects the repeaters that supplied at least one new meter. With hopLimit 3
        /// the result covers meters reached through generations 0 and 1 only, because the frontier
        /// found in the last pass is never scanned for meters.
        /// </summary>
        internal HashSet<int> getAllMetersPerBase(int hopLimit, int baseID,
                 out List<int> hopStats, out HashSet<int> repsUsed)
          { hopStats = new List<int>();
            repsUsed = new HashSet<int>();
            HashSet<int> mets = new HashSet<int>();
            HashSet<int> reps = new HashSet<int>();
            foreach (int i in connectR[baseID]) { reps.Add(i); }
            foreach (int i in connectM[baseID]) { mets.Add(i); }
            hopStats.Add(mets.Count); 
            HashSet<int> LastSet = new HashSet<int>(reps);
            HashSet<int> repsAdded = new HashSet<int>();
            for (int i = 1; i < hopLimit; i++)
              { int currentCount = mets.Count;
                foreach (int r in reps)
                  { foreach (int j in connectR[r])
                      { repsAdded.Add(j); }
                    foreach (int j in connectM[r])
                      { if (mets.Add(j))
                          repsUsed.Add(r);
                      }
                  }
                HashSet<int> newReps = new HashSet<int>();
                foreach (int k in repsAdded)
                  { if (!LastSet.Contains(k)) { newReps.Add(k); }
                  }
                LastSet.UnionWith(repsAdded);
                reps = newReps;
                hopStats.Add(mets.Count - currentCount);
              }
            return mets;
        
          }
        /// <summary>
        /// Only pairs that pass the range test are sent to the cache. Base links need a positive
        /// margin, while repeater-meter and repeater-repeater links need only the cache's ok flag.
        /// Calling this twice duplicates list entries.
        /// </summary>
        public void SetupHoping(calculationUrosAndGrid calcSetup, AMeshModel.UROCaching uroCache, DepthAndRangeParms depthAndRange)
          { double margin;
            foreach (uro u in calcSetup.BaseCandidates.uros)
              { foreach (uro v in calcSetup.RepeaterCandidates.uros)
                  { if (depthAndRange.BRInRange(u, v))
                      { uroCache.getPathlossAndMarginForUros(u, v, out margin);
                        if (margin > 0.0)
                          { addBRLink(u.UroID, v.UroID, margin);
                          }
                      }
                  }
              }

            foreach (uro u in calcSetup.BaseCandidates.uros)
              { foreach (uro v in calcSetup.SampleMeters.uros)
                  { if (depthAndRange.BMInRange(u, v))
                      { uroCache.getPathlossAndMarginForUros(u, v, out margin);
                        if (margin > 0.0)
                          { addBMLink(u.UroID, v.UroID, margin); }
                      }
                  }
              }

            foreach (uro u in calcSetup.RepeaterCandidates.uros)
              { foreach (uro v in calcSetup.SampleMeters.uros)
                  { if (depthAndRange.repMeterInRange(u, v))
                      { bool ok;
                        uroCache.getPathlossForUros(u, v, out ok);
                        if (ok)
                          { addRMLink(u.UroID, v.UroID); }
                      }
                  }
              }

            // The j < i bound visits each unordered repeater pair once, and addRRLink adds both
            // directions.
            for (int i = 0; i < calcSetup.RepeaterCandidates.uros.Count; i++)
              {   for (int j = 0; j < i; j++)
                      { uro u = calcSetup.RepeaterCandidates.uros[i];
                        uro v = calcSetup.RepeaterCandidates.uros[j];
                        if (depthAndRange.RepRepInRange(u, v))
                          { bool ok;
                            uroCache.getPathlossForUros(u, v, out ok);
                            if (ok)
                              { addRRLink(u.UroID, v.UroID); }
                          }
                    }
              }
          }

        /// <summary>
        /// Narrows the candidates to the given ID sets while keeping candidate order. Meters the
        /// base reaches directly are registered as direct connections. Each remaining meter
        /// searches for a repeater chain, and every repeater on a successful chain goes into the
        /// returned set.
        /// </summary>
        internal HashSet<int> GetHopParentListforActiveRepeaters(calculationUrosAndGrid calcSetup, 
                         AMeshModel.UROCaching uroCache, int hopLimit, int baseID,
                         HashSet<int> metersIn, HashSet<int> repsIn, ref CNXManager cnxManager)
            {
                List<uro> repList = new List<uro>();
                List<uro> meterList = new List<uro>();
                foreach (uro u in calcSetup.RepeaterCandidates.uros)
                  { if (repsIn.Contains(u.UroID))
                      { repList.Add(u); }
                  }        
                foreach (uro u in calcSetup.SampleMeters.uros)
                  { if (metersIn.Contains(u.UroID))
                      { meterList.Add(u); }
                  }        
                List<uro> notYet = new List<uro>();
                foreach (uro u in meterList)
                  { if (connectM[baseID].Contains(u.UroID))
                      { double val = -1.0;
                        tm_pair tmp = new tm_pair(baseID, u.UroID);
                        // Yields the margin stored when the base-meter link was added. If the key
                        // were missing, TryGetValue would set val to 0, not -1.
                        dictBaseUroMargin.TryGetValue(tmp, out val);
                        cnxManager.addDirectConnectionToServer(u.UroID, baseID, val, true);
                      }
                    else { notYet.Add(u); }
                  }
                HashSet<int> activeReps = new HashSet<int>();
                List<List<uro>> rp = getAllRepeaterGenerationUROS(hopLimit, baseID, repList);
                foreach (uro u in notYet)
                  { List<uro> repChain = new List<uro>();
                    bool ok = getStrongestParentChain(baseID, uroCache, u, rp, ref repChain, -1, cnxManager);
                    if (ok)
                      {  foreach (uro v in repChain)
                          { activeReps.Add(v.UroID); }
                      }
                   }

                return activeReps;
            }

        private void validateUroList(List<uro> ug)
          { HashSet<int> iff = new HashSet<int>();
            foreach (uro u in ug) { iff.Add(u.UroID); }
          }

        /// <summary>
        /// With knownGen below 0, scans generations from nearest outward for the repeater linked to
        /// it that has the highest cached margin. A positive best margin is offered to addRepCNX,
        /// and if that accepts, the search ends. Otherwise the repeater joins repChain and the
        /// search recurses from it, fixed one generation closer and with backtracking off, until
        /// generation 0, whose repeater is linked straight to the server. Example: the meter hears
        /// R2 in generation 2, R2 hears R1 and R1 hears R0, so the chain becomes [R2, R1, R0] and
        /// R0 is connected to SrvID.
        /// </summary>
        private bool getStrongestParentChain(int SrvID, AMeshModel.UROCaching uroCache, uro it, List<List<uro>> repGen, ref List<uro> repChain,
                                             int knownGen, CNXManager cnxManager) 
          {
                    // Not reset between generations; only bestMargin is.
                    uro bestRepeater = null;
                    int best_gen = 0;
                    int end_gen = repGen.Count;
                    bool backtrack_allowed = true;
                    // A known generation confines the scan to that single generation, so a
                    // recursive step either finds a parent there or returns false.
                    if (knownGen >= 0)
                      { best_gen = knownGen;
                        end_gen = knownGen + 1;
                         backtrack_allowed = false;
                      }
                    for (int gen = best_gen; gen < end_gen; gen++)
                      { double bestMargin = -999.0;
                        foreach (uro _rep in repGen[gen])
                          { if (connectR[it.UroID].Contains(_rep.UroID))
                              { double margin = uroCache.GetMarginForUros(it, _rep);
                                if (margin > bestMargin)
                                { bestRepeater = _rep;
                                  bestMargin = margin;
                                }
                              }
                          }
                            // This runs once per generation, for the strongest candidate linked to
                            // the meter, once a positive best margin has been seen.
                            if (bestMargin > 0)
                            { if (cnxManager.addRepCNX(it.UroID, bestRepeater.UroID, SrvID, gen, bestMargin, backtrack_allowed))
                                { return true; }
                              else
                                { repChain.Add(bestRepeater);
                                  // At generation 0 the search returns true whether or not the
                                  // server lists this repeater.
                                  if (gen <= 0)
                                    { if (connectR[SrvID].Contains(bestRepeater.UroID))
                                        { double val = -1.0;
                                          tm_pair tmp = new tm_pair(SrvID, bestRepeater.UroID);
                                          dictBaseUroMargin.TryGetValue(tmp, out val);
                                          cnxManager.addDirectConnectionToServer(bestRepeater.UroID, SrvID, val, false);
                                          return true;
                                        }
                                      else { return true; }
                                    }
                                  else { return getStrongestParentChain(SrvID, uroCache, bestRepeater, repGen, ref repChain, gen - 1, cnxManager); }
                                }
                            }
                      }
                    // Reached when no scanned generation gave a positive margin.
                    return false;
                }
      }
}
