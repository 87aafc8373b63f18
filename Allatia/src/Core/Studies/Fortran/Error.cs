using System;
using System.IO;
using ALLATIA.Util;
using System.Windows.Forms;

namespace ALLATIA.Core.Studies.Fortran
{
    /// <summary>
    /// Wrapper methods for communications with the Fortran code in NewAEDT
    /// </summary>
    public class Error
    {
        /// <summary>
        /// This function is used to test for an error condition within the existing fortran code.  There are
        /// some errors which are provided which currently get displayed within the banner page list.  
        /// </summary>
        /// <param name="format"></param>
        /// <param name="errorNum"></param>
        /// <param name="bDisplayError"></param>
        /// <param name="bReadFortranFile"></param>
        /// <returns></returns>
        public static string ReportFtnError(string format, int errorNum,  bool bDisplayError = true, bool bReadFortranFile = true)
        {
            string errorText = "";
            // Codes from 9801 to 9899 mean the native side never wrote its code. A message box is
            // shown for them, and because they are above 1001, an empty string is then returned.
            if (errorNum > 9800 && errorNum < 9900)
            {
                MessageBox.Show("Fortran fails to set error: " + errorNum, "Error");
            }
            // Codes above 1001 produce no text and no message beyond the one above.
            if (errorNum > 1001)
                return "";

            bool argsPositioned = false;
            // If the format contains "{1}", that placeholder is replaced with the first line of
            // the native error file, or with the code when the file is absent. Otherwise the text
            // is appended after the format.
            if (format.Contains("{1}"))
                argsPositioned = true;
            if (argsPositioned || bReadFortranFile)
            {
                string strPath = DataPath.MakeCacheFileName("ftn_err.txt");    // Fortran file
                if (File.Exists(strPath))
                {
                    string[] fileLines = File.ReadAllLines(strPath);
                    // An existing but empty error file returns an empty string and shows nothing,
                    // even when bDisplayError is true.
                    if (fileLines == null || fileLines.Length == 0)
                        return "";
                    if (argsPositioned)
                        errorText = format.Replace("{1}", fileLines[0]);
                    else
                        errorText = format + " \n" + fileLines[0];
                }
                else
                {
                    if (argsPositioned)
                        errorText = format.Replace("{1}", errorNum.ToString());
                    else
                        errorText = format + " " + errorNum.ToString();
                }
            }
            else errorText = format + " " + errorNum.ToString();
            if (bDisplayError)
                MessageBox.Show(errorText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return errorText;
        }
		
    }
}
