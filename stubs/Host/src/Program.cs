// The start (stands in for the DNN host process): serves the site folder on 127.0.0.1.
//   mono stubs/Host/bin/Debug/ZalneLix.Host.exe [--port 8080] [--site DIR]
// The site folder defaults to /site beside stubs/, where the build puts it together.
using System;
using System.IO;
using System.Threading;

namespace ZalneLix.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            string site = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "site");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--site") site = args[i + 1];
                else return Usage();
            }
            if (args.Length % 2 != 0)
                return Usage();
            site = Path.GetFullPath(site);
            if (!File.Exists(Path.Combine(site, "web.config")))
            {
                Console.Error.WriteLine("No site at " + site + ": run `dotnet build ZalneLix.slnx` first.");
                return 1;
            }

            using (SiteHost host = SiteHost.Start(site, port))
            {
                Console.WriteLine("Serving " + site + " at " + host.Url + "Default.aspx (Ctrl+C stops)");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }

        private static int Usage()
        {
            Console.Error.WriteLine("usage: ZalneLix.Host.exe [--port N] [--site DIR]");
            return 2;
        }
    }
}
