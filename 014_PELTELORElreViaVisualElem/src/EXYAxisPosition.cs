using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the physical position of an x- or y-axis in a XYGraph typically. Usually OnZero.
	/// </summary>
	[ReleasedEnum]
	public enum EXYAxisPosition {TOP, BOTTOM, LEFT, RIGHT, ONZERO, NONE};
}
