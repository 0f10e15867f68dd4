using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Entities.Portals;

using ZalneLix.CB.ComponentArt.Web.UI;





namespace ZalneLix.ContentBuilder.UserControls
{
    public class CB_GlobalSettings : PortalModuleBase
    {

        protected ZalneLix.CB.ComponentArt.Web.UI.TabStrip tbstrMainGS;
        protected ZalneLix.CB.ComponentArt.Web.UI.MultiPage mpMainGS;


        /// <summary>
        /// The page holds only the tab strip and multipage declared in markup; no server-side setup
        /// is done.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e) {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
