/*
 * Carries one e-mail template: an ID, a name, a subject and two body variants, plain text and
 * HTML. The scheduler picks BodyHtml or BodyText from each recipient's EmailFormat and substitutes
 * %…% placeholders in the subject and the chosen body. It does not override Equals, so instances
 * compare by reference.
 */
using System;
using DotNetNuke;
using DotNetNuke.Common.Utilities;

namespace ZalneLix.ContentBuilder.BAL
{
    /// <summary>
    /// Object representation of the table [ZalneLix_CB_EmailSubscriptionsTemplates]. 
    /// </summary>
    public class CB_EmailSubscriptionsTemplatesInfo
    {

        #region Private Members

        private int _templateID;
        private string _templateName;
        private string _subject;
        private string _bodyText;
        private string _bodyHtml;

        #endregion
        #region Public Properties

        public int TemplateID
        {
            get { return _templateID; }
            set { _templateID = value; }
        }

        public string TemplateName
        {
            get { return _templateName; }
            set { _templateName = value; }
        }

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        public string BodyText
        {
            get { return _bodyText; }
            set { _bodyText = value; }
        }

        public string BodyHtml
        {
            get { return _bodyHtml; }
            set { _bodyHtml = value; }
        }

        #endregion


    }
}
