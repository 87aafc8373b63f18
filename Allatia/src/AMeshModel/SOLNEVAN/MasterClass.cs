/*
 * Keeps, for each base station ID, a RepeaterChildMap tree of the repeaters that hang under it,
 * and builds views across all of these trees. Add and AddServer create a base's map the first time
 * it is used. FinishSetupchildrenAndSetHopLevels must run after all links are added, so that
 * children lists and hop levels exist. SetupDictRepeaterToBase then builds the reverse
 * repeater-to-base lookup, and the stats and repeater-set methods read across every map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AMeshModel.SOLNEVAN;


namespace AMeshModel.SOLNEVAN
{
    class MasterClass
    {
        /// <summary>
        /// Meter load per base ID, written by RunGrid's load report and read by
        /// DisplyRepeaterStats.
        /// </summary>
        internal Dictionary<int, int> dictBaseToLoadCount = new Dictionary<int, int>();
        /// <summary>
        /// Repeater ID to its assigned base, rebuilt by SetupDictRepeaterToBase. Each base's own ID
        /// maps to itself, because every map holds its base as the root entry.
        /// </summary>
        internal Dictionary<int, int> dictRepeaterToBase = new Dictionary<int, int>();
        internal Dictionary<int, RepeaterChildMap> dictBaseToRepeaterChildMaps = new Dictionary<int, RepeaterChildMap>();

        /// <summary>
        /// srv is the base, and child and parent are node IDs. A child already in that base's map
        /// keeps its first parent.
        /// </summary>
        internal void Add(int srv, int child, int parent)
        {
            //if the base does not exist make it
            RepeaterChildMap map;
            if (!dictBaseToRepeaterChildMaps.TryGetValue(srv, out map))
            {
                map = new RepeaterChildMap(srv);
                dictBaseToRepeaterChildMaps[srv] = map;
            }
            map.add(child, parent);

        }
        internal void AddServer(int srv)
        {
            RepeaterChildMap map;
            if (!dictBaseToRepeaterChildMaps.TryGetValue(srv, out map))
            {
                map = new RepeaterChildMap(srv);
                dictBaseToRepeaterChildMaps[srv] = map;
            }
        }
        internal RepeaterChildMap GetRCMapForServer(int srv)
        {
            RepeaterChildMap map;
            if (!dictBaseToRepeaterChildMaps.TryGetValue(srv, out map))
            {
                return null;
            }
            return map;
        }
        /// <summary>
        /// Children lists are built before hop levels because the hop walk follows children down
        /// from the root.
        /// </summary>
        internal void FinishSetupchildrenAndSetHopLevels()
        {
            foreach(var d in dictBaseToRepeaterChildMaps)
            {
                 d.Value.makeFinalChildrenList();
                 d.Value.SetHopLevelsForReps();
            }
            

        }
        internal void SetupDictRepeaterToBase()
        {
            List<int> overlappers = new List<int>();
            try
            {
                // The dictionary is replaced rather than added to, so no entry from an earlier run
                // survives.
                dictRepeaterToBase = new Dictionary<int, int>();
                // Bases are visited in ascending ID order, so a repeater found under several bases
                // goes to the lowest base ID. For example, repeater 40 under bases 7 and 3 maps to
                // 3.
                foreach (var d in dictBaseToRepeaterChildMaps.OrderBy(i => i.Key))
                {
                    HashSet<int> setOfReps = d.Value.getAllRepeatersFromDict();
                    foreach (var w in setOfReps)
                    {
                        int otherBase;
                        if (dictRepeaterToBase.TryGetValue(w, out otherBase))
                        {
                            if (otherBase != d.Key)
                            {
                                overlappers.Add(w);
                            }
                        }
                        else
                        {
                            dictRepeaterToBase.Add(w, d.Key);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        internal List<string> DisplyRepeaterStats()
        {
            List<string> stats = new List<string>();
            int totalLoad = 0;
           
            foreach (var d in dictBaseToRepeaterChildMaps.OrderBy(i => i.Key))
            {
                int ssum;
                //basestations with repeaters must have load count
                dictBaseToLoadCount.TryGetValue(d.Key, out ssum);
                stats.Add(d.Value.DisplayStats(d.Key, ssum));
                totalLoad+=ssum;
            }
            stats.Add("total loading is " + totalLoad);
            return stats;
        }
        internal HashSet<int> GetTheRepeaters()
        {

            HashSet<int> rSet = new HashSet<int>();
            foreach (var d in dictBaseToRepeaterChildMaps)
            {
                // Each map leaves out its own base ID, but a base ID that is listed as a repeater
                // under another base is still included.
                rSet.UnionWith(d.Value.GetTheRepeaters());
            }
            return rSet;
        }
    }
}
