/*
 * Sends order e-mails through the DotNetNuke mail service when checkout finishes or an order's
 * status changes. Both methods read the portal settings from the current HTTP context and build
 * subject and body from localized resource strings with environment tokens replaced. They then
 * insert the order HTML from StoreUtils into the body with String.Format. Both turn every failure,
 * including a missing request context, into a false return instead of throwing. SendNotifications
 * also copies the customer mail to the addresses listed in an XML config file when that file
 * enables it.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Linq;

using System.Web;

using DotNetNuke;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security;
using DotNetNuke.Security.Roles;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Users;
using DotNetNuke.Common.Utilities;

using DotNetNuke.Services.Mail;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Tokens;

namespace ZalneLix.CB.Store.Utilities
{
	public abstract class StoreNotifications
    {

        /// <summary>
        /// SendNotifications
        /// 
        /// Order Checkout is Done!
        /// 1. Send notification to customer
        /// 2. Notify site admin if -> enabled && email not null
        /// </summary>
        /// <param name="localResourceFile">string</param>
        /// <param name="usrNotify">UserInfo</param>
        /// <param name="email">string</param>
        /// <param name="orderId">int</param>
        public static bool SendNotifications(string pLocalResourceFile, UserInfo usrNotify, string email, int orderId)
        {

            try
            {

                // Needs a live request: without an HTTP context this line throws and the catch
                // returns false.
                PortalSettings ps = (PortalSettings)System.Web.HttpContext.Current.Items["PortalSettings"];

                // An empty or whitespace address sends nothing and returns false; a null address
                // throws on Trim and also ends in false.
                if (email.Trim().Length > 0)
                {

                    string body_user;
                    string subject;
                    string body;

                    TokenReplace objToken = new TokenReplace();

                    // prepare order to notification HTML
                    var orderDetails = StoreUtils.PrepareOrderToNotificationHTML(orderId);

                    subject = Localization.GetString("EMAIL_USER_ORDER_COMPLETE_SUBJECT", pLocalResourceFile);
                    body = Localization.GetString("EMAIL_USER_ORDER_COMPLETE_BODY", pLocalResourceFile);

                    subject = objToken.ReplaceEnvironmentTokens(subject);

                    // The display name is HTML-encoded because the body is sent as HTML, and it is
                    // replaced before the environment tokens are processed.
                    body = body.Replace("[User:DisplayName]", HttpUtility.HtmlEncode(usrNotify.DisplayName));

                    body = objToken.ReplaceEnvironmentTokens(body);

                    // The localized body must use {0} for the order details; any other unescaped
                    // brace makes Format throw, and the method returns false.
                    body_user = String.Format(body, orderDetails);


                    // Send email - notify customer
                    string retval = Mail.SendMail(ps.Email, email, "", subject, body_user, "", MailFormat.Html.ToString(), "", "", "", "");

                    // SendMail reports failure as a non-empty string; a failed customer mail stops
                    // here, so admins are not notified either.
                    if (!String.IsNullOrEmpty(retval))
                    {
                        return false;
                    }

                    // step 3 - send email notification - to Store admin
                    // notify site admin if -> enabled && email not null
                    string notificationsPath = System.Web.HttpRuntime.AppDomainAppPath + StoreConsts._c_StoreConfigDirectory;

                    // The config folder is created when missing, so a first run finds no file and
                    // skips the admin mails.
                    if (!Directory.Exists(notificationsPath))
                    {
                        Directory.CreateDirectory(notificationsPath);
                    }

                    string notificationsFile = notificationsPath + "EmailNotifications.xml";

                    if (File.Exists(notificationsFile))
                    {
                        ZalneLix.ContentBuilder.Config.EmailNotifications emailNotifications = new ZalneLix.ContentBuilder.Config.EmailNotifications();
                        emailNotifications = (ZalneLix.ContentBuilder.Config.EmailNotifications)StoreUtils.Deserialize(notificationsFile, emailNotifications);

                        if (emailNotifications.Enabled && emailNotifications.Emails != null && emailNotifications.Emails.Count > 0)
                        {
                           foreach (ZalneLix.ContentBuilder.Config.NotifyEmail emailReceiver in emailNotifications.Emails)
                           {
                               // Each admin gets the customer's subject and body; the results of
                               // these sends are not checked, so the method still returns true.
                               Mail.SendMail(ps.Email, emailReceiver.Email, "", subject, body_user, "", "", "", "", "", "");
                           }
                        }
                                
                    }

                    // True means the customer mail was sent; it says nothing about the admin
                    // mails.
                    return true;
                }

                // else
                return false;

            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// SendNotificationsStatusChanged
        /// 
        /// 1. Send notification to customer about order status change
        /// </summary>
        /// <param name="localResourceFile">string</param>
        /// <param name="usrNotify">UserInfo</param>
        /// <param name="email">string</param>
        /// <param name="orderId">int</param>
        public static bool SendNotificationsStatusChanged(string pLocalResourceFile, UserInfo usrNotify, string email, int orderId, int statusId)
        {

            try
            {

                PortalSettings ps = (PortalSettings)System.Web.HttpContext.Current.Items["PortalSettings"];

                if (email.Trim().Length > 0)
                {
                    //get statusName from zalnelix_cb_orderstatus
                    string statusName = "";

                    using (ZalneLix.ContentBuilder.LINQ.CBClassesDataContext cb = new ZalneLix.ContentBuilder.LINQ.CBClassesDataContext(ZalneLix.ContentBuilder.LINQ.CBLINQUtils.ReturnCurrentConnectionString()))
                    {
                        // SingleOrDefault gives null when no row has this id, which leaves the
                        // status name empty, and throws on more than one match, which the catch
                        // turns into false.
                        ZalneLix.ContentBuilder.LINQ.ZalneLix_CB_OrderStatus status = cb.ZalneLix_CB_OrderStatus.Where(ss => ss.StatusId == statusId).SingleOrDefault();
                        if (status != null) statusName = status.StatusName;
                    }


                    string body_user;
                    string subject;
                    string body;

                    TokenReplace objToken = new TokenReplace();

                    // prepare order to notification HTML
                    var orderDetails = StoreUtils.PrepareOrderToNotificationHTML(orderId);

                    subject = Localization.GetString("EMAIL_USER_ORDER_COMPLETE_SUBJECT", pLocalResourceFile);
                    body = Localization.GetString("EMAIL_USER_ORDER_COMPLETE_BODY", pLocalResourceFile);

                    subject = objToken.ReplaceEnvironmentTokens(subject);

                    body = objToken.ReplaceEnvironmentTokens(body);

                    // {0} in the localized body receives the status name and {1} the order
                    // details, so the resource text needs both placeholders for both to appear.
                    body_user = String.Format(body, statusName, orderDetails);


                    // Send email - notify customer
                    string retval = Mail.SendMail(ps.Email, email, "", subject, body_user, "", MailFormat.Html.ToString(), "", "", "", "");

                    if (!String.IsNullOrEmpty(retval))
                    {
                        // Thrown only to reach the catch below, so a mail failure still ends as
                        // false.
                        throw new ApplicationException(retval);
                    }

                   
                    // Only the customer is mailed on a status change; no admin copies are sent.
                    return true;
                }

                // else
                return false;

            }
            catch
            {
                return false;
            }

        }                
	
	}
}
