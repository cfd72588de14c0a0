/*
 * Locks a fixed set of edit and device commands on project objects that component connectors point
 * to through their device object id parameter, and on devices of the listed types. The constructor
 * hooks the component graph and replays what already exists, so handlers cascade down through
 * components, engineering components, connectors and their parameter sets. A parameter evaluation
 * ends in DisableObjectCommands or EnableAllObjectCommands, which keep _objectGuidsByConnector in
 * step and apply the command manager to a mapped object and everything beneath it. Init also
 * listens to project structure changes, so nodes added under a mapped object are locked as well.
 */
using Zallevia.ComponentData.Contract;
using Zallevia.Tool.ToolToToolContractAgreements;
using log4net.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Threading;
using _3S.ElreVia;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using Zallevia.Common.Contract;
using PSNode = _3S.ElreVia.Core.Objects.IPSNode;
using IConnector = Zallevia.ComponentData.Contract.IConnector;
using ConnectorRole = Zallevia.ComponentData.Contract.ConnectorRole;
using IParameterSet = Zallevia.ComponentData.Contract.IParameterSet;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class HostDataManager : ManagerBase
    {
        private static readonly Log _logger = new Log(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IComponentGraph _componentGraph;

        /// <summary>
        /// Name of the connector parameter whose value is read as the guid of the project object
        /// whose commands get disabled.
        /// </summary>
        private readonly string _elreviaDeviceObjectIdParameter =
            Zallevia.Tool.ToolToToolContractAgreements.ParameterName.ElreviaDeviceObjectId;

        /// <summary>
        /// Connector id to the root object guid locked for it. An entry is added only for a
        /// non-empty guid and a connector not yet present, and it is removed when the connector is
        /// released. Two connectors may hold the same guid.
        /// </summary>
        private readonly Dictionary<Guid, Guid> _objectGuidsByConnector = new Dictionary<Guid, Guid>();

        /// <summary>
        /// The one command set used for every lock, whether it comes from a connector mapping or
        /// from a listed device type.
        /// </summary>
        private readonly Guid[] _disabledDeviceObjectCommands = new Guid[]
        {
            TypeGuids.Commands.Edit.Cut,
            TypeGuids.Commands.Edit.Paste,
            TypeGuids.Commands.Edit.Delete,
            TypeGuids.Commands.Project.AddDevice,
            TypeGuids.Commands.Project.InsertDevice,
            TypeGuids.Commands.Project.PlugDevice,
            TypeGuids.Commands.Project.UpdateDevice,
            TypeGuids.Commands.Project.AddFolder
        };

        /// <summary>
        /// Device type codes whose project nodes are locked whatever the connector mappings are.
        /// </summary>
        private readonly int[] _devicesWithDisabledObjectCommands = new int[]
        {
            DeviceTypes.CPXSystem,
            DeviceTypes.CPXModule
        };

        public HostDataManager()
        {
            // If the component data service or its graph is missing, no graph handler is
            // registered and only project structure changes are handled.
            _componentGraph = ElreVia.Singleton.GetInstance<IComponentDataService>()?.ComponentGraph;

            if (_componentGraph != null)
            {
                _componentGraph.ComponentAdded.AddHandler(OnComponentAdded);
                _componentGraph.ComponentRemoved.AddHandler(OnComponentRemoved);
                _componentGraph.Connected.AddHandler(OnConnectedOrDisconnected);
                _componentGraph.Disconnected.AddHandler(OnConnectedOrDisconnected);

                // Replays the components and connections that already exist, so existing state
                // reaches the same handlers as later events. An id that is already mapped is not
                // added twice, because DisableObjectCommands ignores a connector that is already
                // in the map.
                foreach (var component in _componentGraph.Components)
                {
                    OnComponentAdded(_componentGraph, component);
                }

                foreach (var connection in _componentGraph.Connections)
                {
                    OnConnectedOrDisconnected(_componentGraph, connection);
                }
            }
        }

        protected override void Init()
        {
            base.Init();

            // Project structure tracking starts here and not in the constructor. Without it, nodes
            // added later under a locked object would keep their commands.
            ElreVia.Singleton.ProjectManager.ProjectStructure.Changed += ProjectStructure_Changed;
        }

        private void ProjectStructure_Changed(object sender, PSChangedEventArgs e)
        {
            foreach (var change in e.Changes)
            {
                switch (change.Action)
                {
                    case PSChangeAction.Add:
                        // The device type rule is applied to every added node first. The mapping
                        // rule is then applied only when the added guid lies in the subtree of
                        // some mapped root. Otherwise continue moves on to the next change.
                        var addedObject = change.AffectedNode.ObjectGuid;

                        DisableObjectCommandsForDisabledDevices(change.AffectedNode);

                        // This walks every mapped subtree again for each added node, so its cost
                        // grows with the number and size of the mapped subtrees.
                        if (!_objectGuidsByConnector.Any(kvPair => FlattenObjectTree(kvPair.Value).Contains(addedObject)))
                        {
                            continue;
                        }

                        foreach (var guid in FlattenObjectTree(addedObject))
                        {
                            ElreVia.Singleton.CommandManager.DisableObjectCommands(guid, _disabledDeviceObjectCommands);
                            _logger.Info($"Disabled device commands for object {guid} (triggered by ObjectAdded event");
                        }

                        break;
                    case PSChangeAction.Remove:
                        // On removal, the command manager's cleanup is called, and
                        // _objectGuidsByConnector is left unchanged.
                        ElreVia.Singleton.CommandManager.CleanupDisabledObjectCommands();
                        break;
                }
            }
        }

        /// <summary>
        /// A root node (no parent) is checked together with its whole subtree. Any other node is
        /// checked, then its ancestors, but its descendants and the topmost ancestor are not.
        /// Example: C under B under root A gives checks of C, C and B.
        /// </summary>
        private void DisableObjectCommandsForDisabledDevices(IPSNode node)
        {
            if (node.ParentNode == null)
            {
                TraverseDownAndDisableCommands(node);
                return;
            }
            
            DisableObjectCommandsForDisabledDevice(node);
            IPSNode parent = node;

            while (parent.ParentNode != null)
            {
                DisableObjectCommandsForDisabledDevice(parent);
                parent = parent.ParentNode;
            }
        }

        private void TraverseDownAndDisableCommands(IPSNode node)
        {
            DisableObjectCommandsForDisabledDevice(node);
            var nodeChildNodes = node.GetAllNodes();
            foreach (var child in nodeChildNodes)
            {
                TraverseDownAndDisableCommands(child);
            }
        }

        /// <summary>
        /// Only nodes whose object type is a device object and whose identification can be read are
        /// considered. The node is locked when its type is one of
        /// _devicesWithDisabledObjectCommands.
        /// </summary>
        private void DisableObjectCommandsForDisabledDevice(IPSNode node)
        {
            if (!typeof(IDeviceObject).IsAssignableFrom(node.GetObjectType()))
            {
                return;
            }

            var identification = ElreVia.GetDeviceIdentification(node.ProjectHandle, node.ObjectGuid);
            if (identification == null)
            {
                return;
            }

            if (_devicesWithDisabledObjectCommands.Contains(identification.Type))
            {
                ElreVia.Singleton.CommandManager.DisableObjectCommands(node.ObjectGuid, _disabledDeviceObjectCommands);
            }
        }

        private void OnConnectedOrDisconnected(object sender, IConnection e)
        {
            // The same text is logged for both Connected and Disconnected.
            _logger.Info($"Connected: {e.SourceComponent?.Name} -> {e.TargetComponent?.Name}");

            var sourceConnector = e.SourceConnector;
            // Only System connectors depend on incoming connections, so only they are re-evaluated
            // when a link appears or disappears. The empty change list skips the release step for
            // a changed id.
            if (sourceConnector.Role == ConnectorRole.System)
            {
                OnConnectorParametersChanged(sourceConnector.ParameterSet, Array.Empty<string>());
            }

            var targetConnector = e.TargetConnector;
            if (targetConnector.Role == ConnectorRole.System)
            {
                OnConnectorParametersChanged(targetConnector.ParameterSet, Array.Empty<string>());
            }
        }

        /// <summary>
        /// Subscribes first, then replays the current items as an Add, so existing engineering
        /// components get the same handling as new ones.
        /// </summary>
        private void OnComponentAdded(object sender, IComponent e)
        {
            var engineeringComponents = e.EngineeringComponents;
            engineeringComponents.Changed.AddHandler(OnEngineeringComponentChanged);
            OnEngineeringComponentChanged(engineeringComponents,
                new ItemListEventArgs<IEngineeringComponent>(ItemListChangeAction.Add, null,
                    engineeringComponents.Items.ToArray()));
        }

        /// <summary>
        /// Unsubscribes, then replays the items as a Remove, which cascades to their connectors and
        /// releases their mappings.
        /// </summary>
        private void OnComponentRemoved(object sender, IComponent e)
        {
            var engineeringComponents = e.EngineeringComponents;
            engineeringComponents.Changed.RemoveHandler(OnEngineeringComponentChanged);
            OnEngineeringComponentChanged(engineeringComponents,
                new ItemListEventArgs<IEngineeringComponent>(ItemListChangeAction.Remove,
                    engineeringComponents.Items.ToArray(), null));
        }

        private void OnEngineeringComponentChanged(object sender, ItemListEventArgs<IEngineeringComponent> e)
        {
            switch (e.Action)
            {
                case ItemListChangeAction.Add:
                    foreach (var engineeringComponent in e.NewItems)
                    {
                        var connectors = engineeringComponent.Connectors;
                        connectors.Changed.AddHandler(OnConnectorsChanged);
                        OnConnectorsChanged(connectors,
                            new ItemListEventArgs<IConnector>(ItemListChangeAction.Add, null,
                                connectors.Items.ToArray()));
                    }

                    break;
                case ItemListChangeAction.Remove:
                // Replace first unhooks the old items, then jumps to the Add case to hook the new
                // ones.
                case ItemListChangeAction.Replace:
                    foreach (var engineeringComponent in e.OldItems)
                    {
                        var connectors = engineeringComponent.Connectors;
                        connectors.Changed.RemoveHandler(OnConnectorsChanged);
                        OnConnectorsChanged(connectors,
                            new ItemListEventArgs<IConnector>(ItemListChangeAction.Remove,
                                connectors.Items.ToArray(), null));
                    }

                    if (e.Action == ItemListChangeAction.Replace)
                    {
                        goto case ItemListChangeAction.Add;
                    }

                    break;
            }
        }

        private void OnConnectorsChanged(object sender, ItemListEventArgs<IConnector> e)
        {
            switch (e.Action)
            {
                case ItemListChangeAction.Add:
                    foreach (var connector in e.NewItems)
                    {
                        connector.ParameterSet.ParametersChanged.AddHandler(OnConnectorParametersChanged);
                        OnConnectorParametersChanged(connector.ParameterSet, Array.Empty<string>());
                    }

                    break;
                case ItemListChangeAction.Remove:
                case ItemListChangeAction.Replace:
                    foreach (var connector in e.OldItems)
                    {
                        connector.ParameterSet.ParametersChanged.RemoveHandler(OnConnectorParametersChanged);

                        // A removed connector stops listening to its parameters and gives up any
                        // lock it held.
                        EnableAllObjectCommands(connector.Id);
                    }

                    if (e.Action == ItemListChangeAction.Replace)
                    {
                        goto case ItemListChangeAction.Add;
                    }

                    break;
            }
        }

        /// <summary>
        /// A connector keeps a lock only when it has the id parameter and is either not a System
        /// connector or has an incoming connection. Otherwise any mapping it holds is released.
        /// When the id itself changed, the old mapping is released first, because
        /// DisableObjectCommands ignores an already mapped connector. Example: X mapped to G1
        /// changes to G2, so X to G1 is removed and X to G2 is added.
        /// </summary>
        private void OnConnectorParametersChanged(object sender, string[] e)
        {
            ElreVia.Singleton.InvokeAsyncIfRequired(() =>
            {
                if (sender is IParameterSet parameterSet &&
                    parameterSet.ParentItem is IConnector connector)
                {
                    // Exceptions are logged through the handler given here and are not passed on
                    // to the event source.
                    InvokeHelper.SafeInvoke(() =>
                    {
                        var connectorId = connector.Id;
                        if (parameterSet.ContainsParameter(_elreviaDeviceObjectIdParameter))
                        {
                            if (connector.Role != ConnectorRole.System || HasInConnections(connector))
                            {
                                if (e.Contains(_elreviaDeviceObjectIdParameter))
                                {
                                    EnableAllObjectCommands(connectorId);
                                }

                                var newDeviceObjectId = parameterSet.GetValue<Guid>(_elreviaDeviceObjectIdParameter);
                                DisableObjectCommands(connectorId, newDeviceObjectId);
                                return;
                            }
                        }

                        if (_objectGuidsByConnector.ContainsKey(connectorId))
                        {
                            EnableAllObjectCommands(connectorId);
                        }
                    }, exception => { _logger.Error("Exception in OnConnectorParametersChanged()", exception); });
                }
            });
        }

        /// <summary>
        /// Uses the endpoint lookup when both the connector and the graph support it. Otherwise it
        /// scans the incoming connections of the owning component for one that targets this
        /// connector's id.
        /// </summary>
        private bool HasInConnections(IConnector connector)
        {
            if (connector is IConnector2 connector2 && _componentGraph is IComponentGraph2 componentGraph2)
            {
                return componentGraph2.GetInConnections(connector2.EndpointRef).Any();
            }

            Guid connectorId = connector.Id;
            return _componentGraph.GetInConnections(connector.Component.Id)
                .FirstOrDefault(c => c.TargetConnector.Id == connectorId) != null;
        }

        private void DisableObjectCommands(Guid connectorId, Guid objectGuid)
        {
            ElreVia.Singleton.InvokeAsyncIfRequired(() =>
            {
                // Guid.Empty is never mapped. A connector keeps its first guid until
                // EnableAllObjectCommands releases it.
                if (objectGuid != Guid.Empty && !_objectGuidsByConnector.ContainsKey(connectorId))
                {
                    _objectGuidsByConnector.Add(connectorId, objectGuid);

                    foreach (var guid in FlattenObjectTree(objectGuid))
                    {
                        ElreVia.Singleton.CommandManager.DisableObjectCommands(guid, _disabledDeviceObjectCommands);
                        _logger.Info($"Disabled device commands for object {guid} (connector {connectorId}");
                    }
                }
            });
        }

        private void EnableAllObjectCommands(Guid connectorId)
        {
            ElreVia.Singleton.InvokeAsyncIfRequired(() =>
            {
                // The entry is removed before the remaining roots are collected, so the released
                // guid only counts if another connector still holds it.
                if (_objectGuidsByConnector.TryGetValue(connectorId, out Guid guid))
                {
                    _objectGuidsByConnector.Remove(connectorId);
                    var objectGuids = _objectGuidsByConnector.Values.ToHashSet();

                    foreach (var connectorDeviceGuid in FlattenObjectTree(guid))
                    {
                        // This stops the whole walk, so objects later in the subtree stay locked
                        // too. Example: X and Y both map to G, and releasing X enables nothing
                        // because G is still a root.
                        if (objectGuids.Contains(connectorDeviceGuid))
                        {
                            // Multiple or identical device object ids assigned to connectors prevents removing commands
                            return;
                        }

                        ElreVia.Singleton.CommandManager.EnableAllObjectCommands(connectorDeviceGuid);
                        _logger.Info($"Enabled device commands for object {connectorDeviceGuid} (connector {connectorId}");
                    }
                }
            });
        }

        /// <summary>
        /// Lazy: it yields nothing for Guid.Empty or a guid not found in the project structure.
        /// Otherwise it yields the root and then the guids from GetAllNodes. Each enumeration reads
        /// the structure as it is at that moment.
        /// </summary>
        private IEnumerable<Guid> FlattenObjectTree(Guid rootObjectGuid)
        {
            if (rootObjectGuid != Guid.Empty)
            {
                if (ElreVia.Singleton.ProjectManager.ProjectStructure.FindNode(rootObjectGuid) is not { } rootNode)
                {
                    yield break;
                }

                yield return rootObjectGuid;

                //All child nodes under the root device node
                foreach (var objectGuid in rootNode.GetAllNodes().Select(n => n.ObjectGuid))
                {
                    yield return objectGuid;
                }
            }
        }
    }
}
