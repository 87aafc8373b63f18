using System.Collections.Generic;

namespace AMeshModel
{
    /// <summary>
    /// What one router reaches: for each device the hop byte, 1 for a direct link, h + 1 for h
    /// repeater hops, 0 when not reached.
    /// </summary>
    internal class cpeVector
    {
        /// <summary>
        /// Weight of a device's load by hop byte: a direct link counts whole, each further hop a
        /// tenth less; 0 (not reached) and 9 (beyond every router) count nothing.
        /// </summary>
        public static readonly double[] score = { 0, 1.0, 0.9, 0.8, 0.7, 0.6, 0.5, 0.4, 0.3, 0 };

        public byte[] ray;
        public int sz;

        /// <param name="setsByHop">the devices reached at each hop count, direct first</param>
        public cpeVector(int size, List<HashSet<int>> setsByHop)
        {
            sz = size;
            ray = new byte[size];
            for (int h = 0; h < setsByHop.Count; h++)
            {
                foreach (int i in setsByHop[h])
                {
                    if (i >= 0 && i < size && ray[i] == 0)
                    {
                        ray[i] = (byte)(h + 1);
                    }
                }
            }
        }

        public static double getHitScore(byte key)
        {
            return key < score.Length ? score[key] : 0;
        }
    }

    /// <summary>
    /// The share of a device's load given to a router.
    /// </summary>
    internal class CPEAssigns
    {
        public int id;
        public double load;
        public double fractionLoadServed;

        public CPEAssigns(int id, double load, double fractionLoadServed)
        {
            this.id = id;
            this.load = load;
            this.fractionLoadServed = fractionLoadServed;
        }
    }

    /// <summary>
    /// A device's load and the part of it still unserved.
    /// </summary>
    internal class Coverage
    {
        public int id;
        public double Load;
        public double fractionRemainingToBeServed;

        public Coverage(int id, double load, double fractionRemainingToBeServed)
        {
            this.id = id;
            this.Load = load;
            this.fractionRemainingToBeServed = fractionRemainingToBeServed;
        }

        public double AvailableLoad { get { return Load * fractionRemainingToBeServed; } }

        /// <summary>Some of the device is still unserved.</summary>
        public bool Available { get { return fractionRemainingToBeServed > 0; } }

        /// <summary>The device carries load (a repeater-only node carries none).</summary>
        public bool Loaded { get { return Load > 0; } }

        public static List<Coverage> MakeDeepCopy(List<Coverage> list)
        {
            List<Coverage> copy = new List<Coverage>(list.Count);
            foreach (Coverage c in list)
            {
                copy.Add(new Coverage(c.id, c.Load, c.fractionRemainingToBeServed));
            }
            return copy;
        }
    }

    /// <summary>
    /// A candidate site's score in one grid cell: a weighted mix of the load it reaches in the
    /// cell and its score over the whole area.
    /// </summary>
    internal class IDScores
    {
        static double localWeight = 1;
        static double globalWeight;

        public int id;
        public double localScore;
        public double globalScore;

        public IDScores(int id, double localScore, double globalScore)
        {
            this.id = id;
            this.localScore = localScore;
            this.globalScore = globalScore;
        }

        public static void SetWeights(double local, double global)
        {
            localWeight = local;
            globalWeight = global;
        }

        public int scored()
        {
            return (int)(localWeight * localScore + globalWeight * globalScore);
        }
    }

    /// <summary>
    /// A hop link from parent to child; parent -1 for a device the router reaches directly.
    /// </summary>
    internal class ParentChild
    {
        public int parent;
        public int child;

        public ParentChild(int parent, int child)
        {
            this.parent = parent;
            this.child = child;
        }
    }
}
