/*
 * Adapts a 3S IMetaObject to ICdsMetaObject. Every property is read through to the wrapped object
 * on each access, so values reflect its current state.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using System;


namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsMetaObject : BaseObject, ICdsMetaObject
    {
        private readonly IMetaObject _metaObject;

        public CdsMetaObject(IMetaObject metaObject)
        {
            _metaObject = metaObject;
        }

        public Guid ObjectGuid => _metaObject.ObjectGuid;

        public int ProjectHandle => _metaObject.ProjectHandle;

        /// <summary>
        /// Returns null when the underlying object is null; otherwise each read wraps it in a new
        /// Object instance.
        /// </summary>
        public ICdsObject Object => _metaObject.Object is null ? null : new Object(_metaObject.Object);

        public string Name => _metaObject.Name;

        public Guid Namespace => _metaObject.Namespace;

        public Guid[] SubObjectGuids => _metaObject.SubObjectGuids;

        public bool OrderedSubObjects => _metaObject.OrderedSubObjects;

        public int Index => _metaObject.Index;

        public Guid ParentObjectGuid => _metaObject.ParentObjectGuid;

        public bool IsToModify => _metaObject.IsToModify;
    }
}
