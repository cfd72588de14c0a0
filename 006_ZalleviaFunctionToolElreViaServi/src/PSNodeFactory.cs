/*
 * Picks the PSNode subclass for a project node. Device objects become CanBusPSNode when their
 * device identification matches a fixed id and type, otherwise DevicePSNode, and everything else
 * becomes a plain PSNode. PSNode calls CreateNode for every child, so this choice applies
 * throughout the tree.
 */
using System;
using _3S.ElreVia;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;

namespace Zallevia.FunctionTool.ElreViaService
{
    class PSNodeFactory
    {
        public static bool IsDevice(IPSNode psNode)
        {
            return typeof(IDeviceObject).IsAssignableFrom(psNode.GetObjectType());
        }

        public static bool IsCanBus(IPSNode psNode)
        {
            var devId = ElreVia.GetDeviceIdentification(psNode.ProjectHandle, psNode.ObjectGuid);
            return devId.Id == "181015" && devId.Type == 15; // 0x0F
        }

        public static PSNode CreateNode(IPSNode psNode)
        {
            PSNode node;
            if (IsDevice(psNode))
            {
                if (IsCanBus(psNode))
                {
                    node = new CanBusPSNode(psNode);
                }
                else
                {
                    node = new DevicePSNode(psNode);
                }
            }
            else
            {
                node = new PSNode(psNode);
            }
            return node;
        }
    }
}
