/*
 * Extension helpers over project-structure nodes that ask APEnvironment.ObjectMgr whether a node's
 * object still exists before reading its name, type or meta stub. GetObjectType is the shared
 * gate: for a missing object it yields null, and since Type.IsAssignableFrom(null) is false, every
 * Is... check then reports false. The name helpers fall back to the object GUID as text when the
 * object is missing or reading the name fails. GetAllNodes walks the tree downward and GetRoot
 * walks it upward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DUTObject;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.PropertyObject;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.TextList;

namespace Zallevia.FunctionTool.ElreViaService
{
    public static class IPSNodeExtensions
    {
        /// <summary>
        /// With no object manager this returns an empty string. For a device it returns the name
        /// plus the device info name in parentheses, e.g. node "Main" on a device whose info name
        /// is "X" gives "Main (X)". Any other existing object gets its plain name.
        /// </summary>
        public static string GetDisplayName(this IPSNode psNode, bool resolveLocalizedDisplayName = true)
        {
            if (APEnvironment.ObjectMgr == null)
            {
                return string.Empty;
            }

            if (APEnvironment.ObjectMgr.ExistsObject(psNode.ProjectHandle, psNode.ObjectGuid))
            {
                try
                {
                    var displayName = psNode.GetName(resolveLocalizedDisplayName);
                    // The device cast below is reached only after this type check, so other object
                    // kinds never get to it.
                    if (!typeof(IDeviceObject).IsAssignableFrom(GetObjectType(psNode)))
                    {
                        return displayName;
                    }

                    var dev = (IDeviceObject)psNode.GetObject(false);
                    return displayName + " (" + dev.DeviceInfo.Name + ")";
                }
                catch
                {
                }
            }
            // Reached both when the object is missing and when reading the name or the device info
            // threw.
            return psNode.ObjectGuid.ToString();
        }

        /// <summary>
        /// Follows ParentNode links until it reaches a node without a parent; a node that already
        /// has no parent is returned as is.
        /// </summary>
        public static IPSNode GetRoot(this IPSNode node)
        {
            while (node.ParentNode != null)
            {
                node = node.ParentNode;
            }

            return node;
        }

        /// <summary>
        /// Reads the node's ObjectType only after confirming that the object exists in the node's
        /// project.
        /// </summary>
        public static Type GetObjectType(this IPSNode psNode)
        {
            var objectMgr = APEnvironment.ObjectMgr;

            if (!objectMgr.ExistsObject(psNode.ProjectHandle, psNode.ObjectGuid))
            {
                return null;
            }
            return psNode.ObjectType;
        }

        public static bool IsApplication(this IPSNode psNode)
        {
            return typeof(IApplicationObject).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsOnlineApplicationObject(this IPSNode psNode)
        {
            return typeof(IOnlineApplicationObject).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsTaskConfiguration(this IPSNode psNode)
        {
            return typeof(ITaskConfigObject).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsTask(this IPSNode psNode)
        {
            return typeof(ITaskObject).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsDevice(this IPSNode psNode)
        {
            return typeof(IDeviceObject).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsOnlineDevice(this IPSNode psNode)
        {
            return typeof(IOnlineDevice).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsExplicitConnector(this IPSNode psNode)
        {
            return typeof(IExplicitConnector).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsPou(this IPSNode psNode)
        {
            return typeof(IPOUObject).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsPouMethodObject(this IPSNode psNode)
        {
            return typeof(IPOUMethodObject).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsInterfaceMethodObject(this IPSNode psNode)
        {
            return typeof(IInterfaceMethodObject).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsPropertyObject(this IPSNode psNode)
        {
            return typeof(IPropertyObject).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsInterfacePropertyObject(this IPSNode psNode)
        {
            return typeof(IInterfacePropertyObject).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsPropertyAccessorObject(this IPSNode psNode)
        {
            return typeof(IPropertyAccessorObject).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsDutObject(this IPSNode psNode)
        {
            return typeof(IDUTObject).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsTextListEnumerationObject(this IPSNode psNode)
        {
            return typeof(ITextListEnumerationObject).IsAssignableFrom(GetObjectType(psNode));
        }

        public static bool IsUnknownObject(this IPSNode psNode)
        {
            return typeof(IUnknownObject).IsAssignableFrom(GetObjectType(psNode));
        }

        /// <summary>
        /// False both when the stub is not an IMetaObjectStub4 and when it is one but reports a
        /// complete deserialization.
        /// </summary>
        public static bool ObjectDeserializedIncompletely(this IPSNode psNode)
        {
            return GetMetaObjectStub(psNode) is IMetaObjectStub4 metaObjectStub4 && metaObjectStub4.DeserializedIncompletely;
        }

        public static IMetaObjectStub GetMetaObjectStub(this IPSNode psNode)
        {
            return APEnvironment.ObjectMgr.GetMetaObjectStub(psNode.ProjectHandle, psNode.ObjectGuid);
        }

        /// <summary>
        /// Returns all descendants but not the node itself: first the direct children, then each
        /// child's descendants in turn. Example: if root has children A and B, A has A1, A1 has A2
        /// and B has B1, the result is A, B, A1, A2, B1. A null root gives an empty sequence.
        /// </summary>
        public static IEnumerable<IPSNode> GetAllNodes(this IPSNode rootNode)
        {
            if (rootNode == null)
            {
                return Array.Empty<IPSNode>();
            }

            var nodes = rootNode.GetNodes();
            // Nothing is evaluated until the result is enumerated, and the children sequence is
            // enumerated once for Concat and again for SelectMany.
            return nodes.Concat(nodes.SelectMany(GetAllNodes));
        }

        /// <summary>
        /// Unlike GetDisplayName, a null node gives "unknown" and devices get no suffix. A missing
        /// object or a throwing name lookup gives the GUID as text.
        /// </summary>
        public static string GetNameEx(this IPSNode psNode, bool resolveLocalizedDisplayName = true)
        {
            var om = APEnvironment.ObjectMgr;
            if (om == null)
            {
                return string.Empty;
            }

            if (psNode == null)
            {
                return "unknown";
            }

            if (!om.ExistsObject(psNode.ProjectHandle, psNode.ObjectGuid))
            {
                return psNode.ObjectGuid.ToString();
            }

            try
            {
                return psNode.GetName(resolveLocalizedDisplayName);
            }
            catch
            {
            }

            return psNode.ObjectGuid.ToString();
        }

        /// <summary>
        /// Uses the first IBuildProperty on the meta stub; when there is no such property, or its
        /// External is false, the result is false.
        /// </summary>
        public static bool IsExternalImplementation(this IPSNode psNode)
        {
            var prop = APEnvironment.ObjectMgr.GetMetaObjectStub(psNode.ProjectHandle, psNode.ObjectGuid).Properties.OfType<IBuildProperty>().FirstOrDefault();
            return prop?.External == true;
        }
    }
}
