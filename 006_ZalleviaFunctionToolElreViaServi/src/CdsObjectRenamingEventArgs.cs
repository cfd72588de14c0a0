/*
 * Adapts the 3S object-renaming event arguments, exposing the old and proposed names. Cancel flags
 * the rename locally and forwards the reason as an exception to the underlying event; Canceled
 * combines both sources.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using System;


namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsObjectRenamingEventArgs : ICdsObjectRenamingEventArgs
    {
        private readonly ObjectRenamingEventArgs _args;
        private bool _canceled;

        public CdsObjectRenamingEventArgs(ObjectRenamingEventArgs args)
        {
            _args = args;
        }

        public int ProjectHandle => _args.ProjectHandle;

        public Guid ObjectGuid => _args.ObjectGuid;

        public string OldName => _args.OldName;

        public string NewName => _args.NewName;

        /// <summary>
        /// Cancel with an empty reason still reports true through the local flag.
        /// </summary>
        public bool Canceled => _canceled || !string.IsNullOrWhiteSpace(CancelReason);

        public string CancelReason => _args.Exception?.Message;

        public void Cancel(string reason)
        {
            _canceled = true;
            _args.Cancel(new Exception(reason));
        }
    }
}
