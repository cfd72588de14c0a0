/*
 * Mirrors the project tree as a tree of PSNode objects. Each node wraps one IPSNode and caches its
 * identity, type and names in RefreshProperties. Its constructor builds the children at once
 * through PSNodeFactory.CreateNode, so constructing the root builds the whole subtree. AddNode
 * links each child by setting Parent, so GetParentPath, FindNode and GetAllNodes walk only this
 * cached tree, not the live project. The explicit ICdsPSNode members run their public counterparts
 * inside ElreVia.Singleton.Invoke and copy enumerations into lists there. PSNodeComparer orders
 * raw IPSNode values and puts missing objects first when sorting ascending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Zallevia.ElreVia.Contract;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;

namespace Zallevia.FunctionTool.ElreViaService
{
    [DebuggerDisplay("{Name}, ObjectTypeGuid = {ObjectTypeGuid}, ObjectGuid = {ObjectGuid}")]
    class PSNode : BaseObject, ICdsPSNode
    {
        private static readonly Log _logger = new Log(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds direct children only, in insertion order; deeper levels live in each child's own
        /// list.
        /// </summary>
        private readonly List<PSNode> _nodes;
        /// <summary>
        /// RefreshProperties and the live properties such as IsPou read from this, and InnerNode
        /// can replace it; cached values only change after a later RefreshProperties.
        /// </summary>
        protected IPSNode _psNode;

        public PSNode(IPSNode psNode)
        {
            _psNode = psNode;
            _nodes = new List<PSNode>();
            RefreshProperties();
            // This recurses, because each created child runs this constructor for its own
            // children. The child list is fixed here and afterwards changes only through AddNode
            // and RemoveNode.
            AddNodes(_psNode.GetNodes().Select(PSNodeFactory.CreateNode));
        }

        /// <summary>
        /// Re-reads every cached value from the wrapped node; Name, FullName and the GUIDs are not
        /// live, so they stay stale until this runs again.
        /// </summary>
        public void RefreshProperties()
        {
            ObjectGuid = _psNode.ObjectGuid;
            ObjectType = _psNode.GetObjectType();
            // When the type is null, ObjectTypeGuid keeps its previous value, which is Guid.Empty
            // on the first call.
            if (ObjectType != null)
            {
                ObjectTypeGuid = GetObjectTypeGuid(ObjectType);
            }
            ProjectHandle = _psNode.ProjectHandle;
            // A null EmbeddedObjectTypes becomes an empty array, so this property is never null
            // after a refresh.
            EmbeddedObjectTypeGuids = _psNode.EmbeddedObjectTypes?.Select(GetObjectTypeGuid).ToArray() ?? new Guid[] { };
            Name = _psNode.GetNameEx(true);
            FullName = _psNode.GetFullName();
        }

        public IEnumerable<PSNode> GetAllNodes()
        {
            // Yields all direct children first, then the full subtree of the first child, then of
            // the second, and so on. For example, root with children A (with child A1) and B
            // yields A, B, A1. It is lazy, so it reflects _nodes at enumeration time.
            return _nodes.Concat(_nodes.SelectMany(node => node.GetAllNodes()));
        }

        public string GetDisplayName()
        {
            // Reads the name live, unlike the cached Name set in RefreshProperties.
            return _psNode.GetNameEx(true);
        }

        /// <summary>
        /// Uses the cached handle and GUID, so it reports whether the object still exists in the
        /// project even if this node is stale.
        /// </summary>
        public bool ObjectExists => APEnvironment.ObjectMgr.ExistsObject(ProjectHandle, ObjectGuid);

        public ICdsObject GetObject(bool toModify)
        {
            _logger.Debug(() => $"GetObject({toModify}): Object '{ObjectGuid}/{Name}'");
            // A null object from the wrapped node is passed back as null instead of being wrapped;
            // the wrap runs through InvokeHelper.SafeInvoke and its Value is returned.
            return InvokeHelper.SafeInvoke<ICdsObject>(() =>
            {
                var obj = _psNode.GetObject(toModify);
                if (obj == null)
                {
                    return null;
                }
                return ObjectFactory.Wrap(obj);
            }, null, null).Value;
        }

        public IEnumerable<PSNode> Nodes => _nodes;

        internal void AddNodes(IEnumerable<PSNode> nodes)
        {
            foreach (var node in nodes)
            {
                AddNode(node);
            }
        }

        public IEnumerable<PSNode> GetParentPath()
        {
            // Yields the parent, then the grandparent, up to the root; the node itself is not
            // included, and the sequence is empty for a root.
            PSNode currentNode = Parent;
            while (currentNode != null)
            {
                yield return currentNode;
                currentNode = currentNode.Parent;
            }
            
        }

        internal void AddNode(PSNode node)
        {
            // Only sets Parent and appends. It does not detach the node from a previous parent's
            // list, and adding the same node twice lists it twice.
            node.Parent = this;
            _nodes.Add(node);
        }

        internal void RemoveNode(PSNode node)
        {
            // List.Remove drops the first occurrence only; Parent is cleared even when the node
            // was not in this list.
            _nodes.Remove(node);
            node.Parent = null;
        }

        public int IndexOf(PSNode node)
        {
            // Returns -1 when the node is not a direct child; it does not search grandchildren.
            return _nodes.IndexOf(node);
        }

        public Type ObjectType { get; private set; }

        public Guid ObjectTypeGuid { get; private set; }

        public Guid ObjectGuid { get; private set; }

        public int ProjectHandle { get; private set; }

        public Guid[] EmbeddedObjectTypeGuids { get; private set; }

        public string Name { get; private set; }

        public string FullName { get; private set; }

        public PSNode Parent { get; set; }

        private static Guid GetObjectTypeGuid(Type objectType)
        {
            // Only an attribute declared directly on the type counts, because inherit is false;
            // without one the result is Guid.Empty.
            return objectType.GetCustomAttributes(typeof(TypeGuidAttribute), false).Select(attr => ((TypeGuidAttribute)attr).Guid).FirstOrDefault();
        }

        public PSNode FindNode(Guid objectGuid, bool recursive)
        {
            // Checks direct children first, then depth-first into each child in order, and returns
            // the first match or null. With recursive false only direct children are searched, and
            // this node itself is never compared.
            var node = _nodes.FirstOrDefault(node1 => node1.ObjectGuid == objectGuid);
            if (node == null)
            {
                if (recursive)
                {
                    foreach (var childNode in _nodes)
                    {
                        node = childNode.FindNode(objectGuid, true);
                        if (node != null)
                        {
                            break;
                        }
                    }
                }
            }
            return node;
        }

        public bool IsPou
        {
            get { return _psNode.IsPou(); }
        }

        public bool IsApplication
        {
            get { return _psNode.IsApplication(); }
        }

        public bool IsDevice
        {
            get { return _psNode.IsDevice(); }
        }

        public bool IsTaskConfiguration
        {
            get { return _psNode.IsTaskConfiguration(); }
        }

        public bool IsTask
        {
            get { return _psNode.IsTask(); }
        }

        /// <summary>
        /// Evaluated live on every access, not cached.
        /// </summary>
        public bool HasOrderedSubNodes => ElreVia.Singleton.Invoke(() => _psNode.OrderedSubObjects);

        public int Index => ElreVia.Singleton.Invoke(() => _psNode.Index);

        protected internal IPSNode InnerNode
        {
            get { return _psNode; }
            set { _psNode = value; }
        }

        public IEnumerable<PSNode> GetOrderedSubNodes()
        {
            if (!HasOrderedSubNodes)
            {
                return _nodes;
            }

            // Sorts by each child's live Index. OrderBy is stable and lazy, so the indices are
            // read when the result is enumerated. Without ordered subobjects the children come
            // back in insertion order.
            return _nodes.OrderBy(item => item.Index);
        }

        ICdsPSNode ICdsPSNode.Parent => Parent;

        /// <summary>
        /// The copy is made inside Invoke, so callers enumerate a snapshot rather than the live
        /// list.
        /// </summary>
        IEnumerable<ICdsPSNode> ICdsPSNode.Nodes => ElreVia.Singleton.Invoke(() => _nodes.ToList());

        IEnumerable<ICdsPSNode> ICdsPSNode.GetAllNodes()
        {
            return ElreVia.Singleton.Invoke(() => GetAllNodes().ToList());
        }

        IEnumerable<ICdsPSNode> ICdsPSNode.GetOrderedSubNodes()
        {
            return ElreVia.Singleton.Invoke(() => GetOrderedSubNodes().ToList());
        }

        ICdsObject ICdsPSNode.GetObject(bool toModify)
        {
            return ElreVia.Singleton.Invoke(() => this.GetObject(toModify));
        }

        public int CompareTo(ICdsPSNode other)
        {
            // Compares the project handle first and the ObjectGuid only as a tiebreak. For
            // example, nodes in handles 1 and 2 sort by handle whatever their GUIDs are.
            var result = ProjectHandle.CompareTo(other.ProjectHandle);
            if (result == 0)
            {
                result = ObjectGuid.CompareTo(other.ObjectGuid);
            }
            return result;
        }

        int IComparable<ICdsPSNode>.CompareTo(ICdsPSNode other)
        {
            return ElreVia.Singleton.Invoke(() => this.CompareTo(other));
        }

        bool ICdsPSNode.ObjectExists => ElreVia.Singleton.Invoke(() => ObjectExists);

        ICdsPSNode ICdsPSNode.FindNode(Guid objectGuid, bool recursive)
        {
            return ElreVia.Singleton.Invoke(() => FindNode(objectGuid, recursive));
        }
    }

    public class PSNodeComparer : IComparer<IPSNode>
    {
        /// <summary>
        /// With these settings it sorts ascending by type name, then display name, then GUID text,
        /// unless siblings have an explicit order.
        /// </summary>
        public static PSNodeComparer Default = new PSNodeComparer{ SortByType = true, SortAscending = true };

        public bool SortByType { get; set; }

        public bool SortAscending { get; set; }

        public int Compare(IPSNode x, IPSNode y)
        {
            int nResult;
            // A node counts as invalid when it is null or its object no longer exists in the
            // project.
            var xValid = (x != null && APEnvironment.ObjectMgr.ExistsObject(x.ProjectHandle, x.ObjectGuid));
            var yValid = (y != null && APEnvironment.ObjectMgr.ExistsObject(y.ProjectHandle, y.ObjectGuid));
            if (xValid && yValid)
            {
                // The same GUID compares equal without reading stubs or names.
                if (x.ObjectGuid == y.ObjectGuid)
                {
                    return 0;
                }

                var xParent = x.ParentNode;
                var yParent = y.ParentNode;
                var xStub = APEnvironment.ObjectMgr.GetMetaObjectStub(x.ProjectHandle, x.ObjectGuid);
                var yStub = APEnvironment.ObjectMgr.GetMetaObjectStub(y.ProjectHandle, y.ObjectGuid);
                // Siblings under a parent with ordered subobjects keep their stored index order.
                // For example, indices 3 and 1 give 2, so x sorts after y.
                if (xParent != null && xParent == yParent && xParent.OrderedSubObjects)
                {
                    nResult = xStub.Index - yStub.Index;
                }
                else
                {
                    // Type names are compared case-insensitively only when SortByType is set;
                    // otherwise the comparison goes straight to display names.
                    nResult = SortByType ? string.Compare(xStub.ObjectType.Name, yStub.ObjectType.Name, StringComparison.OrdinalIgnoreCase) : 0;
                    if (nResult == 0)
                    {
                        nResult = string.Compare(x.GetNameEx(true), y.GetNameEx(true), StringComparison.OrdinalIgnoreCase);
                        if (nResult == 0)
                        {
                            // The GUID text is the final tiebreak, so two distinct valid objects
                            // never compare as 0.
                            nResult = string.Compare(x.ObjectGuid.ToString(), y.ObjectGuid.ToString(), StringComparison.OrdinalIgnoreCase);
                        }
                    }
                }
            }
            else
            {
                // When exactly one side is invalid, that side is smaller. For example, x invalid
                // and y valid gives -1, so missing objects come first ascending and last
                // descending.
                nResult = !xValid && !yValid ? 0 : xValid ? 1 : -1;
            }
            // Negation flips every branch, including index differences and the invalid-node rule.
            return SortAscending ? nResult : -nResult;
        }
    }
}
