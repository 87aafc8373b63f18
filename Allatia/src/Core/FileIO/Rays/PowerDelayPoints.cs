/*
 * Reads a space-separated power-delay text file. Its first line holds a site id, transmitter and
 * receiver positions and heights, an impulse count and horizontal and vertical RMS values; each
 * later line holds nine numbers. Load checks the first line, then checks each later line and
 * gathers every bad line into one message. PowerDelayPointList starts empty and Load adds nothing
 * to it. ConvertToPower and PowerFromImpedance turn a complex impedance into a decibel level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Numerics;  // have to add a reference, works fine
using System.Windows.Forms;

namespace ALLATIA.Core.FileIO.Rays
{
    public class PowerDelayPoints
    {
        private string _Filename;
        private string _SiteId;
        private double _TxLat, _TxLng, _TxHtAgl;
        private double _RxLat, _RxLng, _RxHtAgl;
        private int _NumberOfImpulses;
        private double _HorizontalRMS;
        private double _VerticalRMS;

        private List<ImpulsePoint> _PowerDelayPointList;

        //
        // Public interface for the Power Delay point calculations
        //
        public string FileName { get { return _Filename; } }
        public string SiteId { get { return _SiteId; } }
        public double TxLatitude { get { return _TxLat; } }
        public double TxLongitude { get { return _TxLng; } }
        public double TxHeightAGL { get { return _TxHtAgl; } }
        public double RxLatitude { get { return _RxLat; } }
        public double RxLongitude { get { return _RxLng; } }
        public double RxHeightAGL { get { return _RxHtAgl; } }
        public double HorizontalRMS { get { return _HorizontalRMS; } }
        public double VerticalRMS { get { return _VerticalRMS; } }

        public List<ImpulsePoint> PowerDelayPointList { get { return _PowerDelayPointList; } }

        /// <summary>
        /// This constructor leaves _Filename null, so Load reports that the file does not exist,
        /// because File.Exists returns false for null.
        /// </summary>
        public PowerDelayPoints()
        {
            _PowerDelayPointList = new List<ImpulsePoint>();
        }

        public PowerDelayPoints(string filename)
        {
            _Filename = filename;
            _PowerDelayPointList = new List<ImpulsePoint>();
        }

        public bool Load()
        {
            string[] seps = { " " };

            if (File.Exists(this._Filename) == false)
            {
                MessageBox.Show("\"" + _Filename + "\" Does not exist!", "Power Delay Points File Read Error");
                return false;
            }

            try
            {
                string[] results = File.ReadAllLines(this._Filename);

                if (results == null)
                {
                    MessageBox.Show("Can't open \"" + _Filename + "\" for reading!", "Power Delay Points File Read Error");
                    return false;
                }
                else if (results.Length < 2)
                {
                    MessageBox.Show("File \"" + _Filename + "\" contains less than 2 lines for reading!", "Power Delay Points File Read Error");
                    return false;
                }

                string line = results[0].Trim();
                if (line.Length < 20)
                {
                    MessageBox.Show("File \"" + _Filename + "\" line 1 is not complete, should have at least 12 pieces in the line!", "Power Delay Points File Read Error");
                    return false;
                }

                // RemoveEmptyEntries lets fields be separated by runs of spaces; tabs are not
                // separators.
                string[] tok = line.Split(seps, StringSplitOptions.RemoveEmptyEntries);
                if (tok.Length < 12)
                {
                    MessageBox.Show("File \"" + _Filename + "\" line 1 is not complete, should have at least 12 pieces in the line!", "Power Delay Points File Read Error");
                    return false;
                }

                // Token layout: 0 is the site id, 3 to 5 the transmitter lat, lng and height, 8 to
                // 10 the receiver lat, lng and height, 11 the impulse count, and 12 and 13 the RMS
                // values; tokens 1, 2, 6 and 7 are not read.
                _SiteId = tok[0];

                // The split drops empty entries, so tok[0] always has at least one character and
                // this check always passes.
                bool ok1 = _SiteId.Length > 0;
                bool ok2 = double.TryParse(tok[3], out _TxLat);
                bool ok3 = double.TryParse(tok[4], out _TxLng);
                bool ok4 = double.TryParse(tok[5], out _TxHtAgl);

                bool ok5 = double.TryParse(tok[8], out _RxLat);
                bool ok6 = double.TryParse(tok[9], out _RxLng);
                bool ok7 = double.TryParse(tok[10], out _RxHtAgl);

                bool okB = int.TryParse(tok[11], out _NumberOfImpulses);
                bool okH = double.TryParse(tok[12], out _HorizontalRMS);
                bool okV = double.TryParse(tok[13], out _VerticalRMS);

                // Latitudes must lie in -90..90 and longitudes in -180..180, inclusive; a failed
                // TryParse leaves its field at 0, which would pass the range test, so each ok flag
                // is checked as well.
                if (ok1 == false || ok2 == false || ok3 == false ||
                    _TxLat < -90.0 || _TxLat > 90.0 || _TxLng < -180.0 || _TxLng > 180.0 || ok4 == false ||
                    ok5 == false || ok6 == false ||
                    _RxLat < -90.0 || _RxLat > 90.0 || _RxLng < -180.0 || _RxLng > 180.0 || ok7 == false ||
                    okB == false || okH == false || okV == false
                    )
                {
                    MessageBox.Show("File \"" + _Filename + "\" line 1 does not contain valid information!", "Power Delay Points File Read Error");
                    return false;
                }

                string errorString = "";
                // Each later line is checked on its own; a short or non-numeric line is recorded
                // with its one-based line number and the loop moves on, so all bad lines are
                // listed together, and a blank line counts as short.
                for (int i = 1; i < results.Length; i++)
                {
                    line = results[i].Trim();
                    tok = line.Split(seps, StringSplitOptions.RemoveEmptyEntries);
                    if (tok.Length < 9)
                    {
                        errorString += "\nAt line # " + (i + 1) + " has less than 9 elements!";
                        continue;
                    }

                    double Actp, Actd, Vctd, Rci, PowerSurplus, imre, imim, imre2, imim2;
                    bool ok_Actp, ok_Actd, ok_Vctd, ok_Rci, ok_Power,
                        ok_imre, ok_imim, ok_imre2, ok_imim2;

                    // The nine fields are read by position, and any tokens after index 8 are
                    // ignored.
                    ok_Actp = double.TryParse(tok[0], out Actp);
                    ok_Actd = double.TryParse(tok[1], out Actd);
                    ok_Vctd = double.TryParse(tok[2], out Vctd);
                    ok_Rci = double.TryParse(tok[3], out Rci);
                    ok_Power = double.TryParse(tok[4], out PowerSurplus);
                    ok_imre = double.TryParse(tok[5], out imre);
                    ok_imim = double.TryParse(tok[6], out imim);
                    ok_imre2 = double.TryParse(tok[7], out imre2);
                    ok_imim2 = double.TryParse(tok[8], out imim2);
                    if (ok_Actp == false || ok_Actd == false || ok_Vctd == false || ok_Rci == false || ok_Power == false || ok_imre == false || ok_imim == false || ok_imre2 == false || ok_imim2 == false)
                    {
                        errorString += "\nAt line # " + (i + 1) + " has element(s) that are not numbers!";
                        continue;
                    }

                    // create a complex number from the reals/imaginaries
                    Complex ci = new Complex(imre, imim);
                    Complex ci2 = new Complex(imre2, imim2);
                }

                // Any recorded line error fails the whole load, even when the other lines were
                // fine.
                if (errorString.Length > 0)
                {
                    MessageBox.Show("Error parsing the file: \"" + _Filename + "\"" + errorString, "Power Delay Points File Read Error");
                    return false;
                }
            }
            catch (Exception)
            {
                // Exceptions from reading the file or indexing tokens end up here with a generic
                // message.
                MessageBox.Show("Error parsing the file: \"" + _Filename + "\"", "Power Delay Points File Read Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Impedance associated with the signal, converted to decibels.
        /// </summary>
        /// <param name="frequency"></param>
        /// <param name="impedance"></param>
        /// <returns></returns>
        double ConvertToPower(double frequency, Complex impedance)
        {
            double x = Complex.Abs(impedance);
            // A zero magnitude only shows a message; execution goes on to the log below, where
            // log10(0) gives negative infinity.
            if (x == 0.0)
            {
                MessageBox.Show("ConvertToPower: Impedance value is 0.");
            }
            // Computes 10·log10(90000·|Z|² / (4737.52·f²)); for example, f = 100 and |Z| = 1 give
            // 90000 / 47375217 ≈ 0.0019, about -27.21.
            return 10d * System.Math.Log10(90000d / (4737.521721613408d * frequency * frequency) * x * x);
        }

        double PowerFromImpedance(double frequency, Complex impedance, double rx_gain, double erp_max)
        {
            // Adds receive gain, maximum ERP and fixed offsets of 30 and 2.15 to the converted
            // level; with the -27.21 example, rx_gain 0 and erp_max 10 give about 14.94.
            return ConvertToPower(frequency, impedance) + rx_gain + erp_max + 30.0 + 2.15;
        }
    }
}
