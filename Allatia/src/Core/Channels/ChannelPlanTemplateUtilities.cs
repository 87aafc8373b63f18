using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace ALLATIA.Core.Channels
{
    /// <summary>
    /// Static helpers for reading, writing and splitting channel plan template files.
    /// </summary>
    class ChannelPlanTemplateUtilities
    {
        /// <summary>
        /// read the cpt file and return contents of file as a list of string
        /// <para>This routine is used both for obtaining column name and the</para>
        /// <para>rest of the data (which is why the startRow and rowsToRead</para>
        /// <para> are needed).</para>
        /// </summary>
        /// <param name="fileName">name of file</param>
        /// <param name="startRow">pointer to row to start reading from the file</param>
        /// <param name="rowsToRead">number of rows to read from file</param>
        /// <returns>returns list of string that was read from file</returns>
        public static List<string> ReadCPTFile(string fileName, int startRow, int rowsToRead)
        {
            List<string> returnData = new List<string>();
            //check that we got a file name
            if (fileName.Length < 1)
            {
                throw new CPTException(CPTExceptionEnum.NoFileFound, " channel plan template file name is blank.");
            }

            //check that the file is there
            FileInfo fileInfo = new FileInfo(fileName);
            if (!fileInfo.Exists)
            {
                throw new CPTException(CPTExceptionEnum.NoFileFound, fileName + " file does not exist.");
            }

            //check that there is information in the file
            if (fileInfo.Length < 10)
            {
                throw new CPTException(CPTExceptionEnum.FileMissingData, fileName + " file missing data.");
            }

            string line;
            StreamReader input = null;
            try
            {
                input = new StreamReader(fileName);
                // Rows are counted from 1, so startRow 1 is the first line; for example startRow 2
                // with rowsToRead 3 returns lines 2, 3 and 4.
                int rowCnt = 1;
                while ((line = input.ReadLine()) != null)
                {
                    // A negative rowsToRead means read to the end of the file.
                    if (rowsToRead > -1 && rowCnt >= (startRow + rowsToRead))
                    {
                        break;
                    }

                    if (rowCnt >= startRow)
                    {
                        returnData.Add(line); //returnData is a list of string containing csv
                    }
                    rowCnt++;
                }


            }
            catch (Exception e)
            {
                CPTExceptionEnum exType = CPTExceptionEnum.ReadError;
                // Keeps the type of a CPTException raised inside; anything else is reported as
                // ReadError with the full exception text as the message.
                if (e.GetType().ToString().EndsWith("CPTException"))
                {
                    exType = ((CPTException)e).ExceptionType;
                }
                throw new CPTException(exType, e.ToString());
            }
            finally
            {
                if (input != null) input.Close();
            }
            return returnData;
        }

        /// <summary>
        /// write cpt file
        /// </summary>
        /// <param name="fileName">path to file</param>
        /// <param name="fileRows">rows of the file</param>
        public static void WriteCPTFile(string fileName, List<string> fileRows)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            // Asks the user before overwriting, so this needs a UI thread; answering No returns
            // without writing or signalling.
            if (fileInfo.Exists)
            {
                if (MessageBox.Show("cpt file: " + fileName + " already exists.  Do you want to overwrite it?",
                    "File does not exist", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
            }
            StreamWriter output = null;
            try
            {
                output = new StreamWriter(fileName);
                foreach (string row in fileRows)
                {
                    output.WriteLine(row);
                }
            }
            catch (Exception e)
            {
                // Other failures become WriteError, with the exception text as the message.
                CPTExceptionEnum exType = CPTExceptionEnum.WriteError;
                if (e.GetType().ToString().EndsWith("CPTException"))
                {
                    exType = ((CPTException)e).ExceptionType;
                }
                throw new CPTException(exType, e.ToString());
            }
            finally
            {
                if (output != null) output.Close();
            }

        }

        /// <summary>
        /// adds spaces before all words that start with capital
        /// this is used to add spaces between words in
        /// words like "ThisIsAPropText".  " This Is A Prop Text"
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static string UpSpaceSplit(Match m)
        {
            string x = m.ToString();
            return " " + x;
        }

        /// <summary>
        /// Parses csv line into words
        /// separated table columns by comma
        /// </summary>
        /// <param name="csvLine"></param>
        /// <returns></returns>
        public static List<string> ParseCSVLine(string csvLine)
        {
            List<string> lineData = new List<string>();
            // A null csvLine throws on Trim, so the null test below never sees null.
            string uncrackedCsvLine = csvLine.Trim();
            if (uncrackedCsvLine != null && uncrackedCsvLine.Length > 0)
            {
                // A trailing comma is added so the last field is flushed by the same code as the
                // others; "a,b" becomes "a,b," and yields two fields.
                if (!uncrackedCsvLine.EndsWith(","))
                {
                    uncrackedCsvLine = uncrackedCsvLine + ",";
                }
                if (uncrackedCsvLine.Length > 0 && uncrackedCsvLine.IndexOf(",") > -1)
                {
                    string value = "";
                    bool foundQuote = false;
                    bool foundDblQuote = false;

                    // A field opened by a quote keeps commas until a second quote has been seen;
                    // quote characters stay in the value. Unquoted fields are not trimmed, quoted
                    // ones are.
                    foreach (char c in uncrackedCsvLine)
                    {
                        if (c.Equals(','))
                        {
                            if (foundQuote)
                            {
                                if (foundDblQuote)
                                {
                                    lineData.Add(value.Trim());
                                    value = "";
                                    foundQuote = false;
                                    foundDblQuote = false;
                                }
                                else
                                {
                                    value = value + c;
                                }
                            }
                            else
                            {
                                lineData.Add(value);
                                value = "";
                            }
                        }
                        else if (c.Equals('"'))
                        {
                            if (!foundQuote)
                            {
                                // A third quote in one field is kept as text and changes no state.
                                foundQuote = true;
                            }
                            else if (!foundDblQuote)
                            {
                                foundDblQuote = true;
                            }
                            value = value + c;
                        }
                        else
                        {
                            value = value + c;
                        }
                    }
                }
            }
            // An empty or blank line gives an empty list.
            return lineData;
        }
    }
}
