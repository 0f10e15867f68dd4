using System;
using System.IO;
using System.Web;

namespace ZalneLix.Tests
{
    /// <summary>Sets up a request context as the host would, for code that reads HttpContext.Current.</summary>
    internal static class TestHttpContext
    {
        public static HttpContext Start(string url = "http://localhost/Default.aspx", string query = "")
        {
            // Mono's cache reads the web application's settings: name the test folder as the application.
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            HttpContext.Current = new HttpContext(new HttpRequest("Default.aspx", url, query), new HttpResponse(new StringWriter()));
            return HttpContext.Current;
        }
    }
}
