/*
 * Loads antenna definitions from a comma-separated library file into a list of AntennaData, one
 * per line, and looks them up by name. The AntennaLibrary constructor trims the path, passes it
 * through PathTokenizer.UntokenizePath and reads the file at once. A missing or empty file leaves
 * the list empty, and a message box appears only when bReportError is set. A line with the wrong
 * number of fields stops reading and shows a message box whatever bReportError is, keeping the
 * entries parsed before it.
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
    /// Fields are set only by the constructors and exposed through getters, so an entry does not
    /// change after construction.
    /// </summary>
    public class AntennaData
    {
        private string _Name = "";
        private string _AntennaPatternFile = "";
        private double _CrossPolarizationRejectionAttenuation;
        private double _AntennaGain;

        public string Name { get { return _Name; } }
        public string AntennaPatternFilename { get { return _AntennaPatternFile; } }
        public double CrossPolRejectionAttenuation { get { return _CrossPolarizationRejectionAttenuation; } }
        public double AntennaGain { get { return _AntennaGain; } }

        /// <summary>
        /// Takes the attenuation before the gain, the reverse of their order in a library line.
        /// </summary>
        public AntennaData(string name, string antennaFile, double crossPolRejectionAttenuation, double antennaGain)
        {
            _Name = name;
            _AntennaPatternFile = antennaFile;
            _CrossPolarizationRejectionAttenuation = crossPolRejectionAttenuation;
            _AntennaGain = antennaGain;
        }

        public AntennaData(string dataLine)
        {
            //must parse Antenna name, pattern filename, gain, cross polarization rejection attenuation
            char sep = ',';
            string[] tokens = dataLine.Split(sep);

            // An empty line splits into one token, so it throws here as well.
            if (tokens.Count() != 4) 		// expect three commas
            {
                throw new EquipmentDataException("Each entry in the Antenna file must contain 4 items.");
            }

            // Every single quote becomes a space and Trim then drops the outer ones, so 'Dish 2m'
            // gives Dish 2m, while an inner quote stays as a space.
            _Name = tokens[0].Replace('\'', ' ').Trim();
            _AntennaPatternFile = tokens[1].Replace('\'', ' ').Trim();
            // Gain is the third field and attenuation the fourth; a field that does not parse
            // leaves 0 rather than failing the line.
            double.TryParse(tokens[2], out _AntennaGain);
            double.TryParse(tokens[3], out _CrossPolarizationRejectionAttenuation);
        }
    }

    public class AntennaLibrary
    {
        private string _Filename = "";
        private List<AntennaData> _AntennaEntries = new List<AntennaData>();

        public List<AntennaData> AntennaEntries { get { return _AntennaEntries; } }

        // Constructor:
        public AntennaLibrary(string filename, bool bReportError)
        {
            _Filename = filename.Trim();
            _Filename = PathTokenizer.UntokenizePath(_Filename, false);

            Read(bReportError);
        }

        // Get a list of the names in the Antenna Library:
        public List<string> Names
        {
            get
            {
                List<string> result = new List<string>(); 

                // Names come back in file order and repeat if the file repeats a name.
                foreach (AntennaData transmitter in _AntennaEntries)
                {
                    result.Add(transmitter.Name);
                }

                return result;
            }
        }

        // Get the Data for the particular Antenna name:
        public AntennaData GetData(string antennaName)
        {
            // Unlike the receiver and transmitter lookups, an empty name returns null without a
            // message box.
            if (string.IsNullOrEmpty(antennaName))
            {
                return null;
            }

            // Linear, case-sensitive search; with duplicate names the first entry in file order
            // wins.
            foreach (AntennaData transmitter in _AntennaEntries)
            {
                if (transmitter.Name == antennaName)
                {
                    return transmitter;
                }
            }
            return null;
        }

        // This reads in the Antenna library file:
        private void Read(bool bReportError)
        {
            if (!File.Exists(_Filename))
            {
                if (bReportError)
                {
                    MessageBox.Show("Antenna library file \"" + _Filename + "\" does not exist.", "Antenna File Error", MessageBoxButtons.OK);
                }
                return;
            }

            string[] data = File.ReadAllLines(_Filename);

            if (data.Count() == 0)
            {
                if (bReportError)
                {
                    MessageBox.Show("There are no lines in the Antenna File.", "Antenna File Error", MessageBoxButtons.OK);
                }
                return;
            }

            // Read in the file and parse it
            // Each line has the following format:
            // Antenna Name, Pattern Filename, Gain, Cross Polarization Rejection Attenuation

            try
            {
                // The exception from a bad line leaves the loop, so later lines are not read even
                // if they are valid.
                foreach (string dataLine in data)
                {
                    AntennaData rd = new AntennaData(dataLine);
                    _AntennaEntries.Add(rd);
                }
            }
            catch (EquipmentDataException ex)
            {
                MessageBox.Show(ex.ToString(), "Library File Error", MessageBoxButtons.OK);
            }
        }

    }


}
