/*
 * Shows a modal wait dialog while a worker thread runs, polling the core study library every half
 * second for progress and status text. startWaitDialog builds the dialog with UpdateWaitDlgThread
 * as its work delegate and passes the run thread along. The poller updates the bar and labels and
 * raises the library's abort flag on cancel. _WaitDlgProgress is shared by both methods and
 * cleared once ShowDialog returns.
 */
using System.Windows.Forms;
using ALLATIA.WinUtil;
using System.Threading;

namespace BraleVio.Studies.Link
{
public class PathLossToPtWaitDlg
{
    WaitDlg _WaitDlgProgress;

    public void startWaitDialog(System.Threading.Thread runThread)
    {
        _WaitDlgProgress = new WaitDlg(true, true, new WaitDlg.DoWorkDelegate(UpdateWaitDlgThread), runThread);
        _WaitDlgProgress.ShowDialog();
        _WaitDlgProgress = null;
    }

    public void UpdateWaitDlgThread(object theObject)
    {

        Thread MyThread = theObject as Thread;
        // A non-Thread argument ends polling at once, so the dialog gets no updates.
        if (MyThread == null)
            return;
        while (MyThread.IsAlive)
        {
            // Each pass waits first, so the first status read comes half a second after start.
            Thread.Sleep(500);
            double dRetProg = 0;
            bool bFinished = false;
            System.Text.StringBuilder tszType = new System.Text.StringBuilder(9);
            System.Text.StringBuilder tszErrMsg = new System.Text.StringBuilder(256 + 1);
            System.Text.StringBuilder tszWhat = new System.Text.StringBuilder(50 + 1);
            System.Text.StringBuilder tszAxis1Msg = new System.Text.StringBuilder(50 + 1);
            System.Text.StringBuilder tszAxis2Msg = new System.Text.StringBuilder(50 + 1);
            ALLATIA.Core.Studies.Fortran.Global.GetStatus(out dRetProg, tszType, tszWhat, tszAxis1Msg, tszAxis2Msg, out bFinished, tszErrMsg);
            
            // Progress is truncated, so 42.9 shows as 42.
            _WaitDlgProgress.updateProgressBar((int)dRetProg);
            // The separator appears only when the type text is non-empty, so type "A" and what "B"
            // give "A: B".
            string tmpMsg = tszType.ToString() + (tszType.ToString().Length > 0 ? ": " : "") + tszWhat;
            _WaitDlgProgress.updateFirstLabel(tmpMsg);
            _WaitDlgProgress.updateSecondLabel(tszAxis1Msg + ": " + tszAxis2Msg);
            
            // Cancelling does not end the loop; polling continues until the worker thread stops.
            if (_WaitDlgProgress.IsCancelled)
                ALLATIA.Core.Studies.Fortran.Global.SetAbortFlag();
            
        }  //while (MyThread.IsAlive)
    }
}
}
