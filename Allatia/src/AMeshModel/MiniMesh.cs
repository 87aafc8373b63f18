/*
 * Grows a radio mesh outward from seed points one hop at a time, deciding which points can link by
 * running a propagation margin test. The constructor projects points around the router, marks
 * repeaters and sorts points into connected and unconnected bags according to the SetupTask.
 * RunStepping or RunLazyStepping then works layer by layer, moving newly linked points into answer
 * with their parent, hop count and bottleneck signal. GetChain reads answer back to walk a point's
 * parents toward its root. The getRepeaterRepeaterConnections methods list which repeater pairs
 * pass the distance test and the margin test.
 */
using ALLATIA.Core.Cache;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace AMeshModel
{
    //==================================================================================
    //==================================================================================
    public class MiniMesh
    {
        /// <summary>
        /// Chooses the seeds. ChainTarget starts from the first target alone. RepeaterAsConnected
        /// starts from every repeater among the meshing points plus all targets.
        /// RepeaterToRepeaterMeshing seeds nothing in the constructor or in the steppers.
        /// </summary>
        public enum SetupTask { ChainTarget, RepeaterAsConnected , RepeaterToRepeaterMeshing};

        private CacheHolder theCacheHolder;
        /// <summary>
        /// First entry of the target list. It becomes hop 0 in ChainTarget mode, and each stepper
        /// call appends it to Pts.
        /// </summary>
        private PtResultI target;

        public LatLongPt routerPos;
        /// <summary>
        /// km^2 ie, max range squared km
        /// </summary>
        private double maxRange2;
        private int hopMax;
        private ModelParameters model;

        /// <summary>
        /// Meter type given to the target and, in ChainTarget mode, to every meshing point. It is
        /// also passed as the extra type that counts as a repeater.
        /// </summary>
        public int meterType;
        private SetupTask theSetup;

        /// <summary>
        /// A copy of the meshing list, so appending the target at the end of a stepper leaves the
        /// caller's list unchanged.
        /// </summary>
        public List<PtResultI> Pts;

        //======================================================================
        public MiniMesh(CacheHolder _theCacheHolder, ModelParameters _model, LatLongPt _routerPos, List<PtResultI> targetList, List<PtResultI> meshing_pts, 

            int _hopMax, double _maxRange, int _meterType, SetupTask _theSetup)
        {
            theSetup = _theSetup;
            theCacheHolder = _theCacheHolder;
            meterType = _meterType;
            model = _model;
            maxRange2 = _maxRange *_maxRange;
            hopMax = _hopMax;
            routerPos = _routerPos;

            // Targets are projected and flagged before the first one is taken, so the target
            // already has its relative position and repeater flag.
            SetupRelativePositionToCenterAndRepeaterStats(targetList, model.scaleableMeshControl, routerPos, meterType);

            if (targetList.Count > 0)
            {
                target = targetList[0];
                target.meterTypeID = _meterType;
                target.hops = 0;
                // For any link margin below 999, Math.Min in parentAndSignal then gives a
                // first-hop child its own link margin as its worst signal.
                target.WorstSignal = 999;
            }

            connected = new ConcurrentBag<PtResultI>();
            Pts = new List<PtResultI>(meshing_pts);
            if(theSetup==SetupTask.ChainTarget)
            {
                connected.Add(target);

                // Meter types are set before projecting. Because the target's type is also passed
                // as the extra repeater type, every meshing point gets IsaRepeater set.
                for (int index = 0; index < Pts.Count; index++)
                {
                    Pts[index].meterTypeID = _meterType;
                }

                SetupRelativePositionToCenterAndRepeaterStats(Pts, model.scaleableMeshControl, routerPos, meterType);

                for (int index = 0; index < Pts.Count; index++)
                {
                    unconnected.Add(Pts[index]);
                }
            }
            if (theSetup == SetupTask.RepeaterAsConnected)
            {

                // Here the points keep their own types, so only points of the two repeater types
                // or of meterType are marked. Those points seed the mesh at hop 0 and go straight
                // into answer.
                SetupRelativePositionToCenterAndRepeaterStats(Pts, model.scaleableMeshControl, routerPos, meterType);
                for (int index = 0; index < Pts.Count; index++)
                {
                    if (Pts[index].IsaRepeater)
                    {
                        connected.Add(Pts[index]);
                        answer.Add(Pts[index]);
                    }
                    else
                    {
                        unconnected.Add(Pts[index]);
                    }
                }

                // Targets join the connected seeds, so unconnected points may attach to them
                // directly.
                foreach (PtResultI pti in targetList)
                {
                    connected.Add(pti);
                }
            }
        }

        //======================================================================
        private static void SetupRelativePositionToCenterAndRepeaterStats(List<PtResultI> ptis, LargeScaleMeshControls lsmc, LatLongPt u, int HonoraryRepeaterType)
        {
            allatia.geoMap.Projection GM2 = quickCalcHolder.getTransverseMercatorProjection(u.longitude, u.latitude);

            foreach (PtResultI pti in ptis)
            {
                pti.SetRelativePositionKM(GM2);
                pti.IsaRepeater = (pti.meterTypeID == lsmc.theCapacityRouting.repeaterBridgeID) || (pti.meterTypeID == lsmc.theCapacityRouting.repeaterBaseID)||(pti.meterTypeID==HonoraryRepeaterType);
            }
        }

        //======================================================================
        private ConcurrentBag<PtResultI> connected = new ConcurrentBag<PtResultI>();
        /// <summary>
        /// Points still without a parent; each round rebuilds this bag from the points that failed
        /// to link.
        /// </summary>
        private ConcurrentBag<PtResultI> unconnected = new ConcurrentBag<PtResultI>();

        private List<PtResultI> targetList = new List<PtResultI>();
        /// <summary>
        /// Linked points in the order they were linked: seeds first, then each hop layer.
        /// </summary>
        public List<PtResultI> answer = new List<PtResultI>();

        //======================================================================
        internal List<PtResultI> GetChain(PtResultI anchor)
        {
            // Walks from anchor back toward its root by finding, in answer, the point whose
            // Local_index equals the current parentIndex and whose hops is exactly one less. hops
            // is reset to 0 before each scan, so the loop ends at a hop-0 point or as soon as no
            // matching parent is found. Matching on Local_index fits ChainTarget links, whose
            // parentIndex is the parent's Local_index. Example: anchor at hop 2 with parent 7,
            // with answer holding Local_index 7 at hop 1 with parent 3 and Local_index 3 at hop 0,
            // gives [anchor, 7, 3].
            List<PtResultI> chain = new List<PtResultI>();
            chain.Add(anchor);

            int parentloc = anchor.parentIndex;

            int hops = anchor.hops;
            int parenthops = hops - 1;
            while (hops > 0)
            {
                hops = 0;
                foreach (PtResultI pti in answer)
                {
                    if (pti.Local_index == parentloc)
                    {
                        if (parenthops == pti.hops)
                        {
                            parentloc = pti.parentIndex;
                            hops = pti.hops;
                            parenthops = hops - 1;
                            chain.Add(pti);
                            break;
                        }
                    }
                }
            }

            return chain;
        }

        /// <summary>
        /// Seeds answer according to the SetupTask, then runs rounds hopCount 1 to hopMax-1, so
        /// hopMax 3 allows hops 1 and 2. In each round, every unconnected point, in parallel,
        /// collects every frontier point that passes both the distance test and the margin test. It
        /// keeps the candidate with the highest worst signal, so the chosen chain maximises its
        /// weakest link. Rounds stop early when nothing new links.
        /// </summary>
        public void RunStepping(double extraMargin, double freqency, int propI, double space, double maxkm)
        {
            ClosenessForRepeatersMeters CFRM = new ClosenessForRepeatersMeters(model.scaleableMeshControl);

            switch (theSetup)
            {
                case SetupTask.ChainTarget:
                    answer.Add(target);
                    break;
                case SetupTask.RepeaterToRepeaterMeshing:

                    break;
                case SetupTask.RepeaterAsConnected:
                    foreach (PtResultI pti in connected)
                    {
                        // Only installed connected points are set to hop 0 and written to answer
                        // here. The other seeds can still be chosen as parents in round 1.
                        if (pti.isInstalled)
                        {
                            pti.hops = 0;
                            answer.Add(pti);
                        }
                    }
                    break;
                default:
                    break;
            }

            for (int hopCount = 1; hopCount < hopMax; hopCount++)
            {
                var nuConnected = new ConcurrentBag<PtResultI>();
                var nuUnConnected = new ConcurrentBag<PtResultI>();

                // Snapshots the bags so the parallel loop reads fixed lists while the bags for the
                // next round are filled.
                var unCon = new List<PtResultI>(unconnected.ToList());
                var conList = new List<PtResultI>(connected.ToList());
                int unnodes = unCon.Count;

                Parallel.For(0, unnodes, k =>
                {
                    PtResultI uncon;
                    lock (unCon)
                    {
                        uncon = unCon[k];
                    }

                    // A test object and a transmitter are built for each point, so threads share
                    // neither. The transmitter is modelled from the unconnected point.
                    ChainRepsTest crt = new ChainRepsTest(maxkm);

                    PropagationTX tx = new PropagationTX(uncon, uncon.Antenna_height, freqency, propI, space, maxkm, Propagation.Use_building_db_for_height_lookup);

                    List<parentAndSignal> psl = new List<parentAndSignal>();
                    foreach (PtResultI Con in conList)
                    {
                        parentAndSignal ps;
                        if (crt.IsCloseEnough(uncon, Con))
                        {
                            if (canConnect(tx, uncon, Con, out ps, extraMargin))
                            {
                                psl.Add(ps);
                            }
                        }
                    }

                    // Example: candidates with worst 12 and worst 8 give the one with 12.
                    parentAndSignal goodPS = GetLeastBadParent(psl);
                    if (goodPS != null)
                    {
                        // The stored parent differs by mode. RepeaterAsConnected stores the
                        // parent's meterIndex; the other modes store its Local_index, which is
                        // what GetChain follows.
                        if (theSetup == SetupTask.RepeaterAsConnected)
                        {
                            uncon.parentIndex = goodPS.parentIndex;
                        }
                        else
                        {
                            uncon.parentIndex = goodPS.pID;
                        }
                        uncon.WorstSignal = goodPS.worst;
                        // RSSI is set from this link's own margin, while WorstSignal carries the
                        // weakest margin along the whole chain.
                        uncon.SetRSSI(goodPS.signal);
                        uncon.hops = hopCount;
                        nuConnected.Add(uncon);
                    }
                    else
                    {
                        nuUnConnected.Add(uncon);
                    }

                });
                // Only the newly linked points become the next frontier; earlier points are not
                // offered as parents again.
                connected = nuConnected;
                unconnected = nuUnConnected;

                if (connected.Count == 0)
                {
                    break;
                }

                answer.AddRange(connected.ToList());
            }
            // Each call appends the target to Pts, whatever the mode.
            Pts.Add(target);
        }

        /// <summary>
        /// IF a  repeater cannot connect to a base repeater
        ///     it is dangling there and not becoming a router
        /// </summary>
        public void RunLazyStepping(double extraMargin, double freqency, int propI, double space, double maxkm)
        {
            // Uses the same seeding and rounds as RunStepping. Each unconnected point tries its
            // close-enough frontier points nearest first and takes the first one that passes the
            // margin test. This runs fewer propagation calls, and the parent is the nearest viable
            // one rather than the one with the best worst signal.
            ClosenessForRepeatersMeters CFRM = new ClosenessForRepeatersMeters(model.scaleableMeshControl);

            switch (theSetup)
            {
                case SetupTask.ChainTarget:
                    answer.Add(target);
                    break;
                case SetupTask.RepeaterToRepeaterMeshing:

                    break;
                case SetupTask.RepeaterAsConnected:
                    foreach (PtResultI pti in connected)
                    {
                        if (pti.isInstalled)
                        {
                            pti.hops = 0;
                            answer.Add(pti);
                        }
                    }
                    break;
                default:
                    break;
            }
            for (int hopCount = 1; hopCount < hopMax; hopCount++)
            {
                var nuConnected = new ConcurrentBag<PtResultI>();
                var nuUnConnected = new ConcurrentBag<PtResultI>();

                var unCon = new List<PtResultI>(unconnected.ToList());
                var conList = new List<PtResultI>(connected.ToList());
                int unnodes = unCon.Count;

                Parallel.For(0, unnodes, k =>
                {
                    PtResultI uncon;
                    lock (unCon)
                    {
                        uncon = unCon[k];
                    }

                    ChainRepsTest crt = new ChainRepsTest(maxkm);

                    PropagationTX tx = new PropagationTX(uncon, uncon.Antenna_height, freqency, propI, space, maxkm, Propagation.Use_building_db_for_height_lookup);

                    List<ParentAndDistance> psd = new List<ParentAndDistance>();
                    foreach (PtResultI Con in conList)
                    {
                        if (crt.IsCloseEnough(uncon, Con))
                        {
                            // The distance recorded is crt.d2, read straight after the closeness
                            // test on this pair.
                            psd.Add(new ParentAndDistance(Con, crt.d2));
                        }
                    }
                    // The comparer scales the difference by 1000 and truncates, so distances less
                    // than 0.001 apart compare equal. For example, 0.0004 and 0.0009 give -0.5,
                    // which becomes 0. List.Sort does not keep the order of equal items.
                    psd.Sort((a, b) => (int)(1000*(a.distance - b.distance))); ;

                    bool good = false;

                    foreach (ParentAndDistance pad in psd)
                    {
                        parentAndSignal ps;
                        if (canConnect(tx, uncon, pad.pti, out ps, extraMargin))
                        {
                            // The parent is chosen by mode, as in RunStepping.
                            uncon.parentIndex = theSetup == SetupTask.RepeaterAsConnected ? ps.parentIndex : ps.pID;
                            uncon.WorstSignal = ps.worst;
                            uncon.SetRSSI(ps.signal);
                            uncon.hops = hopCount;
                            nuConnected.Add(uncon);
                            good = true;
                            break;
                        }
                    }
                    if(!good)
                    {
                        nuUnConnected.Add(uncon);
                    }
                });
                connected = nuConnected;
                unconnected = nuUnConnected;

                if (connected.Count == 0)
                {
                    break;
                }

                answer.AddRange(connected.ToList());
            }
            Pts.Add(target);
        }

        //======================================================================
        /// <summary>
        /// Returns the pairs of repeaters that can connect to each other.
        /// </summary>
        internal ConcurrentBag<PairInt> getRepeaterRepeaterConnections(List<PtResultI> aReps, double extraMargin, double freqency, int propI, double space, double maxkm)
        {
            // Tests each unordered pair once, with j below k, so n repeaters give at most n(n-1)/2
            // pairs. Each pair is written as (k's meterIndex, j's meterIndex), and the transmitter
            // is modelled from the k-th repeater. The bag's order is not fixed.
            ConcurrentBag<PairInt> pairz = new ConcurrentBag<PairInt>();

            ClosenessForRepeatersMeters CFRM = new ClosenessForRepeatersMeters(model.scaleableMeshControl);
            int nodes = aReps.Count;

            Parallel.For(0, nodes, k =>
            {
                PtResultI con = aReps[k];
                int conIndex = con.meterIndex;

                ChainRepsTest crt = new ChainRepsTest(maxkm);

                PropagationTX tx = new PropagationTX(con, con.Antenna_height, freqency, propI, space, maxkm, Propagation.Use_building_db_for_height_lookup);
                for (int j = 0; j < k; j++)
                {
                    PtResultI uncon = aReps[j];
                    if (crt.IsCloseEnough(con, uncon))
                    {
                        if (canConnect(tx, con, uncon, extraMargin))
                        {
                            pairz.Add(new PairInt(conIndex, uncon.meterIndex));
                        }
                    }
                }
            }
            );
            return pairz;
        }
        //======================================================================
        internal ConcurrentBag<PairInt> getRepeaterRepeaterConnections(List<PtResultIWG> aReps, double extraMargin, double freqency, int propI, double space, double maxkm)
        {
            // Applies the same pairing as the overload for PtResultI lists, here to a PtResultIWG
            // list.
            ConcurrentBag<PairInt> pairz = new ConcurrentBag<PairInt>();

            ClosenessForRepeatersMeters CFRM = new ClosenessForRepeatersMeters(model.scaleableMeshControl);
            int nodes = aReps.Count;

            Parallel.For(0, nodes, k =>
            {
                PtResultI con = aReps[k];
                int conIndex = con.meterIndex;
                ChainRepsTest crt = new ChainRepsTest(maxkm);
                PropagationTX tx = new PropagationTX(con, con.Antenna_height, freqency, propI, space, maxkm, Propagation.Use_building_db_for_height_lookup);
                for (int j = 0; j < k; j++)
                {
                    PtResultI uncon = aReps[j];
                    if (crt.IsCloseEnough(con, uncon))
                    {
                        if (canConnect(tx, con, uncon, extraMargin))
                        {
                            pairz.Add(new PairInt(conIndex, uncon.meterIndex));
                        }
                    }
                }
            }
            );
            return pairz;
        }
        //======================================================================
        internal ConcurrentBag<PairInt> getRepeaterRepeaterConnections(List<PtResultIWG> aReps, List<PtResultIWG> fewReps, double extraMargin, double freqency, int propI, double space, double maxkm)
        {
            // Tests every repeater in aReps against every one in fewReps, skipping pairs with the
            // same meterIndex. Repeaters present in both lists can give a pair in both orders, for
            // example (A,B) and (B,A).
            ConcurrentBag<PairInt> pairz = new ConcurrentBag<PairInt>();

            ClosenessForRepeatersMeters CFRM = new ClosenessForRepeatersMeters(model.scaleableMeshControl);
            int nodes = aReps.Count;

            Parallel.For(0, nodes, k =>
            {
                PtResultI con = aReps[k];
                int conIndex = con.meterIndex;

                ChainRepsTest crt = new ChainRepsTest(maxkm);
                PropagationTX tx = new PropagationTX(con, con.Antenna_height, freqency, propI, space, maxkm, Propagation.Use_building_db_for_height_lookup);

                for (int j = 0; j < fewReps.Count; j++)
                {
                    PtResultI uncon = fewReps[j];
                    if (crt.IsCloseEnough(con, uncon))
                    {
                        if (con.meterIndex != uncon.meterIndex)
                        {
                            if (canConnect(tx, con, uncon, extraMargin))
                            {
                                pairz.Add(new PairInt(conIndex, uncon.meterIndex));
                            }

                        }
                    }
                }
            }
            );
            return pairz;
        }
        //======================================================================
        internal ConcurrentBag<PairInt> getRepeaterRepeaterConnectionsEasyFree(List<PtResultIWG> aReps, double extraMargin, double freqency, int propI, double space, double maxkm, double FreeRad,ref string mess)
        {
            // A pair that passes the maxkm test and also the FreeRad test is accepted without any
            // propagation call; only the rest need the margin test. The FreeRad test runs inside
            // the maxkm test, so a FreeRad larger than maxkm cannot add pairs beyond maxkm. A
            // summary of both counts is appended to mess.
            ConcurrentBag<PairInt> pairz = new ConcurrentBag<PairInt>();

            Int32 shortC = 0;

            ChainRepsTest easy = new ChainRepsTest(FreeRad);
            ChainRepsTest crt = new ChainRepsTest(maxkm);
            int nodes = aReps.Count;

            Parallel.For(0, nodes, k =>
            {
                PtResultI con = aReps[k];
                int conIndex = con.meterIndex;
                PropagationTX tx = new PropagationTX(con, con.Antenna_height, freqency, propI, space, maxkm, Propagation.Use_building_db_for_height_lookup);
                for (int j = 0; j < k; j++)
                {
                    PtResultI uncon = aReps[j];
                    if (crt.IsCloseEnough(con, uncon))
                    {
                        if (easy.IsCloseEnough(con, uncon))
                        {
                            // Interlocked keeps the shared count exact across parallel iterations.
                            // The continue skips the propagation test for this pair.
                            Interlocked.Increment(ref shortC);
                            pairz.Add(new PairInt(conIndex, uncon.meterIndex));
                            continue;
                        }
                        if (canConnect(tx, con, uncon, extraMargin))
                        {
                            pairz.Add(new PairInt(conIndex, uncon.meterIndex));
                        }
                    }
                }
            }
            );
            // Every pair added is either a short pair or a propagation-tested one, so the
            // difference gives the tested count.
            Int32 longC = pairz.Count - shortC;
            mess += "Inter-Hopping propagation over=ride found " + shortC + " links below threshold distance.  And " + longC + "  links  threshold distance.\n";
            return pairz;
        }
        //======================================================================
        internal static ConcurrentBag<PairInt> getRepeaterRepeaterConnectionsOverride(List<PtResultIWG> aReps, double maxKM)
        {
            // Static and based on distance alone: any pair passing the maxKM test is linked, with
            // no margin test and no model needed.
            ConcurrentBag<PairInt> pairz = new ConcurrentBag<PairInt>();

            int nodes = aReps.Count;

            Parallel.For(0, nodes, k =>
            {
                PtResultI con = aReps[k];
                int conIndex = con.meterIndex;
                ChainRepsTest ostar = new ChainRepsTest(maxKM);
                for (int j = 0; j < k; j++)
                {
                    PtResultI uncon = aReps[j];
                    if (ostar.IsCloseEnough(con, uncon))
                    {
                        pairz.Add(new PairInt(conIndex, uncon.meterIndex));
                    }
                }
            }
            );
            return pairz;
        }
        //======================================================================
        private static int compareto(PtResultI a, PtResultI b)
        {
            // Orders by hops ascending, then by higher RSSI first. The RSSI difference is scaled
            // by 10000 and truncated, so RSSI values closer than 0.0001 compare equal. Example: a
            // -70.5 and b -70.2 give 3000, which places b first.
            int c = a.hops - b.hops;
            if (c != 0)
            {
                return c;
            }
            return (int)(10000 * (b.RSSI - a.RSSI));
        }
        //======================================================================
        private parentAndSignal GetLeastBadParent(List<parentAndSignal> psl)
        {
            // An empty list returns null, which the caller treats as no parent this round.
            if (psl.Count == 0)
            {
                return null;
            }

            parentAndSignal psi = psl[0];

            for (int o = 1; o < psl.Count; o++)
            {
                // The comparison is strictly greater, so the earliest of equal candidates wins.
                if (psl[o].worst > psi.worst)
                {
                    psi = psl[o];
                }
            }
            return psi;
        }

        private bool OLDEcanConnect(PtResultI uncon, PtResultI Con, out parentAndSignal ps, ClosenessForRepeatersMeters CFRM, double extraMargin)
        {
            if (!CFRM.IsCloseEnough(uncon, Con))
            {
                ps = null;
                return false;
            }
            double dispersion = 0;
            double margin = 7;

            if (margin > extraMargin)
            {
                ps = new parentAndSignal(Con.Local_index, dispersion, Con.WorstSignal, Con.meterIndex);
                return true;
            }
            ps = null; 
            return false;
        }
        //======================================================================
        private bool canConnect(PropagationTX tx, PtResultI uncon, PtResultI Con, out parentAndSignal ps, double extraMargin)
        {
            // Accepts the link when the value returned by getMarginAndSignalSameType is strictly
            // above extraMargin. The out margin, not that return value, is passed to
            // parentAndSignal as the link signal. The parent's WorstSignal is carried along, so
            // worst becomes min(margin, parent worst). The caller's tx is changed by setting its
            // layer.
            double dispersion,margin;
            // The transmitter sends on the layer of the meter it was made from.
            tx.layer = new TxLayer { theLayerType = model.meterTypes.Types[uncon.meterTypeID] };
            double margin2 = model.propagate.getMarginAndSignalSameType(theCacheHolder,tx, uncon, Con, model, out margin, out dispersion);
            if (margin2 > extraMargin)
            {
                ps = new parentAndSignal(Con.Local_index, margin, Con.WorstSignal, Con.meterIndex);
                return true;
            }
            ps = null;
            return false;
        }
        //======================================================================
        private bool canConnect(PropagationTX tx, PtResultI uncon, PtResultI Con, double extraMargin)
        {
            // Runs the same test without building a parentAndSignal. Callers pass the first
            // repeater of a pair as uncon, so the layer comes from that repeater's meter type.
            double dispersion,margin;
            tx.layer = new TxLayer { theLayerType = model.meterTypes.Types[uncon.meterTypeID] };
            double margin2 = model.propagate.getMarginAndSignalSameType(theCacheHolder,tx, uncon, Con, model, out margin, out dispersion);
            if (margin2 > extraMargin)
            {
                return true;
            }
            return false;
        }

    }
        
}
