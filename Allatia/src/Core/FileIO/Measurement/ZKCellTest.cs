using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ALLATIA.Core.FileIO.Measurement
{
	//
	// Sample line (one line):
	//	Latitude logged -- log_info
	//  $RXGPS,10270,"c6f4fe4d-482a-4109-bf27-9f51eb74f5a6",1337001822562,"Xoom","1.0.3"
	//  PU,  0, 1337001831562,"c6f4fe4d-482a-4109-bf27-9f51eb74f5a6",    0,   45
	//  PN,  0, 1337001822562,"c6f4fe4d-482a-4109-bf27-9f51eb74f5a6",    1, 44190   310    78    75  9760 738411 269740 -101 625747   6
	//  PC,  1, 1337001822562,"c6f4fe4d-482a-4109-bf27-9f51eb74f5a6",    1,  449  -101    75    85    17
	//  NG, -8, 1337001822562,"c6f4fe4d-482a-4109-bf27-9f51eb74f5a6",   23,  449   6759619  -844215644
	//  PG,  3, 1337001822562,"c6f4fe4d-482a-4109-bf27-9f51eb74f5a6",   79,  536    73    -1    -8     0   1500    74   273    51  0  c  9760 738411 269755 -101 625748   5
	//  PE,  1, 1337001822562,"c6f4fe4d-482a-4109-bf27-9f51eb74f5a6",   38,  626     0     7    50    59     0     0     0  2 1b6f  9760 738411 269745 -101 625748   5  0000011
	//  RX,425304700,-841679926, 2012.08.15 16:19:25,GPS IS ON,R:01L:
	//
	// Sample usage:
	// Measurement m = new ZKCellTest("5511821815751436917.txt", "(all)");
	// 	m.Load();
	// 
	public class ZKCellTest : Measurement
	{
		/// <summary>
		/// Rows whose server column equals this string are kept. The value "(all)" keeps every row
		/// that has a recognised message type.
		/// </summary>
		string _ServerFilter = "(all)";
		string[] msgType = new string[] { "PU", "RX", "PC", "PG", "PE", "HC", "NG", "PN", "HG", "HE", "PH" };
		/// <summary>
		/// msgCell and rssiCell are 1-based column numbers that match msgType by index. For
		/// example, "PG" takes its server from column 24 and its RSSI from column 28, which are
		/// toks[23] and toks[27].
		/// </summary>
		int[] msgCell    = new int[]    {     38,   30,   23,   24,   38,   30,   21,   29,   24,   38,   29 };	// these are estimated
		int[] rssiCell   = new int[]    {     24,   28,   19,   28,   30,   26,   23,   20,   28,   30,   24 };
		//                                     PU	  
		//                                         RX
		//                                             PC
		//                                                 PG
		//                                                     PE
		//                                                         HC
		//                                                             NG
		//                                                                  PN
		//                                                                     HG
		//                                                                         HE
		//                                                                             PH

		/// <summary>
		/// Default constructor with all options turned on, explicitly forces (all), as opposed to a blank
		/// </summary>
		public ZKCellTest()
			: base()
		{
		}

		public ZKCellTest(string filename, string serverFilter)
			: base()
		{
			AreaStudyType = 5;
			NumOfPoints = 0;
			this._Filename = filename;
			this._ServerFilter = serverFilter;
		}

		/// <summary>
		/// Read and Parse the entire file in memory
		/// </summary>
		public void Load()
		{
			bool filterOnAll = (_ServerFilter == "(all)");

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

			// A file that can't be read, or an empty one, reaches this message.
			if (results == null || results.Length == 0)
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
				for (int lineIdx = 0; lineIdx < results.Length; lineIdx++)
				{
					string line = results[lineIdx];
					line = line.Trim();
					string[] toks = line.Split(',');


					// The condition Length > 12 guarantees that toks[7] and toks[8] exist. The
					// server and RSSI indexes can go up to 37, and both are checked against the
					// number of fields before use.
					if (toks.Length > 12)
					{
						double rssi   = 0.0;
						double dLong  = 0.0;
						double dLat   = 0.0;

						// figure out RSSI
						for (int mIdx = 0; mIdx < 11; mIdx++)
						{
							// toks[0] is the raw first field. The whole line is trimmed, but
							// spaces after the message tag still make the match fail.
							if (msgType[mIdx] == toks[0])
							{
								int serverBytePosition = msgCell[mIdx] - 1;
								if (toks.Length > serverBytePosition && toks.Length > rssiCell[mIdx] - 1)
								{
									if (toks[serverBytePosition] == _ServerFilter || filterOnAll)
									{
										double.TryParse(toks[rssiCell[mIdx] - 1], out rssi);
										// Latitude and longitude are always taken from the 8th and
										// 9th fields, whatever the message type.
										double.TryParse(toks[7], out dLat);		// GPS latitude
										double.TryParse(toks[8], out dLong);	// GPS longitude

										lng.Add(dLong);
										lat.Add(dLat);
										val.Add(rssi);
									}
								}
							}
						}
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
	}
}
