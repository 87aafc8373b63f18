/*
 * Holds per-transmitter counts of meters, edges, cuts, vulnerable and unserved meters, and sums a
 * list of them into one report line.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace AMeshModel
{
    class TopoResult
    {
        int txid;
        int number;
        int edges;
        int cuts;
        int vulnerable;
        int unserved;

        public TopoResult(int t, int n, int e, int c, int v, int u)
        {
            txid = t;
            number = n;
            edges = e;
            cuts = c;
            vulnerable = v;
            unserved = u;
        }

        /// <summary>
        /// Adds every count except txid, which stays that of the receiving object.
        /// </summary>
        internal void Add(TopoResult t)
        {
            number += t.number;
            edges += t.edges;
            cuts += t.cuts;
            vulnerable += t.vulnerable;
            unserved += t.unserved;
        }

        internal static string GetsumReport(List<TopoResult> lis, int extraEdges = 0)
        {
            // The sum starts with extraEdges in the edge count: edges 5 and 7 with extraEdges 2
            // report 14.
            TopoResult sum = new TopoResult(0, 0, extraEdges, 0, 0, 0);

            foreach (TopoResult t in lis)
            {
                sum.Add(t);
            }

            return "Total meters = " + sum.number + "   edge count = " + sum.edges + "   cut count = " + sum.cuts + "   vulnerable count ="+sum.vulnerable+"   unserved count = "+sum.unserved;
        }
    }
}
