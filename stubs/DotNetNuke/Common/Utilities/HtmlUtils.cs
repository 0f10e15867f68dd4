// Stand-in for DotNetNuke.Common.Utilities.HtmlUtils (the DNN host): plain-text and link
// helpers for HTML.
using System.Text.RegularExpressions;

namespace DotNetNuke.Common.Utilities
{
    public class HtmlUtils
    {
        /// <summary>Collapses each run of white space to one space, or removes it.</summary>
        public static string StripWhiteSpace(string HTML, bool RetainSpace)
        {
            return string.IsNullOrEmpty(HTML) ? HTML : Regex.Replace(HTML, @"\s+", RetainSpace ? " " : "");
        }

        /// <summary>Turns line breaks into new lines and drops every other tag.</summary>
        public static string FormatText(string HTML, bool RetainSpace)
        {
            if (string.IsNullOrEmpty(HTML))
                return HTML;
            string text = Regex.Replace(HTML, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            return Regex.Replace(text, "<[^>]*>", RetainSpace ? " " : "");
        }

        /// <summary>An e-mail address as a mailto link.</summary>
        public static string FormatEmail(string Email)
        {
            return string.IsNullOrEmpty(Email) ? string.Empty : "<a href=\"mailto:" + Email + "\">" + Email + "</a>";
        }

        /// <summary>A web address as a link, with http:// added when it has no scheme.</summary>
        public static string FormatWebsite(object Website)
        {
            string url = Website == null ? string.Empty : Website.ToString().Trim();
            if (url.Length == 0)
                return string.Empty;
            string href = url.Contains("://") ? url : "http://" + url;
            return "<a href=\"" + href + "\" target=\"_new\">" + url + "</a>";
        }
    }
}
