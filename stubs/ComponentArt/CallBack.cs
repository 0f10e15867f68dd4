// Stand-in for the ComponentArt Web.UI CallBack and CallBackEventArgs, which are outside code that
// can't be had. It renders its child controls in a div and runs on ASP.NET's own client callbacks
// (ICallbackEventHandler, so Page.IsCallback is true during one): the page script calls
// <ClientObjectId>.callback(parameter), the Callback event gets the parameter and a writer, and
// what the handler writes replaces the div's content. No client script library is rebuilt.
using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	[ParseChildren(false)]
	[PersistChildren(true)]
	public class CallBack : WebControl, ICallbackEventHandler
	{
		public delegate void CallbackEventHandler(object sender, CallBackEventArgs e);

		private string _parameter;
		private string _callbackReference;

		public event CallbackEventHandler Callback;

		public string AppKey { get; set; }

		/// <summary>Name of the page script object whose callback(parameter) function starts a callback.</summary>
		public string ClientObjectId { get { return ClientID; } }

		/// <summary>True while the current request is a callback to this control.</summary>
		public bool IsCallback
		{
			get { return Page != null && Page.IsCallback && Page.Request.Params["__CALLBACKID"] == UniqueID; }
		}

		protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

		void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument)
		{
			_parameter = eventArgument ?? string.Empty;
		}

		string ICallbackEventHandler.GetCallbackResult()
		{
			using (StringWriter text = new StringWriter())
			{
				HtmlTextWriter writer = new HtmlTextWriter(text);
				if (Callback != null)
					Callback(this, new CallBackEventArgs(_parameter ?? string.Empty, writer));
				writer.Flush();
				return text.ToString();
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			_callbackReference = Page.ClientScript.GetCallbackEventReference(this, "parameter",
				"function (result) { document.getElementById('" + ClientID + "').innerHTML = result; }", "null", true);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			base.Render(writer);
			if (_callbackReference == null)
				return;
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
			writer.RenderBeginTag(HtmlTextWriterTag.Script);
			writer.Write("var " + ClientObjectId + " = { callback: function (parameter) { " + _callbackReference + "; } };");
			writer.RenderEndTag();
		}
	}

	public class CallBackEventArgs : EventArgs
	{
		public CallBackEventArgs(string parameter, HtmlTextWriter output)
		{
			Parameter = parameter;
			Output = output;
		}

		/// <summary>What the page script passed; handlers may strip their command prefix from it.</summary>
		public string Parameter { get; set; }

		/// <summary>Where the handler writes the markup that replaces the CallBack's content.</summary>
		public HtmlTextWriter Output { get; private set; }
	}
}
