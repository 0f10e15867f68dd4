// Stand-in for DotNetNuke.Services.Localization.Locale and the portal's languages (the DNN
// host): the portal has one language, the site's culture (en-US unless set in web.config).
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace DotNetNuke.Services.Localization
{
    public class Locale
    {
        public string Code { get; set; }
        public string NativeName { get; set; }
        public string Text { get; set; }
    }

    public partial class Localization
    {
        public static Dictionary<string, Locale> GetLocales(int portalID)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture.Name == "" ? new CultureInfo("en-US") : Thread.CurrentThread.CurrentCulture;
            return new Dictionary<string, Locale> { { culture.Name, new Locale { Code = culture.Name, NativeName = culture.NativeName, Text = culture.EnglishName } } };
        }

        /// <summary>A string of the host's shared resources (~/App_GlobalResources/SharedResources.resx).</summary>
        public static string GetString(string name)
        {
            return GetString(name, "~/App_GlobalResources/SharedResources");
        }
    }
}
