/*
 * A dialog that shows an update notice and lets the user upgrade now or postpone a reminder. The
 * constructor parses the message as XML with a required Notes element and an optional Url element,
 * and shows a link followed by the notes. If parsing fails, it shows the raw text instead.
 * Window_Loaded binds the reminder choices to the combo box, and the set-reminder button turns the
 * selected key into a date, saves it through LocalOperations and closes. The upgrade button closes
 * with DialogResult true, which tells a ShowDialog caller that the user chose to upgrade.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using System.Diagnostics;

namespace ALLATIA.NetworkUtil
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        [StructLayout(LayoutKind.Sequential)]
        public class ProgOptions
        {
        }

        enum ReminderTimes { OneDay, TwoDays, OneWeek, OneMonth, Never };
        /// <summary>
        /// Filled in Window_Loaded and bound to cmbRemindMe: the keys become selected values and
        /// the strings become display text.
        /// </summary>
        Dictionary<ReminderTimes, string> remindMe = new Dictionary<ReminderTimes, string>();

        public MainWindow(string message)
        {
            InitializeComponent();
            // Null is turned into an empty string so that StringReader gets a string and the catch
            // has text to show.
            if (message == null) message = "";
            try
            {
                using (var reader = XmlReader.Create(new StringReader(message)))
                {
                    var root = XElement.Load(reader);
                    // Notes is required: if the element or its text attribute is missing, the
                    // access throws and control goes to the raw-text fallback.
                    var notes = root.Element("Notes");
                    string notesText = notes.Attribute("text").Value.ToString();
                    var url = root.Element("Url");
                    // Url is optional, but when it is present, both its text and url attributes
                    // must exist.
                    string urlText = (url != null) ? url.Attribute("text").Value.ToString() : "";
                    string urlSrc = (url != null) ? url.Attribute("url").Value.ToString() : "";

                    Run notesRun = new Run(notesText);

                    Hyperlink hyperlink = null;
                    // A link is built only for non-blank link text; new Uri throws on a malformed
                    // or relative url, which also leads to the fallback.
                    if (!String.IsNullOrWhiteSpace(urlText))
                    {
                        Run urlRun = new Run(urlText);
                        hyperlink = new Hyperlink(urlRun) { NavigateUri = new Uri(urlSrc) };
                        hyperlink.RequestNavigate += hyperlink_RequestNavigate;
                    }

                    // The inlines are rebuilt in order: the link, then a line break, then the
                    // notes.
                    textMessage.Inlines.Clear();
                    if (hyperlink != null)
                    {
                        textMessage.Inlines.Add(hyperlink);
                        textMessage.Inlines.Add("\n");
                    }
                    textMessage.Inlines.Add(notesRun);
                }
            }
            catch (Exception) { 
                // Any failure, such as plain non-XML text, shows the whole message unchanged.
                textMessage.Text = message; 
            }
        }

        void hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.ToString());
        }

        private void textBlock1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("http://www.product-vendor.example/support/maintenance.html");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            remindMe.Add(ReminderTimes.OneDay, "Remind me in one day");
            remindMe.Add(ReminderTimes.TwoDays, "Remind me in two days");
            remindMe.Add(ReminderTimes.OneWeek, "Remind me in one week");
            remindMe.Add(ReminderTimes.OneMonth, "Remind me in one month");
            remindMe.Add(ReminderTimes.Never, "Turn off reminder");
            cmbRemindMe.ItemsSource = remindMe;
            cmbRemindMe.SelectedValuePath = "Key";
            cmbRemindMe.DisplayMemberPath = "Value";
            // Preselecting the first entry (OneDay) gives SelectedValue a value before the button
            // is clicked.
            cmbRemindMe.SelectedIndex = 0;

        }

        private void btnSetReminder_Click(object sender, RoutedEventArgs e)
        {
            // SelectedValue is the dictionary key because SelectedValuePath is "Key".
            ReminderTimes selected = (ReminderTimes)cmbRemindMe.SelectedValue;
            bool remindMeSet = false;
            switch (selected)
            {
                case ReminderTimes.OneDay:
                    // Dates count from midnight today, so a choice made at 15:00 gives midnight at
                    // the start of the next day.
                    remindMeSet = LocalOperations.SetRemindMeDate(DateTime.Now.Date.AddDays(1));
                    break;
                case ReminderTimes.TwoDays:
                    remindMeSet = LocalOperations.SetRemindMeDate(DateTime.Now.Date.AddDays(2));
                    break;
                case ReminderTimes.OneWeek:
                    remindMeSet = LocalOperations.SetRemindMeDate(DateTime.Now.Date.AddDays(7));
                    break;
                case ReminderTimes.OneMonth:
                    remindMeSet = LocalOperations.SetRemindMeDate(DateTime.Now.Date.AddMonths(1));
                    break;
                case ReminderTimes.Never:
                    // DateTime.MaxValue stands for a date that is never reached, which turns the
                    // reminder off.
                    remindMeSet = LocalOperations.SetRemindMeDate(DateTime.MaxValue);
                    break;
            }
            if (!remindMeSet)
            {
                MessageBox.Show("There was an error saving the settings to your allatia.ini file. Please contact support if this problem persists.", "Error Saving allatia.ini", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // The window closes even when saving fails; DialogResult is left unset here, unlike in
            // the upgrade path.
            this.Close();
        }

        private void btnUpgrade_Click(object sender, RoutedEventArgs e)
        {
            // True tells a caller that used ShowDialog that the user chose to upgrade.
            DialogResult = true;
            this.Close();
        }

    }
}
