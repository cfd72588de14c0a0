/*
 * Wraps the removed object's meta data once, at construction, in a CdsMetaObject.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsObjectRemovedEventArgs : ICdsObjectRemovedEventArgs
    {
        public CdsObjectRemovedEventArgs(ObjectRemovedEventArgs args)
        {
            MetaObject = new CdsMetaObject(args.MetaObject);
        }

        public ICdsMetaObject MetaObject { get; set; }
    }
}
