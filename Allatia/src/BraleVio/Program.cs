/*
 * Sets up WinForms and runs a KFactorPlotterDialog on a fixed kfactor file path until the dialog
 * closes.
 */
using System;
using System.Windows.Forms;

namespace BraleVio
{
    internal static class Program
    {
        [STAThread]
        private static void MainDisabled()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            KFactorPlotterDialog dialog = new KFactorPlotterDialog("J:\\FIVE_ROUTER\\cache\\kfactor.txt");

            Application.Run(dialog);
        }
    }
}
