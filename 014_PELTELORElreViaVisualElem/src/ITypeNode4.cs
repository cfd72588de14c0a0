using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// New interface to identify control name, combined classes, resource text
	/// Provides new property for member type attributes.
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITypeNode4 : ITypeNode3
	{
		/// <summary>
		/// With the identifier, it can found the control id, combine classes, resource text id
		/// </summary>
		string ElementId
		{ get; }
	}
}
