using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies a variable
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrVariable7 : ITraceMgrVariable6
	{
		/// <summary>
		/// Gets or sets the ECurveType setting of the variable's graph.
		/// </summary>
		ECurveType CurveType
		{ get; set; }
		/// <summary>
		/// Gets or sets the kind of fill operation set for the variable's graphs filled areas. 
		/// </summary>
		EFillingType CurveAreaFillingType
		{ get; set; }

		/// <summary>
		/// Gets or sets the visualization style color to use for the variable's graphs filled areas fill color.
		/// </summary>
		INamedStyleColor CurveAreaFillStyleColor
		{ get; set; }

		/// <summary>
		/// Gets or sets the variable's graph's alpha color value as an integer.
		/// </summary>
		int CurveAreaFillAlphaColor
		{ get; set; }

		/// <summary>
		/// Gets or sets whether or not to the variable's graphs filled areas should ignore the alpha color.
		/// </summary>
		bool CurveAreaUseFillColor
		{ get; set; }
		/// <summary>
		/// Gets or sets the gradient parameters for the fill type
		/// </summary>
		IXYGradientViewEx CurveAreaFillGradient
		{ get; set; }
	}
}
