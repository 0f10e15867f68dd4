/*
 * Collects the string literals shared by the subscription code: the scheduler's type name, the two
 * e-mail format values, setting keys, the %…% placeholders that ApplyVariables replaces, and
 * resource keys for a default template.
 */
using System.Data.SqlClient;

namespace ZalneLix.ContentBuilder
{
	class CB_EmailConsts
	{
        /// <summary>
        /// Assembly-qualified name in "Namespace.Type,Assembly" form, naming
        /// CB_EmailSchedulerClient.
        /// </summary>
        internal const string C_Scheduler_TypeFulName = "ZalneLix.ContentBuilder.CB_EmailSchedulerClient,ZalneLix.CB.Admin";
        /// <summary>
        /// Compared case-sensitively with stored EmailFormat values; the edit page's drop-down
        /// writes the same "HTML" and "Text" strings.
        /// </summary>
        internal const string C_UserSettings_EmailFormat_Text = "Text";
        internal const string C_UserSettings_EmailFormat_Html = "HTML";


        // Module settings
        internal const string C_TemplateID = "TemplateID";

        // Site settings
        internal const string C_Settings_TemplateID = "EmailSubscriptions.TemplateID";
        internal const string C_Settings_FromAddress = "EmailSubscriptions.FromAddress";
        internal const string C_Settings_UseGlobalSettings = "EmailSubscriptions.UseGlobalSettings";

        //Template variables
        internal const string C_TemplateVariable_PortalName = "%PortalName%";
        internal const string C_TemplateVariable_UserName = "%UserName%";
        internal const string C_TemplateVariable_ArticlesList = "%ArticlesList%";
        internal const string C_TemplateVariable_Date = "%Date%";
        internal const string C_TemplateVariable_LongDate = "%LongDate%";

        // Resources keys
        internal const string C_RES_DefaultTemplate_Subject = "DefaultTemplate_Subject";
        internal const string C_RES_DefaultTemplate_BodyText = "DefaultTemplate_BodyText";
        internal const string C_RES_DefaultTemplate_BodyHtml = "DefaultTemplate_BodyHtml";

	}
}
