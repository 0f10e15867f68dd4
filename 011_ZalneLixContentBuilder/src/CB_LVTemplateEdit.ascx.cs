/*
 * Edits an XML template file with a .tpl extension in the module's templates folder. The file
 * holds a root template element with a maintemplate child and an articleTemplate child, shown in
 * two text editors. On the first request, the file named by CB_TEMPLATE_ID is loaded into the
 * editors. On every request, two panels are filled with placeholder tokens such as [Title] and
 * [DATA] for the editor to copy. Update writes both editors back to <name>.tpl and returns to the
 * ManageTemplates view unless the save failed.
 */
using System;
using System.Data;
using DotNetNuke.Entities.Modules;
using DotNetNuke.UI.Skins;
using DotNetNuke.Common.Utilities;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Services.Localization;
using System.Xml;
using System.IO;

namespace ZalneLix.ContentBuilder
{
    public class CB_LVTemplateEdit : PortalModuleBase
    {
        protected DotNetNuke.UI.UserControls.LabelControl lblTemplateName;
        protected DotNetNuke.UI.UserControls.LabelControl lblArticleTemplate;
        protected TextBox txtTemplateName;
        protected LinkButton lnkSaveTemplate;
        protected DotNetNuke.UI.UserControls.TextEditor txtMainTemplate;
        protected DotNetNuke.UI.UserControls.TextEditor txtTemplate;
        protected Panel pnlDataFields;
        protected Panel pnlFields;
        protected LinkButton lnkUpdate;
        protected LinkButton lnkCancel;

        /// <summary>
        /// Filled by LoadMyTemplate from the file, then copied into the editors by setTemplateData;
        /// both stay null when loading fails.
        /// </summary>
        protected string mainTemplate;
        protected string articleTemplate;
        /// <summary>
        /// Set only when SaveTemplate fails. It is false at the start of each request, so a failed
        /// save keeps the page open with its error message.
        /// </summary>
        private bool saveFailed;

        #region PAGE_LOAD
        private void Page_Load(object sender, EventArgs e)
        {
            // Loaded only on the first request so edits in the editors are not overwritten on
            // postback.
            if (!IsPostBack && Request["CB_TEMPLATE_ID"] != null)
            {
                this.setTemplateData(Request["CB_TEMPLATE_ID"].ToString());
            }

            // The token panels are rebuilt on every request, postbacks included, because literals
            // added in code are not recreated from ViewState.
            this.buildTemplateFields();
            this.buildMainDataFields();
        }

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lnkSaveTemplate.Click += new System.EventHandler(this.lnkSaveTemplate_Click);
            this.lnkUpdate.Click += new System.EventHandler(this.lnkUpdate_Click);
            this.lnkCancel.Click += new System.EventHandler(this.lnkCancel_Click);
        }
        #endregion

        private void buildMainDataFields()
        {
            LiteralControl l = new LiteralControl();
            // Produces <div class="normal" id="DATA">[DATA]</div>; the brackets are stripped only
            // for the id.
            l.Text = "<div class=\"normal\" id=\"" + "[DATA]".Replace("[", "").Replace("]", "") + "\">";
            l.Text += "[DATA]";
            l.Text += "</div>";
            pnlDataFields.Controls.Add(l);
        }

        private void buildTemplateFields()
        {
            ArrayList array = new ArrayList();

            array.Add("Title");
            array.Add("Categories");
            array.Add("Visited");
            array.Add("Rate");
            array.Add("Description");
            array.Add("RequiredAuth");
            array.Add("CreatedDate");
            array.Add("LastUpdated");
            array.Add("AuthorDescription");
            array.Add("Approved");
            array.Add("EditorNote");
            array.Add("IsFeatured");
            array.Add("IsNew");
            array.Add("Published");
            array.Add("ReadMore");
            array.Add("IsVideo");
            array.Add("Image");
            array.Add("ProductSKU");
            array.Add("Price");
            array.Add("SalePrice");            
            array.Add("IconUrl");
            array.Add("AddToCart");
            
            LiteralControl liteCtrl = null;


            // Each name becomes a div whose id is the name without spaces and whose text is the
            // bracketed token, e.g. <div class="normal" id="Title">[Title]</div>. The 22 names are
            // added in the order listed.
            foreach (string w in array)
            {
                liteCtrl = new LiteralControl();

                liteCtrl.Text = "<div class=\"normal\" id=\"" + w.Replace(" ", "") + "\">";
                liteCtrl.Text += "[" + w + "]";
                liteCtrl.Text += "</div>";
                pnlFields.Controls.Add(liteCtrl);
            }
        }

        private void lnkSaveTemplate_Click(object sender, EventArgs e)
        {
        }

        private void SaveTemplate(string templateName, string mainTemplate, string articleTemplate)
        {
            XmlDocument xmlDoc = new XmlDocument();

            // The root element is created without text. Its two children carry the editor contents
            // as given, so both elements are written whether they are empty or not.
            XmlElement templateElem = DotNetNuke.Common.Utilities.XmlUtils.CreateElement(xmlDoc, "template", null);
            xmlDoc.AppendChild(templateElem);

            templateElem.AppendChild(DotNetNuke.Common.Utilities.XmlUtils.CreateElement(xmlDoc, "maintemplate", prepareTemplate(mainTemplate)));
            templateElem.AppendChild(DotNetNuke.Common.Utilities.XmlUtils.CreateElement(xmlDoc, "articleTemplate", prepareTemplate(articleTemplate)));

            try
            {
                // The trimmed name plus ".tpl" must resolve inside the templates folder; otherwise
                // the exception is caught below and reported like any save error. XmlDocument.Save
                // replaces an existing file of that name.
                string fileName = GetTemplateFilePath(templateName.Trim() + ".tpl");
                if (fileName == null)
                {
                    throw new ArgumentException("templateName");
                }
                xmlDoc.Save(fileName);
            }
            catch
            {
                // Any failure, including a rejected name or an I/O error, marks the save as
                // failed, so lnkUpdate_Click does not redirect.
                saveFailed = true;
                string ErrorSavingTemplateMessage = DotNetNuke.Services.Localization.Localization.GetString("ErrorOnSaveTemplate", LocalResourceFile);
                Skin.AddModuleMessage(this, ErrorSavingTemplateMessage, DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.RedError);
                
            }
        }

        protected string prepareTemplate(string template)
        {
            // Both templates pass through here before they are written, and the text is returned
            // as given.
            return template;

        }

        private string GetTemplateFilePath(string fileName)
        {
            string folder = Path.GetFullPath(Server.MapPath(ResolveUrl("templates")));
            string path = Path.GetFullPath(Path.Combine(folder, fileName));
            // A path passes only if it lies under the templates folder followed by a separator,
            // compared without case; "..\x.tpl" returns null.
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
                // The editors receive the values LoadMyTemplate just set; if loading failed, they
                // receive null.
                txtTemplate.Text = articleTemplate;
                txtMainTemplate.Text = mainTemplate;

                // "news.tpl" puts "news" in the name box. A name without a dot, or one starting
                // with a dot, leaves the box empty.
                int index = templateName.LastIndexOf('.');
                if (index > 0)
                {
                    txtTemplateName.Text = templateName.Substring(0, index);
                }
            }
        }

        protected void LoadMyTemplate(string pTemplateName)
        {
            if (pTemplateName == null)
                return;

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as DTDs referenced
            // by the file.
            xmlDoc.XmlResolver = null;
            try
            {
                string fileName = GetTemplateFilePath(pTemplateName);
                if (fileName == null)
                {
                    throw new ArgumentException("pTemplateName");
                }
                xmlDoc.Load(fileName);
            }
            catch
            {
                // Load failures show a localized error and return before the fields are read, so
                // mainTemplate and articleTemplate keep their earlier values.
                string ErrorLoadingTemplateMessage = DotNetNuke.Services.Localization.Localization.GetString("ErrorOnLoadTemplate", LocalResourceFile);
                Skin.AddModuleMessage(this, ErrorLoadingTemplateMessage, DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.RedError);

                return;
            }            

            // The root element must be named template. GetNodeValue returns an empty string for a
            // missing child element.
            XmlNode template = xmlDoc.SelectSingleNode("template");           

            this.mainTemplate = XmlUtils.GetNodeValue(template, "maintemplate", "");
            this.articleTemplate = XmlUtils.GetNodeValue(template, "articleTemplate", "");
        }

        private void lnkUpdate_Click(object sender, EventArgs e)
        {
            // With an empty name nothing is saved; saveFailed stays false, and the page redirects
            // anyway.
            if (!string.IsNullOrEmpty(txtTemplateName.Text))
            {
                SaveTemplate(txtTemplateName.Text 
                    ,txtMainTemplate.Text 
                    ,txtTemplate.Text);
            }
            if (!saveFailed)
            {
                Response.Redirect(this.EditUrl("ManageTemplates"), true);
            }
        }

        private void lnkCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect(this.EditUrl("ManageTemplates"), true);
        }
    }
}
