using System.Windows;
using System.Windows.Controls;

namespace ALLATIA.NetworkUtil
{
    /// <summary>
    /// A window showing HTML text (the news from the update server).
    /// </summary>
    public class FormattableInformationDlg : Window
    {
        private readonly WebBrowser browser = new WebBrowser();
        private string html = "";

        public FormattableInformationDlg()
        {
            Content = browser;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Loaded += (sender, e) => browser.NavigateToString(html);
        }

        public string Html
        {
            get { return html; }
            set { html = value; }
        }
    }
}
