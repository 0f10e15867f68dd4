// Stand-in for DotNetNuke.Services.Exceptions (the DNN host): errors go to the trace log; a
// module's load error is also shown at the top of the module.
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

        /// <summary>The error is logged and shown in place, at the top of the module.</summary>
        public static void ProcessModuleLoadException(System.Web.UI.Control ctrl, Exception exc)
        {
            LogException(exc);
            DotNetNuke.UI.Skins.Skin.AddModuleMessage(ctrl, "Error: the module is currently unavailable. " + exc.Message, DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.RedError);
        }
    }
}
