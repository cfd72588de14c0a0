using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Interface for the creation and the modification of a tap element
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITapCreator : IComplexInputCreator
	{
		/// <summary>
		/// Variable which should be assigned
		/// </summary>
		string Variable
		{ get; set; }

		/// <summary>
		/// Assign FALSE explicitely
		/// </summary>
		bool TapFalse
		{ get; set; }

		/// <summary>
		/// Assign TRUE on ENTER
		/// </summary>
		bool TapOnEnterIfCaptured
		{ get; set; }
	}
}
