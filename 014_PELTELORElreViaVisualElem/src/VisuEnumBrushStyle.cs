/*
 * Brush fill choice: solid (0) or hollow (1).
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	public enum VisuEnumBrushStyle
	{
		[ReleasedEnumMember]
		BS_SOLID,
		[ReleasedEnumMember]
		BS_HOLLOW
	}
}
