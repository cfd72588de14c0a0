/*
 * Adapts the 3S cancelable object event arguments to the contract interface. Cancel both sets a
 * local flag and passes the reason to the underlying event as an exception.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using System;


namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsObjectCancelEventArgs : ICdsObjectCancelEventArgs
    {
        private readonly ObjectCancelEventArgs _args;
        private bool _canceled;

        public CdsObjectCancelEventArgs(ObjectCancelEventArgs args)
        {
            _args = args;
        }

        public int ProjectHandle => _args.ProjectHandle;

        public Guid ObjectGuid => _args.ObjectGuid;

        public int Index => _args.Index;

        /// <summary>
        /// Cancel("") still counts as canceled through the flag; an underlying exception with a
        /// whitespace-only message alone does not.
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
