using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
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
