using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ALLATIA.WinUtil
{
    public partial class WaitDlg : Form
    {
        private delegate void UpdateLabelTextDelegate(Label lbl, string text);
        private delegate void UpdateProgressBarDelegate(ProgressBar prog, int value);
        private delegate void CloseDelegate();
        public delegate void DoWorkDelegate(object theObject);
        private bool m_isCancelled;
        private DoWorkDelegate m_DoWorkDelegate;
        private object m_ObjectTypeForCallback;
        private BackgroundThread m_BackgroundThread;

        /// <summary>
        /// These setters touch the labels directly, so call them only on the UI thread. From the
        /// work, use updateFirstLabel or updateSecondLabel instead.
        /// </summary>
        public string FirstString { set => m_LblFirstString.Text = value; }
        public string SecondString { set => m_LblSecondString.Text = value; }
        public bool CanCancel { get => m_BtnCancel.Visible; set => m_BtnCancel.Visible = value; }

        public bool IsCancelled => m_isCancelled;

        /// <summary>
        /// A simple wait dialog box with a continuously scrolling progress bar.
        /// </summary>
        /// <param name="bCanCancel"></param>
        public WaitDlg(bool bCanCancel)
        {
            InitializeComponent();
            m_BtnCancel.Visible = bCanCancel;
            // Disable close with [X] button
            ControlBox = bCanCancel;
        }

        public WaitDlg(bool bCanCancel, bool bProgressShow, BackgroundThread bthread) : this(bCanCancel)
        {
            m_BackgroundThread = bthread;
            progressBar.Visible = bProgressShow;
        }

        public WaitDlg(bool bCanCancel, bool bProgressShow, DoWorkDelegate doWorkCallback, object objectForCallback) : this(bCanCancel)
        {
            m_DoWorkDelegate = doWorkCallback;
            m_ObjectTypeForCallback = objectForCallback;
            progressBar.Visible = bProgressShow;
        }

        private void WaitDlg_Load(object sender, EventArgs e)
        {
            // Work starts only when a work callback or a background thread was given. Otherwise
            // the dialog just shows and starts nothing.
            if (m_DoWorkDelegate == null && m_BackgroundThread == null)
                return;

            if (m_BackgroundThread == null)
                m_BackgroundThread = new BackgroundThread();

            m_BackgroundThread.WorkerReportsProgress = true;
            m_BackgroundThread.WorkerSupportsCancellation = true;
            // Handlers are attached before RunWorkerAsync so that none of the events can be
            // missed.
            m_BackgroundThread.DoWork += Thread_DoWork;
            m_BackgroundThread.ProgressChanged += Thread_ProgressChanged;
            m_BackgroundThread.RunWorkerCompleted += Thread_Completed;
            m_BackgroundThread.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the background thread, so the callback must not touch controls directly.
        /// </summary>
        private void Thread_DoWork(object sender, DoWorkEventArgs e)
        {
            // Perform the time consuming operation.
            if (m_DoWorkDelegate != null)
                m_DoWorkDelegate(m_ObjectTypeForCallback);
        }

        private void Thread_Completed(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closes whatever the outcome, since the event args are not checked, which ends a
            // modal ShowDialog for the caller.
            // Mono refuses Close() to a modal form while another modal form (its owner) is still
            // the active one, as under a window manager that has not yet activated this dialog;
            // the DialogResult ends the modal loop there. On .NET Close() gives the same Cancel.
            if (Modal)
                DialogResult = DialogResult.Cancel;
            Close();
        }

        private void Thread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        public void updateFirstLabel(string text)
        {

            UpdateLabelTextDelegate d = new UpdateLabelTextDelegate(UpdateLabelTextByDelegate);
            // Invoke blocks the worker until the UI thread has set the text.
            if (InvokeRequired)
                m_LblFirstString.Invoke(d, new object[] { m_LblFirstString, text });
            else
                m_LblFirstString.Text = text;

        }

        public void updateSecondLabel(string text)
        {

            UpdateLabelTextDelegate d = new UpdateLabelTextDelegate(UpdateLabelTextByDelegate);
            if (this.InvokeRequired)
                m_LblSecondString.Invoke(d, new object[] { m_LblSecondString, text });
            else
                m_LblSecondString.Text = text;

        }


        private void UpdateLabelTextByDelegate(Label lbl, string text)
        {
            lbl.Text = text;
        }


        private void m_BtnCancel_Click(object sender, EventArgs e)
        {
            // Only requests a stop. The dialog stays open until the callback returns, so long work
            // should poll IsCancelled.
            m_isCancelled = true;
            if (m_BackgroundThread != null)
                m_BackgroundThread.CancelAsync();
        }


        private void closeForm()
        {
            Close();
        }

        /// <summary>
        /// Sets the progress bar value, from any thread.
        /// </summary>
        /// <param name="value">0 to 100</param>
        public void updateProgressBar(int value)
        {
            // Values above 100 are dropped. A negative value still reaches ProgressBar.Value,
            // which throws below its default minimum of 0.
            if (value > 100)
                return;

            UpdateProgressBarDelegate d = new UpdateProgressBarDelegate(UpdateProgressBarByDelegate);
            if (InvokeRequired)
                progressBar.Invoke(d, new object[] { progressBar, value });
            else
                UpdateProgressBarByDelegate(progressBar, value);
        }

        /// <summary>
        /// Sets the value of the given progress bar.
        /// </summary>
        /// <param name="Value">0 to 100</param>
        private void UpdateProgressBarByDelegate(ProgressBar prog, int Value)
        {
            prog.Value = Value;
        }
    }
}
