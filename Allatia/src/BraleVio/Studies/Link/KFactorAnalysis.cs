/*
 * Sweeps the propagation K factor over a fixed grid for one link, computes the received signal
 * level at each value, and writes the K and level pairs to KFactor.txt in the cache directory.
 * Calculate opens a wait dialog that runs CalculateThread. When diversity applies, CalculateThread
 * runs a second pass with the receive antenna lowered by the diversity spacing. Each sample goes
 * through CalculateSingleK, which puts the K factor into the transmit site's shared propagation
 * model, reinitializes the Fortran models, runs the path loss and then restores the managed K. A
 * coarse pass is followed by denser sampling around deep fades.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace BraleVio.Studies.Link
{
    class KFactorAnalysis
    {
        private ALLATIA.Core.Link.LinkInfo _LinkInfo = null;
        private string _TxRxLinkFileName = "";
        private ALLATIA.Core.Link.Group.LinkGroups _LinkGroups = null;
        private ALLATIA.Core.Link.LinkReliabilityInfos _LinkReliabilityInfos = null;
        private ALLATIA.Core.Studies.Fortran.Global.CommonBlocksInfo _CommonBlocksInfo = null;
        /// <summary>
        /// Set only while Calculate's dialog is open. CalculateThread updates its progress bar
        /// without a null check, so it must run under Calculate.
        /// </summary>
        private ALLATIA.WinUtil.WaitDlg _BusyDlg = null;
        /// <summary>
        /// This list is replaced by the one passed to the constructor.
        /// </summary>
        private ALLATIA.Core.SystemInfo.OFDMInfoVectorLTE _LteAmodList = new ALLATIA.Core.SystemInfo.OFDMInfoVectorLTE();

        public KFactorAnalysis(ALLATIA.Core.Link.LinkInfo linkInfo, string txrxLinkName, ALLATIA.Core.Link.Group.LinkGroups linkGroups, ALLATIA.Core.Link.LinkReliabilityInfos linkReliabilityInfos, ALLATIA.Core.Studies.Fortran.Global.CommonBlocksInfo commonBlocksInfo, ALLATIA.Core.SystemInfo.OFDMInfoVectorLTE lteAmodList)
        {
            _LinkInfo = linkInfo;
            _TxRxLinkFileName = txrxLinkName;
            _LinkGroups = linkGroups;
            _LinkReliabilityInfos = linkReliabilityInfos;
            _CommonBlocksInfo = commonBlocksInfo;
            _LteAmodList = lteAmodList;
        }

        /// <summary>
        /// The transmit side is First when the link is forward focused, otherwise Second. GetRxSite
        /// returns the other end, so the two always pick opposite sites.
        /// </summary>
        private ALLATIA.Core.Link.LinkSiteInfo GetTxSite(ALLATIA.Core.Link.LinkInfo link_info)
        {
            if (link_info.IsForwardFocused())
                return link_info.First;
            else return link_info.Second;
        }

        private ALLATIA.Core.Link.LinkSiteInfo GetRxSite(ALLATIA.Core.Link.LinkInfo link_info)
        {
            if (link_info.IsForwardFocused())
                return link_info.Second;
            else return link_info.First;
        }

        /// <summary>
        /// Maps a grid index to a K factor that grows slightly faster than linearly. For example,
        /// n=1 gives 0.02*1.023 ≈ 0.0205, and n=4 gives 0.08*1.023^4 ≈ 0.0876.
        /// </summary>
        private double KFactorForN(int n)
        {
            return (n * 0.02d) * Math.Pow(1.023d, n);
        }

        /// <summary>
        /// Returns the received signal level for one K value. The prop model is shared through
        /// _CommonBlocksInfo, so the Fortran models are reinitialized after the change. If path
        /// loss fails, the old K is put back and reinitialized before the exception is rethrown. On
        /// success only the managed K is restored, and the Fortran models stay initialized with
        /// kval.
        /// </summary>
        private double CalculateSingleK(double kval, int diversity)
        {
            int prop_group = (int)GetTxSite(_LinkInfo).PropagationGroup;

            ALLATIA.Core.PropModel.PropModels propModels = _CommonBlocksInfo.PropModels;
            ALLATIA.Core.PropModel.PropModel propModel = propModels.GetOneBasedPropModel(prop_group);
            double save_kfactor = propModel.KFactor;
            propModel.KFactor = kval;

            ALLATIA.Core.Studies.Fortran.PropModel.F_InitPropModels(propModels, _CommonBlocksInfo.BuildingDbInfo, _CommonBlocksInfo.GcvrDbInfo);

            ALLATIA.Core.Link.PathLossInfo pathLossInfo = new ALLATIA.Core.Link.PathLossInfo();
            ALLATIA.Core.Link.LinkInfoList linkInfoList = new ALLATIA.Core.Link.LinkInfoList();
            linkInfoList.Add(_LinkInfo);
            ALLATIA.Core.RFGroupsContainer linkGroups = new ALLATIA.Core.RFGroupsContainer();
            // The path loss routine receives the link groups under the key LINKS.
            linkGroups.Add("LINKS", _LinkGroups);
            try
            {
                LinkStudyUtils.ExternalPathLossToPoint(linkInfoList, _CommonBlocksInfo, linkGroups, pathLossInfo, _LteAmodList, false);
            }
            catch
            {
                propModel.KFactor = save_kfactor;
                ALLATIA.Core.Studies.Fortran.PropModel.F_InitPropModels(propModels, _CommonBlocksInfo.BuildingDbInfo, _CommonBlocksInfo.GcvrDbInfo);
                throw;
            }

            string title = "Calculating Link for Fade Analysis";
            if (diversity == 1)
                title = "Calculating Link for Fade Analysis with Diversity";

            if (_BusyDlg != null)
            {
                _BusyDlg.updateFirstLabel(title);
                _BusyDlg.updateSecondLabel("K Factor: " + kval.ToString("F3"));
            }

            propModel.KFactor = save_kfactor;
            return pathLossInfo.RxSignalLevel;
        }

        public void CalculateThread(object obj)
        {
            string kfile = ALLATIA.Util.DataPath.GetCacheDir() + "KFactor.txt";
            StringBuilder strbuilder = new StringBuilder();
            // The copy is used only to read the original K factor; CalculateSingleK edits the
            // shared models, not this copy.
            ALLATIA.Core.PropModel.PropModels propModels = new ALLATIA.Core.PropModel.PropModels(_CommonBlocksInfo.PropModels);
            int prop_group = (int)GetTxSite(_LinkInfo).PropagationGroup;
            ALLATIA.Core.PropModel.PropModel propModel = propModels.GetOneBasedPropModel(prop_group);
            ALLATIA.Core.Link.LinkReceiverInfo linkReceiverInfo = GetRxSite(_LinkInfo).LinkReceiverInfo;
            double diversity_spacing = linkReceiverInfo.DiversitySpacing;
            double save_antenna_center_height = GetRxSite(_LinkInfo).RXLinkAntennaInfo.AntennaHeight;
            double save_kfactor = propModel.KFactor;
            // Diversity is 1 only when the spacing is nonzero and the type is not unprotected. It
            // decides whether a second, lowered-antenna pass runs.
            int diversity = (diversity_spacing == 0) ? 0 : 1;
            if (linkReceiverInfo.DiversityType == "unprotected")
                diversity = 0;
            try
            {
            for (int d = 0; d <= diversity; d++)
            {
                if (d == 1)
                {
                    // Read again just before lowering, so the finally block restores the height
                    // the antenna had before this pass.
                    save_antenna_center_height = GetRxSite(_LinkInfo).RXLinkAntennaInfo.AntennaHeight;
                    GetRxSite(_LinkInfo).RXLinkAntennaInfo.AntennaHeight -= diversity_spacing;
                }

                double[] val = new double[50];
                for (int n = 0; n < 50; n++)
                    val[n] = 0;

                // The coarse pass samples n=1 and then n=4, 11, 18, 25, 32, 39 and 46, keeping the
                // strongest level as maxval.
                int step = 7;
                double kloval = KFactorForN(1);
                val[1] = CalculateSingleK(kloval, d);
                double maxval = val[1];
                for (int n = 4; n < 49; n += step)
                {
                    // This works out to n, so the progress bar shows the grid index. The
                    // refinement loop shows n+50.
                    int v1 = (n * (diversity + 1)) / (diversity + 1);
                    _BusyDlg.updateProgressBar(v1);
                    double kval = KFactorForN(n);
                    double lev = CalculateSingleK(kval, d);
                    val[n] = lev;
                    if (lev > maxval) maxval = lev;
                }
                for (int n = 4; n < 49; n += step)
                {
                    int v1 = ((n + 50) * (diversity + 1)) / (diversity + 1);
                    _BusyDlg.updateProgressBar(v1);
                    // A coarse sample more than 10 dB below the peak gets neighbours at n±2. Where
                    // those are more than 15 dB down, it also gets n±1 and n±3. With n=46 the
                    // highest index reached is 49, the last array slot.
                    if (val[n] < maxval - 10)
                    {
                        val[n - 2] = CalculateSingleK(KFactorForN(n - 2), d);
                        if (val[n - 2] < maxval - 15)
                        {
                            val[n - 1] = CalculateSingleK(KFactorForN(n - 1), d);
                            val[n - 3] = CalculateSingleK(KFactorForN(n - 3), d);
                        }
                        val[n + 2] = CalculateSingleK(KFactorForN(n + 2), d);
                        if (val[n + 2] < maxval - 15)
                        {
                            val[n + 1] = CalculateSingleK(KFactorForN(n + 1), d);
                            val[n + 3] = CalculateSingleK(KFactorForN(n + 3), d);
                        }
                    }
                }
                // Zero marks an index that was never sampled, so only nonzero entries are counted
                // and written.
                int num_vals = 0;
                for (int n = 1; n < 50; n++)
                {
                    if (val[n] != 0)
                        num_vals++;
                }
                // The header with the count and link name is written only before the first pass. A
                // diversity pass appends its pairs directly after the first pass's pairs.
                if (d == 0)
                    strbuilder.AppendLine(num_vals + ", " + _TxRxLinkFileName);
                for (int n = 1; n < 50; n++)
                {
                    if (val[n] != 0)
                        strbuilder.AppendLine(KFactorForN(n) + " , " + val[n]);
                }
            }
            // The file is written only after all passes succeed, so a failure leaves any earlier
            // file unchanged.
            System.IO.File.WriteAllText(kfile, strbuilder.ToString());
            }
            finally
            {
            // The antenna height is restored after both passes or on failure, because the second pass
            // relies on the lowered height.
            if (diversity == 1)
            {
                GetRxSite(_LinkInfo).RXLinkAntennaInfo.AntennaHeight = save_antenna_center_height;
            }
            }
            // One more run with the original K reinitializes the Fortran models with it, because
            // CalculateSingleK restores only the managed value on success.
            CalculateSingleK(save_kfactor, 0);
        }

        /// <summary>
        /// Runs CalculateThread inside a modal wait dialog, passing this object as its argument. An
        /// exception caught here is shown in an error box, and the dialog is closed and cleared.
        /// </summary>
        public void Calculate()
        {
            try
            {
                _BusyDlg = new ALLATIA.WinUtil.WaitDlg(false, true, new ALLATIA.WinUtil.WaitDlg.DoWorkDelegate(CalculateThread), this);
                 _BusyDlg.ShowDialog();
                _BusyDlg.Close();
                _BusyDlg = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (_BusyDlg != null)
                {
                    _BusyDlg.Close();
                    _BusyDlg = null;
                }
            }
        }

    }
}
