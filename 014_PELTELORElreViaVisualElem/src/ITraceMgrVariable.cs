using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies a variable
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrVariable
	{
		/// <summary>
		/// The name of the variable
		/// </summary>
		string VariableName
		{ get; set; }

		/// <summary>
		/// The graph color of the variable
		/// </summary>
		int GraphColor
		{ get; set; } 

		/// <summary>
		/// Type of the graph
		/// </summary>
		EGraphType GraphType
		{ get; set; }

		/// <summary>
		/// The maximum warning area
		/// </summary>
		float MaxWarningArea
		{ get; set; }

		/// <summary>
		/// Determines whether the max warning is activated
		/// </summary>
		bool ActivateMaxWarning
		{ get; set; }

		/// <summary>
		/// The maximum color
		/// </summary>
		int MaxColor
		{ get; set; }

		/// <summary>
		/// The minimum warning area
		/// </summary>
		float MinWarningArea
		{ get; set; }

		/// <summary>
		/// Determines whether the min warning is activated
		/// </summary>
		bool ActivateMinWarning
		{ get; set; }

		/// <summary>
		/// The minimum color
		/// </summary>
		int MinColor
		{ get; set; }
	}
}
