// Stands in for PayPal (billing), which no run reaches: its payment page and its payment
// notification check (/cgi-bin/webscr). Pointed at by the store's PayPal payment address, it sends
// the buyer back unpaid, to the cancel address of the request (cancel_return), as PayPal does for a
// buyer who cancels. A notification check (cmd=_notify-validate, sent here by the PayPal stand-in
// of stubs/PayPal) is answered INVALID: no payment is ever verified.
using System;
using System.Web.UI;

namespace ZalneLix.Host
{
    public class PayPalPage : Page
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Array.IndexOf(Request.Params.GetValues("cmd") ?? new string[0], "_notify-validate") >= 0)
            {
                Response.ContentType = "text/plain";
                Response.Write("INVALID");
            }
            else if (string.IsNullOrEmpty(Request["cancel_return"]))
            {
                Response.StatusCode = 400;
                Response.Write("No cancel address (cancel_return) in the request.");
            }
            else
                Response.Redirect(Request["cancel_return"], false);
        }
    }
}
