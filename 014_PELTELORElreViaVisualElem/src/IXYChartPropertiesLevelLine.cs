/*
 * Describes one level line: its value, pen, colour and label, with an error check and a copy
 * method.
 */
using _3S.ElreVia.Core.Components;


namespace _3S.ElreVia.VisualElem
{
	[ReleasedInterface]
	public interface IXYChartPropertiesLevelLine
	{
		bool LineUseValue { get; set; }
		double LineValue { get; set; }
		EPenStyle LineStyle { get; set; }
		byte LineWidth { get; set; }
		bool LineUseColor { get; set; }
		INamedStyleColor StyleColor { get; set; }
		string LabelID{ get; set; }
		int LabelRotation{ get; set; }
		XYChart.IXYNamedFontDescription LabelFont{ get; set; }
		/// <summary>
		/// Left, Center or Right along the line, stored as 0, 1 or 2.
		/// </summary>
		EXYLvLLabelPosition LabelPosition{ get; set; }
		bool IsErrorPresent();
		IXYChartPropertiesLevelLine CloneInterface();
	}
}
