// Stand-in for DotNetNuke.Security.PortalSecurity (the DNN host): the current user's roles and
// the filter the host puts user input through.
using System;
using System.Text.RegularExpressions;
using System.Web;
using DotNetNuke.Entities.Users;

namespace DotNetNuke.Security
{
    public class PortalSecurity
    {
        [Flags]
        public enum FilterFlag
        {
            MultiLine = 1,
            NoMarkup = 2,
            NoScripting = 4,
            NoSQL = 8,
            NoAngleBrackets = 16
        }

        public static bool IsInRole(string role)
        {
            return UserController.GetCurrentUserInfo().IsInRole(role);
        }

        /// <summary>NoScripting drops script elements and "javascript:", NoMarkup encodes the
        /// markup, MultiLine turns line breaks into &lt;br /&gt;.</summary>
        public string InputFilter(string UserInput, FilterFlag FilterType)
        {
            string text = UserInput ?? string.Empty;
            if ((FilterType & FilterFlag.NoScripting) != 0)
                text = Regex.Replace(text, @"<script[^>]*>.*?</script>|javascript:", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if ((FilterType & FilterFlag.NoMarkup) != 0)
                text = HttpUtility.HtmlEncode(text);
            if ((FilterType & FilterFlag.MultiLine) != 0)
                text = Regex.Replace(text, "\r?\n", "<br />");
            return text;
        }
    }
}
