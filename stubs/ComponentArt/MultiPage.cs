// Stand-in for the ComponentArt Web.UI MultiPage and PageView, which are outside code that can't
// be had. The MultiPage renders every PageView (its child controls) as a div and hides all but the
// selected one; the selected index travels in a hidden field, so it holds on postback even with
// view state off. A linked TabStrip switches it in the browser.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	[ParseChildren(false)]
	[PersistChildren(true)]
	public class MultiPage : WebControl, IPostBackDataHandler
	{
		private int _selectedIndex;

		public MultiPage()
		{
			PageViews = new PageViewCollection(this);
		}

		public string AppKey { get; set; }

		public PageViewCollection PageViews { get; private set; }

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		/// <summary>Name of the hidden field that holds the selected index (also its element id).</summary>
		internal string SelectedFieldId { get { return ClientID + "_sel"; } }

		/// <summary>Shows the PageView with this ID; an unknown ID changes nothing.</summary>
		public void SelectPageById(string id)
		{
			for (int i = 0; i < PageViews.Count; i++)
				if (PageViews[i].ID == id)
					_selectedIndex = i;
		}

		internal bool IsSelected(PageView pageView)
		{
			return PageViews.IndexOf(pageView) == _selectedIndex;
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			int index;
			if (int.TryParse(postCollection[postDataKey], out index))
				_selectedIndex = index;
			return false;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent() { }

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			writer.AddAttribute(HtmlTextWriterAttribute.Id, SelectedFieldId);
			writer.AddAttribute(HtmlTextWriterAttribute.Value, _selectedIndex.ToString());
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
			base.RenderContents(writer);
		}
	}

	/// <summary>The PageViews of a MultiPage: its child controls that are PageViews.</summary>
	public class PageViewCollection : IEnumerable<PageView>
	{
		private readonly MultiPage _owner;

		internal PageViewCollection(MultiPage owner) { _owner = owner; }

		private List<PageView> Items { get { return _owner.Controls.OfType<PageView>().ToList(); } }

		public int Count { get { return Items.Count; } }

		public PageView this[int index] { get { return Items[index]; } }

		public void Add(PageView pageView)
		{
			_owner.Controls.Add(pageView);
		}

		public int IndexOf(PageView pageView)
		{
			return Items.IndexOf(pageView);
		}

		public IEnumerator<PageView> GetEnumerator() { return Items.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>One page of a MultiPage: a div around its child controls, hidden unless selected.</summary>
	[ParseChildren(false)]
	[PersistChildren(true)]
	public class PageView : WebControl
	{
		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			base.AddAttributesToRender(writer);
			MultiPage owner = Parent as MultiPage;
			if (owner != null)
			{
				writer.AddAttribute("data-pageview", owner.ClientID);
				if (!owner.IsSelected(this))
					writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			}
		}
	}
}
