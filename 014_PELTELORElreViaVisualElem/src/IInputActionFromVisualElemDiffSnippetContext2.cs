namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputActionFromVisualElemDiffSnippetContext2 : IInputActionFromVisualElemDiffSnippetContext, PELTELOR.ElreVia.ProjectCompare.IDiffGenericSnippetContext
	{
		int ParentElementId
		{
			get;
		}
	}
}
