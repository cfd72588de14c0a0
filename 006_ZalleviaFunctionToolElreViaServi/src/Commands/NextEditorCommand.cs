using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Represents a command which activates the next editor in the current workspace.
    /// </summary>
    /// <seealso cref="StandardCommand" />
    internal class NextEditorCommand : StandardCommand
    {
        /// <summary>
        /// Constructor <see cref="NextEditorCommand"/>
        /// </summary>
        internal NextEditorCommand()
            : base(APEnvironment.CommandManager.GetCommand(TypeGuids.Commands.Window.NextEditor) as _3S.ElreVia.Core.Commands.IStandardCommand)
        {
        }

        /// <inheritdoc />
        protected override ResultVoid Execute(string[] args, object parameter)
        {
            return InvokeHelper.SafeInvoke(
                () => ElreVia.Singleton.WorkspaceManager.ActiveWorkspace?.NextEditor()
            );
        }
    }
}
