/*
 * Two target kinds: ElreVia as 0 and Target as 1.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	public enum VisualTargetType
	{
		[ReleasedEnumMember]
		ElreVia,
		[ReleasedEnumMember]
		Target
	}
}
