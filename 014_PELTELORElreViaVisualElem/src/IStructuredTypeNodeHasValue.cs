using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// This interface is used for structured node members that define a value.
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface IStructuredTypeNodeHasValue
	{
		/// <summary>
		/// The value is provided as the member's default value. It may be null or empty.
		/// </summary>
		object Value
		{ get;}
	}
}
