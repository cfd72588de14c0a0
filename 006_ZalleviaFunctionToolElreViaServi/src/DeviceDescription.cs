/*
 * Adapts an ElreVia IDeviceDescription to the ICdsDeviceDescription2 contract by reading through
 * to the wrapped object on every access. Identification and info are copied into new contract
 * values each time they are read. Connectors and custom items are wrapped lazily as they are
 * enumerated. GetConnectors, HasConnector and Connectors share one filter routine, so they apply
 * the same rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Parameter;
using Zallevia.FunctionTool.ElreViaService.Parameter;
using _3S.ElreVia.DeviceObject;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class DeviceDescription : ICdsDeviceDescription2
    {
        private readonly IDeviceDescription _deviceDescription;

        public DeviceDescription(IDeviceDescription deviceDescription)
        {
            _deviceDescription = deviceDescription;
        }

        public bool AllowTopLevel => _deviceDescription.AllowTopLevel;

        public DeviceIdentification DeviceIdentification
        {
            get
            {
                var description = _deviceDescription.DeviceIdentification;
                return new DeviceIdentification(description.Type, description.Id, description.Version);
            }
        }

        public DeviceInfo DeviceInfo
        {
            get
            {
                var info = _deviceDescription.DeviceInfo;
                return new DeviceInfo(info.Name, info.Description, info.Vendor, info.OrderNumber, info.Categories,  info.Families, info.Custom);
            }
        }

        /// <summary>
        /// Builds a lazy query over the wrapped connectors. Each non-null argument adds one more
        /// Where, so the filters combine with AND and all-null arguments return every connector.
        /// Nothing is read until the result is enumerated, and each enumeration reads
        /// _deviceDescription.Connectors again.
        /// </summary>
        private IEnumerable<IConnector> GetInnerConnectors(string interfaceRegex, CdsConnectorRole? role, int? moduleType)
        {
            // Cast throws during enumeration if an entry does not implement IConnector.
            var connectors = _deviceDescription.Connectors.Cast<IConnector>();

            if (interfaceRegex != null)
            {
                // IsMatch succeeds on a match anywhere in the interface name, so the pattern must
                // be anchored with ^ and $ to require a full match; an invalid pattern throws
                // here, when the method is called.
                var regex = new Regex(interfaceRegex);
                connectors = connectors.Where(c => regex.IsMatch(c.Interface));
            }

            if (role.HasValue)
            {
                // The raw role value is cast to CdsConnectorRole, so this filter relies on both
                // enums using the same numeric values.
                connectors = connectors.Where(c => (CdsConnectorRole)c.ConnectorRole == role.Value);
            }

            if (moduleType.HasValue)
            {
                connectors = connectors.Where(c => c.ModuleType == moduleType.Value);
            }

            return connectors;
        }

        public IEnumerable<ICdsConnector> GetConnectors(string interfaceRegex = null, CdsConnectorRole? role = null, int? moduleType = null) => GetInnerConnectors(interfaceRegex, role, moduleType).Select(c=>(ICdsConnector)new Connector(c));

        /// <summary>
        /// Any stops at the first connector that passes the filters, and no Connector wrappers are
        /// built.
        /// </summary>
        public bool HasConnector(string interfaceRegex = null, CdsConnectorRole? role = null, int? moduleType = null) => GetInnerConnectors(interfaceRegex, role, moduleType).Any();

        public ICdsParameterSet DeviceParameterSet => _deviceDescription.DeviceParameterSet.Wrap();

        public IEnumerable<ICdsConnector> Connectors => GetConnectors();

        public IEnumerable<ICdsCustomItem> CustomItems => _deviceDescription.CustomItems.Cast<ICustomItem>().Select(i=>(ICdsCustomItem)new CustomItem(i));

        public bool HideInCatalogue => _deviceDescription.HideInCatalogue;
    }
}
