// Stand-in for DotNetNuke.Services.Exceptions (the DNN host): an error while a page loads is
// logged.
using System;

namespace DotNetNuke.Services.Exceptions
{
    public sealed partial class Exceptions
    {
        public static void ProcessPageLoadException(Exception exc)
        {
            LogException(exc);
        }
    }
}
