using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	public enum VisuEnumBrushStyle
	{
		[ReleasedEnumMember]
		BS_SOLID,
		[ReleasedEnumMember]
		BS_HOLLOW
	}
}
