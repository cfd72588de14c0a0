using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the possible polygon types
	/// </summary>
	public enum VisuEnumPolygonType
	{
		[ReleasedEnumMember]
		VISU_PT_POLYGON,
		[ReleasedEnumMember]
		VISU_PT_POLYLINE,
		[ReleasedEnumMember]
		VISU_PT_POLYBEZIERS
	}
}
