/*
 * Lets the user choose a database file path, either by typing it, browsing for it, or optionally
 * asking a name-generating helper for one. The OK button checks the chosen file with
 * TowerLocation.FileContainsVersionInfo and closes the window only if that check passes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;


using System.Windows.Forms;
using ALLATIA.Util.Help;

using ALLATIA.Core.Meters;     


namespace BraleVio.Databases
{
    /// <summary>
    /// Interaction logic for SetDatabasePath.xaml
    /// </summary>
    public partial class SetDatabasePath : Window
    {
        /// <summary>
        /// Optional helper; the name button is made visible only when it is supplied.
        /// </summary>
        private ISetDatabaseName _ISetDatabaseName = null;


       

        public string Path
        {
            get;
            set;
        }



        private string _Filter = ""; 

        //Constructor
        public SetDatabasePath(string title, string existingPath, string filter, ISetDatabaseName iSetDatabaseName=null, string setDBNameText="")
        {
            InitializeComponent();
            // Seeds both the Path property and the text box, so cancelling leaves Path unchanged.
            Path = existingPath;
            txtDatabasePath.Text = Path;
            Title = title;
            _Filter = filter;
            _ISetDatabaseName = iSetDatabaseName;

            if (_ISetDatabaseName != null)
            {
                _btnGetDatabaseName.Visibility = Visibility.Visible;
                _btnGetDatabaseName.Content = setDBNameText; 
            }
        }

        //Method: Browse button
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
            OpenFileDialog1.Filter = _Filter;
            DialogResult result = OpenFileDialog1.ShowDialog();

            // If the browse is cancelled, the existing Path and text are kept.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                Path = OpenFileDialog1.FileName;
                txtDatabasePath.Text = OpenFileDialog1.FileName;
            }
        }


        //Method: Btn OK
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Read back from the text box so that typed edits and generated names are what gets
            // validated.
            Path = txtDatabasePath.Text;
            string message;
            if (TowerLocation.FileContainsVersionInfo( Path, out message))
            {
                // Setting DialogResult to true closes the window with a true result; on failure
                // the message is shown and the window stays open.
                DialogResult = true;
                return;
            }

            System.Windows.MessageBox.Show(message);          
        }


        //Method: Btn Help
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            CSharpHelpEngine.openHelpContents("towerpolesdatabase");
        }


        private void _btnGetDatabaseName_Click(object sender, RoutedEventArgs e)
        {
            if (_ISetDatabaseName == null)
            {
                return;
            }
            string name = _ISetDatabaseName.GenerateName(this);
            // A blank or whitespace-only generated name leaves the current text untouched.
            if (!string.IsNullOrWhiteSpace(name))
            {
                txtDatabasePath.Text = name;
            }
        }
    }
}
