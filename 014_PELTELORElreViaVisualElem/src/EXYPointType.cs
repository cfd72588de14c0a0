/*
 * Selects the marker drawn at a curve's points. Values are implicit and follow declaration order,
 * so inserting a member would renumber those after it.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the type of the points of a curve
	/// </summary>
	[ReleasedEnum]
	public enum EXYPointType
	{
		/// <summary>
		/// Value 0, the member for no marker.
		/// </summary>
		[ReleasedEnumMember]
		POINTTYPE_NONE,
		[ReleasedEnumMember]
		POINTTYPE_RECT,
		[ReleasedEnumMember]
		POINTTYPE_TWOCIRCLES,
		[ReleasedEnumMember]
		POINTTYPE_SMALL_RECT,
		[ReleasedEnumMember]
		POINTTYPE_RECT_ROTATED,
		[ReleasedEnumMember]
		POINTTYPE_SMALL_RECT_ROTATED,
		[ReleasedEnumMember]
		POINTTYPE_CIRCLE,
		[ReleasedEnumMember]
		POINTTYPE_SMALL_CIRCLE,
		/// <summary>
		/// Value 8, the last member.
		/// </summary>
		[ReleasedEnumMember]
		POINTTYPE_GRAPH_DIAMOND
	}
}
