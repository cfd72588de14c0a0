// Stands in for the ElreVia IDE's API (_3S.ElreVia.Refactoring): types that the API parts name.
using System;

namespace _3S.ElreVia.Refactoring
{
	public interface IRefactoringHelper3
	{
	}

	public interface IRefactoringRenameOperation
	{
	}

	public class RefactoringExecutionPerformerEventArgs : EventArgs
	{
	}
}
