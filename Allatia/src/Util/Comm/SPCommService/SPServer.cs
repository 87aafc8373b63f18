namespace ALLATIA.Util.Comm.SPCommService
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ALLATIA.WinUtil;

    /// <summary>
    /// The SignalPro end of the link to the external Earth viewer: hosts SignalProService for the
    /// viewer, starts and closes the viewer process, and queues the messages the viewer fetches
    /// with EDXSP_RequestQueuedMessage. The addresses and the viewer program are settings of the
    /// [SignalPro] section of allatia.ini (serviceAddress, clientAddress, viewer).
    /// </summary>
    public class SPServer
    {
        private static SPServer theServer;
        private static readonly Queue<Message> messageQueue = new Queue<Message>();
        private static WaitDlg waitDlg;
        private ServiceHost serviceHost;
        private Process geProcess;

        /// <summary>Where SignalProService listens for the viewer.</summary>
        public static string ServiceAddress { get; private set; } = "http://127.0.0.1:45010/SignalPro";

        /// <summary>Where the viewer's IGep service listens for the queued messages.</summary>
        public static string ClientAddress { get; private set; } = "http://127.0.0.1:45011/GepComm";

        /// <summary>True while the service is up and the viewer has not closed.</summary>
        public static bool IsAvailable()
        {
            return theServer != null;
        }

        public static SPServer GetServer()
        {
            if (theServer == null)
                theServer = new SPServer();
            return theServer;
        }

        public static Message PopQueuedMessage()
        {
            lock (messageQueue)
                return messageQueue.Count > 0 ? messageQueue.Dequeue() : null;
        }

        public static int QueuedMessageCount()
        {
            lock (messageQueue)
                return messageQueue.Count;
        }

        /// <summary>
        /// The viewer has closed: drops the queue and stops the service.
        /// </summary>
        public static void Reset()
        {
            SPServer server = theServer;
            theServer = null;
            lock (messageQueue)
                messageQueue.Clear();
            CloseWaitDlg();
            if (server != null && server.serviceHost != null)
                Task.Factory.StartNew(server.serviceHost.Close);
        }

        public static void CloseWaitDlg()
        {
            WaitDlg dlg = waitDlg;
            waitDlg = null;
            if (dlg != null)
                dlg.BeginInvoke(new Action(dlg.Close));
        }

        /// <summary>
        /// Starts the service and the viewer (told both addresses and the project folder on its
        /// command line), queues the first message and waits in a dialog until the viewer reports.
        /// </summary>
        public void Start(string projectDir, Link firstMsg)
        {
            IniParser ini = new IniParser(Path.Combine(DataPath.CommonDir, "config", "allatia.ini"));
            ServiceAddress = Setting(ini, "serviceAddress", ServiceAddress);
            ClientAddress = Setting(ini, "clientAddress", ClientAddress);
            string viewer = Setting(ini, "viewer", DataPath.GetInstallDir() + "EarthViewer.exe");

            serviceHost = new ServiceHost(typeof(SignalProService), new Uri(ServiceAddress));
            serviceHost.AddServiceEndpoint(typeof(ISignalPro), new BasicHttpBinding(), "");
            serviceHost.Open();
            theServer = this;
            if (firstMsg != null)
                lock (messageQueue)
                    messageQueue.Enqueue(firstMsg);

            waitDlg = new WaitDlg(false) { FirstString = "Starting the Earth viewer..." };
            waitDlg.Show();
            geProcess = Process.Start(new ProcessStartInfo(viewer, "\"" + ServiceAddress + "\" \"" + ClientAddress + "\" \"" + projectDir + "\"") { UseShellExecute = false });
            geProcess.EnableRaisingEvents = true;
            geProcess.Exited += (sender, e) => { if (theServer == this) Reset(); };
        }

        public void CloseGEProcess()
        {
            if (geProcess != null && !geProcess.HasExited)
                geProcess.Kill();
            Reset();
        }

        /// <summary>
        /// Has the viewer show this link alone.
        /// </summary>
        public void OnlyShowLink(string linkID)
        {
            ALLATIA.Util.Comm.GepCommClient.GepCommClient gepClient = new ALLATIA.Util.Comm.GepCommClient.GepCommClient();
            gepClient.OnlyShowLink(linkID);
            gepClient.Close();
        }

        private static string Setting(IniParser ini, string key, string defaultValue)
        {
            string value = ini.GetSetting("SignalPro", key);
            return string.IsNullOrWhiteSpace(value) ? defaultValue : value;
        }
    }
}
