namespace PELTELOR.ElreVia.VisualElem
{
	using PELTELOR.ElreVia.ProjectCompare;

	
	/// <summary>
	/// An interface that must be impleted by input action factories that display the STHotkey Diff Snippets
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute]		
	public interface IInputActionFromHotkeysDiffSnippetProvider: PELTELOR.ElreVia.ProjectCompare.IDiffGenericSnippetProvider
	{
		void Initialize(object hotkeysProvider);
	}	
}
