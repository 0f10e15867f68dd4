// Stands in for the DNN host's web server inside the site's application domain: turns one
// request into an ASP.NET worker request, runs it and gives back what ASP.NET sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace ZalneLix.Host
{
    [Serializable]
    public class RequestData
    {
        public string Verb;
        public string RawUrl;
        public int Port;
        public string RemoteAddress;
        public List<string[]> Headers;
        public byte[] Body;
    }

    [Serializable]
    public class ResponseData
    {
        public int Status = 200;
        public string StatusDescription = "OK";
        public List<string[]> Headers = new List<string[]>();
        public byte[] Body;
    }

    /// <summary>Made by ApplicationHost.CreateApplicationHost in the site's domain.</summary>
    public class HostBridge : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>Hands the domain the host's module settings and the address it serves (host:port), before its first request.</summary>
        public void Keep(DotNetNuke.Entities.Modules.SettingsStore settings, string alias)
        {
            AppDomain.CurrentDomain.SetData(typeof(DotNetNuke.Entities.Modules.SettingsStore).FullName, settings);
            AppDomain.CurrentDomain.SetData("HostAlias", alias);
        }

        /// <summary>The site's domain, which the host unloads when it is done with it.</summary>
        public AppDomain Domain
        {
            get { return AppDomain.CurrentDomain; }
        }

        /// <summary>web.config as this domain read it.</summary>
        private readonly DateTime _config = ConfigSaved();

        private static DateTime ConfigSaved()
        {
            return File.GetLastWriteTimeUtc(Path.Combine(HttpRuntime.AppDomainAppPath, "web.config"));
        }

        /// <summary>Whether web.config was saved since this domain read it: then the site's next domain serves.</summary>
        public bool ConfigChanged
        {
            get { return ConfigSaved() != _config; }
        }

        public ResponseData Process(RequestData request)
        {
            var worker = new WorkerRequest(request);
            HttpRuntime.ProcessRequest(worker);
            return worker.Wait();
        }
    }

    /// <summary>A worker request that hands over verb, query, headers and body, and keeps the response.</summary>
    internal class WorkerRequest : SimpleWorkerRequest
    {
        private readonly RequestData _request;
        private readonly string _path;
        private readonly string _filePath;
        private readonly string _pathInfo;
        private readonly string _query;
        private readonly ResponseData _response = new ResponseData();
        private readonly MemoryStream _body = new MemoryStream();
        private readonly ManualResetEvent _done = new ManualResetEvent(false);

        public WorkerRequest(RequestData request)
            : this(request, SplitUrl(request.RawUrl))
        {
        }

        private WorkerRequest(RequestData request, string[] url)
            : base(url[1].TrimStart('/'), url[3], TextWriter.Null)
        {
            _request = request;
            _path = url[0];
            _filePath = url[1];
            _pathInfo = url[2];
            _query = url[3];
        }

        /// <summary>Path, file path, path info (after a handler's file, e.g. Service.asmx/js) and query.</summary>
        private static string[] SplitUrl(string rawUrl)
        {
            int q = rawUrl.IndexOf('?');
            string path = HttpUtility.UrlDecode(q < 0 ? rawUrl : rawUrl.Substring(0, q));
            string filePath = path, pathInfo = string.Empty;
            Match handler = Regex.Match(path, @"^.*?\.(aspx|asmx|ashx|axd)(?=/)", RegexOptions.IgnoreCase);
            if (handler.Success)
            {
                filePath = handler.Value;
                pathInfo = path.Substring(filePath.Length);
            }
            return new[] { path, filePath, pathInfo, q < 0 ? string.Empty : rawUrl.Substring(q + 1) };
        }

        public ResponseData Wait()
        {
            _done.WaitOne();
            _response.Body = _body.ToArray();
            return _response;
        }

        private string Header(string name)
        {
            foreach (string[] header in _request.Headers)
                if (string.Equals(header[0], name, StringComparison.OrdinalIgnoreCase))
                    return header[1];
            return null;
        }

        public override string GetHttpVerbName() { return _request.Verb; }
        /// <summary>
        /// Always "HTTP/1.1", whatever the client sent; a real server reports the version of the
        /// request it received.
        /// </summary>
        public override string GetHttpVersion() { return "HTTP/1.1"; }
        public override string GetRawUrl() { return _request.RawUrl; }
        public override string GetUriPath() { return _path; }
        public override string GetFilePath() { return _filePath; }
        public override string GetPathInfo() { return _pathInfo; }

        public override string GetFilePathTranslated()
        {
            return IgnoreCase(Path.Combine(HttpRuntime.AppDomainAppPath, _filePath.TrimStart('/').Replace('/', Path.DirectorySeparatorChar)));
        }

        public override string MapPath(string virtualPath)
        {
            return IgnoreCase(base.MapPath(virtualPath));
        }

        /// <summary>DNN's file system ignores case: a path that is not there as written takes the case of the entries that are.</summary>
        private static string IgnoreCase(string path)
        {
            if (string.IsNullOrEmpty(path) || File.Exists(path) || Directory.Exists(path))
                return path;
            string parent = IgnoreCase(Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            if (parent != null && Directory.Exists(parent))
                foreach (string entry in Directory.GetFileSystemEntries(parent))
                    if (string.Equals(Path.GetFileName(entry), name, StringComparison.OrdinalIgnoreCase))
                        return entry;
            return parent == null ? path : Path.Combine(parent, name);
        }
        public override string GetQueryString() { return _query; }
        public override byte[] GetQueryStringRawBytes() { return System.Text.Encoding.ASCII.GetBytes(_query); }
        public override string GetRemoteAddress() { return _request.RemoteAddress; }
        /// <summary>
        /// This is a fixed loopback address, where a real server gives the local address the
        /// connection arrived on.
        /// </summary>
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override int GetLocalPort() { return _request.Port; }

        public override string GetServerName()
        {
            string host = Header("Host");
            return string.IsNullOrEmpty(host) ? "127.0.0.1" : host.Split(':')[0];
        }

        public override string GetKnownRequestHeader(int index)
        {
            return Header(GetKnownRequestHeaderName(index));
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return Header(name);
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            var unknown = new List<string[]>();
            foreach (string[] header in _request.Headers)
                if (GetKnownRequestHeaderIndex(header[0]) < 0)
                    unknown.Add(header);
            return unknown.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return _request.Body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int GetTotalEntityBodyLength() { return _request.Body.Length; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            _response.Status = statusCode;
            _response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            _response.Headers.Add(new[] { GetKnownResponseHeaderName(index), value });
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            _response.Headers.Add(new[] { name, value });
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            _body.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream file = File.OpenRead(filename))
            {
                if (length < 0)
                    length = file.Length - offset;
                file.Seek(offset, SeekOrigin.Begin);
                var buffer = new byte[length];
                int read, total = 0;
                while (total < length && (read = file.Read(buffer, total, (int)length - total)) > 0)
                    total += read;
                _body.Write(buffer, 0, total);
            }
        }

        /// <summary>
        /// Nothing is sent on a flush. The whole body reaches the caller only after EndOfRequest,
        /// unlike a real server, which writes flushed output as it goes.
        /// </summary>
        public override void FlushResponse(bool finalFlush) { }

        public override void EndOfRequest()
        {
            _done.Set();
        }
    }
}
