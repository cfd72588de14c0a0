using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// New methods for the style color selection control
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface IStyleColorSelectionControl2 : IStyleColorSelectionControl
	{
		/// <summary>
		/// Gets or sets the tooltip of the button
		/// </summary>
		string ToolTip
		{ get; set; }
	}
}
