using System;
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Base class for all edit commands
    /// </summary>
    /// <seealso cref="StandardCommand" />
    internal class EditCommand : StandardCommand
    {
        /// <summary>
        /// Constructor <see cref="EditCommand"/> 
        /// </summary>
        /// <param name="commandGuid">The command unique identifier.</param>
        internal EditCommand(Guid commandGuid)
            : base(APEnvironment.CommandManager.GetCommand(commandGuid) as _3S.ElreVia.Core.Commands.IStandardCommand)
        {
        }

        /// <inheritdoc />
        public override bool IsEnabled(ISVNode[] selectedSVNodes)
        {
            // Forward the edit commands to the current view if it supports the calls.
            var activeView = ElreVia.Singleton.WorkspaceManager.ActiveWorkspace?.ActiveView;
            return (activeView != null && activeView.CanExecuteStandardCommand(CommandGuid))
                   || base.IsEnabled(selectedSVNodes);
        }

        /// <inheritdoc />
        public override bool IsVisible(bool contextMenu)
        {
            // All the edit commands have to be available in the main menu, e.g. to be able to copy text in the
            // command line. In the view, the same commands can trigger special actions for their context.
            return true;
        }

        /// <inheritdoc />
        protected override ResultVoid Execute(string[] args, object parameter)
        {
            // Forward the edit commands to the current view if it supports the calls.
            var activeView = ElreVia.Singleton.WorkspaceManager.ActiveWorkspace?.ActiveView;
            if (activeView != null && activeView.CanExecuteStandardCommand(CommandGuid))
                return InvokeHelper.SafeInvoke(
                    () => activeView.ExecuteStandardCommand(CommandGuid)
                );

            return base.Execute(args, parameter);
        }
    }
}
