using System.ComponentModel;

namespace ALLATIA.WinUtil
{
    /// <summary>
    /// The worker thread behind WaitDlg and the long-running dialogs.
    /// </summary>
    public class BackgroundThread : BackgroundWorker
    {
    }
}
