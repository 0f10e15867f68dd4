// Stand-in for DotNetNuke.Services.Exceptions (the DNN host): errors go to the trace log; a
// module that fails to load shows the error.
using System;
using System.Diagnostics;
using System.Web.UI;
using DotNetNuke.UI.Skins;
using DotNetNuke.UI.Skins.Controls;

namespace DotNetNuke.Services.Exceptions
{
    public sealed class Exceptions
    {
        private Exceptions() { }

        public static void LogException(Exception exc)
        {
            Trace.TraceError(exc.ToString());
        }

        /// <summary>A module that failed to load shows the error in place of its content.</summary>
        public static void ProcessModuleLoadException(Control ctrl, Exception exc)
        {
            LogException(exc);
            Skin.AddModuleMessage(ctrl, "Error: " + ctrl.ID + " is currently unavailable. " + exc.Message, ModuleMessage.ModuleMessageType.RedError);
        }
    }
}
