using PELTELOR.ElreVia.Core.Components;


namespace PELTELOR.ElreVia.VisualElem
{
	public enum SelectionType
	{
		[ReleasedEnumMember]
		RECT_SELECTION,
		[ReleasedEnumMember]
		POLYGON_SELECTION
	};
}
