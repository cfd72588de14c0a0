using System;
using System.Collections.Generic;
using Zallevia.ElreVia.Contract;
using Zallevia.ComponentData.Contract;
using Zallevia.ToolSuite.SDK.Data;

namespace Zallevia.DeviceTool.ElreVia.WinPlc
{
    public interface IFieldbusManager : IDisposable
    {
        /// <summary>
        /// Adds a new PLC to the ElreVia project.
        /// </summary>
        /// <param name="component">The PLC instance.</param>
        /// <returns>The result holding the added node.</returns>
        IResult<ICdsPSNode> AddPlc(IComponent component);

        /// <summary>
        /// Adds a new PLC to the ElreVia project.
        /// </summary>
        /// <param name="component">The PLC instance.</param>
        /// <param name="deviceIdentification">The given device identification to be used for the added PLC.</param>
        IResult<ICdsPSNode> AddPlc(IComponent component, DeviceIdentification deviceIdentification);

        /// <summary>
        /// Removes the nodes from the ElreVia project.
        /// </summary>
        /// <param name="items">The items.</param>
        void RemoveNodes(IEnumerable<IItemBase> items);

        IResult<ICdsPSNode> AddMaster(Guid parentId, IConnector outConnector);

        IResult<ICdsPSNode> AddSlave(Guid parentId, IConnector inConnector);
        
        /// <summary>
        /// Determines if the given <see cref="IItemBase"/> is in the ElreVia tree.
        /// </summary>
        NodeStatus IsNodeAdded(IItemBase item);

        IBuffer CopyPlc(IComponent component, IEnumerable<IConnector> slaveConnectors);

        IResult<ICdsPSNode> PastePlc(IComponent plc, IBuffer data);

        void CopySlave(IConnector connector, bool recursive);

        IResult<ICdsPSNode> PasteSlave(Guid masterGuid, IConnector connector);
    }

    public enum NodeStatus
    {
        Added,
        NotAdded,
        Corrupted
    }
}
