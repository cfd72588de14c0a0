/*
 * Chooses rectangle (0) or polygon (1) selection.
 */
using _3S.ElreVia.Core.Components;


namespace _3S.ElreVia.VisualElem
{
	public enum SelectionType
	{
		[ReleasedEnumMember]
		RECT_SELECTION,
		[ReleasedEnumMember]
		POLYGON_SELECTION
	};
}
