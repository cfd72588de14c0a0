/*
 * Default is 0x00, and ElementSpecific sets the lowest bit, 0x01.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	public enum VisualElemTargetContraintFlags : uint
	{
		[ReleasedEnumMember]
		Default = 0x00,
		[ReleasedEnumMember]
		ElementSpecific = 0x01,
	}
}
