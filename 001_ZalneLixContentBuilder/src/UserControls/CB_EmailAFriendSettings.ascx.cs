/*
 * Backs a settings panel for the email-a-friend feature. On first load it reads two global
 * settings, the sender address and an enabled flag, into a text box and a check box. The update
 * button writes both values back. Each setting is looked up by its name constant through the
 * global settings controller: an existing row is updated and a missing one is added, so the first
 * save creates both rows. The enabled flag is stored as Boolean text and parsed on read.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DotNetNuke;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.UI.UserControls;

using ZalneLix.ContentBuilder.BAL;

namespace ZalneLix.ContentBuilder.UserControls
{
    public class CB_EmailAFriendSettings : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected DotNetNuke.UI.UserControls.LabelControl lblEmailFromAddress;
        protected TextBox txtEmailFromAdress;
        protected LinkButton cmdUpdate;
        protected CheckBox _chkEmailEnabled;


        private void Page_Load(object sender, System.EventArgs e)
        {
            // Loading only on the first request keeps the values the user typed from being
            // overwritten before the update click handler reads them on postback.
            if (!Page.IsPostBack)
            {
                LoadGlobalSettings();
            }
        }

        override protected void OnInit(EventArgs e)
        {
            // Handlers are wired during Init, ahead of the Load event the page raises later, so
            // Page_Load and the update click are hooked up on every request.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void LoadGlobalSettings()
        {
            ZalneLix_CB_GlobalSettingsController GController = new ZalneLix_CB_GlobalSettingsController();
            ZalneLix_CB_GlobalSettingsInfo GSetting = GController.GetItem(Consts.C_GS_EMAIL_A_FRIEND_ADDRESS);
            if (GSetting != null)
            {
                txtEmailFromAdress.Text = GSetting.SettingValue;
            }

            // The check box defaults to enabled. Only a stored value that Boolean.TryParse accepts
            // ("True" or "False", any case) overrides it, so a missing row or unparsable text
            // leaves it checked.
            _chkEmailEnabled.Checked = true;
            ZalneLix_CB_GlobalSettingsInfo enabledSetting = GController.GetItem(Consts.C_GS_EMAIL_A_FRIEND_ENABLED);
            if (enabledSetting != null)
            {
                Boolean SendEmail = false;
                if (Boolean.TryParse(enabledSetting.SettingValue, out SendEmail))
                    _chkEmailEnabled.Checked = SendEmail;
            }
        }

        private void SaveGlobalSettings()
        {
            ZalneLix_CB_GlobalSettingsController GController = new ZalneLix_CB_GlobalSettingsController();
            // This is an update-or-add step. A row found by name is changed in place; otherwise a
            // new row carrying the name constant is added.
            ZalneLix_CB_GlobalSettingsInfo GSetting = GController.GetItem(Consts.C_GS_EMAIL_A_FRIEND_ADDRESS);
            if (GSetting != null)
            {
                GSetting.SettingValue = txtEmailFromAdress.Text;
                GController.Update(GSetting);
            }
            else
            {
                GSetting = new ZalneLix_CB_GlobalSettingsInfo();
                GSetting.SettingName = Consts.C_GS_EMAIL_A_FRIEND_ADDRESS;
                GSetting.SettingValue = txtEmailFromAdress.Text;
                GController.Add(GSetting);
            }

            ZalneLix_CB_GlobalSettingsInfo enabledSetting = GController.GetItem(Consts.C_GS_EMAIL_A_FRIEND_ENABLED);
            if (enabledSetting != null)
            {
                // Checked.ToString() yields "True" or "False", which is exactly what the TryParse
                // in LoadGlobalSettings reads back.
                enabledSetting.SettingValue = _chkEmailEnabled.Checked.ToString();
                GController.Update(enabledSetting);
            }
            else
            {
                enabledSetting = new ZalneLix_CB_GlobalSettingsInfo();
                enabledSetting.SettingName = Consts.C_GS_EMAIL_A_FRIEND_ENABLED;
                enabledSetting.SettingValue = _chkEmailEnabled.Checked.ToString();
                GController.Add(enabledSetting);
            }

        }

        protected void cmdUpdate_Click(object sender, EventArgs e)
        {
            SaveGlobalSettings();
        }
    }
}
