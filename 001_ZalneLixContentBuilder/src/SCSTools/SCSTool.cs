/*
 * Defines a contract of five parameterless void operations for database, XML, logging, e-mail and
 * multi-language work, with all behaviour left to implementers.
 */
using System.Web;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Services.Mail;
using System.Net.Mail;
using DotNetNuke.Framework;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Data.SqlClient;

namespace ZalneLix.ContentBuilder.SCSTools
{
    public interface SCSTool
    {
        void OperationDB();
        void OperationXML();
        void Logs();
        void Emailing();
        void MultiLanguage();
    }
}
