/*
 * Lets an editor add, change or remove a single scheduler task through DotNetNuke's scheduling
 * provider, where the task is found by the TypeFullName value. On first load it looks the task up
 * and fills the form from it, then shows Add when no task exists and Remove and Change when one
 * does. Each button handler builds or finds the item, calls the provider, and either shows the
 * error in lblScheduleError or reloads the page. Page_Load must run before any handler, since it
 * sets _schedPvd, which every handler calls through.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.UI.UserControls;
using DotNetNuke.Services.Scheduling;
using schedulingHelper = DotNetNuke.Services.Scheduling.SchedulingProvider;
using DotNetNuke.Services.Localization;


namespace ZalneLix.ContentBuilder
{

    public class CB_ScheduleSettings : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected CheckBox cbxEnableScheduler;
        protected LabelControl lblScheduleError;
        protected TextBox txtTimeLapse;
        protected DropDownList ddlTimeLapseMeasurement;
        protected TextBox txtRetryTimeLapse;
        protected DropDownList ddlRetryTimeLapseMeasurement;
        protected DropDownList ddlRetainHistoryNum;
        protected DropDownList ddlAttachToEvent;
        protected LinkButton cmdAddToSchedule;
        protected LinkButton cmdRemoveFromSchedule;
        protected LinkButton cmdChangeInSchedule;
        protected LabelControl plEnableScheduler;

        SchedulingProvider _schedPvd;
        private string _TypeFullName;

        /// <summary>
        /// Used as the lookup key in GetSchedule and as the type name of newly created items, so it
        /// must be set before Load runs.
        /// </summary>
        public string TypeFullName
        {
            get { return _TypeFullName; }
            set { _TypeFullName = value; }
        }


        private void Page_Load(System.Object sender, System.EventArgs e)
        {
            // Assigned on every request, postbacks included, because the click handlers run after
            // Load and depend on this field.
            _schedPvd = schedulingHelper.Instance();
            if (!IsPostBack)
            {
                ScheduleItem objScheduleItem = this.GetExistingScheduleItem();
                this.SetSchedulerControls(objScheduleItem);
                // Button visibility is set only on first load; on postbacks the earlier state
                // carries over.
                cmdAddToSchedule.Visible = objScheduleItem == null ? true : false;
                cmdRemoveFromSchedule.Visible = objScheduleItem == null ? false : true;
                cmdChangeInSchedule.Visible = objScheduleItem == null ? false : true;
            }

        }
        override protected void OnInit(EventArgs e)
        {

            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            base.Load += new System.EventHandler(this.Page_Load);
            cmdAddToSchedule.Click += cmdAddToSchedule_Click;
            cmdRemoveFromSchedule.Click += cmdRemoveFromSchedule_Click;
            cmdChangeInSchedule.Click += cmdChangeInSchedule_Click;
        }

        private void SetSchedulerControls(ScheduleItem scheduleItem)
        {
            // With no task, only the checkbox and text boxes are cleared; the drop-downs keep
            // their default selections.
            if (scheduleItem == null)
            {
                cbxEnableScheduler.Checked = false;
                txtTimeLapse.Text = "";
                txtRetryTimeLapse.Text = "";
            }
            else
            {
                cbxEnableScheduler.Checked = scheduleItem.Enabled;
                txtTimeLapse.Text = scheduleItem.TimeLapse.ToString();
                txtRetryTimeLapse.Text = scheduleItem.RetryTimeLapse.ToString();
                // Stored values must match items in the lists, since setting SelectedValue to a
                // value that is not listed raises an exception.
                ddlTimeLapseMeasurement.SelectedValue = scheduleItem.TimeLapseMeasurement;
                ddlRetryTimeLapseMeasurement.SelectedValue = scheduleItem.RetryTimeLapseMeasurement;
                ddlRetainHistoryNum.SelectedValue = scheduleItem.RetainHistoryNum.ToString();
                ddlAttachToEvent.SelectedValue = scheduleItem.AttachToEvent;
            }
        }

        private ScheduleItem GetExistingScheduleItem()
        {
            ScheduleItem objScheduleItem;
            // The task is found by type name alone, so there is at most one result per
            // TypeFullName.
            objScheduleItem = _schedPvd.GetSchedule(_TypeFullName, "");
            return objScheduleItem;
        }

        /// <summary>
        /// Fills the given item in place and returns it, or creates a new one when passed null; the
        /// change handler relies on the in-place update and ignores the return value.
        /// </summary>
        private ScheduleItem GetPopulatedScheduleItem(ScheduleItem objScheduleItem)
        {
            if (objScheduleItem == null)
            {
                objScheduleItem = new ScheduleItem();
                objScheduleItem.TypeFullName = _TypeFullName;
            }
            objScheduleItem.Enabled = cbxEnableScheduler.Checked;
            // Empty, "0" and negative input all become 0, e.g. "-5" gives 0 and "15" gives 15; the
            // empty check comes first, so Convert never sees "". Non-numeric text throws a
            // FormatException, which the caller's catch shows.
            if (txtTimeLapse.Text == "" || txtTimeLapse.Text == "0" || Convert.ToInt32(txtTimeLapse.Text) < 1)
            {
                objScheduleItem.TimeLapse = 0;
            }
            else
            {
                objScheduleItem.TimeLapse = Convert.ToInt32(txtTimeLapse.Text);
            }
            objScheduleItem.TimeLapseMeasurement = ddlTimeLapseMeasurement.SelectedItem.Value;

            // Negative retry values are not caught here, so "-5" is stored as -5.
            if (txtRetryTimeLapse.Text == "" || txtRetryTimeLapse.Text == "0")
            {
                objScheduleItem.RetryTimeLapse = 0;
            }
            else
            {
                objScheduleItem.RetryTimeLapse = Convert.ToInt32(txtRetryTimeLapse.Text);
            }

            objScheduleItem.RetryTimeLapseMeasurement = ddlRetryTimeLapseMeasurement.SelectedItem.Value;
            objScheduleItem.RetainHistoryNum = Convert.ToInt32(ddlRetainHistoryNum.SelectedItem.Value);
            objScheduleItem.AttachToEvent = ddlAttachToEvent.SelectedItem.Value;
            // Every item saved from this form gets the same fixed dependency name.
            objScheduleItem.ObjectDependencies = "CB_Scheduler_EmailSubscriptions";
            return objScheduleItem;
        }

        private void cmdAddToSchedule_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Passing null forces a new item, so this path always adds and never updates.
                ScheduleItem objScheduleItem = GetPopulatedScheduleItem(null);
                _schedPvd.AddSchedule(objScheduleItem);

            }
            catch (Exception exc)
            {
                lblScheduleError.Text = exc.Message;
                lblScheduleError.Visible = true;
                return;
            }
            // The redirect reloads the page so the buttons and fields reflect the new schedule
            // state; it is skipped after an error so the error text set just above is shown.
            Response.Redirect(Request.Url.OriginalString);

        }

        private void cmdRemoveFromSchedule_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The item is fetched again here because nothing keeps the one loaded in Page_Load
                // across requests.
                ScheduleItem objScheduleItem = GetExistingScheduleItem();
                if ((objScheduleItem != null))
                {
                    _schedPvd.DeleteSchedule(objScheduleItem);
                }
                else
                {
                    lblScheduleError.Text = Localization.GetString("ErrorScheduleTaskNotFound", LocalResourceFile);
                    lblScheduleError.Visible = true;
                    return;
                }

            }
            catch (Exception exc)
            {
                lblScheduleError.Text = exc.Message;
                lblScheduleError.Visible = true;
                return;
            }
            // As with adding, the redirect is skipped after an error, so the error label appears.
            Response.Redirect(Request.Url.OriginalString);

        }
        /// <summary>
        /// Unlike add and remove, a successful change does not redirect, so the form keeps the
        /// posted values and the button visibility stays as it was.
        /// </summary>
        private void cmdChangeInSchedule_Click(object sender, System.EventArgs e)
        {

            try
            {
                ScheduleItem objScheduleItem = GetExistingScheduleItem();
                if ((objScheduleItem != null))
                {
                    this.GetPopulatedScheduleItem(objScheduleItem);
                    _schedPvd.UpdateSchedule(objScheduleItem);
                }
                else
                {

                    lblScheduleError.Text = Localization.GetString("ErrorScheduleTaskNotFound", LocalResourceFile);
                    lblScheduleError.Visible = true;
                }

            }
            catch (Exception exc)
            {
                lblScheduleError.Text = exc.Message;
                lblScheduleError.Visible = true;
            }

        }

    }

}
