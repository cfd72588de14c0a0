/*
 * An edit command bound to the Undo type GUID.
 */
namespace Zallevia.FunctionTool.ElreViaService.Commands
{
	internal class UndoCommand : EditCommand
	{
		internal UndoCommand()
			: base(TypeGuids.Commands.Edit.Undo)
		{
		}
	}
}
