/*
 * Adds master or slave device nodes under a parent node id; the factory picks the implementation
 * by device type.
 */
using System;
using Zallevia.ElreVia.Contract;

namespace Zallevia.DeviceTool.ElreVia.WinPlc.Master
{
    internal interface IFieldbusMasterManager
    {
        IDevicePSNode AddMasterNode(Guid cdsParentId, DeviceIdentification di);

        IDevicePSNode AddSlaveNode(Guid cdsParentId, DeviceIdentification di, string name);
    }
}
