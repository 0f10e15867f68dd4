// Stand-in for DotNetNuke.UI.UserControls.LabelControl (the DNN host): the host's field label
// (~/controls/LabelControl.ascx), here a plain label.
using System.Web.UI;
using System.Web.UI.WebControls;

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
    }
}
