using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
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
