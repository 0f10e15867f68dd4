// Stand-in for DotNetNuke.UI.UserControls.LabelControl (the DNN host's field label,
// ~/controls/LabelControl.ascx): the text, with its help text as the label's title.
using System.Web;
using System.Web.UI;

namespace DotNetNuke.UI.UserControls
{
    public class LabelControl : UserControl
    {
        public string Text { get; set; }
        public string HelpText { get; set; }
        public string ControlName { get; set; }
        public string Suffix { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            Control target = string.IsNullOrEmpty(ControlName) || Parent == null ? null : Parent.FindControl(ControlName);
            writer.Write("<label" + (target != null ? " for=\"" + target.ClientID + "\"" : "")
                         + (string.IsNullOrEmpty(HelpText) ? "" : " title=\"" + HttpUtility.HtmlAttributeEncode(HelpText) + "\"")
                         + ">" + HttpUtility.HtmlEncode(Text + Suffix) + "</label>");
        }
    }
}
