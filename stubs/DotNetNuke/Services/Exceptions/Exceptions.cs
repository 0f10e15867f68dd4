// Stand-in for DotNetNuke.Services.Exceptions (the DNN host): errors go to the trace log.
using System;
using System.Diagnostics;
using System.Threading;
using System.Web.UI;
using DotNetNuke.UI.Skins;
using DotNetNuke.UI.Skins.Controls;

namespace DotNetNuke.Services.Exceptions
{
    public sealed class Exceptions
    {
        private Exceptions() { }

        /// <summary>Logs the error and shows it above the module's content; the end of a
        /// redirected response (ThreadAbortException) is no error.</summary>
        public static void ProcessModuleLoadException(Control ctrl, Exception exc)
        {
            if (exc is ThreadAbortException)
                return;
            LogException(exc);
            Skin.AddModuleMessage(ctrl, "Error: " + exc.Message, ModuleMessage.ModuleMessageType.RedError);
        }

        public static void LogException(Exception exc)
        {
            Trace.TraceError(exc.ToString());
        }
    }
}
