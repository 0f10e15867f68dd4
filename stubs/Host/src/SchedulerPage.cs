// Stands in for DNN's scheduler (Host > Schedule): lists the tasks registered with the
// scheduler (SchedulingProvider), and runs one now when its "Run now" button is posted
// (run=ScheduleID), showing the record of that run.
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Services.Scheduling;

namespace ZalneLix.Host
{
    public class SchedulerPage : Page
    {
        protected Literal Tasks;
        protected Literal History;

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            SchedulingProvider scheduler = SchedulingProvider.Instance();
            var html = new StringBuilder("<table class=\"tasks\"><tr><th>id</th><th>task</th><th>enabled</th><th>every</th><th></th></tr>\n");
            foreach (ScheduleItem item in scheduler.GetSchedule())
            {
                html.Append("<tr><td>").Append(item.ScheduleID).Append("</td><td>").Append(HttpUtility.HtmlEncode(item.TypeFullName))
                    .Append("</td><td>").Append(item.Enabled).Append("</td><td>").Append(item.TimeLapse).Append(HttpUtility.HtmlEncode(item.TimeLapseMeasurement))
                    .Append("</td><td><button type=\"submit\" name=\"run\" value=\"").Append(item.ScheduleID).Append("\">Run now</button></td></tr>\n");
                if (Request.HttpMethod == "POST" && Request.Form["run"] == item.ScheduleID.ToString())
                {
                    ScheduleHistoryItem run = scheduler.RunScheduleItemNow(item);
                    History.Text = "<h3>Run of " + HttpUtility.HtmlEncode(item.TypeFullName) + "</h3><p>Succeeded: " + run.Succeeded
                                   + " (" + run.StartDate + " - " + run.EndDate + ")</p><pre>" + HttpUtility.HtmlEncode(run.LogNotes) + "</pre>";
                }
            }
            Tasks.Text = html.Append("</table>").ToString();
        }
    }
}
