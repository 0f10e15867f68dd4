// Stand-in for DotNetNuke.Common.Utilities.Calendar (the DNN host): the link that opens the
// host's popup calendar for a date box; here the browser asks for the date and fills the box.
using System.Web.UI.WebControls;

namespace DotNetNuke.Common.Utilities
{
    public class Calendar
    {
        public static string InvokePopupCal(TextBox Field)
        {
            return "javascript:var d=prompt('Date',document.getElementById('" + Field.ClientID + "').value);if(d!=null)document.getElementById('" + Field.ClientID + "').value=d;";
        }
    }
}
