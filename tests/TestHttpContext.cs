using System;
using System.IO;
using System.Web;
using System.Web.Hosting;

// The host-based test classes serve the one built site, each from its own host: one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ZalneLix.Tests
{
    /// <summary>
    /// Runs test code as the host runs module code: inside an ASP.NET application whose folder
    /// holds the tests' web.config and whose bin is the test output, with a request context.
    /// </summary>
    internal static class TestHttpContext
    {
        private static AspNetApplication _application;

        public static void Run(CrossAppDomainDelegate test)
        {
            lock (typeof(TestHttpContext))
            {
                if (_application == null)
                {
                    string site = Path.Combine(Path.GetTempPath(), "cb-tests-" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(site);
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "web.config"), Path.Combine(site, "web.config"));
                    Directory.CreateDirectory(Path.Combine(site, "bin"));
                    foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                        File.Copy(file, Path.Combine(site, "bin", Path.GetFileName(file)));
                    _application = (AspNetApplication)ApplicationHost.CreateApplicationHost(typeof(AspNetApplication), "/", site);
                }
            }
            _application.Run(test);
        }

        /// <summary>Sets the request of the current thread, as the host does for each page.</summary>
        public static HttpContext Start(string url = "http://localhost/Default.aspx", string query = "")
        {
            HttpContext.Current = new HttpContext(new HttpRequest("Default.aspx", url, query), new HttpResponse(new StringWriter()));
            return HttpContext.Current;
        }
    }

    public class AspNetApplication : MarshalByRefObject
    {
        public void Run(CrossAppDomainDelegate test)
        {
            test();
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
