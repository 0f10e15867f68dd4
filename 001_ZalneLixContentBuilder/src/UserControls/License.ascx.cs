/*
 * Shows the evaluation or registration state of the current domain and checks a license key the
 * user enters against the licensing client. A suspended or over-limit installation gets
 * registration guidance. A valid key is saved with its feature level, its domain record is
 * replaced in the domain table, and three cached license values are removed so they are computed
 * again. Page_Load resets the panels on every request before the click handler runs, so the
 * handler's visibility changes only last for that response.
 */
#region Usings

using System;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Services.Exceptions;

using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Modules;
using System.Text;
using System.Collections;
 
using DotNetNuke.Entities.Portals;
using DotNetNuke.Services.Localization;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Security;

using ZalneLix.CB.Licensing;

#endregion

namespace ZalneLix.ContentBuilder.UserControls
{
    public partial class CBLicense : PortalModuleBase
    {
        #region Event Handlers

        /// <summary>
        /// Wires Load and the check button before the base init raises Load.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            initializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// initialize generated components
        /// </summary>
        private void initializeComponent()
        {
            this.Load += new System.EventHandler(this.page_Load);
            this._btnCheck.Click += new System.EventHandler(this._btnCheck_Click);
        }

        /// <summary>
        /// Checks the entered key and reacts to the installation status it returns. Only the valid
        /// branch changes stored data.
        /// </summary>
        void _btnCheck_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty key stops here, before any licensing call is made.
                if (string.IsNullOrEmpty(_txtLicenseKey.Text))
                {
                    _litEvaldDaysInUse.Text = "Please Enter License Key";
                    return;
                }

                // The alias is used both in the messages and as the key of the stored domain
                // record.
                string domain = LicenseUtilsConfig.ReturnProperAlias(Request);
                ZalneLix.Fusion.LS.Client.LicenseUtility utility = LicenseUtilsConfig.ReturnLicenseInstallationStatus(Request, _txtLicenseKey.Text);
                ZalneLix.Fusion.LS.Client.LicService.InstallationStatus is_status = utility.GetInstallationStatus();

                // A suspended installation only gets a registration message. Control then falls
                // through to the trailing status check below.
                if (is_status == ZalneLix.Fusion.LS.Client.LicService.InstallationStatus.InstallationSuspended)
                {
                    _litEvaldDaysInUse.Text = string.Format("Please register your license at: <a href=\"{0}\">Register</a>", utility.GetApplicationRegistrationUrl());
                }
                else if (is_status == ZalneLix.Fusion.LS.Client.LicService.InstallationStatus.InstallationLimitExceeded)
                {
                    // Over the limit: shows the registration row for this domain and returns, so
                    // the status text is not overwritten.
                    _trRegisterLinkPanel.Visible = true;
                    _lblRegisterInfo.Text = Localization.GetString("_lblRegisterInfo.Text", this.LocalResourceFile) + " " + domain;
                    _hlRegisterLink.Text = Localization.GetString("_hlRegisterLink.Text", this.LocalResourceFile);
                    _hlRegisterLink.NavigateUrl = utility.GetApplicationRegistrationUrl();
                    return;
                }
                else if (is_status == ZalneLix.Fusion.LS.Client.LicService.InstallationStatus.InstallationValid)
                {
                    //we will register domain with proper key and update evaluted license key
                    //saving license

                    RegisteredLicenseMonitorEx license = new RegisteredLicenseMonitorEx();
                    // A valid key becomes the saved license, with Base as its feature level unless
                    // the check below fails.
                    license.LicenseKey = _txtLicenseKey.Text;

                    // check feature..
                    license.LicenseFeature = Features.Base;

                    // If the key is not licensed for Base, it is recorded as Ultimate.
                    if (!utility.FeatureLicensed(_txtLicenseKey.Text, (int)Features.Base))
                    {
                        license.LicenseFeature = Features.Ultimate;
                    }

                    // Saves the key before the domains are recorded.
                    license.SaveLicenseKey();

                    //saving domain
                    string domainName = domain;
                    license.Domains.AddEditDomain(domainName, DateTime.Now, ZalneLix.Fusion.LS.Client.LicService.InstallationStatus.InstallationValid.ToString());

                    //save domains
                    ZalneLix_CB_LicenseDomainsController c = new ZalneLix_CB_LicenseDomainsController();
                    // Loads every stored domain to find an existing record for this alias.
                    ArrayList domains = c.GetAll();

                    bool domainExist = false;
                    int domainId = -1;

                    foreach (ZalneLix_CB_LicenseDomainsInfo info in domains)
                    {
                        // The stored domain is decrypted and lowercased, then compared with the
                        // alias exactly as returned.
                        domainExist = info.DecryptedDomain.ToLower() == domainName;
                        if (domainExist)
                        {
                            domainId = info.DomainLicId;
                            break;
                        }
                    }

                    // Deletes any existing record before adding a new one, so the alias keeps a
                    // single row.
                    if (domainExist)
                    {
                        c.Delete(domainId);
                    }

                    ZalneLix_CB_LicenseDomainsInfo newInfo = new ZalneLix_CB_LicenseDomainsInfo();
                    // Set before Domain, so the domain value is stored in encrypted form.
                    newInfo.EncryptInput = true; ;
                    newInfo.Domain = domainName;
                    
                    newInfo.DomainStatus = ZalneLix.Fusion.LS.Client.LicService.InstallationStatus.InstallationValid.ToString() ;
                    // A fixed en-US culture keeps the stored date text the same whatever the
                    // server culture is.
                    newInfo.LastCheck = DateTime.Now.ToString(new System.Globalization.CultureInfo("en-US"));
                    c.Add(newInfo);

                    _trProperLicense.Visible = true;
                    _lblProperLicense.Text = Localization.GetString("_lblProperLicense.Text", this.LocalResourceFile);
                    _hlProperLicense.Text = Localization.GetString("_hlProperLicense.Text", this.LocalResourceFile);
                    _hlProperLicense.NavigateUrl = utility.GetApplicationDownloadUrl();

                    // Refreshes the status text from the newly saved data.
                    setLabelInfo();
                    // clear cache..
                    if (System.Web.HttpContext.Current.Cache["ZalneLix_CB_License_IsExpired_Cache"] != null)
                        System.Web.HttpContext.Current.Cache.Remove("ZalneLix_CB_License_IsExpired_Cache");

                    // Removing these entries forces the next license check to read the new key,
                    // domains and feature again.
                    if (System.Web.HttpContext.Current.Cache["ZalneLix_CB_License_Domains_Cache"] != null)
                        System.Web.HttpContext.Current.Cache.Remove("ZalneLix_CB_License_Domains_Cache");

                    if (System.Web.HttpContext.Current.Cache["ZalneLix_CB_License_Feature_Cache"] != null)
                        System.Web.HttpContext.Current.Cache.Remove("ZalneLix_CB_License_Feature_Cache");

                    // Returns so the generic status text below does not replace the success
                    // message.
                    return;
                }
                else _litEvaldDaysInUse.Text = "License status: " + is_status;

                // For the other statuses, the download or registration link is appended depending
                // on whether the installation is valid.
                if (utility.InstallationIsValid())
                    _litEvaldDaysInUse.Text += "<br>" + utility.GetApplicationDownloadUrl();
                else
                    _litEvaldDaysInUse.Text += "<br>" + utility.GetApplicationRegistrationUrl();
            }
            catch (Exception exc)
            {
                // Logs the error and shows its message in the status literal.
                Exceptions.LogException(exc);
                _litEvaldDaysInUse.Text = exc.Message;
            }
        }
        /// <summary>
        /// Page_Load server event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void page_Load(System.Object sender, System.EventArgs e)
        {
            // Runs on every request, postbacks included. It shows the buy panel and hides both
            // result rows until a click handler reveals one.
            this._pnlBuyLicense.Visible = true;
           
            setLabelInfo();
           
            this._trRegisterLinkPanel.Visible = false;
            this._trProperLicense.Visible = false;
            this._hlBuyLicense.NavigateUrl = "http://www.shop.example/buy-now";
         }


        /// <summary>
        /// Sets the status text from the registration state. The buy panel is hidden only for a
        /// registered domain.
        /// </summary>
        private void setLabelInfo()
        {
            string domain = LicenseUtilsConfig.ReturnProperAlias(Request);

            // Registration is looked up by the alias, while the evaluation checks below use the
            // raw request host.
            if (!LicenseTools.IsDomainRegistered(domain))
            {
                if (LicenseTools.IsEvaluationExpired(Request.Url.Host))
                {
                    _litEvaldDaysInUse.Text = string.Format("Evaluation has expired for domain: {0}", domain);
                }
                else
                {
                    // Shows how many evaluation days are left for a domain that is not registered
                    // and not yet expired.
                    _litEvaldDaysInUse.Text = string.Format("Your evaluation will expire in {0} days for domain: {1}"
                                                    , LicenseTools.ReturnEvaluationDaysLeft(Request.Url.Host), domain);
                }
            }
            else
            {
                this._pnlBuyLicense.Visible = false;
                _litEvaldDaysInUse.Text = "Your domain: " + domain + " is registered!";
            }
        }

        #endregion
    }
}
