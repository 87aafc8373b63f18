using System.Windows.Forms;
using BraleVio.Query;

namespace ALLATIADlg.View
{
    /// <summary>
    /// The frame's one area-study results window, hosting the results control. The frame fills
    /// it through ResultsCtl, asks IsAvailable and closes it with CloseIt.
    /// </summary>
    public class AreaStudyResultsWnd : Form
    {
        static AreaStudyResultsWnd _Me = null;

        public AreaStudyResultsCtl ResultsCtl { get; private set; }

        private AreaStudyResultsWnd()
        {
            ResultsCtl = new AreaStudyResultsCtl();
            ClientSize = ResultsCtl.Size;
            ResultsCtl.Dock = DockStyle.Fill;
            Controls.Add(ResultsCtl);
            Text = "Area Study Results";
            FormClosed += (s, e) => _Me = null;
        }

        public static bool IsAvailable()
        {
            return _Me != null;
        }

        /// <summary>
        /// Lazily creates the shared window; the caller shows it.
        /// </summary>
        public static AreaStudyResultsWnd GetWnd()
        {
            if (_Me == null)
                _Me = new AreaStudyResultsWnd();
            return _Me;
        }

        public static void CloseIt()
        {
            if (_Me != null)
                _Me.Close();
            _Me = null;
        }
    }
}
