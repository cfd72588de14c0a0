/*
 * Each side has its own bit, so sides combine: Top | Left gives 0x3.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	public enum PaintOffsetDirection : uint
	{
		[ReleasedEnumMember]
		None=0x0,
		[ReleasedEnumMember]
		Top=0x1,
		[ReleasedEnumMember]
		Left=0x2,
		[ReleasedEnumMember]
		Right=0x4,
		[ReleasedEnumMember]
		Bottom=0x8
	}
}
