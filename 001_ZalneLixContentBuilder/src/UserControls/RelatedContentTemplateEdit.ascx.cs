/*
 * Edits one related-content template: an XML file holding a main template and a comment template,
 * stored in the related-content template folder. On the first request a template named in the
 * query string is loaded into the editors, and the placeholder tokens an author can insert are
 * listed. Update writes both editors back to a .tpl file named from the name box and returns to
 * the module page only if the save succeeded. Every file path is checked to resolve inside the
 * template folder before the file is read or written.
 */
#region Usings

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.ComponentModel;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Security;
using DotNetNuke.Security.Roles;
using DotNetNuke.Entities.Modules;


using DotNetNuke.Entities.Users;
using DotNetNuke.Framework;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Search ;
using DotNetNuke.UI.Skins ;
using DotNetNuke.UI.Skins.Controls ;

using System.IO;
using System.Xml;
using System.Text;
using DotNetNuke.UI.UserControls;


using System.Data;
using System.Data.SqlTypes ;
using Microsoft.ApplicationBlocks.Data;

using ZalneLix.ContentBuilder ;
using ZalneLix.ContentBuilder.Utilities ;

using Brandon = BrandonHaynes.ModelAdapter; 

#endregion

namespace ZalneLix.ContentBuilder.UserControls
{
	/// <summary>
	/// Summary description for RelatedContentTemplateEdit.
	/// </summary>
	public partial class RelatedContentTemplateEdit : PortalModuleBase
	{
        /// <summary>
        /// Filled by LoadMyTemplate and copied into the editors by setTemplateData.
        /// </summary>
        protected string mainTemplate;
        protected string commentTemplate;
        /// <summary>
        /// Set by SaveTemplate on any failure. lnkUpdate_Click reads it to avoid redirecting away
        /// from the error message.
        /// </summary>
        private bool templateSaveFailed;

		#region Web Form Designer generated code
	
		private void Page_Load(object sender, System.EventArgs e)
		{
		    if (!IsPostBack )
		    {
				// CB_TEMPLATE_ID holds a template file name, extension included, as passed by the
				// settings list.
				if (Request["CB_TEMPLATE_ID"] != null ) 
				    setTemplateData(Request["CB_TEMPLATE_ID"]);
				buildTemplateFields();
				buildMainDataFields();
		    }
		}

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
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
            this.lnkSaveTemplate.Click +=new EventHandler(lnkSaveTemplate_Click);
			this.lnkUpdate.Click += new System.EventHandler(this.lnkUpdate_Click);
			this.lnkCancel.Click += new System.EventHandler(this.lnkCancel_Click);
		}
		#endregion
		
        
        /// <summary>
        /// Lists the DATA token, in brackets, inside a div whose id is the token without brackets.
        /// </summary>
        private void buildMainDataFields() {
		    
            ListItemCollection htmlMarkup = new ListItemCollection();
            LiteralControl data_item = new LiteralControl();

            // Strips the brackets from "[DATA]", giving the id "DATA".
            string modText = "[DATA]".Replace("[", "").Replace("]", "");
            data_item.Text = "<div class=\"normal\" id=\"" + modText + "\">";
            data_item.Text += "[DATA]";
            data_item.Text += "</div>";
            pnlDataFields.Controls.Add(data_item);
        }

        
		/// <summary>
		/// Lists the four field tokens, each wrapped in brackets inside a div whose id is the name
		/// with spaces removed, e.g. RelatedTitle gives id "RelatedTitle" and text
		/// "[RelatedTitle]".
		/// </summary>
		private void buildTemplateFields() {
		    
			ArrayList fields = new ArrayList();
            fields.Add("RelatedTitle");
            fields.Add("RelatedDescription");
            fields.Add("ReadMore");
            fields.Add("Image");
                   
			LiteralControl field_item = null;
		    
			foreach (string s in fields) {
				field_item = new LiteralControl();
				field_item.Text = "<div class=\"normal\" id=\"" + s.Replace(" ", "") + "\">";
				field_item.Text = field_item.Text + "[" + s + "]";
				field_item.Text += "</div>";
				pnlFields.Controls.Add(field_item);
		  }
		}

        private void lnkSaveTemplate_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtTemplateName.Text))
            {   
            }
        }

        /// <summary>
        /// Builds a template root holding maintemplate and commentTemplate, then saves it as the
        /// trimmed name plus ".tpl" in the template folder. Any failure, including a rejected path,
        /// sets templateSaveFailed and shows a localized error.
        /// </summary>
        private void SaveTemplate(string templateName, string mainTemplate, string commentTemplate)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement rootNode = XmlUtils.CreateElement(xmlDoc, "template", null);
            xmlDoc.AppendChild(rootNode);
            rootNode.AppendChild(XmlUtils.CreateElement(xmlDoc, "maintemplate", prepareTemplate(mainTemplate)));
            rootNode.AppendChild(XmlUtils.CreateElement(xmlDoc, "commentTemplate", prepareTemplate(commentTemplate)));
            try
            {
                string folder = Server.MapPath(ResolveUrl(Consts._c_RelatedContentTemplates_Path));
                string filePath = folder + @"\" + templateName.Trim() + ".tpl";
                // For example, the name "..\x" resolves to a file in the parent of the template
                // folder, so it is rejected before anything is written.
                if (!IsInsideFolder(folder, filePath))
                {
                    throw new ArgumentException("templateName");
                }
                xmlDoc.Save(filePath);
            }
            catch
            {
                
                templateSaveFailed = true;
                string msg = Localization.GetString("ErrorOnSaveTemplate", this.LocalResourceFile);
                DotNetNuke.UI.Skins.Skin.AddModuleMessage(this, msg, DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.RedError);
            }
        }

        /// <summary>
        /// Returns the template unchanged. Both parts are saved exactly as entered.
        /// </summary>
        protected string prepareTemplate(string template) { 
		    return template;
        }

        /// <summary>
        /// Resolves both paths fully and requires the file to start with the folder plus a trailing
        /// separator. For example, folder C:\site\tpl and file C:\site\tpl\..\a.tpl resolve to
        /// C:\site\a.tpl, which fails the check. The separator also stops a sibling such as
        /// C:\site\tplx from matching.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            string baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(filePath);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Loads the named file into both editors and puts the name, without its extension, in the
        /// name box.
        /// </summary>
        private void setTemplateData(string templateName)
        {
            if (string.IsNullOrEmpty(templateName))
            {
                return;
            }
            LoadMyTemplate(templateName);
            txtTemplate.Text = commentTemplate;
            txtMainTemplate.Text = mainTemplate;
            // "Default.tpl" gives "Default". A name with no dot, or with a dot only at the start,
            // leaves the name box unchanged.
            int idx = templateName.LastIndexOf('.');
            if (idx > 0)
            {
                txtTemplateName.Text = templateName.Substring(0, idx);
            }
        }

        /// <summary>
        /// Reads the template XML into mainTemplate and commentTemplate. A null name, a path
        /// outside the folder or a load error leaves both fields untouched, and a load error shows
        /// a message.
        /// </summary>
        protected void LoadMyTemplate(string pTemplateName)
        {
            if (pTemplateName == null)
            {
                return;
            }
            XmlDocument xmlDoc = new XmlDocument();
            // Disables external resolution, so DTDs and external entities in the file are not
            // fetched.
            xmlDoc.XmlResolver = null;
            try
            {
                string folder = Server.MapPath(ResolveUrl(Consts._c_RelatedContentTemplates_Path));
                string filePath = Server.MapPath(ResolveUrl(Consts._c_RelatedContentTemplates_Path + @"\" + pTemplateName));
                if (!IsInsideFolder(folder, filePath))
                {
                    throw new ArgumentException("pTemplateName");
                }
                xmlDoc.Load(filePath);
            }
            catch
            {
                string msg = Localization.GetString("ErrorOnLoadTemplate", this.LocalResourceFile);
                DotNetNuke.UI.Skins.Skin.AddModuleMessage(this, msg, DotNetNuke.UI.Skins.Controls.ModuleMessage.ModuleMessageType.RedError);
                return;
            }
            // Missing child elements fall back to empty strings.
            XmlNode rootNode = xmlDoc.SelectSingleNode("template");
            mainTemplate = XmlUtils.GetNodeValue(rootNode, "maintemplate", "");
            commentTemplate = XmlUtils.GetNodeValue(rootNode, "commentTemplate", "");
        }

        /// <summary>
        /// Saves only when a name is given. With an empty name nothing is written and the page
        /// still redirects.
        /// </summary>
        private void lnkUpdate_Click(object sender, System.EventArgs e)
        {
            //Save Template
            if (!string.IsNullOrEmpty(txtTemplateName.Text))
            {
                SaveTemplate(txtTemplateName.Text, txtMainTemplate.Text, txtTemplate.Text);
            }

            // After a failed save the user stays on the page to see the error message.
            if (!templateSaveFailed)
                Response.Redirect(DotNetNuke.Common.Globals.NavigateURL());
        }

        private void lnkCancel_Click(object sender, System.EventArgs e)
        {

            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL());
        }
	}
}
