/*
 * Lists point edits: move, delete, insert, and a move coming from undo.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	public enum ModifyPointAction
	{
		[ReleasedEnumMember]
		MOVE,
		[ReleasedEnumMember]
		DELETE,
		[ReleasedEnumMember]
		INSERT,
		[ReleasedEnumMember]
		MOVE_FROM_UNDO
	};
}
