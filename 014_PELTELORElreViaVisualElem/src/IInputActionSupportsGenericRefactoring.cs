namespace _3S.ElreVia.VisualElem
{
	using System;
	using _3S.ElreVia.LanguageModelUtilities;
	using _3S.ElreVia.Refactoring;

	/// <summary>
	/// The implementor will take part in refactoring
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionSupportsGenericRefactoring
	{
		/// <summary>
		/// Tell InputAction implementor to refactor
		/// </summary>
		/// <param name="refactoringHelper3">Interface for calculation of source positions</param>
		/// <param name="refactoringEvent">RefactoringEvent in case user previewed refactoring</param>
		/// <param name="crossReferences">new crossReferences in case user previewed refactoring, there may still be changes not listed here because the implementor would rename several times</param>
		/// <param name="objectGuid">The guidId of the object to refactor, the VisuElem guidId to refactor</param>
		/// <param name="node">The node to refactor</param>
		/// <returns>successful</returns>
		bool Refactor(IRefactoringHelper3 refactoringHelper3, RefactoringExecutionPerformerEventArgs refactoringEvent, ICrossRefCollection crossReferences, Guid objectGuid, ICrossReferenceNode node);
	}
}
