/*
 * Reads transmitter definitions from a comma-separated library file into a list of TransmitterData
 * and looks them up by name. The TxLibrary constructor trims the path, passes it through
 * PathTokenizer.UntokenizePath and reads at once. Each line becomes one TransmitterData through
 * its parsing constructor, and a line whose field count is not five throws EquipmentDataException,
 * which Read catches, shows and uses to stop reading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using ALLATIA.Util;

namespace ALLATIA.Core.EquipmentList
{
    public class TransmitterData
    {
        public string Name { get; set; }
        public string ModulationType { get; set; }
        public Double HiPower { get; set; }
        public Double LoPower { get; set; }
        public uint TxPowerSpectralDensityFileCode { get; set; }

        // Constructor Method:
        public TransmitterData()
        {
            // The numeric defaults are 0, the same values the parsing constructor leaves for
            // fields that do not parse.
            Name = "";
            ModulationType = "";
            HiPower = 0;
            LoPower = 0;
            TxPowerSpectralDensityFileCode = 0;
        }

        // Called by TxLibrary.Read:
        public TransmitterData(string dataLine)
        {
            //must parse Tx name, modulation type, high power, low power, power spectral density file code

            char sep = ',';
            string[] tokens = dataLine.Split(sep);

            // An empty line gives one token and throws, ending the read of the rest of the file.
            if (tokens.Count() != 5) // expect four commas
            {
                throw new EquipmentDataException("Each entry in the Receiver library file must contain 5 items.");
            }

            // Every single quote becomes a space before Trim, so a name or modulation type written
            // in quotes is stored without them.
            Name = tokens[0].Replace('\'', ' ').Trim();
            ModulationType = tokens[1].Replace('\'', ' ').Trim();
            Double tempDouble = 0;

            // HiPower is the third field and LoPower the fourth; TryParse sets tempDouble to 0 on
            // failure, so a bad field gives 0 and not the previous value.
            Double.TryParse(tokens[2], out tempDouble);
            HiPower = tempDouble;

            Double.TryParse(tokens[3], out tempDouble);
            LoPower = tempDouble;

            uint tempInt = 0;
            // A negative or fractional code fails uint parsing and gives 0.
            uint.TryParse(tokens[4], out tempInt);
            TxPowerSpectralDensityFileCode = tempInt;
        }
    }

    public class TxLibrary
    {
        private string _Filename = "";
        private List<TransmitterData> _List = new List<TransmitterData>();

        public List<TransmitterData> List { get { return _List; } }

        // Constructor:
        public TxLibrary(string filename, bool bReportError)
        {
            _Filename = filename.Trim();
            _Filename = PathTokenizer.UntokenizePath(_Filename, false);

            Read(bReportError);
        }

        // Get a list of the names in the Transmitter Library:
        public List<string> Names
        {
            get
            {
                List<string> result = new List<string>();

                // Names follow file order and repeat if the file repeats them.
                foreach (TransmitterData transmitter in _List)
                {
                    result.Add(transmitter.Name);
                }

                return result;
            }
        }
        
        // This reads in the Tx_Library_File:
        private void Read(bool bReportError)
        {
            // A missing or empty file returns with an empty list; message boxes appear only when
            // bReportError is set.
            if (!File.Exists(_Filename))
            {
                if (bReportError)
                {
                    MessageBox.Show("Transmitter library file \"" + _Filename + "\" does not exist.", "Tx Library File Error", MessageBoxButtons.OK);
                }
                return;
            }

            string[] data = File.ReadAllLines(_Filename);
            if (data.Count() == 0)
            {
                if (bReportError)
                {
                    MessageBox.Show("There are no lines in the Transmitter library File.", "Transmitter Library File Error", MessageBoxButtons.OK);
                }
                return;
            }

            // Read in the file and parse it
            // Each line has the following format:
            // Tx Name, Modulation Type, High Power, Low Power, Power Spectral Density File Code

            try
            {
                // Lines before a bad one stay in the list; the bad line and all after it are
                // skipped, and this message box shows even when bReportError is false.
                foreach (string dataLine in data)
                {
                    TransmitterData td = new TransmitterData(dataLine);
                    _List.Add(td);
                }
            }
            catch (EquipmentDataException ex)
            {
                MessageBox.Show(ex.ToString(), "Library File Error", MessageBoxButtons.OK);
            }
        }

        // Get the Data for the particular transmitter name:
        public TransmitterData GetData(string transmitterName)
        {
            // An empty name shows a message box and returns null; an unknown name returns null
            // silently.
            if (string.IsNullOrEmpty(transmitterName))
            {
                MessageBox.Show("The transmitter name must not be empty.", "Transmitter Data Error", MessageBoxButtons.OK);
                return null;
            }

            // Exact, case-sensitive match; the first duplicate wins.
            foreach (TransmitterData transmitter in _List)
            {
                if (transmitter.Name == transmitterName)
                {
                    return transmitter;
                }
            }
            return null;
        }

    }
}
