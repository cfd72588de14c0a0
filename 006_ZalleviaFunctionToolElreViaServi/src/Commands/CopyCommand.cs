/*
 * An EditCommand bound to the platform's Edit.Copy command GUID.
 */
namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    internal class CopyCommand : EditCommand
    {
        internal CopyCommand() : base(TypeGuids.Commands.Edit.Copy)
        {
        }
    }
}
