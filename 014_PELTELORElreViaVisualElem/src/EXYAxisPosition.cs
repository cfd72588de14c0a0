using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the physical position of an x- or y-axis in a XYGraph typically. Usually OnZero.
	/// </summary>
	[ReleasedEnum]
	public enum EXYAxisPosition {TOP, BOTTOM, LEFT, RIGHT, ONZERO, NONE};
}
