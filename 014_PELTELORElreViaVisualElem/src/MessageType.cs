/*
 * Lists mouse messages: a down, move and up set, an R-prefixed set of the same three, and
 * double-click. Values run 0 to 6.
 */
using _3S.ElreVia.Core.Components;


namespace _3S.ElreVia.VisualElem
{
	public enum MessageType
	{
		[ReleasedEnumMember]
		MOUSEDOWN,
		[ReleasedEnumMember]
		MOUSEMOVE,
		[ReleasedEnumMember]
		MOUSEUP,
		[ReleasedEnumMember]
		RMOUSEDOWN,
		[ReleasedEnumMember]
		RMOUSEMOVE,
		[ReleasedEnumMember]
		RMOUSEUP,
		[ReleasedEnumMember]
		MOUSEDBLCLK
	};
}
