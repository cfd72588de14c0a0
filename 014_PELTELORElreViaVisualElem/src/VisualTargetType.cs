using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	public enum VisualTargetType
	{
		[ReleasedEnumMember]
		ElreVia,
		[ReleasedEnumMember]
		Target
	}
}
