using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.IO;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using ALLATIA.Core.SmartGrid;
using allatia.geoMap;
using allatia.arrayGraphs;
using System.Threading.Tasks;

namespace AMeshModel
{
    /// <summary>
    /// Locks guard only theTransmitterData, the shared flag in SetResultsToAll and the edge merges
    /// in the parallel edge collectors. Other fields, such as pureMeterQCalc, results and
    /// theSelectedIndex, are overwritten by many methods without locking.
    /// </summary>
    public class quickCalcHolder
    {
        /// <summary>
        /// Transmitter points taken from the model. A point's position in this list is the tx index
        /// used in file lookups, edge ids and results, and loops over real sectors start at
        /// position 1.
        /// </summary>
        readonly public List<LatLongLabelPt> txPoints;
        /// <summary>
        /// Points of the latest study, or points loaded by SetResultsToAll or
        /// readResultsFromSelectedMetersFile. GetResultPtwithMeterId, GetBounds, the isolated-point
        /// checks and the downstream traffic pass all read this list.
        /// </summary>
        public List<PtResult> results = new();
        /// <summary>
        /// Its getMarginAndSignal decides the transmitter-to-point and point-to-point links tested
        /// in this class, except in the mxx-based lookup, which reads decoded signal values
        /// instead.
        /// </summary>
        public ManagedPropagation propManQCH;
        /// <summary>
        /// The object made by this initializer is replaced in the constructor by the model's
        /// scaleableMeshControl.
        /// </summary>
        readonly internal LargeScaleMeshControls scaleableMeshControl = new();
        /// <summary>
        /// External detached points whose meter index is not in the selected sector's file.
        /// SetupInputIsolated sets this list and prepareStudyGutsFromFiles appends it in iso mode.
        /// It is null until SetupInputIsolated runs, and every reader here checks for that.
        /// </summary>
        public List<PtResult> inputIsolated;
        /// <summary>
        /// Detached points whose meter index already appears in the sector file;
        /// ProcessUsedIsolatedPoints counts those still left without service.
        /// </summary>
        public List<PtResult> inputIsolatedAlreadyInside = new();
        /// <summary>
        /// Meter indexes of the isolated points that prepareStudyGutsFromFiles appended in iso
        /// mode; every prepare builds this list again.
        /// </summary>
        public List<int> inputIsolatedIndexListToExcludeFromStats;
        /// <summary>
        /// Every optional repeater that may be switched on, keyed by meter index.
        /// SetupListAllOptionalRepeaters rebuilds it from the bridge or base set, and the candidate
        /// builders add their filtered repeaters to it.
        /// </summary>
        public Dictionary<int, PtResultI> allOptionalRepeaters = new();
        /// <summary>
        /// Optional repeaters found on the parent chains of unserved or problem meters. Their count
        /// decides whether a combination search runs or all of them are simply kept.
        /// </summary>
        public List<PtResultI> createCandidates;
        /// <summary>
        /// Optional repeaters currently switched on, keyed by meter index. ToggleRepeaters moves
        /// entries between this dictionary and the off dictionary, so its own moves leave an index
        /// in at most one of the two.
        /// </summary>
        public Dictionary<int, PtResultI> autoCreationRepeatersOn = new();
        public Dictionary<int, PtResultI> autoCreationRepeatersOff = new();
        /// <summary>
        /// Meter indexes of toggled repeaters, newest last. Toggling the same repeater twice in a
        /// row pops it rather than pushing it again.
        /// </summary>
        public List<int> AutoRepeaterUndoStack = new();
        //key is the meter index of a point, value is the meter index of its connected parent
        public Dictionary<int, int> dictMiToParentMi = new();
        /// <summary>
        /// When false, the study report records -1 optional repeaters; when true, it records how
        /// many are switched on.
        /// </summary>
        internal bool InRepeaterCreationProcess = false;
        /// <summary>
        /// Value 1 selects bridge repeaters and BR labels; value 2 selects base repeaters, BA
        /// labels and the base-repeater code paths.
        /// </summary>
        private int repeaterCreateStatus = 1;

        public int holderUnassignedResult;
        /// <summary>
        /// Tx index of the sector under study. prepareStudyGutsFromFiles and the repeater studies
        /// set it; RunStudyGutsInner, the CRC helpers and the candidate builders read it. Its
        /// starting value -1 is not a valid index into txPoints.
        /// </summary>
        public int theSelectedIndex = -1;
        /// <summary>
        /// The study engine built most recently. RunStudyGutsInner, the candidate builders and two
        /// edge setup methods replace it; unassigned lists, reports, IsARepeater and the repeater
        /// fitness read it afterwards.
        /// </summary>
        public quickCalc pureMeterQCalc;
        readonly ModelParameters model;
        /// <summary>
        /// Study over meters plus candidate repeaters, built by the candidate builders;
        /// SetupRepStatsPostStudyPriorities reads its load array by position.
        /// </summary>
        internal quickCalc repeatersAndMetersQuickCalculation;
        /// <summary>
        /// Maps meter index to position in repeatersAndMetersQuickCalculation.pointList; only the
        /// base-repeater candidate builder fills it.
        /// </summary>
        Dictionary<int, int> dictMeterIndexOfRepeatersAndMetersToPosition;
        /// <summary>
        /// Unconnected report points of the sector after theDetachedResultPts has filtered them in
        /// WriteOutResults.
        /// </summary>
        internal List<ReportPt> unAssigned = new();
        /// <summary>
        /// Text shown while a study runs and its summary afterwards; summaryText gains one line per
        /// study until ClearText.
        /// </summary>
        internal string topText = "";
        internal string summaryText = "";
        /// <summary>
        /// SetupInputIsolated writes the counts of file and external points here; finalState holds
        /// the connection counts after RunStudyGutsInner.
        /// </summary>
        public string initialState = "";
        public string finalState = "";
        /// <summary>
        /// The model's task owner; the wait dialog, progress, status text and cancellation checks
        /// of every long run go through it.
        /// </summary>
        internal ALLATIA.Util.TaskOwner waitOwner;
        /// <summary>
        /// Transmitter data of the last sector stored through the two lock-guarded setters, which
        /// InitTxLookups also calls.
        /// </summary>
        internal TransmitterData theTransmitterData;
        /// <summary>
        /// Used to hold unconnected points produced when an external study is run.
        /// </summary>
        internal DetachedPts theDetachedResultPts = new();
        /// <summary>
        /// Serializes the writes of theTransmitterData by SetTransmitterDataFromSectorName and
        /// GetTransmitterDataFromSectorName.
        /// </summary>
        readonly object tranmitterLock = new object();
        /// <summary>
        /// Optional bridge repeaters.
        /// </summary>
        public RepeaterPts theBridgeRepeaters = new();
        /// <summary>
        /// Optional base repeaters.
        /// </summary>
        public RepeaterPts theBaseRepeaters = new();
        /// <summary>
        /// Points left without service by the latest RunStudyGutsInner; null until the first run,
        /// which RunIndividualStudy checks.
        /// </summary>
        internal List<PtResult> ptsUnconnected;
        /// <summary>
        /// Repeaters kept by the last reduction or base builder, as MeterPts labelled through
        /// GetRepeaterLabel, ready to be appended to a study list.
        /// </summary>
        internal List<MeterPt> repeatersToAddIntoStudyGuts;

        internal bool WriteYourGutsOut = true;
        internal bool CalculateMaxRadius = true;
        /// <summary>
        /// Meters left unserved by the last RapidRecalc combination search; the short path in
        /// RunRepeaterCandidateWithReductions does not update it.
        /// </summary>
        internal int MissingMeterCount = 0;
        /// <summary>
        /// Candidate count recorded by the bridge candidate builder.
        /// </summary>
        internal int repeaterCreationCount = 0;
        /// <summary>
        /// Reseeded by ResetTheRandomToArp and at the start of each repeater study.
        /// RunStudyGutsInner draws its base seed from it, and the base repeater priority draws a
        /// random term from it.
        /// </summary>
        internal ThreadSafeRandom theThreadSafeRandom;
        readonly object aLock = new object();
        readonly object graphyObjectLock = new object();
        readonly object graphzObjectLock = new object();
        /// <summary>
        /// Reads the transmitters before ManagedPropagation is built, then seeds the generator from
        /// the automatic placement seed with no shift. defer is passed to ManagedPropagation as
        /// given.
        /// </summary>
        public quickCalcHolder(ModelParameters mod, bool defer)
        {
            model = mod;
            this.txPoints = model.GetTransmittersAsLatLongLabelPts();
            scaleableMeshControl = model.scaleableMeshControl;
            this.waitOwner = model.taskOwner;
            propManQCH = new ManagedPropagation(model, model.propagate, defer);
            model.InitTxDataList(false);
            ResetTheRandomToArp(0);
        }

        /// <summary>
        /// Looks the sector up in the model on every call; the lock keeps concurrent callers from
        /// interleaving their writes of theTransmitterData.
        /// </summary>
        internal void SetTransmitterDataFromSectorName(string sector)
        {
            lock (tranmitterLock)
            {
                theTransmitterData = model.GetTransmitterDataForSectorNamed(sector);
            }
        }

        /// <summary>
        /// Same lookup and store as SetTransmitterDataFromSectorName, also returning the stored
        /// value. FilterPts calls it, so filtering also changes theTransmitterData.
        /// </summary>
        internal TransmitterData GetTransmitterDataFromSectorName(string sector)
        {
            lock (tranmitterLock)
            {
                return theTransmitterData = model.GetTransmitterDataForSectorNamed(sector);
            }
        }
        /// <summary>
        /// The seed is the automatic repeater placement's aSeed1 plus shift; for example, aSeed1 7
        /// and shift 3 give seed 10.
        /// </summary>
        internal void ResetTheRandomToArp(int shift)
        {
            theThreadSafeRandom = new ThreadSafeRandom((Model.scaleableMeshControl.theAutoRepeaterPlacement.aSeed1 + shift));
        }
        /// <summary>
        /// Builds a new generator seeded with 0 on every call and returns its Next(99999);
        /// theThreadSafeRandom is not used.
        /// </summary>
        internal int getARandomRandom()
        {
            ThreadSafeRandom trr = new ThreadSafeRandom(0);
            return trr.Next(99999);
        }

        /// <summary>
        /// The candidate builders and SetupListAllOptionalRepeaters branch on whether this value
        /// equals 2.
        /// </summary>
        internal int RepeaterCreateStatus
        {
            get { return repeaterCreateStatus; }
            set { repeaterCreateStatus = value; }
        }

        /// <summary>
        /// Zero when the on dictionary is null; otherwise the number of repeaters switched on.
        /// </summary>
        internal int getNumberOfOptionalReapeatersOn()
        {
            if (autoCreationRepeatersOn != null)
            {
                return autoCreationRepeatersOn.Count;
            }
            return 0;
        }

        internal void ClearText()
        {
            topText = "";
            summaryText = "";
        }
        public ModelParameters Model
        {
            get { return model; }
        }

        /// <summary>
        /// Opens a modal RouterView for one named sector. It reloads the meter types, runs an extra
        /// initialization when the propagation model is FromExternal, looks for the sector among
        /// txPoints, and sizes the view to the bounds of that sector's file points. An unknown name
        /// shows a message naming the initial mxx file and returns.
        /// </summary>
        internal void RunRouterViewForMetersList(IntPtr hWnd, ModelParameters model_params, string txName, double lng, double lat)
        {
            LatLongPt lp = new LatLongPt(lat, lng);
            model_params.meterTypes = MeterTypeList.GetMeterTypesFromFile(model_params);
            if (model_params.propagate.prop_model == Propagation.propModel.FromExternal)
            {
                PropagationForm.InitializeFortranforSimplePropCalculationsWrapper();
            }
            model_params.CanInitMxx();

            List<LatLongLabelPt> tx_pts = model_params.GetTransmittersAsLatLongLabelPts();
            bool found = false;
            int txid = 0;
            // The search starts at 1, so a name that only matches position 0 counts as not found.
            for (int i = 1; i < tx_pts.Count; i++)
            {
                if (txName == tx_pts[i].Label)
                {
                    found = true;
                    txid = i;
                    break;
                }
            }
            if (found == false)
            {
                string s = DataPath.Detoken(model_params.getInitialMxxfile());
                MessageBox.Show("The tx   " + txName + " was not found in file" + s);
                return;
            }
            List<PtResult> calcList = ModelParameters.getPtResultsFromFileForTx(txName, txid);
            LatLngBounds bounds = GetBoundsForResultPts(calcList);
            LatLongLabelPt txll = tx_pts[txid];

            RouterView ln = new RouterView(this, model_params, bounds, txll, true);
            ln.ShowDialog();

        }

        /// <summary>
        /// Returns the selected sector's point and index; theSelectedIndex must already hold a
        /// valid position, and -1 would fail the indexing.
        /// </summary>
        internal LatLongLabelPt getTxLatLongLabel(out int txid)
        {
            txid = theSelectedIndex;
            return txPoints[theSelectedIndex];
        }

        /// <summary>
        /// Squared planar distance in degrees, with the longitude gap scaled by cosLat. It is only
        /// good for ranking distances around one latitude, not as a length. At latitude 60 cosLat
        /// is 0.5, so a pure 1 degree longitude gap gives 0.25.
        /// </summary>
        internal double getFastRelativeDistance2(LatLongPt x, LatLongPt y, double cosLat)
        {
            double dLat = x.latitude - y.latitude;
            double dLng = (x.longitude - y.longitude) * cosLat;
            return (dLat * dLat + dLng * dLng);
        }
        /// <summary>
        /// Finds the nearest optional repeater to lp by that squared measure, using the cosine of
        /// lp's own latitude for every candidate. Returns its meter index, or -1 when
        /// allOptionalRepeaters is empty. On equal distances the first one met is kept, because the
        /// test is strict.
        /// </summary>
        internal int getClosestRepeaterIndex(LatLongPt lp)
        {

            double cosLat = Math.Cos(Bearing.toRad(lp.latitude));
            int id_min = -1;
            double d2min = double.MaxValue;
            foreach (var item in allOptionalRepeaters)
            {
                double d2 = getFastRelativeDistance2(lp, item.Value, cosLat);
                if (d2 < d2min)
                {
                    d2min = d2;
                    id_min = item.Value.getMeterIndex();
                }
            }
            return id_min;
        }


        /// <summary>
        /// Gives drawstate 0 and null when there is no optional repeater at all; otherwise toggles
        /// the nearest one.
        /// </summary>
        internal PtResultI ToggleClosestRep(LatLongPt pt, out int drawstate)
        {
            int i = getClosestRepeaterIndex(pt);
            if (i < 0)
            {
                drawstate = 0;
                return null;
            }
            return ToggleRepeaters(i, out drawstate);
        }

        /// <summary>
        /// Search for valid repeaters
        /// </summary>
        /// <returns> the repeater if found, otherwise null</returns>

        internal PtResultI queryOffRepeaters(int meterIndex)
        {
            PtResultI theRep = null;
            // The search is in allOptionalRepeaters, not in the off dictionary, so any optional
            // repeater is returned whether it is switched on or not.
            bool found = allOptionalRepeaters.TryGetValue(meterIndex, out theRep);
            if (found == false)
            {
                return null;
            }
            return theRep;
        }


        /// <summary>
        /// Switches one repeater. An on repeater goes to off (drawsate -1), an off one goes to on
        /// (1), and an optional repeater in neither dictionary goes to on (1). Anything else
        /// returns null with drawsate 0 and leaves the undo stack alone.
        /// </summary>
        internal PtResultI ToggleRepeaters(int meterIndex, out int drawsate)
        {
            drawsate = 0;
            PtResultI theRep = null;
            if (autoCreationRepeatersOn.TryGetValue(meterIndex, out theRep))
            {
                drawsate = -1;
                //moving from on to off
                autoCreationRepeatersOff[meterIndex] = theRep;
                autoCreationRepeatersOn.Remove(meterIndex);

            }
            else if (autoCreationRepeatersOff.TryGetValue(meterIndex, out theRep))
            {
                drawsate = 1;
                //moving from off to on
                autoCreationRepeatersOn[meterIndex] = theRep;
                autoCreationRepeatersOff.Remove(meterIndex);
            }
            else if (allOptionalRepeaters.TryGetValue(meterIndex, out theRep))
            {
                drawsate = 1;
                //moving from nothing to on
                autoCreationRepeatersOn[meterIndex] = theRep;
            }
            else
            {
                return null;
            }
            // If the top of the stack is this repeater, the toggle reverses the last one and is
            // popped; otherwise it is pushed. Toggling 42 then 17 leaves [42, 17]; toggling 17
            // again leaves [42].
            int stacksize = AutoRepeaterUndoStack.Count;
            if (stacksize > 0)
            {
                int lastOne = AutoRepeaterUndoStack[stacksize - 1];
                if (theRep.meterIndex == lastOne)
                {
                    AutoRepeaterUndoStack.RemoveAt(stacksize - 1);
                }
                else
                {
                    AutoRepeaterUndoStack.Add(theRep.meterIndex);
                }
            }
            else
            {
                AutoRepeaterUndoStack.Add(theRep.meterIndex);
            }

            return theRep;
        }

        /// <summary>
        /// Replaces all three dictionaries with empty ones; createCandidates and the undo stack are
        /// kept.
        /// </summary>
        internal void ResetRepeaters()
        {
            allOptionalRepeaters = new Dictionary<int, PtResultI>();
            autoCreationRepeatersOn = new Dictionary<int, PtResultI>();
            autoCreationRepeatersOff = new Dictionary<int, PtResultI>();
        }

        /// <summary>
        /// Appends the meters as given to a sector's point file and saves the list back to the
        /// place it was read from, the temp data or the main file.
        /// </summary>
        internal void AddMetersToATxFile(int txid, List<MeterPt> AddTheTempPts)
        {
            string sectorName = txPoints[txid].Label;
            bool onTempPath;
            List<PtResult> calcList = ModelParameters.getPtResultsFromFileForTx(sectorName, out onTempPath);
            List<PtResult> toPts = new List<PtResult>(AddTheTempPts.Count);
            foreach (var pt in AddTheTempPts)
            {
                toPts.Add(new PtResult(pt));
            }

            calcList.AddRange(toPts);
            if (onTempPath)
            {
                ModelParameters.SaveTmpPtResultsToFileForTx(calcList, sectorName);
            }
            else
            {
                ModelParameters.SavePtResultsToFileForTx(calcList, sectorName);
            }
        }

        /// <summary>
        /// Keeps every file point whose meter index is absent from PtsToDelete, so all entries with
        /// a listed index are dropped, then saves to the place it read from. Each file point scans
        /// the whole list, so the cost grows with file size times list size.
        /// </summary>
        internal void DeleteMetersFromATxFile(int txid, List<MeterPt> PtsToDelete)
        {
            string sectorName = txPoints[txid].Label;
            bool onTempPath;
            List<PtResult> calcList = ModelParameters.getPtResultsFromFileForTx(sectorName, out onTempPath);
            List<PtResult> toList = new List<PtResult>();
            foreach (PtResult pt in calcList)
            {
                if (PtsToDelete.Find(item => item.meterIndex == pt.meterIndex) == null)
                {
                    toList.Add(pt);
                }
            }
            if (onTempPath)
            {
                ModelParameters.SaveTmpPtResultsToFileForTx(toList, sectorName);
            }
            else
            {
                ModelParameters.SavePtResultsToFileForTx(toList, sectorName);
            }
        }

        /// <summary>
        /// Moves points out of the selected sector. Each point is appended to the file of the
        /// sector its own tx index names, with a lock-file entry under that sector's name, and
        /// afterwards all of them are deleted from the selected sector's file by meter index.
        /// Returns the destination tx indexes touched; nothing is done when sector 0 is selected.
        /// </summary>
        internal HashSet<int> PushAlteredPtstoNewTxFiles(List<PtResult> PtsToMove)
        {
            HashSet<int> TouchedTXIds = new HashSet<int>();
            if (theSelectedIndex == 0)
            {
                return TouchedTXIds;
            }
            for (int txdest = 1; txdest < txPoints.Count; txdest++)
            {
                List<MeterPt> AddTheTempPts = new List<MeterPt>();
                foreach (PtResult pt in PtsToMove)
                {
                    if (pt.getTxIndex() != txdest)
                    {
                        continue;
                    }

                    TouchedTXIds.Add(txdest);
                    AddTheTempPts.Add(new MeterPt(pt));
                }
                if (AddTheTempPts.Count > 0)
                {
                    AddMetersToATxFile(txdest, AddTheTempPts);
                    string sname = txPoints[txdest].Label;
                    foreach (MeterPt mps in AddTheTempPts)
                    {
                        MeterLockEditor.AppendToLockFile(mps.meterIndex, sname, true);
                    }
                }
            }
            List<MeterPt> DeleteMeters = new List<MeterPt>();
            foreach (PtResult pt in PtsToMove)
            {
                DeleteMeters.Add(new MeterPt(pt));
            }
            DeleteMetersFromATxFile(theSelectedIndex, DeleteMeters);
            return TouchedTXIds;
        }

        private void AddRanger(ConcurrentBag<PtResult> bag, List<PtResult> lipr)
        {
            foreach (PtResult rpt in lipr)
            {
                bag.Add(rpt);
            }
        }
        /// <summary>
        /// Loads every sector in parallel. A sector's points always go into metersNoResults; while
        /// no sector has yet lacked a report file, the points are also combined with their report
        /// results and put into metersWithResults. If any sector lacks one, results falls back to
        /// points without report values. ConcurrentBag keeps no order, so results is not grouped by
        /// sector.
        /// </summary>
        internal void SetResultsToAll()
        {
            ParallelOptions po = new ParallelOptions();
            po.MaxDegreeOfParallelism = Environment.ProcessorCount;

            ConcurrentBag<PtResult> metersWithResults = new ConcurrentBag<PtResult>();
            ConcurrentBag<PtResult> metersNoResults = new ConcurrentBag<PtResult>();
            // Shared by the parallel bodies: once one sector clears it, sectors that check it
            // afterwards skip the report read.
            bool haveAllResults = true;
            Parallel.For(1, txPoints.Count, po, (txIndex) =>
            {
                LatLongLabelPt lpl = txPoints[txIndex];
                string sectorName = lpl.Label;

                List<PtResult> calcList = ModelParameters.getPtResultsFromFileForTx(sectorName, txIndex);

                AddRanger(metersNoResults, calcList);
                List<ReportPt> read;
                if (haveAllResults)
                {
                    if (ModelParameters.getReportPtsFromFileAndForceTXIdentity(out read, sectorName, txIndex))
                    {
                        List<ResultReportPt> combined;
                        ModelParameters.getCombinedResultsFromFileAndForceTxIdentity(calcList, out combined, lpl.Label, txIndex);
                        calcList = combined.Cast<PtResult>().ToList();
                        AddRanger(metersWithResults, calcList);
                    }
                    else
                    {
                        // bummerLock is static, so every instance shares this lock.
                        lock (bummerLock)
                        {
                            haveAllResults = false;
                        }
                    }
                }
            });

            if (haveAllResults)
            {
                results = metersWithResults.ToList();
            }
            else
            {
                results = metersNoResults.ToList();
            }
        }

        /// <summary>
        /// Loads one sector's points into results; theSelectedIndex is not changed.
        /// </summary>
        internal void readResultsFromSelectedMetersFile(int txIndex)
        {
            string sectorName = txPoints[txIndex].Label;

            results = ModelParameters.getPtResultsFromFileForTx(sectorName, txIndex);
        }

        private LatLngBounds GetBoundsForResultPts(List<PtResult> results)
        {
            LatLngBounds bounds = new LatLngBounds();
            for (int i = 0; i < results.Count; i++)
            {
                bounds.ExpandBoundsToContain(results[i]);
            }
            return bounds;
        }

        /// <summary>
        /// Same as GetBoundsForResultPts, but over the results field.
        /// </summary>
        internal LatLngBounds getLatLngBoudsFromResults()
        {
            LatLngBounds bounds = new LatLngBounds();
            for (int i = 0; i < results.Count; i++)
            {
                bounds.ExpandBoundsToContain(results[i]);
            }
            return bounds;
        }

        /// <summary>
        /// Sorts by PtResultI's own ordering and gives every point a new empty parentNodes list, so
        /// a later study starts without parent links left from an earlier one.
        /// </summary>
        internal void ResetParentNodesAndSort(List<PtResultI> thelist)
        {
            thelist.Sort();
            foreach (PtResultI p in thelist)
            {
                p.parentNodes = new List<int>();
            }
        }

        /// <summary>
        /// Returns what RunWithWait returns, with Cancel as the button text.
        /// </summary>
        internal bool RunWait(string text, Action action)
        {
            return waitOwner.RunWithWait(text, action, false, "Cancel");
        }

        /// <summary>
        /// Picks the sector's current points whose meter index is listed, keeping file order; each
        /// check scans meterIndexes.
        /// </summary>
        private List<PtResult> getUnconnectedForSector(string sectorName, List<int> meterIndexes)
        {
            List<PtResult> ret = new List<PtResult>();

            bool ExistingIsOnTempPath;
            List<PtResult> inputPts = ModelParameters.getPtResultsFromFileForTx(sectorName, out ExistingIsOnTempPath);
            foreach (PtResult pr in inputPts)
            {
                if (meterIndexes.Contains(pr.meterIndex))
                {
                    ret.Add(pr);
                }
            }
            return ret;
        }

        /// <summary>
        /// Sets the sector's transmitter data, then asks IsThisIndexSameAsBefore whether the stored
        /// results still hold. On a skip, the isolated meters saved in the CRC file are read back
        /// from the sector's points into theDetachedResultPts. With none saved,
        /// theDetachedResultPts is replaced by an empty store for all sectors.
        /// </summary>
        internal bool CanSkipRunInitialStudyTest(int selItem)
        {
            string sectorName = txPoints[selItem].Label;
            SetTransmitterDataFromSectorName(sectorName);

            bool CanSkip = false;
            List<int> ListIso;

            CanSkip = IsThisIndexSameAsBefore(selItem, out ListIso);
            if (CanSkip)
            {

                List<PtResult> myUnconnected = new List<PtResult>();
                //retrieve unconnected across past
                if (ListIso.Count > 0)
                {
                    myUnconnected = getUnconnectedForSector(sectorName, ListIso);
                    theDetachedResultPts.addPoints(myUnconnected, selItem);
                }
                else
                {
                    theDetachedResultPts = new DetachedPts();
                }
            }

            return CanSkip;
        }
        /// <summary>
        /// Full study of one sector from its files, with the iso and repeater flags passed to
        /// preparation. RunStudyGuts writes the results and the CRC file, and the sector report is
        /// then saved beside the output with a .qsr.csv suffix. A cancel after preparation skips
        /// both the study and the report.
        /// </summary>
        internal void RunInitialStudy(int selItem, bool iso, bool repo)
        {
            string sectorName = txPoints[selItem].Label;
            SetTransmitterDataFromSectorName(sectorName);

            List<PtResultI> pointList = prepareStudyGuts(selItem, iso, repo);
            if (waitOwner.IsCancelled()) { return; }
            RunStudyGuts(pointList);
            string outputFile = SetupScalableMesh.GetResultFileForTXOutput(sectorName) + @".qsr.csv";
            pureMeterQCalc.QSectorReport.SaveAsCSV(outputFile);
        }

        /// <summary>
        /// Bridge-repeater study for rs.id, seeded with rs.InitSeed. inital_final_pass 1 runs the
        /// first pass only, 2 runs the second only and 3 runs both. The first pass builds
        /// candidates on the file points, reduces them, runs an unsaved study with the repeaters
        /// kept and scores rs.fitnessScore, where lower is better. The second pass rebuilds the
        /// study from the files with the kept repeaters and writes full results.
        /// </summary>
        internal void RunInitialStudyWithBridgeReps(RouterStudy rs)
        {
            theSelectedIndex = rs.id;
            List<PtResultI> calcList_pass1 = null;
            if (waitOwner.IsCancelled())
            {
                waitOwner.LoopCancel = true;
                return;
            }
            theThreadSafeRandom = new ThreadSafeRandom(rs.InitSeed);
            string sectorName = txPoints[rs.id].Label;
            SetTransmitterDataFromSectorName(sectorName);
            if (rs.inital_final_pass == 1 || rs.inital_final_pass == 3)
            {
                List<PtResultI> calcList_orig = GetResultIFromFile(rs.id, sectorName);
                CreateRepeaterCandidateInitial(calcList_orig);
                // Saved so that the second pass reuses the first pass's candidates instead of
                // those rebuilt on its own list.
                calcList_pass1 = new List<PtResultI>(createCandidates);
                if (waitOwner.IsCancelled()) { return; }
                if (autoCreationRepeatersOn.Count > 0)
                {

                    RunRepeaterCandidateWithReductions(0);
                    if (waitOwner.IsCancelled()) { return; }
                    //make as if we are starting from scratch
                    List<MeterPt> unused = new List<MeterPt>();
                    // The kept repeaters go in front of the file points, and the list is then
                    // sorted with fresh parent lists before the unsaved study.
                    calcList_orig = AddMeterPtsToResultI(rs.id, sectorName, calcList_orig, repeatersToAddIntoStudyGuts);
                    rs.repeaters_to_add = repeatersToAddIntoStudyGuts;
                    rs.missingMeterCount = MissingMeterCount;
                    ResetParentNodesAndSort(calcList_orig);
                    RunStudyGutsInner(calcList_orig, false);
                    if (waitOwner.IsCancelled()) { return; }
                    //now calculate your fitness
                    if (scaleableMeshControl.limitbyCap)
                    {
                        // With capacity limits the score also counts overloaded meters and
                        // overload stress; otherwise only the repeater and missing-meter counts
                        // are used.
                        rs.fitnessScore = AutoRepeaterPlacement.GetFitness(repeatersToAddIntoStudyGuts.Count, MissingMeterCount, pureMeterQCalc.QSectorReport.overLoadedMeters, pureMeterQCalc.QSectorReport.overloadStress);
                    }
                    else
                    {
                        rs.fitnessScore = scaleableMeshControl.theAutoRepeaterPlacement.getARPFitness(repeatersToAddIntoStudyGuts.Count, MissingMeterCount);
                    }
                    rs.bestSeed = rs.InitSeed;
                }
                else
                {
                    // No repeater was switched on, so the score uses zero repeaters and the
                    // unassigned count in pureMeterQCalc's report as candidate creation left it.
                    rs.fitnessScore = AutoRepeaterPlacement.GetFitness(0, pureMeterQCalc.QSectorReport.unassignedMeters, 0, 0);
                    rs.bestSeed = rs.InitSeed;
                }


            }
            // Runs whether or not the first pass ran, unless an earlier cancel returned.
            model.pathManager.WriteSingleCacheFiles(rs.id);
            if (rs.inital_final_pass == 2 || rs.inital_final_pass == 3)
            {
                // prepareStudyGuts sets theSelectedIndex and reloads the file points without iso
                // or repeater mode.
                List<PtResultI> calcList_pass2 = prepareStudyGuts(rs.id, false, false);
                if (waitOwner.IsCancelled()) { return; }

                // Rebuilds the repeater dictionaries and study engines for this list;
                // createCandidates is then overwritten with the first-pass copy when there is one.
                CreateRepeaterCandidateInitial(calcList_pass2);
                int createCount = createCandidates.Count;
                createCandidates = new List<PtResultI>(calcList_pass1 ?? createCandidates);
                if (autoCreationRepeatersOn.Count > 0)
                {

                    RunRepeaterCandidateWithReductions(0);
                    if (waitOwner.IsCancelled()) { return; }
                    // Repeater mode in this call saves the edited list, repeaters included,
                    // through SaveTmpPtResultsToFileForTx.
                    calcList_pass2 = prepareStudyGutsFromFilesForReps(rs.id, repeatersToAddIntoStudyGuts);
                    if (waitOwner.IsCancelled()) { return; }

                    ResetParentNodesAndSort(calcList_pass2);
                }
                if (waitOwner.IsCancelled()) { return; }

                // Writes report files but no CRC file, unlike RunStudyGuts.
                RunStudyGutsInner(calcList_pass2, true);
            }
            model.pathManager.WriteSingleCacheFiles(rs.id);
        }
        /// <summary>
        /// Reads the sector's current points through the temp-aware overload, sets their
        /// transmitter lookups, and wraps each one in a PtResultI.
        /// </summary>
        private List<PtResultI> GetResultIFromFile(int txid, string sectorName)
        {
            List<PtResultI> calcOrigList = new List<PtResultI>();
            bool ExistingIsOnTempPath;
            List<PtResult> inputPts = ModelParameters.getPtResultsFromFileForTx(sectorName, out ExistingIsOnTempPath);

            InitTxLookups(txid, sectorName, inputPts);
            foreach (PtResult pr in inputPts)
            {
                calcOrigList.Add(new PtResultI(pr));
            }
            return calcOrigList;
        }
        /// <summary>
        /// Returns the new meters first, then calcList. InitTxLookups runs on calcList before the
        /// join, so only the existing points get lookups here.
        /// </summary>
        private List<PtResultI> AddMeterPtsToResultI(int txid, string sectorName, List<PtResultI> calcList, List<MeterPt> mps)
        {
            List<PtResultI> asResults = new List<PtResultI>();

            foreach (MeterPt mp in mps)
            {
                asResults.Add(new PtResultI(mp));
            }

            InitTxLookups(txid, sectorName, calcList);

            asResults.AddRange(calcList);
            return asResults;
        }

        /// <summary>
        /// Base-repeater study for rs.id. Setting repeaterCreateStatus to 2 switches candidate
        /// building, labels and reductions to the base path, for later calls too. The first pass
        /// tries baseLoops seeds from rs.InitSeed upward and keeps the repeater set with the lowest
        /// builder fitness. The second pass studies the files with that set, or with
        /// rs.repeaters_to_add when the first pass produced none.
        /// </summary>
        internal void RunInitialStudyWithBaseReps(RouterStudy rs)
        {
            if (waitOwner.IsCancelled())
            {
                waitOwner.LoopCancel = true;
                return;
            }
            repeaterCreateStatus = 2;
            int repeats = Model.scaleableMeshControl.theAutoRepeaterPlacement.baseLoops;
            theSelectedIndex = rs.id;
            string sectorName = txPoints[theSelectedIndex].Label;
            SetTransmitterDataFromSectorName(sectorName);

            List<PtResultI> calcList_orig = GetResultIFromFile(theSelectedIndex, sectorName);
            List<MeterPt> repeatersToStudy = new List<MeterPt>();
            if (rs.inital_final_pass == 1 || rs.inital_final_pass == 3)
            {
                int bestFitness = int.MaxValue;
                // With InitSeed 100 and baseLoops 3 the seeds are 100, 101 and 102; a seed that
                // switches on no candidates is skipped.
                for (int i = 0; i < repeats; i++)
                {

                    int nextSeed = rs.InitSeed + i;
                    theThreadSafeRandom = new ThreadSafeRandom(nextSeed);
                    CreateRepeaterCandidateInitialBaseCase(calcList_orig);
                    int countbefore = autoCreationRepeatersOn.Count;
                    if (countbefore == 0)
                    {
                        continue;
                    }
                    int fitness = RunBaseRepeaterBuilder();
                    int countafter = repeatersToAddIntoStudyGuts.Count;
                    if (fitness < bestFitness)
                    {
                        bestFitness = fitness;
                        // Copied because repeatersToAddIntoStudyGuts is rebuilt on every loop.
                        repeatersToStudy = new List<MeterPt>(repeatersToAddIntoStudyGuts);
                        rs.bestSeed = nextSeed;
                        rs.fitnessScore = bestFitness;
                    }

                }
                // No seed produced repeaters, so the score is the worst possible value.
                if (repeatersToStudy.Count == 0)
                {
                    rs.fitnessScore = int.MaxValue;
                }
                else
                {
                    calcList_orig = AddMeterPtsToResultI(theSelectedIndex, sectorName, calcList_orig, repeatersToStudy);
                    rs.repeaters_to_add = repeatersToStudy;
                    ResetParentNodesAndSort(calcList_orig);
                    RunStudyGutsInner(calcList_orig, false);
                    // The final score comes from a real study with the best set and replaces the
                    // builder's estimate.
                    rs.fitnessScore = AutoRepeaterPlacement.GetFitness(repeatersToStudy.Count, pureMeterQCalc.QSectorReport.unassignedMeters, pureMeterQCalc.QSectorReport.overLoadedMeters, pureMeterQCalc.QSectorReport.overloadStress);
                }
            }

            if (rs.inital_final_pass == 2 || rs.inital_final_pass == 3)
            {
                if (repeatersToStudy.Count == 0)
                {
                    repeatersToStudy = rs.repeaters_to_add;
                }
                List<PtResultI> calcList_pass2 = prepareStudyGutsFromFilesForReps(theSelectedIndex, repeatersToStudy);
                if (!waitOwner.IsCancelled())
                {
                    ResetParentNodesAndSort(calcList_pass2);
                    // RunStudyGuts writes the results and the CRC file for theSelectedIndex.
                    RunStudyGuts(calcList_pass2);
                }
            }
        }

        /// <summary>
        /// Runs one sector's study from its files under the wait dialog, with isolated points added
        /// in iso mode. Returns true when the run was cancelled or failed, and false when it
        /// completed.
        /// </summary>
        internal bool RunIndividualStudy(int txIndex, bool useIsoMode, ALLATIA.Util.TaskProgress theProgress = null)
        {
            waitOwner.progressControl = theProgress;
            // Cleared so that the report shows -1 for optional repeaters.
            InRepeaterCreationProcess = false;
            string sectorName = txPoints[txIndex].Label;
            SetTransmitterDataFromSectorName(sectorName);

            string s = "Running study for " + sectorName;
            Action myAction = () =>
            {
                try
                {
                    waitOwner.IsCancelled();
                    List<MeterPt> emptyList = new List<MeterPt>();
                    List<PtResultI> pointList = prepareStudyGutsFromFiles(txIndex, emptyList, emptyList, emptyList, useIsoMode, false);
                    if (!waitOwner.IsCancelled())
                    {
                        RunStudyGuts(pointList);
                        if (!waitOwner.IsCancelled())
                        {
                            List<int> unassignedList = pureMeterQCalc.GetUnassignedIndexList();
                            MakeACRCFILE(txIndex, unassignedList);
                        }
                    }
                    else
                    {
                        // Cancelled during preparation: the CRC file is dropped so that the next
                        // skip test fails.
                        KillTheCRFFile(txIndex);
                    }
                    if (!waitOwner.IsCancelled())
                    {
                        // Points this study left unconnected go into the detached store under this
                        // sector after the path cache is written.
                        if (ptsUnconnected != null)
                        {
                            model.pathManager.WriteSingleCacheFiles(txIndex);
                            theDetachedResultPts.addPoints(ptsUnconnected, txIndex);
                        }
                    }

                }
                catch (Exception e1)
                {
                    // Any failure is shown and turned into a cancellation, so the return value
                    // reports it.
                    MessageBox.Show("Individual study for " + sectorName + " failed: \n\n" + e1.Message);
                    waitOwner.SetCancellation();
                }
            };

            waitOwner.RunWithWait(s, myAction, true, "Cancel");
            return waitOwner.IsCancelled();
        }

        /// <summary>
        /// Applies new, modified and deleted meters to the sector's points, runs the study under
        /// the wait dialog, and then writes the path cache even after a cancel.
        /// </summary>
        internal void RunIndividualStudyFromFiles(int selItem, List<MeterPt> newMeters, List<MeterPt> modMeters, List<MeterPt> delMeters, bool IsoMode)
        {
            string sectorName = txPoints[selItem].Label;
            SetTransmitterDataFromSectorName(sectorName);

            topText = "Running study for " + sectorName;
            Action myAction = () =>
            {
                List<PtResultI> pointList = prepareStudyGutsFromFiles(selItem, newMeters, modMeters, delMeters, IsoMode, false);
                if (waitOwner.IsCancelled())
                {
                    return;
                }

                RunStudyGuts(pointList);
            };
            waitOwner.RunWithWait(topText, myAction, true, "Cancel");

            model.pathManager.WriteSingleCacheFiles(selItem);
        }
        /// <summary>
        /// Same as RunIndividualStudyFromFiles but without the wait dialog or topText, so the
        /// caller supplies any threading and progress display.
        /// </summary>
        internal void RunIndividualStudyFromFilesNew(int selItem, List<MeterPt> newMeters, List<MeterPt> modMeters, List<MeterPt> delMeters, bool IsoMode)
        {
            string sectorName = txPoints[selItem].Label;
            SetTransmitterDataFromSectorName(sectorName);
            List<PtResultI> pointList = prepareStudyGutsFromFiles(selItem, newMeters, modMeters, delMeters, IsoMode, false);
            if (!waitOwner.IsCancelled())
            {
                RunStudyGuts(pointList);
            }

            model.pathManager.WriteSingleCacheFiles(selItem);
        }

        /// <summary>
        /// Preparation with no edits to the file points.
        /// </summary>
        private List<PtResultI> prepareStudyGuts(int txIndex, bool isoMode, bool repMode)
        {
            List<MeterPt> emptyList = new List<MeterPt>();
            return prepareStudyGutsFromFiles(txIndex, emptyList, emptyList, emptyList, isoMode, repMode);
        }

        /// <summary>
        /// Maps meter index to list position; a repeated meter index keeps its last position.
        /// </summary>
        internal SortedDictionary<int, int> CreatDictFromMeterIndextoPosInList(List<PtResult> prl)
        {
            SortedDictionary<int, int> sd = new SortedDictionary<int, int>();
            for (int i = 0; i < prl.Count; i++)
            {
                sd[prl[i].meterIndex] = i;
            }
            return sd;
        }

        /// <summary>
        /// Splits the detached points into those new to this sector's file and those already in it,
        /// and records the counts in initialState. With doit false, both lists are left empty and
        /// initialState is unchanged.
        /// </summary>
        internal void SetupInputIsolated(int txIndex, bool doit)
        {
            inputIsolatedAlreadyInside = new List<PtResult>();
            List<PtResult> inputIsolatedMetersDontKnow = ModelParameters.getPtResultsFromFileForTx(txPoints[txIndex].Label, txIndex);
            inputIsolated = new List<PtResult>();
            if (!doit)
            {
                return;
            }
            foreach (PtResult pr in theDetachedResultPts.Inside)
            {
                //installed points are only taken when unconnected ones may be connected
                if (pr.isInstalled && (!model.installedNetworkParameters.ConnectUnconnected))
                {
                    continue;
                }

                // Membership is tested by meter index through PtResultComparerByMeterIndex, and
                // each test scans the file list.
                if (!inputIsolatedMetersDontKnow.Contains(pr, new PtResultComparerByMeterIndex()))
                {
                    inputIsolated.Add(pr);
                }
                else
                {
                    inputIsolatedAlreadyInside.Add(pr);
                }
            }
            initialState =
                "From File: " + inputIsolatedMetersDontKnow.Count + "\r\n" +
                "   Associated Unconnected:" + inputIsolatedAlreadyInside.Count + "\r\n" +
                "   External:" + inputIsolated.Count;
        }

        /// <summary>
        /// Meter indexes found both among the repeaters and in the sector file, in file order.
        /// </summary>
        internal List<int> getOverlapRepeatersAndExistingMeters(string sectorName, List<MeterPt> repeaters)
        {
            List<int> repeatersToAdd = new List<int>();
            List<int> repeatersToFilterAgainst = new List<int>();
            foreach (MeterPt mp in repeaters)
            {
                repeatersToFilterAgainst.Add(mp.meterIndex);
            }

            List<PtResult> existing = ModelParameters.getPtResultsFromFileForTx(sectorName);
            foreach (PtResult pr in existing)
            {
                if (repeatersToFilterAgainst.Contains(pr.meterIndex))
                {
                    repeatersToAdd.Add(pr.meterIndex);
                }
            }

            return repeatersToAdd;
        }



        /// <summary>
        /// The given repeaters whose meter index appears in the sector file, in the order given.
        /// </summary>
        internal List<MeterPt> GetOverlappingRepeaters(string sectorName, List<MeterPt> repeaters)
        {
            List<PtResult> existing = ModelParameters.getPtResultsFromFileForTx(sectorName);
            List<MeterPt> repeatersToAdd = new List<MeterPt>();
            foreach (MeterPt mp in repeaters)
            {
                if (existing.Find(item => (item.meterIndex == mp.meterIndex)) != null)
                {
                    repeatersToAdd.Add(mp);
                }
            }
            return repeatersToAdd;
        }

        /// <summary>
        /// Writes the sector's .tmp input with every point that is not an optional repeater, and
        /// returns the meter indexes of the optional repeaters it left out. The .tmp file makes
        /// IsThisIndexSameAsBefore return false for this sector while it exists. A write failure
        /// shows a message, and the list is still returned.
        /// </summary>
        internal List<int> PrepFilesForRepeaterStudy(string sectorName)
        {
            List<int> ret = new List<int>();
            List<PtResult> existing = ModelParameters.getPtResultsFromFileForTx(sectorName);
            List<string> keep = new List<string>();
            foreach (PtResult pr in existing)
            {
                int mi = pr.meterIndex;
                if (allOptionalRepeaters.TryGetValue(mi, out PtResultI pri))
                {
                    ret.Add(mi);

                }
                else
                {
                    keep.Add(pr.WriteToCSV());

                }
            }
            string outputFile;
            try
            {
                outputFile = SetupScalableMesh.GetResultFileForTXInput(sectorName) + @".tmp";
                File.WriteAllLines(outputFile, keep.ToArray());
            }
            catch (Exception e)
            {
                MessageBox.Show("in PrepFilesForRepeaterStudy:" + e.Message);
            }

            return ret;
        }

        /// <summary>
        /// Replaces one point, found by meter index, in its sector's temp data and rewrites the
        /// whole .tmp file. Returns false without writing when the sector's data is not on the temp
        /// path or the meter is absent. A write failure is shown in a message box, and the method
        /// still returns true.
        /// </summary>
        internal bool UpdateTempFileForPt(PtResult changePt)
        {
            int mi = changePt.meterIndex;
            int txid = changePt.getTxIndex();
            string sectorName = txPoints[txid].Label;
            bool ExistingIsOnTempPath;
            List<PtResult> existing = ModelParameters.getPtResultsFromFileForTx(sectorName, out ExistingIsOnTempPath);
            if (!ExistingIsOnTempPath)
            {
                return false;
            }
            int pos = existing.FindIndex(p => p.meterIndex == mi);
            if (pos < 0)
            {
                return false;
            }
            existing[pos] = changePt;
            List<string> keep = new List<string>();
            foreach (PtResult pr in existing)
            {
                keep.Add(pr.WriteToCSV());
            }
            string outputFile;
            try
            {
                outputFile = SetupScalableMesh.GetResultFileForTXInput(sectorName) + @".tmp";
                File.WriteAllLines(outputFile, keep.ToArray());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            return true;
        }
        /// <summary>
        /// Same for many points, grouped by their txIndex field. Every group is checked before any
        /// file is written: if one sector is not on the temp path or lacks one of its meters, the
        /// method returns false and no file changes. For points of sectors 2 and 4, where sector 4
        /// lacks a meter, neither .tmp file is written.
        /// </summary>
        internal bool UpdateTempFileForPts(List<PtResult> changedPts)
        {
            Dictionary<int, List<PtResult>> outDictMap = new Dictionary<int, List<PtResult>>();

            var changedPtsByTxIndex = changedPts.GroupBy(item => item.txIndex);

            foreach (var changePts in changedPtsByTxIndex)
            {
                int txIndex = changePts.Key;
                string sectorName = txPoints[txIndex].Label;

                List<PtResult> existing = ModelParameters.getPtResultsFromFileForTx(sectorName, out bool existingIsOnTempPath);
                if (!existingIsOnTempPath)
                {
                    return false;
                }


                foreach (PtResult pt in changePts)
                {
                    var mi = pt.meterIndex;
                    int pos = existing.FindIndex(item => item.meterIndex == mi);
                    if (pos < 0)
                    {
                        return false;
                    }
                    existing[pos] = pt;
                }
                outDictMap[txIndex] = existing;
            }

            foreach (var item in outDictMap)
            {
                int txdex = item.Key;
                var pointlist = item.Value;
                string sectorName = txPoints[txdex].Label;
                List<string> keep = new List<string>();
                foreach (PtResult pr in pointlist)
                {
                    keep.Add(pr.WriteToCSV());

                }
                string outputFile;
                try
                {
                    outputFile = SetupScalableMesh.GetResultFileForTXInput(sectorName) + @".tmp";
                    File.WriteAllLines(outputFile, keep.ToArray());
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            return true;
        }



        /// <summary>
        /// Adds newMeters to the file points in repeater mode, which saves the result as the
        /// sector's temp data.
        /// </summary>
        internal List<PtResultI> prepareStudyGutsFromFilesForReps(int txid, List<MeterPt> newMeters)
        {
            List<MeterPt> emptyList = new List<MeterPt>();
            return prepareStudyGutsFromFiles(txid, newMeters, emptyList, emptyList, false, true);
        }


        /// <summary>
        /// Decides whether the last saved study of this sector still holds. It fails fast on a .tmp
        /// input, a missing CRC file or a missing input, then requires the transmitter, algorithm
        /// and propagation CRCs to match the saved ones. The files then count as unchanged if both
        /// write times equal the saved stamps, or failing that if both file CRCs match, so a file
        /// rewritten with the same bytes still passes.
        /// </summary>
        private bool IsThisIndexSameAsBefore(int txIndex, out List<int> ListIso)
        {
            ListIso = new List<int>();
            string sectorName = txPoints[txIndex].Label;
            string inputFile = SetupScalableMesh.GetResultFileForTXInput(sectorName);
            string outputFile = SetupScalableMesh.GetResultFileForTXOutput(sectorName);
            string inputTempFile = inputFile + ".tmp";
            string crcFile = inputFile + ".crc";
            // Any .tmp input rules out reuse of the stored results.
            if (File.Exists(inputTempFile))
            {
                return false;
            }
            if (!File.Exists(crcFile))
            {
                return false;
            }
            if (!File.Exists(inputFile))
            {
                return false;
            }
            DateTime inputTimeStamp = File.GetLastWriteTime(inputFile);
            DateTime outputTimeStamp = File.GetLastWriteTime(outputFile);

            string inputString;
            string outputString;
            uint inputCrcFile;
            uint outputCrcFile;
            // Fingerprints of the current study settings and propagation settings, compared with
            // the saved ones below.
            uint algoCRC = model.scaleableMeshControl.getCRCValue();
            uint propCRC = MeshUtilities.SetupCRCForPropNo(model.propagate.propGroup, model.propagate.Pass_thru_spacing);
            uint txCRC;
            List<int> ListIsolated;
            bool gotIt = GetCRCValuesFromSavedFile(txIndex, out txCRC, out inputString, out outputString, out inputCrcFile, out outputCrcFile, out uint algoCRCold, out uint propCRCold, out ListIso);
            if (!gotIt)
            {
                return false;
            }
            // The transmitter's current CRC must equal the saved one, so any change to the
            // transmitter forces a new study.
            uint txCRCnew = model.GetTransmitterDataForSectorNamed(sectorName).GetCRC();
            if (txCRCnew != txCRC)
            {
                return false;
            }
            if (algoCRC != algoCRCold)
            {
                return false;
            }
            if (propCRC != propCRCold)
            {
                return false;
            }
            // The stamp format keeps milliseconds, so any rewrite at a new time fails this cheap
            // test and falls through to the CRC test.
            if (inputString == inputTimeStamp.ToString("yyyyMMddHHmmssfff") && outputString == outputTimeStamp.ToString("yyyyMMddHHmmssfff"))
            {
                return true;
            }
            uint crcInput = CRC_32.getCRCforFile(inputFile);
            uint crcOutput = CRC_32.getCRCforFile(outputFile);
            if (inputCrcFile == crcInput && outputCrcFile == crcOutput)
            {
                return true;
            }
            return false;
        }
        private bool GetCRCValuesFromSavedFile(int txIndex, out uint tranyCrc, out string inputts, out string outputts, out uint inputcrc, out uint outputcrc, out uint algoCRC, out uint propCRC, out List<int> listIso)
        {
            int howmanyisolated = 0;
            algoCRC = 0;
            propCRC = 0;
            tranyCrc = 0;
            inputcrc = 0;
            outputcrc = 0;
            listIso = new List<int>();
            inputts = "";
            outputts = "";
            string sectorName = txPoints[txIndex].Label;
            string inputFile = SetupScalableMesh.GetResultFileForTXInput(sectorName);
            string crcFile = inputFile + ".crc";
            string[] inputLines = File.ReadAllLines(crcFile);
            if (inputLines.Length > 1)
            {
                uint txCrc;
                if (UInt32.TryParse(inputLines[0], out txCrc))
                {
                    tranyCrc = txCrc;
                }
                inputts = inputLines[1];
                outputts = inputLines[2];
                uint inputcrcFromFile;
                if (UInt32.TryParse(inputLines[3], out inputcrcFromFile))
                {
                    inputcrc = inputcrcFromFile;
                }
                else
                {
                    return false;
                }
                uint outputcrcFromFile;
                if (UInt32.TryParse(inputLines[4], out outputcrcFromFile))
                {
                    outputcrc = outputcrcFromFile;
                }
                else
                {
                    return false;
                }
                uint algo;
                if (UInt32.TryParse(inputLines[5], out algo))
                {
                    algoCRC = algo;
                }
                else
                {
                    return false;
                }
                uint propInt;
                if (UInt32.TryParse(inputLines[6], out propInt))
                {
                    propCRC = propInt;
                }
                else
                {
                    return false;
                }
                if (inputLines.Length >= 8)
                {
                    if (!int.TryParse(inputLines[7], out howmanyisolated))
                    {
                        return false;
                    }
                }




                if (inputLines.Length > 8)
                {
                    char[] splitter = { ',' };

                    // At most count + 1 parts are made, which allows for the trailing comma: count
                    // 3 with 11,22,33, gives 11, 22, 33 and an empty part, which fails to parse
                    // and is dropped. With more entries than the count, the last part keeps the
                    // rest joined by commas and is dropped too, so count 2 with 11,22,33, yields
                    // only 11 and 22.
                    string[] isolatedParts = inputLines[8].Split(splitter, howmanyisolated + 1);
                    foreach (string isop in isolatedParts)
                    {
                        int iso;
                        if (int.TryParse(isop, out iso))
                        {
                            listIso.Add(iso);
                        }
                    }
                }

            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deleting the CRC file makes the next IsThisIndexSameAsBefore return false.
        /// </summary>
        private void KillTheCRFFile(int txIndex)
        {
            string sectorName = txPoints[txIndex].Label;
            string inputFile = SetupScalableMesh.GetResultFileForTXInput(sectorName);
            string crcFile = inputFile + ".crc";
            if (File.Exists(crcFile))
            {
                File.Delete(crcFile);
            }
        }
        /// <summary>
        /// Writes the fingerprint file that GetCRCValuesFromSavedFile reads. The stamps and file
        /// CRCs are taken as the files are now, so this must run after the study has written its
        /// output. A null list is written as count 0 with no list line.
        /// </summary>
        private void MakeACRCFILE(int txIndex, List<int> isolatedMeters)
        {
            uint algoCRC = model.scaleableMeshControl.getCRCValue();
            uint propCRC = MeshUtilities.SetupCRCForPropNo(model.propagate.propGroup, model.propagate.Pass_thru_spacing);
            List<string> crcStrings = new List<string>();


            string sectorName = txPoints[txIndex].Label;
            string inputFile = SetupScalableMesh.GetResultFileForTXInput(sectorName);
            string outputFile = SetupScalableMesh.GetResultFileForTXOutput(sectorName);
            string crcFile = inputFile + ".crc";

            DateTime inputTimeStamp = File.GetLastWriteTime(inputFile);
            DateTime outputTimeStamp = File.GetLastWriteTime(outputFile);
            uint txCRC = model.GetTransmitterDataForSectorNamed(sectorName).GetCRC();
            crcStrings.Add(txCRC.ToString());
            crcStrings.Add(inputTimeStamp.ToString("yyyyMMddHHmmssfff"));
            crcStrings.Add(outputTimeStamp.ToString("yyyyMMddHHmmssfff"));
            uint crcInput = CRC_32.getCRCforFile(inputFile);
            uint crcOutput = CRC_32.getCRCforFile(outputFile);
            crcStrings.Add(crcInput.ToString());
            crcStrings.Add(crcOutput.ToString());
            crcStrings.Add(algoCRC.ToString());
            crcStrings.Add(propCRC.ToString());
            if (isolatedMeters != null)
            {
                crcStrings.Add(isolatedMeters.Count.ToString());
                string slist = "";
                foreach (int isom in isolatedMeters)
                {
                    // Each index is followed by a comma, leaving a trailing comma that the reader
                    // skips.
                    slist += isom.ToString() + ",";
                }
                crcStrings.Add(slist);
            }
            else
            {
                crcStrings.Add("0");
            }


            File.WriteAllLines(crcFile, crcStrings);
        }
        /// <summary>
        /// Builds the point list for a sector study. It reads the current points, appends new and
        /// isolated meters, replaces modified ones and removes deleted ones by meter index, saves
        /// the result as temp data in iso or repeater mode, sets the transmitter lookups and wraps
        /// each point in a PtResultI. It sets theSelectedIndex, which later study steps read, and
        /// returns an empty list when the run is cancelled after the lookups.
        /// </summary>
        internal List<PtResultI> prepareStudyGutsFromFiles(int txIndex, List<MeterPt> newMeters, List<MeterPt> modMeters, List<MeterPt> delMeters, bool IsoMode, bool RepMode)
        {
            this.theSelectedIndex = txIndex;
            inputIsolatedIndexListToExcludeFromStats = new List<int>();
            string sectorName = txPoints[txIndex].Label;

            List<PtResult> calcList = ModelParameters.getPtResultsFromFileForTx(sectorName, txIndex, out _);
            List<PtResult> addToIsolated = new List<PtResult>();
            // The list is re-sorted only when points may have been appended.
            bool needTheSortFlag = newMeters.Count > 0;

            if (IsoMode && inputIsolated != null)
            {
                addToIsolated.AddRange(inputIsolated);
                foreach (PtResult pr in inputIsolated)
                {
                    inputIsolatedIndexListToExcludeFromStats.Add(pr.meterIndex);
                }
                needTheSortFlag = true;
            }
            int delncount = newMeters.Count + modMeters.Count + delMeters.Count + addToIsolated.Count;
            if (delncount > 0)
            {
                SortedDictionary<int, int> sortedDic = CreatDictFromMeterIndextoPosInList(calcList);
                // A new meter whose index is already present is ignored, so existing entries win
                // over additions.
                foreach (MeterPt mp in newMeters)
                {
                    if (!sortedDic.TryGetValue(mp.meterIndex, out int i))
                    {
                        sortedDic[mp.meterIndex] = calcList.Count;
                        calcList.Add(new PtResult(mp));
                    }
                }
                foreach (PtResult mp in addToIsolated)
                {
                    if (!sortedDic.TryGetValue(mp.meterIndex, out int i))
                    {
                        sortedDic[mp.meterIndex] = calcList.Count;
                        calcList.Add(new PtResult(mp));
                    }
                }
                // Modifications run after additions, so a meter that is both added and modified
                // ends as the modified version; an unknown index is ignored.
                foreach (MeterPt mp in modMeters)
                {
                    if (sortedDic.TryGetValue(mp.meterIndex, out int i))
                    {
                        calcList[i] = new PtResult(mp);
                    }
                }
                List<int> indicestoDelete = new List<int>();
                foreach (MeterPt mp in delMeters)
                {
                    if (sortedDic.TryGetValue(mp.meterIndex, out int i))
                    {
                        if (!indicestoDelete.Contains(i))
                        {
                            indicestoDelete.Add(i);
                        }
                    }
                }
                if (indicestoDelete.Count > 0)
                {
                    // Removing from the highest position down keeps the lower positions valid. For
                    // positions 2 and 5, removing 5 first leaves 2 in place, while removing 2
                    // first would shift the old 5 to 4.
                    indicestoDelete.Sort();
                    indicestoDelete.Reverse();
                    try
                    {
                        foreach (int ii in indicestoDelete)
                        {
                            calcList.RemoveAt(ii);
                        }
                    }
                    catch (Exception)
                    { }

                }
            }
            if (IsoMode || RepMode)
            {
                // Saved before the lookups, so the temp data holds the points as edited, not as
                // looked up.
                ModelParameters.SaveTmpPtResultsToFileForTx(calcList, sectorName);
            }




            InitTxLookups(txIndex, sectorName, calcList);
            if (waitOwner.IsCancelled())
            {
                return new List<PtResultI>();
            }

            List<PtResultI> pointList = new List<PtResultI>();
            foreach (PtResult pr in calcList)
            {
                pointList.Add(new PtResultI(pr));
            }
            if (needTheSortFlag)
            {
                pointList.Sort();
            }
            return pointList;
        }
        /// <summary>
        /// Takes the list as object and runs the study with report writing. A cancelled run deletes
        /// the CRC file. A completed one writes a new CRC file with the unassigned meters, which a
        /// later skip test returns as the isolated list.
        /// </summary>
        private void RunStudyGuts(object obj)
        {

            List<PtResultI> pointList = (List<PtResultI>)obj;

            RunStudyGutsInner(pointList, true);

            if (waitOwner.IsCancelled())
            {
                KillTheCRFFile(theSelectedIndex);
                return;
            }

            List<int> unassignedList = pureMeterQCalc.GetUnassignedIndexList();
            MakeACRCFILE(theSelectedIndex, unassignedList);
        }
        /// <summary>
        /// Runs the study engine for theSelectedIndex on calcList and keeps the best of several
        /// seeded solutions. It then fills results, the downstream counts and the unconnected
        /// lists, and writes report files when writeOutRes is true. RespectBaseRepeaterLogic
        /// decides which engine class is built.
        /// </summary>
        internal void RunStudyGutsInner(List<PtResultI> calcList, bool writeOutRes)
        {
            int txIndex = theSelectedIndex;
            string sectorName = txPoints[txIndex].Label + " [" + txIndex + "]";
            topText = "Run study for txid " + txIndex + " " + txPoints[txIndex].Label;

            DateTime startTime = DateTime.Now;
            string testdir = DataPath.GetProjectDirNoSlash() + @"\creategutLog.txt";
            if (scaleableMeshControl.RespectBaseRepeaterLogic)
            {
                pureMeterQCalc = new quickCalcBR(txPoints.Count, txIndex, calcList, model, propManQCH, scaleableMeshControl, this);
            }
            else
            {
                pureMeterQCalc = new quickCalc(txPoints.Count, txIndex, calcList, model, propManQCH, scaleableMeshControl, this);
            }
            if (waitOwner.IsCancelled())
            {
                waitOwner.LoopCancel = true;
                return;
            }
            pureMeterQCalc.RunForwardHopping(waitOwner, 1);

            int solutionScore = 999999;
            int choosenLoop = 0;
            string descriptor = null;
            // The seeds tried are baseSeed + 1, baseSeed + 2 and so on; with baseSeed 500 and four
            // solutions they are 501 to 504.
            int baseSeed = theThreadSafeRandom.Next(9999);
            int swaps = scaleableMeshControl.parentSwapAttempts;
            int finalSeed = -1;
            string summaryStudy = "";
            for (int i = 1; i <= scaleableMeshControl.GetNumSolutionsConsideringifIsCapacityLimited(); i++)
            {
                finalSeed = i + baseSeed;
                if (waitOwner.IsCancelled())
                {
                    waitOwner.LoopCancel = true;
                    break;
                }
                int percentDone = 100 * i / scaleableMeshControl.numberOfSolutionsToTry;
                waitOwner.SetProgress(percentDone);
                string sum = "";
                if (scaleableMeshControl.RespectBaseRepeaterLogic)
                {
                    sum = pureMeterQCalc.CapacityLimitedStudyWithBaseRepeaters(scaleableMeshControl, swaps, finalSeed);
                }
                else
                {

                    sum = pureMeterQCalc.CapacityLimitedStudyBasic(scaleableMeshControl, finalSeed, swaps);
                }


                // A lower totalProblems is better, and a score of 0 ends the search early.
                if (pureMeterQCalc.totalProblems < solutionScore)
                {
                    solutionScore = pureMeterQCalc.totalProblems;
                    summaryStudy = sum;
                    choosenLoop = finalSeed;
                    if (solutionScore == 0)
                    {
                        break;
                    }
                }
            }

            waitOwner.SetProgress(100);

            //WHEN ALL SOLUTIONS HAVE BEEN SET, SET THE ONE THAT HAS THE FEWEST PROBLEMS
            if (choosenLoop != finalSeed)
            {
                // The engine holds the last solution it ran, so the best one is run again unless
                // it was the last. If 502 scored best and 504 ran last, 502 is run once more.
                if (scaleableMeshControl.RespectBaseRepeaterLogic)
                {
                    summaryStudy = pureMeterQCalc.CapacityLimitedStudyWithBaseRepeaters(scaleableMeshControl, swaps, choosenLoop);
                }
                else
                {

                    summaryStudy = pureMeterQCalc.CapacityLimitedStudyBasic(scaleableMeshControl, choosenLoop, swaps);
                }
            }


            pureMeterQCalc.InformQuickReport();
            pureMeterQCalc.SetupEdgesForResultsReturn(scaleableMeshControl);
            DateTime endTime = DateTime.Now;
            TimeSpan span = endTime - startTime;
            //load up the report.
            pureMeterQCalc.QSectorReport.msc += " best score= " + solutionScore + pureMeterQCalc.summary;

            pureMeterQCalc.QSectorReport.propcount = pureMeterQCalc.propCount;
            pureMeterQCalc.QSectorReport.calcTimeSecondsD = span.TotalSeconds;

            topText = pureMeterQCalc.summary + topText + descriptor;

            string summary = "TX:" + txIndex + " " + txPoints[txIndex].Label + " " + pureMeterQCalc.summary;
            topText = summary + "\n" + topText + summaryStudy;
            summaryText = summaryText + summary + "\n";
            List<ReportPt> reportPts = new List<ReportPt>();

            // A new list holding the same point objects as calcList.
            results = new List<PtResult>(calcList);
            List<PtLink> theReportLinks = pureMeterQCalc.SetupResultsFromParentChoiceAndReturnEdges(results);
            // Relies on the hops and parent indexes set by the call before it.
            ComputeDownstreamMetersAndTraffic();
            ptsUnconnected = new List<PtResult>();
            foreach (PtResult pr in results)
            {
                ReportPt rp = new ReportPt(pr);
                reportPts.Add(rp);
                // An installed point counts as unconnected only when its hop count is negative;
                // any other point also counts when its RSSI is below the no-result threshold.
                if (pr.isInstalled)
                {
                    if (rp.hops < 0)
                    {
                        ptsUnconnected.Add(pr);
                        theDetachedResultPts.addPoint(pr, txIndex);
                    }
                }
                else
                {
                    if (rp.rssi < ReportPt.no_result_threshold || rp.hops < 0)
                    {
                        ptsUnconnected.Add(pr);
                        theDetachedResultPts.addPoint(pr, txIndex);
                    }
                }
            }
            pureMeterQCalc.GetAndSet_UnassignedResult();
            int missinguns = GetExternalWithNoService();
            finalState = "Total small cells/meters connected: " + results.Count + "\r\n" + "Total isolated small cells/meters: " + pureMeterQCalc.UnassignedResult + "\r\nExternal: " + missinguns.ToString().PadRight(4);

            pureMeterQCalc.QSectorReport.numberOfOptionalRepeaters = (InRepeaterCreationProcess) ? getNumberOfOptionalReapeatersOn() : -1;
            finalState += "\r\nOptional Repeaters: " + pureMeterQCalc.QSectorReport.numberOfOptionalRepeaters.ToString().PadRight(6);

            // Overloaded meters are fetched only when writing, and hop-0 links to the sector are
            // added to the link report when ShowZero is set.
            if (writeOutRes)
            {
                List<ReportPt> overloadedPts = pureMeterQCalc.GetOverloadedMeters();
                if (scaleableMeshControl.ShowZero)
                {
                    AddZeroHopLinksToReportFile(theReportLinks);
                }
                WriteOutResults(txIndex, reportPts, theReportLinks, overloadedPts);
            }
        }

        /// <summary>
        /// Builds a PtResult at the transmitter's position, labelled with its name, with hops 0,
        /// meter type -1 and meter index 1, and links it to each directly connected point. Each
        /// entry in directlyConnectedPoints is taken as one past that point's position in results.
        /// </summary>
        internal void AddZeroHopLinksToReportFile(List<PtLink> reportLinks)
        {
            LatLongLabelPt txPoint = txPoints[pureMeterQCalc.txIndex];
            PtResult sectorpage = new PtResult();
            sectorpage.latitude = txPoint.latitude;
            sectorpage.longitude = txPoint.longitude;
            sectorpage.hops = 0;
            sectorpage.SetTxIndex(pureMeterQCalc.txIndex);
            sectorpage.MeterLabel = txPoint.Label;
            sectorpage.meterTypeID = -1;
            sectorpage.meterIndex = 1;
            foreach (int child in pureMeterQCalc.directlyConnectedPoints)
            {
                PtResult zerohopchild = results[child - 1];
                PtLink zerohopLink = new PtLink(sectorpage, zerohopchild, 0);
                reportLinks.Add(zerohopLink);
            }
        }

        /// <summary>
        /// Maps meter index to hop count; a repeated index keeps its last hop.
        /// </summary>
        internal Dictionary<int, int> createDictMeterIndextohop(List<PtResultI> pointList)
        {
            Dictionary<int, int> valueForGood = new Dictionary<int, int>();

            foreach (PtResultI pi in pointList)
            {
                valueForGood[pi.meterIndex] = pi.hops;
            }
            return valueForGood;
        }

        /// <summary>
        /// Maps meter index to position in pointList; a repeated index keeps its last position.
        /// </summary>
        internal static Dictionary<int, int> createDictMI_To_Position(List<PtResultI> pointList)
        {
            Dictionary<int, int> valueForGood = new Dictionary<int, int>();
            for (int i = 0; i < pointList.Count; i++)
            {
                valueForGood[pointList[i].meterIndex] = i;
            }
            return valueForGood;
        }

        /// <summary>
        /// Maps each position in pointList to its meter index, so every position from 0 up is a
        /// key.
        /// </summary>
        internal static Dictionary<int, int> createDictPosition_To_MI(List<PtResultI> pointList)
        {
            Dictionary<int, int> valueForGood = new Dictionary<int, int>();
            for (int i = 0; i < pointList.Count; i++)
            {
                valueForGood[i] = pointList[i].meterIndex;
            }

            return valueForGood;
        }

        /// <summary>
        /// Appends to the sector's main file only the first entry of each meter index in mps; the
        /// entries already in the file are not compared.
        /// </summary>
        internal void AddSomeMeters(int txIndex, List<MeterPt> mps)
        {
            string sectorName = txPoints[txIndex].Label;
            List<PtResult> calcList = ModelParameters.getPtResultsFromFileForTx(sectorName);
            HashSet<int> inList = new HashSet<int>();
            foreach (MeterPt mp in mps)
            {
                if (inList.Contains(mp.meterIndex))
                {
                    continue;
                }
                calcList.Add(new PtResult(mp));
                inList.Add(mp.meterIndex);
            }
            ModelParameters.SavePtResultsToFileForTx(calcList, sectorName);
        }

        /// <summary>
        /// Rewrites the sector's main file without any point whose meter index is listed.
        /// </summary>
        internal void RemoveSomeMeters(int selItem, List<MeterPt> torem)
        {
            HashSet<int> inList = new HashSet<int>();
            foreach (MeterPt mp in torem)
            {
                inList.Add(mp.meterIndex);
            }
            string sectorName = txPoints[selItem].Label;
            List<PtResult> results = ModelParameters.getPtResultsFromFileForTx(sectorName);
            List<PtResult> savethese = new List<PtResult>();
            foreach (PtResult pt in results)
            {
                if (!inList.Contains(pt.meterIndex))
                {
                    savethese.Add(pt);
                }
            }
            ModelParameters.SavePtResultsToFileForTx(savethese, sectorName);
        }

        /// <summary>
        /// Rebuilds allOptionalRepeaters from the bridge set unless the status is 2, in which case
        /// the base set is used.
        /// </summary>
        internal void SetupListAllOptionalRepeaters()
        {
            allOptionalRepeaters = new Dictionary<int, PtResultI>();
            if (RepeaterCreateStatus != 2)
            {
                foreach (MeterPt mp in theBridgeRepeaters.Inside)
                {
                    allOptionalRepeaters[mp.meterIndex] = new PtResultI(mp);
                }
            }
            else
            {
                foreach (MeterPt mp in theBaseRepeaters.Inside)
                {
                    allOptionalRepeaters[mp.meterIndex] = new PtResultI(mp);
                }
            }
        }

        /// <summary>
        /// The PtResultI points pass through as the same objects, so the lookups land on the
        /// caller's items; OfType also drops null entries.
        /// </summary>
        internal void InitTxLookups(int txIndex, string sectorName, List<PtResultI> pts)
        {
            List<PtResult> asResults = pts.OfType<PtResult>().ToList();
            InitTxLookups(txIndex, sectorName, asResults);
        }

        /// <summary>
        /// Lookup for a given TransmitterData, with no lookup by name and no change to
        /// theTransmitterData. Only points that are not installed, or points with negative hops
        /// when ConnectUnconnected is on, are reset and looked up; other installed points keep
        /// their state. Point-to-point mode or an installed transmitter uses direct distance and
        /// propagation checks; otherwise the signals come from the mxx data.
        /// </summary>
        internal void InitTxLookupsStraight(TransmitterData td, int txIndex, string sectorName, List<PtResultI> pts)
        {
            List<PtResult> toLookup = new List<PtResult>();
            foreach (PtResultI pri in pts)
            {
                if (!pri.isInstalled || (pri.hops < 0 && model.installedNetworkParameters.ConnectUnconnected))
                {
                    pri.InitializeAsTotallyDisconnected();
                    toLookup.Add(pri);
                }
            }
            if (scaleableMeshControl.UsePointToPointForRouter || td.IsInstalled)
            {
                DoDirectLookups(toLookup, td);
                return;
            }
            InitAllPointsFromMxxForSingleTX(model, toLookup, td);
        }

        /// <summary>
        /// Named version of the same selection and lookup. An unknown sector shows a message and
        /// leaves the points untouched; after the lookups, theTransmitterData is set for the
        /// sector.
        /// </summary>
        private void InitTxLookups(int txIndex, string txName, List<PtResult> pts)
        {
            TransmitterData td = model.GetTransmitterDataForSectorNamed(txName);
            if (td == null)
            {
                MessageBox.Show("The sector " + txName + " was not found.");
                return;
            }
            List<PtResult> toLookup = new List<PtResult>();
            foreach (PtResult pr in pts)
            {
                if (!pr.isInstalled || (pr.hops < 0 && model.installedNetworkParameters.ConnectUnconnected))
                {
                    pr.InitializeAsTotallyDisconnected();
                    toLookup.Add(pr);
                }
            }
            if (scaleableMeshControl.UsePointToPointForRouter || td.IsInstalled)
            {
                DoDirectLookups(toLookup, td);
            }
            else
            {
                InitAllPointsFromMxxForSingleTX(model, toLookup, td);
            }
            SetTransmitterDataFromSectorName(txName);
        }

        /// <summary>
        /// A point farther from the transmitter than its hop limit gets hops -1 and RSSI -3333.33.
        /// Points of the base or bridge type use the repeater limit, and all others use the meter
        /// limit. Within range, a point connects only when the propagation check passes; otherwise
        /// it keeps the reset state its caller gave it. A PathLossException ends the loop and
        /// cancels the run, and the method returns true in every case.
        /// </summary>
        private bool DoDirectLookups(List<PtResult> meters, TransmitterData transmitterData)
        {
            double meterHopMaxKM = scaleableMeshControl.RouterHopMaxKM;
            double repeaterHopMaxKM = scaleableMeshControl.Repeater2RouterHopMaxKM;
            int baseID = scaleableMeshControl.theCapacityRouting.repeaterBaseID;
            int bridgeID = scaleableMeshControl.theCapacityRouting.repeaterBridgeID;
            try
            {
                for (int i = 0; i < meters.Count; i++)
                {
                    PtResult pr = meters[i];
                    bool isRepeater = pr.meterTypeID == baseID || pr.meterTypeID == bridgeID;
                    double maxKM = isRepeater ? repeaterHopMaxKM : meterHopMaxKM;
                    if (transmitterData.getDistanceKM(pr) > maxKM)
                    {
                        pr.hops = -1;
                        pr.SetRSSI(-3333.33);
                    }
                    else
                    {
                        if (propManQCH.getMarginAndSignal(transmitterData, pr, out double signal))
                        {
                            pr.ConnectToTx(transmitterData, signal);
                        }
                    }
                }
            }
            catch (PathLossException ple)
            {
                waitOwner.SetCancellation();
                ple.HandleMessageIfDemo();
            }
            return true;
        }

        /// <summary>
        /// Decodes up to three transmitter and value pairs per point from the model's mxx data. A
        /// point connects to td on the first pair that names td and whose value, less the meter
        /// type's adjustment, reaches the type's threshold. Each point first gets RSSI -3333.33 and
        /// tx index 0, and stays so when its decode is null or its type id is beyond the type list.
        /// Returns false, changing nothing, when no mxx header is loaded.
        /// </summary>
        internal static bool InitAllPointsFromMxxForSingleTX(ModelParameters model, List<PtResult> raw, TransmitterData td)
        {
            allatia.mxxHeader.MxxHeader header = model.getMxxHeader();
            if (header == null)
            {
                return false;
            }
            allatia.sphericalGeometry.LatLngD[] positions = new allatia.sphericalGeometry.LatLngD[raw.Count];
            for (int i = 0; i < raw.Count; i++)
            {
                positions[i] = new allatia.sphericalGeometry.LatLngD(raw[i].latitude, raw[i].longitude);
            }
            allatia.mxxData.MxxValueDecodedOut[] decoded = header.getMxxValueDecodedOut(positions);
            MeterTypeList mtl = model.meterTypes;
            int typeCount = mtl.Types.Count;
            int connected = 0;
            for (int i = 0; i < decoded.Length; i++)
            {
                PtResult pr = raw[i];
                pr.SetRSSI(-3333.33);
                pr.SetTxIndex(0);
                if (decoded[i] == null || pr.meterTypeID >= typeCount)
                {
                    continue;
                }
                double adjustment = pr.getAdjustment(mtl);
                double threshold = pr.getThreshold(mtl);
                // If t2 names td with v2 -80, adjustment 5 and threshold -90, v is -85, which
                // passes, so the point connects with -85 and t3 is not checked.
                if (decoded[i].t1 == td.index)
                {
                    double v = decoded[i].v1 - adjustment;
                    if (v >= threshold)
                    {
                        pr.ConnectToTx(td, v);
                        connected++;
                        continue;
                    }
                }
                if (decoded[i].t2 == td.index)
                {
                    double v = decoded[i].v2 - adjustment;
                    if (v >= threshold)
                    {
                        pr.ConnectToTx(td, v);
                        connected++;
                        continue;
                    }
                }
                if (decoded[i].t3 == td.index)
                {
                    double v = decoded[i].v3 - adjustment;
                    if (v >= threshold)
                    {
                        pr.ConnectToTx(td, v);
                        connected++;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps the points more than 0.01 km from the sector's transmitter, dropping those within
        /// 10 m; the lookup also sets theTransmitterData.
        /// </summary>
        internal List<MeterPt> FilterPts(int txid, string sectorName, List<MeterPt> pts)
        {
            List<MeterPt> ret = new List<MeterPt>();
            double minDistanceKM = 0.01;
            TransmitterData td = GetTransmitterDataFromSectorName(sectorName);
            foreach (MeterPt mp in pts)
            {
                if (td.getFastDistanceKM(mp) > minDistanceKM)
                {
                    ret.Add(mp);
                }
            }
            return ret;
        }

        /// <summary>
        /// Unconnected points are included too, since a hop of -1 is below any hop limit of 0 or
        /// more.
        /// </summary>
        internal List<PtResultI> getAllItemsAtHopNOrBelow(int hop, List<PtResultI> pts)
        {
            List<PtResultI> ret = new List<PtResultI>();
            foreach (PtResultI pri in pts)
            {
                if (pri.hops <= hop)
                {
                    ret.Add(pri);
                }
            }
            return ret;
        }

        /// <summary>
        /// Counts the entries whose value is true.
        /// </summary>
        private int GetDictCount(Dictionary<int, bool> dictOfOptionalRepeatersByPosition)
        {
            int count = 0;
            foreach (var item in dictOfOptionalRepeatersByPosition)
            {
                if (item.Value)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Finds bridge-repeater candidates. A meter-only study marks the meters it cannot serve; a
        /// second study over the meters plus every bridge repeater more than 10 m from the
        /// transmitter shows which repeaters lie on those meters' parent chains. Those repeaters
        /// become createCandidates and are all switched on, and dictMiToParentMi records each
        /// point's parent from the second study. With status 2, the base-repeater builder runs
        /// instead.
        /// </summary>
        private void CreateRepeaterCandidateInitial(object obj)
        {
            if (RepeaterCreateStatus == 2)
            {
                CreateRepeaterCandidateInitialBaseCase(obj);
                return;
            }
            SetupListAllOptionalRepeaters();
            autoCreationRepeatersOn = new Dictionary<int, PtResultI>();
            autoCreationRepeatersOff = new Dictionary<int, PtResultI>();
            int hopLimit = scaleableMeshControl.HopLimit;
            List<PtResultI> pointList = (List<PtResultI>)obj;
            int txIndex = theSelectedIndex;
            string sectorName = txPoints[txIndex].Label;
            if (scaleableMeshControl.RespectBaseRepeaterLogic)
            {
                pureMeterQCalc = new quickCalcBR(txPoints.Count, txIndex, pointList, model, propManQCH, scaleableMeshControl, this);
            }
            else
            {
                pureMeterQCalc = new quickCalc(txPoints.Count, txIndex, pointList, model, propManQCH, scaleableMeshControl, this);
            }
            InitTxLookups(txIndex, sectorName, pointList);
            if (waitOwner.IsCancelled())
            {
                return;
            }
            pureMeterQCalc.RunForwardHopping(waitOwner, 1);
            // A meter-only study with arguments 1 and 1, used here only to list the unassigned
            // meters.
            pureMeterQCalc.SimpleLimitedStudy(scaleableMeshControl, 1, 1);
            List<int> unassignedMI = pureMeterQCalc.GetMeterIndexForUnassigned();

            List<PtResult> repeaterPts = new List<PtResult>();
            List<int> repeaterMI = new List<int>();
            List<MeterPt> filtered = FilterPts(txIndex, sectorName, theBridgeRepeaters.Inside);
            foreach (MeterPt mp in filtered)
            {
                repeaterPts.Add(new PtResult(mp));
                repeaterMI.Add(mp.meterIndex);
            }
            InitTxLookups(txIndex, sectorName, repeaterPts);

            List<PtResultI> repeatersAndMeters = new List<PtResultI>(pointList);
            foreach (PtResult pr in repeaterPts)
            {
                PtResultI pri = new PtResultI(pr);
                allOptionalRepeaters[pr.meterIndex] = pri;
                repeatersAndMeters.Add(pri);
            }
            repeatersAndMeters.Sort();
            if (scaleableMeshControl.RespectBaseRepeaterLogic)
            {
                repeatersAndMetersQuickCalculation = new quickCalcBR(txPoints.Count, txIndex, repeatersAndMeters, model, propManQCH, scaleableMeshControl, this);
            }
            else
            {
                repeatersAndMetersQuickCalculation = new quickCalc(txPoints.Count, txIndex, repeatersAndMeters, model, propManQCH, scaleableMeshControl, this);
            }
            List<PtResultI> calcPoints = repeatersAndMetersQuickCalculation.pointList;
            // Positions come from the engine's own pointList, which the later chain and parent
            // positions also refer to.
            Dictionary<int, int> miToPosition = createDictMI_To_Position(calcPoints);

            Dictionary<int, bool> optionalByPosition = new Dictionary<int, bool>();
            foreach (int mi in repeaterMI)
            {
                if (miToPosition.TryGetValue(mi, out int repPos))
                {
                    optionalByPosition[repPos] = true;
                }
            }
            repeatersAndMetersQuickCalculation.RunForwardHopping(waitOwner, 4);
            repeatersAndMetersQuickCalculation.RepeaterMaximizingLimitedStudy(scaleableMeshControl, -1, ref optionalByPosition);
            int optionalOnCount = GetDictCount(optionalByPosition);
            int nonOptionalUnassigned = repeatersAndMetersQuickCalculation.GetNonOptionalUnassignedIndexesByPosition(allOptionalRepeaters).Count;

            // Serves as the set of optional repeater meter indexes; a repeater met on a chain is
            // set to true.
            Dictionary<int, bool> usedRepeaterMI = new Dictionary<int, bool>();
            foreach (var item in optionalByPosition)
            {
                usedRepeaterMI[calcPoints[item.Key].meterIndex] = false;
            }
            createCandidates = new List<PtResultI>();
            HashSet<int> added = new HashSet<int>();
            foreach (int mi in unassignedMI)
            {
                if (miToPosition.TryGetValue(mi, out int unassignedPos))
                {
                    // Walks up to hopLimit parents from the unserved meter in the combined study;
                    // each optional repeater met is added once, in the order first met.
                    List<int> chain = repeatersAndMetersQuickCalculation.getParentChain(unassignedPos, hopLimit);
                    foreach (int link in chain)
                    {
                        int linkMI = calcPoints[link].meterIndex;
                        if (usedRepeaterMI.TryGetValue(linkMI, out bool used))
                        {
                            usedRepeaterMI[linkMI] = true;
                            if (!added.Contains(linkMI))
                            {
                                added.Add(linkMI);
                                createCandidates.Add(calcPoints[link]);
                            }
                        }
                    }
                }
            }
            repeaterCreationCount = createCandidates.Count;
            foreach (PtResultI candidate in createCandidates)
            {
                if (miToPosition.TryGetValue(candidate.meterIndex, out int candidatePos))
                {
                    // The on dictionary gets new PtResultI objects built through a new PtResult,
                    // not the engine's own entries.
                    PtResult copy = new PtResult((PtResult)calcPoints[candidatePos]);
                    autoCreationRepeatersOn[copy.meterIndex] = new PtResultI(copy);
                }
            }
            // Position 0 gets no parent entry, and earlier entries in dictMiToParentMi stay unless
            // overwritten.
            for (int i = 1; i < calcPoints.Count; i++)
            {
                int childMI = calcPoints[i].meterIndex;
                int parentPos = repeatersAndMetersQuickCalculation.getParentIndex(i);
                if (parentPos >= 0)
                {
                    dictMiToParentMi[childMI] = calcPoints[parentPos].meterIndex;
                }
            }
        }

        /// <summary>
        /// Removes repeats only when some exist. The replacement list follows HashSet enumeration
        /// order, which is not guaranteed to match the original order.
        /// </summary>
        private void CleanList(ref List<int> x)
        {
            HashSet<int> unique = new HashSet<int>();
            foreach (int i in x)
            {
                unique.Add(i);
            }
            if (unique.Count != x.Count)
            {
                x = new List<int>();
                foreach (int i in unique)
                {
                    x.Add(i);
                }
            }
        }

        /// <summary>
        /// Chooses which switched-on bridge repeaters to keep. With fewer than three candidates,
        /// all switched-on repeaters are kept without a search. Otherwise RapidRecalc tries service
        /// combinations and sets MissingMeterCount, and only the repeaters in its output set stay
        /// on. The repeaters kept become labelled MeterPts in repeatersToAddIntoStudyGuts; with
        /// status 2 the base builder runs instead, and a cancelled run sets LoopCancel.
        /// </summary>
        private void RunRepeaterCandidateWithReductions(object obj)
        {
            if (waitOwner.IsCancelled())
            {
                waitOwner.LoopCancel = true;
                return;
            }
            if (RepeaterCreateStatus == 2)
            {
                RunBaseRepeaterBuilder();
                return;
            }
            if (createCandidates.Count < 3)
            {
                repeatersToAddIntoStudyGuts = new List<MeterPt>();
                foreach (var item in autoCreationRepeatersOn)
                {
                    MeterPt rec = new MeterPt(item.Value);
                    rec.meterID = this.GetRepeaterLabel(item.Value);
                    repeatersToAddIntoStudyGuts.Add(rec);
                }
                return;
            }
            RapidRecalc rr = new RapidRecalc(this);
            rr.InitialCalcListSetup();
            rr.InitializeRapidCalc(false);
            MissingMeterCount = rr.SetupRapidCalcAndTryServiceCombinations();
            repeatersToAddIntoStudyGuts = new List<MeterPt>();
            Dictionary<int, PtResultI> onlyRecordThese = new Dictionary<int, PtResultI>();
            foreach (var item in autoCreationRepeatersOn)
            {
                if (rr.repeaterIDSOutMI.Contains(item.Key))
                {
                    onlyRecordThese[item.Key] = item.Value;
                }
            }
            autoCreationRepeatersOn = onlyRecordThese;
            repeatersToAddIntoStudyGuts = new List<MeterPt>();
            foreach (var item in autoCreationRepeatersOn)
            {
                MeterPt rec = new MeterPt(item.Value);
                rec.meterID = this.GetRepeaterLabel(item.Value);
                repeatersToAddIntoStudyGuts.Add(rec);
            }
        }

        /// <summary>
        /// Strips quotes from the label and id in pr itself, then builds BR or BA followed by the
        /// label, or by the id when the label is empty, or by the meter index when both are empty.
        /// </summary>
        internal static string GetRepeaterLabel(ref PtResult pr, bool isBridge)
        {
            string repID = isBridge ? "BR" : "BA";
            pr.MeterLabel = MeterPt.stripOutQuotes(pr.MeterLabel);
            pr.meterID = MeterPt.stripOutQuotes(pr.meterID);
            if (pr.MeterLabel.Length > 0)
            {
                repID += pr.MeterLabel;
            }
            else if (pr.meterID.Length > 0)
            {
                repID += pr.meterID;
            }
            else
            {
                repID += pr.meterIndex;
            }
            return repID;
        }

        /// <summary>
        /// Finds base-repeater candidates with quickCalcBR. A meter-only capacity study lists
        /// overloaded and unassigned meters as problems. Base repeaters more than 10 m from the
        /// transmitter and not already present are then added, and a combined study ranks them
        /// through repStats and a conditioned capacity study that returns positions to exclude.
        /// Optional repeaters on the problem meters' parent chains, outside those positions, become
        /// candidates and are switched on, and parent links go into dictMiToParentMi.
        /// </summary>
        private void CreateRepeaterCandidateInitialBaseCase(object obj)
        {
            int seed = Model.scaleableMeshControl.theAutoRepeaterPlacement.aSeed1;
            repeaterStatus[] repStats = null;
            List<int> excludedPositions = new List<int>();
            SetupListAllOptionalRepeaters();
            autoCreationRepeatersOn = new Dictionary<int, PtResultI>();
            autoCreationRepeatersOff = new Dictionary<int, PtResultI>();
            int hopLimit = scaleableMeshControl.HopLimit;
            List<PtResultI> pointList = (List<PtResultI>)obj;
            int txIndex = theSelectedIndex;
            string sectorName = txPoints[txIndex].Label;
            pureMeterQCalc = new quickCalcBR(txPoints.Count, txIndex, pointList, model, propManQCH, scaleableMeshControl, this);
            InitTxLookups(txIndex, sectorName, pointList);
            pureMeterQCalc.RunForwardHopping(waitOwner, 1);
            pureMeterQCalc.SimpleLimitedStudy(scaleableMeshControl, seed, 100);
            int noSeed = -1;
            pureMeterQCalc.CapacityLimitedStudyWithBaseRepeaters(scaleableMeshControl, 100, noSeed);
            List<int> problemMI = pureMeterQCalc.GetFullOverloadedMeterIndexList();
            List<int> unassignedMI = pureMeterQCalc.GetMeterIndexForUnassigned();
            // Problems are the overloaded meters followed by the unassigned ones, so a meter in
            // both lists appears twice.
            problemMI.AddRange(unassignedMI);

            List<PtResult> repeaterPts = new List<PtResult>();
            List<int> repeaterMI = new List<int>();
            List<MeterPt> filtered = FilterPts(txIndex, sectorName, theBaseRepeaters.Inside);
            List<MeterPt> notExisting = pureMeterQCalc.FilterForExistingBasePts(filtered);
            foreach (MeterPt mp in notExisting)
            {
                repeaterPts.Add(new PtResult(mp));
                repeaterMI.Add(mp.meterIndex);
            }

            List<PtResultI> repeatersAndMeters = new List<PtResultI>(pointList);
            foreach (PtResult pr in repeaterPts)
            {
                PtResultI pri = new PtResultI(pr);
                allOptionalRepeaters[pr.meterIndex] = pri;
                repeatersAndMeters.Add(pri);
            }
            repeatersAndMeters.Sort();
            repeatersAndMetersQuickCalculation = new quickCalcBR(txPoints.Count, txIndex, repeatersAndMeters, model, propManQCH, scaleableMeshControl, this);
            // Here the lookups run on the whole combined list, repeaters included.
            InitTxLookups(txIndex, sectorName, repeatersAndMeters);
            List<PtResultI> calcPoints = repeatersAndMetersQuickCalculation.pointList;
            dictMeterIndexOfRepeatersAndMetersToPosition = createDictMI_To_Position(calcPoints);

            Dictionary<int, bool> optionalByPosition = new Dictionary<int, bool>();
            List<int> optionalPositions = new List<int>();
            foreach (int mi in repeaterMI)
            {
                if (dictMeterIndexOfRepeatersAndMetersToPosition.TryGetValue(mi, out int repPos))
                {
                    optionalByPosition[repPos] = true;
                    optionalPositions.Add(repPos);
                }
            }
            List<int> problemPositions = new List<int>();
            int studySeed = -1;
            int maxLoops = 99;
            List<int> problemPositionsForConnect = new List<int>();
            foreach (int mi in problemMI)
            {
                if (dictMeterIndexOfRepeatersAndMetersToPosition.TryGetValue(mi, out int problemPos))
                {
                    problemPositionsForConnect.Add(problemPos);
                }
            }
            repStats = new repeaterStatus[repeatersAndMetersQuickCalculation.getArraySize()];
            SetupRepStats(scaleableMeshControl, repStats, calcPoints, optionalPositions);
            repeatersAndMetersQuickCalculation.RunForwardHopping(waitOwner, 1);
            repeatersAndMetersQuickCalculation.CapacityLimitedStudySetupForConnect(repStats, scaleableMeshControl, maxLoops, studySeed, problemPositionsForConnect);
            SetupRepStatsPostStudyPriorities(scaleableMeshControl, repStats, calcPoints, -1);

            Dictionary<int, bool> optionalMI = new Dictionary<int, bool>();
            foreach (var item in optionalByPosition)
            {
                optionalMI[calcPoints[item.Key].meterIndex] = true;
            }
            // Every optional repeater on a problem meter's chain is marked as needed for
            // connectivity, by its position in repStats.
            foreach (int pos in problemPositionsForConnect)
            {
                List<int> chain = repeatersAndMetersQuickCalculation.getParentChain(pos, hopLimit);
                foreach (int link in chain)
                {
                    int linkMI = calcPoints[link].meterIndex;
                    if (optionalMI.TryGetValue(linkMI, out bool isOptional))
                    {
                        repStats[link].neededForConnectivity = true;
                    }
                }
            }
            foreach (int mi in problemMI)
            {
                if (dictMeterIndexOfRepeatersAndMetersToPosition.TryGetValue(mi, out int problemPos))
                {
                    problemPositions.Add(problemPos);
                }
            }
            List<int> connectedPositions = new List<int>();
            excludedPositions = repeatersAndMetersQuickCalculation.CapacityLimitedStudyConditionedByBaseStatus(dictMeterIndexOfRepeatersAndMetersToPosition, repStats, scaleableMeshControl, maxLoops, studySeed, problemPositions, connectedPositions);
            int nonOptionalUnassigned = repeatersAndMetersQuickCalculation.GetNonOptionalUnassignedIndexesByPosition(allOptionalRepeaters).Count;

            Dictionary<int, bool> usedRepeaterMI = new Dictionary<int, bool>();
            foreach (var item in optionalByPosition)
            {
                usedRepeaterMI[calcPoints[item.Key].meterIndex] = false;
            }
            createCandidates = new List<PtResultI>();
            HashSet<int> added = new HashSet<int>();
            foreach (int pos in problemPositions)
            {
                List<int> chain = repeatersAndMetersQuickCalculation.getParentChain(pos, hopLimit);
                foreach (int link in chain)
                {
                    // Positions excluded by the conditioned study never become candidates.
                    if (excludedPositions.Contains(link))
                    {
                        continue;
                    }
                    int linkMI = calcPoints[link].meterIndex;
                    if (usedRepeaterMI.TryGetValue(linkMI, out bool used))
                    {
                        usedRepeaterMI[linkMI] = true;
                        if (!added.Contains(linkMI))
                        {
                            added.Add(linkMI);
                            createCandidates.Add(calcPoints[link]);
                        }
                    }
                }
            }
            foreach (PtResultI candidate in createCandidates)
            {
                if (dictMeterIndexOfRepeatersAndMetersToPosition.TryGetValue(candidate.meterIndex, out int candidatePos))
                {
                    PtResult copy = new PtResult((PtResult)calcPoints[candidatePos]);
                    autoCreationRepeatersOn[copy.meterIndex] = new PtResultI(copy);
                }
            }
            for (int i = 1; i < calcPoints.Count; i++)
            {
                int childMI = calcPoints[i].meterIndex;
                int parentPos = repeatersAndMetersQuickCalculation.getParentIndex(i);
                if (parentPos >= 0)
                {
                    dictMiToParentMi[childMI] = calcPoints[parentPos].meterIndex;
                }
            }
        }

        /// <summary>
        /// Number of external isolated points whose meter index is in the unassigned list; 0 when
        /// there are none.
        /// </summary>
        internal int GetExternalWithNoService(List<int> unassignedmi)
        {
            if (inputIsolated == null)
            {
                return 0;
            }
            if (inputIsolated.Count == 0)
            {
                return 0;
            }
            int count = 0;
            foreach (PtResult pr in inputIsolated)
            {
                if (unassignedmi.Contains(pr.meterIndex))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// External isolated points that now have service, taken as those absent from the
        /// unassigned list.
        /// </summary>
        internal List<int> GetListMeterIndexForExternalWithNewService(List<int> unassignedmi)
        {
            List<int> ret = new List<int>();
            if (inputIsolated == null)
            {
                return ret;
            }
            if (inputIsolated.Count == 0)
            {
                return ret;
            }
            foreach (PtResult pr in inputIsolated)
            {
                if (!unassignedmi.Contains(pr.meterIndex))
                {
                    ret.Add(pr.meterIndex);
                }
            }
            return ret;
        }

        /// <summary>
        /// Linear search of results for the first point with this meter index; null when there is
        /// none.
        /// </summary>
        internal PtResult GetResultPtwithMeterId(int mi)
        {
            foreach (PtResult pr in results)
            {
                if (pr.meterIndex == mi)
                {
                    return pr;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts external isolated points whose result exists with RSSI below the no-result
        /// threshold; points absent from results are not counted.
        /// </summary>
        internal int GetExternalWithNoService()
        {
            if (inputIsolated == null)
            {
                return 0;
            }
            if (inputIsolated.Count == 0)
            {
                return 0;
            }
            int count = 0;
            foreach (PtResult pr in inputIsolated)
            {
                PtResult prr = GetResultPtwithMeterId(pr.meterIndex);
                if (prr != null && prr.RSSI < ReportPt.no_result_threshold)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// After an iso-mode study, removes the newly served isolated points from the detached
        /// store and from their source sector files, and purges the still unserved external ones
        /// from the temp data. An RSSI above the threshold counts as served, so a value exactly at
        /// it does not. Returns how many detached points already in the sector's file are still
        /// out, counting those missing from results.
        /// </summary>
        internal int ProcessUsedIsolatedPoints(int txid)
        {
            bool fastFilter = true;
            if (inputIsolated == null)
            {
                return 0;
            }
            List<PtResult> Connected = new List<PtResult>();
            List<PtResult> ConnectedFromDetatchingList = new List<PtResult>();
            List<PtResult> stillOut = new List<PtResult>();
            List<PtResult> toRemove = new List<PtResult>();
            foreach (PtResult pr in inputIsolated)
            {
                PtResult prr = GetResultPtwithMeterId(pr.meterIndex);
                if (prr == null)
                {
                    continue;
                }
                if (prr.RSSI > ReportPt.no_result_threshold)
                {
                    Connected.Add(pr);
                    continue;
                }
                // An unserved result with tx index 0 takes the isolated point's tx index, which
                // PurgeFile then uses to pick the file.
                if (prr.txIndex == 0)
                {
                    prr.txIndex = pr.txIndex;
                }
                toRemove.Add(prr);
            }
            int externalOut = 0;
            foreach (PtResult pr in inputIsolatedAlreadyInside)
            {
                PtResult prr = GetResultPtwithMeterId(pr.meterIndex);
                if (prr != null)
                {
                    if (prr.RSSI > ReportPt.no_result_threshold)
                    {
                        ConnectedFromDetatchingList.Add(pr);
                    }
                    else
                    {
                        externalOut++;
                    }
                }
                else
                {
                    externalOut++;
                }
            }
            foreach (PtResult prr in results)
            {
                if (prr.RSSI >= ReportPt.no_result_threshold)
                {
                    continue;
                }
                if (inputIsolated.Contains(prr, new PtResultComparerByMeterIndex()))
                {
                    continue;
                }
                stillOut.Add(prr);
            }
            if (fastFilter)
            {
                theDetachedResultPts.RemoveconnectedPts(Connected);
                theDetachedResultPts.RemoveconnectedPts(ConnectedFromDetatchingList);
            }


            RemoveAttachedPointsFromAssociatedSourceFiles(txid, Connected);
            // Purges from the temp file of the first entry's sector, and that sector is used for
            // every entry.
            PurgeFile(toRemove, true);

            return externalOut;
        }
        /// <summary>
        /// Purges points one sector at a time, in order of first appearance. The selected sector's
        /// group goes from its temp file, and any other sector's group from its main file. For
        /// sectors [3, 5, 3] with txid 3, the two entries of sector 3 go from its temp file, then
        /// the sector 5 entry from sector 5's main file. Reassigning toRemove does not change the
        /// caller's list.
        /// </summary>
        internal void RemoveAttachedPointsFromAssociatedSourceFiles(int txid, List<PtResult> toRemove)
        {
            while (toRemove.Count > 0)
            {
                List<PtResult> thisTX = new List<PtResult>();
                List<PtResult> notThisTX = new List<PtResult>();
                int thisTxdex = toRemove[0].getTxIndex();

                bool sameAsThis = thisTxdex == txid;
                foreach (PtResult pr in toRemove)
                {
                    if (pr.getTxIndex() == thisTxdex)
                    {
                        thisTX.Add(pr);
                    }
                    else
                    {
                        notThisTX.Add(pr);
                    }
                }
                toRemove = notThisTX;

                PurgeFile(thisTX, sameAsThis);

            }
        }


        /// <summary>
        /// Rewrites one sector's file without the given meter indexes, taking the sector from the
        /// first entry. With useTempFile the .tmp input is used, and a missing one means nothing is
        /// done; otherwise the main input file is rewritten. The kept points are written back
        /// through WriteToCSV.
        /// </summary>
        internal void PurgeFile(List<PtResult> toRemove, bool useTempFile)
        {
            if (toRemove.Count == 0)
            {
                return;
            }
            Dictionary<int, bool> dicIsTemp = new Dictionary<int, bool>();
            foreach (PtResult pr in toRemove)
            {
                dicIsTemp[pr.meterIndex] = true;
            }
            int txdexx = toRemove[0].getTxIndex();
            if (dicIsTemp.Count == 0)
            {
                return;
            }

            string txLabel = txPoints[txdexx].Label;
            string inputFile = SetupScalableMesh.GetResultFileForTXInput(txLabel);
            if (useTempFile)
            {
                inputFile = inputFile + ".tmp";
                if (!File.Exists(inputFile))
                {
                    return;
                }
            }

            PtResult.ReadCSVFile(inputFile, out List<PtResult> existing, true);
            List<PtResult> theConnectedPts = new List<PtResult>();
            List<string> keep = new List<string>();
            foreach (PtResult pr in existing)
            {

                if (!dicIsTemp.TryGetValue(pr.meterIndex, out bool b))
                {
                    keep.Add(pr.WriteToCSV());
                }
            }
            File.WriteAllLines(inputFile, keep.ToArray());

        }

        /// <summary>
        /// Sorts the report by meter index, stamps each point with txid and, where the model knows
        /// it, the number of routers serving the meter, then saves the sector's report. Any
        /// exception shows a message asking whether the tx group and mxx file match.
        /// </summary>
        internal void WriteOutReportFile(int txid, List<ReportPt> reportPts)
        {
            try
            {
                reportPts.Sort((a, b) => Comparer<int>.Default.Compare(a.meterIndex, b.meterIndex));
                int howmanyRouters;
                foreach (ReportPt rpt in reportPts)
                {
                    rpt.TxIndex = txid;
                    howmanyRouters = 1;
                    if (model.getRouterCountForMeterId(rpt.meterIndex, out howmanyRouters))
                    {
                        rpt.num_of_servers = howmanyRouters;
                    }
                }
                ModelParameters.SaveReportPtsToFileForTx(reportPts, txPoints[txid].Label);
            }
            catch (Exception e)
            {
                MessageBox.Show("Is the selected txgroup and mxx file consistent?\n" + e.Message);
            }
        }
        /// <summary>
        /// pureMeterQCalc must already exist, since the repeater type ids come from its settings.
        /// </summary>
        private bool IsARepeater(ReportPt rp)
        {
            return (rp.meterTypeID == pureMeterQCalc.settings.theCapacityRouting.repeaterBridgeID ||
                    rp.meterTypeID == pureMeterQCalc.settings.theCapacityRouting.repeaterBaseID);
        }


        /// <summary>
        /// Writes the report file, then writes node and link reports into the sector's scalable
        /// mesh folder through a clone of the model whose data path points there. Unconnected
        /// points are copied with tx index 0, filtered by theDetachedResultPts for this sector, and
        /// kept in unAssigned.
        /// </summary>
        internal void WriteOutResults(int txIndex, List<ReportPt> reportPts, List<PtLink> reportLinks, List<ReportPt> overloadedPts)
        {
            WriteOutReportFile(txIndex, reportPts);
            string key2 = txPoints[txIndex].Label;
            string outputFolder = ScalableMesh.getScalableMeshDirectoryForTx(key2);

            ModelParameters myModel = new ModelParameters();
            if (model != null)

            {
                myModel = model.CloneModelParameters();
            }

            myModel.setopen_data_path(outputFolder);

            unAssigned = new List<ReportPt>();
            List<ReportPt> routerList = new List<ReportPt>();
            List<ReportPt> allMissedSign = new List<ReportPt>(reportPts.Count);

            List<ReportPt> allPoints = new List<ReportPt>(reportPts.Count);

            foreach (ReportPt pt in reportPts)
            {
                if (IsARepeater(pt))
                {
                    routerList.Add(pt);
                }
                // RSSI -3333.33, as set by the direct and mxx lookups, is below -3333.0, so such
                // points count as unassigned here.
                if ((pt.hops < 0 || pt.rssi < -3333.0))
                {
                    ReportPt cp = new ReportPt(pt);
                    cp.TxIndex = 0;
                    unAssigned.Add(cp);
                }
                allPoints.Add(new ReportPt(pt));
            }

            myModel.WriteReportFiles(allPoints);
            List<ReportPt> orr = theDetachedResultPts.FilterUnassignedBasedOnTxid(txIndex, unAssigned);
            MakeReports.WriteANodeReportPtFile("IsOlAtEdPts.txt", orr, myModel);
            unAssigned = orr;
            MakeReports.WriteANodeReportPtFile("RepeaterPts.txt", routerList, myModel);
            MakeReports.WriteANodeReportPtFile("CapacityLimitedPts.txt", overloadedPts, myModel);
            myModel.WriteLinkReportFiles(reportLinks);
        }


        /// <summary>
        /// Adds each point's downstream meter count and traffic to its parent, working from the
        /// deepest hop up so that a child's totals are complete before they move up. Say A is at
        /// hop 1, B at hop 2 under A, and C at hop 3 under B: B gains 1 meter and C's rate, then A
        /// gains 2 meters and B's traffic plus B's rate. Points with negative hops, and parents not
        /// found among results, add nothing, and the sums are added to the values the points
        /// already hold.
        /// </summary>
        internal void ComputeDownstreamMetersAndTraffic()
        {
            SortedDictionary<int, int> dict = new SortedDictionary<int, int>();
            int lastHop = 0;
            for (int i = 0; i < results.Count; i++)
            {
                dict[results[i].meterIndex] = i;
                lastHop = Math.Max(results[i].hops, lastHop);
            }
            MeterTypeList mtl = model.meterTypes;

            for (int lookingHop = lastHop; lookingHop >= 0; lookingHop--)
            {
                for (int ik = 0; ik < results.Count; ik++)
                {
                    PtResult pt = results[ik];
                    if (pt.hops == lookingHop)
                    {
                        if (dict.TryGetValue(pt.parentIndex, out int parentIndex))
                        {
                            results[parentIndex].downstream_meters += pt.downstream_meters + 1;
                            // The nominal rate is read by using the meter type id as an index into
                            // the type list.
                            results[parentIndex].traffic += pt.traffic + mtl.Types[pt.meterTypeID].nominal_data_rate;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Get bounds for each TX for use when doing parts of study.  
        /// The first TX point is a facade and should be ignored, Pts start with 1
        /// </summary>
        internal LatLngBounds[] GetBounds()
        {
            // Every sector, position 0 included, starts with a small square around its
            // transmitter, so a sector without points still gets a box.
            LatLngBounds[] bounds = new LatLngBounds[txPoints.Count];
            for (int i = 0; i < txPoints.Count; i++)
            {
                LatLongLabelPt txPoint = txPoints[i];
                double lat = txPoint.latitude;
                double lng = txPoint.longitude;

                double expandRad = 8.994423457456377e-05;  //ten meters
                // The same degree offset is used for latitude and longitude, so away from the
                // equator the box spans less ground east to west than north to south.
                bounds[i] = new LatLngBounds(lat - expandRad, lat + expandRad, lng - expandRad, lng + expandRad);
            }

            for (int i = 0; i < results.Count; i++)
            {
                // Every result's tx index must be a valid position in txPoints.
                int txid = results[i].getTxIndex();
                bounds[txid].ExpandBoundsToContain(results[i]);
            }
            return bounds;
        }

        /// <summary>
        /// Scores the switched-on base candidates with RapidRecalcBR. More than two candidates run
        /// the single-repeater-add search; otherwise all candidates are scored switched on. Only
        /// the repeaters in the builder's output set stay on, and they become
        /// repeatersToAddIntoStudyGuts. Returns the builder's fitness, where lower is better.
        /// </summary>
        private int RunBaseRepeaterBuilder()
        {
            int fitness = 99999;

            RapidRecalcBR rab = new RapidRecalcBR(this);
            if (createCandidates.Count > 2)
            {
                fitness = rab.SetupServiceBaseCombinationsUsingSingleRepeaterAdds();
            }
            else
            {
                rab.repeater_MI_ToRun = new Dictionary<int, bool>();
                foreach (PtResultI pri in createCandidates)
                {
                    rab.repeater_MI_ToRun[pri.meterIndex] = true;
                }
                fitness = rab.getFitnessWithAllRepsOn();
            }
            repeatersToAddIntoStudyGuts = new List<MeterPt>();
            {
                Dictionary<int, PtResultI> onlyRecordThese = new Dictionary<int, PtResultI>();
                foreach (var item in autoCreationRepeatersOn)
                {
                    if (rab.repeaterIDSOutMI.Contains(item.Key))
                    {
                        onlyRecordThese[item.Key] = item.Value;
                    }
                }
                autoCreationRepeatersOn = onlyRecordThese;
            }
            repeatersToAddIntoStudyGuts = new List<MeterPt>();
            foreach (var item in autoCreationRepeatersOn)
            {
                MeterPt rec = new MeterPt(item.Value);
                rec.meterID = this.GetRepeaterLabel(item.Value);
                repeatersToAddIntoStudyGuts.Add(rec);
            }


            return fitness;

        }
        /// <summary>
        /// The prefix is BR when the status is 1 and BA otherwise, followed by the meter index;
        /// status 2 with index 1234 gives BA1234.
        /// </summary>
        internal string GetRepeaterLabel(PtResult pr)
        {
            bool isBridge = repeaterCreateStatus == 1;
            string repID = (isBridge) ? "BR" : "BA";
            repID += pr.meterIndex;
            return repID;
        }


        /// <summary>
        /// Switches on a known set of repeaters without a search. They are removed from the
        /// sector's temp input, and each one found among the optional repeaters is switched on and
        /// added to repeatersToAddIntoStudyGuts; indexes not in allOptionalRepeaters are skipped.
        /// Returns true when cancelled or on an error, and false on success.
        /// </summary>
        internal bool RunRapidRepeaterSetup(int selItem, List<int> repeatersAllreadyOn)
        {
            if (waitOwner.IsCancelled())
            {
                waitOwner.LoopCancel = true;
                return true;
            }
            bool wasProblem = false;
            RemoveAlreadyOnFromFile(selItem, repeatersAllreadyOn);
            SetupListAllOptionalRepeaters();
            try
            {
                repeatersToAddIntoStudyGuts = new List<MeterPt>();
                string sectorName = txPoints[selItem].Label;
                SetTransmitterDataFromSectorName(sectorName);

                autoCreationRepeatersOff = new Dictionary<int, PtResultI>();
                autoCreationRepeatersOn = new Dictionary<int, PtResultI>();
                SetupListAllOptionalRepeaters();
                autoCreationRepeatersOn = new Dictionary<int, PtResultI>();
                foreach (int mi in repeatersAllreadyOn)
                {
                    if (allOptionalRepeaters.TryGetValue(mi, out PtResultI click))
                    {
                        MeterPt rec = new MeterPt(click);
                        rec.meterID = this.GetRepeaterLabel(click);

                        repeatersToAddIntoStudyGuts.Add(rec);
                        autoCreationRepeatersOn[rec.meterIndex] = new PtResultI(rec);
                        if (autoCreationRepeatersOff.TryGetValue(rec.meterIndex, out PtResultI clicko))
                        {
                            autoCreationRepeatersOff.Remove(rec.meterIndex);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                MessageBox.Show("In RunRepeaterSetup: " + e.Message);
                wasProblem = true;
            }
            if (wasProblem)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Reads the current points, temp or main, and always writes the kept ones to the .tmp
        /// input, so afterwards the sector works from temp data.
        /// </summary>
        internal void RemoveAlreadyOnFromFile(int selItem, List<int> repeatersAllreadyOn)
        {
            string sname = txPoints[selItem].Label;
            bool ExistingIsOnTempPath;
            List<PtResult> existing = ModelParameters.getPtResultsFromFileForTx(sname, out ExistingIsOnTempPath);
            List<string> keep = new List<string>();
            foreach (PtResult pr in existing)
            {
                if (!repeatersAllreadyOn.Contains(pr.meterIndex))
                {
                    keep.Add(pr.WriteToCSV());
                }
            }
            string outputFile = SetupScalableMesh.GetResultFileForTXInput(sname) + @".tmp";
            File.WriteAllLines(outputFile, keep.ToArray());
        }

        /// <summary>
        /// Gives every slot a new repeaterStatus, marks base and bridge types from position 1 on,
        /// and flags the optional positions. repStats may be longer than pointList; the extra slots
        /// keep their new default values.
        /// </summary>
        internal void SetupRepStats(LargeScaleMeshControls scaleableMeshControl, repeaterStatus[] repStats, List<PtResultI> pointList, List<int> optionalRepeaterPosition)
        {
            int i;
            for (i = 0; i < repStats.Length; i++)
            {
                repStats[i] = new repeaterStatus();
            }


            int bridgeNo = scaleableMeshControl.theCapacityRouting.repeaterBridgeID;
            int baseNo = scaleableMeshControl.theCapacityRouting.repeaterBaseID;

            for (int i1 = 1; i1 < pointList.Count; i1++)
            {
                int spamNum = pointList[i1].meterTypeID;
                repStats[i1].isBase = spamNum == baseNo;
                repStats[i1].isBridge = spamNum == bridgeNo;
            }

            foreach (int pos in optionalRepeaterPosition)
            {
                repStats[pos].isOptional = true;
            }

        }
        /// <summary>
        /// Sets a priority for each optional base repeater: 1000 if it is needed for connectivity,
        /// plus load times parent count times 1000, plus a random draw from Next(99). With load 3,
        /// two parents, not needed and a draw of 17, the priority is 6017.
        /// </summary>
        internal void SetupRepStatsPostStudyPriorities(LargeScaleMeshControls scaleableMeshControl, repeaterStatus[] repStats, List<PtResultI> pointList, int seed)
        {
            int bridgeNo = scaleableMeshControl.theCapacityRouting.repeaterBridgeID;
            int baseNo = scaleableMeshControl.theCapacityRouting.repeaterBaseID;
            //called when we are creating the repeaters. 
            for (int i1 = 1; i1 < pointList.Count; i1++) //starts at 1 is OK
            {
                if (repStats[i1].isOptional && repStats[i1].isBase)
                {
                    // load is indexed by position in the combined engine, so pointList must be
                    // that engine's list.
                    int gotLoad = repeatersAndMetersQuickCalculation.load[i1];
                    int pcount = pointList[i1].parentNodes.Count;
                    int needed = (repStats[i1].neededForConnectivity) ? 1000 : 0;
                    repStats[i1].priority = needed + (gotLoad * pcount * 1000) + theThreadSafeRandom.Next(99);
                }
            }

        }

        /// <summary>
        /// Loads every sector's points into llpi, one list per tx index with an empty list at 0,
        /// and numbers them with Local_index from txPoints.Count upward. The tx indexes used as
        /// edge ids are below txPoints.Count, so the two ranges do not overlap. maxID is the next
        /// unused id; with four txPoints the first point gets 4.
        /// </summary>
        internal void ResetLLPI(out int maxID, out List<List<PtResultI>> llpi)
        {
            int CenterTM_Indexer = txPoints.Count;
            int Next_PRI_Indexer = CenterTM_Indexer;

            llpi = new List<List<PtResultI>>();

            llpi.Add(new List<PtResultI>()); // to start at 1 

            Projection CenterTMProjection = SetupCenterTMProjection();

            for (int i = 1; i < txPoints.Count; i++)
            {
                List<PtResultI> fromList = getListOfPts(ref Next_PRI_Indexer,
                                                     txPoints[i].Label, i, CenterTMProjection);
                llpi.Add(fromList);


            }
            maxID = Next_PRI_Indexer;
        }
        /// <summary>
        /// Looks up signals for calcList, builds a graph-analysis engine into pureMeterQCalc, and
        /// returns its edge keys without their weights.
        /// </summary>
        internal List<PairInt> SetUpEdgesForAnalysisApprox(int txIndex, out int maxID, int maxHop, List<PtResultI> calcList)
        {
            List<PairInt> theEdgeList = new List<PairInt>(); ;
            string sectorName = txPoints[txIndex].Label;
            InitTxLookups(txIndex, sectorName, calcList);
            pureMeterQCalc = new quickCalc(txPoints.Count, txIndex, calcList, model, propManQCH, scaleableMeshControl, this, true);
            pureMeterQCalc.RunForwardHoppingForGraphAnalysis(waitOwner, out maxID, maxHop);
            foreach (var item in pureMeterQCalc.graphEdges)
            {
                theEdgeList.Add(item.Key);
            }
            return theEdgeList;
        }

        /// <summary>
        /// Same setup, leaving the edges in pureMeterQCalc.graphEdges for the caller.
        /// </summary>
        internal void SetUpEdgesForLinkAnalysis(int txIndex, out int maxID, int maxHop, List<PtResultI> calcList)
        {
            List<PairInt> theEdgeList = new List<PairInt>(); ;
            string sectorName = txPoints[txIndex].Label;
            InitTxLookups(txIndex, sectorName, calcList);
            pureMeterQCalc = new quickCalc(txPoints.Count, txIndex, calcList, model, propManQCH, scaleableMeshControl, this, true);
            pureMeterQCalc.RunForwardHoppingForGraphAnalysis(waitOwner, out maxID, maxHop);
        }
        /// <summary>
        /// Variant for a given TransmitterData with a local engine, so pureMeterQCalc is left
        /// alone. Returns weighted edges and writes the path cache unless the run was cancelled or
        /// SkipCacheWrite is set.
        /// </summary>
        internal Dictionary<PairInt, float> SetUpEdgesForLinkAnalysisNEW(int txIndex, TransmitterData td, int maxHop, List<PtResultI> calcList, bool SkipCacheWrite)
        {

            int maxID;
            string sectorName = txPoints[txIndex].Label;
            InitTxLookupsStraight(td, txIndex, sectorName, calcList);
            quickCalc pureMeterQCalcx = new quickCalc(txPoints.Count, txIndex, calcList, model, propManQCH, scaleableMeshControl, this, true);
            pureMeterQCalcx.RunForwardHoppingForGraphAnalysis(waitOwner, out maxID, maxHop);
            if (!waitOwner.IsCancelled())
            {
                if (!SkipCacheWrite)
                {
                    Model.pathManager.WriteSingleCacheFiles(td);
                }
            }

            return pureMeterQCalcx.graphEdges;
        }
        /// <summary>
        /// Collects, in parallel per sector, links from every other transmitter to that sector's
        /// points, keyed by tx index and Local_index with the signal as weight, and merges them
        /// under a lock. When the cancellation token in parOpts fires, Parallel.For throws
        /// OperationCanceledException, and an empty result is returned with WasCancelled set.
        /// </summary>
        internal Dictionary<PairInt, float> GetTMEdges(List<List<PtResultI>> llpi, ParallelOptions parOpts, out bool WasCancelled)
        {  // note txid = 0 is not a TX
            Dictionary<PairInt, float> dictEdges = new Dictionary<PairInt, float>();
            var transmitters = model.GetTransmitters();

            Projection CenterTMProjection = SetupCenterTMProjection();
            List<PtResultI> txAsPRI = new List<PtResultI>
            {
                new PtResultI(new LatLongPt(0, 0), 0)
            };
            var Last = txPoints.Count;
            for (int i = 1; i < Last; i++)
            {
                PtResultI thePoint = new PtResultI(txPoints[i], i);
                txAsPRI.Add(thePoint);
            }
            SetupListFromProjection(txAsPRI, CenterTMProjection);

            try
            {

                Parallel.For(1, Last, parOpts, (txIndex) =>
                {
                    Dictionary<PairInt, float> theX = CollectTMEdges(txAsPRI, transmitters, model.scaleableMeshControl, txIndex, llpi[txIndex]);
                    lock (graphyObjectLock)
                    {
                        theX.ToList().ForEach(x => dictEdges[x.Key] = x.Value);

                        waitOwner.SetText(" TME collection set   " + theX.Count + " edges ");
                        waitOwner.IsCancelled();
                    }
                });
            }
            catch (OperationCanceledException)
            {
                WasCancelled = true;
                return new Dictionary<PairInt, float>();
            }
            WasCancelled = false;
            return dictEdges;
        }
        /// <summary>
        /// Sequential form that adds edges to theEdges; progress runs from 65 to 75 percent, so
        /// with four sectors sector 2 shows 70.
        /// </summary>
        internal void GetTMEdges(ref EdgeList theEdges, List<List<PtResultI>> llpi)
        {

            int Last = llpi.Count - 1;
            Projection CenterTMProjection = SetupCenterTMProjection();
            var transmitters = model.GetTransmitters();

            List<PtResultI> txAsPRI = new List<PtResultI>
            {
                new PtResultI(new LatLongPt(0, 0), 0)
            };
            for (int i = 1; i < txPoints.Count; i++)
            {
                PtResultI thePoint = new PtResultI(txPoints[i], i);
                txAsPRI.Add(thePoint);
            }
            SetupListFromProjection(txAsPRI, CenterTMProjection);

            for (int txIndex = 1; txIndex < txPoints.Count; txIndex++)
            {
                CollectTMEdges(ref theEdges, txAsPRI, transmitters, model.scaleableMeshControl, txIndex, llpi[txIndex]);
                if (waitOwner.IsCancelled())
                {
                    waitOwner.LoopCancel = true;
                    return;
                }
                int percent = 65 + (10 * txIndex / Last);
                waitOwner.SetProgressAndText(percent, "Getting edges from other tx for " + txIndex + " of " + Last);
            }

        }

        /// <summary>
        /// Builds the network-wide edge list in three phases. The first adds transmitter-to-point
        /// links for every sector, the second links among points of the same sector, and the third
        /// links between points of each pair of sectors i &lt; j. llpi receives each sector's
        /// numbered points and maxID the next unused id. Path caches are written as each phase
        /// proceeds, and a cancel returns the edges gathered so far.
        /// </summary>
        internal EdgeList SetUpEdgesForEntireAnalysis(out int maxID, out List<List<PtResultI>> llpi)
        {

            int apparent = txPoints.Count + 1;
            EdgeList elreturn = new EdgeList();

            int CenterTM_Indexer = txPoints.Count;
            int Next_PRI_Indexer = CenterTM_Indexer;

            llpi = new List<List<PtResultI>>();

            llpi.Add(new List<PtResultI>()); // to start at 1 

            Projection CenterTMProjection = SetupCenterTMProjection();
            LargeScaleMeshControls lsmcontrol = model.scaleableMeshControl;

            maxID = 0;

            List<PtResultI> txAsPRI = new List<PtResultI>();
            txAsPRI.Add(new PtResultI(new LatLongPt(0, 0), 0));

            var transmitters = model.GetTransmitters();
            for (int i = 1; i < txPoints.Count; i++)
            {
                PtResultI thePoint = new PtResultI(txPoints[i], i);
                txAsPRI.Add(thePoint);
            }
            SetupListFromProjection(txAsPRI, CenterTMProjection);


            for (int i = 1; i < txPoints.Count; i++)
            {
                if (waitOwner.IsCancelled())
                {
                    waitOwner.LoopCancel = true;
                    return elreturn;
                }
                int percent = 10 * i / apparent;
                waitOwner.SetProgress(percent);
                List<PtResultI> fromList = getListOfPts(ref Next_PRI_Indexer,
                                                     txPoints[i].Label, i, CenterTMProjection);
                llpi.Add(fromList);
                CollectTMEdges(txAsPRI, transmitters, lsmcontrol, ref elreturn, fromList);
            }
            for (int i = 1; i < transmitters.Count; i++)
            {
                Model.pathManager.WriteSingleCacheFiles(transmitters[i]);
            }
            int notgood = elreturn.Count;



            for (int i = 1; i < txPoints.Count; i++)
            {
                CollectSelfEdgesForMeters(lsmcontrol, ref elreturn, i, llpi[i]);
                Model.pathManager.WriteSingleCacheFiles(transmitters[i]);
                if (waitOwner.IsCancelled())
                {
                    waitOwner.LoopCancel = true;
                    return elreturn;
                }
                // apparent is one more than txPoints.Count; with txPoints.Count 5, sector 3 in
                // this phase shows 10 + 150 / 6 = 35 percent.
                int percent = 10 + (50 * i / apparent);
                waitOwner.SetProgress(percent);
            }

            int stillBad = elreturn.Count;
            for (int i = 1; i < CenterTM_Indexer; i++)
            {
                for (int j = i + 1; j < CenterTM_Indexer; j++)
                {
                    CollectEdgesForMeters(lsmcontrol, ref elreturn, i, llpi[i], j, llpi[j]);
                    Model.pathManager.WriteSingleCacheFiles(transmitters[i]);
                }
                if (waitOwner.IsCancelled())
                {
                    waitOwner.LoopCancel = true;
                    return elreturn;
                }
                int percent = 60 + (40 * i / apparent);
                waitOwner.SetProgress(percent);
            }
            int butSoNot = elreturn.Count;
            maxID = Next_PRI_Indexer;
            return elreturn;
        }

        /// <summary>
        /// Collects point-to-point links between sectors, in parallel per sector i. With useLimit,
        /// every other sector j is paired and each point keeps at most theIRLimit nearest passing
        /// links. Without it, only j &gt; i is visited, so each sector pair is handled once with no
        /// cap. Rows are merged under a lock and sector i's path cache is written; a cancel through
        /// parOpts returns an empty result.
        /// </summary>
        internal Dictionary<PairInt, float> setupEdgeforTransRouterLinking(List<List<PtResultI>> llpi, ParallelOptions parOpts, bool useLimit, int theIRLimit, out bool wasCancel)
        {  // note txid = 0 is not a TX
            Dictionary<PairInt, float> dictEdges = new Dictionary<PairInt, float>();
            var transmitters = model.GetTransmitters();
            int Last = txPoints.Count;

            try
            {
                Parallel.For(1, Last, parOpts, (i) =>
               {
                   Dictionary<PairInt, float> dictrows = new Dictionary<PairInt, float>();
                   int starter = useLimit ? 0 : (i + 1);
                   for (int j = starter; j < Last; j++)
                   {
                       Dictionary<PairInt, float> tmpDict = new Dictionary<PairInt, float>();
                       if (useLimit)
                       {
                           if (j != i)
                           {
                               tmpDict = CollectPairsForMeters(model.scaleableMeshControl, i, llpi[i], j, llpi[j], theIRLimit);
                           }
                       }
                       else
                       {
                           tmpDict = CollectPairsForMetersUnLimited(model.scaleableMeshControl, i, llpi[i], j, llpi[j]);
                       }
                       var X = tmpDict.ToList();
                       X.ForEach(x => dictrows[x.Key] = x.Value);

                   }
                   lock (graphzObjectLock)
                   {
                       var Z = dictrows.ToList();
                       Z.ForEach(x => dictEdges[x.Key] = x.Value);

                       waitOwner.SetText(" TransRouter tran = " + i + "  add " + dictrows.Count + " total " + dictEdges.Count);

                       Model.pathManager.WriteSingleCacheFiles(i);
                   }
               });
            }
            catch (OperationCanceledException)
            {
                wasCancel = true;
                return new Dictionary<PairInt, float>();
            }
            wasCancel = false;
            return dictEdges;
        }

        /// <summary>
        /// Projected coordinates are stored in kilometres, since the projection's axes are given in
        /// metres.
        /// </summary>
        public static void SetupListFromProjection(List<PtResultI> listPRI, Projection CenterTMProjection)
        {
            double x, y;

            foreach (PtResultI pri in listPRI)
            {
                CenterTMProjection.latDLngD2xy(pri.latitude, pri.longitude, out x, out y);

                pri.x = (float)(.001 * x);
                pri.y = (float)(.001 * y);
            }
        }
        /// <summary>
        /// Reads and sorts a sector's points, gives each the next Local_index, stores projected
        /// kilometre coordinates and flags base and bridge repeaters. nextIndex ends one past the
        /// last id used.
        /// </summary>
        private List<PtResultI> getListOfPts(ref int nextIndex, string label, int txIndex, Projection CenterTMProjection)
        {

            int hardcoded_repeaterBase = scaleableMeshControl.theCapacityRouting.repeaterBaseID;
            int hardcoded_repeaterBridge = scaleableMeshControl.theCapacityRouting.repeaterBridgeID;
            int rid = 0;
            List<PtResultI> listPts = new List<PtResultI>();

            List<PtResult> fromFile = ModelParameters.getPtResultsFromFileForTx(label, txIndex);
            fromFile.Sort();
            foreach (PtResult pr in fromFile)
            {
                PtResultI pri = new PtResultI(pr);
                pri.Local_index = nextIndex++;

                double x, y;

                CenterTMProjection.latDLngD2xy(pr.latitude, pr.longitude, out x, out y);
                pri.x = (float)(.001 * x);
                pri.y = (float)(.001 * y);
                pri.IsaRepeater = pri.meterTypeID == hardcoded_repeaterBase || pri.meterTypeID == hardcoded_repeaterBridge;
                if (pri.IsaRepeater)
                {
                    rid++;
                }
                listPts.Add(pri);
            }

            return listPts;
        }

        /// <summary>
        /// Maps ids to meter indexes for every sector's points, numbering from txPoints.Count + 1
        /// in sector order and in file order as read. A meter index found in two sectors maps to
        /// the later id.
        /// </summary>
        internal void makeEdgeDictionaries(out Dictionary<int, int> edgztoMI, out Dictionary<int, int> MItoEdgz)
        {
            edgztoMI = new Dictionary<int, int>();
            MItoEdgz = new Dictionary<int, int>();

            int Next_PRI_Indexer = txPoints.Count + 1;

            for (int i = 1; i < txPoints.Count; i++)
            {
                LatLongLabelPt thePoint = txPoints[i];
                List<PtResult> fromFile = ModelParameters.getPtResultsFromFileForTx(thePoint.Label, i);
                foreach (PtResult pr in fromFile)
                {
                    int ed = Next_PRI_Indexer++;
                    int mi = pr.meterIndex;

                    edgztoMI[ed] = mi;
                    MItoEdgz[mi] = ed;
                }
            }
        }
        /// <summary>
        /// Adds an edge from tx index k to each point's Local_index when the point is close enough
        /// to transmitter k and the propagation check passes; every transmitter, the point's own
        /// included, is tried. The cheap closeness test runs first, so the propagation call happens
        /// only for nearby pairs.
        /// </summary>
        internal void CollectTMEdges(List<PtResultI> txAsPRI,
                                      IReadOnlyList<TransmitterData> transmitters,
                                        LargeScaleMeshControls lsmcontrol,
                                             ref EdgeList edgez, List<PtResultI> pri)
        {
            ClosenessForTx tclengthcalc = new ClosenessForTx(lsmcontrol);

            {
                for (int j = 0; j < pri.Count; j++)
                {
                    PtResultI jj = pri[j];
                    for (int k = 1; k < transmitters.Count; k++)
                    {
                        bool closeEnough = tclengthcalc.IsCloseEnough(txAsPRI[k], jj);


                        if (closeEnough && (propManQCH.getMarginAndSignal(transmitters[k], jj, out double s)))
                        {
                            edgez.addEdge(k, jj.Local_index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same, but transmitter ExcludeTX is skipped, so a sector's points are linked only to
        /// other transmitters.
        /// </summary>
        internal void CollectTMEdges(ref EdgeList theEdges, List<PtResultI> txAsPRI,
                                      IReadOnlyList<TransmitterData> transmitters,
                                        LargeScaleMeshControls lsmcontrol, int ExcludeTX,
                                             List<PtResultI> pri)
        {
            ClosenessForTx tclengthcalc = new ClosenessForTx(lsmcontrol);

            for (int j = 0; j < pri.Count; j++)
            {
                PtResultI jj = pri[j];
                for (int k = 1; k < transmitters.Count; k++)
                {
                    if (k != ExcludeTX)
                    {
                        bool closeEnough = tclengthcalc.IsCloseEnough(txAsPRI[k], jj);

                        if (closeEnough && (propManQCH.getMarginAndSignal(transmitters[k], jj, out double s)))
                        {
                            theEdges.addEdge(k, jj.Local_index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dictionary form of the excluding variant, with the signal as each edge's weight.
        /// </summary>
        internal Dictionary<PairInt, float> CollectTMEdges(List<PtResultI> txAsPRI,
                                      IReadOnlyList<TransmitterData> transmitters,
                                        LargeScaleMeshControls lsmcontrol, int ExcludeTX,
                                             List<PtResultI> pri)
        {
            Dictionary<PairInt, float> ret = new Dictionary<PairInt, float>();
            ClosenessForTx tclengthcalc = new ClosenessForTx(lsmcontrol);

            for (int j = 0; j < pri.Count; j++)
            {
                PtResultI jj = pri[j];
                for (int k = 1; k < transmitters.Count; k++)
                {
                    if (k != ExcludeTX)
                    {
                        bool closeEnough = tclengthcalc.IsCloseEnough(txAsPRI[k], jj);

                        if (closeEnough && (propManQCH.getMarginAndSignal(transmitters[k], jj, out double s)))
                        {
                            PairInt pai = new PairInt(k, jj.Local_index);
                            ret.Add(pai, (float)s);
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Tests each unordered pair of a sector's points once, with k &lt; j, so n points take
        /// n(n-1)/2 tests, 6 for four points. Close pairs that pass the propagation check for this
        /// sector become edges.
        /// </summary>
        internal void CollectSelfEdgesForMeters(LargeScaleMeshControls lsmcontrol,
                                                ref EdgeList edgez, int txIndex,
                                                     List<PtResultI> pri)
        {
            ClosenessForRepeatersMeters tclengthcalc = new ClosenessForRepeatersMeters(lsmcontrol);
            int count = 0;
            int testcount = 0;
            int cs = results.Count;
            for (int j = 0; j < pri.Count; j++)
            {
                PtResultI jj = pri[j];
                for (int k = 0; k < j; k++)
                {
                    PtResultI kk = pri[k];

                    testcount++;
                    if (tclengthcalc.IsCloseEnough(jj, kk) &&
                                    (propManQCH.getMarginAndSignal(jj, kk, out double myMargin, txIndex)))
                    {

                        count++;

                        edgez.addEdge(jj.Local_index, kk.Local_index);
                    }
                }
            }
        }
        /// <summary>
        /// Tests every point of sector Ti against every point of Tj, running the propagation check
        /// for the sector of whichever point has the lower Local_index. A point with id 12 from
        /// sector 2 and one with id 40 from sector 5 use sector 2.
        /// </summary>
        internal void CollectEdgesForMeters(LargeScaleMeshControls lsmcontrol,
                                            ref EdgeList edgez, int Ti,
                                                List<PtResultI> metersFromFileI, int Tj,
                                                    List<PtResultI> metersFromFileJ)
        {
            ClosenessForRepeatersMeters tclengthcalc = new ClosenessForRepeatersMeters(lsmcontrol);
            int cs = results.Count;
            foreach (PtResultI ii in metersFromFileI)
            {
                foreach (PtResultI jj in metersFromFileJ)
                {
                    if (tclengthcalc.IsCloseEnough(ii, jj))
                    {
                        int txchoice = (ii.Local_index < jj.Local_index) ? Ti : Tj;
                        if (propManQCH.getMarginAndSignal(ii, jj, out double myMargin, txchoice)) //could be out of order easily
                        {

                            edgez.addEdge(ii.Local_index, jj.Local_index);

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same pairing, with the check using the meter-side path cache.
        /// </summary>
        internal void CollectPairsForMeters(ref EdgeList theEdgeList, LargeScaleMeshControls lsmcontrol,
                                            int Ti,
                                                List<PtResultI> metersFromFileI, int Tj,
                                                    List<PtResultI> metersFromFileJ)
        {
            ClosenessForRepeatersMeters tclengthcalc = new ClosenessForRepeatersMeters(lsmcontrol);
            int cs = results.Count;
            foreach (PtResultI ii in metersFromFileI)
            {
                foreach (PtResultI jj in metersFromFileJ)
                {
                    if (tclengthcalc.IsCloseEnough(ii, jj))
                    {
                        int txchoice = (ii.Local_index < jj.Local_index) ? Ti : Tj;
                        if (propManQCH.getMarginAndSignal(ii, jj, out double myMargin, txchoice, Pathlossmanager.cacheType.METER_SIDE)) //could be out of order easily
                        {
                            theEdgeList.addEdge(ii.Local_index, jj.Local_index);

                        }
                    }
                }
            }
        }
        /// <summary>
        /// For each point of Ti, sorts the close points of Tj nearest first and keeps the first
        /// theIRLimit that pass the propagation check. With a limit of 2 and five close points of
        /// which the first fails, the second and third are kept and the rest are not tested. The
        /// counter is checked only after a success, so a limit of 0 or less still keeps one link.
        /// </summary>
        internal Dictionary<PairInt, float> CollectPairsForMeters(LargeScaleMeshControls lsmcontrol,
                                            int Ti,
                                                List<PtResultI> metersFromFileI, int Tj,
                                                    List<PtResultI> metersFromFileJ, int theIRLimit)
        {
            Dictionary<PairInt, float> ret = new Dictionary<PairInt, float>();
            ClosenessForRepeatersMeters tclengthcalc = new ClosenessForRepeatersMeters(lsmcontrol);
            int cs = results.Count;
            foreach (PtResultI ii in metersFromFileI)
            {
                List<PointDistSort> close_by = new List<PointDistSort>();
                foreach (PtResultI jj in metersFromFileJ)
                {
                    if (tclengthcalc.IsCloseEnough(ii, jj, out double distance))
                    {
                        close_by.Add(new PointDistSort(jj, distance));
                    }
                }
                PointDistSort.SortForClosest(close_by);
                int got = 0;
                foreach (PointDistSort pr in close_by)
                {
                    PtResultI jj = pr.thePt;
                    int txchoice = (ii.Local_index < jj.Local_index) ? Ti : Tj;
                    if (propManQCH.getMarginAndSignal(ii, jj, out double myMargin, txchoice, Pathlossmanager.cacheType.METER_SIDE)) //could be out of order easily
                    {
                        PairInt pai = new PairInt(ii.Local_index, jj.Local_index);
                        ret.Add(pai, (float)myMargin);
                        if (++got >= theIRLimit)
                        {
                            break;
                        }

                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Uncapped form: every close pair that passes is kept, weighted by its margin.
        /// </summary>
        internal Dictionary<PairInt, float> CollectPairsForMetersUnLimited(LargeScaleMeshControls lsmcontrol,
                                            int Ti,
                                                List<PtResultI> metersFromFileI, int Tj,
                                                    List<PtResultI> metersFromFileJ)
        {
            Dictionary<PairInt, float> ret = new Dictionary<PairInt, float>();
            ClosenessForRepeatersMeters tclengthcalc = new ClosenessForRepeatersMeters(lsmcontrol);
            int cs = results.Count;
            foreach (PtResultI ii in metersFromFileI)
            {
                foreach (PtResultI jj in metersFromFileJ)
                {
                    if (tclengthcalc.IsCloseEnough(ii, jj))
                    {
                        int txchoice = (ii.Local_index < jj.Local_index) ? Ti : Tj;
                        if (propManQCH.getMarginAndSignal(ii, jj, out double myMargin, txchoice, Pathlossmanager.cacheType.METER_SIDE)) //could be out of order easily
                        {
                            PairInt pai = new PairInt(ii.Local_index, jj.Local_index);
                            ret.Add(pai, (float)myMargin);

                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Centres the projection on the mean latitude and longitude of the transmitters from
        /// position 1 on. With only position 0 present the count is 0, and the division gives NaN.
        /// </summary>
        internal allatia.geoMap.Projection SetupCenterTMProjection()
        {
            double centerTMLat = 0;
            double centerTMLong = 0;
            double pointCount = txPoints.Count - 1;
            for (int i = 1; i < txPoints.Count; i++)
            {
                centerTMLat += txPoints[i].latitude;
                centerTMLong += txPoints[i].longitude;
            }
            double originLng = centerTMLong / pointCount;
            double originLat = centerTMLat / pointCount;

            Projection TransverseMercatorProj = getTransverseMercatorProjection(
               originLng, originLat);

            return TransverseMercatorProj;
        }


        /// <summary>
        /// Builds the projection from the axes, scale factor and origin shown, in the angle unit
        /// given to the constructor; callers pass the longitude first.
        /// </summary>
        internal static Projection getTransverseMercatorProjection(
                double originLngAng, double originLatAng)
        {
            double semiMajorAxis_m = 6378137.0;  //WGS 84
            double semiMinorAxis_m = Spheroid.WGS84_MinorRadius_m;
            //These are set for a simple TM projection - NOT for UTM
            double falseEasting = 0.0;
            double falseNorthing = 0.0;
            double scaleFactor = 0.9996;

            allatia.geoMap.projections.TransverseMercator TransverseMercatorProj =
                new allatia.geoMap.projections.TransverseMercator(semiMajorAxis_m, semiMinorAxis_m,
                scaleFactor, allatia.math.AngleUnitType.RAD_ANG,
                originLngAng, originLatAng, falseEasting, falseNorthing);
            return TransverseMercatorProj;
        }
        /// <summary>
        /// Static, so the flag update in SetResultsToAll is serialized across all instances.
        /// </summary>
        private static readonly object bummerLock = new object();
    }
}
