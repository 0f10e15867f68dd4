using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ZalneLix.Host;

namespace ZalneLix.Tests
{
    /// <summary>The site the build puts together, served by the start on a free port of this machine.</summary>
    internal static class BuiltSite
    {
        public static readonly string Folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "site"));

        public static SiteHost Start()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return SiteHost.Start(Folder, port);
        }
    }
}
