using System;
using _3S.ElreVia.Core.Components;


namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// This is the interface of the XY Chart "Curve" Object. It delivers access to the properies of one curve of an XY Chart. 
	/// </summary>
	[ReleasedInterface]
	public interface IXYChartPropertiesCurve
	{
		string CurveName { get; set; }
		string AxisToUse { get; set;}
		EXYCurveChartType ChartType { get; set; }
		
		// Line
		bool ChartUseLineColor { get; set; }
		INamedStyleColor ChartLineStyleColor { get; set; }
		EXYCurveLineType ChartLineLineType { get; set; }
		byte ChartLineLineWidth { get; set; }
		EPenStyle ChartLineLineStyle { get; set; }
		EXYPointType ChartLinePointType { get; set; }
		
		// Bar
		EXYChartBarType ChartBarType { get; set; }
		INamedStyleColor ChartBarStyleColorMain { get; set; }
		INamedStyleColor ChartBarStyleColorAlt { get; set; }
		INamedStyleColor ChartBarStyleColorBorder { get; set; }

		// Data
		int Priority { get; set; }
		int HeapSize { get; set; }
		
		// Data X
		string DataXVariablePath { get; set; }
		string DataXVariable { get; set; }
		string DataXVariableBaseType { get; set; }
		string DataXVariableElement { get; set; }
		int ArrayDimX { get; set; }
		int LowerBorderX1 { get; set; }
		int UpperBorderX1 { get; set; }
		int LowerBorderX2 { get; set; }
		int UpperBorderX2 { get; set; }
		
		// Data Y
		string DataYVariablePath { get; set; }
		string DataYVariable { get; set; }
		string DataYVariableBaseType { get; set; }
		string DataYVariableElement { get; set; }
		int ArrayDimY { get; set; }
		int LowerBorderY1 { get; set; }
		int UpperBorderY1 { get; set; }
		int LowerBorderY2 { get; set; }
		int UpperBorderY2 { get; set; }

		//Value Variable
		string ValueVariable { get; set; }
		string CurveVariable { get; set; }
		
		//Reference Curve
		INamedStyleColor ReferenceCurveColor{ get; set; }
		string ReferenceCurveToUse{ get; set; }

		//This property has to be set in CommandsForPropertyView only
		//Setting it in the CommandsForModifiyPoint disables and enables the pasting and inserting commands
		//because of the negotiation the PropertyView makes.
		int NodeIndex { get; set; }
		bool IsErrorPresent();
		IXYChartPropertiesCurve CloneInterface();
	}


	[ReleasedInterface]
	public interface IXYChartPropertiesCurve2 : IXYChartPropertiesCurve
	{
		// Data X
		IXYChartPropertiesArrayDesc[] ArrayDescDataXVariable{ get; set; }
		
		// Data Y
		IXYChartPropertiesArrayDesc[] ArrayDescDataYVariable{ get; set; }

		string DataIxMinValue{ get; set; }
		EXYVariableAttrib DataIxMinValueAttrib{ get; set; }

		string DataIxMaxValue{ get; set; }
		EXYVariableAttrib DataIxMaxValueAttrib{ get; set; }

		//Curve Area Filling
		EXYCurveFillingType ChartAreaFillingType{ get; set; }
		bool ChartAreaUseFillColor{ get; set; }
		INamedStyleColor ChartAreaFillStyleColor{ get; set; }
		int ChartAreaFillAlphaColor{ get; set; }
		IXYGradientViewEx ChartAreaFillGradient{ get; set; }
	}
}
