/*
 * Read-only adapter that exposes the project handle and guid of a modified object, read on each
 * access from the wrapped 3S event.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using System;


namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsObjectModifiedEventArgs : ICdsObjectModifiedEventArgs
    {
        private readonly ObjectModifiedEventArgs _args;

        public CdsObjectModifiedEventArgs(ObjectModifiedEventArgs args)
        {
            _args = args;
        }

        public int ProjectHandle => _args.ProjectHandle;

        public Guid ObjectGuid => _args.ObjectGuid;
    }
}
