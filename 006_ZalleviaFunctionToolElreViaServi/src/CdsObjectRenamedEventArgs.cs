/*
 * Read-only adapter that reports the project handle, object guid, and old and new names, read on
 * each access from the wrapped 3S renamed event.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using System;


namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsObjectRenamedEventArgs : ICdsObjectRenamedEventArgs
    {
        private readonly ObjectRenamedEventArgs _args;

        public CdsObjectRenamedEventArgs(ObjectRenamedEventArgs args)
        {
            _args = args;
        }

        public int ProjectHandle => _args.ProjectHandle;

        public Guid ObjectGuid => _args.ObjectGuid;

        public string OldName => _args.OldName;

        public string NewName => _args.NewName;
    }
}
