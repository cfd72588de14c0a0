/*
 * Runs a command through the shared CommandManager's events: Execute raises the executing event,
 * calls DoExecute only if no subscriber cancelled, then always raises the executed event carrying
 * the cancel outcome.
 */
using System;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Command;
using _3S.ElreVia.Core.Objects;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    public class CustomCommand : CdsCommand
    {
        private readonly Guid _commandGuid;

        public CustomCommand(Guid commandGuid)
        {
            _commandGuid = commandGuid;
            // Sets the initial state against an empty selection.
            UpdateState(Array.Empty<ISVNode>());
        }

        protected override ResultVoid Execute(string[] args, object parameter)
        {
            var cmdExec = new CustomCommandExecutingEventArgs(_commandGuid);
            ElreVia.Singleton.CommandManager.RaiseCommandExecuting(cmdExec);
            if (cmdExec.Canceled == false)
            {
                DoExecute();
            }
            var cmdExecuted = new CustomCommandExecutedEventArgs(_commandGuid, cmdExec.Canceled, cmdExec.CancelReason);
            ElreVia.Singleton.CommandManager.RaiseCommandExecuted(cmdExecuted);
            // Returns success even when a subscriber cancelled; the cancellation shows only in the
            // executed event.
            return new ResultVoid();
        }

        protected virtual void DoExecute()
        {
        }
    }
}
