using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the orientation of a rotary switch.
	/// </summary>
	public enum VisuEnumRotarySwitchOrientation
	{
		[ReleasedEnumMember]
		At_Top,
		[ReleasedEnumMember]
		At_Side
	}
}
