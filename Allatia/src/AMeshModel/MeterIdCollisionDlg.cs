using System;
using System.Windows.Forms;

namespace AMeshModel
{
    /// <summary>
    /// A simple dialog to get input when an imported bill file has meters whose IDs are
    /// already in use by other meters. The dialog result is OK once the user has chosen how
    /// to continue the import, and ShouldRename / ShouldRemove indicate how the colliding
    /// import meters should be handled - they either need to be renamed, with non-colliding
    /// IDs, or removed from the import.
    /// </summary>
    public partial class MeterIdCollisionDlg : Form
    {
        #region Properties
        /// <summary>
        /// When colliding meter IDs are renamed, this field defines the suffix that will be
        /// appended, e.g. "000001-x" when 'x' is the postfix.
        /// </summary>
        public string Suffix
        {
            get
            {
                // Returned exactly as typed, without trimming.
                return this.suffixTextBox.Text;
            }
        }

        /// <summary>
        /// The two radio buttons share one container, so at most one of ShouldRename and
        /// ShouldRemove is true.
        /// </summary>
        public bool ShouldRename
        {
            get
            {
                return renameRadioButton.Checked;
            }
        }

        public bool ShouldRemove
        {
            get
            {
                return removeRadioButton.Checked;
            }
        }
        #endregion

        #region Methods

        public MeterIdCollisionDlg()
        {
            InitializeComponent();
            string filepath = "LotsaMeters.csv";
            captionLabel.Text = "Some of the meters in the file: " + filepath + "\nhave the same ID as an installed meter.";
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="rawPtsFilename">The name of the bill file containing the colliding
        /// meters.</param>
        public MeterIdCollisionDlg(string rawPtsFilename)
        {
            InitializeComponent();
            captionLabel.Text = "Some of the meters in the file: " + rawPtsFilename + "\nhave the same ID as an installed meter.";
        }

        /// <summary>
        /// Handler for the 'Go' button.
        /// </summary>
        private void goButton_Click(object sender, EventArgs e)
        {
            // Appending an empty suffix would leave each renamed ID unchanged and still colliding,
            // so the dialog stays open until a suffix is given.
            if (renameRadioButton.Checked && this.suffixTextBox.Text == "" )
            {
                 MessageBox.Show("Please specify a suffix to append.");
                 return;
            }
            // Setting DialogResult closes the modal dialog; the caller then reads ShouldRename,
            // ShouldRemove and Suffix.
            this.DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
