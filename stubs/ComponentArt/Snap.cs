// Stand-in for the ComponentArt Web.UI Snap, which is outside code that can't be had. It is a
// collapsible panel: its Header and Content templates are instantiated when it initialises (so
// FindControl and the page's fields reach their controls) and render as an HTML <details> box,
// open unless IsCollapsed. No client script library is rebuilt.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class Snap : WebControl, INamingContainer
	{
		private readonly PlaceHolder _header = new PlaceHolder();
		private readonly PlaceHolder _content = new PlaceHolder();

		public string AppKey { get; set; }

		public bool IsCollapsed
		{
			get { return ViewState["IsCollapsed"] != null && (bool)ViewState["IsCollapsed"]; }
			set { ViewState["IsCollapsed"] = value; }
		}

		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateInstance(TemplateInstance.Single)]
		public ITemplate Header { get; set; }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateInstance(TemplateInstance.Single)]
		public ITemplate Content { get; set; }

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		protected override void OnInit(EventArgs e)
		{
			EnsureChildControls();
			base.OnInit(e);
		}

		protected override void CreateChildControls()
		{
			Controls.Clear();
			if (Header != null)
				Header.InstantiateIn(_header);
			if (Content != null)
				Content.InstantiateIn(_content);
			Controls.Add(_header);
			Controls.Add(_content);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			if (!IsCollapsed)
				writer.AddAttribute("open", "open");
			writer.RenderBeginTag("details");
			writer.RenderBeginTag("summary");
			_header.RenderControl(writer);
			writer.RenderEndTag();
			_content.RenderControl(writer);
			writer.RenderEndTag();
		}
	}
}
