/*
 * Front-end view with a subscribe button that leads to the module's Edit control. It also
 * registers two admin menu actions, which open the global and the module-level subscription
 * settings. Page_Load hides both subscribe buttons from anonymous visitors.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Common;


namespace ZalneLix.ContentBuilder
{
    public class CB_EmailView : DotNetNuke.Entities.Modules.PortalModuleBase, DotNetNuke.Entities.Modules.IActionable 
    {
        protected System.Web.UI.WebControls.LinkButton btnSubscribe;
        protected System.Web.UI.WebControls.ImageButton btnSubscribeImage;


#region " Web Form Designer Generated Code "

        //This call is required by the Web Form Designer.
        [System.Diagnostics.DebuggerStepThrough()]
private void InitializeComponent() {
            this.Load += new System.EventHandler(Page_Load);
            }


        override protected void OnInit(System.EventArgs e) {
            //
            //CODEGEN: This method call is required by the Web Form Designer
            //Do not modify it using the code editor.
            //
            base.OnInit(e);
            InitializeComponent();
        }

#endregion

       protected void Page_Load(System.Object sender, System.EventArgs e) {
            try {
                //Check to see if the user is Anonymous or Registered - they don't have write access by default
                if (UserId <= 0)
                {
                    // UserId is zero or less for anonymous visitors; registered users keep both
                    // buttons as they are declared.
                    btnSubscribe.Visible = false;
                    btnSubscribeImage.Visible = false;
                } 
               
            } catch (Exception exc) {
                //Module failed to load
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        /// <summary>
        /// Both actions are of type ModuleSettings with Admin access level. Their titles come from
        /// the local resource file, and their URLs point to the "EmailSettingsGlobal" and
        /// "EmailSettings" control keys through EditUrl.
        /// </summary>
        public DotNetNuke.Entities.Modules.Actions.ModuleActionCollection ModuleActions {
            get {
                DotNetNuke.Entities.Modules.Actions.ModuleActionCollection Actions = new DotNetNuke.Entities.Modules.Actions.ModuleActionCollection();
                Actions.Add(GetNextActionID(), Localization.GetString("actGlobalSubscriptionSettings", LocalResourceFile), DotNetNuke.Entities.Modules.Actions.ModuleActionType.ModuleSettings, "", "", EditUrl("EmailSettingsGlobal"), false, DotNetNuke.Security.SecurityAccessLevel.Admin, true, false);
                Actions.Add(GetNextActionID(), Localization.GetString("actLocalSubscriptionSettings", LocalResourceFile), DotNetNuke.Entities.Modules.Actions.ModuleActionType.ModuleSettings, "", "", EditUrl("EmailSettings"), false, DotNetNuke.Security.SecurityAccessLevel.Admin, true, false);
                return Actions;
            }

        }
  
        protected void btnSubscribe_Click(System.Object sender, System.EventArgs e) {
            // Sends the user to the module's "Edit" control, where the subscription itself is
            // handled.
            Response.Redirect(EditUrl("Edit"));
        }

    }
}
