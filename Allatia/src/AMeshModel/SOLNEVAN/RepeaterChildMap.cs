/*
 * Holds one base station's repeaters as a tree keyed by node ID, with the base itself as the root,
 * and answers questions about that tree. Links are first stored child-to-parent through add.
 * makeFinalChildrenList then turns them into parent-to-children lists, and only after that can
 * SetHopLevelsForReps, getChildFan and DisplayStats walk down the tree. RepeaterChild is the node
 * record, and IDHop is a (node, hop) pair with a hop-then-ID ordering.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AMeshModel.SOLNEVAN
{
   internal class RepeaterChildMap
    {
        internal int serverID;
        /// <summary>
        /// Node ID to node. It always contains serverID as the root entry, from the constructor.
        /// </summary>
        private Dictionary<int, RepeaterChild> repeaterChildDictionary = new Dictionary<int, RepeaterChild>();

        internal RepeaterChildMap(int  s)
        {
            serverID = s;
            // parID 0 marks the root. Because add never overwrites an existing ID, the root keeps
            // parID 0.
            repeaterChildDictionary[s] = new RepeaterChild(s, 0);//meanig no parent in chain this is the top
        }
        internal void add(int ID, int parID)
        {
            RepeaterChild rc;
            // A repeated ID is ignored, so the first parent given wins.
            if (!repeaterChildDictionary.TryGetValue(ID, out rc))
            {
                repeaterChildDictionary[ID] = new RepeaterChild(ID, parID);
            }
        }
      
        internal HashSet<int> getAllRepeatersFromDict()
        {
            HashSet<int> repIDs = new HashSet<int>();
            foreach (var d in repeaterChildDictionary)
            {
                repIDs.Add(d.Key);
            }
            return repIDs;
        }

        internal void makeFinalChildrenList()
        {
            // The new dictionary holds the same node objects, so children added through it are
            // seen through every reference to those nodes.
            Dictionary<int, RepeaterChild> repeaterChildDictionaryNeW = new Dictionary<int, RepeaterChild>();
            foreach (var d in repeaterChildDictionary)
                repeaterChildDictionaryNeW[d.Key] = d.Value;
            foreach (var d in repeaterChildDictionary)
            {
                RepeaterChild rcChild = d.Value;
                RepeaterChild newParent;
                // A node whose parent ID is a key becomes one of that parent's children. For
                // example, add(41, 3) in base 3's map puts 41 in the root's children list.
                if (repeaterChildDictionaryNeW.TryGetValue(rcChild.parID, out newParent))
                {
                    newParent.addchild(d.Key);
                }
                else
                {
                    RepeaterChild serverParent;
                    bool getServer = repeaterChildDictionaryNeW.TryGetValue(this.serverID, out serverParent);
                    if (getServer && serverParent.parID != 0)
                    {
                        serverParent.addchild(d.Key);
                    }
                }
            }
            repeaterChildDictionary = repeaterChildDictionaryNeW;
            RepeaterChildDiagnosticPerServer(this.serverID, this.repeaterChildDictionary);
        }
        /// <summary>
        /// Builds a text check of the tree. It adds "f" plus the ID for each child listed under
        /// more than one parent, and "noPar" plus the ID for each child that is not itself a key.
        /// It then appends the map size and the count of distinct children.
        /// </summary>
        static private string RepeaterChildDiagnosticPerServer(int srv,
                                                                                  Dictionary<int, RepeaterChild> dict)
        {
            string stats = ": sz="+dict.Count;
            HashSet<int> children = new HashSet<int>();
            foreach (var d in dict)
            {
                //look at its children
                foreach(int j in d.Value.children)
                {
                    if (!children.Add(j))
                    {
                        stats += "f" + j + " ";
                    }
                   
                }
                

            }

            // now see if this childo match ant of the items in the dict
            RepeaterChild rc;
            foreach (int j in children)
            {
                if (!dict.TryGetValue(j, out rc))
                { 
                    stats+= "noPar"+j+" ";  
                }
            }
            stats += ": child#=" + children.Count+ "  ";
            return stats;

           

        }
        /// <summary>
        /// Writes hopValue into each direct child and recurses with hopValue+1, so each node's hop
        /// equals its distance from the root of the walk. It relies on the children links forming a
        /// tree, since a loop would recurse without end. Child IDs not in the map are skipped,
        /// along with anything under them.
        /// </summary>
        private void SetHopInChildren(RepeaterChild rc,int hopValue)
        {
            int cHopV = hopValue + 1;
            RepeaterChild rn;
            foreach(int j in rc.children)
            {
                bool getServer = repeaterChildDictionary.TryGetValue(j, out rn);
                if (getServer)
                {
                    rn.hop = hopValue;
                    if (rn.children.Count>0)
                    {
                        SetHopInChildren(rn,cHopV);
                    }
                }
            }

        }
        /// <summary>
        /// The root gets hop 0, its children 1, its grandchildren 2, and so on. Nodes not reachable
        /// from the root keep their earlier hop, which starts at 0. Without a root entry, nothing
        /// is set.
        /// </summary>
        internal void SetHopLevelsForReps()
        {
            RepeaterChild rc;
            bool getServer = repeaterChildDictionary.TryGetValue(this.serverID, out rc);
            if (getServer)
            {
                rc.hop = 0;
                SetHopInChildren(rc, 1);//increment down the line
            }
        }
        /// <summary>
        /// The hop histogram covers every entry, including the root, while rep# counts only the
        /// entries other than the root.
        /// </summary>
        internal string DisplayStats(int key,int load)
        {
            List<int> hopCountPerReapter = new List<int>();
            foreach(var d in repeaterChildDictionary)
            {
                hopCountPerReapter.Add(d.Value.hop);
            }

            return "server is " + key.ToString().PadRight(4) + " loading"
                + load.ToString().PadRight(4) + " rep# = " +GetTheRepeaters().Count.ToString().PadRight(4)+
                CNXManager.makeDisplay(CNXManager.MakeHist(hopCountPerReapter));
        }
       /// <summary>
       /// Returns null for an id not in the map, and AddRange would then throw on a child missing
       /// from the map. Each descendant is listed with its hop, direct children at orignalHop plus one.
       /// </summary>
       internal List<IDHop> getChildFan(int origalRep,int orignalHop)
       {
           RepeaterChild rc;
           if(!repeaterChildDictionary.TryGetValue(origalRep,out rc))
           {
               return null;
           }

           List<IDHop> buildingChildList=new List<IDHop>();
           int newHop=orignalHop+1;
           // Walks depth-first: each child is followed at once by its own descendants. With root R
           // having children A and B, and A having child C, getChildFan(R, 0) gives A@1, C@2, B@1.
           foreach( int child in rc.children)
           {
               buildingChildList.Add(new IDHop(child, newHop));
               buildingChildList.AddRange(getChildFan(child, newHop));
           }
           return buildingChildList;
       }
       /// <summary>
       /// Returns every entry except the base's own root entry.
       /// </summary>
       internal HashSet<int> GetTheRepeaters()
       {
           int fakeRoot = serverID;
           HashSet<int> theRepeaters = new HashSet<int>();
           foreach(var d in repeaterChildDictionary)
           {
               if(d.Key!=fakeRoot)
                   theRepeaters.Add(d.Key);
           }
           return theRepeaters;
       }
       public override string ToString()
       {
           return "serv" + serverID + " count=" + repeaterChildDictionary.Count;
       }
    }
   internal class RepeaterChild
    {
       /// <summary>
       /// parID 0 means no parent. hop is set only by SetHopLevelsForReps and otherwise stays 0.
       /// </summary>
       internal int ID, parID, hop;
       internal List<int> children = new List<int>();
       internal RepeaterChild(int _ID, int _parID)
       {
           ID = _ID; parID = _parID;
       }
       internal void addchild(int j)
       {
           children.Add(j);
       }
       public override string ToString()
       {
           return "id= " + ID.ToString() + " par= " + parID.ToString() + " child# " + children.Count;
       }
       

    }

    /// <summary>
    /// Pairs a node ID with its hop count from a chosen starting node.
    /// </summary>
    internal class IDHop
    {
        internal int id, hop;
        internal IDHop(int i, int h)
        {
            id = i; hop = h;
        }
        static internal void SortIDHopList(List<IDHop> theList)
        {
            // Sorts in place, ascending by hop, with ties broken by ID.
            theList.Sort((a, b) => { return Comparer(a, b); });
        }
        /// <summary>
        /// Returns 0 for an empty list. Otherwise it sorts the list in place and returns the hop of
        /// the last element, which is the largest hop.
        /// </summary>
        static internal int SortIDHopListAndReturnHighHop(List<IDHop> theList)
        {
            if(theList.Count==0)
                return 0;

            theList.Sort((a, b) => { return Comparer(a, b); });
            return theList.Last().hop;
        }
        /// <summary>
        /// Orders ascending by hop and then by ID. For example, (id 9, hop 1) comes before (id 2,
        /// hop 2), and (id 2, hop 2) comes before (id 5, hop 2).
        /// </summary>
        static internal int Comparer(IDHop a, IDHop b)
        {
            if (a.hop < b.hop)
                return -1;
            if (a.hop > b.hop)
                return 1;
            if (a.id < b.id)
                return -1;
            if (a.id > b.id)
                return 1;

             return 0;
            

        }
    }
}
