namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Presents an interface to get all information about a context for which the diff engine creates VisualElement InputActions
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute]

	public interface IInputActionFromVisualElemDiffSnippetContext : PELTELOR.ElreVia.ProjectCompare.IDiffGenericSnippetContext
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
