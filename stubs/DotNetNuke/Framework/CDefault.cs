// Stand-in for DotNetNuke.Framework.CDefault (the DNN host): the page class of the host's
// Default.aspx, with the attributes modules add to its html element.
using System.Collections.Specialized;
using System.Web.UI;

namespace DotNetNuke.Framework
{
    public class CDefault : Page
    {
        public NameValueCollection HtmlAttributes = new NameValueCollection();
    }
}
