/*
 * Adapts the 3S object-adding event arguments to the contract interface. Cancellation is recorded
 * locally and also handed to the underlying event as an exception carrying the reason.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using System;


namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsObjectAddingEventArgs : ICdsObjectAddingEventArgs
    {
        private readonly ObjectAddingEventArgs _args;
        private bool _canceled;

        public CdsObjectAddingEventArgs(ObjectAddingEventArgs args)
        {
            _args = args;
        }

        public int ProjectHandle => _args.ProjectHandle;

        /// <summary>
        /// The new object's guid is only available from the ObjectAddingEventArgs3 form; other
        /// forms report Guid.Empty.
        /// </summary>
        public Guid ObjectGuid => _args is ObjectAddingEventArgs3 args3 ? args3.NewGuid : Guid.Empty;

        public int Index => _args.Index;

        /// <summary>
        /// True if Cancel was called here, even with an empty reason, or if the underlying event
        /// already carries an exception whose message is not whitespace.
        /// </summary>
        public bool Canceled => _canceled || !string.IsNullOrWhiteSpace(CancelReason);

        public string CancelReason => _args.Exception?.Message;

        public void Cancel(string reason)
        {
            _canceled = true;
            _args.Cancel(new Exception(reason));
        }

        /// <summary>
        /// Only the new name in 3S event.
        /// </summary>
        public string Name => _args.Name;

        public Guid ParentObjectGuid => _args.ParentObjectGuid;
    }

}
