// Stand-in for DotNetNuke.UI.UserControls.UrlControl (the DNN host): the host's link picker
// (~/controls/URLControl.ascx), here a plain text box holding the URL.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DotNetNuke.UI.UserControls
{
    public class UrlControl : UserControl
    {
        protected TextBox txtUrl;

        public string Url
        {
            get { return txtUrl.Text; }
            set { txtUrl.Text = value; }
        }
    }
}
