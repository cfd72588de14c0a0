using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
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
