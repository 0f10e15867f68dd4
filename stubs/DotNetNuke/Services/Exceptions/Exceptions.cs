// Stand-in for DotNetNuke.Services.Exceptions (the DNN host): errors go to the trace log; a
// module that fails to load shows the error.
using System;
using System.Diagnostics;
using System.Threading;
using System.Web.UI;
using DotNetNuke.UI.Skins;
using DotNetNuke.UI.Skins.Controls;

namespace DotNetNuke.Services.Exceptions
{
    public sealed partial class Exceptions
    {
        private Exceptions() { }

        public static void LogException(Exception exc)
        {
            Trace.TraceError(exc.ToString());
        }

        /// <summary>A module that failed to load shows the error after its content (added at the
        /// end, so the view state of its own controls still lines up on postback); the end of a
        /// redirected response (ThreadAbortException) is no error.</summary>
        public static void ProcessModuleLoadException(Control ctrl, Exception exc)
        {
            if (exc is ThreadAbortException)
                return;
            LogException(exc);
            ctrl.Controls.Add(Skin.GetModuleMessageControl("", "Error: " + ctrl.ID + " is currently unavailable. " + exc.Message, ModuleMessage.ModuleMessageType.RedError));
        }
    }
}
