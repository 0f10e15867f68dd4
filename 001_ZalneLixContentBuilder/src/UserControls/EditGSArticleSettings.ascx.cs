/*
 * Edits the module's global article settings: maximum photo size, the versioning and multilanguage
 * switches, video size and quality, and gallery image limits. All of them are stored as string
 * key/value pairs through CBSettings. On the first request the quality list is filled and then
 * every control is loaded from the stored values; on postbacks the controls keep their posted
 * state. The update button writes each control back under the same key it was read from, so a key
 * renamed in one method must also be renamed in the other. A separate button toggles a file-upload
 * handler through WebConfigController.
 */
#region Usings

using System;
using System.IO;
using System.Web;
using System.ComponentModel;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Security;
using DotNetNuke.Security.Roles;
using DotNetNuke.Entities.Modules;


using DotNetNuke.Entities.Users;
using DotNetNuke.Framework;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Search ;
using DotNetNuke.UI.Skins ;
using DotNetNuke.UI.Skins.Controls ;


using DotNetNuke.UI.UserControls;

using System.Data.SqlTypes ;
using Microsoft.ApplicationBlocks.Data;

using ZalneLix.ContentBuilder;
using ZalneLix.ContentBuilder.Utilities ;

using Brandon = BrandonHaynes.ModelAdapter; 

#endregion

namespace ZalneLix.ContentBuilder.UserControls
{
    /// <summary>
    /// Global article settings: images, versions, languages, videos and galleries.
    /// </summary>
    public partial class GSArticleSettings : PortalModuleBase
    {

        /// <summary>
        /// Setting keys shared by the load and save methods. Other keys in this class are written
        /// inline as string literals.
        /// </summary>
        public static string _sett_MAX_PHOTO_WIDTH		            =  "MAX_PHOTO_WIDTH"  ;
        public static string _sett_MAX_PHOTO_HEIGHT		            =  "MAX_PHOTO_HEIGHT" ;
        /// <summary>
        /// Stored as the text "True" or "False" and read back through GetSettingValueBool.
        /// </summary>
        public static string _sett_VersionsEnabled		            =  "VersionsEnabled" ;
        public static string _sett_MultilanguageEnabled		        =  "MultilanguageEnabled" ;

        #region Web Form Designer generated code

        /// <summary>
        /// Loads the stored values only on the first request, so a postback does not overwrite what
        /// the user typed before the update handler reads it.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {

            if (!this.Page.IsPostBack ) {          
                // Must run before LoadGlobalSettings, so the stored quality can be selected from
                // items that already exist.
                bindVideoQualities();
                LoadGlobalSettings();
            }

            // Runs on every request, postbacks included, so the caption follows the current
            // handler state.
            setButtonCaption(); 
        }

        /// <summary>
        /// Handlers are wired before the base init, so Page_Load is attached before the Load event
        /// fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            cmdUpdate.Click += new System.EventHandler(cmdUpdate_Click);

            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion

        #region Load setings

        /// <summary>
        /// Copies each stored setting into its control. Any failure is logged and shown as a red
        /// module message, and the controls not yet set keep their markup defaults.
        /// </summary>
        private void LoadGlobalSettings()
        {
            try {
                // init props

                txtImageMaxWidth.Text		= CBSettings.GetSettingValue(_sett_MAX_PHOTO_WIDTH ) ;
                txtImageMaxHeight.Text		= CBSettings.GetSettingValue(_sett_MAX_PHOTO_HEIGHT ) ;
                _chkVersionsEnabled.Checked = CBSettings.GetSettingValueBool(_sett_VersionsEnabled );                 
                _chkMutlilanguageEnabled.Checked = CBSettings.GetSettingValueBool(_sett_MultilanguageEnabled );                 



                _txtVideoWidth.Text = CBSettings.GetSettingValue("Video_Width");
                _txtVideoHeight.Text = CBSettings.GetSettingValue("Video_Height");
                // Replaces the Medium default chosen by bindVideoQualities with the stored
                // quality.
                Utils.ddlSelectItem(_ddlVideoQuality, CBSettings.GetSettingValue("Video_Quality"));

                _txtThumbImageGalleryMaxWidth.Text      =  CBSettings.GetSettingValue("ThumbImageGalleryMaxWidth");
                _txtThumbImageGalleryMaxHeight.Text     =  CBSettings.GetSettingValue("ThumbImageGalleryMaxHeight");
                _txtImageGalleryMaxWidth.Text		    =  CBSettings.GetSettingValue("ImageGalleryMaxWidth");
                _txtImageGalleryMaxHeight.Text		    =  CBSettings.GetSettingValue("ImageGalleryMaxHeight");
                _chkEnableAddingGalleryToArticles.Checked   =  CBSettings.GetSettingValueBool("EnableAddingGalleryToArticles");

            }
            catch ( Exception exc) {
                Exceptions.LogException (exc);
                Skin.AddModuleMessage (  this, exc.Message, ModuleMessage.ModuleMessageType.RedError ) ;
            }
        }

        #endregion


        #region Save setings

        /// <summary>
        /// Writes every control back with no try/catch of its own, so a failure partway leaves the
        /// earlier keys saved. The caller reports the error.
        /// </summary>
        private void SaveGlobalSettings()
        {
            CBSettings.SetSettingValue(GSArticleSettings._sett_MAX_PHOTO_WIDTH , txtImageMaxWidth.Text ) ;
            CBSettings.SetSettingValue(GSArticleSettings._sett_MAX_PHOTO_HEIGHT, txtImageMaxHeight.Text ) ;
            // bool.ToString gives "True" or "False", the form that LoadGlobalSettings reads back
            // as a checkbox state.
            CBSettings.SetSettingValue(GSArticleSettings._sett_VersionsEnabled, _chkVersionsEnabled.Checked.ToString() ) ;
            CBSettings.SetSettingValue(GSArticleSettings._sett_MultilanguageEnabled, _chkMutlilanguageEnabled.Checked.ToString() ) ;


            CBSettings.SetSettingValue("Video_Width" , _txtVideoWidth.Text ) ;
            CBSettings.SetSettingValue("Video_Height", _txtVideoHeight.Text ) ;
            // Saves the selected item's value. Items added as plain strings use the same text for
            // value and label.
            CBSettings.SetSettingValue("Video_Quality", _ddlVideoQuality.SelectedValue ) ;

            CBSettings.SetSettingValue("ThumbImageGalleryMaxWidth"          , _txtThumbImageGalleryMaxWidth.Text);
            CBSettings.SetSettingValue("ThumbImageGalleryMaxHeight"         , _txtThumbImageGalleryMaxHeight.Text);
            CBSettings.SetSettingValue("ImageGalleryMaxWidth"               , _txtImageGalleryMaxWidth.Text);
            CBSettings.SetSettingValue("ImageGalleryMaxHeight"              , _txtImageGalleryMaxHeight.Text);
            CBSettings.SetSettingValue("EnableAddingGalleryToArticles"      , _chkEnableAddingGalleryToArticles.Checked.ToString());
                
        }

        #endregion 

        #region "UButton Events"

        /// <summary>
        /// cmdUpdate_Click, update 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cmdUpdate_Click(object sender, System.EventArgs e) {
            // Any exception from the save is logged and shown to the user instead of ending the
            // request.
            try {

                // do update props 
                SaveGlobalSettings();

            } catch ( Exception exc) {
                Exceptions.LogException (exc);
                Skin.AddModuleMessage (  this, exc.Message, ModuleMessage.ModuleMessageType.RedError ) ;
            }
        }

        #endregion

        /// <summary>
        /// bind video qualities
        /// </summary>
        private void bindVideoQualities()
        {

            // Clears the list first so the three fixed items are never added twice.
            _ddlVideoQuality.Items.Clear();
            _ddlVideoQuality.Items.Add("Low");
            _ddlVideoQuality.Items.Add("Medium");
            _ddlVideoQuality.Items.Add("High");

            // Medium is the default selection when no stored quality overrides it.
            Utils.ddlSelectItem(_ddlVideoQuality, "Medium");
        }

        #region File Upload Handle Settings

        private void setButtonCaption()
        {
            // The caption names the action the click will take: Disable while the handler is
            // enabled, Enable otherwise.
            _btnDisableEnable.Text = ZalneLix.ContentBuilder.Tools.WebConfigController.IsHandlerEnabled() ? "Disable" : "Enable";
        }

        /// <summary>
        /// Calls SaveConfig, then refreshes the caption so it matches the handler state after the
        /// change.
        /// </summary>
        protected void _btnDisableEnable_Click(object sender, EventArgs e)
        {
            ZalneLix.ContentBuilder.Tools.WebConfigController webConfigController = new ZalneLix.ContentBuilder.Tools.WebConfigController();
            webConfigController.SaveConfig();
            setButtonCaption();
        }
        #endregion
    }
}
