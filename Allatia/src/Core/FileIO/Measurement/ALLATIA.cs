using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ALLATIA.Core.FileIO.Measurement
{
	/// <summary>
	/// Reader for a comma-separated text file with longitude, latitude and value on each line, in
	/// that order.
	/// </summary>
	public class ALLATIA : Measurement
	{

		public ALLATIA(string filename)
		{
			AreaStudyType = 5;
			NumOfPoints = 0;
			this._Filename = filename;
		}

		/// <summary>
		/// A line with exactly three comma-separated fields counts as data, and any other count
		/// marks it as a leading line to skip. This returns true when the line should be skipped.
		/// </summary>
		private bool SkipBogoLine(string line)
		{
			char delim = ',';
			string[] toks = line.Split(delim);
			if (toks.Length == 3)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Read and Parse the entire file in memory
		/// </summary>
		public void Load(bool bReadFirstLine)
		{
			int line_index = 0;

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

			if (bReadFirstLine)
			{ // read header - which contains area study type - if specified
				// When the first line is a header, data starts at index 1. A header that is not an
				// integer aborts the load with an exception and is not reported in a message box.
				line_index = 1;
				string line = results[0];
				int n = AreaStudyType;
				bool ok = int.TryParse(line, out n);
				if (ok == false)
				{
					throw new Exception("Error trying to read study type in file \"" + _Filename + "\"!");
				}
				AreaStudyType = n;
				}
			else
			{ // look for a bogo-line - but don't change NumOfPoints or Area Study Type
				// Only the first line is tested, so an empty file throws here because results[0]
				// does not exist.
				bool ok = SkipBogoLine(results[0]);
				line_index = (ok ? 1 : 0);
			}

			// attempt to parse and load up the lines
			NumOfPoints = 0;
			List<double> lat = new List<double>();	
			List<double> lng = new List<double>();
			List<double> val = new List<double>();
			try
			{
				for (int index = line_index; index < results.Length; index++)
				{
					string line = results[index];
					// Blank lines are skipped. A line with fewer than three fields makes toks[2]
					// throw, which ends the whole load with no points stored.
					if (line == "") continue;
					char delim = ',';
					string[] toks = line.Split(delim);

					double latitude = 0.0;
					// A line with a field that fails to parse is skipped and adds no point.
					if (!double.TryParse(toks[1], out latitude)) continue;

					double longitude = 0.0;
					if (!double.TryParse(toks[0], out longitude)) continue;

					double measurement = 0.0;
					if (!double.TryParse(toks[2], out measurement)) continue;
					val.Add(measurement);
					lng.Add(longitude);
					lat.Add(latitude);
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
				// The arrays are replaced only when at least one point was read. Otherwise any
				// arrays from an earlier load are kept while NumOfPoints is 0.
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
	}
}
