/*
 * Scheduled task that turns queued subscription entries into e-mails. DoWork calls DoThis, which
 * fills and reads the queue, then walks it in order, treating each run of consecutive entries with
 * the same portal, module and user as one message: it picks the module's template, builds an
 * article list under classification headings, substitutes placeholders, resolves a sender address,
 * sends, and deletes that recipient's queue rows. Articles and classification names are cached in
 * hashtables for the life of this object. An exception that escapes DoThis marks the history item
 * failed.
 */
using System;
using System.Collections;
using System.Text;
using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Host;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Services.Scheduling;
using DotNetNuke.Services.Mail;
using ZalneLix.ContentBuilder.BAL;

namespace ZalneLix.ContentBuilder {
    #region | CB_EmailScheduler |
    public class CB_EmailSchedulerClient : SchedulerClient
    {

        /// <summary>
        /// Article cache keyed by "articleID,portalID", e.g. article 42 in portal 0 is stored under
        /// "42,0".
        /// </summary>
        Hashtable _ArticlesList = new Hashtable();
        Hashtable _ClassificationsList = new Hashtable();

        CB_EmailSubscriptionsToSendController _SendCtl = new CB_EmailSubscriptionsToSendController();
        CB_EmailSubscriptionsArticlesController _ArticleCtl = new CB_EmailSubscriptionsArticlesController();
        CB_EmailSubscriptionsTemplatesController _TemplateCtl = new CB_EmailSubscriptionsTemplatesController();
        CB_UserSettingsController _UserSettingsCtl = new CB_UserSettingsController();
        UserController _userCtl = new UserController();
        ModuleController _moduleCtl = new ModuleController();
        PortalController _portalCtl = new PortalController();
        ZalneLix_CB_GlobalSettingsController _globalSettingsCtl = new ZalneLix_CB_GlobalSettingsController();

        /// <summary>
        /// The scheduler supplies the history item that DoWork later marks succeeded or failed.
        /// </summary>
        public CB_EmailSchedulerClient(ScheduleHistoryItem objScheduleHistoryItem)
        {
            this.ScheduleHistoryItem = objScheduleHistoryItem;
        }


        private Hashtable GetModuleSettings(int moduleID)
        {
            return _moduleCtl.GetModuleSettings(moduleID);
        }

        /// <summary>
        /// Returns null both when the module has no settings and when the key is absent; callers
        /// pass that to TryParse, where null simply fails.
        /// </summary>
        private string GetModuleSetting(int moduleID, string settingName)
        {
            Hashtable settings = GetModuleSettings(moduleID);
            if (settings != null)
            {
                if (settings[settingName] != null)
                {
                    return settings[settingName].ToString();
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Resolution order: when the module opts out of global settings, its own TemplateID;
        /// otherwise, or if that is missing or not a number, the global template setting; if no ID
        /// results or GetItem finds no row, built-in defaults. Example: UseGlobalSettings "False"
        /// and TemplateID "abc" fail to parse, so a global value of "7" loads template 7.
        /// </summary>
        private CB_EmailSubscriptionsTemplatesInfo GetTemplateInfo(int moduleID)
        {
            int templateID= Null.NullInteger;
            CB_EmailSubscriptionsTemplatesInfo instance = null;
            bool useGlobalSettings;

            // A missing or unparseable flag counts as true, so modules without the setting use the
            // global template.
            if (!bool.TryParse(GetModuleSetting(moduleID, CB_EmailConsts.C_Settings_UseGlobalSettings), out useGlobalSettings))
            {
                useGlobalSettings = true;
            }
            if (!useGlobalSettings)
            {
                if (!int.TryParse(GetModuleSetting(moduleID, CB_EmailConsts.C_Settings_TemplateID), out templateID))
                { templateID = Null.NullInteger; }
            }
            if (templateID == Null.NullInteger)
            {
                ZalneLix_CB_GlobalSettingsInfo globalTemplateInfo;

                globalTemplateInfo = _globalSettingsCtl.GetItem(Consts.C_GS_EMAIL_TEMPLATE);
                if (globalTemplateInfo != null)
                {
                    if (!int.TryParse(globalTemplateInfo.SettingValue, out templateID))
                    { templateID = Null.NullInteger; }

                }
            }
            if (templateID != Null.NullInteger)
            {
                instance = _TemplateCtl.GetItem(templateID);
            }
            // Covers both cases, no ID found and an ID with no template row; the defaults use the
            // same placeholders as stored templates.
            if (instance == null)
            {
                instance = new CB_EmailSubscriptionsTemplatesInfo();
                instance.BodyText = "Hello %UserName%\r\nNew articles:\r\n%ArticlesList%";
                instance.BodyHtml = "Hello %UserName%<br />New articles:<br />%ArticlesList%<br />";
                instance.Subject = "%PortalName% - new articles!";
            }
            return instance;
        }

        private string GetPortalName(int portalID)
        {
            PortalInfo portalInfo = _portalCtl.GetPortal(portalID);
            return portalInfo.PortalName;
        }

        /// <summary>
        /// The empty-sender exception is thrown before the try block, so it reaches the caller's
        /// catch, while a failure inside SendMail is only logged here; in both cases the caller
        /// still deletes the queue rows.
        /// </summary>
        private void SendEmail(string subject, string toAddress, string fromAddress, string emailBody, MailFormat mailFormat)
        {
            if ((fromAddress == null) || (fromAddress == ""))
            {
                throw new Exception("ContentBuilder-SendEmailSubscription: FromAddress cannot be empty. Please specify FromAddress in subscription settings.");
            }

            string smtpServer = DotNetNuke.Entities.Controllers.HostController.Instance.GetSettings()["SMTPServer"].ToString();
            string smtpAuthentication = DotNetNuke.Entities.Controllers.HostController.Instance.GetSettings()["SMTPAuthentication"].ToString();
            string smtpUsername = DotNetNuke.Entities.Controllers.HostController.Instance.GetSettings()["SMTPUsername"].ToString();
            string smtpPassword = DotNetNuke.Entities.Controllers.HostController.Instance.GetSettings()["SMTPPassword"].ToString();

            try
            {
                // Empty strings fill the CC, BCC and attachment arguments; the body goes out as
                // UTF-8 in the format the caller chose, through the host's SMTP server and
                // credentials.
                DotNetNuke.Services.Mail.Mail.SendMail(fromAddress, toAddress, "", "", MailPriority.Normal, subject, mailFormat, Encoding.UTF8, emailBody, "", smtpServer, smtpAuthentication, smtpUsername, smtpPassword);
            }
            catch (Exception ex)
            {
                DotNetNuke.Services.Exceptions.Exceptions.LogException(ex);
            }
        }

        /// <summary>
        /// An article mentioned to many users is read from the database once per client object.
        /// </summary>
        private CB_EmailSubscriptionsArticleInfo GetArticleInfo(int articleID, int portalID)
        {
            string hashtableKey = articleID.ToString() + "," + portalID.ToString();
            CB_EmailSubscriptionsArticleInfo instance = (CB_EmailSubscriptionsArticleInfo)_ArticlesList[hashtableKey];
            if (instance == null)
            {
                instance = _ArticleCtl.GetItem(articleID, portalID);
                // Null results are stored too, but a missing article is looked up again each time.
                _ArticlesList[hashtableKey] = instance;
            }
            return instance;
        }

        /// <summary>
        /// Dates use today in the server's current culture; replacement is ordinal and
        /// case-sensitive, so "%username%" stays as written. A null articlesList leaves
        /// %ArticlesList% untouched, as happens for subjects.
        /// </summary>
        private string ApplyVariables(string template, string portalName, string userName, string articlesList)
        {
            template = template.Replace(CB_EmailConsts.C_TemplateVariable_Date, System.DateTime.Today.ToShortDateString());
            template = template.Replace(CB_EmailConsts.C_TemplateVariable_LongDate, System.DateTime.Today.ToLongDateString());
            template = template.Replace(CB_EmailConsts.C_TemplateVariable_PortalName, portalName);
            template = template.Replace(CB_EmailConsts.C_TemplateVariable_UserName, userName);
            if (articlesList!=null)
            {
                template = template.Replace(CB_EmailConsts.C_TemplateVariable_ArticlesList, articlesList);
            }
            return template;
        }

        private void DoThis()
        {
            CB_EmailSubscriptionsToSendInfo objSend;
            CB_EmailSubscriptionsTemplatesInfo templateInfo;
            CB_EmailSubscriptionsArticleInfo objArticle;
            CB_UserSettingsInfo objUserSettings;
            string articlesList;
            string tempString, template, templateSubject;
            string newLine;
            string FromAddress = "";
            string thePortalName = "";

            UserInfo theUser = null;



            // An empty list after filling means no mail this run.
            _SendCtl.FillData();
            ArrayList coll = _SendCtl.GetAll();
            if (coll.Count > 0)
            {
                // ctr is the one index shared by both loops: the inner loop advances it, and the
                // outer loop ends when it reaches coll.Count.
                int ctr = 0;
                int thePortalID = Null.NullInteger;
                int theUserID, theModuleID;
                int previousUserID = Null.NullInteger;

                objSend = (CB_EmailSubscriptionsToSendInfo)coll[ctr];
                do
                {
                    // The user is fetched only when the user ID changes from the previous group,
                    // so consecutive groups for one user in different modules or portals reuse the
                    // same UserInfo.
                    if (previousUserID != objSend.UserID)
                    {
                        theUser = _userCtl.GetUser(objSend.PortalID, objSend.UserID);
                    }
                    if (thePortalID != objSend.PortalID)
                    {
                        thePortalName = GetPortalName(objSend.PortalID);
                    }

                    articlesList = "";
                    template = "";
                    // These three values define the current group; the inner loop runs while the
                    // next entry matches all of them.
                    thePortalID = objSend.PortalID;
                    theModuleID = objSend.ModuleID;
                    previousUserID = objSend.UserID;
                    templateInfo = GetTemplateInfo(theModuleID);
                    templateSubject = templateInfo.Subject;
                    
                    bool useGlobalSettings;
                    // Read again because the sender address below also depends on this flag, with
                    // the same default of true.
                    if (!bool.TryParse(GetModuleSetting(theModuleID, CB_EmailConsts.C_Settings_UseGlobalSettings), out useGlobalSettings))
                    {
                        useGlobalSettings = true;
                    }
                    

                    objUserSettings = _UserSettingsCtl.GetItem(objSend.UserID);
                    // Any format other than exactly "HTML" gets the text body and CRLF breaks;
                    // newLine also builds the article list so it matches the body type.
                    if (objUserSettings.EmailFormat == CB_EmailConsts.C_UserSettings_EmailFormat_Html)
                    {
                        template = templateInfo.BodyHtml;
                        newLine = "<br />";
                        
                    }
                    else
                    {
                        template = templateInfo.BodyText;
                        newLine = "\r\n";
                    }

                    int previousClassificationId = Null.NullInteger;
                    // Within one message an article appears once even if queued under several
                    // classifications; only its first entry adds it.
                    System.Collections.ArrayList alreadySent = new System.Collections.ArrayList();

                    do
                    {
                        if (!alreadySent.Contains(objSend.ArticleID))
                        {
                            alreadySent.Add(objSend.ArticleID);
                            // A heading is added when the classification differs from the last
                            // included entry, so one classification forms a single section only if
                            // its entries are consecutive. In text format "News" adds CRLF,
                            // "[News]", CRLF, CRLF.
                            if (previousClassificationId != objSend.ClassificationID)
                            {
                                previousClassificationId = objSend.ClassificationID;
                                tempString = this.GetClassificationName(objSend.ClassificationID );
                                // An empty name, including a failed lookup, adds no heading,
                                // though the articles still follow.
                                if (tempString != string.Empty)
                                {
                                    articlesList = articlesList + newLine + "[" + tempString + "]" + newLine + newLine;
                                }
                            }
                            objArticle = GetArticleInfo(objSend.ArticleID, objSend.PortalID);
                            if (objArticle != null)
                            {
                                // Title with the short creation date in parentheses, then
                                // description and link on their own lines, then a blank line; an
                                // article that GetArticleInfo cannot find adds nothing.
                                tempString = objArticle.Title + " (" + objArticle.CreatedDate.ToShortDateString() + ")" +
                                               newLine + objArticle.Description + newLine +
                                               objArticle.Link + newLine + newLine;
                                articlesList += tempString;
                            }

                        }
                        // At the end of the list the break leaves objSend on the last entry and
                        // ctr equal to coll.Count, which ends the outer loop as well.
                        ctr++;
                        if (ctr < coll.Count)
                        {
                            objSend = (CB_EmailSubscriptionsToSendInfo)coll[ctr];
                        }
                        else
                        {
                            break; 
                        }
                    }
                    while (thePortalID == objSend.PortalID && theModuleID == objSend.ModuleID  && previousUserID == objSend.UserID);
                    //Substitute template variables
                    templateSubject = ApplyVariables(templateSubject, thePortalName, theUser == null ? "" : theUser.Username, null);
                    // An unknown user gives an empty user name in both subject and body.
                    template = ApplyVariables(template, thePortalName, theUser == null ? "" : theUser.Username, articlesList);
                    //Reverse encoded characters
                    template = template.Replace("&amp;", "&");
                    // Running the replacement twice turns double-encoded "&amp;amp;" into "&"; it
                    // must stay before the other entities.
                    template = template.Replace("&amp;", "&");
                    // Decoding runs after substitution, so it applies to article titles,
                    // descriptions and links as well as the template text.
                    template = template.Replace("&lt;", "<");
                    template = template.Replace("&gt;", ">");
                    template = template.Replace("&apos;", "'");
                    template = template.Replace("&quot;", "\"");


                    FromAddress = "";
                    // The module's own sender address is read only when the module opts out of
                    // global settings.
                    if (!useGlobalSettings)
                    {
                        // A missing module value falls back to the global address.
                        FromAddress = GetModuleSetting(theModuleID, CB_EmailConsts.C_Settings_FromAddress);
                    }
                    if ((FromAddress == null) || (FromAddress == ""))
                    {

                        ZalneLix_CB_GlobalSettingsInfo globalFrom = _globalSettingsCtl.GetItem(Consts.C_GS_EMAIL_ADDRESS);
                        if (globalFrom != null)
                        {
                            FromAddress = globalFrom.SettingValue;
                        }
                    }



                    try
                    {
                        // No mail goes out when the user was not found, but the group's queue rows
                        // are still deleted below.
                        if (theUser != null)
                        {
                            SendEmail(templateSubject, theUser.Email, FromAddress, template, objUserSettings.EmailFormat == CB_EmailConsts.C_UserSettings_EmailFormat_Html ? MailFormat.Html : MailFormat.Text);
                        }
                    }
                    catch (Exception ex)
                    {
                        DotNetNuke.Services.Exceptions.Exceptions.LogException(ex);
                    }

                    // Deleting by portal, module and user clears every queued row for this
                    // recipient and module, including duplicate articles skipped above, whether or
                    // not sending succeeded.
                    _SendCtl.Delete(thePortalID, theModuleID, previousUserID);

                } while (ctr < coll.Count);
            }
        }

        /// <summary>
        /// A lookup that throws returns an empty string and is not cached, so that ID is tried
        /// again the next time it appears.
        /// </summary>
        private string GetClassificationName(int classificationId)
        {
            try
            {
                if (_ClassificationsList.ContainsKey(classificationId))
                {
                    return _ClassificationsList[classificationId].ToString();
                }
                string CategoryName = DataProvider.Instance().ClassificationsSelectNameForID(classificationId);
                _ClassificationsList.Add(classificationId, CategoryName);
                return CategoryName;
            }
            catch
            {
                return string.Empty;
            }
        }

 
        #region SchedulerClient Implementation

        /// <summary>
        /// Succeeded is set true only when DoThis completes without throwing; on failure the
        /// exception is logged, a note is added to the history item and Errored reports it to the
        /// scheduler.
        /// </summary>
        public override void DoWork()
        {
            try
            {
                Progressing();

                DoThis();

                ScheduleHistoryItem.Succeeded = true; //REQUIRED

            }
            catch (Exception exc)
            {
                ScheduleHistoryItem.Succeeded = false; //REQUIRED

                DotNetNuke.Services.Exceptions.Exceptions.LogException(exc);

                ScheduleHistoryItem.AddLogNote("AdvancedScheduler actions failed.");

                Errored(ref exc); //REQUIRED
            }
        }
        #endregion


    }

    #endregion

}
