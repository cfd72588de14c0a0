/*
 * Mirrors engineering components and their connectors into an ElreVia project structure, adding
 * PLC, master and slave device nodes there. Each component or connector is tied to its node by
 * storing the node's ObjectGuid in its ElreviaDeviceObjectId parameter, and later removal, status
 * checks, copy and paste all look nodes up through that Guid. ElreVia services are resolved lazily
 * from one shared lazy ElreVia instance. Master and slave creation is delegated to a per-type
 * master manager from FieldbusMasterManagerFactory. Copying serializes nodes into bytes kept on a
 * connector, or into a buffer, which the matching paste methods read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zallevia.ElreVia.Contract;
using Zallevia.Common.Contract.Log;
using Zallevia.ComponentData.Contract;
using Zallevia.DeviceTool.ElreVia.WinPlc.Master;
using Zallevia.Tool.ToolToToolContractAgreements;
using Zallevia.ToolSuite.SDK;
using Zallevia.ToolSuite.SDK.Data;
using ParameterName = Zallevia.Tool.ToolToToolContractAgreements.ParameterName;

namespace Zallevia.DeviceTool.ElreVia.WinPlc
{
    public class FieldbusManager : IFieldbusManager, IDisposable
    {
        /// <summary>
        /// Built from the same lazy ElreVia instance, so creating the factory does not force
        /// ElreVia to load; it picks a master manager by device type and is disposed together with
        /// this class.
        /// </summary>
        private readonly FieldbusMasterManagerFactory _managerFactory;

        /// <summary>
        /// The three service lazies below resolve through this one, so touching any of them loads
        /// ElreVia first.
        /// </summary>
        private Lazy<IGenericElreVia> _lazyElrevia;
        private Lazy<ICdsProjectManager> _lazyProjectManager;
        private Lazy<ICdsDeviceRepository> _lazyDeviceRepository;
        private Lazy<ICdsNameHelper> _lazyNameHelper;

        private IGenericElreVia Elrevia => _lazyElrevia.Value;
        private ICdsProjectManager ProjectManager => _lazyProjectManager.Value;
        private ICdsDeviceRepository DeviceRepository => _lazyDeviceRepository.Value;
        private ICdsNameHelper NameHelper => _lazyNameHelper.Value;

        private static readonly ILogAdapter Logger = LogInstances.Manager.GetLogger(nameof(FieldbusManager));

        public FieldbusManager(Lazy<IGenericElreVia> elrevia)
        {
            _lazyElrevia = elrevia;
            // GetInstance is deferred to the first use of each service, so the constructor never
            // calls into ElreVia.
            _lazyProjectManager = new Lazy<ICdsProjectManager>(() => Elrevia.GetInstance<ICdsProjectManager>());
            _lazyDeviceRepository = new Lazy<ICdsDeviceRepository>(() => Elrevia.GetInstance<ICdsDeviceRepository>());
            _lazyNameHelper = new Lazy<ICdsNameHelper>(() => Elrevia.GetInstance<ICdsNameHelper>());
            _managerFactory = new FieldbusMasterManagerFactory(_lazyElrevia);
        }

        #region adding / removing devices from project strucutre

        /// <summary>
        /// Reads the identification string from the product parameters of the main engineering
        /// component; a missing or malformed value surfaces as a CdsException from
        /// ParseDeviceIdentification.
        /// </summary>
        public IResult<ICdsPSNode> AddPlc(IComponent component)
        {
            var mainEngineeringComponent = component.MainEngineeringComponent;
            var elreviaDeviceIdentification =
                ParseDeviceIdentification(
                    mainEngineeringComponent.Product.ParameterSet.GetValue<string>(
                        ParameterName.ElreviaDeviceIdentification));
            return AddPlc(component, elreviaDeviceIdentification);
        }

        public IResult<ICdsPSNode> AddPlc(IComponent component, DeviceIdentification deviceIdentification)
        {
            return AddPlcInt(component, deviceIdentification.Type, deviceIdentification.Id, deviceIdentification.Version);
        }

        /// <summary>
        /// A null version means no version filter, so TryGetDeviceDescription picks from all
        /// versions of the type and id.
        /// </summary>
        private IResult<ICdsPSNode> AddPlcInt(IComponent component, int elreviaType, string elreviaId, string elreviaVersion = null)
        {
            if (Elrevia == null)
            {
                return new Result<ICdsPSNode>(null, "Elrevia not found");
            }

            if (!TryGetDeviceDescription(elreviaType, elreviaId, elreviaVersion, out var deviceDescription))
            {
                return new Result<ICdsPSNode>(null, $"Unable to find device {elreviaType}/{elreviaId}/{elreviaVersion}");
            }

            // Guid.Empty as the parent adds the PLC at the top of the project structure, named
            // after the component; the result is returned unchanged, so its errors reach the
            // caller.
            var addRes = ProjectManager.ProjectStructure.AddDevice(deviceDescription.DeviceIdentification, Guid.Empty, component.Name.Value);
            if (!addRes.HasErrors)
            {
                // Stores the link that RemoveNodes, IsNodeAdded and CopyPlc later depend on.
                component.MainEngineeringComponent.ParameterSet.SetValue(ParameterName.ElreviaDeviceObjectId, addRes.Value.ObjectGuid);
            }
            return addRes;
        }

        public void RemoveNodes(IEnumerable<IItemBase> items)
        {
            if (Elrevia == null)
            {
                return;
            }

            // The Select runs lazily, so the parameter is removed from each item only when ToArray
            // enumerates it below. The removal happens even before RemoveNodes is called. Items
            // without a non-empty Guid are skipped entirely.
            var cdsGuids = items
                .Where(node => ParameterExistsAndNotDefault<Guid>(node, ParameterName.ElreviaDeviceObjectId))
                .Select(node =>
                {
                    var elreviaGuid = node.ParameterSet.GetValue<Guid>(ParameterName.ElreviaDeviceObjectId);
                    node.ParameterSet.RemoveParameters(ParameterName.ElreviaDeviceObjectId);
                    return elreviaGuid;
                });
            ProjectManager.ProjectStructure.RemoveNodes(cdsGuids.ToArray());
        }

        /// <summary>
        /// Returns false when the parameter is missing or equals default(T). For Guid that means
        /// Guid.Empty. For byte[] the comparison is by reference, so an empty but non-null array
        /// still counts as set.
        /// </summary>
        public static bool ParameterExistsAndNotDefault<T>(IItemBase node, string parameterName)
        {
            if (node.ParameterSet.ContainsParameter(parameterName))
            {
                var value = node.ParameterSet.GetValue<T>(parameterName);
                return !value.Equals(default(T));
            }

            return false;
        }

        #endregion

        /// <summary>
        /// The master manager is chosen by the parsed device type. A null node from it is turned
        /// into an error result, and the out connector is linked only on success.
        /// </summary>
        public IResult<ICdsPSNode> AddMaster(Guid parentId, IConnector outConnector)
        {
            var devIdentification = ParseDeviceIdentification(
                outConnector.ParameterSet.GetValue<string>(ParameterName.ElreviaDeviceIdentification));

            var node = _managerFactory.GetMasterManager(devIdentification.Type).AddMasterNode(parentId, devIdentification);
            var result = node != null ? new Result<ICdsPSNode>(node) : new Result<ICdsPSNode>(null, $"Unable to add device {devIdentification.Type}/{devIdentification.Id}");


            if (!result.HasErrors)
            {
                outConnector.ParameterSet.SetValue(ParameterName.ElreviaDeviceObjectId, result.Value.ObjectGuid);
            }

            return result;
        }

        public IResult<ICdsPSNode> AddSlave(Guid parentId, IConnector inConnector)
        {
            // A connector that still carries bytes from CopySlave is recreated from those bytes
            // instead of being built fresh from its identification.
            if (ParameterExistsAndNotDefault<byte[]>(inConnector, ParameterName.ElreviaSerializedDeviceObject))
            {
                return PasteSlave(parentId, inConnector);
            }

            // Uses the DefaultValue of the component name, not its current Value, as the name
            // handed to AddSlaveNode.
            var inValue = inConnector.Component.Name.DefaultValue;
            var slaveDeviceIdentification = ParseDeviceIdentification(
                inConnector.ParameterSet.GetValue<string>(ParameterName.ElreviaDeviceIdentification));

            var node = _managerFactory.GetMasterManager(slaveDeviceIdentification.Type).AddSlaveNode(
                    parentId,
                    slaveDeviceIdentification,
                    inValue);
            var result = node != null ? new Result<ICdsPSNode>(node) : new Result<ICdsPSNode>(null, $"Unable to add device {slaveDeviceIdentification.Type}/{slaveDeviceIdentification.Id}");
            if (!result.HasErrors)
            {
                inConnector.ParameterSet.SetValue(ParameterName.ElreviaDeviceObjectId, result.Value.ObjectGuid);
            }

            return result;
        }

        /// <summary>
        /// The connector must already be linked to an existing node. Otherwise a CdsException is
        /// thrown. With recursive set, child nodes are serialized as well. The bytes are left on
        /// the connector for AddSlave or PasteSlave to consume.
        /// </summary>
        public void CopySlave(IConnector connector, bool recursive)
        {
            if (Elrevia == null)
            {
                return;
            }

            if (!ParameterExistsAndNotDefault<Guid>(connector, ParameterName.ElreviaDeviceObjectId))
            {
                throw new CdsException("Connector doesn't contain ElreviaDeviceObjectId");
            }

            var objectGuid = connector.ParameterSet.GetValue<Guid>(ParameterName.ElreviaDeviceObjectId);
            var elreviaNode = ProjectManager.ProjectStructure.FindNode(objectGuid);
            if (elreviaNode == null || !elreviaNode.ObjectExists)
            {
                throw new CdsException($"Object with Id {objectGuid} was not found in ElreVia project.");
            }

            var stream = new MemoryStream();
            ProjectManager.ProjectStructure.CopyToStream(new[] { objectGuid }, stream, recursive);
            stream.Position = 0;
            connector.ParameterSet.SetValue(ParameterName.ElreviaSerializedDeviceObject, stream.ToArray());
        }

        /// <summary>
        /// Pastes the bytes under the given master. The callback runs for each pasted node and
        /// keeps the Guid of one whose parent is the master, which is the top-level copied slave.
        /// If several direct children are pasted, the last one reported wins.
        /// </summary>
        public IResult<ICdsPSNode> PasteSlave(Guid masterGuid, IConnector connector)
        {
            if (Elrevia == null)
            {
                return new Result<ICdsPSNode>(null, "Elrevia not found");
            }

            if (!ParameterExistsAndNotDefault<byte[]>(connector, ParameterName.ElreviaSerializedDeviceObject))
            {
                return new Result<ICdsPSNode>(null, "Connector doesn't contain elrevia objects stream");
            }
            var slaveBytes = connector.ParameterSet.GetValue<byte[]>(ParameterName.ElreviaSerializedDeviceObject);
            var stream = new MemoryStream(slaveBytes);
            var pastedSlaveObjectId = Guid.Empty;
            ProjectManager.ProjectStructure.PasteFromStream(stream, masterGuid, e =>
            {
                if(e?.ParentNode?.ObjectGuid == masterGuid)
                {
                    pastedSlaveObjectId = e.ObjectGuid;
                }
            });

            // If no pasted node had the master as parent, the Guid is still Guid.Empty, and the
            // lookup result decides whether an error is returned.
            var pastedNode = ProjectManager.ProjectStructure.FindNode(pastedSlaveObjectId);
            if (pastedNode == null)
            {
                return new Result<ICdsPSNode>(null, "Node was not pasted");
            }

            // The pasted node keeps its copied name unless it differs from a valid device name
            // built from the component's current name.
            var nodeName = NameHelper.BuildValidDeviceName(connector.Component.Name.Value);
            if (!pastedNode.Name.Equals(nodeName))
            {
                ProjectManager.ProjectStructure.Rename(pastedSlaveObjectId, nodeName);
            }

            connector.ParameterSet.SetValue(ParameterName.ElreviaDeviceObjectId, pastedSlaveObjectId);
            // Dropping the serialized bytes once the node is linked keeps a later AddSlave from
            // pasting the same slave a second time.
            connector.ParameterSet.RemoveParameters(ParameterName.ElreviaSerializedDeviceObject);
            return new Result<ICdsPSNode>(pastedNode);
        }

        /// <summary>
        /// Reports Corrupted when ElreVia is unavailable or the stored Guid no longer resolves to a
        /// node. It reports NotAdded when no Guid is stored, and Added otherwise.
        /// </summary>
        public NodeStatus IsNodeAdded(IItemBase item)
        {
            if (Elrevia == null)
            {
                return NodeStatus.Corrupted;
            }

            if (!ParameterExistsAndNotDefault<Guid>(item, ParameterName.ElreviaDeviceObjectId))
            {
                return NodeStatus.NotAdded;
            }
            return ProjectManager.ProjectStructure.FindNode(item.ParameterSet.GetValue<Guid>(ParameterName.ElreviaDeviceObjectId)) != null ? NodeStatus.Added : NodeStatus.Corrupted;
        }

        /// <summary>
        /// Returns null when ElreVia is unavailable or the PLC has no stored Guid. It throws if a
        /// Guid is stored but no node is found.
        /// </summary>
        public IBuffer CopyPlc(IComponent component, IEnumerable<IConnector> slaveConnectors)
        {
            if (Elrevia == null)
            {
                return null;
            }

            var elreviaGuid = component.MainEngineeringComponent.ParameterSet.GetValue<Guid>(ParameterName.ElreviaDeviceObjectId);
            if (elreviaGuid == Guid.Empty)
            {
                return null;
            }

            var plcNode = ProjectManager.ProjectStructure.FindNode(elreviaGuid);
            if (plcNode == null)
            {
                throw new CdsException($"Plc with Id = {elreviaGuid} was not added to CDS project.");
            }

            // Guids of nodes linked to DeviceInput connectors are gathered so that those slaves
            // can be kept out of the PLC copy.
            var slaveObjectIds = slaveConnectors
                .Where(c => c.Role == ConnectorRole.DeviceInput)
                .Where(c => c.ParameterSet.ContainsParameter(ParameterName.ElreviaDeviceObjectId))
                .Select(c => c.ParameterSet.GetValue<Guid>(ParameterName.ElreviaDeviceObjectId)).ToHashSet();

            var toCopy = new List<Guid> { elreviaGuid };
            // The PLC Guid stays first, followed by the descendants that Flatten yields. A
            // descendant whose Guid is in slaveObjectIds fails the predicate, so a child linked to
            // a slave connector is left out of the list.
            toCopy.AddRange(plcNode.Nodes.Flatten(n => n.Nodes, n => !slaveObjectIds.Contains(n.ObjectGuid)).Select(n => n.ObjectGuid));

            var buffer = new SegmentedMemoryBuffer();
            // The stream is closed before the buffer is returned, so the copy is complete when
            // PastePlc opens it.
            using (Stream stream = buffer.Open())
            {
                ProjectManager.ProjectStructure.CopyToStream(toCopy.ToArray(), stream);
            }

            return buffer;
        }

        /// <summary>
        /// Pastes with Guid.Empty as the target, so the pasted PLC lands at the top level. The
        /// callback treats the node reported without a parent as the new PLC.
        /// </summary>
        public IResult<ICdsPSNode> PastePlc(IComponent plc, IBuffer data)
        {
            if (Elrevia == null)
            {
                return new Result<ICdsPSNode>(null, "Elrevia not found");
            }

            using (Stream stream = data.Open())
            {
                var pastedPlcObjectId = Guid.Empty;
                ProjectManager.ProjectStructure.PasteFromStream(stream, Guid.Empty, e =>
                {
                    if (e.ParentNode == null)
                    {
                        pastedPlcObjectId = e.ObjectGuid;
                    }
                });

                var cdsPlc = ProjectManager.ProjectStructure.FindNode(pastedPlcObjectId);
                if (cdsPlc == null)
                {
                    Logger.Warn("New PLC node was not in the Stream. Node was not pasted, Elrevia object Id's were not updated.");
                    return new Result<ICdsPSNode>(null, "PLC was not added to elrevia project.");
                }

                // The component is relinked to the new PLC before its slave connectors are
                // updated.
                plc.MainEngineeringComponent.ParameterSet.SetValue(ParameterName.ElreviaDeviceObjectId, cdsPlc.ObjectGuid);

                // OfType is lazy, so the node tree is walked again for each connector in the loop
                // below.
                var allNodes = cdsPlc.GetAllNodes().OfType<IDevicePSNode>();
                plc.GetConnectors(ConnectorRole.Slave)
                    .Where(c => c.ParameterSet.ContainsParameter(ParameterName.ElreviaDeviceIdentification))
                    .ToList()
                    .ForEach(connector =>
                    {
                        var deviceIdentification = ParseDeviceIdentification(connector.ParameterSet.GetValue<string>(ParameterName.ElreviaDeviceIdentification));
                        // Matches on Id and Type only, not on version, and takes the first match.
                        // A connector without a match keeps whatever Guid it held before.
                        var foundNode = allNodes.FirstOrDefault(node => node.GetDeviceIdentification().Value.Id == deviceIdentification.Id && node.GetDeviceIdentification().Value.Type == deviceIdentification.Type);
                        if (foundNode != null)
                        {
                            connector.ParameterSet.SetValue(ParameterName.ElreviaDeviceObjectId, foundNode.ObjectGuid);
                        }
                    });

                return new Result<ICdsPSNode>(cdsPlc);
            }
        }

        #region Helper methods

        /// <summary>
        /// Returns an empty array when ElreVia is unavailable, so callers only need to check the
        /// length. The id and version are wrapped in ^ and $ anchors, so for example id "X" becomes
        /// "^X$" and must match the whole id. A null regex puts no limit on the version.
        /// </summary>
        private ICdsDeviceDescription[] GetCdsDeviceDescriptions(int type, string id, string version)
        {
            if (Elrevia == null)
            {
                return Array.Empty<ICdsDeviceDescription>();
            }

            string versionRegex = !string.IsNullOrWhiteSpace(version) ? $"^{version}$" : null;
            var devices = DeviceRepository.GetAllDevices(true, type, $"^{id}$", versionRegex).ToArray();
            if (devices.Length == 0)
            {
                Logger.Error($"Device is not registered within ElreVia. Type: {type}, Id: {id}");
            }
            return devices;
        }

        /// <summary>
        /// Get device description matching the device parameters
        /// </summary>
        /// <param name="type">Elrevia device type</param>
        /// <param name="id">Elrevia device id</param>
        /// <param name="version">Elrevia device version (if  null or empty, highest version is used)</param>
        /// <param name="devDesc">Elrevia device description</param>
        private bool TryGetDeviceDescription(int type, string id, string version, out ICdsDeviceDescription devDesc)
        {
            var deviceDescriptions = GetCdsDeviceDescriptions(type, id, version);
            if (deviceDescriptions.Length == 0)
            {
                devDesc = null;
                return false;
            }

            // Takes the last match. The summary calls this the highest version, which holds only
            // if the repository lists matches in ascending version order.
            devDesc = deviceDescriptions[deviceDescriptions.Length - 1];
            return true;
        }

        /// <summary>
        /// Only FormatException and ArgumentNullException are turned into CdsException, each with
        /// its own message; any other exception from Parse propagates unchanged.
        /// </summary>
        private static DeviceIdentification ParseDeviceIdentification(string deviceIdentification)
        {
            try
            {
                return DeviceIdentificationFactory.Parse(deviceIdentification);
            }
            catch (FormatException ex)
            {
                throw new CdsException("Exception parsing ElreviaDeviceIdentification parameter. ", ex);
            }
            catch (ArgumentNullException ex)
            {
                throw new CdsException("Unable to automatically identify ElreVia device for component. Missing ElreviaDeviceIdentification parameter. ", ex);
            }
        }

        #endregion

        /// <summary>
        /// Clears every lazy reference, so the instance must not be used after Dispose; the factory
        /// is disposed as well.
        /// </summary>
        public void Dispose()
        {
            _lazyElrevia = null;
            _lazyDeviceRepository = null;
            _lazyProjectManager = null;
            _lazyNameHelper = null;
            _managerFactory.Dispose();
        }
    }
}
