/*
 * Hosts two option sub-controls: every load passes them the module configuration, and on first
 * load it stores the referring URL in view state. Update calls UpdateSetting on both, but only
 * when the request carries an "options" parameter. Update and Cancel both then redirect to the
 * module's page.
 */
using System;


using DotNetNuke;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Common;
using ZalneLix.ContentBuilder.BAL; 

namespace ZalneLix.ContentBuilder
{
  public class CB_ArticlesFullEdit : PortalModuleBase
  {
     protected CB_ArticlesTopOptions ListOptions;
    protected CB_FiltersConfiguration FilterOptions;

    protected System.Web.UI.WebControls.LinkButton cmdUpdate;
    protected System.Web.UI.WebControls.LinkButton cmdCancel;

    private void Page_Load(object sender, System.EventArgs e)
    {
      // This runs on postbacks too, because click handlers run after Load and UpdateSetting needs
      // the configuration already set.
      ListOptions.ModuleConfiguration = ModuleConfiguration;
      FilterOptions.ModuleConfiguration = ModuleConfiguration;

      if (!IsPostBack)
      {

        try
        {
          // UrlReferrer is null when the request has no Referer header, so ToString throws and the
          // catch stores an empty string.
          ViewState["UrlReferrer"] = Request.UrlReferrer.ToString();
        }
        catch
        {
          ViewState["UrlReferrer"] = "";
        }

      }

    }

    protected override void OnInit(EventArgs e)
    {
      InitializeComponent();
      base.OnInit(e);
    }

    private void InitializeComponent()
    {
      this.cmdUpdate.Click += new EventHandler(this.cmdUpdate_Click);
      this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);
      this.Load += new EventHandler(this.Page_Load);
    }

    private void cmdUpdate_Click(Object sender, EventArgs e)
    {
      if (Request.Params["options"] != null)
      {
        ListOptions.UpdateSetting();
        FilterOptions.UpdateSetting();
      }

      // Passing true ends the response right after the redirect.
      Response.Redirect(Globals.NavigateURL(), true);
    }

    private void cmdCancel_Click(Object sender, EventArgs e)
    {
      Response.Redirect(Globals.NavigateURL(), true);
    }
  }
}
