using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the background type for the x-/y-Axis(BACKTYPE_PLAIN, BACKTYPE_GRADIENT, BACKTYPE_IMAGE, BACKTYPE_TRANSPCOLOR).
	/// </summary>
	[ReleasedEnum]
	public enum EXYAxisBackgroundType
	{
		[ReleasedEnumMember]
		BACKTYPE_PLAIN,
		[ReleasedEnumMember]
		BACKTYPE_GRADIENT,
		[ReleasedEnumMember]
		BACKTYPE_IMAGE,
		[ReleasedEnumMember]
		BACKTYPE_TRANSPCOLOR
	}
}
