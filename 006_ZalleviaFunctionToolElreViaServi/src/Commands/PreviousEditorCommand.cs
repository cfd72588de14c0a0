using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Represents a command which activates the previous editor in the current workspace.
    /// </summary>
    /// <seealso cref="StandardCommand" />
    internal class PreviousEditorCommand : StandardCommand
    {
        /// <summary>
        /// Constructor <see cref="PreviousEditorCommand"/>
        /// </summary>
        internal PreviousEditorCommand()
            : base(APEnvironment.CommandManager.GetCommand(TypeGuids.Commands.Window.PreviousEditor) as _3S.ElreVia.Core.Commands.IStandardCommand)
        {
        }

        /// <inheritdoc />
        protected override ResultVoid Execute(string[] args, object parameter)
        {
            return InvokeHelper.SafeInvoke(
                () => ElreVia.Singleton.WorkspaceManager.ActiveWorkspace?.PreviousEditor()
            );
        }
    }
}
