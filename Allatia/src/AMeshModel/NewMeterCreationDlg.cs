/*
 * Fills the drop-down with meter type descriptions read from the meter types file and keeps a
 * parallel list of type IDs, so the selected index maps straight to an ID. Callers must call
 * InitData after construction and before showing the dialog. On OK, the existing raw points are
 * reloaded and the new meter gets the next index after the largest one found. It is saved with the
 * model parameters, and a display line for it is written to a separate newly created points file.
 * The static lastChoice carries the selected description from one dialog instance to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using ALLATIA.Core.SmartGrid;
using ALLATIA.WinUtil;
using ALLATIA.Util;

namespace AMeshModel
{
    /// <summary>
    /// This dialog lets the user pick a meter type and creates a new meter of that type
    /// at the given map location, adding it to the model's meter points.
    /// </summary>
    public partial class NewMeterCreationDlg : Form
    {
        /// <summary>
        /// Shared by every instance of the dialog; an empty string means nothing was chosen yet, so
        /// InitData leaves the first item selected.
        /// </summary>
        private static string lastChoice="";

        private double latitude;
        private double longitude;
        private string basePath = ALLATIA.Util.DataPath.GetProjectDir();
        private ModelParameters modelParams = new ModelParameters();

        /// <summary>
        /// Parallel to comboBox1.Items: entry i is the ID of the type whose description is item i,
        /// because both are filled in the same loop.
        /// </summary>
        private List<int> meterTypeIDList = new List<int>();

        public NewMeterCreationDlg(double lat, double lon)
        {
            latitude = lat;
            longitude = lon;
            InitializeComponent();
            ALLATIA.WinUtil.HWNDForCSharpDlg.LocateDlgOverParent(this);
            
            // Falls back to the user directory when no project directory is available.
            if (basePath == "")
            {
                basePath = DataPath.UserDir;
            }

        }

        /// <summary>
        /// Returns false, after showing a message, when the meter types file is missing or lists no
        /// types; the caller should not show the dialog in that case.
        /// </summary>
        public bool InitData()
        {
            modelParams = new ModelParameters(); // need to do this first before calling AdvancedMesh methods

           // load meter types list incase its empty
            if (!File.Exists(MeterType.getMeterTypesFileName()))
            {
                MessageBox.Show("There are no Meter Types yet created.\nBefore continuing please create your Meter Types.", "No Meter Types");
                return false;
            }

            MeterTypeList meterTypeL = MeterTypeList.GetMeterTypesFromFile(modelParams);
            foreach (MeterType mType in meterTypeL.Types)
            {
              comboBox1.Items.Add(mType.description);
              meterTypeIDList.Add(mType.meterTypeID);
            }
            if (comboBox1.Items.Count == 0)
            {
                MessageBox.Show("There are no Meter Types yet created.\nBefore continuing please create your Meter Types.", "No Meter Types");
                return false;
            }
            // Selecting index 0 first gives a valid selection before lastChoice is applied to the
            // DropDownList by matching its text.
            comboBox1.SelectedIndex = 0;
            //keep last meter type selected
            if (lastChoice.Length > 0)
            {
                comboBox1.Text = lastChoice;
            }
            return true;
        }

        private void m_OKButton_Click(object sender, EventArgs e)
        {
            lastChoice = (string)comboBox1.SelectedItem;
            ModelParameters.Load(out modelParams);
            List<MeterPt> outMeterCollection;


            modelParams.getRawPtsFromFile(out outMeterCollection);
            //add the new point to the existing point set

            int maxIndex = 0;
            foreach (MeterPt m in outMeterCollection)
            {
                if (m.meterIndex > maxIndex)
                {
                    maxIndex = m.meterIndex;
                }
            }

            string filename = modelParams.getRawPointsFilePath();
            int meterId = maxIndex + 1;
            // Relies on meterTypeIDList being parallel to the combo items.
            int meterTypeID = meterTypeIDList[comboBox1.SelectedIndex];
            string description = "NewMeter" + meterId.ToString();
            //if we need power, frequency, etc, unit tests, we should also pass that info here as it will be saved in the new meter
            MeterPt pt = new MeterPt(latitude, longitude, meterId, description,meterTypeID);
            // The height comes from the chosen meter type and must be set before the point is
            // added and saved.
            modelParams.SetHeightBasedOnMeterType(pt);
            outMeterCollection.Add(pt);
            modelParams.saveRawPtsToFile(outMeterCollection);
            modelParams.Save();

            // Add the new meter to list of added meters. This isn't part of the effective result set
            PtResult ptRes = new PtResult(latitude, longitude, meterId, 0);
            ReportPt rPt = new ReportPt(ptRes);
            string inLine = rPt.ToDisplayString(modelParams);
            // This list is kept apart from the raw points file; the first write creates it and
            // later writes append one line each.
            string newPtsFile = modelParams.getActiveNodesDirectory() + "\\" + "newlyCreatedPts.txt";
            if (!File.Exists(newPtsFile))
            {
                string[] lines = { inLine };
                File.WriteAllLines(newPtsFile, lines);
            }
            else
            {
                FileStream outFile = new FileStream(newPtsFile, FileMode.Append);
                StreamWriter outFileSw = new StreamWriter(outFile);
                outFileSw.BaseStream.Seek(0, SeekOrigin.End);
                try
                {
                    outFileSw.WriteLine(inLine);
                }
                finally
                {
                    outFileSw.Close();
                }

            }
        }

    
      
        /// <summary>
        /// Creates the SmartGrid and Standard directories when missing and returns "Standard" if
        /// the Standard directory had to be created. Otherwise it returns the first line of
        /// selectpath.ini, or writes "Standard" to that file and returns it when the file is
        /// missing or empty.
        /// </summary>
        public string GetSmartGridSubDirName()
        {
            string smartGridDir = basePath + AdvancedMesh.SmartGridDir;
            if (!Directory.Exists(smartGridDir))
            {
                Directory.CreateDirectory(smartGridDir);
            }

            string defaultDir = basePath + AdvancedMesh.StandardDir;
            if (!Directory.Exists(defaultDir))
            {
                Directory.CreateDirectory(defaultDir);
                return "Standard";
            }

            string tempFile = basePath + AdvancedMesh.SmartGridDir + "\\selectpath.ini";
            if (File.Exists(tempFile))
            {
                string[] path =  File.ReadAllLines(tempFile);
                if (path.Length > 0)
                {
                    return path[0];
                }
                else
                {
                    string[] lines = { "Standard" };  
                    File.WriteAllLines(tempFile, lines);
                    return "Standard";
                }
            }

            string[] lines2 = { "Standard" };  
            File.WriteAllLines(tempFile, lines2);
            return  "Standard";

                
    
        }

        /// <summary>
        /// Serializes whichever ModelParameters instance the modelParams field currently holds,
        /// which InitData and the OK handler each replace.
        /// </summary>
        public void SaveModel(string XmlPath)
        {
            // Write Model Parameters Class out to XML file.
            TextWriter writer = new StreamWriter(XmlPath);
            XmlSerializer model = new XmlSerializer(typeof(ModelParameters));
            model.Serialize(writer, modelParams);
            writer.Close();
        }

        /// <summary>
        /// Returns the number of lines that parsed; a missing file gives 0, an empty list and a max
        /// index of 0. Lines that ReadCSVLine rejects are skipped, and the list is sorted before
        /// returning.
        /// </summary>
        public int ReadMeterFile(string rawPointsFileName, out List<MeterPt> results, out int maxMeterIndex)
        {
            maxMeterIndex = 0;

            results = new List<MeterPt>(); ;
            if (!File.Exists(rawPointsFileName))
            {
                return 0 ;
            }

            string[] lines = File.ReadAllLines(rawPointsFileName);
            foreach (string input in lines)
            {
                string[] values = input.Split(',');
                PtResult p= new PtResult(); 
                if (p.ReadCSVLine(values)) 
                {
                    results.Add(p);
                    if (p.meterIndex > maxMeterIndex)
                    {
                        maxMeterIndex = p.meterIndex;
                    }
                }
                
            }

            results.Sort();
            return results.Count;
        }

       
    }
}
