/*
 * Client target levels; Auto is 0, so unset fields read Auto.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum ClientTargetLevel {
		Auto, Downlevel, Uplevel, Accessible
	}
}
