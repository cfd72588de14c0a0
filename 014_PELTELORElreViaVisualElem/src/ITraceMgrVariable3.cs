using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies a variable
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrVariable3 : ITraceMgrVariable2
	{
		/// <summary>
		/// The name of the visibility variable
		/// </summary>
		string VisibilityVariableName
		{ get; set; }
	}
}
