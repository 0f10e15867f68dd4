// Stand-in for DotNetNuke.UI.UserControls.DualListControl (the DNN host): two lists, the items
// available and the items assigned, here the available list alone.
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DotNetNuke.UI.UserControls
{
    public class DualListControl : UserControl
    {
        protected ListBox lstAvailable;

        public string DataTextField { get; set; }
        public string DataValueField { get; set; }
        public ArrayList Available { get; set; }

        public override void DataBind()
        {
            lstAvailable.DataTextField = DataTextField;
            lstAvailable.DataValueField = DataValueField;
            lstAvailable.DataSource = Available;
            base.DataBind();
        }
    }
}
