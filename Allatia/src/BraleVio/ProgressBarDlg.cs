/*
 * Runs a progress-and-cancel dialog on its own thread with its own message loop, so the calling
 * thread can keep working while it drives the dialog through Control.Invoke on delegates the
 * dialog exposes. SetupUserProgress starts that thread and blocks until the dialog is usable. The
 * text and progress methods create the dialog lazily when none exists. SetUserProgressDone closes
 * it and waits for the thread to end. The dialog field is written on the dialog thread and read on
 * the caller's thread.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ALLATIA.WinUtil;

namespace BraleVio
{
    public class ProgressBarDlg
    {
        /// <summary>
        /// Polling interval in milliseconds; it also sets the 1024 ms (8 * 128) wait for the thread
        /// in SetUserProgressDone.
        /// </summary>
        private const int SLEEPTIME = 128;

        private ProgressAndCancelDlg m_ProgressAndCancelDlg;
        private Thread m_ProgressAndCancelDlgThread;

        public void SetupUserProgress()
        {
            if (m_ProgressAndCancelDlgThread == null)
            {
                m_ProgressAndCancelDlgThread = new Thread(ProgressAndCancelDlgThreadFunction);
                m_ProgressAndCancelDlgThread.Start();
                // The three waits run in order: thread started, dialog assigned on that thread,
                // then window handle created, because Invoke fails on a control whose handle does
                // not exist yet.
                while (!m_ProgressAndCancelDlgThread.IsAlive)
                    Thread.Sleep(SLEEPTIME);
                while (m_ProgressAndCancelDlg == null)
                    Thread.Sleep(SLEEPTIME);
                while (!m_ProgressAndCancelDlg.Created)
                    Thread.Sleep(SLEEPTIME);
            }
        }

        private void ProgressAndCancelDlgThreadFunction()
        {
            m_ProgressAndCancelDlg = new ProgressAndCancelDlg();
            Application.Run(m_ProgressAndCancelDlg);
        }



        /// <summary>
        /// Returns whatever the dialog's update delegate returns; any exception, or a missing
        /// dialog (which is only created here, not updated), gives false.
        /// </summary>
        public bool UpdateUserProgress(int done, int all)
        {
            bool retVal = false;

            try
            {
                object[] args = new object[2];
                args[0] = done;
                args[1] = all;
                if (m_ProgressAndCancelDlg != null)
                    retVal = (bool)m_ProgressAndCancelDlg.Invoke(m_ProgressAndCancelDlg.m_UpdateProgressBar, args);
                else
                    SetupUserProgress();
            }
            catch(Exception){}

            return retVal;
        }

        public void SetProgressDialogButtonText(string dialogTitle, string buttonText)
        {
            object[] args = new object[2];
            args[0] = dialogTitle;
            args[1] = buttonText;
            if (m_ProgressAndCancelDlg == null)
            {
                SetupUserProgress();
            }
            // After SetupUserProgress returns the dialog is created, so Invoke runs the delegate
            // on the dialog thread.
            m_ProgressAndCancelDlg.Invoke(m_ProgressAndCancelDlg.m_SetDialogButtonText, args); 
        }

        public void SetProgressText(string text)
        {
            object[] args = new object[1];
            args[0] = text;
            if (m_ProgressAndCancelDlg == null)
            {
                SetupUserProgress();
            }
            m_ProgressAndCancelDlg.Invoke(m_ProgressAndCancelDlg.m_SetProgressText, args);
        }

        public void SetUserProgressDone()
        {
            if (m_ProgressAndCancelDlg != null)
                m_ProgressAndCancelDlg.Invoke(m_ProgressAndCancelDlg.m_CloseDialog);

            // Cleared before the join, so a later call creates a fresh dialog and thread.
            m_ProgressAndCancelDlg = null;

            // The closed dialog ends the thread's message loop; the thread is aborted only if it
            // does not end (Mono may crash aborting a thread that is leaving its message loop).
            if (m_ProgressAndCancelDlgThread != null && !m_ProgressAndCancelDlgThread.Join(8 * SLEEPTIME))
            {
                m_ProgressAndCancelDlgThread.Abort();
                m_ProgressAndCancelDlgThread.Join();
            }
            m_ProgressAndCancelDlgThread = null;
        }
    }

}
