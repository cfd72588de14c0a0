/*
 * Extends the visual element diff snippet context with a read-only parent element identifier.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputActionFromVisualElemDiffSnippetContext2 : IInputActionFromVisualElemDiffSnippetContext, _3S.ElreVia.ProjectCompare.IDiffGenericSnippetContext
	{
		int ParentElementId
		{
			get;
		}
	}
}
