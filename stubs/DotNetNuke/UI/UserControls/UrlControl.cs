// Stand-in for DotNetNuke.UI.UserControls.UrlControl (the DNN host): the host's link picker
// (~/controls/URLControl.ascx), here a box for the address and a box to open it in a new window.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DotNetNuke.UI.UserControls
{
    public class UrlControl : UserControl
    {
        protected TextBox txtUrl;
        protected CheckBox chkNewWindow;

        public string Url
        {
            get { return txtUrl.Text; }
            set { txtUrl.Text = value; }
        }

        public bool NewWindow
        {
            get { return chkNewWindow.Checked; }
            set { chkNewWindow.Checked = value; }
        }
    }
}
