/*
 * Lists the .css templates in the module's CommentsTemplates folder and lets the user choose one
 * for this tab module. From here the user can also delete a template or move to CB_FVCssEdit to
 * add or edit one. The chosen file name is stored as the CB_FV_CSS tab module setting and is
 * preselected on later loads. On the first load, the referring URL is kept in the session under
 * UrlReferrerCss, and Update and Cancel both redirect there.
 */
namespace ZalneLix.ContentBuilder
{
    using DotNetNuke.Entities.Modules;
    using DotNetNuke.Services.Exceptions;
    using System;
    using System.IO;
    using System.Web.UI.WebControls;

    public class CB_FVCssSettings : PortalModuleBase
    {
        protected ListBox lbxTemplates;
        protected Panel pnlAdmin;
        protected LinkButton lnkUpdate;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.pnlAdmin.Visible = true;
            if (this.pnlAdmin.Visible && !base.IsPostBack)
            {
                this.BindTemplatesList();
                // The referrer is captured once per session. When there is no referrer, the
                // exception path stores an empty string instead.
                if (base.Session["UrlReferrerCss"] == null)
                {
                    try
                    {
                        base.Session["UrlReferrerCss"] = base.Request.UrlReferrer.ToString();
                    }
                    catch
                    {
                        base.Session["UrlReferrerCss"] = "";
                    }
                }
            }
        }

        protected void cmdCancel_Click(object sender, EventArgs e)
        {
            // This depends on Page_Load having set UrlReferrerCss earlier in the session.
            base.Response.Redirect(base.Session["UrlReferrerCss"].ToString(), true);
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
            this.lnkUpdate.Click += new EventHandler(this.lnkUpdate_Click);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.InitializeComponent();
        }

        protected void btnAddTemplate_Click(object sender, EventArgs e)
        {
            // "<new>" makes the edit control start from module.css.
            base.Response.Redirect(base.EditUrl("CB_TEMPLATE_ID", "<new>", Consts._c_CB_FVCssEdit));
        }

        protected void btnEditTemplate_Click(object sender, EventArgs e)
        {
            if (this.lbxTemplates.SelectedItem != null)
            {
                string str = this.lbxTemplates.SelectedValue;
                base.Response.Redirect(base.EditUrl("CB_TEMPLATE_ID", str, Consts._c_CB_FVCssEdit));
            }
        }

        protected void btnDeleteTemplate_Click(object sender, EventArgs e)
        {
            if (this.lbxTemplates.SelectedItem != null)
            {
                // SelectedValue is the file name including ".css", and it is appended to the
                // folder path.
                string path = Server.MapPath(base.ResolveUrl("CommentsTemplates")) + @"\" + this.lbxTemplates.SelectedValue;
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                // Rebinding removes the deleted file from the list and reapplies the saved
                // selection.
                this.BindTemplatesList();
            }
        }

        private void lnkUpdate_Click(object sender, EventArgs e)
        {
            this.UpdateSettings();
            base.Response.Redirect(base.Session["UrlReferrerCss"].ToString(), true);
        }

        private void UpdateSettings()
        {
            try
            {
                // The setting stores the selected file name. With nothing selected, SelectedValue
                // is an empty string.
                new ModuleController().UpdateTabModuleSetting(base.TabModuleId, "CB_FV_CSS", this.lbxTemplates.SelectedValue);
            }
            catch (Exception exc)
            {
                // The error is reported through the DotNetNuke exception handler, and
                // lnkUpdate_Click still redirects afterwards.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        private void BindTemplatesList()
        {
            Utils.BindDataFromFolder(this.lbxTemplates, Server.MapPath(base.ResolveUrl("CommentsTemplates")) + "//", "css", false, base.PortalId);
            if ((base.Settings["CB_FV_CSS"] != null) && (this.lbxTemplates.Items.Count > 0))
            {
                // The stored template is preselected only if it is still in the folder.
                // ClearSelection runs first, so only that one item ends up selected.
                ListItem item = this.lbxTemplates.Items.FindByValue(base.Settings["CB_FV_CSS"].ToString());
                if (item != null)
                {
                    this.lbxTemplates.ClearSelection();
                    item.Selected = true;
                }
            }
        }
    }
}
