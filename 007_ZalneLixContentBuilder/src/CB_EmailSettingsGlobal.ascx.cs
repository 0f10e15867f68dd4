/*
 * Portal-wide email subscription settings: admins pick a default template and a sender address,
 * stored as named global setting rows, and set up the scheduler through the embedded
 * CB_ScheduleSettings control. On the first request only, Page_Load fills the template dropdown,
 * with a blank entry first, and the address from the global settings. cmdUpdate_Click saves both
 * values; each setting is looked up by its name constant, then added when missing or updated when
 * present.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Common;
using System.Collections;

namespace ZalneLix.ContentBuilder
{
    public class CB_EmailSettingsGlobal : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected System.Web.UI.WebControls.Label lbGlobalSettings;
        protected System.Web.UI.WebControls.Label lbLocalSettings;
        protected System.Web.UI.WebControls.Label lbError;
        protected System.Web.UI.WebControls.Panel pnlContent;
        protected System.Web.UI.WebControls.DropDownList cmbSelectEmailTemplate;
        protected System.Web.UI.WebControls.TextBox txtFromAddress;
        protected CB_ScheduleSettings CB_ScheduleSettings;


        #region " Web Form Designer Generated Code "

        //This call is required by the Web Form Designer.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(Page_Load);
        }



        override protected void OnInit(System.EventArgs e)
        {
            //
            //CODEGEN: This method call is required by the Web Form Designer
            //Do not modify it using the code editor.
            //
            base.OnInit(e);
            InitializeComponent();
        }

        #endregion

        protected void Page_Load(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (CB_EmailTools.UserIsAdmin(UserInfo, PortalSettings))
                {
                    pnlContent.Visible = true;
                }
                else
                {
                    pnlContent.Visible = false;
                }
                if (pnlContent.Visible == true)
                {
                    // init
                    lbError.Visible = false;
                    // Set on every request so the schedule settings control always knows the type
                    // it configures. The value is in "type name, assembly name" form.
                    CB_ScheduleSettings.TypeFullName = "ZalneLix.ContentBuilder.CB_EmailSchedulerClient,ZalneLix.CB.Admin";
                    if (Page.IsPostBack == false)
                    {
                        ZalneLix.ContentBuilder.BAL.ZalneLix_CB_GlobalSettingsController ctlGS = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_GlobalSettingsController();

                        ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesController ctl = new ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesController();
                        ArrayList arMyTemplates = ctl.GetAll();

                        ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesInfo AllItem = new ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesInfo();
                        AllItem.TemplateID = -1;
                        AllItem.TemplateName = "";
                        // The blank first entry, with id -1, stands for no template, as on the
                        // module-level settings page.
                        arMyTemplates.Insert(0, AllItem);

                        cmbSelectEmailTemplate.DataSource = arMyTemplates;
                        cmbSelectEmailTemplate.DataTextField = "TemplateName";
                        cmbSelectEmailTemplate.DataValueField = "TemplateID";
                        cmbSelectEmailTemplate.DataBind();


                        int TemplateID;
                        try
                        {
                            // A missing setting row or a value that does not parse as an int both
                            // count as no stored template.
                            ZalneLix.ContentBuilder.BAL.ZalneLix_CB_GlobalSettingsInfo temp = ctlGS.GetItem(Consts.C_GS_EMAIL_TEMPLATE);
                            if (temp != null)
                            {
                                TemplateID = int.Parse(temp.SettingValue);
                            }
                            else
                            {
                                TemplateID = DotNetNuke.Common.Utilities.Null.NullInteger;
                            }
                        }
                        catch
                        {
                            TemplateID = DotNetNuke.Common.Utilities.Null.NullInteger;
                        }

                        // A stored id is selected only when that template still exists; otherwise
                        // the blank first entry stays selected.
                        if (TemplateID != DotNetNuke.Common.Utilities.Null.NullInteger
                            && cmbSelectEmailTemplate.Items.FindByValue(TemplateID.ToString()) != null)
                        {
                            cmbSelectEmailTemplate.SelectedValue = TemplateID.ToString();
                        }

                        ZalneLix.ContentBuilder.BAL.ZalneLix_CB_GlobalSettingsInfo temp2 = ctlGS.GetItem(Consts.C_GS_EMAIL_ADDRESS);
                        if (temp2 != null)
                        {
                            txtFromAddress.Text = temp2.SettingValue;
                        }
                        else
                        {
                            // With no stored address the box is cleared explicitly.
                            txtFromAddress.Text = "";
                        }

                    }

                }
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }




        protected void btnEditEmailTemplates_Click(System.Object sender, System.EventArgs e)
        {
            Response.Redirect(EditUrl("EditEmailTemplates"));
        }
        protected void cmdCancel_Click(System.Object sender, System.EventArgs e)
        {
            Response.Redirect(Globals.NavigateURL(), true);
        }


        protected void cmdUpdate_Click(System.Object sender, System.EventArgs e)
        {
            // Only logged-in users save; an anonymous click does nothing.
            if (UserId > 0)
            {

                // Save Global Settings
                ZalneLix.ContentBuilder.BAL.ZalneLix_CB_GlobalSettingsController ctlGS = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_GlobalSettingsController();

                // The address is saved first, then the template. Each one creates its row on the
                // first save and updates that row on later saves.
                ZalneLix.ContentBuilder.BAL.ZalneLix_CB_GlobalSettingsInfo temp = ctlGS.GetItem(Consts.C_GS_EMAIL_ADDRESS);
                if (temp == null)
                {
                    temp = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_GlobalSettingsInfo();
                    temp.SettingName = Consts.C_GS_EMAIL_ADDRESS;
                    temp.SettingValue = txtFromAddress.Text;
                    ctlGS.Add(temp);
                }
                else
                {
                    temp.SettingValue = txtFromAddress.Text;
                    ctlGS.Update(temp);
                }

                temp = ctlGS.GetItem(Consts.C_GS_EMAIL_TEMPLATE);
                if (temp == null)
                {
                    temp = new ZalneLix.ContentBuilder.BAL.ZalneLix_CB_GlobalSettingsInfo();
                    temp.SettingName = Consts.C_GS_EMAIL_TEMPLATE;
                    // Choosing the blank entry stores "-1", which Page_Load later matches to the
                    // blank entry again.
                    temp.SettingValue = cmbSelectEmailTemplate.SelectedValue;
                    ctlGS.Add(temp);
                }
                else
                {
                    temp.SettingValue = cmbSelectEmailTemplate.SelectedValue;
                    ctlGS.Update(temp);
                }


                Response.Redirect(Globals.NavigateURL(), true);
            }
        }

    }
    
}
