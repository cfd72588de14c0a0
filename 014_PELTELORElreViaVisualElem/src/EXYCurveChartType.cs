/*
 * Names how a single curve is drawn, with explicit values 0 to 4.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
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
		/// <summary>
		/// Goes with the curve's ReferenceCurveColor and ReferenceCurveToUse settings.
		/// </summary>
		[ReleasedEnumMember]
		CHARTTYPE_REFERENCE = 4
	}
}
