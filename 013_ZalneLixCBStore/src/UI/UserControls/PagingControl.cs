// The project's paging control, missing from the source and written from its callers: they set
// PageSize, TotalRecord and CurrentPage (from 1), call DataLoad, read TotalPages, and handle
// Command, whose argument is the page number clicked.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZalneLix.CB.Store.UI.UserControls
{
    public class PagingControl : DotNetNuke.Entities.Modules.PortalModuleBase, IPostBackEventHandler
    {
        public event CommandEventHandler Command;

        public int PageSize { get; set; }
        public int TotalRecord { get; set; }

        public int CurrentPage
        {
            get { return (int)(ViewState["CurrentPage"] ?? 1); }
            set { ViewState["CurrentPage"] = value; }
        }

        public int TotalPages
        {
            get { return (int)(ViewState["TotalPages"] ?? 0); }
        }

        public void DataLoad()
        {
            ViewState["TotalPages"] = PageSize > 0 ? (TotalRecord + PageSize - 1) / PageSize : 0;
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            if (Command != null)
                Command(this, new CommandEventArgs("Page", eventArgument));
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"Pager\">");
            for (int page = 1; page <= TotalPages; page++)
                writer.Write(page == CurrentPage ? "<b>" + page + "</b> "
                    : "<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString()) + "\">" + page + "</a> ");
            writer.Write("</div>");
        }
    }
}
