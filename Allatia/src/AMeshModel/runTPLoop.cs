/*
 * Runs a batch of router studies in parallel and reports progress, cancellation and failures
 * through a shared TaskProgress control. RunWithFinish gives each study its own TaskOwner and
 * passes RunaSelected to RunMT. RunMT starts a background task that runs Parallel.For over the
 * study list. For each study, RunaSelected follows the branch for the chosen RunMode, writes cache
 * files and stores the resulting sector report on that RouterStudy. When every iteration has ended
 * or been cancelled, the background task sets the final status text and calls the finish delegate.
 */
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;
using ALLATIA.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace AMeshModel
{
    class runTPLoop
    {
        /// <summary>
        /// Set only when the run ends with no faulted study but with cancellation requested.
        /// </summary>
        bool isCanceled = false;
        public bool IsCanceled { get { return isCanceled; } }

        bool runResult = true;

        internal List<RouterStudy> rStudy;
        internal quickCalcHolder qch;
        internal RunMode taskType;
        internal List<ALLATIA.Geo.LatLng.LatLongLabelPt> routerLists;

        private TaskProgress theProgressControl;

        public runTPLoop(TaskProgress _progress, quickCalcHolder _qch, RunMode _TaskType, List<RouterStudy> listRS)
        {
            theProgressControl = _progress;

            routerLists = _qch.Model.GetTransmittersAsLatLongLabelPts();
            qch = _qch;

            taskType = _TaskType;
            // A copy of the list, so later changes to the caller's list do not change which
            // studies run.
            rStudy = new List<RouterStudy>(listRS);



        }

        internal delegate void RunDelegate(int oneBasedIndex);
        internal delegate void FinishRunDelegate(runTPLoop runTP,object formObj);
        /// <summary>
        /// RunMT only starts a background task, so this returns before any study has finished;
        /// results arrive through fin.
        /// </summary>
        internal bool RunWithFinish(FinishRunDelegate fin, object formObj)
        {
            profilePropagation.StartStat();
            

            for (int i = 0; i < rStudy.Count; i++)
            {
                // RunaSelected checks these owners to skip or stop a study once the user cancels.
                rStudy[i].qch.waitOwner = new TaskOwner(theProgressControl, true);
            }

            RunMT(RunaSelected, rStudy.Count,fin,formObj);

            

            return runResult;

        }

        /// <summary>
        /// An index past the end gives a placeholder report labelled "failed" instead of throwing.
        /// </summary>
        internal quickSectorReport getQuickSectorReport(int i)
        {
            if (i < rStudy.Count)
            {
                return rStudy[i].theQuickSectorReport;
            }
            return new quickSectorReport(i, "failed");
        }

        /// <summary>
        /// listIndex is the position in rStudy, while i is the study's own id, which is used for
        /// txPoints and the study calls.
        /// </summary>
        internal void RunaSelected(int listIndex)
        {
            RouterStudy oneRouterStudy = rStudy[listIndex];

            quickCalcHolder oneQch = oneRouterStudy.qch;

            int i = oneRouterStudy.id;

            oneRouterStudy.runMode = taskType;

            // A study cancelled before it starts keeps its existing report.
            if (oneQch.waitOwner.IsCancelled())
            {
                return;
            }

            oneQch.summaryText = "";
            // Only the Initial mode gathers detached points without acting on them.
            oneQch.theDetachedResultPts.InGatherOnly = taskType == RunMode.Initial;

            if (taskType == RunMode.Initial)
            {
                bool canSkipRunInitTest=oneQch.CanSkipRunInitialStudyTest(i);

                if (!canSkipRunInitTest )
                {
                    oneQch.RunInitialStudy(i,false, false);
                }

                

                //  Key use of variables.
                oneRouterStudy.detachedPts = oneQch.theDetachedResultPts.GetInnerDict();

                // For Initial mode, this return skips both the cache write and the report step
                // below.
                if (oneQch.Model.pathManager == null)
                {
                    //this doesn't happen yet.
                    return;
                }


            }
            else if (taskType == RunMode.AddIsolated)  //add isolated
            {
                //  need a temporary bounds bigger than the overall study.
                LatLngBounds fivedb = oneRouterStudy.latLongBnds.ExpandBoundsByFraction(1.4);

                //  theQch as the takenBag of this plan, with the coordinate system of this study, not the master.
                oneQch.theDetachedResultPts.SetInsideSetFromExternal(qch.theDetachedResultPts, fivedb);

                // The detached-point set must be filled from the master qch before the isolated
                // input is set up and the study runs.
                oneQch.SetupInputIsolated(i, true);

                oneQch.RunInitialStudy(i, true, false);

            }
            else if (taskType == RunMode.AddBridgeReps)
            {
                oneQch.RunInitialStudyWithBridgeReps(oneRouterStudy);
            }
            else if(taskType == RunMode.AddBaseReps)
            {
                oneQch.RunInitialStudyWithBaseReps(oneRouterStudy);
            }

            // If no transmitter is set yet, it is looked up from the sector name in the
            // calculation's report.
            if (oneQch.theTransmitterData == null && oneQch.pureMeterQCalc != null && oneQch.pureMeterQCalc.QSectorReport!=null)
            {
                //  find txName in tranmitterData for the incoming sectorname.
                string sectorName = oneQch.pureMeterQCalc.QSectorReport.sectorName;
                oneQch.SetTransmitterDataFromSectorName(sectorName);
            }

            //  cache result path array - have to compute outputfile name from tx label.
            if (oneQch.theTransmitterData != null)
            {
                // Cache files are keyed by the study id, not by listIndex.
                oneQch.Model.pathManager.WriteSingleCacheFiles(oneRouterStudy.id);
                
            }

            if (!oneQch.waitOwner.IsCancelled())
            {
                if (oneQch.pureMeterQCalc != null)
                {
                    // The live calculation's report is used first; otherwise the report is read
                    // from "<tx output base>.qsr.csv", and if that load fails the report set in
                    // the constructor stays.
                    oneRouterStudy.theQuickSectorReport = oneQch.pureMeterQCalc.QSectorReport;
                }
                else
                {
                    quickSectorReport rr;
                    string label = qch.txPoints[i].Label;
                    string txOutputBase = SetupScalableMesh.GetResultFileForTXOutput(label);
                    string qsrOutputFile = txOutputBase + ".qsr.csv";
                    if (quickSectorReport.LoadFromCSV(qsrOutputFile, out rr))
                    {
                        oneRouterStudy.theQuickSectorReport = rr;
                    }

                }

                // Only possible when a live calculation exists, because the radius comes from it.
                if (oneQch.CalculateMaxRadius && oneQch.pureMeterQCalc != null)
                {
                        oneRouterStudy.theQuickSectorReport.maxRadiusKM = oneQch.pureMeterQCalc.getMaxRadiusKM();
                }
            }

        }

        /// <summary>
        /// Multi-thread Framework to Run Plans in List<string> with return to single thread via Finish(RunResult).
        /// Will take Result output.
        /// </summary>
        /// <param name="runOne"></param>
        /// <param name="numPlans"></param>
        /// <param name="finishRunDelegate"></param>
        /// <param name="viewObj"></param>
        internal void RunMT(RunDelegate runOne, int numPlans, FinishRunDelegate finishRunDelegate, object viewObj)
        {
            // Reset so a second run on this object does not inherit the last cancel state.
            isCanceled = false;
            var tokenSource = new System.Threading.CancellationTokenSource();
            var token = tokenSource.Token;

            theProgressControl.SetTokenSource(tokenSource);

            System.Threading.Tasks.ParallelOptions parOpts = new System.Threading.Tasks.ParallelOptions();
            parOpts.CancellationToken = token;

            // Thread count comes from a fixed setting unless the processor count is chosen.
            int numThreads = AdvancedMesh.numberOfThreads;
            if (AdvancedMesh.useProcessorCount)
            {
                numThreads = Environment.ProcessorCount;
            }
            parOpts.MaxDegreeOfParallelism = numThreads;

            theProgressControl.SetText("Starting " + numPlans.ToString() + " studies.");
            theProgressControl.EnableCancel(true);
            int numberTaskCompleted = 0;

            // One slot per study; each iteration writes only its own index j.
            bool[] faultedArray = new bool[numPlans];
            string exceptionMessage = "";

            // On an exception, the study is marked as faulted, its message is kept if none has
            // been kept yet, and the token is cancelled so Parallel.For starts no new studies.
            Action<int> individualAction = delegate(int j)
            {
                try
                {
                    runOne(j);
                    
                }
                catch (Exception e)
                {
                    faultedArray[j] = true;
                    if (exceptionMessage == "")
                    {
                        exceptionMessage = e.Message;
                    }
                    tokenSource.Cancel();
                    return;
                }

                // Once cancellation is requested, studies that finish later are not counted in the
                // progress.
                if (tokenSource.IsCancellationRequested) return;


                {
                	// Interlocked because iterations run at the same time; for example, completing
                	// 3 of 8 gives (int)37.5 = 37 percent.
                	int completed = System.Threading.Interlocked.Increment(ref numberTaskCompleted);
                	
                	int progpercent = (int)(100.0 * (float)completed / (float)numPlans);
                    theProgressControl.SetProgress(progpercent);
                    theProgressControl.SetText("Completed " + completed.ToString() + " studies.");

                }
            };

            //  Idea here was to run it off the ui thread.  But it either hung or got slower. 
            //  Perhaps it's the ALLATIA resource files.
            
            Action runSelect = delegate()
            {
                try
                {
                    try
                    {
                        // Cancelling the token makes Parallel.For throw
                        // OperationCanceledException; it is swallowed so the summary below still
                        // runs.
                        System.Threading.Tasks.Parallel.For(0, numPlans, parOpts, individualAction);
                    }
                    catch (OperationCanceledException)
                    {
                    }

                    int numFaulted = 0;
                    foreach (bool faulted in faultedArray)
                    {
                        if (faulted) numFaulted++;
                    }
                    // isCanceled is set only when no study faulted; when any study faults, the
                    // count and the first message are shown instead.
                    if (numFaulted == 0)
                    {
                        if (tokenSource.IsCancellationRequested)
                        {
                            isCanceled = true;
                            theProgressControl.SetText("Operation cancelled.");
                        }
                        else
                        {
                            theProgressControl.SetText("All studies completed: " + numPlans);
                        }
                    }
                    else
                    {
                        string exMessage = (numFaulted.ToString()) + " studies failed.";
                        theProgressControl.SetText(exMessage);

                        MessageBox.Show(exMessage + "\n\nMessage: " + exceptionMessage);

                    }
                    theProgressControl.ResetAfterDelay(1300);
                    theProgressControl.EnableCancel(false);

                    // Reached only if every step above succeeded; the outer catch swallows any
                    // exception, which would also skip this call.
                    finishRunDelegate(this, viewObj);
                }
                catch (Exception)
                {
                }


            };

            // Starts runSelect and returns at once, without waiting for the studies.
            Task.Factory.StartNew(runSelect);

        }

    }

}
