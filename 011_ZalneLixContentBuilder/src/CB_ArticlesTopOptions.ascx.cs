/*
 * Edits the article list options from inside the module settings page. The settings page fills
 * these controls from the stored module settings. When Update is clicked it calls UpdateSetting,
 * which reads each control and writes one module setting per option through a ModuleController
 * keyed by this control's ModuleId. Checkbox options are saved as bool text, which the settings
 * page parses back with Boolean.Parse. The description checkboxes are folded into one
 * semicolon-separated string. The control's own load step only records the referring URL.
 */
namespace ZalneLix.ContentBuilder
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data.SqlClient;

    using DotNetNuke;
    using DotNetNuke.Security;
    using DotNetNuke.Services.Exceptions;
    using DotNetNuke.Entities.Modules;
    using DotNetNuke.UI.UserControls;
    using DotNetNuke.Services.Mail;
    using DotNetNuke.Services.Log.EventLog;
    using DotNetNuke.Common.Utilities;

    using ZalneLix.CB.ComponentArt.Web.UI;


    public class CB_ArticlesTopOptions : PortalModuleBase
    {

        private void Page_Load(object sender, System.EventArgs e)
        {


            // The referrer is recorded only on the first request, so later postbacks do not
            // replace it.
            if (!Page.IsPostBack)
            {
                LoadSetting();
            }



        }


        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

            this.Load += new System.EventHandler(this.Page_Load);
        }


        void LoadSetting()
        {

            // Stores the referring page's Uri, or null when the browser sent none, in view state
            // so it is kept across postbacks.
            this.ViewState["UrlReferrer"] = Request.UrlReferrer;
        }

        /// <summary>
        /// Saves whatever the controls show, so it must run on a postback where they hold the
        /// user's choices. It does no checking of its own, and txtMaxResults is stored as typed,
        /// unparsed.
        /// </summary>
        public void UpdateSetting()
        {
            // A new controller is created on each call, and each UpdateModuleSetting call below
            // writes one key for this ModuleId.
            ModuleController objModules = new ModuleController();

            //TOP LIST
            string topListMaxRcords = this.txtMaxResults.Text;
            string topListSearchParameter = this.rblTopListSerachParams.SelectedValue;
            string topListShortDesc = "";
            // Produces one entry per description checkbox, in list order: the Selected flag
            // followed by ';'. With three items where the first and third are checked, the result
            // is "True;False;True;", trailing separator included. An empty list gives an empty
            // string.
            for (int i = 0; i < this.chblDescription.Items.Count; i++)
            {
                topListShortDesc += chblDescription.Items[i].Selected + ";";
            }

            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_SEARCH_MAX_RECORDS", topListMaxRcords);
            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_SEARCH_TYPE", topListSearchParameter);
            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_DESCRIPTION", topListShortDesc);

            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_CATEGORIES_ON_OFF", this.chbCategoriesOnOff.Checked.ToString());
            // An empty SelectedValue means nothing is chosen. The write is then skipped, so the
            // stored date format stays as it was rather than being blanked.
            if (this.ddlFormatsDates.SelectedValue != "")
            {
                objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_FORMAT_DATE", this.ddlFormatsDates.SelectedValue);
            }
            
            // Checkbox states are written with bool.ToString(), giving "True" or "False", which is
            // the text the settings page reads back with Boolean.Parse.
            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_ARTICLES_NUMBER_ON_OFF", this.chbNoOfArticlesOnOff.Checked.ToString());
            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_SEARCH_SHOW_PAGER", this.chbShowPager.Checked.ToString());

            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_CONTENT_SHARING_ON_OFF", this.chbContentSharingOnOff.Checked.ToString());

            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_CATEGORY_PATH_ON_OFF", this.chbShowCatPath.Checked.ToString());

            // Same rule as the date format: when no location is selected, the stored image
            // location is left untouched.
            if (this.rblImageLocation.SelectedValue != "")
            {
                objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_IMAGE_LOCATION", this.rblImageLocation.SelectedValue);
            }

            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_SHOW_CREATED_DATE", this.chbShowCreatedDAte.Checked.ToString());
            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_SHOW_AUTHOR_WITH_ARTICLE", this.chbShowAuthorWithArticle.Checked.ToString());
            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_SHOW_EDITORNOTE", this.chbShowEditorsNoteOnOff.Checked.ToString());
            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_SHOW_SHORT_BIO", this.chbShortBioOnOff.Checked.ToString());

            // --- on/off images section

            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_APPROVEIMAGE", this.txtApproveImage.Text);
            // Image names are written whatever the box holds, empty text included. An empty value
            // is then stored and reloads as empty, instead of falling back to the settings page's
            // default file name.
            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_FEATUREIMAGE", this.txtFeatureImage.Text);
            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_NEWIMAGE", this.txtNewImage.Text);
            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_PUBLISHIMAGE", this.txtPublishImage.Text);
            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_REQUIREDAUTHIMAGE", this.txtRequiredAuthImage.Text);

            objModules.UpdateModuleSetting(this.ModuleId, "TOP_LIST_READMOREIMAGE", this.txtReadMoreImage.Text);

            

            // These two keys carry a SETTING_ prefix unlike the others. The settings page reads
            // them under the same names, so a rename must be made in both places together.
            objModules.UpdateModuleSetting(this.ModuleId, "SETTING_TOP_LIST_CONTENT_SHOW_AS_ONE_PAGE", this.cbhShowAllAsOnePage.Checked.ToString());

            objModules.UpdateModuleSetting(this.ModuleId, "SETTING_TOP_LIST_CONTENT_SHOW_TITLE_IN_CONTROL", this.chbShowTile.Checked.ToString());
            
        }
        #region Web Form Designer generated code

        /// <summary>
        /// Fields declared plain protected are reachable only from this control and its markup. The
        /// protected internal fields further down are the ones the settings page, in the same
        /// assembly, reads and writes directly.
        /// </summary>
        protected Button cmdHeaderDelete;
        protected Button Button1;


        protected System.Web.UI.WebControls.Button cmdCancelOptions;
        protected System.Web.UI.WebControls.Button cmdUpdateOptions;

        protected System.Web.UI.WebControls.TextBox txtShowMultiplePages;
        protected System.Web.UI.WebControls.TextBox txtShowOnePage;
        protected System.Web.UI.WebControls.TextBox txtPageSeparator;
        protected System.Web.UI.WebControls.CheckBox chkOnePageSupport;
        protected System.Web.UI.WebControls.TextBox indexItemDisabled;
        protected System.Web.UI.WebControls.TextBox indexItemSelected;
        protected System.Web.UI.WebControls.TextBox indexItem;
        protected System.Web.UI.WebControls.TextBox pagingLabel;
        protected System.Web.UI.WebControls.RadioButtonList pagingAlign;
        protected System.Web.UI.WebControls.TextBox pagingRulerStr;
        protected System.Web.UI.WebControls.RadioButtonList pagingRuler;
        protected System.Web.UI.WebControls.TextBox pagingSeparator;
        protected System.Web.UI.WebControls.RadioButtonList pagingPlacement;
        protected System.Web.UI.WebControls.TextBox horizRulerStr;
        protected System.Web.UI.WebControls.RadioButtonList horizRuler;
        protected System.Web.UI.WebControls.TextBox horizMenuSeparator;
        protected System.Web.UI.WebControls.RadioButtonList horizPlacement;
        protected System.Web.UI.WebControls.TextBox vertBelow;
        protected System.Web.UI.WebControls.TextBox vertAbove;
        protected System.Web.UI.WebControls.TextBox vertWidth;
        protected System.Web.UI.WebControls.Panel pnlFilters;

        protected internal System.Web.UI.WebControls.CheckBox cbShowFilter;
        protected internal System.Web.UI.WebControls.CheckBox cbShowMagazines;
        protected internal System.Web.UI.WebControls.CheckBox cbShowAuthors;
        protected internal System.Web.UI.WebControls.CheckBox cbShowCategories;
        protected internal System.Web.UI.WebControls.CheckBox cbShowOrderBy;

        // NEW CONFIGURATION
        protected internal System.Web.UI.WebControls.TextBox txtMaxResults;
        /// <summary>
        /// The number and order of items here fix the layout of TOP_LIST_DESCRIPTION. The settings
        /// page also addresses items 0 to 2 by index, so the list must keep at least three items in
        /// that order.
        /// </summary>
        protected internal System.Web.UI.WebControls.CheckBoxList chblDescription;
        protected internal System.Web.UI.WebControls.CheckBox chbCategoriesOnOff;
        protected internal System.Web.UI.WebControls.DropDownList ddlFormatsDates;
        protected internal System.Web.UI.WebControls.CheckBox chbNoOfArticlesOnOff;

        protected System.Web.UI.WebControls.Panel pnlTop;

        protected internal System.Web.UI.WebControls.LinkButton cmdUpdate;
        protected internal System.Web.UI.WebControls.LinkButton cmdCancel;
        protected internal System.Web.UI.WebControls.RadioButtonList rblTopListSerachParams;
        protected internal System.Web.UI.WebControls.CheckBox chbShowPager;
        /// <summary>
        /// A validator declared here counts toward Page.IsValid, which the settings page checks
        /// before it calls UpdateSetting.
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected internal System.Web.UI.WebControls.CheckBox chbShowCatPath;
        protected internal System.Web.UI.WebControls.CheckBox chbContentSharingOnOff;
        protected internal System.Web.UI.WebControls.RadioButtonList rblImageLocation;
        protected internal System.Web.UI.WebControls.CheckBox chbShowCreatedDAte;
        protected internal System.Web.UI.WebControls.CheckBox chbShowAuthorWithArticle;
        protected internal System.Web.UI.WebControls.CheckBox chbShowEditorsNoteOnOff;
        protected internal System.Web.UI.WebControls.CheckBox chbShortBioOnOff;

        protected internal Label lbImagesSettings;

        protected internal DotNetNuke.UI.UserControls.LabelControl lbApproveImage;
        protected internal System.Web.UI.WebControls.TextBox txtApproveImage;

        protected internal DotNetNuke.UI.UserControls.LabelControl lbFeatureImage;
        protected internal System.Web.UI.WebControls.TextBox txtFeatureImage;

        protected internal DotNetNuke.UI.UserControls.LabelControl lbNewImage;
        protected internal System.Web.UI.WebControls.TextBox txtNewImage;

        protected internal DotNetNuke.UI.UserControls.LabelControl lbPublishImage;
        protected internal System.Web.UI.WebControls.TextBox txtPublishImage;

        protected internal DotNetNuke.UI.UserControls.LabelControl lbRequiredAuthImage;
        protected internal System.Web.UI.WebControls.TextBox txtRequiredAuthImage;

        /// <summary>
        /// Saved and loaded under SETTING_TOP_LIST_CONTENT_SHOW_AS_ONE_PAGE.
        /// </summary>
        protected internal CheckBox cbhShowAllAsOnePage;
        /// <summary>
        /// Saved and loaded under SETTING_TOP_LIST_CONTENT_SHOW_TITLE_IN_CONTROL.
        /// </summary>
        protected internal CheckBox chbShowTile;

        /// <summary>
        /// Holds the read-more image name, saved under TOP_LIST_READMOREIMAGE and defaulted by the
        /// settings page when no setting exists.
        /// </summary>
        protected internal System.Web.UI.WebControls.TextBox txtReadMoreImage;

        #endregion
    }
}
