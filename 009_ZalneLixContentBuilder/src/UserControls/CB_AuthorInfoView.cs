/*
 * Shows an author's name, photo, home page, email, description and short biography. The author id
 * comes from the AuthorID query parameter on first load, or from the AuthorId setter; both routes
 * call GetAuthorData, which fills the labels and toggles the panels. ShowAuthorWithArticle and
 * ShowShortBio then adjust visibility, with ShowAuthorWithArticle keeping the photo hidden if it
 * is already hidden, so the order of calls matters. Page_Load hides the description snap on every
 * request, including postbacks.
 */
namespace ZalneLix.ContentBuilder.UserControls
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DotNetNuke;
	using DotNetNuke.Entities.Modules;
	using DotNetNuke.Services.Localization;
	using ZalneLix.ContentBuilder.BAL;
	using DotNetNuke.Common.Utilities;
	using DotNetNuke.Common;

	public class CB_AuthorInfoView : DotNetNuke.Entities.Modules.PortalModuleBase
	{
		protected System.Web.UI.WebControls.Image imPhoto;
		protected System.Web.UI.WebControls.Label lblEmail;
		protected System.Web.UI.WebControls.Label lblHomePage;
		protected System.Web.UI.WebControls.Label lblAuthor;
		protected System.Web.UI.WebControls.Label lblAuthorValue;
		protected System.Web.UI.WebControls.Label lblDescription;
		protected System.Web.UI.WebControls.Literal lblDescriptionValue;
		protected System.Web.UI.WebControls.Label lblEmailValue;
		protected System.Web.UI.WebControls.Label lblHomePageValue;
		protected System.Web.UI.WebControls.Panel pnlPhoto;
		protected System.Web.UI.WebControls.Panel pnlAuthorsData;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Panel pnlHomePage;
		protected System.Web.UI.WebControls.Panel pnlEmail;
		protected ZalneLix.CB.ComponentArt.Web.UI.Snap snpDescription;
		protected System.Web.UI.WebControls.Literal lblShortBio;
		
		/// <summary>
		/// -1 means no author, and GetAuthorData hides both data panels in that case.
		/// </summary>
		private int _AuthorId = -1;
		public int AuthorId
		{
			get{return _AuthorId;}

			set
			{
				_AuthorId = value;
				// Loads immediately, so the child controls must already exist when this is set.
				GetAuthorData(_AuthorId);
			}
		}

		#region Optional setup flags
		private bool mShowAuthorWithArticle = false;
		public string ShowAuthorWithArticle
		{
		    set
		    { 
		        // Convert.ToBoolean accepts "True" or "False" in any case, returns false for null
		        // and throws on any other text.
		        mShowAuthorWithArticle = Convert.ToBoolean(value); 
                //show  photo if embedded with article was turned on in settings AND photo path is used
		    	pnlPhoto.Visible = mShowAuthorWithArticle && pnlPhoto.Visible;
		    	// Home page, email and description follow the flag directly, unlike the photo.
		    	pnlHomePage.Visible = mShowAuthorWithArticle;
                pnlEmail.Visible = mShowAuthorWithArticle;
		    	snpDescription.Visible = mShowAuthorWithArticle;
		    }
		}

		private bool mShowShortBio = false;
		public string ShowShortBio
		{
		    set
		    {
		        mShowShortBio = Convert.ToBoolean(value);
                lblShortBio.Visible = mShowShortBio;
                // Both setters write snpDescription.Visible, so whichever runs last decides it.
                snpDescription.Visible = mShowShortBio;
		    }

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
		    //Default description to not visible
		    snpDescription.Visible = false;
			if (!IsPostBack)
			{
				try
				{
					// A missing referrer makes UrlReferrer null, so ToString throws and the catch
					// stores an empty string.
					ViewState["UrlReferrer"] = Request.UrlReferrer.ToString();
				}
				catch 
				{
					ViewState["UrlReferrer"] = "";
				}
				
				_AuthorId = -1;

				// A non-numeric AuthorID makes int.Parse throw, and there is no catch around it.
				if (Request.Params["AuthorID"] != null)
                     _AuthorId = int.Parse(Request.Params["AuthorID"]);

				// Runs only on the first request; on postbacks the labels keep their values
				// through view state.
				if (_AuthorId != -1) GetAuthorData(_AuthorId);

			}
		}

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			// The snap's AppKey is assigned after base initialization.
			snpDescription.AppKey = Consts.C_APP_KEY;
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void GetAuthorData(int AuthorId)
		{
			// Both panels are made visible at the start of each call, so a hide from an earlier
			// call does not persist.
			pnlAuthorsData.Visible = true;
			pnlPhoto.Visible = true;
            
			if (AuthorId == -1) 
			{
				pnlAuthorsData.Visible = false;
				pnlPhoto.Visible = false;
				return;
			}

			ZalneLix_CB_AuthorInfoController authorInfoController = new ZalneLix_CB_AuthorInfoController();
			ZalneLix_CB_AuthorInfoInfo author = authorInfoController.GetItem(AuthorId);

			if (author != null)
			{
				//Fill in the photo
				imPhoto.AlternateText = "This is a photo.";
				if (author.PhotoFilePath.ToString() != string.Empty) 
				{
				    //fill photo path
                    string photoDir;
                    // A non-empty module setting overrides the default photo folder; the URL is
                    // built from the host portal's home directory, not the current portal's.
                    if (Settings[Consts.C_Settings_PhotosDirectory] != null && Settings[Consts.C_Settings_PhotosDirectory].ToString() != string.Empty)
                        photoDir = Settings[Consts.C_Settings_PhotosDirectory].ToString();
                    else
                        photoDir = Consts.C_DefaultPhotosDirectory;

					imPhoto.ImageUrl = Globals.GetHostPortalSettings().HomeDirectory + photoDir + "/" + author.PhotoFilePath;
				}
				else
				{
					//hide photo control
					pnlPhoto.Visible = false;
				}

				lblAuthorValue.Text = author.FirstName + " " + author.LastName;

				//make homepage link
				lblHomePageValue.Text = HtmlUtils.FormatWebsite(author.HomePage);

				// An empty email leaves the label text unchanged.
				if (author.Email != string.Empty) 
				{
				    lblEmailValue.Text = HtmlUtils.FormatEmail(author.Email);
				}

				//fill description
				lblDescriptionValue.Text		= FormatDescription(author.Description);
				// The decoded text goes into Literals, so stored HTML renders as markup; the short
				// bio is then wrapped in a label only when it is visible and non-empty.
				lblShortBio.Text				= FormatDescription(author.ShortBiography);

                //due to webcontrol snap's behavior...
                if (lblShortBio.Visible == true & !string.IsNullOrEmpty(lblShortBio.Text))
                   lblShortBio.Text = string.Format("<label class=\"Normal\">{0}</label>", lblShortBio.Text);
				
			}
			else
			{
				// If the author is not found, only the photo is hidden, and the data panel stays
				// visible with its existing label text.
				pnlPhoto.Visible = false;
			}
		}

		/// <summary>
		///  Replace all instances of escaped quotes, less-than and greater-than 
		///  signs with HTML equivalents. 
		/// </summary>
		/// <param name="inString"></param>
		/// <returns></returns>
		private string FormatDescription (string inString)
		{
			// For example, "&lt;b&gt;Hi&lt;/b&gt;" becomes "<b>Hi</b>"; other entities are left as
			// they are, and null input throws.
			string retStr = "";
			retStr = inString.Replace("&quot;", "\"");
			retStr = retStr.Replace("&lt;", "<");
			retStr = retStr.Replace("&gt;", ">");
			
			return retStr;
		}

		private void btnBack_Click(object sender, System.EventArgs e)
		{
			// NavigateURL with no arguments points to the current tab, and passing true ends the
			// current response.
			Response.Redirect(Globals.NavigateURL(), true);
		}
	}
}
