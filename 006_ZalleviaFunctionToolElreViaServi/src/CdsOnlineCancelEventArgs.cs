/*
 * Adapts the 3S online cancel event arguments. Cancel flags the event locally and passes the
 * reason to the underlying event as an exception.
 */
using _3S.ElreVia.Core.Online;
using Zallevia.ElreVia.Contract;
using System;


namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsOnlineCancelEventArgs : ICdsOnlineCancelEventArgs
    {
        private readonly OnlineCancelEventArgs _args;
        private bool _canceled;

        public CdsOnlineCancelEventArgs(OnlineCancelEventArgs args)
        {
            _args = args;
        }

        public void Cancel(string reason)
        {
            _canceled = true;
            _args.Cancel(new Exception(reason));
        }

        public Guid ObjectGuid => _args.ObjectGuid;

        /// <summary>
        /// Unlike the object event wrappers, this checks only whether an exception is present, so
        /// an exception with an empty message also counts as canceled.
        /// </summary>
        public bool Canceled => _canceled || (_args.Exception != null);

        public string CancelReason => _args.Exception?.Message;
    }
}
