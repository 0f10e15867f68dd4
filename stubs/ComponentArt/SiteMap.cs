// Stand-in for the ComponentArt Web.UI SiteMap and SiteMapNode, which are outside code that can't
// be had. It keeps its nodes in view state and renders them as nested lists of links.
using System.Collections.ObjectModel;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>
	/// Renders the nodes as nested lists of links, one list per level that has nodes, and keeps the
	/// whole node tree in view state as nested object arrays of text, URL, tooltip and children,
	/// rebuilt in full on load.
	/// </summary>
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class SiteMap : WebControl
	{
		private readonly SiteMapNodeCollection _nodes = new SiteMapNodeCollection();

		public string AppKey { get; set; }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public SiteMapNodeCollection Nodes { get { return _nodes; } }

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		protected override object SaveViewState()
		{
			return new object[] { base.SaveViewState(), _nodes.Select(n => n.SaveState()).ToArray() };
		}

		protected override void LoadViewState(object savedState)
		{
			object[] state = (object[])savedState;
			base.LoadViewState(state[0]);
			_nodes.Clear();
			foreach (object node in (object[])state[1])
				_nodes.Add(SiteMapNode.LoadState(node));
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			RenderNodes(_nodes, writer);
		}

		private void RenderNodes(SiteMapNodeCollection nodes, HtmlTextWriter writer)
		{
			if (nodes.Count == 0)
				return;
			writer.RenderBeginTag(HtmlTextWriterTag.Ul);
			foreach (SiteMapNode node in nodes)
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Li);
				if (!string.IsNullOrEmpty(node.NavigateUrl))
					writer.AddAttribute(HtmlTextWriterAttribute.Href, ResolveClientUrl(node.NavigateUrl));
				if (!string.IsNullOrEmpty(node.ToolTip))
					writer.AddAttribute(HtmlTextWriterAttribute.Title, node.ToolTip);
				writer.RenderBeginTag(HtmlTextWriterTag.A);
				writer.WriteEncodedText(node.Text ?? string.Empty);
				writer.RenderEndTag();
				RenderNodes(node.Nodes, writer);
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
		}
	}

	public class SiteMapNode
	{
		private readonly SiteMapNodeCollection _nodes = new SiteMapNodeCollection();

		public string Text { get; set; }

		public string NavigateUrl { get; set; }

		public string ToolTip { get; set; }

		public SiteMapNodeCollection Nodes { get { return _nodes; } }

		internal object SaveState()
		{
			return new object[] { Text, NavigateUrl, ToolTip, _nodes.Select(n => n.SaveState()).ToArray() };
		}

		internal static SiteMapNode LoadState(object state)
		{
			object[] s = (object[])state;
			SiteMapNode node = new SiteMapNode { Text = (string)s[0], NavigateUrl = (string)s[1], ToolTip = (string)s[2] };
			foreach (object child in (object[])s[3])
				node.Nodes.Add(LoadState(child));
			return node;
		}
	}

	public class SiteMapNodeCollection : Collection<SiteMapNode> { }
}
