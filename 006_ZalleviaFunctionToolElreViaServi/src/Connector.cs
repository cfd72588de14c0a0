/*
 * Adapts an ElreVia IConnector to the ICdsConnector contract by forwarding every member to the
 * wrapped connector, so this object holds no state of its own. Collections are projected lazily:
 * each enumeration of Adapters or CustomItems builds fresh wrapper objects. NeedsBusCycle and
 * BusCycleTaskGuid write straight through to the wrapped connector.
 */
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Parameter;
using Zallevia.FunctionTool.ElreViaService.Parameter;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class Connector : ICdsConnector
    {
        /// <summary>
        /// Source of all values; the setters below change this object directly.
        /// </summary>
        private readonly IConnector _connector;

        public Connector(IConnector connector)
        {
            _connector = connector;
        }

        public int ModuleType => _connector.ModuleType;

        public string Interface => _connector.Interface;

        public string VisibleInterfaceName => _connector.VisibleInterfaceName;

        public int ConnectorId => _connector.ConnectorId;

        public int HostPath => _connector.HostPath;

        public CdsConnectorRole ConnectorRole
        {
            // A C# enum cast does no range check, so an integer with no matching CdsConnectorRole
            // member passes through unchanged.
            get { return (CdsConnectorRole)_connector.ConnectorRole; }
        }

        public bool IsExplicit
        {
            get { return _connector.IsExplicit; }
        }

        /// <summary>
        /// Cast throws InvalidCastException when enumerated if any element is not an IAdapter.
        /// </summary>
        public IEnumerable<ICdsAdapter> Adapters => _connector.Adapters.Cast<IAdapter>().Select(a => new Adapter(a));

        public ICdsParameterSet HostParameterSet => _connector.HostParameterSet.Wrap();

        public IEnumerable<ICdsCustomItem> CustomItems => _connector.CustomItems.Cast<ICustomItem>().Select(i => new CustomItem(i));

        public bool NeedsBusCycle
        {
            get => _connector.NeedsBusCycle;
            set { _connector.NeedsBusCycle = value; }
        }

        public System.Guid BusCycleTaskGuid
        {
            get { return _connector.BusCycleTaskGuid; }
            set { _connector.BusCycleTaskGuid = value; }
        }
    }
}
