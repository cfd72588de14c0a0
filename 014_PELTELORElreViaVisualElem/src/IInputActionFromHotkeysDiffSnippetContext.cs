namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Presents an interface to get all information about a context for which the diff engine creates STHotkey InputActions
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputActionFromHotkeysDiffSnippetContext : PELTELOR.ElreVia.ProjectCompare.IDiffGenericSnippetContext
	{
		long HotkeyId
		{
			get;
		}
	}	
}
