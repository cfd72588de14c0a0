using _3S.ElreVia.Core.Components;
using _3S.ElreVia.ProjectCompare;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// A Diff Generic Snippet context that displays the content of an array of trace variables.
	/// </summary>
	/// <remarks>
	/// When change this class, then check whether applying the CRC aspects is necessary
	/// </remarks>
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrVariableDiffGenericSnippetContext2 : ITraceMgrVariableDiffGenericSnippetContext
	{
		/// <summary>
		/// ElemID, containing the variables
		/// </summary>
		int ElemID
		{ get; set; }
	}
}
