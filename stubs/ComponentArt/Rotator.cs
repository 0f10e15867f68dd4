// Stand-in for the ComponentArt Web.UI Rotator and Ticker, which are outside code that can't be
// had. The Rotator binds its DataSource to its SlideTemplate (one slide per row, kept on postback
// like a Repeater's items) and shows all slides one after another in a div; the Ticker shows its
// Text. Nothing rotates or scrolls: no client script library is rebuilt.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class Rotator : WebControl, INamingContainer
	{
		private Repeater _slides;

		public string AppKey { get; set; }

		public object DataSource { get; set; }

		/// <summary>One slide; Container.DataItem is its data row.</summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateContainer(typeof(RepeaterItem))]
		public ITemplate SlideTemplate { get; set; }

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		protected override void OnInit(EventArgs e)
		{
			EnsureChildControls();
			base.OnInit(e);
		}

		protected override void CreateChildControls()
		{
			Controls.Clear();
			_slides = new Repeater { ID = "slides", ItemTemplate = SlideTemplate };
			Controls.Add(_slides);
		}

		public override void DataBind()
		{
			EnsureChildControls();
			OnDataBinding(EventArgs.Empty);
			_slides.DataSource = DataSource;
			_slides.DataBind();
		}
	}

	public class Ticker : WebControl
	{
		public string Text
		{
			get { return (string)ViewState["Text"] ?? string.Empty; }
			set { ViewState["Text"] = value; }
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.Write(Text);
		}
	}
}
