/*
 * Lists an article's comments and accepts new ones, either through a full postback or through an
 * asynchronous callback. Page_Load takes the article id from the request or, when the request
 * lacks it, from session, and sets the moderator flag before any event handler runs. Both save
 * paths filter the input, insert through DataProvider, clear the form and call DoDataBind, which
 * passes the moderator flag on to the comment query. CommandHide lets moderators hide a comment,
 * and the callback path renders PlaceHolder1 back to the client.
 */
namespace ZalneLix.ContentBuilder
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DotNetNuke;
	using DotNetNuke.Security;
	using DotNetNuke.Security.Roles;
	using System.Data.SqlClient;
	using DotNetNuke.Common.Utilities;
	using DotNetNuke.Entities.Modules;
	using DotNetNuke.Entities.Users;
	using DotNetNuke.Common;
	using ZalneLix.CB.ComponentArt.Web.UI;

	public class CB_Comments : DotNetNuke.Entities.Modules.PortalModuleBase
	{
		
		protected System.Web.UI.WebControls.Repeater rptComments;
		protected System.Web.UI.WebControls.TextBox CommentTitle;
		protected System.Web.UI.WebControls.TextBox CommentAuthorName;
		protected System.Web.UI.WebControls.TextBox CommentBody;
		protected System.Web.UI.WebControls.LinkButton AddComment;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected ZalneLix.CB.ComponentArt.Web.UI.CallBack CommentsCallback;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		/// <summary>
		/// Remains -1 when neither request nor session supplies an id, or when the supplied value
		/// fails to parse.
		/// </summary>
		int articleId = -1;
		protected bool IsAdmin = false;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			try 
			{
				// A request value takes precedence and is also copied to session, so later
				// requests that omit the parameter still resolve the same article.
				if (Request["ArticleID"] == null && Session["ArticleID"] != null) 
					articleId = int.Parse(Session["ArticleID"].ToString()); 
				else
				{
					if (Request["ArticleID"] != null)
					{
						articleId = int.Parse(Request["ArticleID"]); 
						Session["ArticleID"] =  articleId; 
					}
				}
			}
			catch
			{
				//in case articleId is not integer
				articleId = -1;
			}

			DataProvider dp = DataProvider.Instance();
			// The role is looked up per portal on every load, and Load runs before postback
			// events, so CommandHide and DoDataBind always see the current value.
			IsAdmin = PortalSecurity.IsInRole(dp.GetRoleByName(PortalId, "Comments Moderator").ToString());

			// On postbacks the repeater is restored from view state, and the handlers rebind it
			// only after a change.
			if (!Page.IsPostBack)	
				DoDataBind();

			// The button also runs the client function SaveComment when clicked.
			AddComment.Attributes.Add("onClick", "javascript:SaveComment();");
		}

		private void DoDataBind()
		{
			
			DataProvider dp = DataProvider.Instance();
			int totalRows = 0;
			// Only the first page of ten rows is requested, and the totalRows output is not used.
			rptComments.DataSource = dp.CommentsSelect(articleId, IsAdmin, 1, 10, out totalRows);
			rptComments.DataBind();
		}

		protected void CommandHide(object sender, CommandEventArgs e){
			// The moderator check is repeated here, so a posted hide command from a non-moderator
			// changes nothing.
			if (e.CommandName == "hide" && IsAdmin)
			{
				DataProvider dp = DataProvider.Instance();
				// CommandArgument must hold the comment id as integer text, otherwise Int32.Parse
				// throws.
				dp.CommentsHide(Int32.Parse(e.CommandArgument.ToString()));
				DoDataBind();
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			CommentsCallback.AppKey = Consts.C_APP_KEY;
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.CommentsCallback.Callback += new ZalneLix.CB.ComponentArt.Web.UI.CallBack.CallbackEventHandler(this.CommentsCallback_Callback);
		}
		#endregion

		private void AddComment_Click(object sender, System.EventArgs e)
		{
			if (Page.IsValid)
			{
				DataProvider dp = DataProvider.Instance();
				PortalSecurity ps = new PortalSecurity();
				
				int userId = 0;
				// Anonymous visitors are stored with userId 0, and so are named users who cannot
				// be found in this portal.
				if (Context.User.Identity.Name == "")
				{
					userId = 0; 
				}
				else
				{
					UserInfo userInfo = UserController.GetUserByName(PortalId, Context.User.Identity.Name);
					if (userInfo != null) userId = userInfo.UserID;  
				}

				string authorIP = Request.UserHostAddress+"("+Request.UserHostName+")";
				// Author and title are stripped of markup and script; the body additionally gets
				// the MultiLine flag.
				PortalSecurity.FilterFlag defaultFilter = PortalSecurity.FilterFlag.NoMarkup | PortalSecurity.FilterFlag.NoScripting;
				dp.CommentsInsert(articleId, userId, ps.InputFilter(CommentAuthorName.Text, defaultFilter), ps.InputFilter(CommentTitle.Text, defaultFilter), ps.InputFilter(CommentBody.Text, defaultFilter | PortalSecurity.FilterFlag.MultiLine), authorIP);

				// Fields are cleared so the form is empty after a successful save.
				CommentAuthorName.Text = "";
				CommentTitle.Text = "";
				CommentBody.Text = "";
				
				DoDataBind();
			}
		}

		/// <summary>
		/// Returns the text between the first &lt;tag&gt; and the first &lt;/tag&gt;; for example,
		/// with tag "CommentTitle" (12 chars) and "&lt;CommentTitle&gt;Hi&lt;/CommentTitle&gt;",
		/// the start is 0+12+2=14 and the length is 16-0-12-2=2, giving "Hi". If the tags are
		/// absent, the computed range is negative and Substring throws.
		/// </summary>
		private string ParseString(string tag, string in_str)
		{
			string retStr = string.Empty;
			int tagLen = tag.Length;
			retStr = in_str.Substring(in_str.IndexOf("<" + tag + ">")+tagLen+2, in_str.IndexOf("</" + tag + ">")-in_str.IndexOf("<" + tag + ">")-tagLen-2);
			
			return retStr;
		}

		private void CommentsCallback_Callback(object sender, ZalneLix.CB.ComponentArt.Web.UI.CallBackEventArgs e)
		{
			// The callback parameter carries all three fields as tagged text in a single string.
			CommentTitle.Text = ParseString("CommentTitle", e.Parameter);
			CommentAuthorName.Text = ParseString("CommentAuthorName", e.Parameter);
			CommentBody.Text = ParseString("CommentBody", e.Parameter);

			// If any field is empty nothing is inserted, but the placeholder is still rendered
			// below.
			if (CommentTitle.Text != string.Empty && CommentAuthorName.Text != string.Empty && CommentBody.Text != string.Empty)
			{
				DataProvider dp = DataProvider.Instance();
				PortalSecurity ps = new PortalSecurity();
				
				int userId = 0;
				if (Context.User.Identity.Name == "")
				{
					userId = 0; 
				}
				else
				{
					UserController UserController = new UserController();
					UserInfo userInfo = UserController.GetUserByName(PortalId, Context.User.Identity.Name);
					if (userInfo != null) userId = userInfo.UserID;  
				}

				string authorIP = Request.UserHostAddress+"("+Request.UserHostName+")";
				PortalSecurity.FilterFlag defaultFilter = PortalSecurity.FilterFlag.NoMarkup | PortalSecurity.FilterFlag.NoScripting;
				dp.CommentsInsert(articleId, userId, ps.InputFilter(CommentAuthorName.Text, defaultFilter), ps.InputFilter(CommentTitle.Text, defaultFilter), ps.InputFilter(CommentBody.Text, defaultFilter | PortalSecurity.FilterFlag.MultiLine), authorIP);

				CommentAuthorName.Text = "";
				CommentTitle.Text = "";
				CommentBody.Text = "";
				
				DoDataBind();
			}

			// The rendered placeholder becomes the callback response, so the client receives
			// refreshed markup whether or not a comment was saved.
			PlaceHolder1.RenderControl(e.Output);
		}
	}
}
