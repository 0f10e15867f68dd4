// Stand-in for the ComponentArt Web.UI ColorPicker, which is outside code that can't be had. It
// renders a browser colour input; attributes set in markup (such as onchange) go on the input.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public class ColorPicker : WebControl
	{
		public string AppKey { get; set; }

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Input; } }

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "color");
			base.AddAttributesToRender(writer);
		}
	}
}
