using System.Windows.Forms;

namespace ALLATIA.WinUtil
{
    public partial class UserSelectionDlg : Form
    {
        /// <summary>
        /// What did the user select?
        /// </summary>
        public int SelectedIndex => m_CB_Selection.SelectedIndex;

        /// <summary>
        /// Constructor.
        /// </summary>
        public UserSelectionDlg()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Constructor that lets you decorate the dialog box.
        /// </summary>
        /// <param name="title">Multiple question title for the dialog box.</param>
        /// <param name="text">Multiple question text for a drop list.</param>
        /// <param name="choices">the list of choices to display in the drop list.</param>
        public UserSelectionDlg(string title, string text, string[] choices)
        {
            // Controls are created by InitializeComponent, so it must run before the title, text
            // and choices are assigned.
            InitializeComponent();

            Text = title;
            m_LblText.Text = text;
            // SelectedIndex indexes straight into choices, and the drop-down list style allows no
            // typed entries.
            m_CB_Selection.DataSource = choices;
        }
    }
}
