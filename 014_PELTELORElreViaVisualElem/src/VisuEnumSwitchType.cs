/*
 * Names the switch variants, with implicit values 0 to 4 in declaration order.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the switch type.
	/// </summary>
	public enum VisuEnumSwitchType
	{
		[ReleasedEnumMember]
		DipSwitch,
		[ReleasedEnumMember]
		PowerSwitch,
		[ReleasedEnumMember]
		PushSwitch,
		[ReleasedEnumMember]
		PushSwitchLed,
		[ReleasedEnumMember]
		RockerSwitch
	}
}
