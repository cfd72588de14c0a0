namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Presents an interface to get all information about a context for which the diff engine creates STHotkey InputActions
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputActionFromHotkeysDiffSnippetContext : _3S.ElreVia.ProjectCompare.IDiffGenericSnippetContext
	{
		long HotkeyId
		{
			get;
		}
	}	
}
