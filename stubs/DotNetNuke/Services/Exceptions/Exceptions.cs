// Stand-in for DotNetNuke.Services.Exceptions (the DNN host): errors go to the trace log.
using System;
using System.Diagnostics;

namespace DotNetNuke.Services.Exceptions
{
    public sealed partial class Exceptions
    {
        private Exceptions() { }

        public static void LogException(Exception exc)
        {
            Trace.TraceError(exc.ToString());
        }
    }
}
