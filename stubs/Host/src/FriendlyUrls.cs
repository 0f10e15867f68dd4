// Stands in for the DNN host's URL rewriting: a request for the friendly form of a page,
// /name/value/.../Default.aspx (e.g. /tabid/5/ctl/Edit/mid/5/Default.aspx), is served by
// Default.aspx with its path pairs read as the query, before the request's own query. The page's
// plain form (Default.aspx?tabid=5&...) is served as it is.
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace ZalneLix.Host
{
    public class FriendlyUrls : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.BeginRequest += (sender, e) => Rewrite(((HttpApplication)sender).Context);
        }

        public void Dispose()
        {
        }

        private static void Rewrite(HttpContext context)
        {
            string url = context.Request.RawUrl, root = context.Request.ApplicationPath.TrimEnd('/') + "/";
            int q = url.IndexOf('?');
            Match friendly = Regex.Match(q < 0 ? url : url.Substring(0, q), "^" + Regex.Escape(root) + "((?:[^/]+/[^/]+/)+)(Default\\.aspx)$", RegexOptions.IgnoreCase);
            if (!friendly.Success)
                return;
            string[] path = friendly.Groups[1].Value.TrimEnd('/').Split('/');
            var query = new StringBuilder();
            for (int i = 0; i < path.Length; i += 2)
                query.Append(HttpUtility.UrlEncode(HttpUtility.UrlDecode(path[i]))).Append('=').Append(HttpUtility.UrlEncode(HttpUtility.UrlDecode(path[i + 1]))).Append('&');
            context.RewritePath("~/" + friendly.Groups[2].Value, string.Empty, query.Append(q < 0 ? "" : url.Substring(q + 1)).ToString().TrimEnd('&'));
        }
    }
}
