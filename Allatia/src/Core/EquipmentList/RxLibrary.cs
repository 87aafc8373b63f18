/*
 * Reads receiver definitions from a comma-separated library file into a list of ReceiverData and
 * looks them up by name. It also defines EquipmentDataException, which the parsing constructors
 * throw for a line with the wrong field count. The RxLibrary constructor trims the path, passes it
 * through PathTokenizer.UntokenizePath and reads at once, so the list is complete, or partial
 * after a bad line, once construction returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using ALLATIA.Util;

namespace ALLATIA.Core.EquipmentList
{
    /// <summary>
    /// Keeps the text in its own field and returns it from ToString; the base Message is not set
    /// from it.
    /// </summary>
    public class EquipmentDataException : Exception
    {   
        private string _Error = "";

        public EquipmentDataException(string error)
        {
            _Error = error;
        }

        public override string ToString()
        {
            return _Error;
        }
    }

    public class RxLibrary
    {
        private string _Filename = "";
        private List<ReceiverData> _List = new List<ReceiverData>();

        public List<ReceiverData> List { get { return _List; } }

        // Constructor:
        public RxLibrary(string filename, bool bReportError)
        {
            _Filename = filename.Trim();
            _Filename = PathTokenizer.UntokenizePath(_Filename, false);

            Read(bReportError);
        }

        // Get a list of the names in the Receiver Library:
        public List<string> Names
        {
            get
            {
                List<string> result = new List<string>();

                foreach (ReceiverData receiverData in _List)
                {
                    result.Add(receiverData.Name);
                }

                return result;
            }
        }

        // This reads in the Rx_Library_File:
        private void Read(bool bReportError)
        {
            // A missing or empty file leaves the list empty; the message box appears only when
            // bReportError is set.
            if (!File.Exists(_Filename))
            {
                if (bReportError)
                {
                    MessageBox.Show("Receiver library file \"" + _Filename + "\" does not exist.", "Rx Library File Error", MessageBoxButtons.OK);
                }
                return;
            }

            string[] data = File.ReadAllLines(_Filename);

            if (data.Count() == 0)
            {
                if (bReportError)
                {
                    MessageBox.Show("There are no lines in the Receiver library File.", "Receiver Library File Error", MessageBoxButtons.OK);
                }
                return;
            }

            // Read in the file and parse it
            // Each line has the following format:
            // Rx Name, Modulation Type, Noise Figure, Required C/(I+N) ratio, Equivalent Bandwidth, Rx Filter File Code, Adjacent Channel Rejection

            try
            {
                // The first bad line throws out of the loop, so the list keeps only the lines
                // before it, and this message box ignores bReportError.
                foreach (string dataLine in data)
                {
                    ReceiverData rd = new ReceiverData(dataLine);
                    _List.Add(rd);
                }
            }
            catch (EquipmentDataException ex)
            {
                MessageBox.Show(ex.ToString(), "Library File Error", MessageBoxButtons.OK);
            }
        }

        // Get the Data for the particular receiver name:
        public ReceiverData GetData(string receiverName)
        {
            // An empty name shows a message box and returns null, as does a name not in the list,
            // which shows nothing.
            if (string.IsNullOrEmpty(receiverName))
            {
                MessageBox.Show("The receiver name must not be empty.", "Receiver Data Error", MessageBoxButtons.OK);
                return null;
            }

            // Exact, case-sensitive match; the first of any duplicate names wins.
            foreach (ReceiverData transmitter in _List)
            {
                if (transmitter.Name == receiverName)
                {
                    return transmitter;
                }
            }
            return null;
        }
    }


}
