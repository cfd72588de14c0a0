using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core;

namespace PELTELOR.ElreVia.VisualElem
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
