using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the chart type per curve.
	/// </summary>
	[ReleasedEnum]
	public enum EXYCurveChartType
	{
		[ReleasedEnumMember]
		CHARTTYPE_LINE = 0,
		[ReleasedEnumMember]
		CHARTTYPE_RELATION = 1,
		[ReleasedEnumMember]
		CHARTTYPE_BAR = 2,
		[ReleasedEnumMember]
		CHARTTYPE_POINT = 3,
		[ReleasedEnumMember]
		CHARTTYPE_REFERENCE = 4
	}
}
