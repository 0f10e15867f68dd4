/*
 * Email subscription settings for a single module: admins choose whether the module uses the
 * global settings and, if not, pick a template and a sender address, all stored as module
 * settings. On the first request Page_Load reads "EmailSubscriptions.UseGlobalSettings" and treats
 * a missing or unreadable value as true. It fills the local fields through PrepareSettings only
 * while they are shown. cmdUpdate_Click writes all three keys back through ModuleController and
 * returns to the page.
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
    public class CB_EmailSetting : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected System.Web.UI.WebControls.Label lbLocalSettings;
        protected System.Web.UI.WebControls.Label lbError;
        protected System.Web.UI.WebControls.Panel pnlContent;
        protected System.Web.UI.WebControls.Panel pnlLocalSettings;
        protected System.Web.UI.WebControls.DropDownList cmbSelectEmailTemplate;
        protected System.Web.UI.WebControls.TextBox txtFromAddress;
        protected System.Web.UI.WebControls.CheckBox cbxUseGlobalSettings;


        #region " Web Form Designer Generated Code "

        //This call is required by the Web Form Designer.
        [System.Diagnostics.DebuggerStepThrough()]
private void InitializeComponent() {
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

                    // On postback the panel follows the checkbox, so unticking it reveals the
                    // local fields. If they were never filled, because the panel was hidden on the
                    // first request, they are loaded now.
                    if (Page.IsPostBack == true)
                    {
                        pnlLocalSettings.Visible = !(cbxUseGlobalSettings.Checked);
                        if (txtFromAddress.Text == "" && cmbSelectEmailTemplate.Items.Count == 0)
                        {
                            // prepare settings
                            PrepareSettings();
                        }
                    }
                    if (Page.IsPostBack == false)
                    {
                        if (Settings["EmailSubscriptions.UseGlobalSettings"] != null)
                        {
                            try
                            {
                                // bool.Parse accepts "True" or "False" in any case, which matches
                                // the Checked.ToString() text that cmdUpdate_Click stores; any
                                // other text falls to the catch and means true.
                                cbxUseGlobalSettings.Checked = bool.Parse(Settings["EmailSubscriptions.UseGlobalSettings"].ToString());
                            }
                            catch
                            {
                                cbxUseGlobalSettings.Checked = true;
                            }
                        }
                        else
                        {
                            cbxUseGlobalSettings.Checked = true;
                        }

                        // On the first request local fields are loaded only when local settings
                        // are in use; otherwise the postback branch above loads them later.
                        pnlLocalSettings.Visible = !(cbxUseGlobalSettings.Checked);
                        if (pnlLocalSettings.Visible == true)
                        {
                            // prepare settings
                            PrepareSettings();
                        }

                    }
                    
                }
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        /// <summary>
        /// Fills the dropdown with all templates, adding a blank first entry, then selects the
        /// stored template and fills the sender address from the module settings.
        /// </summary>
        private void PrepareSettings()
        {

            ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesController ctl = new ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesController();
            ArrayList arMyTemplates = ctl.GetAll();

            ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesInfo AllItem = new ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesInfo();
            AllItem.TemplateID = -1;
            AllItem.TemplateName = "";
            // The blank entry at index 0 lets the user choose no template; its value "-1" is what
            // gets saved when it is chosen.
            arMyTemplates.Insert(0,AllItem);

            cmbSelectEmailTemplate.DataSource = arMyTemplates;
            cmbSelectEmailTemplate.DataTextField = "TemplateName";
            cmbSelectEmailTemplate.DataValueField = "TemplateID";
            cmbSelectEmailTemplate.DataBind();


            int TemplateID;
            try
            {
                // A missing key gives null, so ToString throws; this is caught and treated the
                // same as a non-numeric value.
                TemplateID = int.Parse(Settings["EmailSubscriptions.TemplateID"].ToString());
            }
            catch
            {
                TemplateID = DotNetNuke.Common.Utilities.Null.NullInteger;
            }
          
            // A stored id is selected only when it is still in the list. For example, a stored "7"
            // with no template 7 leaves the blank first entry selected.
            if (TemplateID != DotNetNuke.Common.Utilities.Null.NullInteger
                && cmbSelectEmailTemplate.Items.FindByValue(TemplateID.ToString()) != null)
            {
                cmbSelectEmailTemplate.SelectedValue = TemplateID.ToString();
            }

            // The address box is left unchanged when no address is stored.
            if (Settings["EmailSubscriptions.FromAddress"] != null)
            {
                txtFromAddress.Text = Settings["EmailSubscriptions.FromAddress"].ToString();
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
            // Only logged-in users save; for an anonymous user the click does nothing.
            if (UserId > 0)
            {

                // Save local Settings
                DotNetNuke.Entities.Modules.ModuleController ctlModule = new DotNetNuke.Entities.Modules.ModuleController();
               
                ctlModule.UpdateModuleSetting(ModuleId, "EmailSubscriptions.UseGlobalSettings", cbxUseGlobalSettings.Checked.ToString());
                // All three values are saved even when global settings are in use, so the local
                // choices are still there if the box is unticked later. An unfilled dropdown saves
                // an empty string, which PrepareSettings then reads as no template.
                ctlModule.UpdateModuleSetting(ModuleId, "EmailSubscriptions.TemplateID",cmbSelectEmailTemplate.SelectedValue);
                ctlModule.UpdateModuleSetting(ModuleId, "EmailSubscriptions.FromAddress",txtFromAddress.Text);

                Response.Redirect(Globals.NavigateURL(), true);

            }
        }

    }

}
