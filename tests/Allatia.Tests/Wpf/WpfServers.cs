using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Allatia.Tests.Wpf
{
    /// <summary>Free ports on 127.0.0.1, a temporary common folder with its allatia.ini, and waiting.</summary>
    internal static class WpfServers
    {
        internal static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Makes a common folder whose config\allatia.ini holds the given text.</summary>
        internal static string CommonDir(string ini)
        {
            string dir = Path.Combine(Path.GetTempPath(), "allatia-wpf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "config"));
            File.WriteAllText(Path.Combine(dir, "config", "allatia.ini"), ini);
            return dir;
        }

        internal static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            for (int waited = 0; !condition(); waited += 100)
            {
                if (waited >= milliseconds)
                    return false;
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(100);
            }
            return true;
        }
    }
}
