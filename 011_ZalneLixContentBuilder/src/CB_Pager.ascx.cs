/*
 * Renders numbered page links into one panel for a list split into pages. The caller sets
 * TotalPages and CurrentPage, both 1-based, and then calls ShowPages. ShowPages shows a window of
 * up to ten page numbers around the current one, plus previous and next arrows. When the first or
 * last page falls outside the window, it adds a link to it, with an ellipsis if pages are skipped.
 * Every link keeps the current path and query string and changes only CsPage.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security;
using System.IO;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Services.Localization;
using DotNetNuke.Common;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.UI.UserControls;
using DotNetNuke.Services.FileSystem;
using DotNetNuke.UI.Skins.Controls;
using ZalneLix.CB.Licensing;

namespace ZalneLix.ContentBuilder
{
    public class CB_Pager : PortalModuleBase
    {
        #region Controls
        protected System.Web.UI.WebControls.Panel Panel;
        /// <summary>
        /// Number of pages; no link points beyond it.
        /// </summary>
        public int TotalPages;
        /// <summary>
        /// 1-based page being shown; it is rendered in bold without a link.
        /// </summary>
        public int CurrentPage;
        #endregion

        #region Event Handlers


        private void Page_Load(System.Object sender, System.EventArgs e)
        {          
        }

        public void ShowPages()
        {
            // Cleared first so that calling ShowPages again does not duplicate the links.
            this.Panel.Controls.Clear();
            // The window starts five pages before the current page and ends four after it.
            // CurrentPage 8 of 30 covers 3 to 12. CurrentPage 2 starts at 1 and is widened to 1 to
            // 10. Near the end the window is only cut, so CurrentPage 30 gives 25 to 30.
            int FromPage = CurrentPage - 5;
            int ToPage = CurrentPage + 4;
            if (FromPage < 1) 
            {
                FromPage = 1;
            }

            if (ToPage - FromPage < 9)
            {
                ToPage = FromPage + 9;
            }

            // Cutting to TotalPages can leave an empty window: with 0 pages and CurrentPage 1 the
            // window runs from 1 to 0 and nothing is drawn.
            if (ToPage > TotalPages)
            {
                ToPage = TotalPages;
            }

            
                  
            String URLPath = Request.Path;

            string prefix = "?"; 
            // Every query pair except CsPage is kept in order. The prefix switches from "?" to "&"
            // after the first pair, so with no other pairs the links end in "?CsPage=n".
            for (int i=0; i< Request.QueryString.Count;i++)
            {
                if (Request.QueryString.GetKey(i) != "CsPage")
                {
                    URLPath += prefix + Request.QueryString.GetKey(i) + "=" + Request.QueryString[i];
                    prefix = "&";
                }
            }

            if (CurrentPage > 1)
            {
                HyperLink link = new HyperLink();
                link.Text = link.Text = "&laquo;";
                link.NavigateUrl = URLPath + prefix + "CsPage=" + (CurrentPage - 1);
                Panel.Controls.Add(link);

                Literal lit = new Literal();
                lit.Text = " ";
                Panel.Controls.Add(lit);
            }

            // When the window does not start at page 1, a link to page 1 is added. It is followed
            // by " ... " if the window starts at 3 or later, or by a space if it starts at 2.
            if (FromPage > 1)
            {
                HyperLink link = new HyperLink();
                link.Text = "1";
                link.NavigateUrl = URLPath + prefix + "CsPage=1";
                Panel.Controls.Add(link);

                Literal lit = new Literal();
                if (FromPage > 2) {
                    lit.Text = " ... ";
                }
                else
                {
                    lit.Text = " ";
                }
                Panel.Controls.Add(lit);
            }

            // Page 8 of 30 renders as «, 1, ..., 3 to 12 with 8 in bold, ..., 30, ». Each number
            // is followed by a space.
            for (int i = FromPage; i <= ToPage; i++)
            {
                if (i != CurrentPage)
                {
                    HyperLink link = new HyperLink();
                    link.Text = i.ToString();
                    link.NavigateUrl = URLPath + prefix + "CsPage=" + i.ToString();
                    Panel.Controls.Add(link);
                }
                else
                {
                    Literal lit = new Literal();
                    lit.Text = "<b>" + i.ToString() + "</b>";
                    Panel.Controls.Add(lit);
                }
                

                Literal lit2 = new Literal();
                lit2.Text = " ";
                Panel.Controls.Add(lit2);
            }

            if (ToPage < TotalPages)
            {

                // The ellipsis appears only when at least one page lies between the window and the
                // last page; a window ending at 29 of 30 goes straight to 30.
                if (ToPage < TotalPages - 1)
                {
                    Literal lit2 = new Literal();
                    lit2.Text = "... ";
                    Panel.Controls.Add(lit2);

                }
                HyperLink link = new HyperLink();
                link.Text = TotalPages.ToString();
                link.NavigateUrl = URLPath + prefix + "CsPage=" + TotalPages.ToString();
                Panel.Controls.Add(link);
            }

            if (CurrentPage < TotalPages)
            {
                Literal lit = new Literal();
                lit.Text = " ";
                Panel.Controls.Add(lit);

                HyperLink link = new HyperLink();
                link.Text = "&raquo;";
                link.NavigateUrl = URLPath + prefix + "CsPage=" + (CurrentPage + 1);
                Panel.Controls.Add(link);
            }
        }



        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {            
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #endregion

     }
    
}
