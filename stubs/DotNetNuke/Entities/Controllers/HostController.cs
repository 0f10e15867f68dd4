// Stand-in for DotNetNuke.Entities.Controllers.HostController (the DNN host): host settings,
// from web.config's appSettings; the SMTP settings are empty unless set there.
using System.Collections.Generic;
using System.Configuration;

namespace DotNetNuke.Entities.Controllers
{
    public class HostController
    {
        private static readonly HostController _instance = new HostController();

        public static HostController Instance { get { return _instance; } }

        public Dictionary<string, string> GetSettings()
        {
            var settings = new Dictionary<string, string>
            {
                { "SMTPServer", "" }, { "SMTPAuthentication", "" }, { "SMTPUsername", "" }, { "SMTPPassword", "" }
            };
            foreach (string key in ConfigurationManager.AppSettings.AllKeys)
                settings[key] = ConfigurationManager.AppSettings[key];
            return settings;
        }
    }
}
