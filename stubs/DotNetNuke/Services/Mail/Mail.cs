// Stand-in for DotNetNuke.Services.Mail (the DNN host): no mail is sent; each message is
// written as a text file to the folder named by web.config's appSettings "MailFolder"
// (App_Data/Mail under the site when not set).
using System;
using System.Configuration;
using System.IO;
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
        public static string SendMail(string MailFrom, string MailTo, string Bcc, string Subject, string Body, string Attachment, string BodyType, string SMTPServer, string SMTPAuthentication, string SMTPUsername, string SMTPPassword)
        {
            try
            {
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
