/*
 * Two helpers for module controls: one shows a localized red error banner, the other tells whether
 * a user is a superuser or belongs to the portal's administrator role.
 */
using System;
using DotNetNuke;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Services.Exceptions;
using System.Web.UI;
using DotNetNuke.Services.Localization;
using DotNetNuke.UI.Skins;
using DotNetNuke.UI.Skins.Controls;

namespace ZalneLix.ContentBuilder
{
    class CB_EmailTools
    {
        /// <summary>
        /// message is a resource key, replaced by its text from resourceFile before display; the
        /// banner is appended to ctl's child controls.
        /// </summary>
        internal static void ShowErrorMessage(String message, Control ctl, string resourceFile)
        {
            message = Localization.GetString(message, resourceFile);
            ctl.Controls.Add(Skin.GetModuleMessageControl("", message, ModuleMessage.ModuleMessageType.RedError));
            
        }

        /// <summary>
        /// A null user is never an admin; portalSettings is only read once the user is known.
        /// </summary>
        internal static bool UserIsAdmin(UserInfo userInfo, PortalSettings portalSettings)
      {
            if (userInfo != null)
            {
                if (userInfo.IsSuperUser || userInfo.IsInRole(portalSettings.AdministratorRoleName))
                { //Checks if the user is Administrator
                    return true;
                }
            }
            return false;
        }
    }
}
