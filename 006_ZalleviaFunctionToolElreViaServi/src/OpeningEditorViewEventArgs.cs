/*
 * Carries the workspace instance and object guid of an editor view about to open. A handler may
 * call Cancel with a reason, after which Canceled stays true and the last reason given is kept.
 */
using System;
using Zallevia.ElreVia.Contract.Events;

namespace Zallevia.FunctionTool.ElreViaService
{
    internal class OpeningEditorViewEventArgs : IOpeningEditorViewEventArgs
    {
        public OpeningEditorViewEventArgs(Guid workspaceInstanceId, Guid objectGuid)
        {
            WorkspaceInstanceId = workspaceInstanceId;
            ObjectGuid = objectGuid;
        }

        public void Cancel(string reason)
        {
            Canceled = true;
            CancelReason = reason;
        }

        public bool Canceled { get; private set; }

        public string CancelReason { get; private set; }

        public Guid ObjectGuid { get; }

        public Guid WorkspaceInstanceId { get; }
    }
}
