// Stand-in for PayPal's payment notification check (POST cmd=_notify-validate to
// https://www.paypal.com/cgi-bin/webscr or the sandbox's): as a module of the host's web.config
// (system.web/httpModules) it takes over web requests to those addresses, so nothing reaches
// PayPal. It answers "INVALID": no notification is ever a verified payment.
using System;
using System.IO;
using System.Net;
using System.Text;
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
            return new Request(uri);
        }

        private class Request : WebRequest
        {
            private readonly Uri _uri;

            public Request(Uri uri)
            {
                _uri = uri;
            }

            public override Uri RequestUri { get { return _uri; } }
            public override string Method { get; set; }
            public override string ContentType { get; set; }
            public override long ContentLength { get; set; }

            public override Stream GetRequestStream()
            {
                return new MemoryStream();
            }

            public override WebResponse GetResponse()
            {
                return new Response();
            }
        }

        private class Response : WebResponse
        {
            public override Stream GetResponseStream()
            {
                return new MemoryStream(Encoding.ASCII.GetBytes("INVALID"));
            }
        }
    }
}
