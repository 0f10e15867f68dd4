/*
 * Maintains the on/off switch and the address list for store email notifications, stored in
 * EmailNotifications.xml in the store config directory. The first load fills the checkbox and the
 * list box from that file when it exists. Adding and deleting addresses change only the list box,
 * which keeps its items across postbacks in view state. Nothing reaches the file until Update
 * serializes the checkbox and every list item and then navigates away, so Cancel leaves and drops
 * those list changes.
 */
using System;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security;
using System.Web.UI.WebControls;
using System.Web;
using System.IO;
using ZalneLix.CB.Store.Utilities;
using System.Data.SqlClient;
using DotNetNuke.Common;
using DotNetNuke.Security.Roles;
using ZalneLix.ContentBuilder.Utilities;

using System.Collections.Generic;
using DotNetNuke;

using ZalneLix.ContentBuilder.Config;

namespace ZalneLix.CB.Store.UI.StoreSettingsControls
{
    public partial class EmailNotifySettings : DotNetNuke.Entities.Modules.PortalModuleBase
    {

        #region "Event Handlers"

        ///-----------------------------------------------------------------------------
        /// <summary>
        /// Page_Load runs when the control is loaded.
        /// </summary>
        ///-----------------------------------------------------------------------------
        protected void page_Load(System.Object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                loadSettings();
            }
        }

        #endregion

        #region "Optional Interfaces"

        public string ExportModule(int moduleID)
        {
            return null;
        }

        public void ImportModule(int moduleID, string content, string version, int userId)
        {
        }

        #endregion

        #region "Optional Interfaces"

        public DotNetNuke.Services.Search.SearchItemInfoCollection GetSearchItems(DotNetNuke.Entities.Modules.ModuleInfo modInfo)
        {
            return null;
        }

        #endregion

        #region "Web Form Designer Generated Code"

        //This call is required by the Web Form Designer.
        [System.Diagnostics.DebuggerStepThrough()]
        private void initializeComponent()
        {
            Load += new System.EventHandler(page_Load);
            _lnkUpdate.Click += new System.EventHandler(lnkUpdate_Click);
            _lnkCancel.Click += new System.EventHandler(lnkCancel_Click);
        }

        #endregion

        #region "Event Handlers"

        protected void _imgDeleteSubscription_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            // SelectedValue is an empty string, not null, when nothing is picked, so the
            // SelectedIndex check is what prevents a call to RemoveAt(-1).
            if (_lbcSubscriptions.SelectedValue != null && _lbcSubscriptions.SelectedIndex >= 0)
                _lbcSubscriptions.Items.RemoveAt(_lbcSubscriptions.SelectedIndex);
        }

        protected void _lnkUpdateEmail_Click(object sender, System.EventArgs e)
        {
            // The typed text becomes both the item's text and its value, and an address already in
            // the list is added again; saveSettings reads Value, so it writes exactly this text.
            _lbcSubscriptions.Items.Add(new ListItem(_txbEmail.Text));
            _txbEmail.Text = "";

        }

        private void lnkCancel_Click(object sender, System.EventArgs e)
        {
            Response.Redirect(Globals.NavigateURL());
        }

        private void lnkUpdate_Click(object sender, System.EventArgs e)
        {

            if (Page.IsValid)
            {
                saveSettings();
                Response.Redirect(Globals.NavigateURL());
            }
        }
        #endregion

        #region "Optional Interfaces"


        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            initializeComponent();
        }

        #endregion

        private void loadSettings()
        {
            string strPath = System.Web.HttpRuntime.AppDomainAppPath + StoreConsts._c_StoreConfigDirectory;
            if (!System.IO.Directory.Exists(strPath))
            {
                System.IO.Directory.CreateDirectory(strPath);
            }


            // The name carries no portal id, so every portal reads and writes the same file.
            string pathFileConfig = strPath + "EmailNotifications.xml";

            if (System.IO.File.Exists(pathFileConfig))
            {
                EmailNotifications stSettings = new EmailNotifications();
                stSettings = (EmailNotifications)StoreUtils.Deserialize(pathFileConfig, stSettings);

                _cbNotifEnabled.Checked = stSettings.Enabled;
                // Emails may come back null, and then only the checkbox is set.
                if (stSettings.Emails != null)
                {
                    foreach (NotifyEmail ntEmail in stSettings.Emails)
                    {
                        // Each saved address becomes one item whose text and value are the
                        // address.
                        _lbcSubscriptions.Items.Add(new ListItem(ntEmail.Email));
                    }
                }

            }


        }


        private void saveSettings()
        {
            string strPath = System.Web.HttpRuntime.AppDomainAppPath + StoreConsts._c_StoreConfigDirectory;
            string pathFileConfig = strPath + "EmailNotifications.xml";

            // The whole object is rebuilt from the controls and replaces the file, so the list box
            // is the only source of saved addresses; an empty list saves an empty Emails list, not
            // null.
            EmailNotifications stEmailNotif = new EmailNotifications();
            stEmailNotif.Enabled = _cbNotifEnabled.Checked;
            stEmailNotif.Emails = new List<NotifyEmail>();
            foreach (System.Web.UI.WebControls.ListItem lEmail in _lbcSubscriptions.Items)
                stEmailNotif.Emails.Add(new NotifyEmail
                {
                    Email = lEmail.Value
                });

            StoreUtils.Serialize(pathFileConfig, stEmailNotif);
        }

    }

}
