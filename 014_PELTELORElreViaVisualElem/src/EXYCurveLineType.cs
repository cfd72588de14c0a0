using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core;

namespace PELTELOR.ElreVia.VisualElem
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
