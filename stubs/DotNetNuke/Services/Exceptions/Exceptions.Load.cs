// Stand-in for DotNetNuke.Services.Exceptions (the DNN host): an error while a module loads is
// logged; the module shows it as a message in its place.
using System;
using System.Web.UI;
using DotNetNuke.UI.Skins;
using DotNetNuke.UI.Skins.Controls;

namespace DotNetNuke.Services.Exceptions
{
    public sealed partial class Exceptions
    {
        public static void ProcessModuleLoadException(Control ctrl, Exception exc)
        {
            LogException(exc);
            Skin.AddModuleMessage(ctrl, "Error: " + ctrl.ID + " is currently unavailable. " + exc.Message, ModuleMessage.ModuleMessageType.RedError);
        }

        public static void ProcessPageLoadException(Exception exc)
        {
            LogException(exc);
        }
    }
}
