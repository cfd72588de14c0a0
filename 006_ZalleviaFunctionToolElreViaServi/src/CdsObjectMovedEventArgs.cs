/*
 * Read-only adapter over a 3S object-moved event, reporting the object's parent and index both
 * before and after the move.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using System;


namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsObjectMovedEventArgs : ICdsObjectMovedEventArgs
    {
        private readonly ObjectMovedEventArgs _args;

        public CdsObjectMovedEventArgs(ObjectMovedEventArgs args)
        {
            _args = args;
        }

        public int ProjectHandle => _args.ProjectHandle;

        public Guid ObjectGuid => _args.ObjectGuid;

        /// <summary>
        /// The old and new values are read directly from the wrapped event; this class does not
        /// compare or validate them.
        /// </summary>
        public Guid OldParentObjectGuid => _args.OldParentObjectGuid;

        public int OldIndex => _args.OldIndex;

        public Guid NewParentObjectGuid => _args.NewParentObjectGuid;

        public int NewIndex => _args.NewIndex;
    }
}
