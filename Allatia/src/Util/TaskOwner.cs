using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ALLATIA.WinUtil;

namespace ALLATIA.Util
{
    /// <summary>
    /// Runs work on a worker thread while a progress display (the TaskProgress control given, or
    /// a modal WaitDlg) shows its text and progress and offers Cancel. The work polls IsCancelled.
    /// </summary>
    public class TaskOwner
    {
        /// <summary>When set, work runs on the calling thread with no progress display.</summary>
        public static bool RunDirect = false;

        /// <summary>Where progress shows; null gives a modal wait dialog.</summary>
        public TaskProgress progressControl;

        /// <summary>Set by parallel loops that stopped on a cancel.</summary>
        public bool LoopCancel;

        public ParallelOptions ParOpts = new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount };

        private CancellationTokenSource m_TokenSource = new CancellationTokenSource();
        private WaitDlg m_WaitDlg;
        private string m_Text = "";

        public TaskOwner()
        {
        }

        /// <param name="progress">control to report to</param>
        /// <param name="bCanCancel">whether its Cancel button is on</param>
        public TaskOwner(TaskProgress progress, bool bCanCancel)
        {
            progressControl = progress;
            progressControl.SetTokenSource(m_TokenSource);
            progressControl.EnableCancel(bCanCancel);
        }

        public bool IsCancelled()
        {
            return m_TokenSource.IsCancellationRequested || (m_WaitDlg != null && m_WaitDlg.IsCancelled);
        }

        public void SetCancellation()
        {
            m_TokenSource.Cancel();
        }

        public void SetText(string text)
        {
            m_Text = text;
            if (progressControl != null)
                progressControl.SetText(text);
            else if (m_WaitDlg != null)
                m_WaitDlg.updateFirstLabel(text);
        }

        public void SetProgress(int percent)
        {
            if (progressControl != null)
                progressControl.SetProgress(percent);
            else if (m_WaitDlg != null)
                m_WaitDlg.updateProgressBar(Math.Max(0, percent));
        }

        public void SetProgressAndText(int percent, string text)
        {
            SetProgress(percent);
            SetText(text);
        }

        /// <summary>Shows the text after the task's own text, keeping the latter.</summary>
        public void SetProgressWithAugmentedText(int percent, string text)
        {
            string baseText = m_Text;
            SetProgressAndText(percent, baseText + " " + text);
            m_Text = baseText;
        }

        private void Begin(string text, bool bCanCancel)
        {
            m_TokenSource = new CancellationTokenSource();
            LoopCancel = false;
            m_Text = text;
            if (progressControl != null)
            {
                progressControl.SetTokenSource(m_TokenSource);
                progressControl.EnableCancel(bCanCancel);
                progressControl.SetProgress(0);
                progressControl.SetText(text);
            }
        }

        /// <summary>
        /// Runs the action and returns when it is done; meanwhile the progress control, or else a
        /// modal wait dialog titled title, shows progress. An exception of the action is thrown
        /// again here.
        /// </summary>
        /// <param name="bShowProgressBar">false hides the wait dialog's bar</param>
        /// <returns>true when the user cancelled</returns>
        public bool RunWithWait(string title, Action action, bool bCanCancel, string cancelText, bool bShowProgressBar = true)
        {
            Begin(title, bCanCancel);
            Exception error = null;
            if (RunDirect)
            {
                action();
            }
            else if (progressControl != null)
            {
                Task task = Task.Run(action);
                while (!task.IsCompleted)
                {
                    Application.DoEvents();
                    task.Wait(20);
                }
                if (task.Exception != null)
                    error = task.Exception.InnerException;
            }
            else
            {
                using (m_WaitDlg = new WaitDlg(bCanCancel, bShowProgressBar, o =>
                {
                    try { action(); }
                    catch (Exception ex) { error = ex; }
                }, this))
                {
                    m_WaitDlg.Text = title;
                    m_WaitDlg.FirstString = title;
                    m_WaitDlg.ShowDialog();
                    if (m_WaitDlg.IsCancelled)
                        m_TokenSource.Cancel();
                }
                m_WaitDlg = null;
            }
            if (error != null)
                throw error;
            return IsCancelled();
        }

        /// <summary>
        /// Starts the action on a worker thread and returns at once; callback runs on the calling
        /// (UI) thread when the action is done.
        /// </summary>
        public void RunWithCallback(string text, bool bCanCancel, Action action, Action<TaskOwner> callback, bool bShowProgressBar)
        {
            if (RunDirect || progressControl == null)
            {
                RunWithWait(text, action, bCanCancel, "Cancel", bShowProgressBar);
                callback(this);
                return;
            }
            Begin(text, bCanCancel);
            SynchronizationContext context = SynchronizationContext.Current;
            Task.Run(action).ContinueWith(t =>
            {
                if (context != null)
                    context.Post(s => callback(this), null);
                else
                    callback(this);
            });
        }
    }
}
