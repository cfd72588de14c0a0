/*
 * Pen line styles from solid to dash-dot-dot take values 0 to 4, and hollow is 5.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	public enum VisuEnumPenStyle
	{
		[ReleasedEnumMember]
		PS_SOLID,
		[ReleasedEnumMember]
		PS_DASH,
		[ReleasedEnumMember]
		PS_DOT,
		[ReleasedEnumMember]
		PS_DASHDOT,
		[ReleasedEnumMember]
		PS_DASHDOTDOT,
		[ReleasedEnumMember]
		PS_HOLLOW
	}
}
