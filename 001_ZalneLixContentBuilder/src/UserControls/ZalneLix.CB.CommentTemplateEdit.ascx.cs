/*
 * Edits a comment template stored as an XML .tpl file in the comments templates folder. On first
 * load, a CB_TEMPLATE_ID query value names a file that LoadMyTemplate reads into the mainTemplate
 * and commentTemplate fields and into the paging controls, and setTemplateData then copies those
 * fields into the editors. The field panels get bracketed placeholder markup. Update calls
 * SaveTemplate, which writes the same four elements back under the entered name, and redirects
 * only if the saveFailed flag stayed false. Both load and save paths go through IsInFolder, so a
 * name cannot resolve outside the templates folder.
 */
using System;
using System.IO;
using System.Xml;

using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Services.Localization;
using DotNetNuke.UI.Skins;
using System.Web.UI.WebControls;
namespace ZalneLix.ContentBuilder.UserControls
{
    public class CommentTemplateEdit : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected DotNetNuke.UI.UserControls.LabelControl lblTemplateName;
        protected DotNetNuke.UI.UserControls.LabelControl lblcommentTemplate;
        protected System.Web.UI.WebControls.TextBox txtTemplateName;
        protected System.Web.UI.WebControls.LinkButton lnkSaveTemplate;
        protected DotNetNuke.UI.UserControls.TextEditor txtMainTemplate;
        protected DotNetNuke.UI.UserControls.TextEditor txtTemplate;
        protected System.Web.UI.WebControls.Panel pnlDataFields;
        protected System.Web.UI.WebControls.Panel pnlFields;
        protected System.Web.UI.WebControls.LinkButton lnkUpdate;
        protected System.Web.UI.WebControls.LinkButton lnkCancel;
        protected System.Web.UI.WebControls.TextBox txtPageSize;
        protected System.Web.UI.WebControls.CheckBox chkPagingEnabled;
        /// <summary>
        /// LoadMyTemplate fills these and setTemplateData reads them. If the load is skipped or
        /// fails, they keep their previous value, which is null on a fresh request.
        /// </summary>
        protected string mainTemplate = null;
        protected string commentTemplate = null;
        /// <summary>
        /// SaveTemplate's catch block sets this, and lnkUpdate_Click checks it right after the
        /// call, so the page stays put and the warning remains visible.
        /// </summary>
        private bool saveFailed = false;
        
        private void Page_Load(object sender, System.EventArgs e)
        {

            // Template data and placeholder panels are built only on the first request.
            if (!IsPostBack)
            {
                if (Request["CB_TEMPLATE_ID"] != null)
                {
                    setTemplateData(Request["CB_TEMPLATE_ID"]);
                }
                buildTemplateFields();
                buildMainDataFields();
            }
              
        }

        #region " Web Form Designer Generated Code "

        protected override void OnInit(EventArgs e)
        {
            //
            //CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #endregion
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.lnkSaveTemplate.Click += new System.EventHandler(this.lnkSaveTemplate_Click);
            this.lnkUpdate.Click += new System.EventHandler(this.lnkUpdate_Click);
            this.lnkCancel.Click += new System.EventHandler(this.lnkCancel_Click);
        }

        private void buildMainDataFields()
        {
            System.Web.UI.WebControls.ListItemCollection listItemCollection = new System.Web.UI.WebControls.ListItemCollection();
            System.Web.UI.LiteralControl template = new System.Web.UI.LiteralControl();
            // Stripping the brackets gives the id, so the panel gets one div with id DATA whose
            // text is [DATA].
            template.Text = "<div class=\"normal\" id=\"" + "[DATA]".Replace("[", "").Replace("]", "") + "\">";
            template.Text += "[DATA]";
            template.Text += "</div>";
            pnlDataFields.Controls.Add(template);
        }
        private void buildTemplateFields()
        {
            System.Collections.ArrayList renderArray = new System.Collections.ArrayList();
            #region Fields
            renderArray.Add("CommentAuthorName");
            renderArray.Add("CommentTitle");
            renderArray.Add("CommentBody");
            renderArray.Add("CommentDate");
            renderArray.Add("CommentIP");
            renderArray.Add("Image");
            #endregion
            System.Web.UI.LiteralControl template = null;
            foreach (string fieldName in renderArray)
            {
                template = new System.Web.UI.LiteralControl();
                // Spaces are removed for the id while the visible token keeps the bracketed name.
                // For CommentAuthorName this gives a div with id CommentAuthorName containing
                // [CommentAuthorName].
                template.Text = "<div class=\"normal\" id=\"" + fieldName.Replace(" ", "") + "\">";
                template.Text = template.Text + "[" + fieldName + "]";
                template.Text += "</div>";
                pnlFields.Controls.Add(template);
            }
        }

        private void lnkSaveTemplate_Click(object sender, System.EventArgs e)
        {
            if (string.IsNullOrEmpty(txtTemplateName.Text))
            {

            }
        }

        /// <summary>
        /// Builds a template root with maintemplate, commentTemplate, pageSize and pagingEnabled
        /// children, the element names LoadMyTemplate reads. pagingEnabled is written with
        /// bool.ToString, so as True or False, which bool.TryParse reads back.
        /// </summary>
        private void SaveTemplate(string templateName, string mainTemplate, string commentTemplate)
        {
            XmlDocument objXML = new XmlDocument();
            XmlElement node;
            node = XmlUtils.CreateElement(objXML, "template", null);
            objXML.AppendChild(node);
            node.AppendChild(XmlUtils.CreateElement(objXML, "maintemplate", prepareTemplate(mainTemplate)));
            node.AppendChild(XmlUtils.CreateElement(objXML, "commentTemplate", prepareTemplate(commentTemplate)));
            node.AppendChild(XmlUtils.CreateElement(objXML, "pageSize", prepareTemplate(txtPageSize.Text)));
            node.AppendChild(XmlUtils.CreateElement(objXML, "pagingEnabled", prepareTemplate(chkPagingEnabled.Checked.ToString())));
            try
            {
                string templatesFolder = Server.MapPath(ResolveUrl(Consts._c_CommentsTemplates_Path));
                // The file name is the trimmed template name plus .tpl, so " news " becomes
                // news.tpl.
                string templateFile = templatesFolder + "\\" + templateName.Trim() + ".tpl";
                // A name such as ..\x resolves outside the folder. The ArgumentException lands in
                // the catch below, as does any error from Save, so every failure here ends as
                // saveFailed plus a warning.
                if (!IsInFolder(templatesFolder, templateFile))
                {
                    throw new ArgumentException("templateName");
                }
                objXML.Save(templateFile);
            }
            catch
            {
                saveFailed = true;
                string xMessage = Localization.GetString("ErrorOnSaveTemplate", base.LocalResourceFile);
                Skin.AddModuleMessage(this, xMessage, DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.YellowWarning);
            }
        }
        protected string prepareTemplate(string template)
        {
            return template;
        }

        private static bool IsInFolder(string folder, string filePath)
        {
            // The trailing separator is normalised to exactly one, so folder C:\tpl matches
            // C:\tpl\a.tpl but not C:\tpl2\a.tpl. The comparison ignores case.
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private void setTemplateData(string templateName)
        {
            if (string.IsNullOrEmpty(templateName))
            {
                return;
            }
            LoadMyTemplate(templateName);
            // These copies rely on LoadMyTemplate having just filled the two fields.
            txtTemplate.Text = commentTemplate;
            txtMainTemplate.Text = mainTemplate;
            // Strips the extension for the name box, so news.tpl gives news. With no dot, or a dot
            // only at index 0, the name box is left unchanged.
            int lastIndexOfDot = templateName.LastIndexOf('.');
            if (lastIndexOfDot > 0)
            {
                txtTemplateName.Text = templateName.Substring(0, lastIndexOfDot);
            }
        }
        protected void LoadMyTemplate(string pTemplateName)
        {
            if (pTemplateName == null)
            {
                return;
            }
          
            XmlDocument objXML = new XmlDocument();
            try
            {
                // The query value is appended to the templates path before mapping and is then
                // checked against the mapped folder itself, so names that climb out with ..\ are
                // rejected.
                string templateFile = Server.MapPath(ResolveUrl(Consts._c_CommentsTemplates_Path + "\\" + pTemplateName));
                if (!IsInFolder(Server.MapPath(ResolveUrl(Consts._c_CommentsTemplates_Path)), templateFile))
                {
                    throw new ArgumentException("pTemplateName");
                }
                objXML.Load(templateFile);
            }
            catch
            {
                // A path or load failure shows a warning and returns before any control is
                // touched.
                string xMessage = Localization.GetString("ErrorOnLoadTemplate", base.LocalResourceFile);
                Skin.AddModuleMessage(this, xMessage, DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.YellowWarning);
                return;
            }
            XmlNode node = objXML.SelectSingleNode("template");

            mainTemplate = XmlUtils.GetNodeValue(node, "maintemplate", "");
            commentTemplate = XmlUtils.GetNodeValue(node, "commentTemplate", "");
            txtPageSize.Text = XmlUtils.GetNodeValue(node, "pageSize", "");
            bool pagingEnabled;
            // An empty or unparsable value leaves pagingEnabled false, so the box ends up
            // unchecked.
            bool.TryParse(XmlUtils.GetNodeValue(node, "pagingEnabled", ""), out pagingEnabled);
            chkPagingEnabled.Checked = pagingEnabled;
        }

        private void lnkUpdate_Click(object sender, System.EventArgs e)
        {
            // With an empty name nothing is saved and the page just redirects. With a name, a
            // failed save returns early so the warning stays on screen.
            if (!string.IsNullOrEmpty(txtTemplateName.Text))
            {
                SaveTemplate(txtTemplateName.Text, txtMainTemplate.Text, txtTemplate.Text);
                if (saveFailed)
                {
                    return;
                }
            }
            Response.Redirect(Globals.NavigateURL());
        }

        private void lnkCancel_Click(object sender, System.EventArgs e)
        {
            Response.Redirect(Globals.NavigateURL());
        }
    }
}
