/*
 * Grid running modes; Client is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum GridRunningMode {
		Client, Server, Callback, WebService
	}
}
