/*
 * Shows a set of articles in one of four rotator controls, chosen by module settings. On every
 * load, FillRotator fetches the articles for this module and hides all four rotators. It then
 * binds and shows only the one named by ROTATION_TYPE. On first load, the saved width and height
 * are copied to all four rotators. The protected helpers format single values for display: an
 * article link, a date, a description and a control-relative URL. The date and description helpers
 * read the module settings to decide whether to blank their field.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DotNetNuke;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Host;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.UI.Skins;
using DotNetNuke.UI.Skins.Controls;

using ZalneLix.ContentBuilder;

namespace ZalneLix.ContentBuilder
{
    public class CB_TickerView : PortalModuleBase
    {
        /// <summary>
        /// The four rotators get the same data table and the same size, and at most one of them is
        /// made visible per request.
        /// </summary>
        protected ZalneLix.CB.ComponentArt.Web.UI.Rotator rtrWithTickers;
        protected ZalneLix.CB.ComponentArt.Web.UI.Rotator rtrSimpleRotator;
        protected ZalneLix.CB.ComponentArt.Web.UI.Rotator rtrHorizontalHeadlinesRotator;
        protected ZalneLix.CB.ComponentArt.Web.UI.Rotator rtrVerticalHeadlinesRotator;
        protected ZalneLix.CB.ComponentArt.Web.UI.Ticker TitleTicker;
        protected ZalneLix.CB.ComponentArt.Web.UI.Ticker CategoriesTicker;
        protected ZalneLix.CB.ComponentArt.Web.UI.Ticker DateTicker;

        #region private methods
        private void Page_Load(System.Object sender, System.EventArgs e)
        {			
			// This runs before the postback check, so the articles are queried and rebound on
			// postbacks as well as on first load.
			FillRotator();			
			
			if (!Page.IsPostBack)
			{
	
				
				// One width value is copied to all four rotators, so switching rotation type keeps
				// the size; for example, TICKER_WIDTH "300" sets each Width to 300.
				if (Settings["TICKER_WIDTH"] != null)
				{
					// Convert.ToInt32 throws a FormatException if the stored text is not a whole
					// number.
					rtrWithTickers.Width = Convert.ToInt32(Settings["TICKER_WIDTH"].ToString());
					rtrSimpleRotator.Width = rtrWithTickers.Width;
					rtrHorizontalHeadlinesRotator.Width = rtrWithTickers.Width;
					rtrVerticalHeadlinesRotator.Width = rtrWithTickers.Width;
					
				}
				if (Settings["TICKER_HEIGHT"] != null)
				{
					rtrWithTickers.Height = Convert.ToInt32(Settings["TICKER_HEIGHT"].ToString());
					rtrSimpleRotator.Height = rtrWithTickers.Height;
					rtrHorizontalHeadlinesRotator.Height = rtrWithTickers.Height;
					rtrVerticalHeadlinesRotator.Height = rtrWithTickers.Height;
					
				}
					
			}
		}
        #endregion

        #region protected subs
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            // Adds a menu action, open only to admins, that links to the TickerViewOptions edit
            // control.
            this.Actions.Add(GetNextActionID(), "Module Options", "", "", "", EditUrl("TickerViewOptions"), false, DotNetNuke.Security.SecurityAccessLevel.Admin, true, false);
            base.OnInit(e);
            rtrWithTickers.AppKey = Consts.C_APP_KEY;
			rtrSimpleRotator.AppKey = Consts.C_APP_KEY;
			rtrHorizontalHeadlinesRotator.AppKey = Consts.C_APP_KEY;
			rtrVerticalHeadlinesRotator.AppKey = Consts.C_APP_KEY;
            
			
            
        }

        private void InitializeComponent()
        {
            this.Load +=new System.EventHandler(Page_Load);
        }

        private void FillRotator()
        {
        	// These defaults apply when the settings are absent: 10 articles of kind "LatestX".
        	int NumberOfArts=10;
			string TypeOfArts = "LatestX";

			if (Settings["TICKER_NUMBER_OF_ARTS"]!=null)
        	{
        		NumberOfArts = System.Convert.ToInt32 (Settings["TICKER_NUMBER_OF_ARTS"].ToString());
        	}

			if (Settings["TICKER_TYPE_OF_DISPLAY"]!=null)
            {
				TypeOfArts	=  Settings["TICKER_TYPE_OF_DISPLAY"].ToString();            	
            }

			DataTable Ds;            		
			// The provider takes the count, the kind and this ModuleId; its reader becomes a
			// DataTable so the same table can be handed to whichever rotator is bound.
			Ds = Globals.ConvertDataReaderToDataTable(DataProvider.Instance().ZalneLix_CB_Articles_Ticker_GetX(NumberOfArts,TypeOfArts,ModuleId));		
			

			
			
			// All rotators are hidden first, so at most one is shown; a ROTATION_TYPE value that
			// matches no case falls to default and leaves all of them hidden.
			rtrWithTickers.Visible = false;
			rtrSimpleRotator.Visible=false;
			rtrHorizontalHeadlinesRotator.Visible=false;
			rtrVerticalHeadlinesRotator.Visible=false;

			if (Settings["ROTATION_TYPE"] != null)
			{
				switch (Settings["ROTATION_TYPE"].ToString())
				{
					// The case strings must match exactly what the options page saves, for example
					// "TICKER_RT_SIMPLEROTATOR".
					case "TICKER_RT_ROTATOR_WIT_TICKERS":
						rtrWithTickers.DataSource = Ds;
						rtrWithTickers.Visible=true;						
						rtrWithTickers.DataBind();
						break;
					
					case "TICKER_RT_VERTICALHEADLINESROTATOR":
						rtrVerticalHeadlinesRotator.DataSource = Ds;
						rtrVerticalHeadlinesRotator.Visible=true;						
						rtrVerticalHeadlinesRotator.DataBind();
						break;
					
					case "TICKER_RT_HORIZONTALHEADLINESROTATOR":
						rtrHorizontalHeadlinesRotator.DataSource = Ds;
						rtrHorizontalHeadlinesRotator.Visible=true;						
						rtrHorizontalHeadlinesRotator.DataBind();
						break;
					case "TICKER_RT_SIMPLEROTATOR":
						rtrSimpleRotator.DataSource = Ds;
						rtrSimpleRotator.Visible=true;						
						rtrSimpleRotator.DataBind();
						break;
					default:
						break;
				}
				
			}
			else
			{
				// With no saved rotation type the simple rotator is shown and bound, as in the
				// switch branches.
				rtrSimpleRotator.DataSource = Ds;
				rtrSimpleRotator.Visible=true;						
				rtrSimpleRotator.DataBind();
			}

			
			
		}

		/// <summary>
		/// Builds a link to an article: it parses artId, asks the data provider for the article's
		/// TabID, then targets the first module in this portal with definition
		/// "ZalneLix.CB.ListView". It returns "" when no tab is found or no such module exists.
		/// </summary>
		protected string  ArticlesLink (string artId)
		{
			string baseUrl="";
			int TabId=-1;
			int ArticleId=-1;

			if (artId != string.Empty )
    		{
    			// A non-numeric artId leaves ArticleId at -1, and that value is still passed to
    			// the tab lookup.
    			try
				{
    				ArticleId = Convert.ToInt32(artId.ToString());    			
    			}
    			catch
    			{    				
    			}
    		}			

    		SqlDataReader dr =(SqlDataReader)DataProvider.Instance().ZalneLix_CB_Admin_FullView_GetTabId (ArticleId);						
    		
    		DataTable Ds;            	
		
			Ds = Globals.ConvertDataReaderToDataTable(dr);
			// With no row, or with a DBNull TabID, TabId stays -1 and no URL is built.
			if ((Ds.Rows.Count>0)&&(Ds.Rows[0]["TabID"]!=System.DBNull.Value))
			{
				TabId=Convert.ToInt32(Ds.Rows[0]["TabID"]);
			}

			if (TabId != -1)
			{
				ModuleController objModuleController = new ModuleController();							
				ModuleInfo objModule=null;							
			
				ArrayList CBModuleList = objModuleController.GetModulesByDefinition(PortalId,"ZalneLix.CB.ListView");
				// Only the first module in the list is used.
				foreach (ModuleInfo CBMod in CBModuleList)
				{
					objModule=CBMod;
					break;
				}
				if (objModule == null)
				{ return baseUrl;	}

				// With friendly URLs, keys and values go as separate parameters; otherwise each
				// pair is one "key=value" string. For artId "42" this gives ArticleID=42, plus
				// Consts.C_CB_MODULE_ID mapped to the list module's ModuleID.
				if (Host.UseFriendlyUrls)
				{
					baseUrl=baseUrl+Globals.NavigateURL(TabId,"","ArticleID",artId,Consts.C_CB_MODULE_ID,objModule.ModuleID.ToString());
				}
    			else
				{
					baseUrl= baseUrl+Globals.NavigateURL (TabId,"","ArticleID="+artId,Consts.C_CB_MODULE_ID+"="+objModule.ModuleID.ToString());
				}						
			}

			return baseUrl;					
		}

		/// <summary>
		/// Convert.ToDateTime runs before the settings are checked, so unparsable text throws even
		/// when the date is hidden. The short date is returned unless TICKER_SHOW_DATE holds false;
		/// a missing setting means the date is shown.
		/// </summary>
		protected string ReturnShortCreatedDate (string dt)
		{
			string ret;
        	ret = Convert.ToDateTime(dt).ToShortDateString();			
			
        	if (Settings["TICKER_SHOW_DATE"] != null)
				{
					if (Convert.ToBoolean (Settings["TICKER_SHOW_DATE"].ToString()) == true) return ret;
					else return string.Empty;
				}
        		else return ret;			
		}

		private string Decode (string strHtml)
		{
			return base.Server.HtmlDecode(strHtml);
		}

		/// <summary>
		/// Formats the text with Utils.FormatText, HTML-decodes the result, and returns "" when
		/// TICKER_SHOW_DESCRIPTION is false; a missing setting means the description is shown.
		/// </summary>
		protected string ReturnDescription (string description)
		{
			string ret = Decode(Utils.FormatText(description));
			

        	if (Settings["TICKER_SHOW_DESCRIPTION"] != null)
				{
					if (Convert.ToBoolean (Settings["TICKER_SHOW_DESCRIPTION"].ToString()) == true) return ret;
					else return string.Empty;
				}
        	else return ret;			
		}
					
		/// <summary>
		/// No separator is inserted, so "img.gif" becomes ControlPath immediately followed by
		/// "img.gif".
		/// </summary>
		protected string ReturnUrlLink(string inStr)
		{											
			return ControlPath + inStr;
		}

        #endregion
    }
}
