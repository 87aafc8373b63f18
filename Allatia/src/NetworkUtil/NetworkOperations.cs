using System;
using System.IO;
using System.Text;
using System.ServiceModel;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Collections.Generic;
using ALLATIA.NetworkUtil.ALLATIAService;
using System.Xml.Linq;
using ALLATIA.WinUtil;
using System.Linq;

namespace ALLATIA.NetworkUtil
{
    /// <summary>
    /// A static class to handle all the data transfers to and from the data syncronization server
    /// This requires the update service reference.
    /// </summary>
    public static class NetworkOperations
    {
        #region Async Service Calls

        /// <summary>
        /// We are using a basic http binding that we can set the specific size of
        /// </summary>
        private static BasicHttpBinding binding = new BasicHttpBinding { MaxReceivedMessageSize = 67108864 };

        /// <summary>
        /// Sets remote server address for mxxAssistant
        /// </summary>
        internal static string ServerAddress { get; set; } = "http://updates.example:45008/edxservice.svc";

        /// <summary>
        /// A helper function to wrap async service calls so we can do some updates on the UI thread
        /// </summary>
        /// <typeparam name="T1">Return type of the service operation</typeparam>
        /// <param name="func1">the service operation delegate - makes the service call with no arguments - arguments are passed in a closure for readability</param>
        /// <param name="func2">the UI function - passed the results of the service functions above</param>
        /// <returns>the delegate return value (T1)</returns>
        internal static Task AsyncServiceAndUI<T1>(Func<ALLATIAServiceClient, T1> func1, Action<T1> func2)
        {
            Dispatcher currentUIDispatcher = Dispatcher.CurrentDispatcher;

            return Task.Factory
                .StartNew(() =>
                {
                    T1 result = default(T1);
                    try
                    {
                        using (ALLATIAServiceClient serviceClient = new ALLATIAServiceClient(binding, new EndpointAddress(ServerAddress)))
                        {
                            result = func1(serviceClient);
                        }
                    }
                    catch (System.InvalidOperationException) { }
                    catch (System.Exception) { }
                    return result;
                })
                .ContinueWith(x =>
                {
                    currentUIDispatcher.Invoke(
                        new Action(() => func2(x.Result))
                        );
                });
        }

        /// <summary>
        /// A helper function to execute code in a thread separate from the service, return
        /// to the UI thread for finishing touches
        /// </summary>
        /// <typeparam name="T1">Return type of the initial operation</typeparam>
        /// <param name="func">The operation delegate to be run in a separate thread from the UI
        /// for optmizing responsiveness - makes the call with no arguments - arguments are passed
        /// in a closure to increase readability</param>
        /// <param name="action">The UI operation delegate run after the initial operation and with
        /// the same thread as the UI for things like dialog boxes and setting text boxes</param>
        /// <returns>the Task generated after the operation</returns>
        internal static Task DoAsync<T1>(Func<T1> func, Action<T1> action)
        {
            Dispatcher currentUIDispatcher = Dispatcher.CurrentDispatcher;

            return Task.Factory
                .StartNew(() =>
                {
                    T1 result = default(T1);
                    try
                    {
                        result = func();
                    }
                    catch (System.InvalidOperationException) { }
                    catch (System.Exception) { }
                    return result;
                })
                .ContinueWith(x =>
                {
                    currentUIDispatcher.Invoke(
                        new Action(() => action(x.Result))
                        );
                });
        }

        #endregion

        /// <summary>
        /// Checks the ALLATIA server to see if an update is available for the current installation
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="product"></param>
        /// <param name="manifest"></param>
        /// <param name="bUserAskedToCheck"></param>
        internal static void CheckServerForUpdates(short serial, ALLATIAProduct product, XElement manifest, bool bUserAskedToCheck)
        {
            try
            {
                AsyncServiceAndUI(
                e => e.UpdateAvailableForArchitecture(serial, product, Environment.Is64BitProcess, CurrentProductVersion, manifest),
                response =>
                {
                    if (response != null)
                    {
                        if (response.IsUpdateAvailable)
                        {
                            PromptUserToUpgrade(serial, product, response.UpdateMessage);
                        }
                        else
                        {
                            if (bUserAskedToCheck)
                            {
                                if (string.IsNullOrWhiteSpace(response.UpdateMessage))
                                    MessageBox.Show("You have the most current version installed.", "Update Check");
                                else
                                    MessageBox.Show(response.UpdateMessage, "Update Warning");
                            }
                            else if (!bUserAskedToCheck && !response.IsUpdateAvailable) // check for news updates only if automatically checking for update and there are no updates available.
                            {
                                // load any news updates
                                CheckServerForNewsUpdates(serial, product, manifest);
                            }
                        }
                    }
                    else if (bUserAskedToCheck)  // if the user specifically asks us to check for an update and we can't reach the server...
                    {
                        MessageBox.Show("Could not contact the update server.  Please check your network connection or contact ALLATIA Technical Support.", "Update Check Error");  // let them know what happened so they don't just sit in frustration
                    }
                });

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                UpdateManager.LogFinalResult(e.Message);
            }
        }

        /// <summary>
        /// Prompts the user to upgrade ALLATIA
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="product"></param>
        /// <param name="message"></param>
        /// 
        private static void PromptUserToUpgrade(short serial, ALLATIAProduct product, string message)
        {

            if (ShowUpdateWindow(message))
            {
                try
                {
                    if (!Directory.Exists(UpdateManager.TempALLATIAPath))
                        Directory.CreateDirectory(UpdateManager.TempALLATIAPath);

                    var manifest = LocalOperations.GetManifest();
                    Manifest.AddModuleInfo(manifest);
                    DownloadUpdate(serial, product, manifest);

                }
                catch (System.Security.SecurityException e)
                {
                    UpdateManager.ResetProcessingOptions("The program does not have permissions to access the install directory. " + e.Message);
                }
                catch (Exception err)
                {
                    UpdateManager.ResetProcessingOptions(err.Message + " Update canceled.");
                }
            }
        }

        /// <summary>
        /// Downloads a given update from the server if one is available
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="product"></param>
        /// <param name="manifest"></param>
        static private Task DownloadUpdate(short serial, ALLATIAProduct product, XElement manifest)
        {
            UpdateManager.DownloadInProgress = true;

            return Task.Factory.StartNew(() =>
            {
                try
                {
                    using (ALLATIAServiceClient serviceClient = new ALLATIAServiceClient(binding, new EndpointAddress(ServerAddress)))
                    {

                        // if we have a previous update file lying around (DownloadWasSuccessfulLastTime == false),
                        // trash it (either extracted folder or compressed file)...better safe than sorry...
                        LocalOperations.RemoveLocalFolders();

                        LocalOperations.SaveStreamToDisk(serviceClient.DownloadUpdateForArchitecture(serial, product, Environment.Is64BitProcess, CurrentProductVersion, manifest), UpdateManager.ZipArchivePath);

                        try
                        {
                            // attempt to unpack the retrieved zip file...
                            if (Unpack.UnpackUpdate(UpdateManager.ZipArchivePath, UpdateManager.ArchiveExtractionPath))
                            {
                                // if we successfully unpack the update, delete the zip file
                                // if we do not, that means a file failed to checksum and we want to TRY to download the file again
                                File.Delete(UpdateManager.ZipArchivePath);

                                // install update files on close or restart if download was successful...
                                UpdateManager.InstallUpdatesOnApplicationClose = true;

                                // now download is not in progress...
                                UpdateManager.DownloadInProgress = false;

                                UpdateManager.OnRaiseDownloadCompleted(null);
                            }
                            else
                            {
                                UpdateManager.ResetProcessingOptions("The downloaded update could not be verified. Please try again later.");
                            }
                        }
                        catch (Exception e)
                        {
                            var message = "There was an error unpacking the update: " + e.Message
                             + " Please check that the update folder is not already open in Windows Explorer.";
                            UpdateManager.ResetProcessingOptions(message);
                        }
                    }

                }
                catch (Exception ex)
                {
                    UpdateManager.ResetProcessingOptions("There was an error downloading the update. Please try again later. " + ex.Message);
                }
            });
        }

        /// <summary>
        /// Checks the server to see if there any news updates for the ALLATIA program
        /// </summary>
        /// <param name="serial"></param>
        /// <param name="product"></param>
        /// <param name="xmlString"></param>
        static internal void CheckServerForNewsUpdates(short serial, ALLATIAProduct product, XElement xmlString)
        {
            try
            {
                AsyncServiceAndUI(
                e => e.CheckForNews(serial, product, Environment.Is64BitProcess, CurrentProductVersion, xmlString),
                response =>
                {
                    if (response != null)
                    {
                        // make sure the ini file resides with the other ALLATIA ini files
                        var sbEDXINI = new StringBuilder();
                        sbEDXINI.Append(Util.DataPath.GetALLATIAConfigDir() + "ALLATIA.INI");

                        if (response.NewsAvailable)
                        {
                            string strDlgWidth = "";
                            string strDlgHeight = "";
                            Dictionary<string, string> dictMsgInfo = new Dictionary<string, string>();
                            List<string> lstNewMsg = new List<string>();

                            if (response.XmlString != null)  // check for a structure that had better be filled with stuff...
                            {

                                // deserialize the xml received
                                var logInfo = response.XmlString.Descendants("LogInfo");
                                var dialog = logInfo.Descendants("Dialog");
                                var size = dialog.Descendants("Size").First();
                                strDlgWidth = (string)size.Element("Width");
                                strDlgHeight = (string)size.Element("Height");

                                var msgTypes = logInfo.Descendants("Types");
                                var msgElements = msgTypes.Elements();
                                foreach (XElement newMsgElement in msgElements)
                                {
                                    dictMsgInfo.Add(newMsgElement.Name.ToString(), newMsgElement.Value);
                                }
                            }

                            // Get list of news messages already in the ini
                            ALLATIA.Util.IniParser anIni = new ALLATIA.Util.IniParser(Path.Combine(ALLATIA.Util.DataPath.CommonDir, "config", "allatia.ini"));
                            string[] strKeys = anIni.EnumSection("NEWS");

                            foreach (KeyValuePair<string, string> aMsg in dictMsgInfo)
                            {
                                string strCurrentMsgInIni = anIni.GetSetting("NEWS", aMsg.Key);

                                // See if message does not exist in ini...
                                if (string.IsNullOrWhiteSpace(strCurrentMsgInIni))
                                {
                                    // This is a new message. Record it in the ini file and collect it for display.
                                    ALLATIA.Util.IniParser.WritePrivateProfileString(new StringBuilder("NEWS"), new StringBuilder(aMsg.Key), new StringBuilder(aMsg.Value), sbEDXINI);
                                    lstNewMsg.Add(aMsg.Value);
                                }
                            }

                            if (lstNewMsg.Count > 0)  // Display the new messages
                            {
                                FormattableInformationDlg dlgMessage = new FormattableInformationDlg();

                                int nDlgWidth, nDlgHeight;  // Dialog size sent by the server
                                if (int.TryParse(strDlgWidth, out nDlgWidth) && int.TryParse(strDlgHeight, out nDlgHeight))
                                {
                                    dlgMessage.Height = nDlgHeight;
                                    dlgMessage.Width = nDlgWidth;
                                }

                                dlgMessage.Title = "Latest News";

                                StringBuilder sbMessages = new StringBuilder();  // Build the dialog text into one string

                                foreach (string newMsg in lstNewMsg)
                                {
                                    sbMessages.Append(newMsg + "<p>");
                                }
                                dlgMessage.Html = sbMessages.ToString();

                                dlgMessage.Show();
                            }

                            // Delete news items from ini that are no longer in server list...
                            foreach (string aKey in strKeys)
                            {
                                if (!dictMsgInfo.Keys.Contains(aKey, StringComparer.OrdinalIgnoreCase))
                                {
                                    // does not exist in currently valid news...
                                    ALLATIA.Util.IniParser.WritePrivateProfileString(new StringBuilder("NEWS"), new StringBuilder(aKey), null, sbEDXINI);
                                }
                            }
                        }
                        else
                        {
                            // There are no news messages on the server, so just delete all of the news messages
                            // that may be in the ini file.
                            ALLATIA.Util.IniParser.WritePrivateProfileString(new StringBuilder("NEWS"), null, null, sbEDXINI);
                        }
                    }
                });
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                UpdateManager.LogFinalResult(e.Message);
            }
        }

        /// <summary>
        /// Bundles up all the release version numbers in one object
        /// </summary>
        public static ALLATIA.NetworkUtil.ALLATIAService.Version CurrentProductVersion

        {
            get
            {

                ALLATIA.Util.Version version = ALLATIA.Util.ProgTypeAndOptions.GetVersion();
                ALLATIA.NetworkUtil.ALLATIAService.Version cpVersion = new ALLATIA.NetworkUtil.ALLATIAService.Version
                {
                    Major = version.Major,
                    Minor = version.Minor,
                    Patch = version.Patch,
                    Build = version.Build
                };

                return cpVersion;
            }
        }

        private static bool ShowUpdateWindow(string message)
        {
            MainWindow dlgAskUpdate = new MainWindow(message);
            var result = dlgAskUpdate.ShowDialog();
            return (result.HasValue && result.Value) ? true : false;
        }
    }
}
