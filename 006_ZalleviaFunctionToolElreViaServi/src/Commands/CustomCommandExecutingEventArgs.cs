/*
 * Executing-event data for custom commands that subscribers may veto: Cancel sets Canceled and
 * records the reason, and CustomCommand checks Canceled before running.
 */
using System;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Command;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    public class CustomCommandExecutingEventArgs : ICdsCommandExecutingEventArgs
    {
        public CustomCommandExecutingEventArgs(Guid commandGuid)
        {
            CommandGuid = commandGuid;
        }

        public bool Canceled { get; private set; }

        public string CancelReason { get; private set; }

        /// <summary>
        /// A later call overwrites the earlier reason.
        /// </summary>
        public void Cancel(string reason)
        {
            Canceled = true;
            CancelReason = reason;
        }

        public Guid CommandGuid { get; }
    }
}
