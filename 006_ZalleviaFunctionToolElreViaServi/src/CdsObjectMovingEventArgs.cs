/*
 * Adapts the 3S object-moving event arguments, exposing source and target parent and index before
 * the move completes. Handlers can stop the move through Cancel, which flags it locally and
 * forwards the reason as an exception to the underlying event.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using System;


namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsObjectMovingEventArgs : ICdsObjectMovingEventArgs
    {
        private readonly ObjectMovingEventArgs _args;
        private bool _canceled;

        public CdsObjectMovingEventArgs(ObjectMovingEventArgs args)
        {
            _args = args;
        }

        public int ProjectHandle => _args.ProjectHandle;

        public Guid ObjectGuid => _args.ObjectGuid;

        public Guid OldParentObjectGuid => _args.OldParentObjectGuid;

        public int OldIndex => _args.OldIndex;

        public Guid NewParentObjectGuid => _args.NewParentObjectGuid;

        public int NewIndex => _args.NewIndex;



        /// <summary>
        /// True after a local Cancel call, or when the underlying event carries an exception with a
        /// non-whitespace message.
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
