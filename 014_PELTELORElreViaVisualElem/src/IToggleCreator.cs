using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Interface for the creation and the modification of a toggle input element
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface IToggleCreator : IComplexInputCreator
	{
		/// <summary>
		/// Variable which should be assigned
		/// </summary>
		string Variable
		{ get; set; }
		/// <summary>
		/// Assign TRUE on up (on click)
		/// </summary>
		bool ToggleOnUpIfCaptured
		{ get; set; }
	}
}
