namespace _3S.ElreVia.VisualElem
{
	using _3S.ElreVia.LanguageModelUtilities;
	using _3S.ElreVia.Refactoring;

	/// <summary>
	/// Interface for InputActions that support Refactoring
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionSupportsRefactoring
	{
		/// <summary>
		/// This method will be called when refactoring shall rename an variable
		/// </summary>
		/// <param name="renameOperation">Information about the rename operation</param>
		/// <param name="node">Node that is being refactored</param>
		/// <returns>success</returns>
		bool Rename(IRefactoringRenameOperation renameOperation, ICrossReferenceNode node);
	}
}
