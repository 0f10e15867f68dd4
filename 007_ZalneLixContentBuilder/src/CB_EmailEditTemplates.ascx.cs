/*
 * Lists every email subscription template for portal admins and lets them add, edit or delete one;
 * for other users the admin panel is hidden and nothing is loaded. Add and edit redirect to the
 * EmailTemplateEdit control, and edit passes the selected TemplateID in the URL. Delete removes
 * the template and redirects back here, so the list is loaded again.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using DotNetNuke;
using DotNetNuke.Services.Localization;
using DotNetNuke.Common;

namespace ZalneLix.ContentBuilder {
    public class CB_EmailEditTemplates : DotNetNuke.Entities.Modules.PortalModuleBase  
    {
        protected System.Web.UI.WebControls.ListBox lbxTemplates;
        protected System.Web.UI.WebControls.Panel pnlAdmin;

#region " Web Form Designer Generated Code "

        //This call is required by the Web Form Designer.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent() {
            this.Load += new System.EventHandler(Page_Load);
            }


        override protected void OnInit(System.EventArgs e) {
            //
            //CODEGEN: This method call is required by the Web Form Designer
            //Do not modify it using the code editor.
            //
            base.OnInit(e);
            InitializeComponent();
        }

#endregion

       protected void Page_Load(System.Object sender, System.EventArgs e) {
            // Put user code to initialize the page here
            if (CB_EmailTools.UserIsAdmin(UserInfo, PortalSettings)) {
                pnlAdmin.Visible = true;
            } else {
                pnlAdmin.Visible = false;
            }
            if (pnlAdmin.Visible == true) {
                // The list is bound only on the first request, so the user's selection is still
                // there when a button click posts back.
                if (Page.IsPostBack == false) {
                    ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesController ctl = new ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesController();
                    ArrayList arMyTemplates = ctl.GetAll();
                    lbxTemplates.DataSource = arMyTemplates;
                    lbxTemplates.DataTextField = "TemplateName";
                    lbxTemplates.DataValueField = "TemplateID";
                    // The text shown is TemplateName and the item value is TemplateID, which the
                    // edit and delete handlers read back.
                    lbxTemplates.DataBind();
                }               
            }
        }

 
        protected void cmdCancel_Click(System.Object sender, System.EventArgs e) {
            Response.Redirect(Globals.NavigateURL(), true);
        }



        protected void btnAddTemplate_Click(System.Object sender, System.EventArgs e) {
            Response.Redirect(EditUrl("EmailTemplateEdit"));
        }

        protected void btnEditTemplate_Click(System.Object sender, System.EventArgs e) {

            // With no item selected the click does nothing.
            if (lbxTemplates.SelectedItem != null) {
                string IdString = lbxTemplates.SelectedValue;
                Response.Redirect(EditUrl("TemplateID", IdString, "EmailTemplateEdit"));
            }
        }

        protected void btnDeleteTemplate_Click(System.Object sender, System.EventArgs e) {
            if (lbxTemplates.SelectedItem != null) {
                // The selected value is always a TemplateID from the bound data, so it parses as
                // an int.
                int IdInt = int.Parse(lbxTemplates.SelectedValue);
                ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesController ctl = new ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesController();
                ctl.Delete(IdInt);
                // Redirecting reloads this control, and the list is then built again without the
                // deleted template.
                Response.Redirect(EditUrl("EditEmailTemplates"));
            }
        }


    }

}
