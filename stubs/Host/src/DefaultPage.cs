// Stands in for DNN's page (Default.aspx): Default.aspx?tabid=T&mid=M&ctl=KEY finds module M
// and its control KEY (none: the module's view) in the module manifest, loads that control's
// view, hands it its module configuration, shows its module actions and renders it inside the
// page's server form. Without mid the module of tabid shows; with neither, the page lists every
// module and control as links.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Common;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security;

namespace ZalneLix.Host
{
    public class DefaultPage : DotNetNuke.Framework.CDefault
    {
        protected PlaceHolder ContentPane;

        private Control _module;
        private Literal _actions;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            PortalSettings settings = Globals.GetPortalSettings();
            UserInfo user = UserController.GetCurrentUserInfo();
            if (user.UserID != -1)
                Context.User = new System.Security.Principal.GenericPrincipal(new System.Security.Principal.GenericIdentity(user.Username), user.Roles);
            int tabId, moduleId;
            int.TryParse(Request.QueryString["tabid"], out tabId);
            settings.ActiveTabId = tabId;
            Title = settings.PortalName;

            // Each module is alone on its own page (tabid = mid): a page without mid shows its module.
            if (!int.TryParse(Request.QueryString["mid"], out moduleId) && SiteModules.Find(moduleId = tabId) == null)
            {
                ShowModuleList();
                return;
            }
            ModuleDefinition definition = SiteModules.Find(moduleId);
            string key = Request.QueryString["ctl"] ?? "";
            ManifestControl control = definition == null ? null : definition.Find(key);
            if (control == null)
            {
                Response.StatusCode = 404;
                Add(Box(definition == null ? "No module " + moduleId + " in the module manifest."
                                           : "No control '" + key + "' of module " + definition.FriendlyName + " in the module manifest."));
                return;
            }
            if (Request.QueryString["tabid"] == null)
                settings.ActiveTabId = definition.ModuleId;

            ModuleInfo configuration = definition.NewModuleInfo(settings.PortalId);
            configuration.TabID = settings.ActiveTabId;
            configuration.ModuleControl = new ModuleControlInfo { ControlKey = control.Key, ControlSrc = control.Src, ControlTitle = control.Title };
            Title = string.IsNullOrEmpty(control.Title) ? configuration.ModuleTitle : control.Title;
            Add(new LiteralControl("<h2>" + HttpUtility.HtmlEncode(Title) + "</h2>"));
            Add(_actions = new Literal());
            // The control loads here with no check of the user's view or edit permission for the
            // module, which DNN makes before it shows a module control.
            try
            {
                _module = LoadControl("~/" + control.Src.TrimStart('~', '/'));
                _module.ID = Regex.Replace(Path.GetFileNameWithoutExtension(control.Src), @"\W", "_");
                var portalModule = _module as PortalModuleBase;
                if (portalModule != null)
                    portalModule.ModuleConfiguration = configuration;
                Add(new PlaceHolder { ID = "MessagePane" });
                Add(_module);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                Response.StatusCode = 500;
                Add(Box("Error: " + control.Src + " is currently unavailable. " + Messages(ex)));
            }
        }

        /// <summary>The control's module actions the current user may use, as links above it.</summary>
        protected override void OnPreRenderComplete(EventArgs e)
        {
            base.OnPreRenderComplete(e);
            if (_module == null)
                return;
            var actions = new System.Collections.ArrayList();
            if (_module is PortalModuleBase)
                actions.AddRange(((PortalModuleBase)_module).Actions);
            if (_module is IActionable)
                actions.AddRange(((IActionable)_module).ModuleActions);
            var links = new StringBuilder();
            // Only top-level actions with a URL become links here; DNN also shows an action's
            // child actions and raises server events for actions without a URL, which this stub
            // leaves out.
            foreach (ModuleAction action in actions)
                if (action.Visible && Allowed(action.Secure) && !string.IsNullOrEmpty(action.Url))
                    links.Append("<a class=\"action\" href=\"").Append(HttpUtility.HtmlAttributeEncode(action.Url)).Append('"')
                         .Append(action.NewWindow ? " target=\"_blank\"" : "").Append('>')
                         .Append(HttpUtility.HtmlEncode(action.Title)).Append("</a> ");
            _actions.Text = "<div class=\"actions\">" + links + "</div>";
        }

        private bool Allowed(SecurityAccessLevel level)
        {
            UserInfo user = UserController.GetCurrentUserInfo();
            switch (level)
            {
                case SecurityAccessLevel.Edit:
                    return ((PortalModuleBase)_module).IsEditable;
                case SecurityAccessLevel.Admin:
                    return user.IsSuperUser || user.IsInRole(Globals.GetPortalSettings().AdministratorRoleName);
                // Every other level, Host included, is allowed here, whereas DNN gives Host-level
                // actions only to superusers.
                default:
                    return true;
            }
        }

        /// <summary>An error while the module loads, runs or renders shows on the page, in place of the module.</summary>
        protected override void OnError(EventArgs e)
        {
            Exception ex = Server.GetLastError();
            Console.Error.WriteLine(ex);
            Server.ClearError();
            Response.Clear();
            Response.StatusCode = 500;
            Response.ContentType = "text/html";
            Response.Write("<!DOCTYPE html>\n<html><head><title>" + HttpUtility.HtmlEncode(Title) + "</title></head><body>"
                           + "<p><a href=\"" + HttpUtility.HtmlAttributeEncode(Globals.NavigateURL()) + "\">Modules</a></p>"
                           + "<h2>" + HttpUtility.HtmlEncode(Title) + "</h2>"
                           + Box("Error: " + Messages(ex is HttpUnhandledException && ex.InnerException != null ? ex.InnerException : ex)).Text
                           + "</body></html>");
        }

        private void ShowModuleList()
        {
            var html = new StringBuilder("<p><a href=\"" + ResolveUrl("~/Scheduler.aspx") + "\">Scheduler</a></p><h2>Modules</h2>\n<table class=\"modules\"><tr><th>mid</th><th>module definition</th><th>control key</th><th>title</th><th>type</th><th>view</th></tr>\n");
            foreach (ModuleDefinition definition in SiteModules.Definitions)
                foreach (ManifestControl control in definition.Controls)
                {
                    bool present = File.Exists(Server.MapPath("~/" + control.Src.TrimStart('~', '/')));
                    string url = Globals.NavigateURL(definition.ModuleId, control.Key, "mid=" + definition.ModuleId);
                    html.Append("<tr><td>").Append(definition.ModuleId)
                        .Append("</td><td>").Append(HttpUtility.HtmlEncode(definition.FriendlyName))
                        .Append("</td><td>").Append(present ? "<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">" : "")
                        .Append(HttpUtility.HtmlEncode(control.Key == "" ? "(view)" : control.Key)).Append(present ? "</a>" : "")
                        .Append("</td><td>").Append(HttpUtility.HtmlEncode(control.Title))
                        .Append("</td><td>").Append(HttpUtility.HtmlEncode(control.Type))
                        .Append("</td><td>").Append(HttpUtility.HtmlEncode(control.Src)).Append(present ? "" : " (not in the site yet)")
                        .Append("</td></tr>\n");
                }
            Add(new LiteralControl(html.Append("</table>").ToString()));
        }

        private void Add(Control control)
        {
            ContentPane.Controls.Add(control);
        }

        private static LiteralControl Box(string message)
        {
            return new LiteralControl("<div class=\"dnnFormMessage RedError\">" + HttpUtility.HtmlEncode(message) + "</div>");
        }

        private static string Messages(Exception ex)
        {
            var text = new StringBuilder();
            for (; ex != null; ex = ex.InnerException)
                text.Append(text.Length > 0 ? " " : "").Append(ex.GetType().Name).Append(": ").Append(ex.Message);
            return text.ToString();
        }
    }
}
