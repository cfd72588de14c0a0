using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies a visu access group and it's rights
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface IVisuAccessRightInfo
	{
		/// <summary>
		/// The name of the visu group
		/// </summary>
		string GroupName
		{ get; set; }

		/// <summary>
		/// The id of the visu group
		/// </summary>
		int GroupId
		{ get; set; }

		/// <summary>
		/// The access an operator gets
		/// </summary>
		VisuAccessRightType AccessRight
		{ get; set; }
	}
}
