using Zallevia.ElreVia.Contract;
using Zallevia.ComponentData.Contract;
using Zallevia.DeviceTool.ElreVia.WinPlc;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.Plugin.Contract.Metadata;
using Zallevia.Tool.Contract;
using Zallevia.Tool.ToolToToolContractAgreements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using static Zallevia.Common.Contract.EventHelper;
using static Zallevia.FunctionTool.ElreVia.Properties.Resources;
using static Zallevia.ToolSuite.SDK.Extensions;

namespace Zallevia.FunctionTool.ElreVia
{
    public class WinPlcDeviceToolFactory : IDeviceToolFactory
    {
        private readonly Func<IComponentGraph> _getComponentGraph;
        private readonly WinPlcManifest _winPlcManifest;
        private IComponentGraph _componentGraph;
        private EmbeddedDeviceToolManifest _embeddedWinPlcManifest;
        private ElreViaService.ElreVia _elrevia;
        private DeviceIdentification[] _winPlcDeviceIdentifications;
        private string _allowedDevices;

        /// <summary>
        ///   This event is triggered when the manifest may have changed.
        /// </summary>
        public event EventHandler<EmbeddedDeviceToolManifest> Refresh;

        public WinPlcDeviceToolFactory(
            Func<IComponentGraph> getComponentGraph)
        {
            _getComponentGraph = getComponentGraph;

            _winPlcManifest = new WinPlcManifest(md =>
            {
                _embeddedWinPlcManifest.Metadata[md.Item1] = md.Item2;
                Refresh?.Invoke(this, _embeddedWinPlcManifest);
            });

            _embeddedWinPlcManifest = new EmbeddedDeviceToolManifest(
                _winPlcManifest.ToolGuid, _winPlcManifest.Id, _winPlcManifest.Version, _winPlcManifest.Metadata);
        }

        private IComponentGraph ComponentGraph => _componentGraph ??= _getComponentGraph.Invoke();

        public Guid[] GetToolGuids() => new[] { _embeddedWinPlcManifest.ToolGuid };

        public EmbeddedDeviceToolManifest GetManifest(Guid toolGuid) => _embeddedWinPlcManifest;

        public EmbeddedDeviceToolManifest[] GetManifests() => new[] { _embeddedWinPlcManifest };

        public ITool CreateInstance(Guid toolGuid)
        {
            if (toolGuid != _embeddedWinPlcManifest.ToolGuid)
            {
                throw new ArgumentException(
                    $"Cannot create tool with id '{toolGuid}' (only '{_embeddedWinPlcManifest.ToolGuid}' is supported!");
            }

            return new WinPlcDeviceTool();
        }

        public void OnElreviaInitialized()
        {
            _winPlcManifest.OnElreviaInitialized();

            _elrevia = ElreViaService.ElreVia.Singleton;

            var devices = new List<string>();
            var winPlcDeviceIdentifications = new List<DeviceIdentification>();
            foreach (CatalogItemData catalogItemData in _winPlcManifest.CatalogData.CatalogItems)
            {
                DeviceIdentification winPlcDeviceIdentification = DeviceIdentificationFactory.Parse(
                    catalogItemData.MainEngineeringComponent.Product.ParameterSet
                        .First(p => p.Name == ParameterName.ElreviaDeviceIdentification).GetValue<string>());

                winPlcDeviceIdentifications.Add(winPlcDeviceIdentification);

                // iterate over the list of available devices for the type and id from the component data file (xml)
                // and retrieve the name of them from the device repository
                string deviceName = _elrevia.DeviceRepository.GetAllDevices(false,
                        winPlcDeviceIdentification.Type,
                        winPlcDeviceIdentification.Id, null).First()
                    .DeviceInfo.Name;

                devices.Add($"- {deviceName}");
            }

            _winPlcDeviceIdentifications = winPlcDeviceIdentifications.ToArray();
            _allowedDevices = string.Join("\n", devices);

            AddHandler<ICdsDeviceEvents, ICdsDeviceCancelEventArgs>(
                _elrevia.GetInstance<ICdsDeviceEvents>().DeviceUpdating, OnDeviceUpdating);
        }

        /// <summary>
        /// This method is called when a device is updating. It checks if the device with the specified guid
        /// that is going to be updated is the same device that is going to be assigned. If not and if the current
        /// device is a WinPLC device, the update will be cancelled.
        /// </summary>
        /// <param name="sender">sender/observer</param>
        /// <param name="e">event object of <see cref="ICdsDeviceCancelEventArgs"/></param>
        private void OnDeviceUpdating(object sender, ICdsDeviceCancelEventArgs e)
        {
            // Only when the device is being changed, check the integrity of the new device id.
            if (e.Device == null)
            {
                return;
            }

            var device = (IDevicePSNode)((IElreVia)_elrevia).ProjectManager.ProjectStructure.FindNode(e.ObjectGuid, true);
            var oldDeviceId = device.GetDeviceIdentification().Value;
            if (!_winPlcDeviceIdentifications.Any(di => di.Type == oldDeviceId.Type && di.Id == oldDeviceId.Id))
            {
                // The device specified with the event is not our device to operate.
                // This information is just used to abort when the user tries to
                // replace our supported device by the wrong one.
                return;
            }

            foreach (var component in ComponentGraph?.Components.Safe() ?? new List<IComponent>())
            {
                var deviceObjectId =
                    component.MainEngineeringComponent?.ParameterSet.GetValue<Guid?>(
                        ParameterName.ElreviaDeviceObjectId);

                if (deviceObjectId == null || deviceObjectId.Value != e.ObjectGuid)
                {
                    continue;
                }

                var newDeviceId = e.Device.Value;
                if (!_winPlcDeviceIdentifications.Any(di => di.Type == newDeviceId.Type && di.Id == newDeviceId.Id))
                {
                    e.Cancel(string.Format(Regex.Unescape(ElreVia_PleaseUpdateOnlyToOneOfTheseDevices), _allowedDevices));
                    break;
                }
            }

        }
    }
}
