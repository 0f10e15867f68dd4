/*
 * Edits one CSS template file kept in the module's CommentsTemplates folder. On the first request,
 * the CB_TEMPLATE_ID query value names the file to load into txtCss; the value "<new>" loads
 * module.css as starting text instead. Update writes txtCss back as the name typed in
 * txtTemplateName plus ".css", and then redirects to the settings control. SaveTemplate and
 * lnkUpdate_Click share the saveFailed flag, which keeps the user on the page when writing fails.
 * Template names from the request and from the text box pass through IsInsideFolder before any
 * file under CommentsTemplates is read or written.
 */
namespace ZalneLix.ContentBuilder
{
    using DotNetNuke.Entities.Modules;
    using DotNetNuke.Services.Localization;
    using DotNetNuke.UI.Skins;
    using DotNetNuke.UI.Skins.Controls;
    using DotNetNuke.UI.UserControls;
    using System;
    using System.IO;
    using System.Web.UI.WebControls;

    public class CB_FVCssEdit : PortalModuleBase
    {
        protected LabelControl lblTemplateName;
        protected LabelControl lblArticleTemplate;
        protected TextBox txtTemplateName;
        protected Panel pnlDataFields;
        protected Panel pnlFields;
        protected LinkButton lnkUpdate;
        protected LinkButton lnkCancel;
        protected TextBox txtCss;
        protected string mainTemplate;
        protected string articleTemplate;
        private bool saveFailed;

        private void Page_Load(object sender, EventArgs e)
        {
            // Loading runs only on the first request, because LoadMyTemplate appends to the
            // existing text and a reload on postback would duplicate the file's content.
            if (!IsPostBack && (Request["CB_TEMPLATE_ID"] != null))
            {
                this.setTemplateData(Request["CB_TEMPLATE_ID"].ToString());
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // Handlers are attached here, so Page_Load is already hooked up when the Load event
            // fires.
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
            this.lnkUpdate.Click += new EventHandler(this.lnkUpdate_Click);
            this.lnkCancel.Click += new EventHandler(this.lnkCancel_Click);
        }

        private void SaveTemplate(string templateName)
        {
            try
            {
                string folder = Server.MapPath(base.ResolveUrl("CommentsTemplates"));
                // For example, " blue " becomes CommentsTemplates\blue.css, while a name such as
                // "..\x" resolves outside the folder and is rejected below.
                string path = folder + @"\" + templateName.Trim() + ".css";
                if (!IsInsideFolder(folder, path))
                {
                    // Thrown into the outer catch, which reports the save error like any other
                    // failure.
                    throw new ArgumentException("templateName");
                }
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                try
                {
                    // Deletes every file in temp\<name>\. The empty catch swallows errors such as
                    // a missing folder, so the write below still runs.
                    string tempFolder = folder + @"\temp\" + templateName + @"\";
                    if (IsInsideFolder(folder + @"\temp", tempFolder))
                    {
                        foreach (string cachedFile in Directory.GetFiles(tempFolder, "*.*"))
                        {
                            File.Delete(cachedFile);
                        }
                    }
                }
                catch
                {
                }
                using (StreamWriter writer = File.CreateText(path))
                {
                    writer.WriteLine(this.txtCss.Text);
                    writer.Close();
                }
            }
            catch
            {
                // lnkUpdate_Click reads this flag and skips the redirect.
                this.saveFailed = true;
                string msgError = Localization.GetString("ErrorOnSaveTemplate", base.LocalResourceFile);
                Skin.AddModuleMessage(this, msgError, ModuleMessage.ModuleMessageType.RedError);
            }
        }

        private void setTemplateData(string templateName)
        {
            if (!string.IsNullOrEmpty(templateName))
            {
                this.LoadMyTemplate(templateName);
                // For example, "blue.css" gives index 4 and the name "blue". "<new>" has no dot,
                // so the name box stays empty. A name starting with a dot gives index 0 and also
                // leaves the box empty.
                int index = templateName.LastIndexOf('.');
                if (index > 0)
                {
                    this.txtTemplateName.Text = templateName.Substring(0, index);
                }
            }
        }

        protected void LoadMyTemplate(string pTemplateName)
        {
            if (pTemplateName != null)
            {
                try
                {
                    // module.css is the default source, used only for "<new>".
                    string templatePath = Server.MapPath(base.ResolveUrl("module.css"));
                    if (pTemplateName != "<new>")
                    {
                        templatePath = Server.MapPath(base.ResolveUrl(@"CommentsTemplates\" + pTemplateName));
                        // A file name that resolves outside CommentsTemplates is rejected and
                        // reported as a load error.
                        if (!IsInsideFolder(Server.MapPath(base.ResolveUrl("CommentsTemplates")), templatePath))
                        {
                            throw new ArgumentException("pTemplateName");
                        }
                    }
                    using (StreamReader reader = new StreamReader(templatePath))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Each line is added with CRLF, so the text box ends with a trailing
                            // line break.
                            this.txtCss.Text = this.txtCss.Text + line + "\r\n";
                        }
                    }
                }
                catch
                {
                    string msgError = Localization.GetString("ErrorOnLoadTemplate", base.LocalResourceFile);
                    Skin.AddModuleMessage(this, msgError, ModuleMessage.ModuleMessageType.RedError);
                }
            }
        }

        private void lnkUpdate_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.txtTemplateName.Text))
            {
                this.SaveTemplate(this.txtTemplateName.Text);
            }
            // The user is sent back to the list unless the save failed, so the error message stays visible.
            if (this.saveFailed)
            {
                return;
            }
            // Passing true ends the response after the redirect.
            base.Response.Redirect(base.EditUrl(Consts._c_CB_FVCssSettings), true);
        }

        private void lnkCancel_Click(object sender, EventArgs e)
        {
            base.Response.Redirect(base.EditUrl(Consts._c_CB_FVCssSettings), true);
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            // The root gets exactly one trailing separator, so a sibling such as
            // "CommentsTemplates2\x" does not match the prefix. The comparison ignores case.
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
