using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Any element that implements this interface can be queried to obtain a list of variables in the trend that
	/// should be displayed in specific positions of the trend.
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITrendVariableDisplayInfo
	{
		/// <summary>
		/// Gets or sets the variable name.
		/// </summary>
		string VariableName
		{ get; set; }
		/// <summary>
		/// Gets or sets the visibility value.
		/// </summary>
		string VisibilityValue
		{ get; set; }
	}
}
