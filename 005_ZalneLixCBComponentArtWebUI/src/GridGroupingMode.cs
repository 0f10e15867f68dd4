/*
 * Grid grouping modes; ConstantGroups is 0, the default-initialized value.
 */
namespace ZalneLix.CB.ComponentArt.Web.UI
{
	public enum GridGroupingMode {
		ConstantGroups, ConstantRecords, ConstantRows
	}
}
