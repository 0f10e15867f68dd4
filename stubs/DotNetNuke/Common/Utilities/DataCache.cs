// Stand-in for DotNetNuke.Common.Utilities.DataCache (the DNN host): the application cache.
using System.Web;

namespace DotNetNuke.Common.Utilities
{
    public class DataCache
    {
        public static object GetCache(string cacheKey)
        {
            return HttpRuntime.Cache[cacheKey];
        }

        public static void SetCache(string cacheKey, object objObject)
        {
            if (objObject == null)
                HttpRuntime.Cache.Remove(cacheKey);
            else
                HttpRuntime.Cache.Insert(cacheKey, objObject);
        }
    }
}
