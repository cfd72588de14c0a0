/*
 * Describes one chart axis: its name, position, range and autoscaling, background, label and level
 * lines, with an error check and a copy method. The second interface adds range bounds that can
 * come from constants or variables.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	using XYChart;

	[ReleasedInterface]
	public interface IXYChartPropertiesAxis
	{
		string AxisName { get; set; }
		EXYAxisPosition AxisPosition{ get; set; }
		double MinValue { get; set; }
		double MaxValue { get; set; }
		bool Autoscale { get; set; }
		INamedStyleColor AxisColor { get; set; }

		// Background
		EXYAxisBackgroundType BackgroundType { get; set; }
		INamedStyleColor BackgroundStyleColor { get; set; }
		int BackgroundAlphaColor { get; set; }
		IXYGradientViewEx BackgroundGradient { get; set; }
		string VariableAxis { get; set; }
		int Options { get; set; }
		string BackgroundImageID { get; set; }
		bool BackgroundUseImageTranspColor{ get; set; }
		INamedStyleColor BackgroundImageTranspColor { get; set; }
		EXYBackgroundImageStyle BackgroundImageStyle { get; set; }

		// Label
		string LabelID { get; set; }
		bool LabelUseColor { get; set; }
		INamedStyleColor LabelColor { get; set; }
		int LabelRotation { get; set; }
		IXYNamedFontDescription LabelFont { get; set; }

		/// <summary>
		/// An axis can carry several level lines, and GetLevelLineProperties fetches one of them by
		/// its index num.
		/// </summary>
		IXYChartPropertiesLevelLine[] LevelLines { get; set; }
		IXYChartPropertiesLevelLine GetLevelLineProperties(int num);

		//This property has to be set in CommandsForPropertyView only
		//Setting it in the CommandsForModifiyPoint disables and enables the pasting and inserting commands
		//because of the negotiation the PropertyView makes.
		int NodeIndex{ get; set; }
		/// <summary>
		/// Reports whether any of this axis's settings is in error.
		/// </summary>
		bool IsErrorPresent();
		/// <summary>
		/// Returns an object of the same axis interface, matching the CloneInterface methods on
		/// curves, level lines and packets.
		/// </summary>
		IXYChartPropertiesAxis CloneInterface();
	}


	/// <summary>
	/// Gives each bound a string plus an EXYVariableAttrib that says whether the string is a
	/// constant or a variable.
	/// </summary>
	[ReleasedInterface]
	public interface IXYChartPropertiesAxis2 : IXYChartPropertiesAxis
	{
		string MinValueVar{ get; set; }
		/// <summary>
		/// VARATTRIB_CONSTANT (0) or VARATTRIB_VARIABLE (1) tells how MinValueVar is read.
		/// </summary>
		EXYVariableAttrib MinValueVarAttrib{ get; set; }
		string MaxValueVar{ get; set; }
		EXYVariableAttrib MaxValueVarAttrib{ get; set; }
	}
}
