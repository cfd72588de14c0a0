/*
 * Keeps an ElreVia project in step with fieldbus wiring in the component graph. The constructor
 * subscribes to the graph's Connected and Disconnected events, and Dispose unsubscribes them. A
 * connection is handled only when the master connector passed in maps to an existing project node
 * and the connection is traced back to that connector on this component. When that holds,
 * connecting adds matching network connectors on the target as slaves, and disconnecting copies
 * and then removes the mapped ones. The project manager is fetched lazily on first use.
 */
using Zallevia.Common.Contract;
using Zallevia.ComponentData.Contract;
using Zallevia.ElreVia.Contract;
using System;
using System.Linq;
using static Zallevia.Tool.ToolToToolContractAgreements.ParameterName;

namespace Zallevia.DeviceTool.ElreVia.WinPlc
{
    public class FieldbusConnectionManager : IDisposable
    {
        private readonly IComponentGraph2 _componentGraph;
        private readonly Guid _componentId;
        private readonly Lazy<ICdsProjectManager> _lazyProjectManager;
        private readonly IFieldbusManager _fieldbusManager;
        private readonly IConnector _fieldbusMasterConnector;
        private readonly Guid _fieldbusMasterConnectionType;

        public FieldbusConnectionManager(IComponentDataService componentDataService, Lazy<IGenericElreVia> lazyElrevia,
            IFieldbusManager fieldbusManager, IConnector fieldbusMasterConnector)
        {
            // The cast throws InvalidCastException if the graph does not implement
            // IComponentGraph2.
            _componentGraph = (IComponentGraph2)componentDataService.ComponentGraph;
            _componentId = componentDataService.Component.Id;
            // Neither the ElreVia instance nor its project manager is resolved until an event
            // handler first needs a node.
            _lazyProjectManager = new Lazy<ICdsProjectManager>(() => lazyElrevia.Value.GetInstance<ICdsProjectManager>());
            _fieldbusManager = fieldbusManager;
            _fieldbusMasterConnector = fieldbusMasterConnector;
            _fieldbusMasterConnectionType = fieldbusMasterConnector.ConnectionType;

            // The graph holds these handlers until Dispose removes them, so an undisposed manager
            // keeps reacting to graph changes.
            _componentGraph.Connected.AddHandler(OnConnected);
            _componentGraph.Disconnected.AddHandler(OnDisconnected);
        }

        private ICdsPSNode GetElreviaNode(IConnector connector)
        {
            if (connector == null)
            {
                return null;
            }

            // The connector's stored device object id links it to a node in the project structure.
            var connectorObjectId = connector.ParameterSet.GetValue<Guid>(ElreviaDeviceObjectId);
            return _lazyProjectManager.Value.ProjectStructure.FindNode(connectorObjectId, true);
        }

        private void OnConnected(object sender, IConnection connection)
        {
            var fieldbusMasterNode = GetElreviaNode(_fieldbusMasterConnector);
            // If the master has no project node, the event is ignored entirely.
            if (fieldbusMasterNode != null && IsFieldbusConnection(connection))
            {
                var target = connection.TargetComponent;
                var targetNetworkModule = connection.TargetEngineeringComponent;
                var targetConnector = connection.TargetConnector;
                // Only connectors of the master's connection type whose device identification
                // string is present and not default become slaves.
                _componentGraph.GetNetworkConnectors(new EndpointRef(target.Id, targetNetworkModule.Id, targetConnector.Id))
                    .Where(c => c.ConnectionType == _fieldbusMasterConnectionType && FieldbusManager.ParameterExistsAndNotDefault<string>(c, ElreviaDeviceIdentification))
                    .ToList().ForEach(c =>
                    {
                        _fieldbusManager.AddSlave(fieldbusMasterNode.ObjectGuid, c);
                    });
            }
        }

        private void OnDisconnected(object sender, IConnection connection)
        {
            if (GetElreviaNode(_fieldbusMasterConnector) != null && IsFieldbusConnection(connection))
            {
                var target = connection.TargetComponent;
                var targetNetworkModule = connection.TargetEngineeringComponent;
                var targetConnector = connection.TargetConnector;
                var networkConnectors = _componentGraph.GetNetworkConnectors(new EndpointRef(target.Id, targetNetworkModule.Id, targetConnector.Id))
                    .Where(c => FieldbusManager.ParameterExistsAndNotDefault<Guid>(c, ElreviaDeviceObjectId)).ToList();

                // Every connector is copied before any node is removed, with recursion decided per
                // product by IsRecursiveCopy.
                networkConnectors.ForEach(c => _fieldbusManager.CopySlave(c, IsRecursiveCopy(c.EngineeringComponent)));
                _fieldbusManager.RemoveNodes(networkConnectors);
            }
        }

        private bool IsFieldbusConnection(IConnection connection)
        {
            var source = connection.SourceComponent;
            var sourceNetworkModule = connection.SourceEngineeringComponent;
            var sourceConnector = connection.SourceConnector;

            // Connections whose source connector type differs from the master's are rejected
            // before any graph walk.
            if (sourceConnector.ConnectionType != _fieldbusMasterConnector.ConnectionType)
            {
                return false;
            }

            // First() throws InvalidOperationException if the graph returns no root path
            // connectors.
            var rootPathConnector = _componentGraph.GetRootPathConnectors(new EndpointRef(source.Id, sourceNetworkModule.Id, sourceConnector.Id)).First();
            if (rootPathConnector.Id.Equals(_fieldbusMasterConnector.Id))
            {
                // Matching the connector id alone is not enough; that connector must also belong
                // to this manager's component.
                return rootPathConnector.Component.Id.Equals(_componentId);
            }

            return false;
        }

        /// <summary>
        /// A missing Product or OrderCode makes the null-conditional chain null, so the ?? yields
        /// true and the component is copied recursively.
        /// </summary>
        private static bool IsRecursiveCopy(IEngineeringComponent component)
        {
            // exclude products of family "CPX" since they are not recursively copied
            // 'KJC53M-CPX-CPV14-M1H-2WD-H1F-S1-B1-SA-PN' => 'false'
            // 'DADE-25-A-PNLK-PN-OT'                     => 'true'
            return !component.Product?.OrderCode?.StartsWith("CPX") ?? true;
        }

        public void Dispose()
        {
            // These removals mirror the two AddHandler calls in the constructor.
            _componentGraph.Connected.RemoveHandler(OnConnected);
            _componentGraph.Disconnected.RemoveHandler(OnDisconnected);
        }

    }
}
