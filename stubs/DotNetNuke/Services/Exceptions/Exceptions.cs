// Stand-in for DotNetNuke.Services.Exceptions (the DNN host): errors go to the trace log.
using System;
using System.Diagnostics;

namespace DotNetNuke.Services.Exceptions
{
    public sealed class Exceptions
    {
        private Exceptions() { }

        public static void LogException(Exception exc)
        {
            Trace.TraceError(exc.ToString());
        }

        /// <summary>Logs the error and shows it at the top of the module.</summary>
        public static void ProcessModuleLoadException(System.Web.UI.Control ctrl, Exception exc)
        {
            LogException(exc);
            UI.Skins.Skin.AddModuleMessage(ctrl, "Error: " + exc.Message, UI.Skins.Controls.ModuleMessage.ModuleMessageType.RedError);
        }
    }
}
