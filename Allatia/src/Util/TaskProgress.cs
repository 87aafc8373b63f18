using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace ALLATIA.Util
{
    /// <summary>
    /// Progress bar, text and Cancel button placed on a form, for TaskOwner to report to. The
    /// methods may be called from any thread.
    /// </summary>
    public class TaskProgress : UserControl
    {
        private readonly ProgressBar m_ProgressBar = new ProgressBar();
        private readonly Label m_Label = new Label();
        private readonly Button m_BtnCancel = new Button();
        private CancellationTokenSource m_TokenSource;

        public TaskProgress()
        {
            m_BtnCancel.Text = "Cancel";
            m_BtnCancel.Dock = DockStyle.Right;
            m_BtnCancel.Enabled = false;
            m_BtnCancel.Click += (sender, e) =>
            {
                if (m_TokenSource != null)
                    m_TokenSource.Cancel();
            };
            m_ProgressBar.Dock = DockStyle.Bottom;
            m_ProgressBar.Height = 12;
            m_Label.Dock = DockStyle.Fill;
            m_Label.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(m_Label);
            Controls.Add(m_ProgressBar);
            Controls.Add(m_BtnCancel);
            Size = new Size(300, 40);
        }

        private void OnUI(Action action)
        {
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        public void SetText(string text)
        {
            OnUI(() => m_Label.Text = text);
        }

        /// <summary>Percent, clamped to 0..100.</summary>
        public void SetProgress(int percent)
        {
            OnUI(() => m_ProgressBar.Value = Math.Max(0, Math.Min(100, percent)));
        }

        public void EnableCancel(bool enable)
        {
            OnUI(() => m_BtnCancel.Enabled = enable);
        }

        /// <summary>The source the Cancel button cancels.</summary>
        public void SetTokenSource(CancellationTokenSource tokenSource)
        {
            m_TokenSource = tokenSource;
        }

        /// <summary>Clears text and bar after the delay (milliseconds).</summary>
        public void ResetAfterDelay(int milliseconds)
        {
            System.Threading.Tasks.Task.Delay(milliseconds).ContinueWith(t =>
            {
                if (!IsDisposed)
                    OnUI(() =>
                    {
                        m_Label.Text = "";
                        m_ProgressBar.Value = 0;
                        m_BtnCancel.Enabled = false;
                    });
            });
        }
    }
}
