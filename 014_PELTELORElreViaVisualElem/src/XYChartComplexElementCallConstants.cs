using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Contains constant values for XY Chart ComplexElementCall.
	/// </summary>
	/// <remarks>Constants currently include:<br/> 
	/// - <see cref="INITIALIZE"/><br/> 
	/// - <see cref="CURVES_DATA"/>.</remarks>
	[ReleasedClass]
	public static class XYChartComplexElementCallConstants
	{
		/// <summary>
		/// Instructs the callee to initialize the passed XY Chart element.
		/// </summary>
		public const int INITIALIZE = 0;

		/// <summary>
		/// Perform a request for curves data.
		/// The callee is supposed to fill curve values in the passed XY Chart.
		/// </summary>
		public const int CURVES_DATA = 1;
	}
}
