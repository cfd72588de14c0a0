using PELTELOR.ElreVia.Core.Components;


namespace PELTELOR.ElreVia.VisualElem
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
