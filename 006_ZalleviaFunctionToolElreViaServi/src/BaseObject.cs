/*
 * Base for contract objects that carry an instance GUID, either supplied by the caller or freshly
 * generated when none is passed.
 */
using System;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public abstract class BaseObject : IBaseObject
    {
        protected BaseObject()
            : this(Guid.NewGuid())
        {
        }

        protected BaseObject(Guid instanceGuid)
        {
            InstanceGuid = instanceGuid;
        }

        public Guid InstanceGuid { get; }
    }
}
