using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	public enum VisualElemTargetContraintFlags : uint
	{
		[ReleasedEnumMember]
		Default = 0x00,
		[ReleasedEnumMember]
		ElementSpecific = 0x01,
	}
}
