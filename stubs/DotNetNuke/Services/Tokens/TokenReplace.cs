// Stand-in for DotNetNuke.Services.Tokens.TokenReplace (the DNN host): replaces [Portal:Name],
// [User:Name] and [DateTime:Now] tokens with the portal's, the current user's and the clock's
// values; an unknown token stays as it is.
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using DotNetNuke.Common;
using DotNetNuke.Entities.Users;

namespace DotNetNuke.Services.Tokens
{
    public class TokenReplace
    {
        private static readonly Regex Token = new Regex(@"\[(\w+):(\w+)\]");

        public string ReplaceEnvironmentTokens(string strSourceText)
        {
            if (string.IsNullOrEmpty(strSourceText))
                return strSourceText;
            return Token.Replace(strSourceText, m =>
            {
                object source;
                // Only portal, user and datetime sources are filled here; DNN's TokenReplace also
                // fills sources such as tab and module, which this stub leaves as written.
                switch (m.Groups[1].Value.ToLowerInvariant())
                {
                    case "portal": source = Globals.GetPortalSettings(); break;
                    case "user": source = UserController.GetCurrentUserInfo(); break;
                    case "datetime": return m.Groups[2].Value.Equals("Now", StringComparison.OrdinalIgnoreCase) ? DateTime.Now.ToString() : m.Value;
                    default: return m.Value;
                }
                PropertyInfo property = source.GetType().GetProperty(m.Groups[2].Value, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)
                                        ?? source.GetType().GetProperty(source is UserInfo ? m.Groups[2].Value : "Portal" + m.Groups[2].Value, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                object value = property == null ? null : property.GetValue(source, null);
                return value == null ? m.Value : value.ToString();
            });
        }
    }
}
