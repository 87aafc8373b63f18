using System.IO;
using System.Windows.Forms;

namespace ALLATIA.Util.Help
{
    /// <summary>
    /// Opens the suite's help file (help\ALLATIA.chm in the install folder) at a topic.
    /// </summary>
    public static class CSharpHelpEngine
    {
        const string HELP_FILE = @"help\ALLATIA.chm";

        /// <summary>Does nothing when the help file is not installed.</summary>
        public static void openHelpContents(string topic)
        {
            string helpFile = DataPath.GetInstallDir() + HELP_FILE;
            if (!File.Exists(helpFile))
                return;
            System.Windows.Forms.Help.ShowHelp(null, helpFile, HelpNavigator.KeywordIndex, topic);
        }
    }
}
