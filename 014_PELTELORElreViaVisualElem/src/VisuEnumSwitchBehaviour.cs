using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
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
