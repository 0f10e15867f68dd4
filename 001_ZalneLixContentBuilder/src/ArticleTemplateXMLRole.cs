/*
 * Holds a role's name, numeric role id and portal id as plain auto-properties, with no logic or
 * validation.
 */
#region Using Statements

using System.Data.SqlClient;
using DotNetNuke;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Log.EventLog;

#endregion

namespace ZalneLix.ContentBuilder
{
    public class ArticleTemplateXMLRole
    {
        public string RoleName {get; set;}
        public int RoleId { get; set; }
        public int PortalId { get; set; }
    }
}
