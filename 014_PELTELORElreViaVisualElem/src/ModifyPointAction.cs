using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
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
