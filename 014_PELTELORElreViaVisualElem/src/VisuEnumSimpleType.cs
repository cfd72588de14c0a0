using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the simple element type: VISU_ST_RECTANGLE, VISU_ST_ROUNDRECT, VISU_ST_CIRCLE
	/// </summary>
	public enum VisuEnumSimpleType
	{
		[ReleasedEnumMember]
		VISU_ST_RECTANGLE,
		[ReleasedEnumMember]
		VISU_ST_ROUNDRECT,
		[ReleasedEnumMember]
		VISU_ST_CIRCLE
	}
}
