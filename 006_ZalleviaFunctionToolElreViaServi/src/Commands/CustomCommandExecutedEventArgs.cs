/*
 * Immutable executed-event data for custom commands: the command GUID plus whether execution was
 * cancelled and why, copied from the executing arguments by CustomCommand.Execute.
 */
using System;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Command;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    public class CustomCommandExecutedEventArgs : ICdsCommandExecutedEventArgs, ICancelDataEventArgs
    {
        public CustomCommandExecutedEventArgs(Guid commandGuid, bool canceled, string cancelReason)
        {
            CommandGuid = commandGuid;
            Canceled = canceled;
            CancelReason = cancelReason;
        }

        public bool Canceled { get; }

        public string CancelReason { get; }

        public Guid CommandGuid { get; }
    }
}
