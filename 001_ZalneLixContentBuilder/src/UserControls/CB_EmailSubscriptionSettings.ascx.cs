/*
 * Edits two global settings stored by name: which email-subscription template is used and the
 * sender address. On the first load it fills the template drop-down from the database, then
 * selects the stored template. That order is needed because the selection searches the bound
 * items. Update saves each setting separately, updating the existing row or adding one under the
 * constant name when GetItem finds none. Nothing is reloaded or confirmed after saving, so the
 * page keeps the posted values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.UI.UserControls;

using ZalneLix.ContentBuilder.BAL;

namespace ZalneLix.ContentBuilder.UserControls
{
    /// <summary>
    /// Form to edit Email Subscription Settings.
    /// </summary>
    public class CB_EmailSubscriptionSettings : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        #region Controls
        protected DotNetNuke.UI.UserControls.LabelControl lblSelectEmailTemplate;
        protected DotNetNuke.UI.UserControls.LabelControl lblEmailFromAddress;
        protected System.Web.UI.WebControls.TextBox txtEmailFromAdress;
        protected System.Web.UI.WebControls.DropDownList ddlEmailTemplates;
        protected System.Web.UI.WebControls.LinkButton cmdUpdate;
        #endregion

        #region Event Handlers

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // populate email templates drop-down list
                PopulateEmailTemplates();

                // load current global settings - from database...
                LoadGlobalSettings();
            }
        }
        #endregion

        #region Web Form Designer generated code

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Shows each template's TemplateName as the item text and its TemplateID as the item
        /// value.
        /// </summary>
        private void PopulateEmailTemplates()
        {
            // fill this dropdown with the available email templates...
            SqlDataReader dr = null;
            try
            {
                dr = (SqlDataReader)DataProvider.Instance().ZalneLix_CB_EmailSubscriptionsTemplatesGetAll();
                if (dr != null)
                {
                    // Copies every row into a DataTable before binding, so the reader can be
                    // closed in the finally block.
                    DataTable dataTable = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(dr);
                    ddlEmailTemplates.DataTextField = "TemplateName";
                    ddlEmailTemplates.DataValueField = "TemplateID"; 
                    ddlEmailTemplates.DataSource = dataTable;
                    ddlEmailTemplates.DataBind();
                    

                }
            }
            finally
            {
                // Runs even if binding throws, so the reader and its connection are released.
                dr.Close();
                dr = null;
            }
        }

        /// <summary>
        /// Must run after PopulateEmailTemplates, because FindByValue searches only the bound
        /// items. A stored id that is not in the list selects nothing, and the drop-down then shows
        /// its first item.
        /// </summary>
        private void LoadGlobalSettings()
        {
            ZalneLix_CB_GlobalSettingsController crtl = new ZalneLix_CB_GlobalSettingsController();

            ZalneLix_CB_GlobalSettingsInfo templateSetting = crtl.GetItem(Consts.C_GS_EMAIL_TEMPLATE);
            ZalneLix_CB_GlobalSettingsInfo emailAddressSetting = crtl.GetItem(Consts.C_GS_EMAIL_ADDRESS);

            if (templateSetting != null)
            {
                // Cleared first because a DropDownList throws when more than one item is selected.
                ddlEmailTemplates.ClearSelection();

                ListItem selectedItem = ddlEmailTemplates.Items.FindByValue(templateSetting.SettingValue);
                if (selectedItem != null) selectedItem.Selected = true;
            }

            if (emailAddressSetting != null)
            {
                txtEmailFromAdress.Text = emailAddressSetting.SettingValue;
            }
        }

        /// <summary>
        /// Writes both settings, updating each one if GetItem finds it and adding it otherwise. The
        /// template setting is stored as "" when nothing is selected.
        /// </summary>
        private void SaveGlobalSettings()
        {
            ZalneLix_CB_GlobalSettingsController crtl = new ZalneLix_CB_GlobalSettingsController();

            ZalneLix_CB_GlobalSettingsInfo templateSetting = crtl.GetItem(Consts.C_GS_EMAIL_TEMPLATE);
            ZalneLix_CB_GlobalSettingsInfo emailAddressSetting = crtl.GetItem(Consts.C_GS_EMAIL_ADDRESS);

            if (templateSetting != null)
            {
                // Reset to "" first, so an empty selection clears the stored template instead of
                // keeping the old one.
                templateSetting.SettingValue = "";
                if (ddlEmailTemplates.SelectedValue != string.Empty)
                {
                    templateSetting.SettingValue = ddlEmailTemplates.SelectedValue;
                }

                crtl.Update(templateSetting);
            }
            else
            {
                // A new row is keyed by the constant setting name, which is the same key that
                // LoadGlobalSettings and the next save look up.
                templateSetting = new ZalneLix_CB_GlobalSettingsInfo();
                templateSetting.SettingName = Consts.C_GS_EMAIL_TEMPLATE;
                templateSetting.SettingValue = "";
                if (ddlEmailTemplates.SelectedValue != string.Empty)
                {
                    templateSetting.SettingValue = ddlEmailTemplates.SelectedValue;
                }

                crtl.Add(templateSetting);
            }


            if (emailAddressSetting != null)
            {
                // The address is saved exactly as typed; this control does no format check.
                emailAddressSetting.SettingValue = txtEmailFromAdress.Text;
                crtl.Update(emailAddressSetting);
            }
            else
            {
                emailAddressSetting = new ZalneLix_CB_GlobalSettingsInfo();
                emailAddressSetting.SettingName = Consts.C_GS_EMAIL_ADDRESS;
                emailAddressSetting.SettingValue = txtEmailFromAdress.Text;

                crtl.Add(emailAddressSetting);
            }

        }

        /// <summary>
        /// Saves both settings and stays on the page without showing any message.
        /// </summary>
        protected void cmdUpdate_Click(object sender, EventArgs e)
        {
            SaveGlobalSettings();
        }
    }
}
