using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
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
