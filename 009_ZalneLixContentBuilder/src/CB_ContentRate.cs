/*
 * Shows a five-level rating histogram for an article and lets each browser vote once per article,
 * tracked by a cookie. LoadRating reads five vote counts through DataProvider, scales each bar
 * image against the largest count, and prints the average and total. RateClick sets the cookie,
 * stores the vote and calls LoadRating again. LoadRating reads the article from the request for
 * its data but builds the cookie name from ViewState, which only the ArticleID setter writes, so
 * that property must be set before LoadRating runs.
 */
namespace ZalneLix.ContentBuilder
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DotNetNuke.Entities.Modules;
	using DotNetNuke.Common;

	public class CB_ContentRate : DotNetNuke.Entities.Modules.PortalModuleBase
	{
		/// <summary>
		/// Maximum bar height; every bar gets 2 extra pixels, so a zero count still shows as a thin
		/// bar.
		/// </summary>
		const int BarHeight = 50;

		protected System.Web.UI.WebControls.Image Rate1;
		protected System.Web.UI.WebControls.Image Rate2;
		protected System.Web.UI.WebControls.Image Rate3;
		protected System.Web.UI.WebControls.Image Rate4;
		protected System.Web.UI.WebControls.Image Rate5;
		protected System.Web.UI.WebControls.Label lblRating;
		protected System.Web.UI.WebControls.Label lblRatingNo;
		protected System.Web.UI.WebControls.Label lblRate1;
		protected System.Web.UI.WebControls.Label lblRate2;
		protected System.Web.UI.WebControls.Label lblRate3;
		protected System.Web.UI.WebControls.Label lblRate4;
		protected System.Web.UI.WebControls.Label lblRate5;
		protected System.Web.UI.WebControls.LinkButton btnRate1;
		protected System.Web.UI.WebControls.LinkButton btnRate2;
		protected System.Web.UI.WebControls.LinkButton btnRate3;
		protected System.Web.UI.WebControls.LinkButton btnRate4;
		protected System.Web.UI.WebControls.LinkButton btnRate5;

		private int _articleID;
		private bool _allowRating;
		private bool _canVote;

		///<summary>
		///	ID of the content item for rating
		///</summary>
		public int ArticleID
		{
			get{return _articleID;}
			set
			{
				_articleID = value;
				// Kept in ViewState so LoadRating can rebuild the cookie name on postbacks.
				this.ViewState["ArticleID"] = _articleID.ToString();
			}
		}

		///<summary>
		///	Specifies whether the content should be rated at all
		///</summary>
		public bool AllowRating
		{
			get{return _allowRating;}
			set{_allowRating = value;}
		}

		///<summary>
		///	Specifies whether the user can vote
		///	This will take affect only in case if
		///	Module setting for ratings allows ratings
		///	Otherwise property supplied with falue does not take aaffect
		///</summary>
		public bool CanVote
		{
			// True only when both rating and voting are allowed; LoadRating's assignments change
			// only _canVote.
			get{return _allowRating && _canVote;}
			set{_canVote = value;}
		}
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// Image URLs are assigned only on the first load, and postbacks rely on view
				// state.
				Rate1.ImageUrl		= RategifURL();
				Rate2.ImageUrl		= RategifURL();
				Rate3.ImageUrl		= RategifURL();
				Rate4.ImageUrl		= RategifURL();
				Rate5.ImageUrl		= RategifURL();	
			}
		}

		///<summary>
		///	Loads the rating statistics
		///</summary>
		public void LoadRating()
		{
			try
			{
				DataProvider dp = DataProvider.Instance();
				// The article comes from the request here, not from ArticleID; when the parameter
				// is missing, Convert.ToInt32(null) yields 0.
				string val = Request["ArticleID"];

				SqlDataReader result = dp.ContentsSelectRating(Convert.ToInt32(val));
				if (result.Read())
				{
					float maxVal = 0;
					float numVal = 0; 
					float avgVal = 0;
					// Columns 0 to 4 are counts for ratings 1 to 5; for counts 1,0,0,2,3 the loop
					// yields max 3, total 6 and weighted sum 1+8+15=24, so the average is 4.00.
					for (int i = 0; i < 5; i++)
					{
						maxVal = result.GetInt32(i) > maxVal ? result.GetInt32(i) : maxVal;
						numVal += result.GetInt32(i);
						avgVal += ((float)result.GetInt32(i)) * ((float)i+1);
					}
					
					// Guards the divisions, because maxVal and numVal are both zero when nobody
					// has voted.
					if (numVal > 0)
					{
						// For count 2 with max 3, the height is 2/3*50+2 = 35.33, rounded to 35
						// pixels.
						Rate1.Height		= Convert.ToInt32(((float)result.GetInt32(0) / maxVal) * BarHeight + 2);
						Rate2.Height		= Convert.ToInt32(((float)result.GetInt32(1) / maxVal) * BarHeight + 2);
						Rate3.Height		= Convert.ToInt32(((float)result.GetInt32(2) / maxVal) * BarHeight + 2);
						Rate4.Height		= Convert.ToInt32(((float)result.GetInt32(3) / maxVal) * BarHeight + 2);
						Rate5.Height		= Convert.ToInt32(((float)result.GetInt32(4) / maxVal) * BarHeight + 2);
						Rate1.AlternateText	= result.GetInt32(0).ToString();
						Rate2.AlternateText	= result.GetInt32(1).ToString();
						Rate3.AlternateText	= result.GetInt32(2).ToString();
						Rate4.AlternateText	= result.GetInt32(3).ToString();
						Rate5.AlternateText	= result.GetInt32(4).ToString();

						// "N" formats with the current culture's number format, which defaults to
						// two decimals.
						lblRating.Text = (avgVal / numVal).ToString("N");
						lblRatingNo.Text = Convert.ToInt32(numVal).ToString();
					}
					else
					{
						lblRating.Text = "Not rated yet";
						lblRatingNo.Text = "0";
					}
				}
				else
				{
					lblRating.Text = "Not rated yet";
					lblRatingNo.Text = "0";
				}

				result.Close();
				
				// The cookie is named "RATING" plus the id; if ViewState has no ArticleID,
				// int.Parse throws and the catch hides the control.
				if (Request.Cookies["RATING" + int.Parse(ViewState["ArticleID"].ToString())] != null) 
				{
					CanVote = false;
				}
				else
				{
					CanVote = true;
				}

				// Any exception in this block, including a failed query, skips to the catch, which
				// hides the whole control.
				Visible = true;
				DataBind();
			}
			catch
			{
				//failed to load
				Visible = false;
			}
		}
		
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		///	<summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		///	</summary>
		private void InitializeComponent()
		{    
			//registreer events
			btnRate1.Command +=new CommandEventHandler(this.RateClick);
			btnRate2.Command +=new CommandEventHandler(this.RateClick);
			btnRate3.Command +=new CommandEventHandler(this.RateClick);
			btnRate4.Command +=new CommandEventHandler(this.RateClick);
			btnRate5.Command +=new CommandEventHandler(this.RateClick);
			this.Load +=new System.EventHandler(this.Page_Load);
		}

		private void RateClick(object sender, CommandEventArgs e)
		{
			string val = Request["ArticleID"];
		
			// A vote counts only when the request names an article and this browser has no cookie
			// for it; the cookie lasts two months, after which the browser can vote again.
			if (val != "" && val != null && Request.Cookies["RATING" + val] == null) 
			{
				HttpCookie rateCookie = new HttpCookie("RATING" + val, "1"); 
				rateCookie.Expires = System.DateTime.Now.AddMonths(2);
				Response.Cookies.Add(rateCookie);  
				
				DataProvider dp = DataProvider.Instance();
				// Each button's CommandArgument must hold its rating value as integer text.
				dp.ContentsSetRating(int.Parse(val), int.Parse(e.CommandArgument.ToString()));
				LoadRating();
			}
		}

		protected string RategifURL()
		{
			// The bar image is resolved relative to this control's folder.
			return ControlPath + "images/ratebar.gif";
		}
	}
}
