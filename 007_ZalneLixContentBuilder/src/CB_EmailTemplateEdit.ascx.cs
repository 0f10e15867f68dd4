/*
 * Creates or edits one email subscription template for admins. The TemplateID query parameter,
 * read on every request, decides the mode: when it is missing or not a number a new template is
 * added, otherwise that template is loaded into the fields on the first request and updated on
 * save. btnGetDefaultTemplate_Click fills the subject and both bodies from localized resource
 * strings. Cancel and save both return to the template list.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke;
using DotNetNuke.Services.Localization;
using DotNetNuke.Common;

namespace ZalneLix.ContentBuilder
{
    public class CB_EmailTemplateEdit : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected System.Web.UI.WebControls.ListBox lbxTemplates;
        protected System.Web.UI.WebControls.TextBox txtTemplateName;
        protected System.Web.UI.WebControls.TextBox txtSubject;
        protected System.Web.UI.WebControls.TextBox editBodyText;
        protected DotNetNuke.UI.UserControls.TextEditor editBodyHtml;
        protected System.Web.UI.WebControls.Panel pnlAdmin;

        /// <summary>
        /// Both are set in Page_Load for admins on every request. The click handlers run after Load
        /// and depend on them.
        /// </summary>
        int _templateID;
        ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesController _ctl;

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
                    this._ctl = new ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesController();
                    try
                    {
                        // Request.Params also covers form fields and cookies. A missing TemplateID
                        // gives null, and int.Parse throws, so the id becomes NullInteger, meaning
                        // a new template.
                        _templateID = int.Parse(Request.Params["TemplateID"]);
                    }
                    catch
                    {
                        _templateID = DotNetNuke.Common.Utilities.Null.NullInteger;
                    }
                // Fields are loaded only on the first request, so text the user has typed is not
                // overwritten on postback.
                if (Page.IsPostBack == false & _templateID != DotNetNuke.Common.Utilities.Null.NullInteger)
                {
                    ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesInfo objTemplate = _ctl.GetItem(_templateID);
                    // An id with no matching template leaves the fields empty; saving then still
                    // updates under that id.
                    if (objTemplate != null)
                    {
                        txtTemplateName.Text = objTemplate.TemplateName;
                        txtSubject.Text = objTemplate.Subject;
                        editBodyText.Text = objTemplate.BodyText;
                        editBodyHtml.Text = objTemplate.BodyHtml;
                    }
                }

            }
        }
      
        protected void cmdCancel_Click(System.Object sender, System.EventArgs e) {
            Response.Redirect(EditUrl("EditEmailTemplates"));
        }

        protected void cmdUpdate_Click(System.Object sender, System.EventArgs e) {
            if (UserId > 0) {
                ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesInfo objTemplate = new ZalneLix.ContentBuilder.BAL.CB_EmailSubscriptionsTemplatesInfo();
                objTemplate.TemplateName = txtTemplateName.Text;
                objTemplate.Subject = txtSubject.Text;
                objTemplate.BodyText = editBodyText.Text;
                // Turning off HtmlEncode before reading Text makes the HTML body go into the
                // template as it was entered, without encoding.
                editBodyHtml.HtmlEncode = false;
                objTemplate.BodyHtml = editBodyHtml.Text;
                // Without a TemplateID a new template is added; otherwise the existing one is
                // updated with the id from the URL.
                if (_templateID == DotNetNuke.Common.Utilities.Null.NullInteger)
                {
                    this._ctl.Add(objTemplate);
                }
                else
                {
                    objTemplate.TemplateID = _templateID;
                    this._ctl.Update(objTemplate);
                }
                Response.Redirect(EditUrl("EditEmailTemplates"));
            }
        }

        protected void btnGetDefaultTemplate_Click(System.Object sender, System.EventArgs e)
        {
            // All three texts come from the control's local resource file; the template name is
            // left as it is.
            txtSubject.Text = Localization.GetString("DefaultTemplate_Subject", this.LocalResourceFile);
            editBodyHtml.Text = Localization.GetString("DefaultTemplate_BodyHtml", this.LocalResourceFile);
            editBodyText.Text = Localization.GetString("DefaultTemplate_BodyText", this.LocalResourceFile);
        }

       
    }
    
}
