using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the switch behaviour: toggle or tap.
	/// </summary>
	public enum VisuEnumSwitchBehaviour
	{
		[ReleasedEnumMember]
		TOGGLE,
		[ReleasedEnumMember]
		TAP
	}
}
