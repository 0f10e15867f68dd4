/*
 * Lets a visitor email a link to the current page to one or more addresses, either through a
 * normal button postback or through a client-side callback. Both handlers follow the same path:
 * they read the sender address from a global setting through LoadGlobalSettings, take the
 * recipients from the text box or the callback parameter, build a subject and set the body to the
 * current request URL. They then send through the DotNetNuke mail service and show either the OK
 * label or the error label. The callback path also writes the message placeholder into the
 * callback output, so the label state reaches the client without a full page postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZalneLix.ContentBuilder.BAL;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Mail;
namespace ZalneLix.ContentBuilder.UserControls
{
	public class CB_EmailPageLink : DotNetNuke.Entities.Modules.PortalModuleBase
	{
		#region Controls

        protected ZalneLix.CB.ComponentArt.Web.UI.Snap snpEmailPageLink;
        protected TextBox txtEmailAddress;
        protected Button btnSendEmail;
        protected Label lblError;
        protected Label lblOK;
        protected ZalneLix.CB.ComponentArt.Web.UI.CallBack SendEmailCallback;
        protected PlaceHolder pcSaveMessage;

		#endregion
		
		#region Event Handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!IsPostBack)
            {
                try
                {
                    // Request.UrlReferrer is null when the browser sent no Referer header, and the
                    // exception that follows lands in the catch, which stores an empty string
                    // instead. This runs only on the first load, so postbacks keep the first
                    // referrer.
                    ViewState["UrlReferrer"] = Request.UrlReferrer.ToString();
                }
                catch
                {
                    ViewState["UrlReferrer"] = "";
                }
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
            // Both third-party controls get the same application key from Consts before they
            // render.
            snpEmailPageLink.AppKey = Consts.C_APP_KEY;
            SendEmailCallback.AppKey = Consts.C_APP_KEY;
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
            this.SendEmailCallback.Callback +=new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(SendEmailCallback_Callback);
		}

        #endregion


        #region private methodds

        /// <summary>
        /// Returns the configured email-a-friend sender address, or an empty string when that
        /// global setting row does not exist. Callers treat the empty string as missing
        /// configuration.
        /// </summary>
        private string LoadGlobalSettings()
        {
            string _senderEmail = string.Empty;
            ZalneLix_CB_GlobalSettingsController _gsc = new ZalneLix_CB_GlobalSettingsController();
            ZalneLix_CB_GlobalSettingsInfo _set = _gsc.GetItem(Consts.C_GS_EMAIL_A_FRIEND_ADDRESS);
            if (_set != null)
                _senderEmail = _set.SettingValue;

            return _senderEmail;
        }

        #endregion

        #region button events

        /// <summary>
        /// Button event handler - email button
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Arguments</param>
        protected void btnSendEmail_Click(object sender, EventArgs e)
        {
            // Both labels are hidden first, so only the outcome of this send is shown.
            lblOK.Visible = false;
            lblError.Visible = false;

            try
            {
                {
                    /* loaded globaly*/
                    string senderEmail = LoadGlobalSettings();

                    // Throwing here sends a missing sender address into the catch below, which
                    // shows it after the generic sending-error prefix.
                    if (senderEmail == string.Empty)
                        throw new ApplicationException(Localization.GetString("ErrNoSenderEmail", LocalResourceFile));

                    /*loaded fron the UI */
                    string receiverEmails = txtEmailAddress.Text;

                    string emailSubject = Localization.GetString("Subject", LocalResourceFile);
                    // For a signed-in user, the localized subject is replaced by the user's first
                    // name, last name, username and email joined together. Anonymous visitors get
                    // the localized subject.
                    if (Context.User.Identity.Name != "")
                        emailSubject = UserInfo.FirstName + " " + UserInfo.LastName + " " + UserInfo.Username + UserInfo.Email;
                    string emailBody = Request.Url.OriginalString;
                    // The code treats an empty result string as success and shows any other text
                    // as the error.
                    string mailResult = DotNetNuke.Services.Mail.Mail.SendMail(senderEmail, receiverEmails, "", emailSubject, emailBody, "", "", "", "", "", "");
                    if (mailResult == "")
                    {
                        lblOK.Visible = true;
                    }
                    else
                    {
                        lblError.Text = Localization.GetString("ErrSendingEmail", LocalResourceFile) + "\n" + mailResult;
                        lblError.Visible = true;
                    }

                }
            }
            catch (Exception ex)
            {
                lblError.Text = Localization.GetString("ErrSendingEmail", LocalResourceFile) + "\n" + ex.Message;
                lblError.Visible = true;
            }
        }

        /// <summary>
        /// Same steps as btnSendEmail_Click, but the recipient list comes from the client-supplied
        /// e.Parameter instead of the text box.
        /// </summary>
        private void SendEmailCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
        {
            lblOK.Visible = false;
            lblError.Visible = false;

            try
            {
                {
                    /* loaded globaly*/
                    string senderEmail = LoadGlobalSettings();

                    if (senderEmail == string.Empty)
                        throw new ApplicationException(Localization.GetString("ErrNoSenderEmail", LocalResourceFile));

                    /*loaded fron the UI */
                    string receiverEmails = e.Parameter;

                    string emailSubject = Localization.GetString("Subject", LocalResourceFile);
                    if (Context.User.Identity.Name != "")
                        emailSubject = UserInfo.FirstName + " " + UserInfo.LastName + " " + UserInfo.Username + UserInfo.Email;
                    string emailBody = Request.Url.OriginalString;
                    string mailResult = DotNetNuke.Services.Mail.Mail.SendMail(senderEmail, receiverEmails, "", emailSubject, emailBody, "", "", "", "", "", "");
                    if (mailResult == "")
                    {
                        lblOK.Visible = true;
                    }
                    else
                    {
                        lblError.Text = Localization.GetString("ErrSendingEmail", LocalResourceFile) + "\n" + mailResult;
                        lblError.Visible = true;
                    }

                }
            }
            catch (Exception ex)
            {
                lblError.Text = Localization.GetString("ErrSendingEmail", LocalResourceFile) + "\n" + ex.Message;
                lblError.Visible = true;
            }

            // This runs after both the success path and the failure path, so the callback response
            // always carries the markup of whichever label was made visible.
            pcSaveMessage.RenderControl(e.Output);
        }
        #endregion       
    }
}
