using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the line type for chart lines per curve
	/// </summary>
	[ReleasedEnum]
	public enum EXYCurveLineType
	{
		[ReleasedEnumMember]
		LINETYPE_NORMAL,
		[ReleasedEnumMember]
		LINETYPE_STEP_1,
		[ReleasedEnumMember]
		LINETYPE_STEP_2,
		[ReleasedEnumMember]
		LINETYPE_SPLINE
	}
}
