/*
 * Exposes four client-side callback events as properties, each read and written through the
 * inherited GetValue and SetValue under a key string equal to the property's own name.
 * PersistenceMode.InnerProperty persists each one in page markup as a nested element.
 */
using System.ComponentModel;
using System.Web.UI;

namespace ZalneLix.CB.ComponentArt.Web.UI
{
	[TypeConverter(typeof(ClientEventsConverter))]
	public class CallBackClientEvents : ClientEvents {
		#region Properties
		[DefaultValue(null)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[NotifyParentProperty(true)]
		public ClientEvent BeforeCallback {
			// The getter and setter must use the same key string so that a value stored by the
			// setter is the one the getter asks for.
			get { return GetValue("BeforeCallback"); }
			set { SetValue("BeforeCallback", value); }
		}
		
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DefaultValue(null)]
		[NotifyParentProperty(true)]
		public ClientEvent CallbackComplete {
			get { return GetValue("CallbackComplete"); }
			set { SetValue("CallbackComplete", value); }
		}
		
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DefaultValue(null)]
		public ClientEvent CallbackError {
			get { return GetValue("CallbackError"); }
			set { SetValue("CallbackError", value); }
		}
		
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DefaultValue(null)]
		[NotifyParentProperty(true)]
		public ClientEvent Load {
			get { return GetValue("Load"); }
			set { SetValue("Load", value); }
		}
		#endregion
	}
}
