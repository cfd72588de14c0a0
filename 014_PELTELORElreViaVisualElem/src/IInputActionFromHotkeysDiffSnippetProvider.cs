namespace _3S.ElreVia.VisualElem
{
	using _3S.ElreVia.ProjectCompare;

	
	/// <summary>
	/// An interface that must be impleted by input action factories that display the STHotkey Diff Snippets
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]		
	public interface IInputActionFromHotkeysDiffSnippetProvider: _3S.ElreVia.ProjectCompare.IDiffGenericSnippetProvider
	{
		void Initialize(object hotkeysProvider);
	}	
}
