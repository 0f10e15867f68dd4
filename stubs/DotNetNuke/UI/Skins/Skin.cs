// Stand-in for DotNetNuke.UI.Skins.Skin and its ModuleMessage control (the DNN host): a
// message shown at the top of a module, as a styled box.
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.UI.Skins.Controls;

namespace DotNetNuke.UI.Skins.Controls
{
    public class ModuleMessage : Panel
    {
        public enum ModuleMessageType
        {
            GreenSuccess,
            YellowWarning,
            RedError,
            BlueInfo
        }

        public string Heading { get; set; }
        public string Text { get; set; }
        public ModuleMessageType IconType { get; set; }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(Heading))
                writer.Write("<strong>" + Heading + "</strong> ");
            writer.Write(Text);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            CssClass = "dnnFormMessage " + IconType;
            base.AddAttributesToRender(writer);
        }
    }
}

namespace DotNetNuke.UI.Skins
{
    public class Skin
    {
        public static ModuleMessage GetModuleMessageControl(string Heading, string Message, ModuleMessage.ModuleMessageType objModuleMessageType)
        {
            return new ModuleMessage { Heading = Heading, Text = Message, IconType = objModuleMessageType };
        }

        /// <summary>
        /// Shows the message above the module: in the host page's message pane when there is one
        /// (so the module's own controls keep their places in view state), else above the
        /// control's own content.
        /// </summary>
        public static void AddModuleMessage(Control control, string message, ModuleMessage.ModuleMessageType moduleMessageType)
        {
            if (control == null || string.IsNullOrEmpty(message))
                return;
            Control pane = control.Page == null ? null : control.Page.FindControl("MessagePane");
            if (pane != null)
                pane.Controls.Add(GetModuleMessageControl("", message, moduleMessageType));
            else
                control.Controls.AddAt(0, GetModuleMessageControl("", message, moduleMessageType));
        }
    }
}
