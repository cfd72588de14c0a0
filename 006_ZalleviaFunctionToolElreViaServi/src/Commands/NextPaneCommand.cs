/*
 * Moves keyboard focus to the pane after the focused one in the active view, wrapping from the
 * last pane to the first; Execute does this itself inside InvokeHelper.SafeInvoke instead of
 * calling the base Execute.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Represents a command which activates the next pane in the current workspace.
    /// </summary>
    /// <seealso cref="StandardCommand" />
    internal class NextPaneCommand : StandardCommand
    {
        /// <summary>
        /// Constructor <see cref="NextPaneCommand"/>
        /// </summary>
        internal NextPaneCommand()
            : base(APEnvironment.CommandManager.GetCommand(TypeGuids.Commands.Window.NextPane) as _3S.ElreVia.Core.Commands.IStandardCommand)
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
                            // With 3 panes and focus on index 2, (2 + 1) % 3 is 0, so focus wraps
                            // to the first pane.
                            panes[(i + 1) % panes.Length].Focus();
                            break;
                        }
                }
            );
        }
    }
}
