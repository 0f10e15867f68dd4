// Stand-in for DotNetNuke.UI.UserControls.LabelControl (the DNN host): the host's field label
// (~/controls/LabelControl.ascx), its text given or read by ResourceKey from the resource file of
// the module control it sits in, its help text shown as the label's tooltip.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Localization;

namespace DotNetNuke.UI.UserControls
{
    public class LabelControl : UserControl
    {
        protected Label lblLabel;

        public string Text
        {
            get { return lblLabel.Text; }
            set { lblLabel.Text = value; }
        }

        public string HelpText
        {
            get { return lblLabel.ToolTip; }
            set { lblLabel.ToolTip = value; }
        }

        public string ResourceKey { get; set; }

        /// <summary>The ID of the field the label names.</summary>
        public string ControlName { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Control module = Parent;
            while (module != null && !(module is PortalModuleBase))
                module = module.Parent;
            if (!string.IsNullOrEmpty(ResourceKey) && module != null)
                Text = Localization.GetString(ResourceKey, ((PortalModuleBase)module).LocalResourceFile) ?? Text;
        }
    }
}
