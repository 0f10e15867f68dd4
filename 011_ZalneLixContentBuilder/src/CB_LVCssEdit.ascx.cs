/*
 * Edits a CSS file kept in the module's templates folder. On the first request, the file named by
 * the CB_TEMPLATE_ID query value is read into the text box, or the module's own module.css when
 * that value is "<new>". Its name without extension goes into the name box. Update writes the text
 * box to <name>.css, first deleting any files under templates/temp/<name>. It then returns to the
 * ManageCss view unless the save failed; Cancel returns there directly.
 */
using System;
using System.Data;
using DotNetNuke.Entities.Modules;
using DotNetNuke.UI.Skins;
using System.IO;
using DotNetNuke.Common.Utilities;
using System.Web.UI.WebControls;
using DotNetNuke.Services.Localization;

namespace ZalneLix.ContentBuilder
{
    public class CB_LVCssEdit : PortalModuleBase
    {
        protected DotNetNuke.UI.UserControls.LabelControl lblTemplateName;
        protected DotNetNuke.UI.UserControls.LabelControl lblArticleTemplate;
        protected TextBox txtTemplateName;
        protected Panel pnlDataFields;
        protected Panel pnlFields;
        protected LinkButton lnkUpdate;
        protected LinkButton lnkCancel;
        protected TextBox txtCss;

        protected string mainTemplate;
        protected string articleTemplate;
        /// <summary>
        /// Set only by SaveTemplate's catch block, and read by lnkUpdate_Click to decide whether to
        /// leave the page. It starts false on every request, because a new control instance is made
        /// per request.
        /// </summary>
        private bool saveFailed;

        #region PAGE_LOAD
        private void Page_Load(object sender, EventArgs e)
        {
            // Only the first request loads the file; on postback the text box already holds the
            // user's edits.
            if (!IsPostBack && Request["CB_TEMPLATE_ID"] != null)
            {
                this.setTemplateData(Request["CB_TEMPLATE_ID"].ToString());
            }
        }

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lnkUpdate.Click += new System.EventHandler(this.lnkUpdate_Click);
            this.lnkCancel.Click += new System.EventHandler(this.lnkCancel_Click);
        }
        #endregion

        private void SaveTemplate(string templateName)
        {
            StreamWriter file;
            string ErrorSavingTemplateMessage;
            ErrorSavingTemplateMessage = "";
            try
            {

                // The trimmed name gets ".css" appended, so "blue " becomes "blue.css". A name
                // that resolves outside the templates folder yields null and is reported as a save
                // error through the catch.
                string filename = GetTemplateFilePath(templateName.Trim() + ".css");
                if (filename == null)
                {
                    throw new ArgumentException("templateName");
                }
                // Any existing file is removed first, then recreated below with the new text.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }


                try
                {
                    // Every file in templates/temp/<name> is deleted. A missing folder or an
                    // undeletable file only ends this step, because the empty catch swallows the
                    // error and the save continues.
                    string tempFolder = GetTemplateFilePath(Path.Combine("temp", templateName));
                    if (tempFolder != null)
                    {
                        string[] filePaths = Directory.GetFiles(tempFolder + "\\", "*.*");
                        foreach (string filePath in filePaths)
                            File.Delete(filePath);
                    }
                }
                catch
                {
                }
               
                using (file = File.CreateText(filename))
                {
                    // WriteLine adds a line break after the text, so the saved file ends with one.
                    file.WriteLine(this.txtCss.Text);               
                    file.Close();
                }
                
                
            }
            catch
            {
                // Any failure, including a rejected name, marks the save as failed, so the page
                // stays open with the localized error shown.
                saveFailed = true;
                ErrorSavingTemplateMessage = DotNetNuke.Services.Localization.Localization.GetString("ErrorOnSaveTemplate", LocalResourceFile);
                Skin.AddModuleMessage(this, ErrorSavingTemplateMessage, DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.RedError);

            }
        }

        private string GetTemplateFilePath(string fileName)
        {
            // The templates folder is resolved relative to this control and made absolute, so the
            // prefix test below compares two normalized paths.
            string folder = Path.GetFullPath(Server.MapPath(ResolveUrl("templates")));
            string path = Path.GetFullPath(Path.Combine(folder, fileName));
            // Only paths inside the folder pass: "a.css" resolves inside, while "..\a.css" or an
            // absolute path elsewhere returns null. The appended separator stops a sibling folder
            // such as "templates2" from matching, and case is ignored.
            if (!path.StartsWith(folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return path;
        }

        private void setTemplateData(string templateName)
        {
            if (!string.IsNullOrEmpty(templateName))
            {
                
                this.LoadMyTemplate(templateName);
                
                // "blue.css" gives "blue". "<new>" has no dot, and a leading dot gives index 0, so
                // in both cases the name box stays empty.
                int index = templateName.LastIndexOf('.');
                if (index > 0)
                {
                    txtTemplateName.Text = templateName.Substring(0, index);
                }
            }
        }

        protected void LoadMyTemplate(string pTemplateName)
        {
            string ErrorLoadingTemplateMessage;
            ErrorLoadingTemplateMessage = "";
            if (pTemplateName == null)
                return;
            try
            {
                // module.css beside this control is the starting text for a new stylesheet; any
                // other name must resolve inside the templates folder.
                string fileName = Server.MapPath(ResolveUrl("module.css"));
                if (pTemplateName != "<new>")
                {
                    fileName = GetTemplateFilePath(pTemplateName);
                    if (fileName == null)
                    {
                        throw new ArgumentException("pTemplateName");
                    }
                }

                using (StreamReader reader = new StreamReader(fileName))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Lines are appended to whatever the text box already holds, each ending
                        // in CRLF.
                        txtCss.Text += line + "\r\n";
                    }
                }
            }
            catch
            {
                // Read errors, including a rejected name or a missing file, show a localized error
                // and leave whatever was read so far in the text box.
                ErrorLoadingTemplateMessage = DotNetNuke.Services.Localization.Localization.GetString("ErrorOnLoadTemplate", LocalResourceFile);
                Skin.AddModuleMessage(this, ErrorLoadingTemplateMessage, DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.RedError);

                return;
            }            

        }

        private void lnkUpdate_Click(object sender, EventArgs e)
        {
            // An empty name skips the save; saveFailed then stays false and the page still
            // redirects.
            if (!string.IsNullOrEmpty(txtTemplateName.Text))
            {
                SaveTemplate(txtTemplateName.Text 
                );
            }
            if (!saveFailed)
            {
                Response.Redirect(this.EditUrl("ManageCss"), true);
            }
        }

        private void lnkCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect(this.EditUrl("ManageCss"), true);
        }
    }
}
