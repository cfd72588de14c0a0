/*
 * Shared base for the fieldbus master managers: it gets the project manager and the device
 * repository from the ElreVia instance once, at construction, and subclasses add nodes through
 * AddElreviaDevice. That method looks up device descriptions by type and id, then picks the one
 * whose version matches, or else the last one listed, and adds it under the given parent node. It
 * logs and returns null instead of throwing when no description is found or when the add reports
 * errors. Dispose drops all three references, so no other call may follow it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zallevia.ElreVia.Contract;
using Zallevia.Common.Contract.Log;

namespace Zallevia.DeviceTool.ElreVia.WinPlc.Master
{
    internal abstract class AbstractFieldbusMasterManager : IFieldbusMasterManager, IDisposable
    {
        private static readonly ILogAdapter Logger = LogInstances.Manager.GetLogger(nameof(AbstractFieldbusMasterManager));
        private IGenericElreVia _elrevia;
        private ICdsProjectManager _projectManager;
        private ICdsDeviceRepository _deviceRepository;

        protected AbstractFieldbusMasterManager(IGenericElreVia elrevia)
        {
            _elrevia = elrevia ?? throw new ArgumentNullException(nameof(elrevia));
            _projectManager = _elrevia.GetInstance<ICdsProjectManager>();
            _deviceRepository = _elrevia.GetInstance<ICdsDeviceRepository>();
        }

        /// <summary>
        /// Example: asking for version 2 when the repository lists versions 1 then 3 adds version
        /// 3. When nothing is listed, nothing is added and null comes back.
        /// </summary>
        protected IDevicePSNode AddElreviaDevice(DeviceIdentification di, Guid rootNodeId, string nodeName)
        {
            Logger.Debug("Adding node " + nodeName);
            var identification = GetDeviceIdentificationOrNewest(di);
            if (identification == null)
            {
                Logger?.Error($"Failed to add node. Device ws not found. Type: {di.Type}; Id: {di.Id}");
                return null;
            }

            var result = _projectManager.ProjectStructure.AddDevice(identification.Value, rootNodeId, nodeName, null, -1);
            if (result.HasErrors)
            {
                Logger?.Error("Failed to add node . Error:" + Environment.NewLine + string.Join(Environment.NewLine + ",", result.Errors));
            }
            return result.HasErrors ? null : result.Value;
        }

        /// <summary>
        /// The version is matched here rather than in the repository query, so all versions for the
        /// type and id are fetched first. A match equal to the default identification counts as no
        /// match.
        /// </summary>
        private DeviceIdentification? GetDeviceIdentificationOrNewest(DeviceIdentification di)
        {
            var descriptions = GetDeviceDescriptions(di.Type, di.Id)?.ToList();
            var descr = descriptions?.FirstOrDefault(x => x.DeviceIdentification.Version == di.Version);
            DeviceIdentification? identification = descr?.DeviceIdentification;
            if (identification == null || identification.Equals(default(DeviceIdentification)))
            {
                var lastOrDefault = descriptions?.LastOrDefault();
                if (lastOrDefault != null)
                {
                    identification = lastOrDefault.DeviceIdentification;
                }
            }

            return identification;
        }

        private IEnumerable<ICdsDeviceDescription> GetDeviceDescriptions(int? type = null, string id = null, string version = null)
        {
            // Anchors the id at its start, so 'ABC' becomes '^ABC'. An id that already starts with
            // '^' is kept as it is, which avoids '^^ABC'.
            if (id != null && !id.StartsWith("^"))
            {
                id = "^" + id;
            }
            
            if (version != null)
            {
                version = "^" + version + "$";
            }

            var descriptions = _deviceRepository.GetAllDevices(
                useCache: true, type: type, id: id, version: version);

            if (descriptions == null)
            {
                Logger?.Error($"Failed to get DeviceDescriptions type '{type}' id '{id}' version '{version}'");
            }

            return descriptions;
        }

        public void Dispose()
        {
            _elrevia = null;
            _deviceRepository = null;
            _projectManager = null;
        }

        public abstract IDevicePSNode AddMasterNode(Guid cdsParentId, DeviceIdentification di);

        public abstract IDevicePSNode AddSlaveNode(Guid cdsParentId, DeviceIdentification di, string name);
    }
}
