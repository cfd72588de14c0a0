using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	///  Contains constant error values for XY Chart ComplexElementCall.
	///  Indicates whether the callee method has processed the operation successfully.
	/// </summary>
	[ReleasedClass]
	public static class XYChartComplexElementCallErrors
	{
		/// <summary>
		/// The call was successful.
		/// </summary>
		public const int NOERROR = 0;

		/// <summary>
		/// Invalid call. Passed ElemCallParameter values are not correct.
		/// </summary>
		public const int INVALID_CALL = 1;

		/// <summary>
		/// Invalid curve name. There is no curve with such name on the element.
		/// </summary>
		public const int INVALID_CURVE = 2;

		/// <summary>
		/// Invalid array position value.
		/// </summary>
		public const int INVALID_ARRAY_POS = 3;

		/// <summary>
		/// Invalid coding.
		/// </summary>
		public const int INVALID_CODING = 4;
	}
}
