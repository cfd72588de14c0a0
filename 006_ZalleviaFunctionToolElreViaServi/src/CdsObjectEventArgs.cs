/*
 * Read-only adapter that exposes the project handle, object guid and index of a 3S object event,
 * read from it on each access.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using System;


namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsObjectEventArgs : ICdsObjectEventArgs
    {
        private readonly ObjectEventArgs _args;

        public CdsObjectEventArgs(ObjectEventArgs args)
        {
            _args = args;
        }

        public int ProjectHandle => _args.ProjectHandle;

        public Guid ObjectGuid => _args.ObjectGuid;

        public int Index => _args.Index;
    }
}
