/*
 * Moves keyboard focus to the pane before the focused one in the active view, wrapping from the
 * first pane to the last; Execute does this itself inside InvokeHelper.SafeInvoke instead of
 * calling the base Execute.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Represents a command which activates the previous pane in the current workspace.
    /// </summary>
    /// <seealso cref="StandardCommand" />
    internal class PreviousPaneCommand : StandardCommand
    {
        /// <summary>
        /// Constructor <see cref="PreviousPaneCommand"/>
        /// </summary>
        internal PreviousPaneCommand()
            : base(APEnvironment.CommandManager.GetCommand(TypeGuids.Commands.Window.PreviousPane) as _3S.ElreVia.Core.Commands.IStandardCommand)
        {
        }

        /// <inheritdoc />
        protected override ResultVoid Execute(string[] args, object parameter)
        {
            return InvokeHelper.SafeInvoke(
                () =>
                {
                    // A null anywhere in this chain, or an empty pane array, makes the command do
                    // nothing.
                    var panes = ElreVia.Singleton.WorkspaceManager.ActiveWorkspace?.ActiveView?.InnerView?.Panes;
                    if (panes == null || panes.Length == 0)
                        return;
                    // If no pane contains focus, the loop ends without moving focus.
                    for (var i = 0; i < panes.Length; i++)
                        if (panes[i].ContainsFocus)
                        {
                            // Index 0 wraps to the last pane: with 3 panes, focus on 0 moves to 2,
                            // and focus on 1 moves to 0.
                            panes[i == 0 ? panes.Length - 1 : i - 1].Focus();
                            break;
                        }
                }
            );
        }
    }
}
