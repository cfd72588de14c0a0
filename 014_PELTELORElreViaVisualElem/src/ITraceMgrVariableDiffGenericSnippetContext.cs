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
	public interface ITraceMgrVariableDiffGenericSnippetContext : IDiffGenericSnippetContext
	{
		/// <summary>
		/// Gets the variables to be displayed
		/// </summary>
		/// <returns>variables</returns>
		ITraceMgrVariable[] GetVariables();

		/// <summary>
		/// The variables to be displayed
		/// </summary>
		/// <param name="variables">Variables</param>
		void SetVariables(ITraceMgrVariable[] variables);
	}
}
