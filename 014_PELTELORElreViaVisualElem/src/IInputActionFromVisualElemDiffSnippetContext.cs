namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Presents an interface to get all information about a context for which the diff engine creates VisualElement InputActions
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]

	public interface IInputActionFromVisualElemDiffSnippetContext : _3S.ElreVia.ProjectCompare.IDiffGenericSnippetContext
	{
		int ElementId
		{
			get;
		}
		
		int EventNr
		{
			get;
		}
		
		int ActionNr
		{
			get;
		}
	}
}
