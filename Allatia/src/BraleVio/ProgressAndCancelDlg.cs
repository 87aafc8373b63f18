using System;
using System.Windows.Forms;

namespace BraleVio
{
    /// <summary>
    /// Progress bar with a text line and a Cancel button, driven from another thread through its
    /// public delegates (see ProgressBarDlg). The update delegate answers true once Cancel was
    /// pressed.
    /// </summary>
    public class ProgressAndCancelDlg : Form
    {
        public UpdateProgressBarDelegate m_UpdateProgressBar;
        public SetDialogButtonTextDelegate m_SetDialogButtonText;
        public SetProgressTextDelegate m_SetProgressText;
        public CloseDialogDelegate m_CloseDialog;

        private bool m_Cancelled = false;
        private ProgressBar progressBar;
        private Label labelText;
        private Button buttonCancel;

        public ProgressAndCancelDlg()
        {
            InitializeComponent();
            m_UpdateProgressBar = new UpdateProgressBarDelegate(UpdateProgressBar);
            m_SetDialogButtonText = new SetDialogButtonTextDelegate(SetDialogButtonText);
            m_SetProgressText = new SetProgressTextDelegate(SetProgressText);
            // Mono leaves a closed window on screen when its thread is stopped at once (see
            // ProgressBarDlg.SetUserProgressDone): the window is disposed as well.
            m_CloseDialog = () => { Close(); Dispose(); };
        }

        private bool UpdateProgressBar(int done, int all)
        {
            progressBar.Maximum = Math.Max(all, 1);
            progressBar.Value = Math.Min(Math.Max(done, 0), progressBar.Maximum);
            return m_Cancelled;
        }

        private void SetDialogButtonText(string dialogTitle, string buttonText)
        {
            Text = dialogTitle;
            buttonCancel.Text = buttonText;
        }

        private void SetProgressText(string text)
        {
            labelText.Text = text;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            m_Cancelled = true;
        }

        private void InitializeComponent()
        {
            this.progressBar = new ProgressBar();
            this.labelText = new Label();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelText.Location = new System.Drawing.Point(12, 9);
            this.labelText.Size = new System.Drawing.Size(360, 20);
            this.progressBar.Location = new System.Drawing.Point(12, 32);
            this.progressBar.Size = new System.Drawing.Size(360, 23);
            this.buttonCancel.Location = new System.Drawing.Point(297, 64);
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.ClientSize = new System.Drawing.Size(384, 96);
            this.Controls.AddRange(new Control[] { this.labelText, this.progressBar, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.Text = "Progress";
            this.ResumeLayout(false);
        }
    }
}
