// Stand-in for PayPal's payment notification check (POST cmd=_notify-validate to
// https://www.paypal.com/cgi-bin/webscr or the sandbox's): as a module of the host's web.config
// (system.web/httpModules) it takes over web requests to those addresses, so nothing reaches
// PayPal. Each becomes a web request (HttpWebRequest, as for PayPal) to the host's own PayPal
// page (PayPal.aspx of the site serving the request), which answers "INVALID": no notification is
// ever a verified payment.
using System;
using System.Net;
using System.Web;

namespace PayPalStandIn
{
    public class PayPalNotifyValidation : IWebRequestCreate, IHttpModule
    {
        public void Init(HttpApplication application)
        {
            WebRequest.RegisterPrefix("https://www.paypal.com/", this);
            WebRequest.RegisterPrefix("https://www.sandbox.paypal.com/", this);
        }

        public void Dispose()
        {
        }

        public WebRequest Create(Uri uri)
        {
            HttpRequest request = HttpContext.Current.Request;
            return WebRequest.CreateDefault(new Uri(request.Url, VirtualPathUtility.ToAbsolute("~/PayPal.aspx") + uri.Query));
        }
    }
}
