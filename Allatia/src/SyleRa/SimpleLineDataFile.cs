/*
 * Loads a comma-delimited text file into rows of string fields when constructed, and writes those
 * rows back using the supplied column definitions. ReadFile splits each line with ReadNext, which
 * strips a surrounding pair of single quotes from a field. Save asks for a path only when no file
 * has been read, then WriteFile builds the whole text in memory and writes it in a single call.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SyleRa
{
	class SimpleLineDataFile
	{

        private List<List<String>> m_Rows = new List<List<String>>();
	    public List<List<string>> Rows 
		{
			get { return m_Rows; }
		}

		private List<GridColumnDef> m_ColumnDefs;
		private string m_Filename = "";
		public string Filename 
		{
			get { return m_Filename; }
		}

        /// <summary>
        /// Stays true if ReadFile returns early on an empty name, so Save then asks for a path.
        /// </summary>
        private bool m_bNewFile = true;
        private bool m_bFileRead;
        private SaveFileDialog m_SaveFileDlg= new SaveFileDialog();

		public SimpleLineDataFile(string filename, List<GridColumnDef> columnDefs)
		{
			m_Filename = filename;
			m_ColumnDefs = columnDefs;
			ReadFile();
		}

		//--------------------------------------------------
		//	Read the file and count the number of lines to be imported
		//--------------------------------------------------
		bool ReadFile()
		{
			if ( m_Filename.Length <= 0 )
			{
				MessageBox.Show("Must have a valid file name.", "Filename error", 
					MessageBoxButtons.OK ,MessageBoxIcon.Error);
				return false;
			}
			m_Rows.Clear();
			using (StreamReader reader = new StreamReader(m_Filename))
			{
				this.m_bNewFile = false;
				String currentline;
				int iRead = 0;
				// Every line becomes a row, even a blank one, which gives an empty field list.
				while ((currentline = reader.ReadLine()) != null)
				{
					int iEnd = 0;
                    List<string> line = new List<string>();
					try
					{
						while (iEnd < currentline.Length)
						{
							string theString = ReadNext(ref iEnd, currentline);
							line.Add(theString);
						}
					}
					catch{}   //parsing error.  continue with what we have
					m_Rows.Add(line);
					iRead++;
				}
				reader.Close();
			}
			this.m_bFileRead = true;
			return true;
		}

		//--------------------------------------------
		//	ReadNext - read the next comma delimited string from the line
		//--------------------------------------------
		string ReadNext(ref int iEnd, string theLine)
		{
			int iStart = 0;
			String firstChar = theLine.Substring(iEnd, 1);
			if (firstChar == " ")
				iEnd++;

			iStart = iEnd;
			if (theLine[iStart].Equals('\''))
			{
				// An unmatched quote makes this -1, and the comma search below then throws.
				iEnd = theLine.IndexOf("'", iStart+1);
			}
			// Searching for the comma from the closing quote keeps commas inside quotes in the
			// field.
			int ix = iEnd;
			iEnd = theLine.IndexOf(",", ix);
			if (iEnd == -1)
				iEnd = theLine.Length;
			string theString = theLine.Substring(iStart, iEnd - iStart);
			theString = theString.Trim();
			if ((theString.Length >= 2) && (theString[0] == '\'') && (theString[theString.Length-1] =='\''))
			{
				theString = theString.Substring(1, theString.Length-2);
			}
			iEnd++;
			return theString;
		}

		//------------------------------------------------
		//	Save - save the file
		//------------------------------------------------
		public bool Save()
		{
			// The save dialog only supplies the path; WriteFile then overwrites that file.
			if ( this.m_bNewFile )
			{
				if (this.m_SaveFileDlg.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				this.m_Filename = this.m_SaveFileDlg.FileName;
				this.m_bNewFile = false;
			}
			try
			{
				WriteFile();
				MessageBox.Show("The file " + m_Filename + " was saved.");
			}
			catch(Exception e)
			{
				MessageBox.Show(e.ToString(), "File Write Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			return true;
		}

		private void WriteFile()
		{
			using (StringWriter file = new StringWriter())
			{
				int columnCount = this.m_ColumnDefs.Count;
				foreach (List<string> aLine in this.m_Rows)
				{
                    string line = "";
					// Writes exactly one field per column definition, so a row with fewer fields
					// throws, and Save reports it.
					for (int i=0; i < columnCount; i++)
					{
						if (i > 0)
							line += ",";
						if (this.m_ColumnDefs[i].Type == GridColumnDef.ALLATIA_GridColumnDefType.TEXT)
							line = line + "'" + aLine[i].ToString() + "'";
						else if ((this.m_ColumnDefs[i].Type == GridColumnDef.ALLATIA_GridColumnDefType.FIXED_NUMERIC) || 
							(this.m_ColumnDefs[i].Type == GridColumnDef.ALLATIA_GridColumnDefType.UNIQUE_NUMERIC))
						{
							line += aLine[i].ToString();
						}
						else
						{
							// These fields must parse as numbers, in file form or under the current culture.
							// Math.Round accepts only 0 to 15 digits.
							double value;
							// This parse tries file form first; the fallback parse uses the
							// current culture.
							if (!Double.TryParse(aLine[i].ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
								value = Double.Parse(aLine[i].ToString());
							// Rounds to the column's precision, then writes with a '.' decimal
							// point so ReadFile's comma split stays correct.
							int precision = this.m_ColumnDefs[i].GetPrecision();
							value = Math.Round(value, precision);
							line += value.ToString(CultureInfo.InvariantCulture);
						}
					}
					file.WriteLine(line);
				}
				File.WriteAllText(this.m_Filename, file.ToString());
				file.Close();
			}
		}
	}
}
