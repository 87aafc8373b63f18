using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace ALLATIA.Core.FileIO.Measurement
{
	/// <summary>
	/// Reader for whitespace- or comma-separated lines. The signal value comes from column
	/// _SignalDataColumn, and the coordinates are integers in millionths of a degree.
	/// </summary>
	public class STI : Measurement
	{
		private int _SignalDataColumn = 8;

		public STI()
			: base()
		{
		}

		/// <summary>
		/// The signalDataColumn argument is the data column counted after the nine leading fields,
		/// as MeasurementData.GetNumOfDataFieldsForSTI counts them, so column 1 is token 9.
		/// </summary>
		public STI(string filename, int signalDataColumn)
			: base()
		{
			_SignalDataColumn = 8 + signalDataColumn;
			AreaStudyType = 5;
			NumOfPoints = 0;
			this._Filename = filename;
		}

		/// <summary>
		/// Read and Parse the entire file in memory
		/// </summary>
		public void Load()
		{
			List<string> results = null;
			try
			{
				results = Read(_Filename);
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

			// attempt to parse and load up the lines
			NumOfPoints = 0;
			List<double> lat = new List<double>();	
			List<double> lng = new List<double>();
			List<double> val = new List<double>();
			try
			{
				for(int i = 0; i < results.Count; i++)
				{
					string line = results[i];
					// Replace commas with spaces, removing any multiple spaces
					line = line.Replace(',',' ');	// replace comma w/ space
					line = System.Text.RegularExpressions.Regex.Replace(line, @"\s+", " ");	// remove multidoubel spaces
					line = line.Trim();				// remove leading and trailing whitespace
					// Blank lines are skipped. Any other line left with no separator stops the load
					// at once with nothing stored.
					if (line.Length == 0)
					{
						continue;
					}
					if (line.Contains(' ') == false)
					{
						return;	// no spaces, something really is wrong; it could be the wrong file type, because we're expecting spaces
					}
                    // Split() with no arguments splits on whitespace. Because runs of spaces were
                    // collapsed and the line was trimmed, no empty tokens appear.
                    string[] toks = line.Split();   // this is wacky, but it works, because the necessary tokens are never blank

					// Lines with fewer than 16 tokens are skipped without any message.
					if (toks.Length >= 16)
					{
                        double dLat = 0.0;
	                    double dLong = 0.0;
						double dVal = 0.0;

						double.TryParse(toks[_SignalDataColumn], out dVal);
						double.TryParse(toks[1], out dLat);
						double.TryParse(toks[2], out dLong);
						// Example: 42123456 / 1e6 = 42.123456 degrees.
						dLong /= 1e6;
                        dLat /= 1e6;
						
						lng.Add(dLong);
						lat.Add(dLat);
						val.Add(dVal);
					}
				}
			}
			catch (Exception)
			{
				MessageBox.Show("Error parsing the Measurement file: \"" + _Filename + "\"", "Error");
				return;
			}

			// copy lists to arrays
			if (val.Count > 0)
			{
				NumOfPoints = val.Count;
				Latitudes = new double[NumOfPoints];
				Longitudes = new double[NumOfPoints];
				Values = new double[NumOfPoints];

				for (int i = 0; i < NumOfPoints; i++)
				{
					Latitudes[i] = lat[i];
					Longitudes[i] = lng[i];
					Values[i] = val[i];
				}
			}
		}

		/// <summary>
		/// Read all the lines from a file and put them into a list of strings
		/// If there is nothing in the file, an empty list is returned.
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public static List<string> Read(string filename)
		{
			List<string> reult = new List<string>();
			using (StreamReader inStream = new StreamReader(filename))
			{
				string line = inStream.ReadLine();
				// ReadLine returns null only at end of stream, so an empty file gives an empty
				// list and never null.
				if (line == null) // probably not possible, but who knows - maybe it's a Windows thing
				{
					return reult;
				}
				reult.Add(line);
				while (line != null)
				{
					line = inStream.ReadLine();
					if (line != null)
					{
						reult.Add(line);
					}
				}
			}
			return reult;
		}
	}
}
