using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Entities.Modules;

namespace ZalneLix.CB.Store.UI.UserControls
{
	/// <summary>
	/// Page numbers for a list: one link per page, the current page as plain text. A click raises
	/// PageChanged with the 1-based page number as the command argument. The numbers are kept in
	/// view state, so the links are there again on postback.
	/// </summary>
	public class PagingControl : PortalModuleBase
	{
		public event CommandEventHandler PageChanged;

		public int PageSize
		{
			get { return (int)(ViewState["PageSize"] ?? 0); }
			set { ViewState["PageSize"] = value; }
		}

		public int TotalRecord
		{
			get { return (int)(ViewState["TotalRecord"] ?? 0); }
			set { ViewState["TotalRecord"] = value; }
		}

		public int CurrentPage
		{
			get { return (int)(ViewState["CurrentPage"] ?? 1); }
			set { ViewState["CurrentPage"] = value; }
		}

		public int TotalPages
		{
			get { return PageSize > 0 ? (TotalRecord + PageSize - 1) / PageSize : 0; }
		}

		/// <summary>Builds the links for the current numbers.</summary>
		public void DataLoad()
		{
			ChildControlsCreated = false;
			EnsureChildControls();
		}

		protected override void CreateChildControls()
		{
			Controls.Clear();
			for (int page = 1; page <= TotalPages; page++)
			{
				if (page == CurrentPage)
				{
					Controls.Add(new LiteralControl(" <strong>" + page + "</strong> "));
					continue;
				}
				LinkButton link = new LinkButton { ID = "page" + page, Text = page.ToString(), CommandArgument = page.ToString() };
				link.Command += (sender, e) => { if (PageChanged != null) PageChanged(this, e); };
				Controls.Add(new LiteralControl(" "));
				Controls.Add(link);
			}
		}
	}
}
