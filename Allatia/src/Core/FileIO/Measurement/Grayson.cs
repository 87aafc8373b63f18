using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ALLATIA.Core.FileIO.Measurement
{
	/// <summary>
	/// Reader for a fixed-column format in which 'R' lines set exponents and 'G' lines carry
	/// coordinates.
	/// </summary>
	public class Grayson : Measurement
	{

		public Grayson(string filename)
			: base()
		{
			AreaStudyType = 5;
			NumOfPoints = 0;
			this._Filename = filename;
		}

		/// <summary>
		/// Read and Parse the entire file in memory
		/// </summary>
		public void Load()
		{
			// slurp in the entire file
			string[] results = null;
			try
			{
				results = File.ReadAllLines(this._Filename);
			}
			catch (Exception)
			{
				results = null;
			}

			if (results == null)
			{
				MessageBox.Show("Can't open \"" + _Filename + "\" for reading!", "Measurement File Read Error");
				return;
			}

			AreaStudyType = 5;
			NumOfPoints = 0;

			// attempt to parse and load up the lines
			List<double> longt = new List<double>();
			List<double> latt = new List<double>();
			List<double> decV = new List<double>();

			//R 00, LngExp, 084, LatExp, 084, LevExp, 002, xxx
			//R 00, LngExp, 0-4, LatExp, 0-4, LevExp, 0-2, xxx
			int lngExp = 0; int latExp = 0; int levExp = 0;
			try
			{
				for (int i = 0; i < results.Length; i++)
				{
					string line = results[i];

					// An empty line throws here, and the catch below reports it, so
					// parsing stops at the first empty line. Points gathered up to that line are
					// kept.
					if (line[0] == 'R')
					{
						// A wrong length is reported but the line is still parsed. The three
						// exponents are taken as the last 9 characters, split into 3-character
						// groups.
						if (line.Length != 25)
						{
							MessageBox.Show("Malformed line in input file \"" + _Filename + "\"!\n(line #" + (i + 1) + ")");
						}

						string lngEXP = line.Substring(line.Length - 9, 3);
						int.TryParse(lngEXP, out lngExp);

						string latEXP = line.Substring(line.Length - 6, 3);
						int.TryParse(latEXP, out latExp);

						string levEXP = line.Substring(line.Length - 3, 3);
						int.TryParse(levEXP, out levExp);
					}
					else if (line[0] == 'G')
					{
						//G.1, LngVal, -088.164980, T, LatVal, 041.758339
						//G.1, LngVal, -88,164980, T, LatVal, 41,758339
						if (line.Length < 28)
						{
							// A short line is reported and parsing goes on. Substring(19, 10) then
							// throws on any line shorter than 29 characters, which ends the loop.
							MessageBox.Show("Malformed line in input file \"" + _Filename + "\"!\n(line #" + (i + 1) + ")");
						}

						double lng = 0.0;
						double lat = 0.0;
						// Longitude is read from characters 8 to 18 and latitude from characters
						// 19 to 28, so the fixed layout of the sample line must hold.
						string lngVal = line.Substring(8, 11);
						bool ok = double.TryParse(lngVal, out lng);
						if (ok)
						{
							string latVal = line.Substring(19, 10);
							ok = double.TryParse(latVal, out lat);
						}

						if (ok == false)
						{
							MessageBox.Show("Malformed line in input file \"" + _Filename + "\"!\n(line #" + (i + 1) + ")");
						}
						else
						{
							latt.Add(lat);
							longt.Add(lng);
							// The stored value is the negated latitude exponent taken from the
							// most recent 'R' line. If no 'R' line came first, it is 0.
							decV.Add( - latExp);
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error while reading input file \"" + _Filename + "\"!\n" + ex.Message, "Measurement File Read Error");
			}

			// copy lists to arrays
			if (decV.Count > 0)
			{
				NumOfPoints = decV.Count;
				Latitudes = new double[NumOfPoints];
				Longitudes = new double[NumOfPoints];
				Values = new double[NumOfPoints];

				for (int i = 0; i < NumOfPoints; i++)
				{
					Latitudes[i] = latt[i];
					Longitudes[i] = longt[i];
					Values[i] = decV[i];
				}
			}
		}
	}
}
