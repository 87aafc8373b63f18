using System;
using System.IO;
using System.Windows.Forms;

namespace allatia.projectUtils
{
    /// <summary>
    /// Reports exceptions caught by the wrappers: appends them to the log file and, while UseGUI
    /// is set, shows them in a message box.
    /// </summary>
    public static class NotifyAndLog
    {
        public static bool UseGUI = true;
        public static string LogFileLocation = Path.Combine(Path.GetTempPath(), "AllatiaCsLog.txt");

        public static void ReportException(string where, Exception ex, string compileInfo)
        {
            string text = DateTime.Now.ToString("s") + " " + where + Environment.NewLine + compileInfo + Environment.NewLine + ex + Environment.NewLine;
            try
            {
                File.AppendAllText(LogFileLocation, text);
            }
            catch (Exception)
            {
            }
            if (UseGUI)
            {
                MessageBox.Show(ex.Message + Environment.NewLine + Environment.NewLine + compileInfo, where, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }

    /// <summary>Connectivity check the native side calls to see that the kernel answers.</summary>
    public static class HelloWorld
    {
        public static void Show()
        {
            MessageBox.Show("Hello World from " + typeof(HelloWorld).Assembly.GetName().Name, "HelloWorld");
        }
    }

    /// <summary>The install and project folders the native program passes in.</summary>
    public static class PathsForSigPro
    {
        public static string SigProInstallPath = "";
        public static string SigProProjectPath = "";

        public static void ShowWorkingPaths()
        {
            MessageBox.Show("Install path: " + SigProInstallPath + Environment.NewLine + "Project path: " + SigProProjectPath, "Working paths");
        }
    }

    public static class Culture
    {
        /// <summary>Makes every thread format numbers the invariant way (dot decimal separator).</summary>
        public static void ActivateInvariantCulture()
        {
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = ci;
        }
    }

    /// <summary>Shows a singleton's state in a plain text window (the StatusDisplay entries).</summary>
    public static class StatusWindow
    {
        public static void Show(string title, string text)
        {
            if (!NotifyAndLog.UseGUI || !Environment.UserInteractive)
            {
                Console.WriteLine(title + Environment.NewLine + text);
                return;
            }
            MessageBox.Show(text, title);
        }
    }
}
