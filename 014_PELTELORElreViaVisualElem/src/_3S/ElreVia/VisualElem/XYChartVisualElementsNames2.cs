/*
 * Holds one public string constant for the XY chart visual element.
 */
namespace _3S.ElreVia.VisualElem
{
	using _3S.ElreVia.Core.Components;

	[ReleasedClass]
	public static class XYChartVisualElementsNames2
	{
		public const string FB_NAME = "VisuFbElemXYChart";
	}
}
