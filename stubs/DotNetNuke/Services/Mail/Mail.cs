// Stand-in for DotNetNuke.Services.Mail (the DNN host): no mail is sent; each message is
// written as a text file to the folder named by web.config's appSettings "MailFolder"
// (App_Data/Mail under the site when not set). A message the host could not send (no
// recipient, or a malformed address) is not written: its error text is returned.
using System;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using DotNetNuke.Common;

namespace DotNetNuke.Services.Mail
{
    public enum MailFormat
    {
        Text,
        Html
    }

    public class Mail
    {
        public static string SendMail(string MailFrom, string MailTo, string Cc, string Bcc, MailPriority Priority, string Subject, MailFormat BodyFormat, System.Text.Encoding BodyEncoding, string Body, string Attachment, string SMTPServer, string SMTPAuthentication, string SMTPUsername, string SMTPPassword)
        {
            return SendMail(MailFrom, MailTo, Bcc, Subject, Body, Attachment, BodyFormat.ToString(), SMTPServer, SMTPAuthentication, SMTPUsername, SMTPPassword);
        }

        /// <summary>Returns an empty string when the message is written, else the error.</summary>
        /// <remarks>Recipients are separated by ';' or ','.</remarks>
        public static string SendMail(string MailFrom, string MailTo, string Bcc, string Subject, string Body, string Attachment, string BodyType, string SMTPServer, string SMTPAuthentication, string SMTPUsername, string SMTPPassword)
        {
            try
            {
                using (var message = new MailMessage())
                {
                    message.From = new MailAddress(MailFrom);
                    foreach (string to in (MailTo ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                        message.To.Add(new MailAddress(to.Trim()));
                    foreach (string bcc in (Bcc ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                        message.Bcc.Add(new MailAddress(bcc.Trim()));
                    if (message.To.Count + message.Bcc.Count == 0)
                        return "A recipient must be specified.";
                }
                string folder = ConfigurationManager.AppSettings["MailFolder"] ?? Path.Combine(Globals.ApplicationMapPath, "App_Data", "Mail");
                Directory.CreateDirectory(folder);
                string file = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fffffff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".eml");
                File.WriteAllText(file, "From: " + MailFrom + "\r\nTo: " + MailTo + "\r\nBcc: " + Bcc + "\r\nSubject: " + Subject
                    + "\r\nContent-Type: " + (BodyType == MailFormat.Html.ToString() ? "text/html" : "text/plain") + "\r\n\r\n" + Body);
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
