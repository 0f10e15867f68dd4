// Stand-in for the ComponentArt Web.UI TabStrip, TabStripTab and ItemLook, which are outside code
// that can't be had. It renders its tabs as a list of links styled by the looks' CssClass; the
// selected index travels in a hidden field (so it holds on postback even with view state off),
// and a click selects the tab and the PageView at the same index of the MultiPage named by
// MultiPageId, in the browser, through one small script function.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>
	/// Renders a hidden field with the selected index, then the tabs as a list of links classed by
	/// the default or default-selected look, stacked when the orientation is vertical. On postback
	/// LoadPostData reads that field back. A click runs the registered script, which writes the
	/// index into the field and swaps each link's class. When the MultiPage is found, the script
	/// also sets the MultiPage's own hidden field and shows only the page div at the same index.
	/// </summary>
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class TabStrip : WebControl, IPostBackDataHandler
	{
		private const string SelectScript =
			"function ZalneLixSelectTab(link, fieldId, index, multiPageId) {\n" +
			"\tdocument.getElementById(fieldId).value = index;\n" +
			"\tvar links = link.parentNode.parentNode.getElementsByTagName('a');\n" +
			"\tfor (var i = 0; i < links.length; i++) links[i].className = links[i].getAttribute(i == index ? 'data-selected' : 'data-normal');\n" +
			"\tvar page = 0, multiPage = document.getElementById(multiPageId);\n" +
			"\tif (!multiPage) return false;\n" +
			"\tdocument.getElementById(multiPageId + '_sel').value = index;\n" +
			"\tfor (var n = multiPage.firstChild; n; n = n.nextSibling)\n" +
			"\t\tif (n.nodeType == 1 && n.getAttribute('data-pageview') == multiPageId) n.style.display = (page++ == index) ? '' : 'none';\n" +
			"\treturn false;\n" +
			"}\n";

		private readonly TabStripTabCollection _tabs = new TabStripTabCollection();
		private readonly ItemLookCollection _itemLooks = new ItemLookCollection();
		private int _selectedIndex;

		public string AppKey { get; set; }

		/// <summary>ID of the MultiPage (in the same naming container) whose pages follow the tabs by index.</summary>
		public string MultiPageId { get; set; }

		public TabStripOrientation Orientation { get; set; }

		public TabOrientation TabOrientation { get; set; }

		public string ImagesBaseUrl { get; set; }

		public string TopGroupCssClass { get; set; }

		public Unit TopGroupTabSpacing { get; set; }

		public string DefaultGroupCssClass { get; set; }

		public Unit DefaultGroupTabSpacing { get; set; }

		public string DefaultItemLookId { get; set; }

		public string DefaultSelectedItemLookId { get; set; }

		public string DefaultChildSelectedItemLookId { get; set; }

		public string ScrollUpLookId { get; set; }

		public string ScrollDownLookId { get; set; }

		public string ScrollLeftLookId { get; set; }

		public string ScrollRightLookId { get; set; }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public TabStripTabCollection Tabs { get { return _tabs; } }

		[PersistenceMode(PersistenceMode.InnerProperty)]
		public ItemLookCollection ItemLooks { get { return _itemLooks; } }

		/// <summary>The selected tab; null (as from FindItemById with an unknown ID) selects none.</summary>
		[Browsable(false)]
		public TabStripTab SelectedTab
		{
			// LoadPostData stores any integer it parses, so an out-of-range index, such as -1 or
			// one past the last tab, gives null here.
			get { return _selectedIndex >= 0 && _selectedIndex < _tabs.Count ? _tabs[_selectedIndex] : null; }
			set { _selectedIndex = value != null ? _tabs.IndexOf(value) : -1; }
		}

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		public TabStripTab FindItemById(string id)
		{
			return _tabs.FirstOrDefault(t => t.ID != null && t.ID == id);
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			int index;
			if (int.TryParse(postCollection[postDataKey], out index))
				_selectedIndex = index;
			return false;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent() { }

		protected override void OnPreRender(System.EventArgs e)
		{
			base.OnPreRender(e);
			Page.ClientScript.RegisterClientScriptBlock(typeof(TabStrip), "select", SelectScript, true);
		}

		private string LookCssClass(string lookId)
		{
			ItemLook look = _itemLooks.FirstOrDefault(l => l.LookId == lookId);
			return look != null ? look.CssClass ?? string.Empty : string.Empty;
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			string fieldId = ClientID + "_sel";
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			writer.AddAttribute(HtmlTextWriterAttribute.Id, fieldId);
			writer.AddAttribute(HtmlTextWriterAttribute.Value, _selectedIndex.ToString());
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			Control multiPage = string.IsNullOrEmpty(MultiPageId) || NamingContainer == null ? null : NamingContainer.FindControl(MultiPageId);
			string multiPageId = multiPage != null ? multiPage.ClientID : string.Empty;
			string normal = LookCssClass(DefaultItemLookId);
			string selected = LookCssClass(DefaultSelectedItemLookId);
			bool vertical = Orientation == TabStripOrientation.VerticalLeftToRight || Orientation == TabStripOrientation.VerticalRightToLeft;

			writer.AddAttribute(HtmlTextWriterAttribute.Class, TopGroupCssClass ?? DefaultGroupCssClass ?? string.Empty);
			writer.RenderBeginTag(HtmlTextWriterTag.Ul);
			for (int i = 0; i < _tabs.Count; i++)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, vertical ? "block" : "inline-block");
				writer.RenderBeginTag(HtmlTextWriterTag.Li);
				if (!string.IsNullOrEmpty(_tabs[i].ID))
					writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_" + _tabs[i].ID);
				writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
				writer.AddAttribute(HtmlTextWriterAttribute.Class, i == _selectedIndex ? selected : normal);
				writer.AddAttribute("data-normal", normal);
				writer.AddAttribute("data-selected", selected);
				writer.AddAttribute(HtmlTextWriterAttribute.Onclick, "return ZalneLixSelectTab(this, '" + fieldId + "', " + i + ", '" + multiPageId + "');");
				writer.RenderBeginTag(HtmlTextWriterTag.A);
				writer.Write(_tabs[i].Text);
				writer.RenderEndTag();
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
		}
	}

	/// <summary>One tab; the sub-group settings are kept as set (the stand-in has no sub-groups).</summary>
	public class TabStripTab
	{
		public string ID { get; set; }

		public string Text { get; set; }

		public string SubGroupCssClass { get; set; }

		public Unit SubGroupTabSpacing { get; set; }

		public Unit SubGroupSeparatorWidth { get; set; }

		public Unit SubGroupSeparatorHeight { get; set; }

		public Unit SubGroupFirstSeparatorWidth { get; set; }

		public Unit SubGroupFirstSeparatorHeight { get; set; }

		public Unit SubGroupLastSeparatorWidth { get; set; }

		public Unit SubGroupLastSeparatorHeight { get; set; }

		public string DefaultSubGroupCssClass { get; set; }

		public Unit DefaultSubGroupTabSpacing { get; set; }

		public Unit DefaultSubGroupSeparatorWidth { get; set; }

		public Unit DefaultSubGroupSeparatorHeight { get; set; }

		public Unit DefaultSubGroupFirstSeparatorWidth { get; set; }

		public Unit DefaultSubGroupFirstSeparatorHeight { get; set; }

		public Unit DefaultSubGroupLastSeparatorWidth { get; set; }

		public Unit DefaultSubGroupLastSeparatorHeight { get; set; }
	}

	public class TabStripTabCollection : Collection<TabStripTab> { }

	/// <summary>A named look for tabs: its CssClass styles the tabs that use it.</summary>
	public class ItemLook
	{
		public string LookId { get; set; }

		public string CssClass { get; set; }

		public string HoverCssClass { get; set; }

		public Unit LabelPaddingTop { get; set; }

		public Unit LabelPaddingRight { get; set; }

		public Unit LabelPaddingBottom { get; set; }

		public Unit LabelPaddingLeft { get; set; }
	}

	public class ItemLookCollection : Collection<ItemLook> { }
}
