// Stand-in for DotNetNuke.Common.Utilities.Config (the DNN host): the largest upload the site
// takes, in bytes (httpRuntime maxRequestLength).
using System.Configuration;
using System.Web.Configuration;

namespace DotNetNuke.Common.Utilities
{
    public partial class Config
    {
        public static long GetMaxUploadSize()
        {
            var runtime = (HttpRuntimeSection)ConfigurationManager.GetSection("system.web/httpRuntime");
            return runtime.MaxRequestLength * 1024L;
        }
    }
}
