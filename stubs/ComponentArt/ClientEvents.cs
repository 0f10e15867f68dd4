// Stand-in for the ComponentArt Web.UI client-event types (ClientEvent, ClientEvents and its
// converter), which are outside code that can't be had. It keeps the handler names set on it;
// no client script library is rebuilt.
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	/// <summary>A client-side handler, named by the script function it calls.</summary>
	public class ClientEvent
	{
		public ClientEvent() { }

		public ClientEvent(string eventHandler) { EventHandler = eventHandler; }

		public string EventHandler { get; set; }

		public override string ToString() { return EventHandler ?? string.Empty; }
	}

	/// <summary>Base of the controls' event sets: each handler is kept under its name.</summary>
	public abstract class ClientEvents
	{
		private readonly Dictionary<string, ClientEvent> _events = new Dictionary<string, ClientEvent>();

		protected ClientEvent GetValue(string name)
		{
			ClientEvent value;
			return _events.TryGetValue(name, out value) ? value : null;
		}

		protected void SetValue(string name, ClientEvent value)
		{
			if (value == null)
				_events.Remove(name);
			else
				_events[name] = value;
		}
	}

	/// <summary>Shows an events set as text (its handler names) and makes none from text.</summary>
	public class ClientEventsConverter : ExpandableObjectConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
		{
			if (destinationType == typeof(string))
				return string.Empty;
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
