/*
 * Handles a payment notification posted by PayPal. The raw form body is posted back to the live or
 * sandbox endpoint, chosen by a store setting, with the validate command appended. Only when the
 * reply is exactly "VERIFIED" does it process the order. That means storing the transaction id and
 * the full posted fields, marking the order paid and accepted, and adding the buyer to the order's
 * roles. If the license setting is on, it also generates license keys. Finally it mails the order
 * notifications and any keys to the user. Errors during processing are logged and rethrown.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using ZalneLix.CB.Store.Utilities;
using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.Utilities;
using ZalneLix.ContentBuilder.LINQ;
using System.Text;
using System.Net;
using System.IO;
using System.Linq;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;

namespace ZalneLix.CB.Store.UI
{
    using DotNetNuke.Common;
    using DotNetNuke.Entities.Host;
    using DotNetNuke.Services.Mail;
    using DotNetNuke.Services.Exceptions;

    public class Notify : System.Web.UI.Page
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            #region notify pdtSettings
            string payPalPaymentSandboxUrl = "https://www.sandbox.paypal.com/cgi-bin/webscr";
            string payPalPaymentUrl = "https://www.paypal.com/cgi-bin/webscr";
            bool isSandbox = CBSettings.GetSettingValueBool(StoreConsts._sett_PayPalUseSandbox);
            // The sandbox setting picks which endpoint validates the notification, so it must
            // match the endpoint the payment was made against.
            string payPalPaymentProcessingUrl = isSandbox ? payPalPaymentSandboxUrl : payPalPaymentUrl;
            #endregion

            #region Send Post to paypal
            //WE CREATES A REQUEST FORM POST BY PAYPAL
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(payPalPaymentProcessingUrl);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            // Reads the request body unchanged, so the copy sent back is exactly what PayPal
            // posted.
            byte[] param = Request.BinaryRead(HttpContext.Current.Request.ContentLength);
            string strRequest = Encoding.ASCII.GetString(param);
            // The body is sent back with the validation command appended as an extra field.
            strRequest += "&cmd=_notify-validate";
            // ASCII uses one byte per character, so the string length equals the byte count
            // written below.
            req.ContentLength = strRequest.Length;

             
            //Send the request to PayPal and get the response
            StreamWriter streamOut = new StreamWriter(req.GetRequestStream(), System.Text.Encoding.ASCII);
            streamOut.Write(strRequest);
            streamOut.Close();
            // The body of PayPal's reply is its verdict, compared in full below.
            StreamReader streamIn = new StreamReader(req.GetResponse().GetResponseStream());
            string strResponse = streamIn.ReadToEnd();
            streamIn.Close();
            //END

            #endregion

           

            if (strResponse == "VERIFIED")
            {
                // Only an exact "VERIFIED" reply reaches this block. Any other reply ends the
                // request without touching the order.
                try
                {

                        #region CREDIT ORDER
                        // If "custom" is absent, ToString on null throws, and an empty value
                        // throws "Invalid Order ID". Both are logged and rethrown by the catch
                        // below.
                        string orderId = Request["custom"].ToString(); //paypazl adds custom from initial request
                        if (String.Compare(orderId, "", false) == 0)
                        {
                            throw new Exception("Invalid Order ID");
                        }


                        //we have the correct payment


                        //registers the valid payment


                        //register all info from post from paypal
                        StringBuilder strDetailsPaypal = new StringBuilder();
                        // Collects every posted field as a "key=value" line, so the complete
                        // notification can be stored with the order.
                        for (int intCounter = 0; intCounter < Request.Form.Count; intCounter++)
                        {
                            strDetailsPaypal.AppendLine(Request.Form.GetKey(intCounter) +
                                                          "=" + Request.Form[intCounter]);
                        }


                        string strCustom = Request.Params["custom"];
                        //get the custom parameters passed with orderid ( portalid and userid)
                        string[] splitCustom = strCustom.Split('_');
                        // "custom" holds order, portal and user id joined by underscores. For
                        // example, "1050_0_37" gives order 1050, portal 0 and user 37. Fewer than
                        // three parts throws on indexing.
                        string strOrderId = splitCustom[0];
                        string strPortalId = splitCustom[1];
                        string strUserId = splitCustom[2];

                        // Throws a FormatException if the first part is not numeric, before any
                        // order update is made.
                        int intOrderId = Convert.ToInt32(strOrderId);

                        //updates CWP_CB_Store_Order with PayPal id
                        StoreUtils.SetOrdertxn_id(intOrderId, Request.Form["txn_id"]);


                        //UPDATED CWP_CB_Store_Order with Visa[accept]. It's here because patypal needs full track of statement
                        StoreUtils.SetOrderPaymentCompleted(intOrderId, strDetailsPaypal.ToString());

                        //UPDATED CWP_CB_Store_Order with Visa[completed]
                        StoreUtils.SetOrderAccepted(intOrderId);
                        //END

                        // Add user to order roles
                        StoreUtils.AddUserToRolesFromOrderPositions(intOrderId, Convert.ToInt32(strPortalId), Convert.ToInt32(strUserId));

                        

                        // Collects one line per license key; it stays empty when licensing is off
                        // or produces no keys, and then no license mail is sent.
                        string sLicense = string.Empty;
                        if (CBSettings.GetSettingValueBool(StoreConsts._c_EnableLicenseFusionAdaptor)){
                            // Loads the order's products with their application id, quantity,
                            // number of domains and title. The reader is converted to a DataTable
                            // for row access.
                            var _orders = DataProvider.Instance().ZalneLix_CB_LM_GetProductsByOrder(intOrderId);
                            // convert to dataset
                            DataTable _DT = DotNetNuke.Common.Globals.ConvertDataReaderToDataTable(_orders);
                                // save licences, get key
                            ArrayList _retLic = new ArrayList();

                                foreach (DataRow r in _DT.Rows)
                                {
                                    // Creates licenses for each product row from its quantity and
                                    // domain count. _retLic is replaced on each row, so only that
                                    // row's keys are appended below.
                                    _retLic = LicenseFusionTools.ProcessProductOrder(
                                        Convert.ToInt32(r["ApplicationID"]), 
                                        CBSettings.GetSettingValue(StoreConsts._c_CBLicenseFusionLicenseKey), 
                                        Convert.ToInt32(r["Quantity"]), 
                                        DateTime.Now, 
                                        null, 
                                        string.Empty, 
                                        Convert.ToInt32(strPortalId), 
                                        false,
                                        Convert.ToInt16(r["DomainsNo"]));
                                    foreach (string l in _retLic)
                                    {
                                        // Each key adds one line, for example "License key for
                                        // Editor is: K1" followed by a CRLF.
                                        sLicense += string.Format("License key for {0} is: {1}\r\n", r["Title"], l);
                                    }
                                }
                                
                        }


                        // The user is found by the ids carried in "custom". Without a user, no
                        // notification or license mail is sent, though the order updates above
                        // remain.
                        UserInfo user = UserController.GetUserById(Convert.ToInt32(strUserId), Convert.ToInt32(strPortalId));

                        if (user != null)
                        {

                            string templateDirectory = "/zalnelix/DesktopModules/ZalneLix.CB.Store/UI/App_LocalResources/OrderConfirm";

                            // Sends the order confirmation built from the templates in that folder
                            // to the user's email address.
                            StoreNotifications.SendNotifications(templateDirectory, user, user.Email, intOrderId);

                            // send licence keys to clients                            
                            if (sLicense != string.Empty)
                            {
                                    // The portal's email address, taken from the portal settings
                                    // of the current request, is the sender of the license mail.
                                    PortalSettings _portalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];
                                    Mail.SendMail(
                                        _portalSettings.Email, 
                                        user.Email, "", "Licenses", sLicense, "", "", "", "", "", "");
                            }
                        }
                        #endregion

                    
                }// end try

                catch (Exception exc)
                {
                    // Logs the failure and rethrows with the original stack, so the request ends
                    // in an error.
                    Exceptions.LogException(exc);
                    throw;
                }
               
            } // end valid
        }

    }
}
