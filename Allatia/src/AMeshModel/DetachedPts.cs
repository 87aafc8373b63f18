/*
 * Keeps a set of detached meter points keyed by meter index, each tagged with a tx index, and
 * saves it as a CSV file in the smart-grid directory. During a gather pass (InGatherOnly true),
 * addPoint collects points and WriteToFile saves them. ReadFromFileToSetupEditing later reloads
 * them with gathering switched off, for editing. Per-tx methods compare the stored points with a
 * caller's list of unconnected points to filter them, bring them into line or count differences.
 * seperatePointsInBounds splits the set into inside and outside lists for a map region, and
 * SetInnerDict clears those lists when it replaces the whole dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections.Concurrent;

using ALLATIA.Core.SmartGrid;

namespace AMeshModel
{
    public class DetachedPts
    {
        #region externalfunctionality
        /// <summary>
        /// Main store, keyed by meter index; removals by a point's meterIndex assume each key
        /// equals that point's meterIndex.
        /// </summary>
        private Dictionary<int, PtResult> inner = new Dictionary<int, PtResult>();
        private List<PtResult> inside = new List<PtResult>();
        private List<PtResult> outside = new List<PtResult>();
        /// <summary>
        /// Number of points loaded by the last ReadFromFileToSetupEditing call.
        /// </summary>
        private int readfilecount;
        /// <summary>
        /// When false, addPoint rejects every point, so points can only be collected during a
        /// gather pass.
        /// </summary>
        private bool inGatherOnly;
        private static String getDetachedFileName()
        {
            return AdvancedMesh.makeFileInSmartGridDir("detachedPtsList");
        }
        internal static void DeleteDetachedFile()
        {
            var filen = DetachedPts.getDetachedFileName();
            if (File.Exists(filen))
            {
                File.Delete(filen);
            }
        }
        #endregion

        /// <summary>
        /// Returns the live dictionary, not a copy, so changes made by the caller show up here.
        /// </summary>
        internal Dictionary<int, PtResult> GetInnerDict()
        {
            return inner;
        }

        /// <summary>
        /// Builds a new concurrent dictionary holding the same point objects; later adds or removes
        /// on either dictionary do not affect the other.
        /// </summary>
        internal ConcurrentDictionary<int, PtResult> GetInnerConDict()
        {
            ConcurrentDictionary<int, PtResult> innerCD = new ConcurrentDictionary<int, PtResult>();
            foreach (var kvp in inner)
            {
                innerCD.TryAdd(kvp.Key, kvp.Value);
            }
            return innerCD;
        }

        /// <summary>
        /// Adopts the caller's dictionary by reference and drops the inside and outside lists,
        /// which were built from the old set.
        /// </summary>
        internal void SetInnerDict(Dictionary<int, PtResult> a)
        {
            inner = a;
            inside = new List<PtResult>();
            outside = new List<PtResult>();
        }

        /// <summary>
        /// Copies the entries into a fresh dictionary; keys are unique in the source, so Add cannot
        /// meet a duplicate.
        /// </summary>
        internal void SetInnerDict(ConcurrentDictionary<int, PtResult> a)
        {
            inner = new Dictionary<int, PtResult>();
            foreach (var kvp in a)
                inner.Add(kvp.Key, kvp.Value);
            inside = new List<PtResult>();
            outside = new List<PtResult>();
        }

        public List<PtResult> Inside { get => inside; set => inside = value; }
        public bool InGatherOnly { get => inGatherOnly; set => inGatherOnly = value; }

        /// <summary>
        /// Same effect as DeleteDetachedFile: removes the saved list if present, so a later read
        /// reports that no gather has been run.
        /// </summary>
        internal static void ResetFile()
        {
            var filen = DetachedPts.getDetachedFileName();
            if (File.Exists(filen))
            {
                File.Delete(filen);
            }
        }

        /// <summary>
        /// Returns null, not an empty point, when the meter index is not stored.
        /// </summary>
        internal PtResult GetResultPtforMeterID(int mi)
        {
            var ret = new PtResult();
            if (inner.TryGetValue(mi, out ret))
            {
                return ret;
            }
            else
                return null;
        }

        /// <summary>
        /// Starts a new, empty set; passing true enables addPoint for a gather pass. The inside and
        /// outside lists are left as they were.
        /// </summary>
        internal void Reset(bool FirstPassGather)
        {
            InGatherOnly = FirstPassGather;
            inner = new Dictionary<int, PtResult>();
        }
        internal bool InnerIsNull()
        {
            return (inner == null);
        }
        /// <summary>
        /// Returns -1 when the store is null, so callers can tell that case from an empty set,
        /// which gives 0.
        /// </summary>
        internal int getCount()
        {
            return (inner == null) ? -1 : inner.Count;
        }

        /// <summary>
        /// Keeps the unassigned points whose meter index belongs to a stored point with the given
        /// tx index, in their original order. Example: stored 5 (tx 2) and 7 (tx 3) with unassigned
        /// 5, 7, 9 and txid 2 gives [5].
        /// </summary>
        internal List<ReportPt> FilterUnassignedBasedOnTxid(int txid, List<ReportPt> unassigned)
        {
            Dictionary<int, bool> selected = new Dictionary<int, bool>();

            foreach (var item in inner)
            {
                if (item.Value.getTxIndex() == txid)
                    {
                    selected[item.Key] = true;
                }
            }

            List<ReportPt> retList = new List<ReportPt>();
            bool b;
            foreach (ReportPt pt in unassigned)
            {
                if (selected.TryGetValue(pt.meterIndex, out b))
                {
                    retList.Add(pt);
                }
            }

            return retList;
        }

        /// <summary>
        /// Returns the points of the list that are not stored here, converted to ReportPt, in list
        /// order.
        /// </summary>
        internal List<ReportPt> FilterUnassignedForInDetached(List<PtResult> unassigned)
        {
            List<ReportPt> retList = new List<ReportPt>();
            if (unassigned == null)
            {
                // With no unassigned points there is nothing to convert, so an empty list is returned.
                foreach (PtResult pt in unassigned ?? Enumerable.Empty<PtResult>())
                {
                    retList.Add(new ReportPt(pt));
                }
                return retList;
            }

            foreach (PtResult pt in unassigned)
            {
                PtResult pt0;
                if (!inner.TryGetValue(pt.meterIndex, out pt0))
                {
                    retList.Add(new ReportPt(pt));
                }
            }

            return retList;
        }

        /// <summary>
        /// Drops stored points of this tx that are absent from ptsUnconnect, matched by meter
        /// index, and returns how many were dropped. Keys are gathered first because a Dictionary
        /// cannot be changed while it is enumerated. Contains is a linear scan, so the cost grows
        /// with the number of stored points times the list length.
        /// </summary>
        internal int RemoveInnerPointsforTxNotInTheUnconnectedList(int theTxid, List<PtResult> ptsUnconnect)
        {
            if (ptsUnconnect == null || inner == null)
                return 0;
            int numDeleted = 0;
            List<int> removeEM = new List<int>();
            foreach (var kvp in inner)
            {
                if (kvp.Value.getTxIndex() == theTxid)
                {
                    if (!ptsUnconnect.Contains(kvp.Value, new PtResultComparerByMeterIndex()))
                    {
                        removeEM.Add(kvp.Value.meterIndex);
                        numDeleted++;
                    }
                }
            }
            foreach (var it in removeEM)
                inner.Remove(it);
            return numDeleted;
        }

        /// <summary>
        /// Scores how far the stored points of this tx differ from ptsUnconnect, without changing
        /// anything. Each stored point missing from the list adds 1000, and each list point with no
        /// stored match adds 1. Example: 2 stored points absent and 3 unmatched list points give
        /// 2003; 0 means the two are in sync.
        /// </summary>
        internal int testSyncForTx(int theTxid, List<PtResult> ptsUnconnect)
        {
            if (ptsUnconnect == null || inner == null)
                return 0;
            int numDif = 0;
            List<PtResult> myPts = new List<PtResult>();
            foreach (var kvp in inner)
            {
                if (kvp.Value.getTxIndex() == theTxid)
                {
                    if (!ptsUnconnect.Contains(kvp.Value, new PtResultComparerByMeterIndex()))
                    {
                        numDif += 1000;
                    }
                    else
                    {
                        myPts.Add(kvp.Value);
                    }
                }
            }
            foreach (PtResult pr in ptsUnconnect)
            {
                if (!myPts.Contains(pr, new PtResultComparerByMeterIndex()))
                    numDif++;
            }
            return numDif;
        }

        /// <summary>
        /// Makes the stored points of this tx match pts: it keeps matches, inserts the rest of pts
        /// and removes stored points of this tx that are absent from pts. The return counts
        /// insertions plus removals, so 0 means nothing changed. A pts entry whose meter index is
        /// stored under another tx replaces that entry and is counted.
        /// </summary>
        internal int addPoints(List<PtResult> pts, int theTxid)
        {
            int numAdded= 0;
            List<PtResult> toRemove = new List<PtResult>();
            Dictionary<int, PtResult> samePts = new Dictionary<int, PtResult>();
            //remove points in inner that are connected(not in pts)
            foreach (var kvp in inner)
            {
                if (kvp.Value.getTxIndex() == theTxid)
                {
                    if (!pts.Contains(kvp.Value, new PtResultComparerByMeterIndex()))
                    {
                        toRemove.Add(kvp.Value);
                    }
                    else
                    {
                        samePts[kvp.Key] = kvp.Value;
                    }
                }
            }

            //add points in pts that are not in local copy
            foreach (var pt in pts)
            {
                PtResult tr;
                if (!samePts.TryGetValue(pt.meterIndex, out tr))
                {
                    // Inserted as given; unlike addPoint, this does not set the tx index.
                    inner[pt.meterIndex] = pt;
                    numAdded++;
                }
            }

            //remove points from inner
            foreach (var pt in toRemove)
            {
                inner.Remove(pt.meterIndex);
                numAdded++;
            }

            return numAdded;
        }

        /// <summary>
        /// Merges by the caller's keys, overwriting existing entries that have the same key.
        /// </summary>
        internal void AddPoints(Dictionary<int, PtResult> aDict)
        {
            foreach (var kvp in aDict)
            {
                inner[kvp.Key] = kvp.Value;
            }
        }

        /// <summary>
        /// Adds a point only during a gather pass and only if its meter index is new, and returns
        /// whether it was added. The tx index is written to pt before the duplicate check, so a
        /// rejected point is still retagged.
        /// </summary>
        internal bool addPoint(PtResult pt, int theTxid)
        {
            if (inner == null)
                return false;
            if (!InGatherOnly)
                return false;
            pt.SetTxIndex(theTxid);

            PtResult alreadyThere;
            if (inner.TryGetValue(pt.meterIndex, out alreadyThere))
                return false;
            else
            {
                inner[pt.meterIndex] = pt;
                return true;
            }
        }

        internal void DeletePoints(List<int> delMetIndices)
        {
            foreach (var id in delMetIndices)
            {
                inner.Remove(id);
            }
        }

        /// <summary>
        /// Writes one CSV line per stored point, replacing any earlier file;
        /// ReadFromFileToSetupEditing reads this format back.
        /// </summary>
        internal void WriteToFile()
        {
            List<string> lines = new List<string>();
            foreach(var kvp in inner)
            {
                lines.Add(kvp.Value.WriteToCSV());
            }
            File.WriteAllLines(getDetachedFileName(), lines.ToArray());
        }

        /// <summary>
        /// Switches to editing mode and reloads the saved set. The store is emptied first, so a
        /// missing file leaves it empty and returns false, with a message box if showMessage is
        /// set. A meter index that appears twice in the file keeps its last line.
        /// </summary>
        internal bool ReadFromFileToSetupEditing(bool showMessage)
        {
            InGatherOnly = false;
            inner = new Dictionary<int, PtResult>();
            var filen = DetachedPts.getDetachedFileName();
            if (!File.Exists(filen))
            {
                if (showMessage)
                    System.Windows.Forms.MessageBox.Show("Please run first pass and gather to setup isolated pts");
                return false;
            }
            PtResult.ReadCSVFile(filen, out List<PtResult> dpList,false);
            foreach (PtResult pt in dpList)
            {
                inner[pt.meterIndex] = pt;
            }
            readfilecount = inner.Count;
            return true;
        }

        internal void RemoveconnectedPts(List<PtResult> removeEM)
        {
            foreach(PtResult pt in removeEM)
            {
                inner.Remove(pt.meterIndex);
            }
        }

        internal void deleteItemwithMeterID(int mi)
        {
            inner.Remove(mi);
        }

        /// <summary>
        /// Fills this object's inside list from another instance's points that fall within the
        /// bounds; this object's store and outside list are untouched.
        /// </summary>
        internal void SetInsideSetFromExternal(DetachedPts dp, ALLATIA.Geo.LatLng.LatLngBounds thebounds)
        {
            inside = new List<PtResult>();

            foreach (var kvp in dp.inner)
            {
                if (thebounds.PointIsIn(kvp.Value))
                {
                    inside.Add(kvp.Value);
                }
            }
        }

        /// <summary>
        /// Rebuilds both lists so that each stored point lands in exactly one of them, decided by
        /// PointIsIn.
        /// </summary>
        internal void seperatePointsInBounds(ALLATIA.Geo.LatLng.LatLngBounds thebounds)
        {
            outside = new List<PtResult>();
            inside = new List<PtResult>();
            foreach (var kvp in inner)
            {
                if (thebounds.PointIsIn(kvp.Value))
                {
                    inside.Add(kvp.Value);
                }
                else
                    outside.Add(kvp.Value);
            }
        }
    }
}
